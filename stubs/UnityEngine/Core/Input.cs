// Stand-in for the Unity engine (not Unity's code): touches and the accelerometer, set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly Queue<Touch[]> sQueued = new Queue<Touch[]>();
        static Touch[] sTouches = new Touch[0];

        public static Touch[] touches { get { return (Touch[])sTouches.Clone(); } }
        public static int touchCount { get { return sTouches.Length; } }
        public static Touch GetTouch(int index) { return sTouches[index]; }
        public static Vector3 acceleration { get; set; } = new Vector3(0, 0, -1);
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        /// <summary>Queues the touches that the coming frames see, one array a frame (the host's swipe).</summary>
        public static void QueueTouches(params Touch[][] frames) { foreach (Touch[] f in frames) sQueued.Enqueue(f); }
        internal static void Update() { sTouches = sQueued.Count > 0 ? sQueued.Dequeue() : new Touch[0]; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static float dpi { get { return 326f; } }
        public static int sleepTimeout { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }
    public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
}
