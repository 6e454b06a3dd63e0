// Stand-in for the Unity engine (not Unity's code): touches (set by the host), the accelerometer and the screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly Queue<Touch[]> sQueued = new Queue<Touch[]>();
        static Touch[] sTouches = new Touch[0];

        public static Touch[] touches { get { return (Touch[])sTouches.Clone(); } }
        public static Touch GetTouch(int index) { return sTouches[index]; }
        /// <summary>A device lying still and flat: the host tilts nothing.</summary>
        public static Vector3 acceleration { get; } = new Vector3(0, 0, -1);

        /// <summary>Queues the touches that the coming frames see, one array a frame (the host's swipe).</summary>
        public static void QueueTouches(params Touch[][] frames) { foreach (Touch[] f in frames) sQueued.Enqueue(f); }
        internal static void Update() { sTouches = sQueued.Count > 0 ? sQueued.Dequeue() : new Touch[0]; }
    }

    public static class Screen
    {
        public static int width { get; } = 1920;
        public static int height { get; } = 1080;
    }
}
