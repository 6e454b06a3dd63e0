// Stand-in for the Unity engine (not Unity's code): math types.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>Float math helpers with Unity's semantics (only the members the scripts use).</summary>
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Infinity = float.PositiveInfinity;
        public const float Rad2Deg = (float)(180.0 / Math.PI);

        public static float Abs(float f) => Math.Abs(f);
        public static float Min(float a, float b) => a < b ? a : b;
        public static int Min(int a, int b) => a < b ? a : b;
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Floor(float f) => (float)Math.Floor(f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);

        /// <summary>1 for zero and positive values, -1 for negative ones.</summary>
        public static float Sign(float f) => f >= 0f ? 1f : -1f;

        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static float Clamp01(float value) => value < 0f ? 0f : value > 1f ? 1f : value;

        /// <summary>a + (b - a) * t with t clamped to 0..1.</summary>
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        /// <summary>True when a and b differ by less than a millionth of the larger magnitude.</summary>
        public static bool Approximately(float a, float b) =>
            Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);

        /// <summary>Moves current towards target by at most maxDelta, never overshooting.</summary>
        public static float MoveTowards(float current, float target, float maxDelta) =>
            Math.Abs(target - current) <= maxDelta ? target : current + Sign(target - current) * maxDelta;

        /// <summary>Shortest signed difference target - current in degrees, in -180..180.</summary>
        public static float DeltaAngle(float current, float target)
        {
            float d = Repeat(target - current, 360f);
            return d > 180f ? d - 360f : d;
        }

        /// <summary>Lerp between angles in degrees along the shortest way round (t clamped).</summary>
        public static float LerpAngle(float a, float b, float t) => a + DeltaAngle(a, b) * Clamp01(t);

        // Wraps t into 0..length.
        static float Repeat(float t, float length) => Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);

        /// <summary>
        /// Smooth deterministic 2D gradient noise in 0..1 (0.5 at whole-number coordinates; the
        /// same input always gives the same output).
        /// </summary>
        public static float PerlinNoise(float x, float y)
        {
            double fx = Math.Floor(x), fy = Math.Floor(y);
            int ix = (int)(long)fx, iy = (int)(long)fy;
            double dx = x - fx, dy = y - fy;
            double u = Fade(dx), v = Fade(dy);
            double n00 = Grad(ix, iy, dx, dy), n10 = Grad(ix + 1, iy, dx - 1, dy);
            double n01 = Grad(ix, iy + 1, dx, dy - 1), n11 = Grad(ix + 1, iy + 1, dx - 1, dy - 1);
            double nx0 = n00 + (n10 - n00) * u, nx1 = n01 + (n11 - n01) * u;
            double n = nx0 + (nx1 - nx0) * v; // within about +-0.71 for unit gradients
            return Clamp01((float)(0.5 + n * 0.7));
        }

        static double Fade(double t) => t * t * t * (t * (t * 6 - 15) + 10);

        // Dot product of the offset with one of 8 unit gradient directions picked by hashing the
        // lattice corner.
        static double Grad(int ix, int iy, double dx, double dy)
        {
            uint h = unchecked((uint)ix * 0x8DA6B343u ^ (uint)iy * 0xD8163841u);
            h ^= h >> 15; h = unchecked(h * 0x2C1B3C6Du); h ^= h >> 12; h = unchecked(h * 0x297A2D39u); h ^= h >> 15;
            double angle = (h & 7) * (Math.PI / 4);
            return Math.Cos(angle) * dx + Math.Sin(angle) * dy;
        }
    }

    // ToString helper for the math types: fixed decimals, rounding the shortest decimal form of the
    // float half away from zero (so 2.25 prints as 2.3), invariant culture.
    internal static class MathFormat
    {
        internal static string F(float f, int decimals)
        {
            string fmt = "F" + decimals;
            if (float.IsNaN(f) || float.IsInfinity(f) || Math.Abs(f) > 1e27f)
                return f.ToString(fmt, CultureInfo.InvariantCulture);
            decimal d = decimal.Parse(f.ToString("R", CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture);
            return Math.Round(d, decimals, MidpointRounding.AwayFromZero).ToString(fmt, CultureInfo.InvariantCulture);
        }
    }
}
