using System;
using UnityEngine;

namespace Cinemachine.Assets
{
    /// <summary>
    /// Asset describing the Perlin noise (camera shake) of a CinemachineVirtualCamera. Each entry of
    /// PositionNoise and OrientationNoise is one filter; the NoiseMutator sums the filters per axis.
    /// </summary>
    public sealed class NoiseSettings : ScriptableObject
    {
        /// <summary>Frequency and amplitude of the noise on one axis</summary>
        [Serializable]
        public struct NoiseParams
        {
            /// <summary>How fast the noise changes, in samples of the Perlin field per second of noise time</summary>
            public float Frequency;

            /// <summary>Scale of the noise: each sample is (Perlin value - 0.5) * Amplitude</summary>
            public float Amplitude;
        }

        /// <summary>One noise filter: the noise parameters for each of the three axes</summary>
        [Serializable]
        public struct TransformNoiseParams
        {
            public NoiseParams X;
            public NoiseParams Y;
            public NoiseParams Z;
        }

        /// <summary>Positional noise filters, in the camera's local axes (world units)</summary>
        [Tooltip("Positional noise filters, in the camera's local axes (world units)")]
        public TransformNoiseParams[] PositionNoise = new TransformNoiseParams[0];

        /// <summary>Rotational noise filters, as Euler angles in degrees</summary>
        [Tooltip("Rotational noise filters, as Euler angles in degrees")]
        public TransformNoiseParams[] OrientationNoise = new TransformNoiseParams[0];
    }
}
