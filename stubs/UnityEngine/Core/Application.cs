// Stand-in for the Unity engine (not Unity's code): Application, scenes and asynchronous loads.
using System;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string sDataPath;

        /// <summary>The folder of saved progress: the environment variable UNITY_PERSISTENT_DATA_PATH, else ./savedata; the host and tests may set it.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (sDataPath == null) persistentDataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "savedata");
                return sDataPath;
            }
            set { sDataPath = Path.GetFullPath(value); Directory.CreateDirectory(sDataPath); }
        }
        public static string version { get; } = "1.0";
        public static bool isPlaying { get; set; } = true;
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>Online by default; the host can switch it to run the offline branch.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
        public static void LoadLevel(string name) { Player.RequestLoad(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Player.RequestLoadAsync(name); }
        public static AsyncOperation LoadLevelAsync(int index) { return Player.RequestLoadAsync(index); }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal readonly string mScene;
        float mProgress;
        internal AsyncOperation(string scene) { mScene = scene; }

        public bool allowSceneActivation { get; set; } = true;
        public float progress { get { return mProgress; } }
        public bool isDone { get; private set; }

        /// <summary>Loading takes a few frames: progress climbs to 0.9 and waits there for allowSceneActivation.</summary>
        internal void Advance() { mProgress = Mathf.Min(0.9f, mProgress + 0.15f); }
        internal bool ReadyToActivate { get { return mProgress >= 0.9f && allowSceneActivation; } }
        internal void Complete() { mProgress = 1f; isDone = true; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        internal static Scene sActive;
        public static Scene GetActiveScene() { return sActive; }
        public static void LoadScene(string sceneName) { Player.RequestLoad(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { Player.RequestLoad(sceneBuildIndex); }
    }
}
