// Stand-in for the Unity engine (not Unity's code): audio sources and clips, with no sound.
// A playing source advances on simulated unscaled time (audio ignores Time.timeScale, as in Unity), lazily.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        int m_Samples, m_Frequency = 44100;

        AudioClip() { }
        /// <summary>A blank clip of lengthSamples samples at frequency per second (length = lengthSamples / frequency).</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (frequency <= 0) throw new ArgumentException("Frequency must be positive");
            return new AudioClip { name = name, m_Samples = lengthSamples, m_Frequency = frequency };
        }
        /// <summary>Seconds.</summary>
        public float length { get { return (float)m_Samples / m_Frequency; } }
    }

    public class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        float m_Volume = 1f, m_Pitch = 1f;
        bool m_Loop;
        [NonSerialized] bool mPlaying;
        [NonSerialized] float mTime, mSyncedAt;

        /// <summary>Changing the clip stops the source.</summary>
        public AudioClip clip { get { return m_Clip; } set { Sync(); if (!ReferenceEquals(value, m_Clip)) { mPlaying = false; mTime = 0f; } m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public float pitch { get { return m_Pitch; } set { Sync(); m_Pitch = value; } }
        public bool loop { get { return m_Loop; } set { Sync(); m_Loop = value; } }
        public bool isPlaying { get { Sync(); return mPlaying; } }

        public void Play()
        {
            Sync();
            mPlaying = m_Clip != null && isActiveAndEnabled;
            mTime = 0f;
        }
        /// <summary>No sound, and nothing to keep.</summary>
        public void PlayOneShot(AudioClip clip) { }

        /// <summary>Brings the position up to now: a non-looping clip that has run out stops, and so does a disabled source.</summary>
        void Sync()
        {
            float now = Time.unscaledTime;
            if (!isActiveAndEnabled) mPlaying = false;
            if (mPlaying && m_Clip != null)
            {
                mTime += (now - mSyncedAt) * MathF.Abs(m_Pitch);
                float len = m_Clip.length;
                if (mTime >= len)
                {
                    if (m_Loop && len > 0) mTime %= len;
                    else { mPlaying = false; mTime = 0f; }
                }
            }
            mSyncedAt = now;
        }
    }
}
