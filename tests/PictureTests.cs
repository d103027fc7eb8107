/*
 * Checks the picture converters and viewers: picture to img and back through button5 and button7,
 * whole folders through button8 and button6 with radio buttons choosing the output, the picture
 * box fed from dumped files, saving the shown picture, and the PLAY slideshow. Results are read
 * back through Load, and pixels are compared exactly except for JPEG, where only the size is
 * checked.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Wave_Remaker.Tests
{
    public class PictureTests
    {
        static Image Load(string path)
        {
            // Reading the bytes first means the file is not left open, so a later step can
            // overwrite it.
            return Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
        }

        [Fact]
        public void PictureToImgAndBack()
        {
            Form1 form = Ui.NewForm();
            Bitmap pattern = Ui.Pattern(5, 3);
            foreach (string ext in new[] { "png", "bmp", "jpg" })
            {
                pattern.Save(Ui.Dir + "/in." + ext, ext == "png" ? System.Drawing.Imaging.ImageFormat.Png : ext == "bmp" ? System.Drawing.Imaging.ImageFormat.Bmp : System.Drawing.Imaging.ImageFormat.Jpeg);
                Ui.Click(form, "button5", Ui.Dir + "/in." + ext, Ui.Dir + "/" + ext + ".img");
                Ui.Click(form, "button7", Ui.Dir + "/" + ext + ".img", Ui.Dir + "/" + ext + ".png");
                // JPEG is lossy, so its round trip is checked by size only.
                if (ext == "jpg") Assert.Equal(pattern.Size, Load(Ui.Dir + "/jpg.png").Size);
                else Ui.SamePixels(pattern, Load(Ui.Dir + "/" + ext + ".png"));
            }
        }

        [Fact]
        public void DecodeAndEncodeFolder()
        {
            Form1 form = Ui.NewForm();
            Directory.CreateDirectory(Ui.Dir + "/img");
            Directory.CreateDirectory(Ui.Dir + "/pic");
            Directory.CreateDirectory(Ui.Dir + "/back");
            Ui.Pattern(4, 2).Save(Ui.Dir + "/a.png");
            Ui.Pattern(2, 4).Save(Ui.Dir + "/b.png");
            Ui.Click(form, "button5", Ui.Dir + "/a.png", Ui.Dir + "/img/a.img");
            Ui.Click(form, "button5", Ui.Dir + "/b.png", Ui.Dir + "/img/b.img");
            // With radioButton2 checked button8 writes PNG files, with radioButton1 BMP;
            // radioButton5 is set before button6 encodes the pictures back to img.
            Ui.Get<RadioButton>(form, "radioButton2").Checked = true;
            Ui.Click(form, "button8", Ui.Dir + "/img", Ui.Dir + "/pic");
            Assert.Equal(new[] { "a.png", "b.png" }, Array.ConvertAll(Directory.GetFiles(Ui.Dir + "/pic"), Path.GetFileName));
            Ui.SamePixels(Ui.Pattern(2, 4), Load(Ui.Dir + "/pic/b.png"));
            Ui.Get<RadioButton>(form, "radioButton5").Checked = true;
            Ui.Click(form, "button6", Ui.Dir + "/pic", Ui.Dir + "/back");
            // The re-encoded file is expected to match the original img in length, not byte for
            // byte.
            Assert.Equal(File.ReadAllBytes(Ui.Dir + "/img/a.img").Length, File.ReadAllBytes(Ui.Dir + "/back/a.img").Length);
            Ui.Get<RadioButton>(form, "radioButton1").Checked = true;
            Ui.Click(form, "button8", Ui.Dir + "/back", Ui.Dir + "/pic");
            Ui.SamePixels(Ui.Pattern(4, 2), Load(Ui.Dir + "/pic/a.bmp"));
        }

        [Fact]
        public void ViewImgQmgBinAndPictureFiles()
        {
            Form1 form = Ui.NewForm();
            PictureBox picture = Ui.Get<PictureBox>(form, "pictureBox1");
            Ui.Pattern(3, 2).Save(Ui.Dir + "/p.png");
            Ui.Click(form, "button5", Ui.Dir + "/p.png", Ui.Dir + "/p.img");
            TreeView tree = Ui.Dump(form, "p.img", File.ReadAllBytes(Ui.Dir + "/p.img"), "q.qmg", Ui.Png(Ui.Pattern(2, 5)), "bad.qmg", "junk", "p.png", File.ReadAllBytes(Ui.Dir + "/p.png"));
            Ui.ClickNode(form, "treeView6", Ui.Find(tree, "p.img"));
            Ui.SamePixels(Ui.Pattern(3, 2), picture.Image);
            Ui.ClickNode(form, "treeView6", Ui.Find(tree, "q.qmg"));
            Ui.SamePixels(Ui.Pattern(2, 5), picture.Image);
            Ui.ClickNode(form, "treeView6", Ui.Find(tree, "p.png"));
            Ui.SamePixels(Ui.Pattern(3, 2), picture.Image);
            // A qmg that is not a picture leaves the picture box empty instead of failing.
            Ui.ClickNode(form, "treeView6", Ui.Find(tree, "bad.qmg"));
            Assert.Null(picture.Image);

            Ui.Click(form, "closeDumpToolStripMenuItem");
            // A bin named like an extracted item, with size 1x2 and 16 bits in its name, is
            // expected to show a red then a green pixel.
            Ui.Drop(form, "treeView6_DragDrop", Ui.Write("ID 1, size 1x2, bpp 16, method 2, bytes 4.bin", new byte[] { 0, 0xF8, 0xE0, 0x07 }));
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), ((Bitmap)picture.Image).GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), ((Bitmap)picture.Image).GetPixel(1, 0).ToArgb());
            Ui.Drop(form, "treeView6_DragDrop", Ui.Write("ID 2, size 1x2, bpp 32, method 2, bytes 8.bin", new byte[] { 30, 20, 10, 255, 0, 0, 0, 255 }));
            // At 32 bits the bytes 30, 20, 10, 255 are expected as RGB 10, 20, 30, so the stored
            // order is blue, green, red, then a fourth byte.
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), ((Bitmap)picture.Image).GetPixel(0, 0).ToArgb());
            // Without those fields in its name, the bin is shown as an ordinary picture.
            Ui.Drop(form, "treeView6_DragDrop", Ui.Write("plain.bin", Ui.Png(Ui.Pattern(2, 2))));
            Ui.SamePixels(Ui.Pattern(2, 2), picture.Image);

            // button2 opens a picture file, switches to the first tab and shows it; an unreadable
            // file clears the picture.
            Ui.Click(form, "button2", Ui.Dir + "/p.png");
            Assert.Equal(0, Ui.Get<TabControl>(form, "tabControl1").SelectedIndex);
            Ui.SamePixels(Ui.Pattern(3, 2), picture.Image);
            Ui.Click(form, "button2", Ui.Write("junk.bin", new byte[] { 1, 2, 3 }));
            Assert.Null(picture.Image);
        }

        [Fact]
        public void SaveChangesSavesTheShownPictureByExtension()
        {
            Form1 form = Ui.NewForm();
            Ui.Pattern(3, 2).Save(Ui.Dir + "/p.png");
            Ui.Click(form, "button2", Ui.Dir + "/p.png");
            Ui.Click(form, "saveChangesToolStripMenuItem", Ui.Dir + "/out.bmp");
            Ui.SamePixels(Ui.Pattern(3, 2), Load(Ui.Dir + "/out.bmp"));
            Ui.Click(form, "saveChangesToolStripMenuItem", Ui.Dir + "/out.jpg");
            Assert.Equal(new Size(3, 2), Load(Ui.Dir + "/out.jpg").Size);
            // The format follows the chosen extension: BMP and JPEG are written, while a gif name
            // gets a message and no file.
            Ui.Click(form, "saveChangesToolStripMenuItem", Ui.Dir + "/out.gif", "OK");
            Assert.False(File.Exists(Ui.Dir + "/out.gif"));
            Directory.CreateDirectory(Ui.Dir + "/none");
            Ui.Click(form, "button2", Ui.Write("none/junk.bin", new byte[] { 1, 2, 3 }));
            // With no picture shown, saving must return without throwing.
            Ui.Click(form, "saveChangesToolStripMenuItem");
        }

        [Fact]
        public void PlayShowsThePicturesInTurn()
        {
            Form1 form = Ui.NewForm();
            Directory.CreateDirectory(Ui.Dir + "/show");
            Ui.Pattern(2, 2).Save(Ui.Dir + "/show/a.png");
            // b.png is not a picture, so the slideshow is expected to go from a.png straight to
            // c.png.
            File.WriteAllText(Ui.Dir + "/show/b.png", "damaged");
            Ui.Pattern(3, 3).Save(Ui.Dir + "/show/c.png");
            PLAY play = new PLAY();
            Ui.Do(form, play.Show, Ui.Dir + "/show");
            string first = play.Text;
            // Waits up to 300 rounds of 10 ms, about 3 seconds, pumping messages until the title
            // changes.
            for (int i = 0; i < 300 && play.Text == first; i++) { Application.DoEvents(); Thread.Sleep(10); }
            Assert.Equal("Play - a.png", first);
            Assert.Equal("Play - c.png", play.Text);
            play.Close();
        }
    }
}
