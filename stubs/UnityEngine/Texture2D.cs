// Stand-in for UnityEngine.Texture2D: pixels kept in memory; PNG and JPG bytes are kept as they were loaded.
using System;

namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        Color32[] pixels;
        internal byte[] encoded;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            format = textureFormat;
            Resize(width, height);
        }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height, textureFormat, mipChain) { }
        internal Texture2D() : this(2, 2) { }

        public TextureFormat format { get; private set; }

        public static Texture2D whiteTexture => Filled(Color.white);
        static Texture2D Filled(Color c)
        {
            var t = new Texture2D(4, 4);
            var colors = new Color[16];
            Array.Fill(colors, c);
            t.SetPixels(colors);
            return t;
        }

        public bool Resize(int w, int h)
        {
            width = Math.Max(1, w);
            height = Math.Max(1, h);
            pixels = new Color32[width * height];
            return true;
        }
        public void SetPixels(Color[] colors) { for (int i = 0; i < pixels.Length && i < colors.Length; i++) pixels[i] = colors[i]; }
        public void Apply() { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        /// <summary>Keeps the image bytes; reads the size from a PNG header, as decoding would give it.</summary>
        public bool LoadImage(byte[] data) => LoadImage(data, false);
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length == 0) return false;
            encoded = data;
            // Only a PNG's size is read, which leaves the pixels blank, and JPG data changes
            // neither size nor pixels, unlike Unity, which decodes both formats into pixels.
            if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
                Resize(data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19], data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23]);
            return true;
        }
        public void ReadPixels(Rect source, int destX, int destY) { }
        /// <summary>
        /// Returns the bytes last given to LoadImage, or none, unlike Unity, which encodes the
        /// current pixels.
        /// </summary>
        public byte[] EncodeToPNG() => encoded ?? Array.Empty<byte>();
        public byte[] EncodeToJPG() => encoded ?? Array.Empty<byte>();
    }
}
