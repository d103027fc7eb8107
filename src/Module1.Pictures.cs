using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Wave_Remaker
{
    public static partial class Module1
    {
        public static Bitmap ShowTIER_0(int width, int height, string path)
        {
            return FromRGB565(width, height, File.ReadAllBytes(path));
        }

        public static short GetShortRGB(byte R, byte G, byte B)
        {
            return (short)(((R >> 3) << 11) | ((G >> 2) << 5) | (B >> 3));
        }

        public static void Draw16bppBIN(uint height, uint width, byte[] data, PictureBox pb)
        {
            pb.Image = FromRGB565((int)width, (int)height, data);
        }

        public static void Draw32bppBIN(uint height, uint width, byte[] data, PictureBox pb)
        {
            pb.Image = FromBGRA((int)width, (int)height, data);
        }

        public static bool DrawQMG(byte[] data, PictureBox pb)
        {
            pb.Image = Qmg.Decode(data);
            return pb.Image != null;
        }

        public static void DrawIMG(byte[] data, PictureBox pb)
        {
            pb.Image = ReadImg(data);
        }

        public static void PictureToIMG(string src, string dst, BackgroundWorker worker)
        {
            WriteImg(src, dst);
        }

        public static void IMGToPicture(string src, string dst, BackgroundWorker worker)
        {
            using (Bitmap picture = ReadImg(File.ReadAllBytes(src)))
                SaveByExtension(picture, dst);
        }

        public static void DecodeFolder(string src, string dst, string ext, BackgroundWorker worker)
        {
            string[] files = Directory.GetFiles(src, "*.img");
            for (int i = 0; i < files.Length; i++)
            {
                using (Bitmap picture = ReadImg(File.ReadAllBytes(files[i])))
                    SaveByExtension(picture, dst + "\\" + Path.GetFileNameWithoutExtension(files[i]) + ext);
                worker.ReportProgress((i + 1) * 100 / files.Length);
            }
        }

        public static void EncodeFolder(string src, string dst, string ext, BackgroundWorker worker)
        {
            string[] files = Directory.GetFiles(src, "*" + ext);
            for (int i = 0; i < files.Length; i++)
            {
                WriteImg(files[i], dst + "\\" + Path.GetFileNameWithoutExtension(files[i]) + ".img");
                worker.ReportProgress((i + 1) * 100 / files.Length);
            }
        }

        public static void openRBM(string path, TreeView tree, ContextMenuStrip cms)
        {
            byte[] rbm = File.ReadAllBytes(path);
            TreeNode root = new TreeNode(Path.GetFileNameWithoutExtension(path), 0, 0);
            root.Tag = path;
            tree.Nodes.Clear();
            tree.Sorted = false;
            tree.Nodes.Add(root);

            // header: count, then per item id, width, height, bits, method, offset, length
            int count = BitConverter.ToInt32(rbm, 0);
            for (int i = 0; i < count; i++)
            {
                int h = 4 + i * 28;
                ImageUtils.Item item = new ImageUtils.Item();
                item.item_ID = BitConverter.ToUInt32(rbm, h);
                item.item_width = BitConverter.ToUInt32(rbm, h + 4);
                item.item_height = BitConverter.ToUInt32(rbm, h + 8);
                item.item_bit_format = BitConverter.ToUInt32(rbm, h + 12);
                item.item_compression_method = BitConverter.ToUInt32(rbm, h + 16);
                item.data = ItemData(rbm, h);

                TreeNode node = new TreeNode("ID " + item.item_ID + ", size " + item.item_height + "x" + item.item_width + ", bpp " + item.item_bit_format + ", method " + item.item_compression_method + ", bytes " + item.data.Length, 2, 2);
                node.Tag = item;
                node.ContextMenuStrip = cms;
                root.Nodes.Add(node);
            }
            root.Expand();
        }

        public static void ReplacePicture(string picture, string binPath, string rbmPath)
        {
            string[] f = BinFields(binPath);
            int width = int.Parse(f[4]);
            int height = int.Parse(f[3]);
            byte[] data;
            using (Bitmap source = LoadPicture(picture))
            using (Bitmap scaled = new Bitmap(source, width, height))
            {
                if (f[8] != "2")
                    data = Qmg.Encode(scaled);
                else if (f[6] == "32")
                    data = ToBGRA(scaled);
                else
                {
                    byte[] bgra = ToBGRA(scaled);
                    data = new byte[width * height * 2];
                    for (int i = 0; i < width * height; i++)
                    {
                        short pixel = GetShortRGB(bgra[i * 4 + 2], bgra[i * 4 + 1], bgra[i * 4]);
                        data[i * 2] = (byte)pixel;
                        data[i * 2 + 1] = (byte)(pixel >> 8);
                    }
                }
            }
            File.WriteAllBytes(binPath, data);

            // the pack is rebuilt from itself: every item as it stands, but the one that binPath names
            byte[] rbm = File.ReadAllBytes(rbmPath);
            int count = BitConverter.ToInt32(rbm, 0);
            uint id = uint.Parse(f[1]);
            byte[][] items = new byte[count][];
            for (int i = 0; i < count; i++)
                items[i] = BitConverter.ToUInt32(rbm, 4 + i * 28) == id ? data : ItemData(rbm, 4 + i * 28);

            BinaryWriter bw = new BinaryWriter(File.Create(rbmPath));
            bw.Write(count);
            long offset = 4 + count * 28;
            for (int i = 0; i < count; i++)
            {
                bw.Write(rbm, 4 + i * 28, 20);
                bw.Write((uint)offset);
                bw.Write((uint)items[i].Length);
                offset += items[i].Length;
            }
            foreach (byte[] item in items)
                bw.Write(item);
            bw.Close();
        }

        // the bytes of the item whose header starts at h: data offset at h + 20, length at h + 24
        private static byte[] ItemData(byte[] rbm, int h)
        {
            byte[] data = new byte[BitConverter.ToInt32(rbm, h + 24)];
            Array.Copy(rbm, BitConverter.ToInt32(rbm, h + 20), data, 0, data.Length);
            return data;
        }

        // "ID <id>, size <height>x<width>, bpp <bits>, method <m>, bytes <length>.bin"
        private static string[] BinFields(string path)
        {
            return Path.GetFileNameWithoutExtension(path).Split(new string[] { ",", " ", "x" }, StringSplitOptions.RemoveEmptyEntries);
        }

        // .img: uint32 width, uint32 height, uint32 32, raw Deflate of the BGRA pixels
        private static Bitmap ReadImg(byte[] data)
        {
            return FromBGRA(BitConverter.ToInt32(data, 0), BitConverter.ToInt32(data, 4), Inflate(data, 12, data.Length - 12));
        }

        private static void WriteImg(string src, string dst)
        {
            using (Bitmap picture = LoadPicture(src))
            {
                BinaryWriter bw = new BinaryWriter(File.Create(dst));
                bw.Write(picture.Width);
                bw.Write(picture.Height);
                bw.Write(32);
                bw.Write(Deflate(ToBGRA(picture)));
                bw.Close();
            }
        }

        private static Bitmap FromRGB565(int width, int height, byte[] data)
        {
            byte[] bgra = new byte[width * height * 4];
            for (int i = 0; i < width * height; i++)
            {
                int pixel = data[i * 2] | (data[i * 2 + 1] << 8);
                bgra[i * 4] = (byte)((pixel & 0x1F) * 255 / 31);
                bgra[i * 4 + 1] = (byte)(((pixel >> 5) & 0x3F) * 255 / 63);
                bgra[i * 4 + 2] = (byte)((pixel >> 11) * 255 / 31);
                bgra[i * 4 + 3] = 255;
            }
            return FromBGRA(width, height, bgra);
        }

        private static Bitmap FromBGRA(int width, int height, byte[] bgra)
        {
            Bitmap picture = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            BitmapData bits = picture.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            Marshal.Copy(bgra, 0, bits.Scan0, width * height * 4);
            picture.UnlockBits(bits);
            return picture;
        }

        private static byte[] ToBGRA(Bitmap picture)
        {
            byte[] bgra = new byte[picture.Width * picture.Height * 4];
            BitmapData bits = picture.LockBits(new Rectangle(0, 0, picture.Width, picture.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            Marshal.Copy(bits.Scan0, bgra, 0, bgra.Length);
            picture.UnlockBits(bits);
            return bgra;
        }

        // pictures go through streams: libgdiplus opens paths itself and does not map "\\" under MONO_IOMAP
        private static Bitmap LoadPicture(string path)
        {
            return new Bitmap(new MemoryStream(File.ReadAllBytes(path)));
        }

        private static void SaveByExtension(Bitmap picture, string path)
        {
            string ext = Path.GetExtension(path).ToLower();
            ImageFormat format = ImageFormat.Png;
            if (ext == ".bmp")
                format = ImageFormat.Bmp;
            else if (ext == ".jpg" || ext == ".jpeg")
                format = ImageFormat.Jpeg;
            using (FileStream output = File.Create(path))
                picture.Save(output, format);
        }
    }
}
