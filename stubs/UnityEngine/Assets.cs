// Stand-in for the engine's assets: sprites, textures, fonts, materials, audio and the like are
// blank placeholders (the art is missing); a texture keeps its size and the bytes it was given.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
    }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        internal byte[] data;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        /// <summary>
        /// Keeps the bytes and takes only a PNG's size from its header, and any non-empty bytes
        /// give true; Unity decodes the image and gives false when it cannot.
        /// </summary>
        public bool LoadImage(byte[] bytes) { data = bytes; ReadPngSize(bytes); return bytes != null && bytes.Length > 0; }
        /// <summary>
        /// Hands back the loaded bytes, or Blank.Png, instead of encoding the texture's pixels as
        /// Unity does.
        /// </summary>
        public byte[] EncodeToPNG() => data ?? Blank.Png;
        void ReadPngSize(byte[] b)
        {
            if (b != null && b.Length > 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
                height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
            }
        }
    }

    public class RenderTexture : Texture { public RenderTexture(int w, int h, int d) { width = w; height = h; } }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; } = new Texture2D(2, 2);
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, pivot = pivot, name = texture?.name };
    }

    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
    }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source?.shader; color = source?.color ?? Color.white; }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
    }
    public class Shader : Object { }

    public class AudioClip : Object { public float length => 1; }
    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; internal set; } = "";
    }
    public class Mesh : Object { }
    public class GUISkin : ScriptableObject { }

    /// <summary>A 1x1 transparent PNG: what the missing art and screenshots are made of.</summary>
    public static class Blank
    {
        public static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
    }
}
