/*
 * Drives the main form through the firmware formats it dumps and checks the trees and folders they
 * produce. Firmware builds the inputs from one shared table plus a model and extension trailer,
 * then encrypts them in place through Module1.Encrypt. AssertDumped holds the checks shared by the
 * dump tests, and Snapshot turns a dump folder into text so two dumps can be compared.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Wave_Remaker.Tests
{
    public class FirmwareTests
    {
        /// <summary>
        /// A System folder holding a.txt, an XML file and a 2000-character file; AssertDumped
        /// expects a.txt and the large file back with their exact text.
        /// </summary>
        static readonly byte[] table = Ui.Table("System/", "", "System/a.txt", "hello", "b.xml", "<x a=\"1\"/><!-- c -->", "big.bin", new string('z', 2000));

        // an encrypted firmware file as the phone holds it
        static string Firmware(string name, string model, byte[] payload)
        {
            // The extension goes into the trailer without its dot, so fs.ffs gives ffs.
            string ext = Path.GetExtension(name).TrimStart('.');
            string path = Ui.Write(name, Ui.Concat(payload, Ui.Trailer(model, ext)));
            // Encryption overwrites the file itself; S8600 passes 96 and 1024, other models pass 0
            // and the payload length.
            if (model == "S8600") Module1.Encrypt(path, path, 96, 1024); else Module1.Encrypt(path, path, 0, payload.Length);
            return path;
        }

        static string Snapshot(string folder)
        {
            List<string> lines = new List<string>();
            // Paths are relative to the folder: a file becomes path=text and a directory path/,
            // e.g. /System/a.txt=hello and /System/; trailer.bin is skipped so dumps with
            // differing trailers still match.
            foreach (string f in Directory.GetFileSystemEntries(folder, "*", SearchOption.AllDirectories))
                if (Path.GetFileName(f) != "trailer.bin")
                    lines.Add(f.Substring(folder.Length) + (File.Exists(f) ? "=" + File.ReadAllText(f) : "/"));
            // The enumeration order is not fixed, so sorting makes the text depend only on the
            // contents.
            lines.Sort();
            return string.Join("\n", lines);
        }

        /// <summary>
        /// The root is named after the file without extension, trailer.bin stays out of the tree,
        /// and the files on disk keep their original text.
        /// </summary>
        static void AssertDumped(TreeView tree, string name, string folder)
        {
            Assert.Equal(name, tree.Nodes[0].Text);
            Assert.NotNull(Ui.Find(tree, "a.txt"));
            Assert.Null(Ui.Find(tree, "trailer.bin"));
            Assert.Equal("hello", File.ReadAllText(folder + "/System/a.txt"));
            Assert.Equal(new string('z', 2000), File.ReadAllText(folder + "/big.bin"));
        }

        /// <summary>
        /// Four inputs are encrypted with a trailer, the app one compressed first; the org and smt
        /// files are the bare table, and each should dump to Bada plus its name without extension.
        /// </summary>
        [Fact]
        public void DumpFileShowsEveryKindOfFirmware()
        {
            Form1 form = Ui.NewForm();
            string[] files = {
                Firmware("fs.ffs", "S8500", table), Firmware("packed.app", "S8500", Ui.Compress(table)),
                Firmware("res.rc1", "S8500", table), Firmware("w3.csc", "S8600", table),
                Ui.Write("plain.org", table), Ui.Write("s.smt", table) };
            foreach (string file in files)
            {
                Ui.Click(form, "dumpFileToolStripMenuItem", file);
                string name = Path.GetFileNameWithoutExtension(file);
                AssertDumped(Ui.Get<TreeView>(form, "treeView6"), name, Ui.Dir + "/Bada/" + name);
            }

            // an empty table gives an empty tree; a damaged one is reported, with no tree built from what came out
            TreeView tree = Ui.Dump(form);
            Assert.Empty(tree.Nodes[0].Nodes);
            Assert.Equal("Dump completed...", Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text);
            // Reopening an existing dump folder should leave its root selected.
            Ui.Click(form, "openDumpToolStripMenuItem", Ui.Dir + "/Bada/fw");
            Assert.Same(tree.Nodes[0], tree.SelectedNode);
            byte[] damaged = Ui.Table("a.txt", "hello");
            // Overwriting one byte of a valid table makes it unreadable.
            damaged[4] = 5;
            Ui.Click(form, "dumpFileToolStripMenuItem", Ui.Write("damaged.org", damaged), "OK");
            Assert.Empty(tree.Nodes);
            Assert.Equal("Error...", Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text);
        }

        /// <summary>
        /// treeView6 dumps into Bada/&lt;name&gt; and the donor tree treeView7 into
        /// Bada/Donor/&lt;name&gt;, so one file dropped on both yields two folders.
        /// </summary>
        [Fact]
        public void DroppedFileDumpsIntoFirmwareAndDonorTrees()
        {
            Form1 form = Ui.NewForm();
            string file = Firmware("fs.ffs", "S8500", table);
            Ui.Drop(form, "treeView6_DragDrop", file);
            AssertDumped(Ui.Get<TreeView>(form, "treeView6"), "fs", Ui.Dir + "/Bada/fs");
            Ui.Drop(form, "treeView7_DragDrop", file);
            AssertDumped(Ui.Get<TreeView>(form, "treeView7"), "fs", Ui.Dir + "/Bada/Donor/fs");
            Ui.Click(form, "closeDumpToolStripMenuItem3");
            Assert.Empty(Ui.Get<TreeView>(form, "treeView7").Nodes);
            Ui.Click(form, "dumpFileToolStripMenuItem3", Firmware("menu.ffs", "S8500", table));
            AssertDumped(Ui.Get<TreeView>(form, "treeView7"), "menu", Ui.Dir + "/Bada/Donor/menu");
            // A folder opened into the donor tree keeps its own path rather than moving under
            // Donor, and its nodes get contextMenuStrip3.
            Ui.Click(form, "openDumpToolStripMenuItem3", Ui.Dir + "/Bada/fs");
            AssertDumped(Ui.Get<TreeView>(form, "treeView7"), "fs", Ui.Dir + "/Bada/fs");
            Assert.Same(Ui.Get<ContextMenuStrip>(form, "contextMenuStrip3"), Ui.Find(Ui.Get<TreeView>(form, "treeView7"), "a.txt").ContextMenuStrip);
        }

        [Fact]
        public void OpenDumpShowsTextAndPictureAndDeletes()
        {
            Form1 form = Ui.NewForm();
            string dump = Ui.Dir + "/dump";
            Directory.CreateDirectory(dump + "/System");
            File.WriteAllText(dump + "/b.xml", "<x a=\"1\"/><!-- c -->");
            File.WriteAllText(dump + "/System/a.txt", "hello");
            new Bitmap(3, 2).Save(dump + "/p.png");
            Ui.Click(form, "openDumpToolStripMenuItem", dump);
            TreeView tree = Ui.Get<TreeView>(form, "treeView6");
            RichTextBox text = Ui.Get<RichTextBox>(form, "richTextBox1");
            PictureBox picture = Ui.Get<PictureBox>(form, "pictureBox1");

            Ui.ClickNode(form, "treeView6", Ui.Find(tree, "b.xml"));
            Assert.True(text.Visible);
            Assert.Equal("<x a=\"1\"/><!-- c -->", text.Text);
            // Index 1 is the tag name x, expected blue; index 12 is a dash inside the comment,
            // expected green.
            text.Select(1, 1);
            Assert.Equal(Color.Blue.ToArgb(), text.SelectionColor.ToArgb());
            text.Select(12, 1);
            Assert.Equal(Color.Green.ToArgb(), text.SelectionColor.ToArgb());

            Ui.ClickNode(form, "treeView6", Ui.Find(tree, "p.png"));
            Assert.True(picture.Visible && !text.Visible);
            Assert.Equal(3, picture.Image.Width);

            tree.SelectedNode = Ui.Find(tree, "b.xml");
            Ui.Do(form, () => Ui.Call(form, "treeView6_KeyUp", tree, new KeyEventArgs(Keys.Delete)), "Yes");
            Assert.False(File.Exists(dump + "/b.xml"));
            Assert.Null(Ui.Find(tree, "b.xml"));
            tree.SelectedNode = Ui.Find(tree, "System");
            Ui.Click(form, "deleteToolStripMenuItem", "Yes");
            Assert.False(Directory.Exists(dump + "/System"));

            // After closing, a key press on the empty tree and a save with nothing open must not
            // throw, and the deleted file stays gone.
            Ui.Click(form, "closeDumpToolStripMenuItem");
            Assert.Empty(tree.Nodes);
            Ui.Call(form, "treeView6_KeyUp", tree, new KeyEventArgs(Keys.Down));
            Ui.Click(form, "saveChangesToolStripMenuItem");
            Assert.False(File.Exists(dump + "/b.xml"));
        }

        [Fact]
        public void DonorNodeDroppedOnFirmwareFolderIsCopied()
        {
            Form1 form = Ui.NewForm();
            Ui.Drop(form, "treeView6_DragDrop", Firmware("fs.ffs", "S8500", table));
            Ui.Drop(form, "treeView7_DragDrop", Firmware("donor.ffs", "S8500", Ui.Table("new.txt", "donated")));
            TreeView tree = Ui.Get<TreeView>(form, "treeView6");
            // The selected firmware folder is the drop target: the donor file is copied there on
            // disk and in the tree, and the selection stays on System.
            tree.SelectedNode = Ui.Find(tree, "System");
            Ui.Drop(form, "treeView6_DragDrop", Ui.Find(Ui.Get<TreeView>(form, "treeView7"), "new.txt"));
            Assert.Equal("donated", File.ReadAllText(Ui.Dir + "/Bada/fs/System/new.txt"));
            Assert.Equal("System", tree.SelectedNode.Text);
            Assert.NotNull(Ui.Find(tree, "new.txt"));
        }

        [Fact]
        public void SavedFilesDumpAgainToTheSameTree()
        {
            Form1 form = Ui.NewForm();
            // With nothing dumped, each of the four save items must return without throwing.
            foreach (string nothingOpen in new[] { "saveFileToolStripMenuItem", "saveAsORGToolStripMenuItem", "saveCscToolStripMenuItem", "saveAsNonCompressedrc1ToolStripMenuItem" })
                Ui.Click(form, nothingOpen);
            foreach (string[] save in new[] {
                new[] { "fs.ffs", "S8500", "saveFileToolStripMenuItem", "saved.ffs" },
                new[] { "fs.ffs", "S8500", "saveAsORGToolStripMenuItem", "saved.org" },
                new[] { "w3.csc", "S8600", "saveCscToolStripMenuItem", "saved.csc" },
                new[] { "res.rc1", "S8500", "saveAsNonCompressedrc1ToolStripMenuItem", "saved.rc1" } })
            {
                Ui.Click(form, "dumpFileToolStripMenuItem", Firmware(save[0], save[1], table));
                string dump = Ui.Dir + "/Bada/" + Path.GetFileNameWithoutExtension(save[0]);
                // This empty folder checks that a save carries empty directories too.
                Directory.CreateDirectory(dump + "/Empty");
                Ui.Click(form, save[2], Ui.Dir + "/" + save[3]);
                // Every saved file here is named saved, so each redump lands in Bada/saved and is
                // compared with the dump it was saved from.
                Ui.Click(form, "dumpFileToolStripMenuItem", Ui.Dir + "/" + save[3]);
                Assert.Equal(Snapshot(dump), Snapshot(Ui.Dir + "/Bada/saved"));
                Assert.NotNull(Ui.Find(Ui.Get<TreeView>(form, "treeView6"), "Empty"));
                File.Delete(Ui.Dir + "/" + save[3]);
            }
        }
    }
}
