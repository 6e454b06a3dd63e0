using System;
using UnityEngine;
using Cinemachine.Assets;

namespace Cinemachine.Noise
{
    /// <summary>
    /// The NoiseMutator contains a number of PerlinNoiseFilters that it iterates each
    /// step based on the asset settings loaded into it.
    /// 
    /// Whenever this object is instantiated a random set of offsets are captured that
    /// can be applied to each consuming CinemachineVirtualCamera object. The config is
    /// shared, but the actual resulting key frames are unique, and subject to the frames
    /// per second that the rigs with which it is associated with operate at.
    /// </summary>
    internal sealed class NoiseMutator
    {
        private readonly NoiseSettings mNoiseSettings;
        
        private readonly Vector3 mNoiseOffsets = Vector3.zero;

        public NoiseMutator(NoiseSettings settings)
        {
            mNoiseSettings = settings;

            // A null asset fails fast here instead of failing on every Iterate.
            if (mNoiseSettings == null)
            {
                throw new ArgumentException("NoiseSettings cannot be NULL when instantiating a NoiseMutator!");
            }

            // Randomize the noise coordinates so that copies don't move in lockstep
            // Time.time is a hack to make sure we aren't the same coordinate twice in a row.
            mNoiseOffsets = new Vector3(UnityEngine.Random.Range(-Time.time, 10000f), UnityEngine.Random.Range(-Time.time, 10000f), UnityEngine.Random.Range(-Time.time, 10000f));
            
            // Zero noise until the first Iterate, so stripping the previous noise removes nothing
            // on the first update.
            TranslationalNoise = Vector3.zero;
            OrientationNoise = Quaternion.identity;
        }

        /// <summary>
        /// The current amount of noise being applied to the target virtual camera in 
        /// base vector format.
        /// </summary>
        public Vector3 TranslationalNoise 
        {
            get; private set;
        }

        /// <summary>
        /// The current rotation noise being applied to the virtual camera as a quaternion.
        /// </summary>
        public Quaternion OrientationNoise 
        {
            get; private set;
        }

        /// <summary>
        /// Iterates the current noise state to prepare a new key for the frame. Usually called once per update and 
        /// requires the accumulated noise time to be provided as well (so that it can iterate an appropriate
        /// amount based on the configuration of the PerlinNoiseFilters).
        /// </summary>
        /// <param name="time">The time component to use with the PerlinNoiseFilters - typically this will be the accumulated noise time.</param>
        public void Iterate(float time, float amplitudeScalar = 1)
        {
            if (mNoiseSettings == null)
            {
                return;
            }
            
            // The amplitude scalar scales both outputs. The rotational vector is read as Euler
            // angles in degrees.
            TranslationalNoise = GetCombinedFilterResults(mNoiseSettings.PositionNoise, time, mNoiseOffsets) * amplitudeScalar;
            OrientationNoise = Quaternion.Euler(GetCombinedFilterResults(mNoiseSettings.OrientationNoise, time, mNoiseOffsets) * amplitudeScalar);
        }
        
        public static Vector3 GetCombinedFilterResults(NoiseSettings.TransformNoiseParams[] noiseParams, float time, Vector3 noiseOffsets)
        {
            if (noiseParams == null)
            {
                // A null filter array contributes no noise.
                return Vector3.zero;
            }
            
            // Filters are summed, so layered filters add together; an empty array gives zero.
            float x = 0;
            float y = 0;
            float z = 0;

            foreach (var noiseParam in noiseParams)
            {
                // Get an intermediary value - this is the 1:1 scaling of the noise, we want to be able to adjust the
                // frequency and then convert it back to -.5, .5 range for perlin (this time with an amplitude scale).
                Vector3 noise = new Vector3(noiseParam.X.Frequency, noiseParam.Y.Frequency, noiseParam.Z.Frequency);
                // Per axis the sample coordinate is frequency * (time + offset). For example,
                // frequency 2, time 3 and offset 100 give 206.
                noise.Scale(time * Vector3.one + noiseOffsets);
                
                // Get the new calculated noise value
                var newRawNoise = new Vector3(Mathf.PerlinNoise(noise.x, 0), Mathf.PerlinNoise(noise.y, 0), Mathf.PerlinNoise(noise.z, 0));
                
                // Convert it so that it is between -.5f and .5f, and then convert it to the PerlinNoiseFilter defined amplitude. The result
                // is then supposed to be in the real -Amplitude -> + Amplitude range (2xAmplitude).
                newRawNoise -= Vector3.one * 0.5f;
                
                // cache the value
                x += newRawNoise.x * noiseParam.X.Amplitude;
                y += newRawNoise.y * noiseParam.Y.Amplitude;
                z += newRawNoise.z * noiseParam.Z.Amplitude;
            }
            
            // Each filter adds (PerlinNoise - 0.5) * Amplitude. For example, a sample of 0.8 with
            // Amplitude 2 adds 0.6.
            return new Vector3(x, y, z);
        }
    }
}
