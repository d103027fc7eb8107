/*
 * Tests the rbm picture pack viewer. Rbm builds a pack of up to four items, Open dumps it and
 * clicks it in the firmware tree so its items list in treeView7, and Show selects and clicks one
 * item and returns the picture shown. Extraction, PNG export and replacement are then checked
 * against the raw item bytes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Wave_Remaker.ImageUtils;
using Xunit;

namespace Wave_Remaker.Tests
{
    public class RbmTests
    {
        /// <summary>
        /// raw16 fills a 2x2 item at 16 bits, 8 bytes, and raw32 a 2x2 item at 32 bits, 16 bytes.
        /// </summary>
        static readonly byte[] raw16 = { 0x00, 0xF8, 0xE0, 0x07, 0, 0, 0, 0 }, raw32 = { 30, 20, 10, 255, 1, 2, 3, 255, 0, 0, 0, 255, 0, 0, 0, 255 };
        static readonly byte[] png = Ui.Png(Ui.Pattern(3, 2));

        // count, then {id, width, height, bits, method, offset, length} per item, then the data
        static byte[] Rbm(int count = 3)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            // The fourth item, method 5, is only written when count is 4.
            uint[][] items = { new uint[] { 5, 2, 2, 16, 2 }, new uint[] { 7, 2, 2, 32, 2 }, new uint[] { 9, 3, 2, 32, 3 }, new uint[] { 11, 2, 2, 32, 5 } };
            byte[][] data = { raw16, raw32, png, raw16 };
            // The data starts after the 4-byte count and 28 bytes per item, seven 4-byte fields;
            // for count 3 that is 88, so the items lie at 88, 96 and 112.
            int offset = 4 + count * 28;
            bw.Write(count);
            for (int i = 0; i < count; i++)
            {
                foreach (uint v in items[i]) bw.Write(v);
                bw.Write(offset); bw.Write(data[i].Length);
                offset += data[i].Length;
            }
            for (int i = 0; i < count; i++) bw.Write(data[i]);
            return ms.ToArray();
        }

        static TreeView Open(Form1 form, int count = 3)
        {
            TreeView firmware = Ui.Dump(form, "pack.rbm", Rbm(count));
            Ui.ClickNode(form, "treeView6", Ui.Find(firmware, "pack.rbm"));
            return Ui.Get<TreeView>(form, "treeView7");
        }

        static Bitmap Show(Form1 form, TreeView items, int index)
        {
            items.SelectedNode = items.Nodes[0].Nodes[index];
            Ui.ClickNode(form, "treeView7", items.SelectedNode);
            return (Bitmap)Ui.Get<PictureBox>(form, "pictureBox1").Image;
        }

        [Fact]
        public void OpenRbmListsAndShowsItsPictures()
        {
            Form1 form = Ui.NewForm();
            TreeView items = Open(form);
            Assert.Equal("pack", items.Nodes[0].Text);
            // Node text lists the item's ID, size, bits, method and byte count.
            Assert.Equal("ID 5, size 2x2, bpp 16, method 2, bytes 8", items.Nodes[0].Nodes[0].Text);
            Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), Show(form, items, 0).GetPixel(1, 0).ToArgb());
            // Pixel (1, 0) of the 32-bit item comes from bytes 1, 2, 3, 255 and is expected as RGB
            // 3, 2, 1.
            Assert.Equal(Color.FromArgb(3, 2, 1).ToArgb(), Show(form, items, 1).GetPixel(1, 0).ToArgb());
            // Method 3 holds PNG data, shown as the pattern itself.
            Ui.SamePixels(Ui.Pattern(3, 2), Show(form, items, 2));
        }

        [Fact]
        public void ExtractedBinDropsOntoAnEmptyTree()
        {
            Form1 form = Ui.NewForm();
            TreeView items = Open(form);
            Show(form, items, 1);
            Ui.Click(form, "extractToolStripMenuItem", Ui.Dir + "/one.bin");
            Assert.Equal(raw32, File.ReadAllBytes(Ui.Dir + "/one.bin"));
            Directory.CreateDirectory(Ui.Dir + "/out");
            Ui.Click(form, "extractAllToolStripMenuItem", Ui.Dir + "/out");
            // Item 9 is written with width 3 and height 2, and its file name carries size 2x3.
            string bin = Ui.Dir + "/out/pack/ID 9, size 2x3, bpp 32, method 3, bytes " + png.Length + ".bin";
            Assert.Equal(png, File.ReadAllBytes(bin));
            // Extract all writes one .bin per item into a folder named after the pack, with the
            // node text as file name.
            Assert.Equal(3, Directory.GetFiles(Ui.Dir + "/out/pack").Length);

            Ui.Click(form, "closeDumpToolStripMenuItem");
            // The extracted bin, dropped on the emptied firmware tree, is shown as its picture.
            Ui.Drop(form, "treeView6_DragDrop", bin);
            Ui.SamePixels(Ui.Pattern(3, 2), Ui.Get<PictureBox>(form, "pictureBox1").Image);
        }

        [Fact]
        public void ExtractAsPngWritesTheShownPictures()
        {
            Form1 form = Ui.NewForm();
            TreeView items = Open(form, 4);
            Show(form, items, 3);
            // Item 3 has method 5; the export here is called with no folder given and is only
            // required not to throw.
            Ui.Click(form, "extractAsPNGToolStripMenuItem");
            Show(form, items, 2);
            Directory.CreateDirectory(Ui.Dir + "/one");
            Ui.Click(form, "extractAsPNGToolStripMenuItem", Ui.Dir + "/one");
            Ui.SamePixels(Ui.Pattern(3, 2), Image.FromFile(Ui.Dir + "/one/pack/" + items.SelectedNode.Text + ".png"));
            Directory.CreateDirectory(Ui.Dir + "/all");
            Ui.Click(form, "extractAllAsPNGToolStripMenuItem", Ui.Dir + "/all");
            // Only three of the four items are written as PNG; the 16-bit one is expected with its
            // first pixel red.
            Assert.Equal(3, Directory.GetFiles(Ui.Dir + "/all/pack", "*.png").Length);
            Bitmap red = new Bitmap(Ui.Dir + "/all/pack/" + items.Nodes[0].Nodes[0].Text + ".png");
            Assert.Equal(new Size(2, 2), red.Size);
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), red.GetPixel(0, 0).ToArgb());
        }

        [Fact]
        public void ReplacePictureRewritesOnlyThatItem()
        {
            Form1 form = Ui.NewForm();
            TreeView items = Open(form);
            Show(form, items, 1);
            Ui.Pattern(2, 2).Save(Ui.Dir + "/new.png");
            Ui.Click(form, "replacePictureToolStripMenuItem", Ui.Dir + "/new.png");
            // Replacing a picture rewrites the pack inside the dump, Bada/fw/pack.rbm; after
            // reopening, the other items keep their bytes.
            Assert.NotEqual(Rbm(), File.ReadAllBytes(Ui.Dir + "/Bada/fw/pack.rbm"));
            Ui.ClickNode(form, "treeView6", Ui.Find(Ui.Get<TreeView>(form, "treeView6"), "pack.rbm"));
            Assert.Equal(raw16, ((Item)items.Nodes[0].Nodes[0].Tag).data);
            Assert.Equal(png, ((Item)items.Nodes[0].Nodes[2].Tag).data);
            Ui.SamePixels(Ui.Pattern(2, 2), Show(form, items, 1));

            // a second firmware's pack of the same name keeps only its own items
            Ui.Click(form, "dumpFileToolStripMenuItem", Ui.Write("other.org", Ui.Table("pack.rbm", Rbm(2))));
            Ui.ClickNode(form, "treeView6", Ui.Find(Ui.Get<TreeView>(form, "treeView6"), "pack.rbm"));
            Show(form, items, 0);
            Ui.Click(form, "replacePictureToolStripMenuItem", Ui.Dir + "/new.png");
            Assert.Equal(2, items.Nodes[0].Nodes.Count);
            Assert.Equal(raw32, ((Item)items.Nodes[0].Nodes[1].Tag).data);
        }
    }
}
