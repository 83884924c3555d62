// Stand-in for Unity's UnityEngine.Texture, Texture2D and RenderTexture: textures with real pixels held in memory (no GPU).
using System;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
    }

    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        internal Texture()
        {
            filterMode = FilterMode.Bilinear;
        }

        public int width
        {
            get { return m_Width; }
        }

        public int height
        {
            get { return m_Height; }
        }

        public FilterMode filterMode { get; set; }
    }

    /// <summary>
    /// Pixels are kept as 8-bit RGBA, rows from the bottom (y = 0 is the bottom row, as in Unity).
    /// Formats without alpha read back with alpha 1.
    /// </summary>
    public class Texture2D : Texture
    {
        // What ReadPixels "reads" from the screen: there is no renderer, so the screen is blank.
        internal static Color BlankScreenColor = new Color(0f, 0f, 0f, 1f);

        private byte[] m_Data;
        private TextureFormat m_Format;
        private bool m_MipChain;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            Allocate(width, height, textureFormat, mipChain);
        }

        public TextureFormat format { get { return m_Format; } }

        public int mipmapCount
        {
            get
            {
                if (!m_MipChain)
                {
                    return 1;
                }
                int count = 1;
                for (int size = Math.Max(m_Width, m_Height); size > 1; size >>= 1)
                {
                    count++;
                }
                return count;
            }
        }

        private void Allocate(int w, int h, TextureFormat fmt, bool mipChain)
        {
            if (w < 0 || h < 0)
            {
                throw new ArgumentException("Texture dimensions must not be negative");
            }
            m_Width = w;
            m_Height = h;
            m_Format = fmt;
            m_MipChain = mipChain;
            m_Data = new byte[w * h * 4];
            if (!HasAlpha(fmt))
            {
                for (int i = 3; i < m_Data.Length; i += 4)
                {
                    m_Data[i] = 255;
                }
            }
        }

        private static bool HasAlpha(TextureFormat fmt)
        {
            return fmt != TextureFormat.RGB24;
        }

        private static byte ToByte(float v)
        {
            return (byte)Math.Round((v < 0f ? 0f : (v > 1f ? 1f : v)) * 255f);
        }

        // Coordinates outside the texture repeat it (Unity's default wrap mode).
        private static int Wrap(int v, int size)
        {
            int m = v % size;
            return m < 0 ? m + size : m;
        }

        public Color GetPixel(int x, int y)
        {
            if (m_Width == 0 || m_Height == 0)
            {
                return Color.clear;
            }
            int i = (Wrap(y, m_Height) * m_Width + Wrap(x, m_Width)) * 4;
            return new Color(m_Data[i] / 255f, m_Data[i + 1] / 255f, m_Data[i + 2] / 255f, m_Data[i + 3] / 255f);
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height)
            {
                return;
            }
            int i = (y * m_Width + x) * 4;
            m_Data[i] = ToByte(color.r);
            m_Data[i + 1] = ToByte(color.g);
            m_Data[i + 2] = ToByte(color.b);
            m_Data[i + 3] = HasAlpha(m_Format) ? ToByte(color.a) : (byte)255;
        }

        internal Color[] GetPixels()
        {
            Color[] result = new Color[m_Width * m_Height];
            for (int y = 0; y < m_Height; y++)
            {
                for (int x = 0; x < m_Width; x++)
                {
                    result[y * m_Width + x] = GetPixel(x, y);
                }
            }
            return result;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length < m_Width * m_Height)
            {
                throw new ArgumentException("Array size must be at least width*height");
            }
            for (int y = 0; y < m_Height; y++)
            {
                for (int x = 0; x < m_Width; x++)
                {
                    SetPixel(x, y, colors[y * m_Width + x]);
                }
            }
        }

        /// <summary>Uploads to the GPU in Unity; pixels here are always current.</summary>
        public void Apply()
        {
        }

        /// <summary>Changes the size; the old pixels are dropped (Unity leaves them undefined).</summary>
        internal bool Resize(int width, int height)
        {
            Allocate(width, height, m_Format, m_MipChain);
            return true;
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            ReadPixels(source, destX, destY, true);
        }

        /// <summary>
        /// Copies the screen area into the texture. No renderer exists, so every screen pixel has
        /// BlankScreenColor; parts of the area outside the screen or the texture are left as they were.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            int sx = (int)source.x, sy = (int)source.y;
            int w = (int)source.width, h = (int)source.height;
            for (int j = 0; j < h; j++)
            {
                for (int i = 0; i < w; i++)
                {
                    int scrX = sx + i, scrY = sy + j;
                    if (scrX < 0 || scrY < 0 || scrX >= Screen.width || scrY >= Screen.height)
                    {
                        continue;
                    }
                    SetPixel(destX + i, destY + j, BlankScreenColor);
                }
            }
        }

        /// <summary>Mip level 0 in the layout of the texture's format.</summary>
        public byte[] GetRawTextureData()
        {
            int n = m_Width * m_Height;
            int bpp = RawBytesPerPixel(m_Format);
            byte[] raw = new byte[n * bpp];
            for (int p = 0; p < n; p++)
            {
                byte r = m_Data[p * 4], g = m_Data[p * 4 + 1], b = m_Data[p * 4 + 2], a = m_Data[p * 4 + 3];
                int o = p * bpp;
                switch (m_Format)
                {
                    case TextureFormat.RGB24: raw[o] = r; raw[o + 1] = g; raw[o + 2] = b; break;
                    default: raw[o] = r; raw[o + 1] = g; raw[o + 2] = b; raw[o + 3] = a; break;
                }
            }
            return raw;
        }

        public void LoadRawTextureData(byte[] data)
        {
            int n = m_Width * m_Height;
            int bpp = RawBytesPerPixel(m_Format);
            if (data == null || data.Length < n * bpp)
            {
                throw new ArgumentException("LoadRawTextureData: not enough data provided (will result in overread).");
            }
            for (int p = 0; p < n; p++)
            {
                int o = p * bpp, d = p * 4;
                switch (m_Format)
                {
                    case TextureFormat.RGB24:
                        m_Data[d] = data[o]; m_Data[d + 1] = data[o + 1]; m_Data[d + 2] = data[o + 2]; m_Data[d + 3] = 255; break;
                    default:
                        Buffer.BlockCopy(data, o, m_Data, d, 4); break;
                }
            }
        }

        private static int RawBytesPerPixel(TextureFormat fmt)
        {
            switch (fmt)
            {
                case TextureFormat.RGB24: return 3;
                default: return 4;
            }
        }

        // Instantiate(texture) copies the pixels, as Unity does.
        internal override Object CloneAsset()
        {
            Texture2D copy = (Texture2D)base.CloneAsset();
            copy.m_Data = (byte[])m_Data.Clone();
            return copy;
        }

        // Raw RGBA access for ImageConversion (rows from the bottom).
        internal byte[] Rgba32 { get { return m_Data; } }

        internal bool HasAlphaChannel { get { return HasAlpha(m_Format); } }

        /// <summary>Replaces size and pixels at once (a decoded image): format RGBA32, as Unity's LoadImage.</summary>
        internal void SetDecoded(int w, int h, byte[] rgbaBottomUp)
        {
            m_Width = w;
            m_Height = h;
            m_Format = TextureFormat.RGBA32;
            m_Data = rgbaBottomUp;
        }
    }

    public class RenderTexture : Texture
    {
        internal RenderTexture()
        {
        }
    }
}
