using System;
using System.IO;
using System.Windows.Forms;

namespace Wave_Remaker
{
    // picks a folder and shows its pictures one after another
    public class PLAY : Form
    {
        private PictureBox pictureBox1 = new PictureBox();
        private Timer timer1 = new Timer();
        private string[] files = new string[0];
        private int index;

        public PLAY()
        {
            Text = "Play";
            ClientSize = new System.Drawing.Size(480, 800);
            pictureBox1.Dock = DockStyle.Fill;
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            Controls.Add(pictureBox1);
            timer1.Interval = 1000;
            timer1.Tick += timer1_Tick;
            Load += PLAY_Load;
            FormClosed += (s, e) => timer1.Stop();
        }

        private void PLAY_Load(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                fbd.ShowNewFolderButton = false;
                if (fbd.ShowDialog() != DialogResult.OK) { Close(); return; }
                files = Array.FindAll(Directory.GetFiles(fbd.SelectedPath), f =>
                    Array.IndexOf(new[] { ".bmp", ".png", ".jpg", ".gif", ".img" }, Path.GetExtension(f).ToLower()) >= 0);
            }
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            timer1_Tick(null, null);
            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            if (files.Length == 0) return;
            string file = files[index++ % files.Length];
            try
            {
                if (Path.GetExtension(file).ToLower() == ".img") Module1.DrawIMG(File.ReadAllBytes(file), pictureBox1);
                else pictureBox1.Load(file);
            }
            catch (Exception)
            {
                return; // a damaged picture is skipped: the next tick shows the next one
            }
            Text = "Play - " + Path.GetFileName(file);
        }
    }
}
