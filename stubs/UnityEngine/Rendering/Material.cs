// Stand-in for the Unity engine (not Unity's code): materials, shaders, textures and sprites as value holders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Shader property values by name; Instantiate copies them (remapping engine objects).</summary>
    [Serializable]
    internal sealed class PropertyValues : ICloneByEngine
    {
        [NonSerialized] internal Dictionary<string, object> Values = new Dictionary<string, object>();

        internal T Get<T>(string name, T fallback = default(T)) { return Values.TryGetValue(name, out object v) && v is T t ? t : fallback; }
        internal void Set(string name, object value) { Values[name] = value; }
        internal void CopyFrom(PropertyValues other, Dictionary<Object, Object> map = null)
        {
            Values = other.Values.ToDictionary(kv => kv.Key, kv => map != null && kv.Value is Object o && map.TryGetValue(o, out Object m) ? m : kv.Value);
        }
        void ICloneByEngine.AfterCopy(object copy, Dictionary<Object, Object> map) { ((PropertyValues)copy).CopyFrom(this, map); }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();

        /// <summary>The shader of that name: every name exists, one Shader per name.</summary>
        public static Shader Find(string name)
        {
            if (!sShaders.TryGetValue(name, out Shader s) || !s) sShaders[name] = s = new Shader { name = name };
            return s;
        }
        /// <summary>Nothing draws, and no caller reads a global back: the value is dropped.</summary>
        public static void SetGlobalTexture(string name, Texture value) { }
    }

    /// <summary>Property values by name. A colour never set reads white, a texture null, an offset zero.</summary>
    public class Material : Object
    {
        PropertyValues m_Values = new PropertyValues();

        Material() { }
        /// <summary>A blank material (the shader only says how it would be drawn; nothing is).</summary>
        public Material(Shader shader) { }
        /// <summary>A copy of the source's name and values.</summary>
        public Material(Material source)
        {
            m_Values.CopyFrom(source.m_Values);
            name = source.name;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return m_Values.Get<Texture>("_MainTex"); } set { m_Values.Set("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return m_Values.Get<Vector2>("_MainTex_ST.offset"); } set { m_Values.Set("_MainTex_ST.offset", value); } }

        public void SetColor(string name, Color value) { m_Values.Set(name, value); }
        public Color GetColor(string name) { return m_Values.Get(name, Color.white); }
        /// <summary>Held, not read back: nothing draws with it.</summary>
        public void SetMatrix(string name, Matrix4x4 value) { m_Values.Set(name, value); }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    /// <summary>A texture as a placeholder: no pixels, and no caller asks its size.</summary>
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        Texture2D() { }
        public Texture2D(int width, int height) { }
    }

    public class Cubemap : Texture
    {
        Cubemap() { }
        public Cubemap(int width, TextureFormat format, bool mipChain) { }
    }

    public class RenderTexture : Texture
    {
        bool m_IsCubemap, m_UseMipMap;
        RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { }
        public bool isCubemap { get { return m_IsCubemap; } set { m_IsCubemap = value; } }
        public bool useMipMap { get { return m_UseMipMap; } set { m_UseMipMap = value; } }
    }

    public class Sprite : Object
    {
        Sprite() { }
        /// <summary>A sprite over part of a texture: a placeholder (nothing reads its texture).</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
    }
}
