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
        static readonly PropertyValues sGlobals = new PropertyValues();

        /// <summary>The shader of that name: every name exists, one Shader per name.</summary>
        public static Shader Find(string name)
        {
            if (!sShaders.TryGetValue(name, out Shader s) || !s) sShaders[name] = s = new Shader { name = name };
            return s;
        }
        public static void SetGlobalTexture(string name, Texture value) { sGlobals.Set(name, value); }
        public static Texture GetGlobalTexture(string name) { return sGlobals.Get<Texture>(name); }
        public static void SetGlobalFloat(string name, float value) { sGlobals.Set(name, value); }
        public static float GetGlobalFloat(string name) { return sGlobals.Get<float>(name); }
    }

    /// <summary>Property values by name. A colour never set reads white, a float 0, a texture null.</summary>
    public class Material : Object
    {
        Shader m_Shader;
        PropertyValues m_Values = new PropertyValues();

        Material() { }
        public Material(Shader shader) { m_Shader = shader; }
        /// <summary>A copy of the source's shader, name and values.</summary>
        public Material(Material source)
        {
            m_Shader = source.m_Shader;
            m_Values.CopyFrom(source.m_Values);
            name = source.name;
        }

        public Shader shader { get { return m_Shader; } set { m_Shader = value; } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

        public void SetColor(string name, Color value) { m_Values.Set(name, value); }
        public Color GetColor(string name) { return m_Values.Get(name, Color.white); }
        public void SetFloat(string name, float value) { m_Values.Set(name, value); }
        public float GetFloat(string name) { return m_Values.Get<float>(name); }
        public void SetMatrix(string name, Matrix4x4 value) { m_Values.Set(name, value); }
        public Matrix4x4 GetMatrix(string name) { return m_Values.Get(name, Matrix4x4.identity); }
        public void SetTexture(string name, Texture value) { m_Values.Set(name, value); }
        public Texture GetTexture(string name) { return m_Values.Get<Texture>(name); }
        public void SetTextureOffset(string name, Vector2 value) { m_Values.Set(name + "_ST.offset", value); }
        public Vector2 GetTextureOffset(string name) { return m_Values.Get<Vector2>(name + "_ST.offset"); }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        internal int m_Width, m_Height;
        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }
    }

    public class Texture2D : Texture
    {
        Texture2D() { }
        public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
    }

    public class Cubemap : Texture
    {
        Cubemap() { }
        public Cubemap(int width, TextureFormat format, bool mipChain) { m_Width = m_Height = width; }
    }

    public class RenderTexture : Texture
    {
        bool m_IsCubemap, m_UseMipMap;
        RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; }
        public bool isCubemap { get { return m_IsCubemap; } set { m_IsCubemap = value; } }
        public bool useMipMap { get { return m_UseMipMap; } set { m_UseMipMap = value; } }
    }

    public class Sprite : Object
    {
        Texture2D m_Texture;
        Sprite() { }
        /// <summary>A sprite over part of a texture (the texture may be null: a placeholder).</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { m_Texture = texture }; }
        public Texture2D texture { get { return m_Texture; } }
    }
}
