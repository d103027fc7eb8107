/*
 * Exercises Form1's tool buttons end to end through Ui. Each test writes a payload followed by a
 * 1024-byte trailer into a fresh folder, clicks a button, answers its file dialogs with paths, and
 * compares the file the button writes. The tests cover encryption and decryption, decompression,
 * combined decrypt-and-decompress, and signing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Wave_Remaker.Tests
{
    public class ToolsTests
    {
        /// <summary>
        /// The fixed seed 7 gives every run the same bytes, so a failure repeats.
        /// </summary>
        static byte[] Noise(int length)
        {
            byte[] data = new byte[length];
            new Random(7).NextBytes(data);
            return data;
        }

        [Fact]
        public void EncryptThenDecryptGivesTheFileBack()
        {
            Form1 form = Ui.NewForm();
            byte[] original = Ui.Concat(Noise(3000), Ui.Trailer("S8500", "ffs"));
            string plain = Ui.Write("plain.ffs", original);
            Ui.Click(form, "button10", plain, Ui.Dir + "/enc.ffs");
            byte[] encrypted = File.ReadAllBytes(Ui.Dir + "/enc.ffs");
            // The first payload byte must change but the model text at trailer offset 12 must not,
            // so the trailer stays unencrypted.
            Assert.NotEqual(original[0], encrypted[0]);
            Assert.Equal(original[3000 + 12], encrypted[3000 + 12]);
            Ui.Click(form, "button1", Ui.Dir + "/enc.ffs", Ui.Dir + "/dec.ffs");
            Assert.Equal(original, File.ReadAllBytes(Ui.Dir + "/dec.ffs"));

            // With checkBox1 set, only the 1024 bytes from offset 96 (96 to 1119 inclusive) may
            // change, and both ends of that range are checked.
            Ui.Get<CheckBox>(form, "checkBox1").Checked = true;
            Ui.Click(form, "button10", plain, Ui.Dir + "/w3.ffs");
            byte[] wave3 = File.ReadAllBytes(Ui.Dir + "/w3.ffs");
            for (int i = 0; i < wave3.Length; i++)
                if (i < 96 || i >= 96 + 1024) Assert.Equal(original[i], wave3[i]);
            Assert.NotEqual(original[96], wave3[96]);
            Assert.NotEqual(original[1119], wave3[1119]);
        }

        [Fact]
        public void DecompressInflatesPayloadAndKeepsTrailer()
        {
            Form1 form = Ui.NewForm();
            byte[] payload = Ui.Concat(new byte[4], Noise(2000)), trailer = Ui.Trailer("S8500", "rc1");
            Ui.Click(form, "button15", Ui.Write("packed.rc1", Ui.Concat(Ui.Compress(payload), trailer)), Ui.Dir + "/out.rc1");
            Assert.Equal(Ui.Concat(payload, trailer), File.ReadAllBytes(Ui.Dir + "/out.rc1"));
            // Feeding the already inflated output back in must leave it unchanged.
            Ui.Click(form, "button15", Ui.Dir + "/out.rc1", Ui.Dir + "/again.rc1");
            Assert.Equal(Ui.Concat(payload, trailer), File.ReadAllBytes(Ui.Dir + "/again.rc1"));
            // Random bytes are not a valid deflate stream, so the error box is answered with OK
            // and the status label must show the error.
            Ui.Click(form, "button15", Ui.Write("damaged.rc1", Ui.Concat(Noise(2000), trailer)), Ui.Dir + "/none.rc1", "OK");
            Assert.Equal("Error...", Ui.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text);
        }

        [Fact]
        public void DecryptAndDecompressTakesWave3FromTrailer()
        {
            Form1 form = Ui.NewForm();
            byte[] payload = Ui.Concat(new byte[4], Noise(3000));
            foreach (string model in new[] { "S8600", "S8500" })
            {
                byte[] packed = Ui.Compress(payload), trailer = Ui.Trailer(model, "ffs");
                string file = Ui.Write(model + ".ffs", Ui.Concat(packed, trailer));
                // The two models are encrypted over different ranges, so the one button must pick
                // the range from the model in the trailer.
                if (model == "S8600") Module1.Encrypt(file, file, 96, 1024); else Module1.Encrypt(file, file, 0, packed.Length);
                Ui.Click(form, "button4", file, Ui.Dir + "/" + model + ".out");
                Assert.Equal(Ui.Concat(payload, trailer), File.ReadAllBytes(Ui.Dir + "/" + model + ".out"));
            }
        }

        [Fact]
        public void SignWritesChecksumAndLength()
        {
            Form1 form = Ui.NewForm();
            string file = Ui.Write("edited.ffs", Ui.Concat(new byte[] { 200, 100, 7 }, Ui.Trailer("S8500", "ffs")));
            Ui.Click(form, "button11", file);
            byte[] signed = File.ReadAllBytes(file);
            // The trailer starts at offset 3. Its first four bytes hold the byte sum 200 + 100 + 7
            // = 307, the next four hold the payload length 3, and the model at offset 12 is kept.
            Assert.Equal(307u, BitConverter.ToUInt32(signed, 3));
            Assert.Equal(3, BitConverter.ToInt32(signed, 7));
            Assert.Equal("S8500", System.Text.Encoding.ASCII.GetString(signed, 3 + 12, 5));
        }
    }
}
