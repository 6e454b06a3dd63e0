// Tests of the Cinemachine library (jobs C1-C7 and the rules they rest on), run on the engine stand-in.
using System;
using System.Collections.Generic;
using System.Reflection;
using Cinemachine;
using Cinemachine.Assets;
using Cinemachine.Blending;
using Cinemachine.Utility;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Mode = Cinemachine.Assets.TransposerSettings.TransposerOffsetType;

namespace Tests
{
    /// <summary>The runtime singleton and the player's object list are process-wide: these tests run alone.</summary>
    [CollectionDefinition("Cinemachine", DisableParallelization = true)]
    public sealed class CinemachineCollection { }

    /// <summary>
    /// Each test gets a new instance, so the constructor and Dispose bracket every test. Tests
    /// start with a camera tagged MainCamera, a bare target and no runtime object, and they leave
    /// nothing behind.
    /// </summary>
    [Collection("Cinemachine")]
    public sealed class CinemachineTests : IDisposable
    {
        /// <summary>
        /// Every GameObject made through Make, in creation order, so Dispose can destroy them
        /// newest first.
        /// </summary>
        readonly List<GameObject> mMade = new List<GameObject>();
        /// <summary>
        /// The ordinary camera the virtual cameras drive. Tests read its transform, lens and
        /// enabled state to see what the library wrote to it.
        /// </summary>
        readonly Camera mCam;
        /// <summary>
        /// A plain object that the transposer and composer tests move and turn as the followed
        /// target.
        /// </summary>
        readonly GameObject mTarget;

        public CinemachineTests()
        {
            mCam = Make("Main Camera").AddComponent<Camera>();
            // The tag lets Camera.main find this camera: the first enabled camera on an active
            // object tagged MainCamera.
            mCam.tag = "MainCamera";
            mTarget = Make("Target");
        }

        /// <summary>
        /// Reverse order destroys later objects first, such as the Lens child that C1 parents under
        /// a virtual camera, before the objects made before them.
        /// </summary>
        public void Dispose()
        {
            for (int i = mMade.Count - 1; i >= 0; --i)
                Object.DestroyImmediate(mMade[i]);
            // The runtime object appears as a side effect of enabling a virtual camera and is not
            // in mMade. Without this sweep, the next test's check that no runtime exists would
            // fail.
            foreach (var runtime in Object.FindObjectsOfType<CinemachineRuntime>())
                Object.DestroyImmediate(runtime.gameObject);
        }

        static ICinemachineCore Core { get { return CinemachineCoreAccess.CoreInstance; } }

        GameObject Make(string name)
        {
            var go = new GameObject(name);
            // Recording every object here is what lets Dispose clean up, so test code makes
            // objects only through Make or VCam.
            mMade.Add(go);
            return go;
        }

        /// <summary>A virtual camera set up before it is enabled, as a scene load would.</summary>
        CinemachineVirtualCamera VCam(string name, int priority, Vector3 at, Action<CinemachineVirtualCamera> setup = null)
        {
            var go = Make(name);
            go.transform.position = at;
            // Deactivating first lets the priority and the setup callback be in place before the
            // component is enabled. Reactivating at the end is the point where the camera joins
            // the stack; C1 sees the runtime appear only after VCam returns.
            go.SetActive(false);
            var vc = go.AddComponent<CinemachineVirtualCamera>();
            // m_Priority is not public, so it is written by reflection before the camera goes
            // live.
            SetField(vc, "m_Priority", priority);
            if (setup != null)
                setup(vc);
            go.SetActive(true);
            return vc;
        }

        static void SetField(object o, string name, object value)
        {
            // GetField searches the object's runtime type for a non-public instance field. A
            // misspelt name gives null, and SetValue on it throws NullReferenceException, which
            // fails the test.
            o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
        }

