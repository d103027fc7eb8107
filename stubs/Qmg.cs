// Stand-in for Quram's proprietary QMG codec: decodes what System.Drawing reads (PNG, JPEG, BMP, GIF) and encodes PNG.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Wave_Remaker
{
    static class Qmg
    {
        public static Bitmap Decode(byte[] data)
        {
            try
            {
                Bitmap picture = new Bitmap(new MemoryStream(data));
                // Mono accepts any bytes here and fails only when the picture is used
                return picture.Width > 0 ? picture : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static byte[] Encode(Bitmap picture)
        {
            MemoryStream output = new MemoryStream();
            picture.Save(output, ImageFormat.Png);
            return output.ToArray();
        }
    }
}
