// Stand-in for the Unity engine (not Unity's code): the player loop, object lifecycle and scene loading.
// The host (the game's start) and the example call the public members of Player; scripts never do.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Player
    {
        internal sealed class PendingInvoke
        {
            public readonly string Method; public float At; public readonly float Repeat;
            public PendingInvoke(string method, float at, float repeat) { Method = method; At = at; Repeat = repeat; }
        }
        sealed class SceneEntry { public string Name; public int Index; public Action Build; }

        static readonly List<GameObject> sObjects = new List<GameObject>();
        static readonly List<(Object obj, float at)> sDestroyQueue = new List<(Object, float)>();
        static readonly List<SceneEntry> sScenes = new List<SceneEntry>();
        static readonly List<MonoBehaviour> sStartPending = new List<MonoBehaviour>();
        static readonly HashSet<Component> sAwoken = new HashSet<Component>();
        static readonly HashSet<Component> sEnabled = new HashSet<Component>();
        static List<MonoBehaviour> sDeferred;
        static SceneEntry sPendingLoad;
        static readonly List<AsyncOperation> sLoads = new List<AsyncOperation>();
        static float sFixedAccumulator;

        /// <summary>Simulated seconds per frame (60 frames a second by default).</summary>
        public static float FrameTime = 1f / 60f;
        public static bool Quitting { get; private set; }

        // ---- scenes ----
        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            sScenes.RemoveAll(s => s.Name == name || s.Index == buildIndex);
            sScenes.Add(new SceneEntry { Name = name, Index = buildIndex, Build = build });
        }
        static SceneEntry Entry(object scene)
        {
            SceneEntry e = scene is int i ? sScenes.FirstOrDefault(s => s.Index == i) : sScenes.FirstOrDefault(s => s.Name == (string)scene);
            if (e == null) throw new ArgumentException("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");
            return e;
        }
        internal static void RequestLoad(object scene) { sPendingLoad = Entry(scene); }
        internal static AsyncOperation RequestLoadAsync(object scene)
        {
            var op = new AsyncOperation(Entry(scene).Name);
            sLoads.Add(op);
            return op;
        }
        /// <summary>Loads a scene at once: everything not kept by DontDestroyOnLoad goes, then the scene's builder runs.</summary>
        public static void LoadScene(object scene)
        {
            SceneEntry e = Entry(scene);
            foreach (GameObject go in sObjects.ToArray())
                if (go.transform.parent == null && !go.mKeepOnLoad && !go.mIsAsset && Object.IsAlive(go)) DestroyNow(go);
            SceneManager.sActive = new Scene(e.Name, e.Index);
            sDeferred = new List<MonoBehaviour>();
            try { e.Build(); }
            finally
            {
                List<MonoBehaviour> built = sDeferred;
                sDeferred = null;
                foreach (MonoBehaviour mb in built) Activate(mb);
            }
        }

        /// <summary>Makes a template object that Instantiate copies (a prefab): never updated, found or unloaded.</summary>
        public static GameObject Asset(GameObject go) { go.mIsAsset = true; return go; }

        // ---- objects ----
        internal static void Register(GameObject go) { sObjects.Add(go); }
        internal static IEnumerable<GameObject> SceneObjects() { return sObjects.Where(g => !g.mDestroyed && g.activeInHierarchy).ToArray(); }
        public static IEnumerable<GameObject> AllSceneObjects() { return sObjects.Where(g => !g.mDestroyed && !g.transform.root.gameObject.mIsAsset).ToArray(); }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (sDeferred != null) sDeferred.Add(mb);
            else Activate(mb);
        }
        internal static void Activate(MonoBehaviour mb)
        {
            if (!Object.IsAlive(mb) || !mb.gameObject.activeInHierarchy) return;
            if (sAwoken.Add(mb)) Call(mb, "Awake");
            if (mb.mEnabled && Object.IsAlive(mb) && mb.gameObject.activeInHierarchy && sEnabled.Add(mb))
            {
                Call(mb, "OnEnable");
                if (!sStartPending.Contains(mb) && !mb.mStarted) sStartPending.Add(mb);
            }
        }
        static void Deactivate(MonoBehaviour mb, bool stopCoroutines)
        {
            if (stopCoroutines) mb.StopAllCoroutines();
            if (sEnabled.Remove(mb)) Call(mb, "OnDisable");
        }
        internal static void HierarchyActiveChanged(GameObject go, bool nowActive)
        {
            if (sDeferred != null && nowActive) return;
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (nowActive) Activate(mb);
                else if (!mb.gameObject.activeInHierarchy) Deactivate(mb, true);
            }
        }
        internal static void EnabledChanged(Behaviour b, bool nowEnabled)
        {
            if (!(b is MonoBehaviour mb)) return;
            if (nowEnabled) { if (sDeferred == null) Activate(mb); }
            else Deactivate(mb, false);
        }

        internal static void QueueDestroy(Object obj, float t) { sDestroyQueue.Add((obj, Time.time + t)); }
        internal static void DestroyNow(Object obj)
        {
            if (!Object.IsAlive(obj)) return;
            if (obj is GameObject go)
            {
                Component[] all = go.GetComponentsInChildren<Component>(true);
                foreach (MonoBehaviour mb in all.OfType<MonoBehaviour>()) Deactivate(mb, true);
                foreach (MonoBehaviour mb in all.OfType<MonoBehaviour>()) if (sAwoken.Remove(mb)) Call(mb, "OnDestroy");
                foreach (Component c in all) c.mDestroyed = true;
                foreach (Transform t in all.OfType<Transform>()) { t.gameObject.mDestroyed = true; sObjects.Remove(t.gameObject); }
                go.transform.mParent?.mChildren.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
                if (c is MonoBehaviour mb)
                {
                    Deactivate(mb, true);
                    if (sAwoken.Remove(mb)) Call(mb, "OnDestroy");
                }
                c.mDestroyed = true;
                c.gameObject.mComponents.Remove(c);
            }
            else obj.mDestroyed = true;
        }

        // ---- the loop ----
        /// <summary>Runs one frame: Start, FixedUpdate and physics, Update, coroutines and Invokes, LateUpdate, OnGUI, end of frame.</summary>
        public static void Step()
        {
            // Each frame advances time by the fixed FrameTime, while Unity measures real elapsed
            // time, so the same input gives the same run every time.
            Time.Advance(FrameTime);
            RunStarts();
            sFixedAccumulator += Time.deltaTime;
            // The number of fixed steps in one frame has no cap in this stub, so a large FrameTime
            // runs every step it owes; Unity caps the time a frame can add with
            // Time.maximumDeltaTime.
            while (Time.timeScale > 0 && sFixedAccumulator >= Time.fixedDeltaTime)
            {
                sFixedAccumulator -= Time.fixedDeltaTime;
                Time.AdvanceFixed();
                Time.sInFixed = true;
                ForEach("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                ResumeCoroutines(Coroutine.Wait.FixedUpdate);
                Time.sInFixed = false;
            }
            Input.Update();
            RunStarts();
            ForEach("Update");
            RunInvokes();
            ResumeCoroutines(Coroutine.Wait.Frame);
            ForEach("LateUpdate");
            ForEach("OnGUI");
            ResumeCoroutines(Coroutine.Wait.EndOfFrame);
            EndOfFrame();
        }
        /// <summary>Runs frames until the given simulated (unscaled) seconds have passed.</summary>
        public static void Run(float seconds, Action afterEachFrame = null)
        {
            float until = Time.unscaledTime + seconds - FrameTime * 0.5f;
            while (Time.unscaledTime < until && !Quitting) { Step(); afterEachFrame?.Invoke(); }
        }
        public static void Quit()
        {
            foreach (MonoBehaviour mb in Behaviours()) Call(mb, "OnApplicationQuit");
            Quitting = true;
            foreach (MonoBehaviour mb in Behaviours()) Deactivate(mb, true);
            foreach (GameObject go in AllSceneObjects()) if (go.transform.parent == null) DestroyNow(go);
        }

        static MonoBehaviour[] Behaviours()
        {
            return SceneObjects().SelectMany(go => go.mComponents.OfType<MonoBehaviour>()).Where(mb => mb.mEnabled).ToArray();
        }
        static void ForEach(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (Messages.Has(mb.GetType(), message) && mb.isActiveAndEnabled && mb.mStarted) Call(mb, message);
        }
        static void RunStarts()
        {
            while (sStartPending.Count > 0)
            {
                MonoBehaviour mb = sStartPending[0];
                sStartPending.RemoveAt(0);
                if (!mb.isActiveAndEnabled || mb.mStarted) continue;
                mb.mStarted = true;
                Call(mb, "Start");
            }
        }
        static void RunInvokes()
        {
            foreach (GameObject go in sObjects.ToArray())
                if (!go.mDestroyed && go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.mComponents.OfType<MonoBehaviour>().ToArray())
                        foreach (PendingInvoke inv in mb.mInvokes.ToArray())
                        {
                            if (Time.time < inv.At || !mb.mInvokes.Contains(inv)) continue;
                            if (inv.Repeat > 0) inv.At += inv.Repeat; else mb.mInvokes.Remove(inv);
                            Call(mb, inv.Method);
                        }
        }
        static void ResumeCoroutines(Coroutine.Wait phase)
        {
            foreach (GameObject go in sObjects.ToArray())
                if (!go.mDestroyed && go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.mComponents.OfType<MonoBehaviour>().ToArray())
                        foreach (Coroutine co in mb.mCoroutines.ToArray())
                            if (!co.mDone && co.Ready(phase)) co.Step();
        }
        static void EndOfFrame()
        {
            foreach (var d in sDestroyQueue.ToArray())
                if (Time.time >= d.at) { sDestroyQueue.Remove(d); DestroyNow(d.obj); }
            foreach (AsyncOperation op in sLoads.ToArray())
            {
                op.Advance();
                if (op.ReadyToActivate) { sLoads.Remove(op); sPendingLoad = Entry(op.mScene); op.Complete(); break; }
            }
            if (sPendingLoad != null)
            {
                SceneEntry e = sPendingLoad;
                sPendingLoad = null;
                LoadScene(e.Name);
            }
        }

        /// <summary>Sends an engine message (Update, OnTriggerEnter...), logging what it throws as Unity does.</summary>
        internal static void Call(Object target, string message, object arg = null)
        {
            try { Messages.Call(target, message, arg); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }
        /// <summary>Calls a method by reflection as the engine would, rethrowing what it throws.</summary>
        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }
    }
}
