// Stand-in for the Unity engine (not Unity's code): renderers as holders of their materials (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        [NonSerialized] HashSet<Material> mOwn = new HashSet<Material>();

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
        }
        /// <summary>This renderer's own copy of its first material, made on first use (as in Unity).</summary>
        public Material material { get { Own(0); return sharedMaterial; } set { sharedMaterial = value; } }
        /// <summary>This renderer's own copies of all its materials, made on first use; setting replaces them.</summary>
        public Material[] materials
        {
            get { for (int i = 0; i < m_Materials.Length; i++) Own(i); return (Material[])m_Materials.Clone(); }
            set { m_Materials = (Material[])(value ?? new Material[0]).Clone(); }
        }
        void Own(int i)
        {
            if (i >= m_Materials.Length || m_Materials[i] == null || mOwn.Contains(m_Materials[i])) return;
            var copy = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
            mOwn.Add(copy);
            m_Materials[i] = copy;
        }
    }

    public class MeshRenderer : Renderer { }
}
