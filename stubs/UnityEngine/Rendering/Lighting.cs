// Stand-in for the Unity engine (not Unity's code): lights, lens flares and the scene's render settings as values.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        Color m_Color = Color.white;
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class LensFlare : Behaviour
    {
        float m_Brightness = 1f, m_FadeSpeed = 3f;
        public float brightness { get { return m_Brightness; } set { m_Brightness = value; } }
        public float fadeSpeed { get { return m_FadeSpeed; } set { m_FadeSpeed = value; } }
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogDensity { get; set; } = 0.01f;
    }
}