        static void UseBlends(string from, string to, AnimationCurve curve)
        {
            // A fresh settings asset holding one directional custom blend, from one camera name to
            // another. Every caller has already enabled a virtual camera, so
            // CinemachineRuntime.Instance is in place.
            var settings = ScriptableObject.CreateInstance<BlenderSettings>();
            settings.m_CustomBlends = new[] { new BlenderSettings.CustomBlend { From = from, To = to, Curve = curve } };
            SetField(CinemachineRuntime.Instance, "m_BlendSettings", settings);
        }

        static AnimationCurve Linear(float seconds)
        {
            // Both keys have the secant slope 1/seconds as their tangents, so the Hermite curve is
            // a straight line from (0,0) to (seconds,1). For example, Linear(2) evaluates to 0.5
            // at t = 1.
            return new AnimationCurve(new Keyframe(0f, 0f, 1f / seconds, 1f / seconds), new Keyframe(seconds, 1f, 1f / seconds, 1f / seconds));
        }

        static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f)
        {
            // Compares by Euclidean distance with a strict less-than. The default tolerance of
            // 1e-3 suits exact poses; blend checks pass 0.05 to allow for frame stepping.
            Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + ", got " + actual);
        }

        [Fact]
        public void C1_TopVirtualCameraDrivesTheUnityCameraAndItsEmbeddedCameraGoesLive()
        {
            // No runtime exists until the first virtual camera is enabled.
            Assert.Null(Object.FindObjectOfType<CinemachineRuntime>());
            var wide = VCam("Wide", 5, new Vector3(0f, 10f, -20f), vc => vc.Lens = new LensSettings(30f, 0.5f, 800f));
            Assert.NotNull(Object.FindObjectOfType<CinemachineRuntime>());
            // 1.2 seconds is longer than the one-second default blend that C7 reports, so any
            // blend in has finished.
            Player.Run(1.2f);
            Near(wide.transform.position, mCam.transform.position);
            // The third argument is decimal precision: 30 to three places.
            Assert.Equal(30f, mCam.fieldOfView, 3);
            Assert.Equal(800f, mCam.farClipPlane, 3);

            // Priority 1 beats Wide's 5 because the lowest number leads. Its Camera child becomes
            // the active camera, and the Unity camera is switched off.
            var close = VCam("Close", 1, new Vector3(3f, 1f, 0f), vc =>
            {
                var lens = Make("Lens");
                lens.AddComponent<Camera>();
                lens.transform.SetParent(vc.transform);
            });
            Player.Run(1.2f);
            Assert.Same(close.EmbeddedCamera, Core.ActiveCamera);
            Assert.True(close.EmbeddedCamera.isActiveAndEnabled);
            Assert.False(mCam.isActiveAndEnabled);
            Near(close.transform.position, close.EmbeddedCamera.transform.position);

            // Priority 0 outranks Close, and with no embedded camera it hands output back to the
            // Unity camera at once, with no Player step needed.
            var top = VCam("Top", 0, Vector3.zero); // none of its own: the Unity camera takes over, and hands back
            Assert.Same(mCam, Core.ActiveCamera);
            top.gameObject.SetActive(false);
            Assert.Same(close.EmbeddedCamera, Core.ActiveCamera);
            Assert.True(close.EmbeddedCamera.isActiveAndEnabled);

            // With Close gone, Wide leads again, and because it has no embedded camera the Unity
            // camera is re-enabled.
            close.gameObject.SetActive(false);
            Assert.Same(mCam, Core.ActiveCamera);
            Assert.True(mCam.isActiveAndEnabled);
        }

        [Fact]
        public void C2_SwitchingBlendsAlongTheNamedCurveAndAnInterruptedBlendStartsFromTheLivePose()
        {
            var a = VCam("A", 1, Vector3.zero);
            Player.Run(1.2f);
            // Set after A is live and before B exists, so it applies to the A-to-B switch that
            // follows.
            UseBlends("A", "B", Linear(2f));
            var b = VCam("B", 1, new Vector3(10f, 0f, 0f));
            Player.Run(1f);
            // One second into a two-second linear blend gives 0.5 × 10 = 5 on x.
            Near(new Vector3(5f, 0f, 0f), mCam.transform.position, 0.05f);

            // Interrupting the blend starts a new one from the live blended pose, reported as
            // NONE, towards A. One Step advances progress by 1/60, so the camera is still near x =
            // 5.
            b.gameObject.SetActive(false);
            Player.Step();
            string from, to;
            float progress, total;
            AnimationCurve curve;
            Core.GetToFromBlendIndices(out from, out to, out progress, out total, out curve);
            Assert.Equal("NONE->A", from + "->" + to);
            Assert.Equal(1f / 60f, progress, 3);
            Near(new Vector3(5f, 0f, 0f), mCam.transform.position, 0.05f);
            Player.Run(1.2f);
            Near(a.transform.position, mCam.transform.position);
        }

        [Fact]
        public void C2_ExplicitBlendProviderAndNoBlendCut()
        {
            var a = VCam("A", 1, Vector3.zero);
            Player.Run(1.2f);
            // Leaving C and D out of the priority stack means only the explicit calls below bring
            // them live.
            var c = VCam("C", 0, new Vector3(0f, 0f, 10f), vc => vc.AutoAddToPriorityStack = false);
            Core.AddVirtualCameraWithExplicitBlend(c, new FromToVirtualCameraBlend(a, c, Linear(2f)));
            Player.Run(1f);
            // The explicit A-to-C blend is linear over two seconds, so after one second z = 10 ×
            // 0.5 = 5.
            Near(new Vector3(0f, 0f, 5f), mCam.transform.position, 0.05f);

            var d = VCam("D", 0, new Vector3(10f, 0f, 0f), vc => vc.AutoAddToPriorityStack = false);
            // D is reached in a single step, even while the A-to-C blend is running.
            Core.AddVirtualCameraWithNoBlend(d); // cuts, mid-blend too
            Player.Step();
            Near(d.transform.position, mCam.transform.position);
            Core.RemoveVirtualCamerNoBlend(d);
            // Removing D lands exactly on C, not on the half-way pose of the interrupted A-to-C
            // blend.
            Player.Step();
            Near(c.transform.position, mCam.transform.position);
        }

        [Fact]
        public void C3_TransposerHoldsTheOffsetInEachOffsetMode()
        {
            mTarget.transform.position = new Vector3(1f, 2f, 3f);
            // This rotation is in place for the first Step. The on-assignment mode's expectation
            // still uses it after the target turns.
            Quaternion assigned = Quaternion.Euler(30f, 90f, 0f);
            mTarget.transform.rotation = assigned;
            var cams = new Dictionary<Mode, CinemachineVirtualCamera>();
            foreach (Mode mode in Enum.GetValues(typeof(Mode)))
                cams[mode] = VCam(mode.ToString(), 1, Vector3.zero, vc =>
                {
                    var s = ScriptableObject.CreateInstance<TransposerSettings>();
                    s.OffsetFromTarget = new Vector3(0f, 0f, -10f);
                    // Zero tracking speed snaps, as the damping rule test shows, so every mode
                    // reaches its offset in one step.
                    s.TrackingSpeeds = Vector3.zero;
                    s.TransposerOffsetMode = mode;
                    vc.m_TransposerSettings = s;
                    vc.CameraTransposerTarget = mTarget.transform;
                });
            Player.Step();

            // The turn is yaw 180 plus pitch 20. With t = (4,5,6), world space expects (4,5,-4).
            // Locked-up-vector uses only the yaw, which turns (0,0,-10) into (0,0,10) and gives
            // (4,5,16). Locked-to-target uses the full turn.
            Quaternion turned = Quaternion.Euler(20f, 180f, 0f);
            mTarget.transform.rotation = turned;
            mTarget.transform.position = new Vector3(4f, 5f, 6f);
            Player.Step();
            Vector3 t = mTarget.transform.position, offset = new Vector3(0f, 0f, -10f);
            Near(t + offset, cams[Mode.WorldSpace].CameraPosition);
            Near(t + Quaternion.Euler(0f, 180f, 0f) * offset, cams[Mode.LocalSpaceLockedUpVector].CameraPosition);
            Near(t + turned * offset, cams[Mode.LocalSpaceLockedToTarget].CameraPosition);
            Near(t + assigned * offset, cams[Mode.LocalSpaceOnTargetAssignment].CameraPosition);
        }

        [Fact]
        public void Rule_TransposerDampsEachAxisAndZeroDampingSnaps()
        {
            var cam = VCam("Follow", 1, Vector3.zero, vc =>
            {
                var s = ScriptableObject.CreateInstance<TransposerSettings>();
                s.OffsetFromTarget = new Vector3(0f, 0f, -10f);
                // Zero on x snaps the full 6. Otherwise one 1/60 step moves distance × step /
                // speed: 6 × (1/60) / 1 = 0.1 on y and 6 × (1/60) / 0.5 = 0.2 on z.
                s.TrackingSpeeds = new Vector3(0f, 1f, 0.5f);
                s.TransposerOffsetMode = Mode.WorldSpace;
                vc.m_TransposerSettings = s;
                vc.CameraTransposerTarget = mTarget.transform;
            });
            Player.Step();
            Vector3 before = cam.CameraPosition;
            mTarget.transform.position += new Vector3(6f, 6f, 6f);
            Player.Step();
            Vector3 moved = cam.CameraPosition - before;
            Assert.Equal(6f, moved.x, 3);
            Assert.Equal(6f / 60f, moved.y, 3);
            Assert.Equal(6f / 30f, moved.z, 3);
        }

        CinemachineVirtualCamera Composer(float dutch)
        {
            // The target starts dead ahead at distance 10. The hard rect spans 0.2 to 0.8 of the
            // view and the soft rect 0.4 to 0.6.
            mTarget.transform.position = new Vector3(0f, 0f, 10f);
            return VCam("Composer", 1, Vector3.zero, vc =>
            {
                var s = ScriptableObject.CreateInstance<ComposerSettings>();
                s.HardGuideRect = new Rect(0.2f, 0.2f, 0.6f, 0.6f);
                s.SoftGuideRect = new Rect(0.4f, 0.4f, 0.2f, 0.2f);
                s.HorizontalSoftTrackingSpeed = s.VerticalSoftTrackingSpeed = 0.5f;
                s.Dutch = dutch;
                vc.m_ComposerSettings = s;
                vc.CameraComposerTarget = mTarget.transform;
            });
        }

        Vector3 OnScreen(CinemachineVirtualCamera vc)
        {
            // Projects the target through the virtual camera's own lens and pose, not the Unity
            // camera's transform.
            return mCam.GetViewportPointFromWorldPoint(vc.Lens, mTarget.transform.position, vc.CameraPosition, vc.CameraOrientation);
        }

        [Fact]
        public void C4_ComposerKeepsTheTargetFramedWithDutch()
        {
            var vc = Composer(10f);
            Player.Step();
            // Scaling z to zero compares only the viewport x and y with the centre.
            Near(new Vector3(0.5f, 0.5f, 0f), Vector3.Scale(OnScreen(vc), new Vector3(1f, 1f, 0f)), 0.01f);
            for (int i = 0; i < 60; ++i)
            {
                mTarget.transform.position += new Vector3(0.3f, 0.1f, 0f);
                Player.Step();
                Vector3 p = OnScreen(vc);
                // While the target drifts by (0.3, 0.1) per frame, it must stay inside the hard
                // rect, with 0.01 of slack.
                Assert.InRange(p.x, 0.19f, 0.81f);
                Assert.InRange(p.y, 0.19f, 0.81f);
            }
            Player.Run(5f);
            Vector3 settled = OnScreen(vc);
            Assert.InRange(settled.x, 0.39f, 0.61f);
            Assert.InRange(settled.y, 0.39f, 0.61f);
            // Once settled, the larger coordinate sits on the soft rect's edge at 0.6. The
            // composer stops at the soft boundary rather than re-centring.
            Assert.Equal(0.6f, Math.Max(settled.x, settled.y), 2);
            // The target is one unit ahead and 0.3 to the side in camera space. Checking through
            // the Unity camera's own projection shows it carries the virtual camera's pose and
            // aspect.
            mTarget.transform.position = vc.CameraPosition + vc.CameraOrientation * new Vector3(0.3f, 0f, 1f); // close by
            Player.Run(5f);
            Vector3 seen = mCam.WorldToViewportPoint(mTarget.transform.position); // as the Unity camera shows it
            Assert.Equal(0.6f, Math.Max(seen.x, seen.y), 2);

            Vector3 forward = vc.CameraOrientation * Vector3.forward;
            Vector3 levelUp = Quaternion.LookRotation(forward, Vector3.up) * Vector3.up;
            // The camera's up vector leans 10 degrees from a level up around the same forward: the
            // Dutch roll.
            Assert.Equal(10f, Vector3.Angle(levelUp, vc.CameraOrientation * Vector3.up), 1);
            Near(vc.CameraOrientation * Vector3.forward, mCam.transform.rotation * Vector3.forward, 0.05f);
        }

        [Fact]
        public void Rule_ComposerSnapsBackInsideTheHardRectButDampsTowardsTheSoftRect()
        {
            var vc = Composer(0f);
            Player.Step();
            // outsideSoft is where the target shows before the camera responds, beyond the soft
            // edge at 0.6.
            mTarget.transform.position = new Vector3(3f, 0f, 10f);
            float outsideSoft = mCam.GetViewportPointFromWorldPoint(vc.Lens, mTarget.transform.position, vc.CameraPosition, vc.CameraOrientation).x;
            Player.Step();
            float x = OnScreen(vc).x;
            Assert.InRange(x, 0.6f, outsideSoft - 0.001f);
            // One step closes less than a tenth of the gap to the soft edge, so the soft region
            // damps.
            Assert.True(outsideSoft - x < (outsideSoft - 0.6f) * 0.1f, "the soft rect damps: " + x);

            // At x = 12 the target would be outside the hard rect. One step pulls it back to
            // between 0.75 and the hard edge at 0.8.
            mTarget.transform.position = new Vector3(12f, 0f, 10f);
            Player.Step();
            Assert.InRange(OnScreen(vc).x, 0.75f, 0.801f);
        }

        [Fact]
        public void C5_NoiseShakesInPlayModeScaledByAmplitudeAndSpeed()
        {
            var vc = VCam("Shaky", 1, new Vector3(0f, 1f, 0f), cam =>
            {
                // Position noise has amplitude 1 and frequency 2 on each axis; orientation noise
                // uses amplitude 30.
                var metre = new NoiseSettings.NoiseParams { Frequency = 2f, Amplitude = 1f };
                var degrees = new NoiseSettings.NoiseParams { Frequency = 2f, Amplitude = 30f };
                var noise = ScriptableObject.CreateInstance<NoiseSettings>();
                noise.PositionNoise = new[] { new NoiseSettings.TransformNoiseParams { X = metre, Y = metre, Z = metre } };
                noise.OrientationNoise = new[] { new NoiseSettings.TransformNoiseParams { X = degrees, Y = degrees, Z = degrees } };
                cam.m_NoiseSettings = noise;
            });
            // Each call advances one frame and returns the noise offset from the virtual camera's
            // transform.
            Func<Vector3> shake = () => { Player.Step(); return vc.CameraPosition - vc.transform.position; };
            Vector3 first = shake(), second = shake();
            Assert.NotEqual(first, second);
            Assert.InRange(second.magnitude, 1e-4f, 0.87f);
            Assert.NotEqual(Quaternion.identity, vc.CameraOrientation);

            // Zero speed freezes the noise, so consecutive offsets match, and doubling the
            // amplitude doubles the frozen offset.
            vc.NoiseSpeedScalar = 0f;
            Vector3 frozen = shake();
            Near(frozen, shake(), 1e-5f);
            vc.NoiseAmplitudeScalar = 2f;
            Near(frozen * 2f, shake(), 1e-5f);

            vc.NoiseSpeedScalar = 1f;
            // The first step outside play mode goes unchecked; the one after it must give no
            // offset. The finally block restores the process-wide flag for later tests.
            Application.isPlaying = false;
            try
            {
                shake();
                Near(Vector3.zero, shake(), 1e-6f);
            }
            finally
            {
                Application.isPlaying = true;
            }
        }

        [Fact]
        public void C6_SuspendLeavesTheCameraAloneAndRestartBlendsBack()
        {
            var a = VCam("A", 1, Vector3.zero);
            Player.Run(1.2f);
            // While suspended, neither A's move nor a hand-placed Unity camera pose is overwritten
            // during half a second.
            Core.SuspendEvaluation();
            a.transform.position = new Vector3(0f, 0f, 10f);
            Vector3 elsewhere = new Vector3(5f, 5f, 5f);
            mCam.transform.position = elsewhere;
            Player.Run(0.5f);
            Assert.True(Core.IsSuspended);
            Near(elsewhere, mCam.transform.position);

            // Restarting with null blends from the camera's current hand-placed pose, so one step
            // later it is still near that pose.
            Core.RestartEvaluation(null);
            Assert.False(Core.IsSuspended);
            Player.Step();
            Assert.True(Core.IsBlending);
            Near(elsewhere, mCam.transform.position, 0.05f);
            Player.Run(1.2f);
            Near(a.transform.position, mCam.transform.position);

            Core.SuspendEvaluation();
            a.gameObject.SetActive(false);
            // A is disabled, so nothing is live and no blend is reported.
            Core.RestartEvaluation(a); // no camera left to blend to
            string from, to;
            float progress, total;
            AnimationCurve curve;
            Core.GetToFromBlendIndices(out from, out to, out progress, out total, out curve);
            Assert.Equal("NONE->NONE", from + "->" + to);
        }

        [Fact]
        public void C6_GlobalCameraOverrideTakesTheOutput()
        {
            var a = VCam("A", 1, new Vector3(0f, 0f, 7f));
            var other = Make("Other").AddComponent<Camera>();
            // The override becomes the active camera at once and receives A's pose. The Unity
            // camera stays at the origin, where it was made.
            Core.SetGlobalCameraOverride(other);
            try
            {
                Assert.Same(other, Core.ActiveCamera);
                Player.Run(1.2f);
                Near(a.transform.position, other.transform.position);
                Near(Vector3.zero, mCam.transform.position);
            }
            finally
            {
                // Clearing in finally keeps the override from leaking into later tests and hands
                // output back to the Unity camera.
                Core.SetGlobalCameraOverride(null);
            }
            Assert.Same(mCam, Core.ActiveCamera);
        }

        [Fact]
        public void C7_DebuggerQueriesReportTheStackTheBlendAndTheCurves()
        {
            // B's priority of 2 is lower than A's 3, so B leads once it is enabled.
            var a = VCam("A", 3, Vector3.zero);
            Player.Run(1.2f);
            var b = VCam("B", 2, new Vector3(10f, 0f, 0f));
            Player.Run(0.25f);
            Assert.Same(b, Core.GetActiveVirtualCamera());
            Assert.Equal(2, Core.ActiveVirtualCameraCount);
            // Names are listed lowest priority first. An index past the end gives an empty name,
            // and an index of -1 gives priority -1.
            Assert.Equal(new[] { "B", "A", "" }, new[] { Core.GetVirtualCameraNameAtIndex(0), Core.GetVirtualCameraNameAtIndex(1), Core.GetVirtualCameraNameAtIndex(2) });
            Assert.Equal(new[] { 2, 3, -1 }, new[] { Core.GetVirtualCameraPriorityAtIndex(0), Core.GetVirtualCameraPriorityAtIndex(1), Core.GetVirtualCameraPriorityAtIndex(-1) });

            Assert.True(Core.IsBlending);
            string from, to;
            float progress, total;
            AnimationCurve curve;
            Core.GetToFromBlendIndices(out from, out to, out progress, out total, out curve);
            Assert.Equal("A->B", from + "->" + to);
            // 0.25 seconds into a blend whose default total is 1 second.
            Assert.Equal(0.25f, progress, 2);
            Assert.Equal(1f, total, 3);
            // A copy of the default curve, not the same instance, that evaluates the same.
            Assert.NotSame(BlenderSettings.kDefaultBlend, curve);
            Assert.Equal(BlenderSettings.kDefaultBlend.Evaluate(0.3f), curve.Evaluate(0.3f));

            var special = Linear(3f);
            UseBlends("A", "B", special);
            // Custom blends are directional. The exact pair returns the same instance; the reverse
            // pair returns the default when the fallback flag is true and null when it is false.
            Assert.Same(special, Core.GetBlendCurveForCameras("A", "B", false));
            Assert.Same(BlenderSettings.kDefaultBlend, Core.GetBlendCurveForCameras("B", "A", true));
            Assert.Null(Core.GetBlendCurveForCameras("B", "A", false));

            // 1.25 seconds have passed in all, beyond the one-second blend, so nothing is
            // blending.
            Player.Run(1f);
            Assert.False(Core.IsBlending);
            Core.GetToFromBlendIndices(out from, out to, out progress, out total, out curve);
            Assert.Equal("NONE->NONE", from + "->" + to);
        }

        [Fact]
        public void Rule_LowestPriorityLeadsAndTheNewestWinsATie()
        {
            VCam("P5", 5, Vector3.zero);
            VCam("P2-old", 2, Vector3.one);
            VCam("P9", 9, Vector3.one * 2f);
            var newest = VCam("P2-new", 2, Vector3.one * 3f);
            var order = new string[4];
            for (int i = 0; i < 4; ++i)
                order[i] = Core.GetVirtualCameraNameAtIndex(i);
            // Ascending priority, with the newer of two equal priorities first. The leader,
            // P2-new, then drives the camera.
            Assert.Equal(new[] { "P2-new", "P2-old", "P5", "P9" }, order);
            Player.Run(1.2f);
            Near(newest.transform.position, mCam.transform.position);
        }

        [Fact]
        public void Rule_OneKeyCurveCuts()
        {
            VCam("A", 1, Vector3.zero);
            Player.Run(1.2f);
            // A curve with a single key has no duration, so enabling B starts no blend and the
            // next step cuts to B.
            UseBlends("A", "B", new AnimationCurve(new Keyframe(0f, 1f)));
            var b = VCam("B", 1, new Vector3(10f, 0f, 0f));
            Assert.False(Core.IsBlending);
            Player.Step();
            Near(b.transform.position, mCam.transform.position);
        }

        [Fact]
        public void Rule_CompletedBlendHandsOverToTheTopCamera()
        {
            VCam("A", 1, Vector3.zero);
            Player.Run(1.2f);
            var b = VCam("B", 1, new Vector3(10f, 0f, 0f));
            // 1.1 seconds ends the one-second default blend. After that, moving B is followed
            // exactly within one step.
            Player.Run(1.1f);
            Assert.False(Core.IsBlending);
            Near(b.transform.position, mCam.transform.position);
            b.transform.position = new Vector3(10f, 0f, 5f);
            Player.Step();
            Near(b.transform.position, mCam.transform.position);
        }
    }
}
