// Stand-in for the Unity engine (not Unity's code): Camera, with real projection math and no rendering.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2, DeferredShading = 3 }

    public class Camera : Behaviour
    {
        float m_FieldOfView = 60f, m_NearClipPlane = 0.3f, m_FarClipPlane = 1000f;
        float m_Aspect = -1f;
        float m_Depth;
        int m_CullingMask = -1;
        CameraClearFlags m_ClearFlags = CameraClearFlags.Skybox;
        Color m_BackgroundColor = new Color(49 / 255f, 77 / 255f, 121 / 255f, 0f);
        RenderingPath m_RenderingPath = RenderingPath.UsePlayerSettings;

        /// <summary>The first enabled camera on an active object tagged "MainCamera" (in creation order), or null.</summary>
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.CompareTag("MainCamera")); }
        }

        /// <summary>Vertical field of view in degrees.</summary>
        public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
        public float nearClipPlane { get { return m_NearClipPlane; } set { m_NearClipPlane = value; } }
        public float farClipPlane { get { return m_FarClipPlane; } set { m_FarClipPlane = value; } }
        /// <summary>Width over height: the screen's unless set.</summary>
        public float aspect { get { return m_Aspect > 0 ? m_Aspect : (float)Screen.width / Screen.height; } set { m_Aspect = value; } }
        public float depth { get { return m_Depth; } set { m_Depth = value; } }
        public int cullingMask { get { return m_CullingMask; } set { m_CullingMask = value; } }
        public CameraClearFlags clearFlags { get { return m_ClearFlags; } set { m_ClearFlags = value; } }
        public Color backgroundColor { get { return m_BackgroundColor; } set { m_BackgroundColor = value; } }
        public RenderingPath renderingPath { get { return m_RenderingPath; } set { m_RenderingPath = value; } }

        /// <summary>x, y 0..1 across the view (0,0 bottom left), z the distance along the camera's forward
        /// (behind the camera z is negative and x, y mirror, as Unity's projection gives).</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = local.z * MathF.Tan(m_FieldOfView * 0.5f * MathF.PI / 180f);
            return new Vector3(0.5f + 0.5f * local.x / (halfHeight * aspect), 0.5f + 0.5f * local.y / halfHeight, local.z);
        }
        /// <summary>In pixels of the screen (Screen.width x Screen.height), z as in WorldToViewportPoint.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        /// <summary>Renders nothing; reports success.</summary>
        public bool RenderToCubemap(RenderTexture cubemap, int faceMask) { return true; }
        public void SetReplacementShader(Shader shader, string replacementTag) { }
    }
}
