/*
 * Tests the RC2 tab on a two-image file built by Rc2, plain or compressed, with an S8500 or S8600
 * trailer. Dumping writes one .bin of raw pixels per image and lists them in treeView2, which
 * AssertImages checks. The other tests open a dump folder, replace an image, and save at each
 * debug level, then dump the saved file to see it read back.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Wave_Remaker.Tests
{
    public class Rc2Tests
    {
        /// <summary>
        /// image0 is a 2x2 image at two bytes per pixel, 8 bytes, and image1 a 3x1 image, 6 bytes.
        /// </summary>
        static readonly byte[] image0 = { 0, 0xF8, 0xE0, 7, 0x1F, 0, 0xFF, 0xFF }, image1 = { 1, 2, 3, 4, 5, 6 };

        // uint32 0, count, debug level, {width, height} per image, RGB565 pixels, trailer
        static string Rc2(string name, string model, bool compressed)
        {
            // The payload is 12 header bytes, 16 size bytes and 14 pixel bytes, 42 in all, the
            // length the S8500 save is expected to keep.
            byte[] payload = Ui.Concat(new byte[4], BitConverter.GetBytes(2), new byte[4], BitConverter.GetBytes(2), BitConverter.GetBytes(2),
                BitConverter.GetBytes(3), BitConverter.GetBytes(1), image0, image1);
            return Ui.Write(name, Ui.Concat(compressed ? Ui.Compress(payload) : payload, Ui.Trailer(model, "rc2")));
        }

        static void AssertImages(TreeView tree, string folder)
        {
            // Nodes and files are named by index, size and tier0, e.g. 1 3x1 tier0.bin.
            Assert.Equal(new[] { "0 2x2 tier0.bin", "1 3x1 tier0.bin" }, new[] { tree.Nodes[0].Nodes[0].Text, tree.Nodes[0].Nodes[1].Text });
            Assert.Equal(image0, File.ReadAllBytes(folder + "/0 2x2 tier0.bin"));
            Assert.Equal(image1, File.ReadAllBytes(folder + "/1 3x1 tier0.bin"));
        }

        [Fact]
        public void DumpPlainAndCompressedRc2()
        {
            Form1 form = Ui.NewForm();
            TreeView tree = Ui.Get<TreeView>(form, "treeView2");
            Ui.Click(form, "dumpFileToolStripMenuItem1", Rc2("plain.rc2", "S8500", false));
            AssertImages(tree, Ui.Dir + "/Bada/plain");
            Ui.ClickNode(form, "treeView2", tree.Nodes[0].Nodes[1]);
            Assert.Equal(new System.Drawing.Size(3, 1), Ui.Get<PictureBox>(form, "pictureBox4").Image.Size);

            Ui.Get<TabControl>(form, "tabControl1").SelectedIndex = 0;
            // A compressed rc2 dropped on the firmware tab brings a message, switches to the RC2
            // tab and is dumped, leaving no temp.rc2 behind.
            Ui.Do(form, () => Ui.Drop(form, "treeView6_DragDrop", Rc2("packed.rc2", "S8500", true)), "OK");
            Assert.Equal(1, Ui.Get<TabControl>(form, "tabControl1").SelectedIndex);
            AssertImages(tree, Ui.Dir + "/Bada/packed");
            Assert.False(File.Exists(Ui.Dir + "/Bada/packed/temp.rc2"));
        }

        [Fact]
        public void OpenDumpFolderInRc2Tab()
        {
            Form1 form = Ui.NewForm();
            TreeView tree = Ui.Get<TreeView>(form, "treeView2");
            Ui.Click(form, "dumpFileToolStripMenuItem1", Rc2("plain.rc2", "S8500", false));
            Ui.Click(form, "closeDumpToolStripMenuItem2");
            Ui.Click(form, "openDumpToolStripMenuItem1", Ui.Dir + "/Bada/plain");
            AssertImages(tree, Ui.Dir + "/Bada/plain");
            Ui.Click(form, "closeDumpToolStripMenuItem2");
            Ui.Get<TabControl>(form, "tabControl1").SelectedIndex = 0;
            // A dump folder dropped on the firmware tree also moves to the RC2 tab and lists it
            // there.
            Ui.Drop(form, "treeView6_DragDrop", Ui.Dir + "/Bada/plain");
            Assert.Equal(1, Ui.Get<TabControl>(form, "tabControl1").SelectedIndex);
            Assert.Equal("plain", tree.Nodes[0].Text);
            Assert.Equal(2, tree.Nodes[0].Nodes.Count);
        }

        [Fact]
        public void ChangeImageNeedsTheSameSize()
        {
            Form1 form = Ui.NewForm();
            TreeView tree = Ui.Get<TreeView>(form, "treeView2");
            Ui.Click(form, "dumpFileToolStripMenuItem1", Rc2("plain.rc2", "S8500", false));
            Ui.ClickNode(form, "treeView2", tree.Nodes[0].Nodes[0]);
            Ui.Pattern(3, 3).Save(Ui.Dir + "/big.png");
            // A 3x3 picture does not fit the 2x2 image, so the file is expected unchanged.
            Ui.Click(form, "openImageToolStripMenuItem", Ui.Dir + "/big.png");
            Ui.Click(form, "changeImageToolStripMenuItem");
            Assert.Equal(image0, File.ReadAllBytes(Ui.Dir + "/Bada/plain/0 2x2 tier0.bin"));

            Ui.Pattern(2, 2).Save(Ui.Dir + "/new.png");
            Ui.Click(form, "openImageToolStripMenuItem", Ui.Dir + "/new.png");
            Ui.Click(form, "changeImageToolStripMenuItem");
            byte[] changed = File.ReadAllBytes(Ui.Dir + "/Bada/plain/0 2x2 tier0.bin");
            // Bytes 2 and 4 hold the second and third 16-bit pixels, compared with
            // Module1.GetShortRGB of the expected colours.
            Assert.Equal(Module1.GetShortRGB(40, 0, 101), BitConverter.ToInt16(changed, 2));
            Assert.Equal(Module1.GetShortRGB(0, 60, 100), BitConverter.ToInt16(changed, 4));

            // a 24 bit picture's rows are padded to 4 bytes; an unsupported format leaves the image as it was
            Ui.Pattern(2, 2).Clone(new System.Drawing.Rectangle(0, 0, 2, 2), System.Drawing.Imaging.PixelFormat.Format24bppRgb).Save(Ui.Dir + "/new.bmp", System.Drawing.Imaging.ImageFormat.Bmp);
            Ui.Click(form, "openImageToolStripMenuItem", Ui.Dir + "/new.bmp");
            // The file is reset first so the equality below shows the 24-bit picture wrote the
            // same pixels as the PNG.
            File.WriteAllBytes(Ui.Dir + "/Bada/plain/0 2x2 tier0.bin", image0);
            Ui.Click(form, "changeImageToolStripMenuItem");
            Assert.Equal(changed, File.ReadAllBytes(Ui.Dir + "/Bada/plain/0 2x2 tier0.bin"));
            Ui.Pattern(2, 2).Save(Ui.Dir + "/new.gif", System.Drawing.Imaging.ImageFormat.Gif);
            Ui.Click(form, "openImageToolStripMenuItem", Ui.Dir + "/new.gif");
            Ui.Click(form, "changeImageToolStripMenuItem", "OK");
            // After the gif is refused with a message, the file still holds the pixels from the
            // BMP step.
            Assert.Equal(changed, File.ReadAllBytes(Ui.Dir + "/Bada/plain/0 2x2 tier0.bin"));
        }

        [Fact]
        public void SaveAtEachDebugLevelDumpsAgain()
        {
            Form1 form = Ui.NewForm();
            TreeView tree = Ui.Get<TreeView>(form, "treeView2");
            string[] levels = { "debugLToolStripMenuItem", "debugLevel1ToolStripMenuItem", "debugLevel2ToolStripMenuItem" };
            foreach (string model in new[] { "S8500", "S8600" })
                for (int level = 0; level < 3; level++)
                {
                    Ui.Click(form, "closeDumpToolStripMenuItem2");
                    Ui.Click(form, "dumpFileToolStripMenuItem1", Rc2(model + ".rc2", model, false));
                    string saved = Ui.Dir + "/saved" + model + level + ".rc2";
                    // The tree is scrolled to the second image before each save.
                    tree.TopNode = tree.Nodes[0].Nodes[1];
                    Ui.Click(form, levels[level], saved);
                    byte[] data = File.ReadAllBytes(saved);
                    // The saved file ends in a 1024-byte trailer that starts with a 32-bit byte
                    // sum of the payload and then the payload length; the debug level sits at
                    // offset 8.
                    int payload = data.Length - 1024;
                    uint sum = 0;
                    for (int i = 0; i < payload; i++) sum += data[i];
                    Assert.Equal(level, BitConverter.ToInt32(data, 8));
                    Assert.Equal(sum, BitConverter.ToUInt32(data, payload));
                    Assert.Equal(payload, BitConverter.ToInt32(data, payload + 4));
                    // S8500 keeps the 42-byte payload, ending with image1's last byte; S8600 is
                    // expected at 4096 bytes ending in 0xFF.
                    Assert.Equal(model == "S8600" ? 4096 : 42, payload);
                    Assert.Equal(model == "S8600" ? 0xFF : image1[5], data[payload - 1]);
                    Ui.Click(form, "closeDumpToolStripMenuItem2");
                    // The saved file is dumped again and must give the same two images.
                    Ui.Click(form, "dumpFileToolStripMenuItem1", saved);
                    AssertImages(tree, Ui.Dir + "/Bada/saved" + model + level);
                }
        }
    }
}
