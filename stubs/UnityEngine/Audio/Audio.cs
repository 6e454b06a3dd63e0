// Stand-in for the Unity engine (not Unity's code): audio sources, clips and the listener, with no sound.
// A playing source advances on simulated unscaled time (audio ignores Time.timeScale, as in Unity), lazily.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        int m_Samples, m_Channels = 1, m_Frequency = 44100;

        AudioClip() { }
        /// <summary>A blank clip of lengthSamples samples at frequency per second (length = lengthSamples / frequency).</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (frequency <= 0) throw new ArgumentException("Frequency must be positive");
            return new AudioClip { name = name, m_Samples = lengthSamples, m_Channels = channels, m_Frequency = frequency };
        }
        /// <summary>Seconds.</summary>
        public float length { get { return (float)m_Samples / m_Frequency; } }
    }

    public class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        float m_Volume = 1f, m_Pitch = 1f;
        bool m_Loop, m_Mute, m_PlayOnAwake = true;
        [NonSerialized] bool mPlaying, mPaused;
        [NonSerialized] float mTime, mSyncedAt;
        [NonSerialized] readonly List<(AudioClip clip, float volumeScale)> mOneShots = new List<(AudioClip, float)>();

        /// <summary>Changing the clip stops the source.</summary>
        public AudioClip clip { get { return m_Clip; } set { Sync(); if (!ReferenceEquals(value, m_Clip)) { mPlaying = false; mTime = 0f; } m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public float pitch { get { return m_Pitch; } set { Sync(); m_Pitch = value; } }
        public bool loop { get { return m_Loop; } set { Sync(); m_Loop = value; } }
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }
        /// <summary>A value only: nothing starts by itself (the host calls Play for a source that plays on awake).</summary>
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
        public bool isPlaying { get { Sync(); return mPlaying && !mPaused; } }
        /// <summary>The playback position in seconds.</summary>
        public float time { get { Sync(); return mTime; } set { Sync(); mTime = MathF.Max(0f, value); } }
        /// <summary>Every PlayOneShot so far, in order (the host reads it; there is no sound).</summary>
        public IReadOnlyList<(AudioClip clip, float volumeScale)> oneShots { get { return mOneShots; } }

        public void Play()
        {
            Sync();
            mPlaying = m_Clip != null && isActiveAndEnabled;
            mPaused = false;
            mTime = 0f;
        }
        public void Stop() { Sync(); mPlaying = false; mPaused = false; mTime = 0f; }
        public void Pause() { Sync(); mPaused = true; }
        public void UnPause() { Sync(); mPaused = false; }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null && isActiveAndEnabled) mOneShots.Add((clip, volumeScale)); }

        /// <summary>Brings the position up to now: a non-looping clip that has run out stops, and so does a disabled source.</summary>
        void Sync()
        {
            float now = Time.unscaledTime;
            if (!isActiveAndEnabled) mPlaying = false;
            if (mPlaying && !mPaused && m_Clip != null)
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

    public class AudioListener : Behaviour { }
}
