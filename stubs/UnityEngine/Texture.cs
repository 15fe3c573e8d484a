// Stand-in for the Unity engine (textures, sprites, materials, shaders, meshes, fonts): hold their values; nothing is drawn, so the screen read back is black.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;
        byte[] encoded;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
        }

        public TextureFormat format { get; private set; }

        Color32[] Pixels
        {
            get
            {
                if (pixels == null || pixels.Length != width * height) pixels = new Color32[width * height];
                return pixels;
            }
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) Pixels[y * width + x] = color;
        }

        public Color GetPixel(int x, int y)
        {
            // Clamped whatever wrapMode holds; Unity repeats out-of-range coordinates when the
            // wrap mode is Repeat.
            x = Mathf.Clamp(x, 0, width - 1);
            y = Mathf.Clamp(y, 0, height - 1);
            return Pixels[y * width + x];
        }

        /// <summary>
        /// Does nothing here, as there is no GPU copy; Unity uploads the changed pixels.
        /// </summary>
        public void Apply() { }

        public void LoadRawTextureData(byte[] data)
        {
            int bpp = format == TextureFormat.RGB24 ? 3 : 4;
            if (data.Length < width * height * bpp) throw new UnityException("LoadRawTextureData: not enough data provided (will result in overread).");
            Color32[] p = Pixels;
            for (int i = 0; i < p.Length; i++)
                p[i] = new Color32(data[i * bpp], data[i * bpp + 1], data[i * bpp + 2], bpp == 4 ? data[i * bpp + 3] : (byte)255);
        }

        // Nothing is rendered here: the screen is black.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    SetPixel(destX + x, destY + y, Color.black);
        }

        public bool LoadImage(byte[] data) { return LoadImage(data, false); }

        // Keeps the encoded image and takes its size from the PNG or JPEG header (no decoding).
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            int w, h;
            if (!ImageSize(data, out w, out h)) return false;
            encoded = data;
            width = w;
            height = h;
            // Pixels read afterwards are all zero, as nothing is decoded; Unity fills them from
            // the image.
            pixels = null;
            return true;
        }

        static bool ImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d.Length > 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return true;
            }
            if (d.Length > 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length && d[i] == 0xFF)
                {
                    byte marker = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }

        // Only sent over the network (Photon), which isn't here; no JPEG encoder in the stand-in.
        public byte[] EncodeToJPG()
        {
            if (encoded != null && encoded.Length > 1 && encoded[0] == 0xFF && encoded[1] == 0xD8) return encoded;
            throw new NotSupportedException("EncodeToJPG: the engine stand-in has no JPEG encoder");
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Every name gives a new Shader here; Unity returns null when no shader has that name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }

        public static int PropertyToID(string name) { return Animator.StringToHash(name); }
    }

    public class Material : Object
    {
        readonly Dictionary<int, object> properties = new Dictionary<int, object>();
        readonly HashSet<string> keywords = new HashSet<string>();

        internal Material(Shader shader) { this.shader = shader; }

        // For Instantiate (a copy of a material), which fills in the fields.
        Material() { }

        public Shader shader { get; set; }

        public Texture mainTexture { get; set; }

        public void EnableKeyword(string keyword) { keywords.Add(keyword); }

        public void SetColor(int nameID, Color value) { properties[nameID] = value; }

        public void SetFloat(int nameID, float value) { properties[nameID] = value; }

        public void SetTexture(string name, Texture value)
        {
            if (name == "_MainTex") mainTexture = value;
            else properties[Shader.PropertyToID(name)] = value;
        }
    }

    public class Mesh : Object
    {
        /// <summary>
        /// Always 0 in this stub; Unity counts the mesh's blend shapes.
        /// </summary>
        public int blendShapeCount { get { return 0; } }
    }

    public struct CharacterInfo
    {
        public int advance { get; set; }
    }

    public class Font : Object
    {
        public Material material { get; set; }

        // No glyphs are rasterised here, so no character is in the font texture (as Unity answers then).
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            info = new CharacterInfo();
            return false;
        }
    }

    public class TextGenerator
    {
        public int fontSizeUsedForBestFit { get; internal set; }
    }
}
