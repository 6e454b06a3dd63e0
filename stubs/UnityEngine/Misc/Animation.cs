// Stand-in for the Unity engine (not Unity's code): Animator and ParticleSystem as value holders (nothing animates).
namespace UnityEngine
{
    /// <summary>Nothing animates and no state machine reads the parameters, so setting one changes nothing.</summary>
    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value) { }
    }

    public class ParticleSystem : Component
    {
        float m_PlaybackSpeed = 1f;
        bool m_EmissionEnabled = true;

        public float playbackSpeed { get { return m_PlaybackSpeed; } set { m_PlaybackSpeed = value; } }

        public EmissionModule emission { get { return new EmissionModule(this); } }
        /// <summary>A view on the system's emission settings, as in Unity (a struct that writes through).</summary>
        public struct EmissionModule
        {
            readonly ParticleSystem mSystem;
            internal EmissionModule(ParticleSystem system) { mSystem = system; }
            public bool enabled { get { return mSystem.m_EmissionEnabled; } set { mSystem.m_EmissionEnabled = value; } }
        }
    }
}
