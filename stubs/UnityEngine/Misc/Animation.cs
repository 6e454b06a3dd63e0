// Stand-in for the Unity engine (not Unity's code): Animator and ParticleSystem as value holders (nothing animates).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Parameters as values: nothing animates and no state machine reads them.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, bool> mBools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { mBools[name] = value; }
        public bool GetBool(string name) { return mBools.TryGetValue(name, out bool b) && b; }
    }

    public class ParticleSystem : Component
    {
        [NonSerialized] bool mPlaying;
        float m_PlaybackSpeed = 1f;
        bool m_EmissionEnabled = true;

        public bool isPlaying { get { return mPlaying && gameObject.activeInHierarchy; } }
        public float playbackSpeed { get { return m_PlaybackSpeed; } set { m_PlaybackSpeed = value; } }
        public void Play() { mPlaying = true; }
        public void Stop() { mPlaying = false; }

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
