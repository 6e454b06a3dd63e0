/*
 * Keeps a single scene-wide runtime that holds the live virtual cameras in a list sorted by
 * Priority and drives one real output Camera from whichever sits at index 0. Add and remove calls
 * reorder that list, fire the transition callbacks, pick the output camera through the
 * CameraInstance setter, and may start a blend. Each LateUpdate then runs every virtual camera,
 * takes position and rotation from the top one or from the running blend, and writes them and the
 * lens values to the output camera unless evaluation is suspended. CameraInstance, its override
 * and the singleton are static, so all of them are shared by the one runtime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine.Assets;
using Cinemachine.Blending;
using Cinemachine.Utility;

namespace Cinemachine
{
    [ExecuteInEditMode]
    internal sealed class CinemachineRuntime : MonoBehaviour, ICinemachineCore
    {
        /// <summary>
        /// Name given to the GameObject that the Instance getter creates when the scene has no
        /// runtime.
        /// </summary>
        const string kCinemachineCoreObjectName = "AUTOGEN_CinemachineRuntime";

        /// <summary>
        /// Cached singleton; OnDestroy clears it so the next Instance access searches or creates
        /// again.
        /// </summary>
        static CinemachineRuntime sInstance = null;

        /// <summary>
        /// Reference to the CinemachineRuntime singleton instance.  Only one can exist in a scene at any time.  If none
        /// exist, one will be automatically created when any virtual camera requires one.
        /// </summary>
        internal static CinemachineRuntime Instance
        {
            get
            {
                if (sInstance == null)
                {
                    // Searches the scene only while the cache is empty, so the search runs again
                    // after the cached runtime is destroyed.
                    CinemachineRuntime[] coreObjs = FindObjectsOfType<CinemachineRuntime>();

                    if (coreObjs.Length > 0)
                    {
                        // With several runtimes the first one found wins and the rest stay in the
                        // scene but are not used through Instance.
                        sInstance = coreObjs[0];
                        if (coreObjs.Length > 1)
                            CinemachineDebugLogger.LogError(sInstance, "Detected more than 1 runtime! Using runtime '{0}' as the active runtime. Ignoring others", sInstance);
                    }
                    else
                    {
                        // create one
                        GameObject cameraHubObj = new GameObject(kCinemachineCoreObjectName);
                        // AddComponent runs the new component's Awake and OnEnable before
                        // sInstance is assigned here.
                        sInstance = cameraHubObj.AddComponent<CinemachineRuntime>();
                        CinemachineDebugLogger.LogWarn(sInstance, "A CinemachineRuntime was automatically generated for this scene. Click to view. This object must exist in your scene for Cinemachine to function");
                    }
                }
                return sInstance;
            }
        }

        #region Camera Support

        /// <summary>
        /// When set through SetGlobalCameraOverride this takes precedence in the getter, but the
        /// setter below still tracks and toggles sCameraInstance.
        /// </summary>
        private static Camera sCameraOverride = null;
        private static Camera sCameraInstance = null;
        static internal Camera CameraInstance
        {
            get
            {
                // Override first, else the camera chosen by the add and remove methods.
                return sCameraOverride ?? sCameraInstance;
            }

            private set
            {
                // Assigning the camera that is already current does nothing, so no objects are
                // toggled and no transform is copied.
                if (sCameraInstance != value)
                {
                    Camera oldCamera = sCameraInstance;
                    Camera newCamera = value;

                    // Falls back to the camera captured in OnEnable when neither the serialized
                    // camera nor Camera.main is available.
                    Camera defaultCamera = Instance.mDefaultCamera ?? Instance.mLastDefaultCamera;

                    // activate/disable all existing cameras
                    if (defaultCamera != null && value != null)
                    {
                        // The default camera is switched only when a non-null camera is assigned,
                        // so assigning null leaves its active state unchanged.
                        defaultCamera.gameObject.SetActive(defaultCamera == newCamera);
                    }
                    // Embedded cameras of every live virtual camera are turned off except the one
                    // being assigned, so at most one of them stays active.
                    foreach (var vc in Instance.mActiveVirtualCameras)
                    {
                        Camera cam = vc.EmbeddedCamera;
                        if (cam != null)
                        {
                            cam.gameObject.SetActive(newCamera == cam);
                        }
                    }

                    // now do the assignment
                    sCameraInstance = value;

                    // matching up the transform positions
                    if (oldCamera != null && sCameraInstance != null)
                    {
                        // Copying the old pose keeps the view in place at the switch, so
                        // LateUpdate or a blend moves on from where the previous camera was.
                        sCameraInstance.transform.position = oldCamera.transform.position;
                        sCameraInstance.transform.rotation = oldCamera.transform.rotation;
                    }
                }
            }
        }
        #endregion

        #region Blend Support
        /// <summary>
        /// This is the asset which contains custom settings for specific blend events
        /// </summary>
        [TooltipAttribute("This is the asset which contains all the blend settings information")]
        [HideInInspector]
        [SerializeField]
        BlenderSettings m_BlendSettings = null;

        /// <summary>
        /// This is the camera which this object will affect. If this value is NULL, the main camera will 
        /// be used
        /// </summary>
        [TooltipAttribute("The default camera which this Cinemachine Runtime will act against. If this is NULL, Camera.main will be used")]
        [SerializeField]
        Camera m_DefaultCamera = null;
        /// <summary>
        /// Serialized camera when one is assigned, otherwise Camera.main, which can be null if the
        /// scene has no main camera.
        /// </summary>
        Camera mDefaultCamera
        {
            get
            {
                return (m_DefaultCamera != null) ? m_DefaultCamera : Camera.main;
            }
        }

        /// <summary>
        /// Blend being played between the previous and current top camera; null means the output
        /// follows the top camera directly.
        /// </summary>
        IVirtualCameraBlendProvider mActiveBlend = null;
        /// <summary>
        /// Last known default camera, used where mDefaultCamera may resolve to null.
        /// </summary>
        Camera mLastDefaultCamera = null;

        /// <summary>
        /// Gets the current completion percentage of the blend event
        /// </summary>
        float mBlendCompletionPercentage
        {
            get
            {
                // Returns -1 as a marker when no blend or no curve exists, which callers see as
                // the progress value.
                if (mActiveBlend == null || mActiveBlend.BlendCurve == null)
                    return -1;

                // Elapsed time divided by the time of the curve's last key; for example 0.5 s into
                // a curve ending at 2 s gives 0.25, and values past the end clamp to 1.
                return Mathf.Clamp01(mTimeInBlend / mActiveBlend.BlendCurve.keys[mActiveBlend.BlendCurve.length - 1].time);
            }
        }
        #endregion

        void Awake()
        {
            // Evaluation starts unsuspended so LateUpdate writes to the camera from the first
            // frame.
            IsSuspended = false;
        }

        void OnEnable()
        {
            // Any blend left from an earlier enable is dropped so the first frames after enabling
            // do not resume it.
            mTimeInBlend = 0;
            mActiveBlend = null;

            // need to keep a copy of the last default camera so
            // when it becomes null during a transition things keep working
            mLastDefaultCamera = mDefaultCamera;

            // always default the camera instance on activation
            CameraInstance = mLastDefaultCamera;
        }

        /// <summary>
        /// The list is cleared before the camera is set to null, so the setter's loop toggles no
        /// embedded cameras and the default camera is left as it is.
        /// </summary>
        void OnDisable()
        {
            mActiveVirtualCameras.Clear();

            // null out the camera now
            CameraInstance = null;

            mActiveBlend = null;
        }

        void OnDestroy()
        {
            // Clearing the static lets a later Instance access find another runtime or create a
            // fresh one.
            sInstance = null;
        }

        void OnGUI()
        {
            // Debug hooks are static and optional; when unassigned the GUI pass does nothing.
            if(CoreDebuggerUICallback != null)
                CoreDebuggerUICallback();
        }

        internal static System.Action CoreDebuggerUICallback = null;
        internal static System.Action CoreDebuggerPostFrameUpdateCallback = null;

        #region Update called once per frame to compute new camera state
        /// <summary>
        /// Sorted by ascending Priority through InsertNewCameraIntoList; index 0 is the top camera
        /// that drives the output.
        /// </summary>
        private readonly List<ICinemachineCamera> mActiveVirtualCameras = new List<ICinemachineCamera>();
        /// <summary>
        /// Wall-clock time of the previous LateUpdate, used only outside play mode where
        /// Time.deltaTime does not advance normally.
        /// </summary>
        DateTime mLastUpdate = DateTime.Now;
        DateTime mBlendStartedAt = DateTime.Now;
        /// <summary>
        /// Seconds spent in the current blend; reset to zero whenever a blend starts or finishes.
        /// </summary>
        float mTimeInBlend = 0f;

        void LateUpdate()
        {
            // compute our delta time
            float deltaTime;
            if (!Application.isPlaying)
            {
                // minor hack to allow us to simulate in edit mode
                DateTime now = DateTime.Now;
                // The first edit-mode frame measures from object construction, so it can yield a
                // larger step than later frames.
                TimeSpan timeSpan = now - mLastUpdate;
                mLastUpdate = now;
                deltaTime = (float)timeSpan.TotalSeconds;
            }
            else
            {
                deltaTime = Time.deltaTime;
            }

            // With no virtual cameras the output camera is left untouched, and the debug
            // post-frame hook is not called either.
            if (mActiveVirtualCameras.Count == 0)
                return;

            // incase the active camera is null, assume the main camera
            Camera activeCamera = CameraInstance;
            // A destroyed or disabled output camera is replaced by the default one, which also
            // runs the setter's activation and pose copy.
            if (activeCamera == null || !activeCamera.isActiveAndEnabled)
            {
                activeCamera = mDefaultCamera;
                CameraInstance = activeCamera;
            }
            if (activeCamera == null) // still null?
                return;

            // Index 0 holds the top camera, because the list is kept in ascending Priority order.
            var topCam = mActiveVirtualCameras[0];

            // set initial state
            var oriRot = activeCamera.transform.rotation;
            var oriPos = activeCamera.transform.position;
            // The top camera's lens is the starting point and is handed to every virtual camera's
            // RunLateUpdate.
            LensSettings lens = topCam.Lens;
            float fov = lens.FieldOfView;
            float near = lens.NearClipPlane;
            float far = lens.FarClipPlane;

            // apply LateUpdate to all VCam
            foreach (var vcam in mActiveVirtualCameras)
                vcam.RunLateUpdate(deltaTime, lens);

            // allow the active camera to overwrite what it wants
            if (topCam.WritesToOrientation)
                oriRot = topCam.CameraOrientation;
            // Position and rotation come from the top camera only if it reports writing them;
            // otherwise the output camera's current pose is kept.
            if (topCam.WritesToPosition)
                oriPos = topCam.CameraPosition;

            // are we in a blend?
            if (mActiveBlend != null)
            {
                // A running blend overrides the pose and all three lens values, taking precedence
                // over the top camera.
                mTimeInBlend += deltaTime;
                mActiveBlend.Advance(deltaTime);
                oriPos = mActiveBlend.BlendPosition;
                oriRot = mActiveBlend.BlendOrientation;
                fov = mActiveBlend.Lens.FieldOfView;
                near = mActiveBlend.Lens.NearClipPlane;
                far = mActiveBlend.Lens.FarClipPlane;

                // finished this blend - cleanup
                if (mActiveBlend.IsComplete)
                {
                    // be sure this happens to set the initial position if needed
                    topCam.CameraPosition = mActiveBlend.BlendPosition;
                    // Writing the final blended pose back into the top camera lets it continue
                    // from where the blend ended on the next frame.
                    topCam.CameraOrientation = mActiveBlend.BlendOrientation;

                    mTimeInBlend = 0f;
                    mActiveBlend = null;
                }
            }

            // While suspended, blends still advance and virtual cameras still update, but nothing
            // is written to the output camera.
            if (!IsSuspended)
            {
                activeCamera.transform.position = oriPos;
                activeCamera.transform.rotation = oriRot;
                activeCamera.fieldOfView = fov;
                activeCamera.nearClipPlane = near;
                activeCamera.farClipPlane = far;
            }

            // Called after the camera write, so the hook sees this frame's final values.
            if (CoreDebuggerPostFrameUpdateCallback != null)
                CoreDebuggerPostFrameUpdateCallback();
        }
        #endregion

        #region Active Camera Interface
        /// <summary>
        /// Adds a camera once; a camera already in the list is ignored even if its Priority has
        /// changed.
        /// </summary>
        public void AddVirtualCameraWithAutoBlend(ICinemachineCamera virtualCamera)
        {
            if (!mActiveVirtualCameras.Contains(virtualCamera))
            {
                // Previous top is captured before insertion so it can be used as the blend source
                // and callback argument.
                var currentTopCamera = (mActiveVirtualCameras.Count > 0)
                    ? mActiveVirtualCameras[0] : null;

                InsertNewCameraIntoList(virtualCamera);

                // Transition work happens only when the new camera lands at index 0; a lower entry
                // is just stored.
                if(virtualCamera == mActiveVirtualCameras[0])
                {
                    if (CameraInstance != null)
                    {
                        mBlendStartedAt = DateTime.Now;
                        mTimeInBlend = 0f;
                        // The blend is built before CameraInstance switches, so a point blend
                        // starts from the current output camera's pose.
                        mActiveBlend = CreateDefaultBlend(currentTopCamera);
                    }

                    if (currentTopCamera != null)
                        currentTopCamera.OnTransitionToCamera(virtualCamera);

                    virtualCamera.OnTransitionFromCamera(currentTopCamera);

                    // now transition to an actual camera
                    if (virtualCamera.EmbeddedCamera != null)
                    {
                        // An embedded camera becomes the output; otherwise the default camera is
                        // used and remembered as mLastDefaultCamera.
                        CameraInstance = virtualCamera.EmbeddedCamera;
                    }
                    else
                    {
                        mLastDefaultCamera = (mDefaultCamera ?? mLastDefaultCamera);
                        CameraInstance = mLastDefaultCamera;
                    }
                }
            }
        }

        /// <summary>
        /// Like the auto-blend version but uses the caller's blend provider instead of building one
        /// from the blend settings.
        /// </summary>
        public void AddVirtualCameraWithExplicitBlend(ICinemachineCamera virtualCamera, IVirtualCameraBlendProvider blendProvider)
        {
            if (!mActiveVirtualCameras.Contains(virtualCamera))
            {
                var currentTopCamera = (mActiveVirtualCameras.Count > 0)
                    ? mActiveVirtualCameras[0] : null;

                InsertNewCameraIntoList(virtualCamera);

                // With a null provider or no output camera, a camera that becomes top is stored
                // without a camera switch, callbacks or blend.
                if (virtualCamera == mActiveVirtualCameras[0] && blendProvider != null && CameraInstance != null)
                {
                    // now transition to an actual camera
                    if (virtualCamera.EmbeddedCamera != null)
                    {
                        CameraInstance = virtualCamera.EmbeddedCamera;
                    }
                    else
                    {
                        // The output camera switches first here, and the setter copies the
                        // previous pose to it before the provider starts.
                        mLastDefaultCamera = (mDefaultCamera ?? mLastDefaultCamera);
                        CameraInstance = mLastDefaultCamera;
                    }

                    if (currentTopCamera != null)
                        currentTopCamera.OnTransitionToCamera(virtualCamera);

                    virtualCamera.OnTransitionFromCamera(currentTopCamera);

                    mBlendStartedAt = DateTime.Now;
                    mTimeInBlend = 0f;
                    mActiveBlend = blendProvider;
                }
            }
        }

        /// <summary>
        /// Cuts to the new top camera at once; callbacks still fire but no blend is created.
        /// </summary>
        public void AddVirtualCameraWithNoBlend(ICinemachineCamera virtualCamera)
        {
            if (!mActiveVirtualCameras.Contains(virtualCamera))
            {
                var currentTopCamera = (mActiveVirtualCameras.Count > 0)
                    ? mActiveVirtualCameras[0] : null;

                InsertNewCameraIntoList(virtualCamera);

                if (virtualCamera == mActiveVirtualCameras[0])
                {
                    // A running blend is dropped, so the next frame cuts to the new top.
                    mActiveBlend = null;

                    // transition to target
                    if (virtualCamera.EmbeddedCamera != null)
                    {
                        CameraInstance = virtualCamera.EmbeddedCamera;
                    }
                    else
                    {
                        mLastDefaultCamera = (mDefaultCamera ?? mLastDefaultCamera);
                        CameraInstance = mLastDefaultCamera;
                    }

                    // trigger callbacks
                    if (currentTopCamera != null)
                        currentTopCamera.OnTransitionToCamera(virtualCamera);

                    virtualCamera.OnTransitionFromCamera(currentTopCamera);
                }
            }
        }

        /// <summary>
        /// Removes the camera and, if it was on top, blends from it to the new top camera.
        /// </summary>
        public void RemoveVirtualCameraWithAutoBlend(ICinemachineCamera virtualCamera)
        {
            // Top status is read before removal because Remove shifts the next camera to index 0.
            bool wasTopCamera = mActiveVirtualCameras.Count > 0 && virtualCamera == mActiveVirtualCameras[0];
            mActiveVirtualCameras.Remove(virtualCamera);
            if (wasTopCamera)
            {
                var top = (mActiveVirtualCameras.Count > 0) ? mActiveVirtualCameras[0] : null;
                // The removed camera is told its successor even when the list is now empty and
                // that argument is null.
                virtualCamera.OnTransitionToCamera(top);
                if (top != null)
                {
                    mBlendStartedAt = DateTime.Now;
                    mTimeInBlend = 0f;
                    // Called after removal, so CreateDefaultBlend picks the new top as its target
                    // and the removed camera as its source.
                    mActiveBlend = CreateDefaultBlend(virtualCamera);

                    // trigger callbacks
                    top.OnTransitionFromCamera(virtualCamera);
                }
                else
                {
                    mActiveBlend = null;
                }
            }

            // The output goes to the new top camera when the top one is removed, or when the removed
            // camera's internal camera was live. This means no transition - the new top one takes effect
            if (wasTopCamera || (virtualCamera.EmbeddedCamera != null && virtualCamera.EmbeddedCamera == CameraInstance))
            {
                // The new top's embedded camera is used when it has one, otherwise the remembered
                // default camera.
                if (mActiveVirtualCameras.Count > 0)
                {
                    CameraInstance = mActiveVirtualCameras[0].EmbeddedCamera
                        ?? mLastDefaultCamera;
                }
                else
                {
                    mLastDefaultCamera = (mDefaultCamera ?? mLastDefaultCamera);
                    CameraInstance = mLastDefaultCamera;
                }
            }
        }

        /// <summary>
        /// Removes the camera without blending; callbacks and a camera switch happen only when its
        /// embedded camera is the live output.
        /// </summary>
        public void RemoveVirtualCamerNoBlend(ICinemachineCamera virtualCamera)
        {
            bool wasTopCamera = mActiveVirtualCameras.Count > 0 && virtualCamera == mActiveVirtualCameras[0];
            mActiveVirtualCameras.Remove(virtualCamera);

            // Unlike the auto-blend version, removing the top camera whose output is the default
            // camera fires no callbacks and keeps the current output camera.
            if (virtualCamera.EmbeddedCamera != null && virtualCamera.EmbeddedCamera == CameraInstance)
            {
                var top = (mActiveVirtualCameras.Count > 0) ? mActiveVirtualCameras[0] : null;
                virtualCamera.OnTransitionToCamera(top);
                if (top != null)
                {
                    CameraInstance = top.EmbeddedCamera
                      ?? mLastDefaultCamera;

                    // trigger callbacks
                    top.OnTransitionFromCamera(virtualCamera);
                }
                else
                {
                    mLastDefaultCamera = (mDefaultCamera ?? mLastDefaultCamera);
                    CameraInstance = mLastDefaultCamera;
                }
            }

            // A blend toward the removed top camera is dropped, so the next frame follows the new
            // top directly.
            if (wasTopCamera)
                mActiveBlend = null;
        }

        /// <summary>
        /// Exposes the live list itself in Priority order, so it reflects later adds and removes.
        /// </summary>
        internal IEnumerable<ICinemachineCamera> AllCameras
        {
            get { return mActiveVirtualCameras; }
        }
        #endregion

        #region Internal implementation functions

        /// <summary>
        /// Builds a blend from fromCamera to the current top camera, or returns null when a cut
        /// should happen instead.
        /// </summary>
        IVirtualCameraBlendProvider CreateDefaultBlend(ICinemachineCamera fromCamera)
        {
            var toCamera = (mActiveVirtualCameras.Count > 0) ? mActiveVirtualCameras[0] : null;
            IVirtualCameraBlendProvider retval = null;
            // A missing camera is looked up by an empty name in the blend settings.
            string fromStr = (fromCamera != null) ? fromCamera.Name : string.Empty;
            string toStr = (toCamera != null) ? toCamera.Name : string.Empty;

            AnimationCurve blendCurve = BlenderSettings.kDefaultBlend;
            if (m_BlendSettings != null)
            {
                // The settings curve replaces the default; the true argument is passed as its
                // useDefaultIfNoBlendFound flag.
                blendCurve = m_BlendSettings.GetBlendCurveForVirtualCameras(fromStr, toStr, true);
            }

            // A curve with a single key means a cut, so no blend object is created.
            if (blendCurve != null && blendCurve.keys.Length == 1)
                return null;

            // With no output camera, or no camera left to blend to, no blend object is made.
            Camera finalCamera = CameraInstance;
            if (finalCamera == null || toCamera == null)
                return null;

            // If a blend is already running, the new one starts from the output camera's current
            // pose and lens so the view does not jump mid-blend.
            if (mActiveBlend != null)
            {
                if (mActiveVirtualCameras.Count > 0)
                {
                    var camPos = finalCamera.transform.position;
                    var camRot = finalCamera.transform.rotation;
                    retval = new FromPointToVirtualCameraBlend(camPos, camRot, new LensSettings(finalCamera), toCamera, blendCurve);
                }
            }
            else if (fromCamera != null)
            {
                // Without a running blend it blends between the two virtual cameras.
                retval = new FromToVirtualCameraBlend(fromCamera, toCamera, blendCurve);
            }
            else
            {
                // With no source camera, as when RestartEvaluation passes null, it blends from the
                // output camera's present pose.
                retval = new FromPointToVirtualCameraBlend(finalCamera.transform.position, finalCamera.transform.rotation, new LensSettings(finalCamera), toCamera, blendCurve);
            }

            return retval;
        }

        /// <summary>
        /// Inserts before the first camera whose Priority is equal or higher; for example with
        /// priorities 1, 5, 9 a new camera of 5 goes to index 1, ahead of the existing 5, and one
        /// of 0 goes to index 0 and becomes top.
        /// </summary>
        void InsertNewCameraIntoList(ICinemachineCamera virtualCamera)
        {
            int i;
            for (i = 0; i < mActiveVirtualCameras.Count; ++i)
            {
                if (virtualCamera.Priority <= mActiveVirtualCameras[i].Priority)
                    break;
            }
            mActiveVirtualCameras.Insert(i, virtualCamera);
        }
        #endregion

        #region ICinemachineCore Implementation (highly restricted public access)
        /// <summary>
        /// Returns the override camera when one is set.
        /// </summary>
        Camera ICinemachineCore.ActiveCamera
        {
            get { return CameraInstance; }
        }

        int ICinemachineCore.ActiveVirtualCameraCount
        {
            get { return mActiveVirtualCameras.Count; }
        }

        /// <summary>
        /// True from the moment a blend is assigned until LateUpdate sees it complete or a call
        /// drops it.
        /// </summary>
        bool ICinemachineCore.IsBlending
        {
            get { return mActiveBlend != null; }
        }

        public bool IsSuspended { get; private set; }

        string ICinemachineCore.GetVirtualCameraNameAtIndex(int atIndex)
        {
            // Out-of-range indexes, including any index on an empty list, return an empty name
            // instead of throwing.
            if (atIndex < 0 || mActiveVirtualCameras.Count == 0 || atIndex >= mActiveVirtualCameras.Count)
                return string.Empty;
            return mActiveVirtualCameras[atIndex].Name;
        }

        ICinemachineCamera ICinemachineCore.GetActiveVirtualCamera()
        {
            if (mActiveVirtualCameras.Count > 0)
                return mActiveVirtualCameras[0];
            return null;
        }

        int ICinemachineCore.GetVirtualCameraPriorityAtIndex(int atIndex)
        {
            // Out-of-range indexes return -1 instead of throwing.
            if (atIndex < 0 || mActiveVirtualCameras.Count == 0 || atIndex >= mActiveVirtualCameras.Count)
                return -1;

            return mActiveVirtualCameras[atIndex].Priority;
        }

        /// <summary>
        /// Reports the running blend for debug display; every out value is set on both branches so
        /// callers always get defined values.
        /// </summary>
        public void GetToFromBlendIndices(out string blendingFrom, out string blendingTo, out float progress, out float totalTime, out AnimationCurve blendCurveCopy)
        {
            if (mActiveBlend != null)
            {
                // Only a camera-to-camera blend has a named source; point blends report "NONE".
                if (mActiveBlend is FromToVirtualCameraBlend)
                {
                    var ftb = mActiveBlend as FromToVirtualCameraBlend;
                    blendingFrom = (ftb.FromCamera != null)
                        ? ftb.FromCamera.Name
                        : "NONE";
                }
                else
                {
                    blendingFrom = "NONE";
                }
                // Reads index 0, so a blend is expected to run only while at least one camera is
                // in the list.
                blendingTo = mActiveVirtualCameras[0].Name;
                // Can be -1 when the blend has no curve.
                progress = mBlendCompletionPercentage;
                totalTime = mActiveBlend.BlendPeriod;
                if (mActiveBlend.BlendCurve != null)
                {
                    totalTime = mActiveBlend.BlendPeriod;
                    // The curve is copied from its keys so callers cannot change the curve the
                    // blend is using.
                    blendCurveCopy = new AnimationCurve(mActiveBlend.BlendCurve.keys);
                }
                else
                {
                    blendCurveCopy = null;
                }
            }
            else
            {
                blendingFrom = "NONE";
                blendingTo = "NONE";
                progress = 0f;
                totalTime = 0f;
                blendCurveCopy = null;
            }
        }

        /// <summary>
        /// Bypasses the list logic: the getter returns this camera, so LateUpdate writes into it
        /// until it is cleared with null.
        /// </summary>
        void ICinemachineCore.SetGlobalCameraOverride(Camera newCamera)
        {
            sCameraOverride = newCamera;
        }

        void ICinemachineCore.SuspendEvaluation()
        {
            // Repeated calls have no extra effect.
            if (IsSuspended)
                return;

            IsSuspended = true;
        }

        void ICinemachineCore.RestartEvaluation(ICinemachineCamera fromCamera)
        {
            if (!IsSuspended)
                return;

            // On resume a fresh default blend eases from fromCamera to the current top; if none
            // can be built, the next frame cuts.
            mTimeInBlend = 0f;
            mActiveBlend = CreateDefaultBlend(fromCamera);
            IsSuspended = false;
        }

        AnimationCurve ICinemachineCore.GetBlendCurveForCameras(string cameraA, string cameraB, bool useDefaultIfNoBlendFound)
        {
            // With no settings asset the result is the default curve or null, depending on the
            // flag.
            AnimationCurve retval = (useDefaultIfNoBlendFound) ? BlenderSettings.kDefaultBlend : null;
            if (m_BlendSettings != null)
            {
                retval = m_BlendSettings.GetBlendCurveForVirtualCameras(cameraA, cameraB, useDefaultIfNoBlendFound);
            }
            return retval;
        }
        #endregion
    }
}
