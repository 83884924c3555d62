// Stand-in for Unity's UnityEngine.ImageConversion: PNG encode/decode of Texture2D through the BigGustave package.
using System;
using System.IO;
using BigGustave;

namespace UnityEngine
{
    public static class ImageConversion
    {
        /// <summary>PNG of the texture (with an alpha channel when its format has one).</summary>
        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            int w = tex.width, h = tex.height;
            bool alpha = tex.HasAlphaChannel;
            byte[] data = tex.Rgba32;
            PngBuilder builder = PngBuilder.Create(w, h, alpha);
            for (int y = 0; y < h; y++)
            {
                int row = (h - 1 - y) * w; // PNG rows run top to bottom, Unity's bottom to top
                for (int x = 0; x < w; x++)
                {
                    int i = (row + x) * 4;
                    builder.SetPixel(new Pixel(data[i], data[i + 1], data[i + 2], alpha ? data[i + 3] : (byte)255, false), x, y);
                }
            }
            using (MemoryStream ms = new MemoryStream())
            {
                builder.Save(ms);
                return ms.ToArray();
            }
        }

        /// <summary>Decodes a PNG into the texture, which takes the image's size. False when the data is no PNG.</summary>
        internal static bool LoadImage(this Texture2D tex, byte[] data)
        {
            if (tex == null || data == null || data.Length == 0)
            {
                return false;
            }
            Png png;
            try
            {
                using (MemoryStream ms = new MemoryStream(data))
                {
                    png = Png.Open(ms);
                }
            }
            catch (Exception)
            {
                return false;
            }
            int w = png.Width, h = png.Height;
            Func<Pixel, byte> alphaOf = TransparencyFromChunks(data);
            byte[] rgba = new byte[w * h * 4];
            for (int y = 0; y < h; y++)
            {
                int row = (h - 1 - y) * w;
                for (int x = 0; x < w; x++)
                {
                    Pixel p = png.GetPixel(x, y);
                    int i = (row + x) * 4;
                    rgba[i] = p.R;
                    rgba[i + 1] = p.G;
                    rgba[i + 2] = p.B;
                    rgba[i + 3] = alphaOf == null ? p.A : alphaOf(p);
                }
            }
            tex.SetDecoded(w, h, rgba);
            return true;
        }

        /// <summary>
        /// BigGustave leaves out a tRNS chunk; this reads it: alpha per palette entry (colour type 3), or the
        /// one transparent colour of a grey or RGB image (types 0, 2). Null when the PNG has none.
        /// </summary>
        private static Func<Pixel, byte> TransparencyFromChunks(byte[] data)
        {
            int colorType = data.Length > 25 ? data[25] : -1;
            int bitDepth = data.Length > 24 ? data[24] : 8;
            byte[] palette = null, trns = null;
            for (int pos = 8; pos + 8 <= data.Length;)
            {
                int length = (data[pos] << 24) | (data[pos + 1] << 16) | (data[pos + 2] << 8) | data[pos + 3];
                string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                if (length < 0 || pos + 12 + length > data.Length || type == "IDAT")
                {
                    break;
                }
                byte[] body = new byte[length];
                Buffer.BlockCopy(data, pos + 8, body, 0, length);
                if (type == "PLTE")
                {
                    palette = body;
                }
                else if (type == "tRNS")
                {
                    trns = body;
                }
                pos += 12 + length;
            }
            if (trns == null)
            {
                return null;
            }
            if (colorType == 3 && palette != null)
            {
                return p =>
                {
                    for (int e = 0; e * 3 + 2 < palette.Length; e++)
                    {
                        if (palette[e * 3] == p.R && palette[e * 3 + 1] == p.G && palette[e * 3 + 2] == p.B)
                        {
                            return e < trns.Length ? trns[e] : (byte)255;
                        }
                    }
                    return 255;
                };
            }
            if ((colorType == 0 && trns.Length >= 2) || (colorType == 2 && trns.Length >= 6))
            {
                // Samples are 16-bit; scale the key to the 8-bit values BigGustave hands out.
                int max = (1 << bitDepth) - 1;
                Func<int, byte> key = k => (byte)Math.Round(((trns[k] << 8) | trns[k + 1]) * 255.0 / max);
                byte kr = key(0), kg = colorType == 2 ? key(2) : kr, kb = colorType == 2 ? key(4) : kr;
                return p => p.R == kr && p.G == kg && p.B == kb ? (byte)0 : (byte)255;
            }
            return null;
        }
    }
}
