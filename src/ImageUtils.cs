using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Wave_Remaker.ImageUtils
{
    public class Item
    {
        public uint item_ID;
        public uint item_width;
        public uint item_height;
        public uint item_bit_format;
        public uint item_compression_method;
        public byte[] data;
    }

    public class HighlightColors
    {
        // colours the markup of a text file: tags, attributes, comments
        public void HighlightRTF(RichTextBox rtb)
        {
            Paint(rtb, @"</?[\w:.-]+|/?>", Color.Blue);
            Paint(rtb, @"[\w:.-]+(?==)", Color.Red);
            Paint(rtb, @"<!--.*?-->", Color.Green);
            rtb.Select(0, 0);
        }

        private void Paint(RichTextBox rtb, string pattern, Color color)
        {
            foreach (Match m in Regex.Matches(rtb.Text, pattern, RegexOptions.Singleline))
            {
                rtb.Select(m.Index, m.Length);
                rtb.SelectionColor = color;
            }
        }
    }
}
