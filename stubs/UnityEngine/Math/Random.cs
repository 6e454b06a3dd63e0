// Stand-in for the Unity engine (not Unity's code): math types.
namespace UnityEngine
{
    /// <summary>
    /// Pseudo-random numbers from one shared System.Random with a fixed seed, so runs repeat.
    /// </summary>
    public static class Random
    {
        static readonly System.Random s_Rng = new System.Random(12345);

        /// <summary>A float in 0..1, both ends included.</summary>
        public static float value => (float)(s_Rng.Next() / (double)(int.MaxValue - 1));

        /// <summary>A float between min and max, both included.</summary>
        public static float Range(float min, float max) => min + (max - min) * value;

        /// <summary>An int from min up to but not including max (min if they are equal).</summary>
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return (int)s_Rng.NextInt64(min, max);
            return (int)s_Rng.NextInt64((long)max + 1, (long)min + 1); // reversed: (max, min]
        }
    }
}
