using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Wave_Remaker
{
    public static partial class Module1
    {
        // Every firmware file but .org/.smt ends with a 1024-byte trailer: uint32 checksum of the payload,
        // uint32 payload length, the model at 12 and the extension at 44 (ASCII, zero-ended).
        const int TrailerSize = 1024;
        static readonly byte[] Key = Encoding.ASCII.GetBytes("Wave Remaker key");

        internal static byte[] Inflate(byte[] data, int offset, int length)
        {
            MemoryStream output = new MemoryStream();
            using (DeflateStream ds = new DeflateStream(new MemoryStream(data, offset, length), CompressionMode.Decompress))
                ds.CopyTo(output);
            return output.ToArray();
        }

        internal static byte[] Deflate(byte[] data)
        {
            MemoryStream output = new MemoryStream();
            using (DeflateStream ds = new DeflateStream(output, CompressionMode.Compress))
                ds.Write(data, 0, data.Length);
            return output.ToArray();
        }

        static string TrailerString(byte[] trailer, int offset)
        {
            int end = offset;
            while (trailer[end] != 0) end++;
            return Encoding.ASCII.GetString(trailer, offset, end - offset);
        }

        static byte[] NewTrailer(string model, string extension)
        {
            byte[] trailer = new byte[TrailerSize];
            Encoding.ASCII.GetBytes(model).CopyTo(trailer, 12);
            Encoding.ASCII.GetBytes(extension).CopyTo(trailer, 44);
            return trailer;
        }

        static byte[] ReadTrailer(string folder)
        {
            string path = folder + "\\trailer.bin";
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        static bool IsWave3(byte[] trailer)
        {
            string model = TrailerString(trailer, 12);
            return model == "S8600" || model.StartsWith("S7230") || model.StartsWith("S5750");
        }

        public static int PayloadLength(string path)
        {
            return (int)new FileInfo(path).Length - TrailerSize;
        }

        public static int PayloadLength(BinaryReader br)
        {
            return (int)br.BaseStream.Length - TrailerSize;
        }

        // AES-128 in counter mode: the keystream block for file offset 16*n is AES(key, n)
        static void Crypt(byte[] data, int start, int length)
        {
            byte[] counter = new byte[16], block = new byte[16];
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;
                ICryptoTransform encryptor = aes.CreateEncryptor(Key, null);
                for (int i = start; i < start + length; i++)
                {
                    if (i == start || i % 16 == 0)
                    {
                        BitConverter.GetBytes((long)(i / 16)).CopyTo(counter, 0);
                        encryptor.TransformBlock(counter, 0, 16, block, 0);
                    }
                    data[i] ^= block[i % 16];
                }
            }
        }

        static void Crypt(byte[] file, bool wave3)
        {
            if (wave3) Crypt(file, 96, 1024);
            else Crypt(file, 0, file.Length - TrailerSize);
        }

        public static void Decrypt(string src, string dst, int start, int length)
        {
            byte[] data = File.ReadAllBytes(src);
            Crypt(data, start, length);
            File.WriteAllBytes(dst, data);
        }

        // counter mode: the same XOR encrypts and decrypts
        public static void Encrypt(string src, string dst, int start, int length)
        {
            Decrypt(src, dst, start, length);
        }

        // a compressed payload is uint32 inflated length + raw Deflate; what follows it is kept
        public static byte[] Decompress(byte[] data, int offset, int length)
        {
            byte[] plain = Inflate(data, offset + 4, length - 4);
            byte[] result = new byte[plain.Length + data.Length - offset - length];
            plain.CopyTo(result, 0);
            Array.Copy(data, offset + length, result, plain.Length, data.Length - offset - length);
            return result;
        }

        static byte[] Decompress(byte[] file)
        {
            return BitConverter.ToUInt32(file, 0) == 0 ? file : Decompress(file, 0, file.Length - TrailerSize);
        }

        public static void DecryptDecompress(string src, string dst, BackgroundWorker worker)
        {
            byte[] data = File.ReadAllBytes(src);
            Crypt(data, IsWave3(ReadTail(data)));
            File.WriteAllBytes(dst, Decompress(data));
        }

        public static void DecompressFile(string src, string dst, BackgroundWorker worker)
        {
            File.WriteAllBytes(dst, Decompress(File.ReadAllBytes(src)));
        }

        static byte[] ReadTail(byte[] file)
        {
            byte[] trailer = new byte[TrailerSize];
            Array.Copy(file, file.Length - TrailerSize, trailer, 0, TrailerSize);
            return trailer;
        }

        public static void ModRC2Checksum(string path)
        {
            byte[] data = File.ReadAllBytes(path);
            int length = data.Length - TrailerSize;
            uint sum = 0;
            for (int i = 0; i < length; i++) sum += data[i];
            using (BinaryWriter bw = new BinaryWriter(File.OpenWrite(path)))
            {
                bw.Seek(length, SeekOrigin.Begin);
                bw.Write(sum);
                bw.Write(length);
            }
        }

        //====================================================
        // File table: uint32 0, uint32 count, per entry uint16 name length,
        // UTF-8 name with '/' (a folder ends with '/'), uint32 data length, data
        //====================================================
        static void ExtractTable(byte[] data, string path, BackgroundWorker worker)
        {
            int count = BitConverter.ToInt32(data, 4), pos = 8;
            for (int i = 0; i < count; i++)
            {
                int nameLength = BitConverter.ToUInt16(data, pos);
                string name = Encoding.UTF8.GetString(data, pos + 2, nameLength);
                int length = BitConverter.ToInt32(data, pos + 2 + nameLength);
                string target = Path.Combine(path, name);
                pos += 6 + nameLength;
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                if (!name.EndsWith("/"))
                {
                    using (FileStream fs = File.Create(target)) fs.Write(data, pos, length);
                }
                pos += length;
                worker.ReportProgress((i + 1) * 100 / count);
            }
        }

        static byte[] BuildTable(string folder, BackgroundWorker worker)
        {
            List<string> entries = new List<string>(Directory.GetFileSystemEntries(folder, "*", SearchOption.AllDirectories));
            entries.Remove(Path.Combine(folder, "trailer.bin"));
            entries.Sort(StringComparer.Ordinal);
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write(0);
            bw.Write(entries.Count);
            for (int i = 0; i < entries.Count; i++)
            {
                bool isFolder = Directory.Exists(entries[i]);
                byte[] name = Encoding.UTF8.GetBytes(entries[i].Substring(folder.Length + 1).Replace('\\', '/') + (isFolder ? "/" : ""));
                byte[] data = isFolder ? new byte[0] : File.ReadAllBytes(entries[i]);
                bw.Write((ushort)name.Length);
                bw.Write(name);
                bw.Write(data.Length);
                bw.Write(data);
                worker.ReportProgress((i + 1) * 100 / entries.Count);
            }
            return ms.ToArray();
        }

        public static void Disassembly_FS(byte[] buffer, string path, bool wave3, BackgroundWorker worker)
        {
            Crypt(buffer, wave3);
            File.WriteAllBytes(path + "\\trailer.bin", ReadTail(buffer));
            ExtractTable(Decompress(buffer), path, worker);
        }

        public static void Disassembly_RC1(byte[] buffer, string path, bool wave3, BackgroundWorker worker)
        {
            Disassembly_FS(buffer, path, wave3, worker);
        }

        public static void Disassembly_CSC(byte[] buffer, string path, bool wave3, BackgroundWorker worker)
        {
            Disassembly_FS(buffer, path, wave3, worker);
        }

        public static void Disassembly_ORG(byte[] buffer, string path, BackgroundWorker worker)
        {
            ExtractTable(buffer, path, worker);
        }

        public static void Disassembly_SMT(byte[] buffer, string path, BackgroundWorker worker)
        {
            Disassembly_ORG(buffer, path, worker);
        }

        // writes the dump of the tree's top node as an encrypted, uncompressed file table with a trailer
        static void SaveFile(string file, TreeNode top, string extension, BackgroundWorker worker)
        {
            string folder = (string)top.Tag;
            byte[] table = BuildTable(folder, worker);
            byte[] trailer = ReadTrailer(folder) ?? NewTrailer("S8500", "");
            byte[] data = new byte[table.Length + TrailerSize];
            Array.Clear(trailer, 44, 32);
            Encoding.ASCII.GetBytes(extension).CopyTo(trailer, 44);
            table.CopyTo(data, 0);
            trailer.CopyTo(data, table.Length);
            Crypt(data, IsWave3(trailer));
            File.WriteAllBytes(file, data);
            ModRC2Checksum(file);
        }

        public static void SaveApp(string file, TreeNode top, BackgroundWorker worker)
        {
            SaveFile(file, top, Path.GetExtension(file).TrimStart('.'), worker);
        }

        public static void SaveOrg(string file, TreeNode top, BackgroundWorker worker)
        {
            File.WriteAllBytes(file, BuildTable((string)top.Tag, worker));
        }

        public static void SaveNonComprCsc(string file, TreeNode top, BackgroundWorker worker)
        {
            SaveFile(file, top, "csc", worker);
        }

        public static void SaveNonComprRC1(string file, TreeNode top, BackgroundWorker worker)
        {
            SaveFile(file, top, "rc1", worker);
        }

        //====================================================
        // Folders and trees
        //====================================================
        static TreeNode AddNode(TreeNode parent, string path, int image, ContextMenuStrip cms)
        {
            TreeNode node = new TreeNode(Path.GetFileName(path), image, image);
            // a full path: pictures are loaded by libgdiplus, which does not map "\\" on Mono
            node.Tag = Path.GetFullPath(path);
            node.ContextMenuStrip = cms;
            parent.Nodes.Add(node);
            return node;
        }

        public static void FillFolder(string path, TreeNode node, ContextMenuStrip cms)
        {
            foreach (string dir in Directory.GetDirectories(path))
                FillFolder(dir, AddNode(node, dir, 0, cms), cms);
            foreach (string file in Directory.GetFiles(path))
                if (Path.GetFileName(file) != "trailer.bin") AddNode(node, file, 1, cms);
        }

        public static void CopyFolder(string src, string dst)
        {
            Directory.CreateDirectory(dst);
            foreach (string file in Directory.GetFiles(src))
                File.Copy(file, Path.Combine(dst, Path.GetFileName(file)), true);
            foreach (string dir in Directory.GetDirectories(src))
                CopyFolder(dir, Path.Combine(dst, Path.GetFileName(dir)));
        }

        public static void RecurseNodeExpanderSelector(TreeNode node, int depth, TreeNode wanted, TreeView tree)
        {
            foreach (TreeNode child in node.Nodes)
            {
                if (Equals(child.Tag, wanted.Tag))
                {
                    tree.SelectedNode = child;
                    child.Expand();
                    return;
                }
                RecurseNodeExpanderSelector(child, depth + 1, wanted, tree);
            }
        }

        public static int isDumpFolder(string folder)
        {
            byte[] trailer = ReadTrailer(folder);
            if (trailer == null) return 0;
            return TrailerString(trailer, 44) == "rc2" ? 2 : 1;
        }

        //====================================================
        // RC2: uint32 0, uint32 count, uint32 debug level, count x {width, height},
        // the RGB565 pixels of every image, trailer
        //====================================================
        static string[] RC2Name(string image)
        {
            return Path.GetFileName(image).Split(new string[] { " ", "x" }, StringSplitOptions.RemoveEmptyEntries);
        }

        static List<string> RC2Images(string folder)
        {
            List<string> images = new List<string>(Directory.GetFiles(folder, "*.bin"));
            images.Remove(Path.Combine(folder, "trailer.bin"));
            images.Sort((a, b) => int.Parse(RC2Name(a)[0]).CompareTo(int.Parse(RC2Name(b)[0])));
            return images;
        }

        public static void Disassembly_RC2(BinaryReader br, string folder, BackgroundWorker worker)
        {
            br.BaseStream.Seek(4, SeekOrigin.Begin);
            int count = br.ReadInt32();
            br.ReadInt32();
            int[] sizes = new int[count * 2];
            for (int i = 0; i < sizes.Length; i++) sizes[i] = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                File.WriteAllBytes(folder + "\\" + i + " " + sizes[2 * i] + "x" + sizes[2 * i + 1] + " tier0.bin",
                                   br.ReadBytes(sizes[2 * i] * sizes[2 * i + 1] * 2));
                worker.ReportProgress((i + 1) * 100 / count);
            }
            br.BaseStream.Seek(-TrailerSize, SeekOrigin.End);
            File.WriteAllBytes(folder + "\\trailer.bin", br.ReadBytes(TrailerSize));
            br.Close();
        }

        public static void FillFolderRC2(string path, TreeNode node)
        {
            foreach (string image in RC2Images(path)) AddNode(node, image, 2, null);
        }

        public static void CreateWholeFile(string output, string folder, string dumpFolder, int debug)
        {
            List<string> images = RC2Images(folder);
            using (BinaryWriter bw = new BinaryWriter(File.Create(output)))
            {
                bw.Write(0);
                bw.Write(images.Count);
                bw.Write(debug);
                foreach (string image in images)
                {
                    string[] name = RC2Name(image);
                    bw.Write(int.Parse(name[1]));
                    bw.Write(int.Parse(name[2]));
                }
                foreach (string image in images) bw.Write(File.ReadAllBytes(image));
                bw.Write(ReadTrailer(folder) ?? ReadTrailer(dumpFolder) ?? NewTrailer("S8500", "rc2"));
            }
        }

        public static int get_PF(string folder)
        {
            byte[] trailer = ReadTrailer(folder);
            string model = trailer == null ? "" : TrailerString(trailer, 12);
            int end = 1;
            while (end < model.Length && char.IsDigit(model[end])) end++;
            return end > 1 ? int.Parse(model.Substring(1, end - 1)) : 0;
        }

        public static int get_RC2Size(string file)
        {
            int payload = PayloadLength(file);
            return (payload + 4095) / 4096 * 4096 + TrailerSize;
        }

        public static void CombineMultipleFiles(string src, string dst, int offset, int size)
        {
            byte[] data = File.ReadAllBytes(src);
            byte[] result = new byte[size];
            int payload = data.Length - TrailerSize;
            for (int i = payload - offset; i < size - TrailerSize; i++) result[i] = 0xFF;
            Array.Copy(data, offset, result, 0, payload - offset);
            Array.Copy(data, payload, result, size - TrailerSize, TrailerSize);
            File.WriteAllBytes(dst, result);
        }

        //====================================================
        // .rsr: uint32 language count, uint32 string count, the language IDs,
        // the string names, then the texts of each language; strings are uint16 length + UTF-8
        //====================================================
        static string ReadString(BinaryReader br)
        {
            return Encoding.UTF8.GetString(br.ReadBytes(br.ReadUInt16()));
        }

        public static void OpenRSR(string path, DataGridView grid)
        {
            using (BinaryReader br = new BinaryReader(File.OpenRead(path)))
            {
                int languages = br.ReadInt32(), strings = br.ReadInt32();
                grid.Rows.Clear();
                grid.Columns.Clear();
                grid.Columns.Add("0", "IDS");
                grid.Columns[0].Tag = path;
                for (int l = 0; l < languages; l++)
                {
                    string id = ReadString(br);
                    grid.Columns.Add(id, id);
                }
                if (strings > 0) grid.Rows.Add(strings);
                for (int c = 0; c <= languages; c++)
                    for (int r = 0; r < strings; r++) grid[c, r].Value = ReadString(br);
                for (int r = 0; r < strings; r++) grid.Rows[r].HeaderCell.Value = Convert.ToString(r);
            }
        }

        public static void SaveRSR(DataGridView grid)
        {
            using (BinaryWriter bw = new BinaryWriter(File.Create((string)grid.Columns[0].Tag)))
            {
                bw.Write(grid.ColumnCount - 1);
                bw.Write(grid.RowCount);
                for (int c = 1; c < grid.ColumnCount; c++) WriteString(bw, grid.Columns[c].Name);
                for (int c = 0; c < grid.ColumnCount; c++)
                    for (int r = 0; r < grid.RowCount; r++) WriteString(bw, Convert.ToString(grid[c, r].Value));
            }
        }

        static void WriteString(BinaryWriter bw, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            bw.Write((ushort)bytes.Length);
            bw.Write(bytes);
        }
    }
}
