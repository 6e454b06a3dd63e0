using System;
using UnityEngine;
using Cinemachine.Composer;
using Cinemachine.Assets;
using Cinemachine.Noise;
using Cinemachine.Utility;
using Cinemachine.Transposer;

namespace Cinemachine
{
    /// <summary>
    /// A CinemachineVirtualCamera is a "virtual camera", which means that it is a camera description that can be used by the Cinemachine Runtime to perform real camera moves. It represents what the real camera should look like if the Cinemachine Runtime were to choose it as the current runtime camera. A CM virtual camera is this description, which is called "virtual" to distinguish it from the game's actual in-engine camera. It is completely virtual and not visible within your actual scene. The Cinemachine Runtime looks at all of the virtual cameras in a scene and weighs them all relative to each other to' determines which one gets to drive the position and orientation of the actual physical camera. The Cinemachine Brain object is watching all of the virtual cameras that are in a scene and will choose the appropriate one to be broadcast (hence the alternate term "broadcast camera"). I alternate between these two terms freely throughout the documentation.
    /// 
    /// There are two modes that the CinemachineVirtualCamera can use to calculate its output position and rotation, each one corresponding to a major camera move. The modes are Transposing and Composing. Each mode is a module that is activated by assigning an asset.
    /// 
    /// 1) Transposing moves the virtual camera along with the target while maintaining a specific positional and rotational offset. This is often used for scales of movement that are larger than a simple pan tilt. It is done by assigning a CinemachineTransposerSettings asset to the virtual camera. 
    /// 
    /// 2) Composing allows you to tilt, pan, or zoom a camera, but does not change its position in space. You can intelligently frame a moving target, allowing it to dynamically deviate within a dead zone and then dampening the movements after it moves outsize that dead zone. It is extremely stylish and fun. It is done by assigning a CinemachineComposerSettings asset to the virtual camera.
    /// </summary>
    [ExecuteInEditMode]
    public sealed class CinemachineVirtualCamera : MonoBehaviour, ICinemachineCamera
    {
        /// <summary>
        /// Invoked from OnGUI on every GUI event while assigned; left null, OnGUI draws nothing.
        /// </summary>
        internal Action CinemachineGUIDebuggerCallback;
        
        //------------------------------------------------------
        // Public Unity Serialized Members
        //------------------------------------------------------

        [HideInInspector]
        public NoiseSettings m_NoiseSettings; 
        [HideInInspector]
        public ComposerSettings m_ComposerSettings;
        [HideInInspector]
        public TransposerSettings m_TransposerSettings;

        
        
        /// <summary>Determines whether or not this Virtual Camera is automatically added
        /// to the priority stack of the Cinemachine Runtime when the script is enabled or disabled.
        /// If FALSE, it must be added to the Runtime programmatically.  Changing the state while 
        /// the Virtual Camera is in the priority stack will have undefined results.</summary>
        [Tooltip("Determines whether or not this Virtual Camera is automatically added"
            + " to the priority stack of the Cinemachine Runtime when the script is enabled or disabled. "
            + "If FALSE, it must be added to the Runtime programmatically. Changing the state while "
            + "the Virtual Camera is in the priority stack will have undefined results")]
        [Header("Control")]
        public bool AutoAddToPriorityStack = true;

        /// <summary>
        /// Read through the Priority property. It only affects selection once this camera is
        /// registered with the runtime.
        /// </summary>
        [Tooltip("When using automatic registration. The priority will determine which camera becomes active based on the state of other cameras and this camera.")]
        [SerializeField]
        private int m_Priority = 1;

        /// <summary>Specifies the lens properties of this Virtual Camera</summary>
        [HideInInspector]
        [Tooltip("Specifies the lens properties of this Virtual Camera")]
        public LensSettings LensAttributes = LensSettings.Default;
        
        //-------------------------------------------------------
        // Input Controls
        //------------------------------------------------------- 
        
        [HideInInspector]
        public Vector3 TransposerTrackingOffset = Vector3.zero;

        /// <summary>
        /// Pushed into the transposer mover right before each DoTracking call in RunLateUpdate, so
        /// a change takes effect on the next update.
        /// </summary>
        [HideInInspector]
        public Vector3 TransposerDampingOffset = Vector3.zero;

        /// <summary>
        /// Pushed into the composer mover right before each DoTracking call in RunLateUpdate.
        /// </summary>
        [HideInInspector]
        public Vector3 ComposerTrackingOffset = Vector3.zero;

        [HideInInspector]
        public Vector2 ComposerDampingOffset = Vector2.zero;

        /// <summary>
        /// Multiplies both translational and rotational noise. At 0 the camera holds still, because
        /// a zero Euler vector is the identity rotation, while noise time keeps advancing.
        /// </summary>
        [HideInInspector]
        public float NoiseAmplitudeScalar = 1.0f;

        /// <summary>
        /// Scales how fast noise time advances. At 0 the noise stays frozen on its current sample;
        /// at 2 it runs twice as fast.
        /// </summary>
        [HideInInspector]
        public float NoiseSpeedScalar = 1.0f;
        
        /// <summary>
        /// [MonoBehaviour] Initializes the CinemachineVirtualCamera. Finds the embedded camera among its
        ///  children GameObjects (if present), deactivates it, and resets the camera orientation.
        /// </summary>
        private void Awake()
        {
            // OnEnable can also call Awake, so everything here must tolerate running before
            // registration.
            mPostProcessCameraCallback = null;
            EmbeddedCamera = null;
            // Set first so that the OnEnable guard never runs Awake a second time.
            mHasAwakeBeenCalled = true;
            
            // Unity also searches this GameObject itself, not only its children. By default only
            // active objects are returned.
            EmbeddedCamera = GetComponentInChildren<Camera>();
            if (EmbeddedCamera != null)
            {
                // The embedded camera is only a description, so it is kept inactive and never
                // renders.
                EmbeddedCamera.gameObject.SetActive(false);
            }

            // This is only a neutral start. RebuildCameraRig is what copies the transform's
            // rotation.
            CameraOrientation = Quaternion.identity;
        }
        
        /// <summary>
        /// [MonoBehaviour] Adds this virtual camera to the Cinemachine Runtime if AutoAddToPriorityStack is TRUE.
        /// </summary>
        void OnEnable()
        {
            // Makes sure Awake's initialization has run before this camera registers, whatever
            // order the callbacks arrive in.
            if (!mHasAwakeBeenCalled)
            {
                Awake();
            }
            
            if (AutoAddToPriorityStack)
            {
                // The core instance is remembered so OnDisable unregisters from the same runtime
                // this camera joined.
                mRuntimeAssociatedWith = CinemachineCoreAccess.CoreInstance;
                // With no runtime present the camera stays unregistered, and OnDisable then does
                // nothing.
                if (mRuntimeAssociatedWith != null)
                {
                    mRuntimeAssociatedWith.AddVirtualCameraWithAutoBlend(this);
                }
            }
        }

        /// <summary>
        /// [MonoBehaviour] Removes the current virtual camera from the Cinemachine Runtime priority stack
        /// if AutoAddToPriorityStack was set to true
        /// </summary>
        void OnDisable()
        {
            // Removal also needs AutoAddToPriorityStack to still be true. This is why toggling it
            // while registered has undefined results.
            if (mRuntimeAssociatedWith != null && AutoAddToPriorityStack)
            {
                mRuntimeAssociatedWith.RemoveVirtualCameraWithAutoBlend(this);
                // Cleared so a repeated disable cannot remove twice, and the next enable fetches
                // the core again.
                mRuntimeAssociatedWith = null;
            }
        }

        /// <summary>
        /// [MonoBehaviour] Destroys the CinemachineVirtualCamera, sets all of its movers to null. 
        /// </summary>
        void OnDestroy()
        {
            mTransposerMover = null;
            mComposerMover = null;
        }

        /// <summary>
        /// [MonoBehaviour] Triggers the OnGUI callback assigned to the virtual camera located in the plugin debugger.
        /// </summary>
        void OnGUI()
        {
            if (CinemachineGUIDebuggerCallback != null)
            {
                CinemachineGUIDebuggerCallback();
            }
        }
        
        //------------------------------------------------------
        // Private Members Not Usually Serialized
        //------------------------------------------------------

        private NoiseMutator mNoiseMover; 
        /// <summary>
        /// The movers are built only in RebuildCameraRig, which runs from OnTransitionFromCamera.
        /// Until then they are null and the pipeline falls back to the transform.
        /// </summary>
        private TransposerMutator mTransposerMover;
        private ComposerMutator mComposerMover;
        
        /// <summary>Sets the composer's current target</summary>
        [SerializeField]
        [Tooltip("Sets the composer's current target")]
        [HideInInspector]
        private Transform m_ComposerCameraTarget;
        /// <summary>The composer's current target</summary>
        private Transform mPreviousComposerTarget;


        /// <summary>Sets the Transposer's current target</summary>
        [SerializeField]
        [Tooltip("Sets the Transposer's current target")]
        [HideInInspector]
        private Transform m_TransposerCameraTarget;
        /// <summary>The Transposer's current target</summary>
        private Transform mPreviousTransposerTarget;

        /// <summary>The Z rotation to roll this Virtual Camera</summary>
        [HideInInspector]
        public float DutchOffset; 

        /// <summary>
        /// Guards against Awake running twice when OnEnable calls it.
        /// </summary>
        private bool mHasAwakeBeenCalled;
        /// <summary>
        /// Accumulated noise time. RebuildCameraRig seeds it with Time.time, and it grows by dt *
        /// NoiseSpeedScalar on every played update.
        /// </summary>
        private float mNoiseTime;
        /// <summary>
        /// Required to pass the post process callback into CameraCalculation
        /// </summary>
        private CinemachineTypes.CinemachinePostProcessCameraPositionCallback mPostProcessCameraCallback;
        
        /// <summary>
        /// Used to unregister the virtual camera in the case that the game object is disabled and enabled without a destroy event being triggered (this is prevalent in the Unity3d editor).
        /// </summary>
        private ICinemachineCore mRuntimeAssociatedWith;

        //------------------------------------------------------
        // Public Properties
        //------------------------------------------------------
        
        /// <summary>
        /// Property providing shortened access to this cameras current priority. If the camera is not added to the 
        /// CinemachineRuntime (through AutoAddToPriorityStack or otherwise), it will have no effect.
        /// 
        /// </summary>
        public int Priority { get { return m_Priority; } }

        /// <summary>Provides shortened access to this cameras lens attributes</summary>
        public LensSettings Lens { get { return LensAttributes; } set { LensAttributes = value; } }

        /// <summary>Provides shortened access to this cameras lens field of view</summary>
        public float Lens_FieldOfView { get { return LensAttributes.FieldOfView; } set { LensAttributes.FieldOfView = value; } }

        /// <summary>
        /// The current composer settings being used by the Virtual Camera
        /// </summary>
        public ComposerSettings ComposerSettings
        {
            get { return m_ComposerSettings; }
        }
        
        /// <summary>
        /// The current target used by the composer for Composition. If this Virtual Camera does not have
        /// a CinemachineComposerSettings asset assigned, then this property will be ignored in favor of 
        /// the assigned ICinemachineTarget.
        /// </summary>
        public Transform CameraComposerTarget
        {
            get { return m_ComposerCameraTarget; }
            set
            {
                // Assigning the same transform again does nothing, so it does not cause another
                // instant cut.
                if (m_ComposerCameraTarget != value)
                {
                    m_ComposerCameraTarget = value;
                    // Takes effect immediately, without damping. RunLateUpdate then sees no target
                    // change and does not switch again.
                    SwitchComposerTargetTo(m_ComposerCameraTarget);
                }
            }
        }
        
        /// <summary>
        /// The current target used by the Transposer for position manipulation. If this Virtual Camera does not have
        /// a CinemachineTransposerSettings asset assigned, then this property will be ignored in favor of 
        /// the assigned ICinemachineTarget.
        /// </summary>
        public Transform CameraTransposerTarget
        {
            get { return m_TransposerCameraTarget; }
            set
            {
                if (m_TransposerCameraTarget != value)
                {
                    m_TransposerCameraTarget = value;
                    SwitchTransposerTargetTo(m_TransposerCameraTarget);
                }
            }
        }
        
        /// <summary>
        /// Returns the current transposer settings applied to this virtual camera. This is the same asset as
        /// what was provided on the m_TransposerSettings.
        /// </summary>
        public TransposerSettings TransposerSettings
        {
            get { return m_TransposerSettings; }
        }

        /// <summary>
        /// Use this property to get the NoiseSettings object that's being animated by this Virtual Camera. This will return NULL if NoiseSettings
        /// aren't set, and you can use this information to determine if you should use Perlin noise or not.
        /// </summary>
        public NoiseSettings NoiseSettings
        {
            get { return m_NoiseSettings; }
        }

        /// <summary>
        /// Determines if the virtual camera has or is using a composer in its procedural pipeline. Returns true if a
        /// CinemachineComposerSettings asset was supplied on this camera, and there is an assigned composition target.
        /// </summary>
        public bool HasComposer
        {
            // Both parts are needed. The mover exists only after RebuildCameraRig, and the target
            // may be assigned before or after that.
            get { return mComposerMover != null && m_ComposerCameraTarget != null; }
        }

        /// <summary>
        /// Determines if the virtual camera has or is using a transposer in its procedural pipeline. Returns true
        /// if a CinemachineTransposerSettings asset was supplied on this camera, and there is an assigned transposition target.
        /// </summary>
        public bool HasTransposer
        {
            // Same rule as HasComposer: the mover must exist and the target must be set.
            get { return mTransposerMover != null && m_TransposerCameraTarget != null; }
        }
        
        /// <summary>
        /// Returns true if this camera is setup in a way that it needs to write to the camera orientation value.  
        /// This is used during the pipeline update to inform the CinemachineRuntime if it actually needs to update
        /// the orientation field of the blendable unit state.  In cases where the composer isn't present (and yet this
        /// still returns a value) means that the CinemachineRuntime shouldn't ever write to or blend this property.
        /// </summary>
        public bool WritesToOrientation
        {
            // False only when a composer mover exists but the settings or the target are missing.
            // In that case RunLateUpdate leaves CameraOrientation untouched.
            get { return (m_ComposerSettings != null && m_ComposerCameraTarget != null) || mComposerMover == null; }
        }

        /// <summary>
        /// Returns true if this camera is setup in a way that it needs to write to the camera position value.  
        /// This is used during the pipeline update to inform the CinemachineRuntime if it actually needs to update
        /// the position field of the blendable unit state.  Even if the target on any of the movers is null,
        /// this is still capable of supplying a position value, so the method returns true. In the case that there is
        /// no transposer, this returns true because in that case the CinemachineRuntime fills in the position with
        /// the current world position of the gameObject.
        /// </summary>
        public bool WritesToPosition { get { return true; } }

        //------------------------------------------------------
        // Private Methods
        //------------------------------------------------------




        /// <summary>Switches the transposer to a new transposer target transform.  It synchronizes the target's rotation (based on settings) with the current
        /// rig rotation and places the camera at the new target's position (after being offset appropriately). Any previously kept state (velocities)
        /// are reset and this does not respect the camera's standard damping settings. In the game's terms this has the effect of an 'instant cut'.
        /// </summary>
        /// <param name="newTransposerTarget"></param>
        private void SwitchTransposerTargetTo(Transform newTransposerTarget)
        {
            m_TransposerCameraTarget = newTransposerTarget;
            // Kept equal to the current target, so the change check in RunLateUpdate does not fire
            // again for this same switch.
            mPreviousTransposerTarget = newTransposerTarget;
            
            // With no mover or no target, only the bookkeeping changes and CameraPosition keeps
            // its value.
            if (mTransposerMover != null && m_TransposerCameraTarget != null)
            {
                var worldSpacePos = CameraPosition;
                mTransposerMover.SnapRigToTarget(m_TransposerCameraTarget.position, m_TransposerCameraTarget.rotation, ref worldSpacePos);
                CameraPosition = worldSpacePos;
            }
        }
        
        /// <summary>Switches the composer to a new composer target transform.  It synchronizes the target's rotation (based on settings) with the current
        /// rotation of the rig and puts the target at the center of the viewing frustum. Any previously kept state (velocities) are reset and this does
        /// not respect the camera's standard damping settings. In the game's terms this has the effect of an 'instant cut'. </summary>
        /// <param name="newComposerTarget"></param>
        private void SwitchComposerTargetTo(Transform newComposerTarget)
        {
            m_ComposerCameraTarget = newComposerTarget;
            // Kept equal to the current target, so RunLateUpdate does not repeat this switch.
            mPreviousComposerTarget = newComposerTarget;
            
            if (mComposerMover != null && m_ComposerCameraTarget != null)
            {
                Quaternion orientation;
                // Aims from the current CameraPosition, so any transposer snap has to come before
                // this call.
                mComposerMover.CenterTargetInBounds(m_ComposerCameraTarget.localToWorldMatrix, ComposerReferenceUpVector, Lens, CameraPosition, out orientation);
                CameraOrientation = orientation;
            }
        }

        /// <summary>Runs the pipeline update and proceeds to call all post processing function calls. Performs a number of translations using
        /// the assigned settings assets as input and stores the results in an accessible field in the CinemachineVirtualCamera. Order is important as
        /// each post processor can override the result of its predecessor. </summary>
        /// <param name="dt">Framerate delta time used to calculate velocities and smoother results. Pass Time.deltaTime or Time.fixedDeltaTime if
        /// calling from MonoBehaviour's Update or FixedUpdate in order to obtain accurate calculations</param>
        /// <param name="currentLens">The lens settings that your calculations should perform against. This is a performance optimization to avoid
        /// accessing the camera state via the game object component every frame.</param>
        public void RunLateUpdate(float dt, LensSettings currentLens)
        {
            // Noise is only built and removed in play mode, so edit-mode updates never accumulate
            // shake.
            bool applyPerlin = Application.isPlaying;

            // Remove the noise from the previous update so that it can rebuild its state.
            if (mNoiseMover != null && applyPerlin)
            {
                // PreviousUpdateNoise is the rotation applied last frame, or identity once a
                // transition has stripped it. Stripping it here lets the trackers and damping work
                // on the clean pose; otherwise the noise would compound every frame.
                CameraOrientation *= Quaternion.Inverse(PreviousUpdateNoise);
                // The world-space offset added last frame is subtracted exactly, even if the
                // orientation changes afterwards.
                CameraPosition -= PreviousUpdatePositionalNoise;
            }
            
            // Tracking target changed - 'reset' the transposer properly.
            if (mPreviousTransposerTarget != m_TransposerCameraTarget)
            {
                // The transposer is switched before the composer, because composer centering aims
                // from CameraPosition.
                SwitchTransposerTargetTo(m_TransposerCameraTarget);
            }
            
            // Tracking target changed - 'reset' the composer properly.
            if (mPreviousComposerTarget != m_ComposerCameraTarget)
            {
                SwitchComposerTargetTo(m_ComposerCameraTarget);
            }
            
            // Iterate the noise
            if (mNoiseMover != null && applyPerlin)
            {
                // Example: dt 0.02 with NoiseSpeedScalar 2 advances noise time by 0.04 this frame.
                mNoiseTime += dt * NoiseSpeedScalar; // because this is applied this frame, only the next frame will use this value for iteration. This applies to transposer as well.
                mNoiseMover.Iterate(mNoiseTime, NoiseAmplitudeScalar);
            }
            
            // Do the transposition
            if (mTransposerMover != null && m_TransposerCameraTarget != null)
            {
                var worldSpacePos = CameraPosition;
                // The offsets are handed over every frame before tracking, so the mover always
                // sees the current field values.
                mTransposerMover.AdditionalDampingOffset = TransposerDampingOffset;
                mTransposerMover.AdditionalTrackingOffset = TransposerTrackingOffset;
                mTransposerMover.DoTracking(m_TransposerCameraTarget.position, m_TransposerCameraTarget.rotation, dt, ref worldSpacePos);
                
                // call the post-camera-calculation callback
                if (mPostProcessCameraCallback != null)
                {
                    // The callback may move the position. It runs after tracking and before
                    // composition, so the composer aims from the adjusted point. The orientation
                    // it receives is the one from before this frame's composition.
                    mPostProcessCameraCallback(ref worldSpacePos, CameraOrientation);
                }
                
                CameraPosition = worldSpacePos;
            }
            else // run the post processing anyway - use the virtual camera's current state as the frame since no transpose defined
            {
                // Without a transposer, position follows the GameObject every frame and the
                // previous CameraPosition is discarded.
                var worldSpacePos = transform.position;
                if (mPostProcessCameraCallback != null)
                {
                    mPostProcessCameraCallback(ref worldSpacePos, CameraOrientation);
                }
                
                CameraPosition = worldSpacePos;
            }
            
            // Do the composition
            if (mComposerMover != null && m_ComposerCameraTarget != null)
            {
                var orientation = CameraOrientation;
                mComposerMover.ComposerAdditionalTrackingOffset = ComposerTrackingOffset;
                // Uses the final position from the step above, so framing matches where the camera
                // actually ends up.
                mComposerMover.DoTracking(m_ComposerCameraTarget.localToWorldMatrix, ComposerReferenceUpVector, dt, currentLens, CameraPosition, ref orientation);
                CameraOrientation = orientation;
            }
            else if (mComposerMover == null)
            {
                // Only when no composer mover exists does orientation follow the transform. A
                // mover without a target keeps the last orientation.
                CameraOrientation = transform.rotation;
            }

            // Apply the new noise
            if (mNoiseMover != null && applyPerlin)
            {
                // Rotating by the final orientation makes the shake move along the camera's own
                // axes. The result is stored so the next update can subtract it.
                CurrentPositionalNoise = CameraOrientation * mNoiseMover.TranslationalNoise;
                // Applied last, on the right-hand side, so the shake rotates in camera-local space
                // after composition.
                CameraOrientation *= mNoiseMover.OrientationNoise;
                PreviousUpdateNoise = mNoiseMover.OrientationNoise;
                CameraPosition += CurrentPositionalNoise;
                // Remembered as a world-space vector for removal at the start of the next update.
                PreviousUpdatePositionalNoise = CurrentPositionalNoise;
            }
        }

        

        

        

        //------------------------------------------------------
        // Camera Properties
        //------------------------------------------------------
        
        /// <summary>
        /// The embedded camera (this should not be destroyed - it is backwards referenced from the camera component)
        /// The embedded camera is deactivated, and should not be relied upon to render the frame.
        /// Userland should always use ICinemachineCamera interface to pass around and query methods about virtual cameras.
        /// </summary>
        public Camera EmbeddedCamera { get; private set; } 
        
        /// <summary>
        /// The position of the camera
        /// </summary>
        public Vector3 CameraPosition { get; set; }
        
        /// <summary>
        /// The orientation of the camera
        /// </summary>
        public Quaternion CameraOrientation { get; set; }
        
        /// <summary>
        /// Vector3 representing the up direction of the game world. This is used by the Transposers to create the virtual camera 
        /// local space coordinate frame. This will be the 'world up' depending on how the transposer settings were configured.
        /// It will not always be Vector3.up if the transposer was configured to use a locked on specific target offset up vector.
        /// The user must specify how the up vector is computed inside the transposer settings.
        /// </summary>
        public Vector3 ComposerReferenceUpVector 
        {
            get
            {
                if (mTransposerMover != null && m_TransposerCameraTarget != null)
                {
                    // Reads the mode from m_TransposerSettings. The mover present here was built
                    // from that same asset in RebuildCameraRig.
                    switch (m_TransposerSettings.TransposerOffsetMode)
                    {
                        case TransposerSettings.TransposerOffsetType.LocalSpaceLockedToTarget:
                            // Full target up, so the reference tilts and rolls along with the
                            // target.
                            return m_TransposerCameraTarget.rotation * Vector3.up;
                        case TransposerSettings.TransposerOffsetType.LocalSpaceLockedUpVector:
                            // Rotating up around up leaves it unchanged, so this case yields
                            // Vector3.up whatever the target's yaw.
                            var rotateOnlyYaw = Quaternion.AngleAxis(m_TransposerCameraTarget.rotation.eulerAngles.y, Vector3.up);
                            return rotateOnlyYaw * Vector3.up;
                        case TransposerSettings.TransposerOffsetType.LocalSpaceOnTargetAssignment:
                            // Up stays fixed at the target orientation the mover captured when the
                            // target was assigned.
                            return mTransposerMover.TargetOrientationOnAssign * Vector3.up;
                    }
                }
                
                // World up is used when there is no transposer, no target, or any other offset
                // mode.
                return Vector3.up;
            }
        }

        /// <summary>The quaternion that was just applied by the camera's noise during the last update.</summary>
        public Quaternion PreviousUpdateNoise
        {
            get; private set;
        }

        /// <summary>The current quaternion being applied as rotational noise by this Virtual Camera.</summary>
        public Quaternion CurrentNoise
        {
            // Identity when no noise mover has been built yet.
            get { return mNoiseMover == null ? Quaternion.identity : mNoiseMover.OrientationNoise; }
        }

        /// <summary>The vector3 translation that was added as noise during the last update. Perlin based noise has a value
        /// centered around zero, so this is most often tiny. This is kept so that it can be removed from the next update.
        /// This way the Virtual Camera doesn't stack noise translations one after another.</summary>
        public Vector3 PreviousUpdatePositionalNoise
        {
            get; private set;
        }

        /// <summary>The current noise being applied to this Virtual Camera for position.</summary>
        public Vector3 CurrentPositionalNoise
        {
            get; private set;
        }
        
        /// <summary>
        /// Returns name of this virtual camera
        /// </summary>
        public string Name
        {
            get { return gameObject.name; }
        }

        //------------------------------------------------------
        // ICinemachineCamera Implementation
        //------------------------------------------------------

        Vector3 ICinemachineCamera.TransposerTrackingOffset
        {
            // These explicit implementations forward to the public fields, so the runtime and the
            // inspector edit the same values.
            get { return TransposerTrackingOffset; }
            set { TransposerTrackingOffset = value; }
        }

        Vector3 ICinemachineCamera.TransposerDampingOffset
        {
            get { return TransposerDampingOffset; }
            set { TransposerDampingOffset = value; }
        }
        
        Vector3 ICinemachineCamera.ComposerTrackingOffset
        {
            get { return ComposerTrackingOffset; }
            set { ComposerTrackingOffset = value; }
        }

        Vector2 ICinemachineCamera.ComposerDampingOffset
        {
            get { return ComposerDampingOffset; }
            set { ComposerDampingOffset = value; }
        }
        
        float ICinemachineCamera.DutchOffset
        {
            get { return DutchOffset; }
            set { DutchOffset = value; }
        }

        float ICinemachineCamera.NoiseAmplitudeScalar
        {
            get { return NoiseAmplitudeScalar; }
            set { NoiseAmplitudeScalar = value; }
        }

        float ICinemachineCamera.NoiseSpeedScalar
        {
            get { return NoiseSpeedScalar; }
            set { NoiseSpeedScalar = value; }
        }

        /// <summary>
        /// Zero when the mover has not been built yet.
        /// </summary>
        Vector3 ICinemachineCamera.LastTransposerError { get { return mTransposerMover == null ? Vector3.zero : mTransposerMover.LastError; } }
        Vector2 ICinemachineCamera.LastComposerError { get { return mComposerMover == null ? Vector2.zero : mComposerMover.LastError; } }

        void ICinemachineCamera.SetPostProcessingCallback(CinemachineTypes.CinemachinePostProcessCameraPositionCallback cb)
        {
            // Replaces any earlier callback; null turns the callback off. Awake clears this field,
            // so a callback set before Awake runs is lost.
            mPostProcessCameraCallback = cb;
        }

        /// <summary>Called by the Cinemachine Runtime when transitioning away from this Virtual Camera to another. Normally a Virtual Camera
        /// will just allow its state to continue to be updated and changed based on current rig status and any driven constraints (such as a
        /// change in target), however sometimes it is necessary to ensure the Virtual Camera's orientation is in a certain state before it is
        /// selected for the next blend.
        /// In the case of the CinemachineVirtualCamera... 
        ///  * The noise is first stripped from its final positional and rotation, so the Runtime's blend will start from the true position, and not from
        ///    the position including noise (otherwise when noise gets stripped away it will have a canceling out under-shot effect)
        ///  * fromCam the camera that this VirtualCamera is transitioning from.  This may be null.
        /// </summary>
        /// <param name="fromCam">
        /// fromCam the camera that this VirtualCamera is transitioning from.  This may be null.
        /// </param>
        void ICinemachineCamera.OnTransitionFromCamera(ICinemachineCamera fromCam)
        {
            // Zero out any camera properties like noise and orientation so that the next blend started from this virtual camera is 'clean' and doesn't
            // include noise or orientation changes
            RebuildCameraRig();

            // RebuildCameraRig has already switched to both targets. Clearing these makes the next
            // RunLateUpdate detect a change and switch again.
            mPreviousTransposerTarget = null;
            mPreviousComposerTarget = null;

            // No rotational noise is baked into the rebuilt pose, so there is nothing to strip
            // yet.
            PreviousUpdateNoise = Quaternion.identity;
            
            // Pre-position the camera to the target's first frame position
            if (mTransposerMover != null && m_TransposerCameraTarget != null)
            {
                // Snaps the position again, now using the freshly built transposer mover.
                var worldSpacePos = CameraPosition;
                mTransposerMover.SnapRigToTarget(m_TransposerCameraTarget.position, m_TransposerCameraTarget.rotation, ref worldSpacePos);
                CameraPosition = worldSpacePos;
            }
            
            if (mComposerMover != null && m_ComposerCameraTarget != null)
            {
                CameraOrientation = Quaternion.identity;
                Quaternion orientation;
                // Re-centers after the snap above. RebuildCameraRig centered the composer before
                // the transposer moved the camera.
                mComposerMover.CenterTargetInBounds(m_ComposerCameraTarget.localToWorldMatrix, ComposerReferenceUpVector, Lens, CameraPosition, out orientation);
                CameraOrientation = orientation;
            }
        }
        
        /// <summary>
        /// Callback to notify the virtual camera that it has entered the countdown to becoming active undergoing a transition from
        /// fromCam. Cinemachine Runtime will call OnTransitionFromCamera and OnTransitionToCamera before blending starts.
        /// 
        /// A typical use case of this method is to allow all virtual cameras to undergo a "pre" state before they are operated on
        /// in OnTransitionFromCamera. For example: a virtual camera could disable itself if this method is triggered with toCam == this,
        /// and it could reactivate if fromCam == this.
        /// </summary>
        /// <param name="toCam">toCam the camera that this VirtualCamera is transitioning to. This generally will not be null.</param>
        void ICinemachineCamera.OnTransitionToCamera(ICinemachineCamera toCam)
        {
            // Get rid of the noise before blending to the next camera. The reason is that if the next camera is to hold
            // (say through a cut) then it will have a rotation that is altered because it includes the noise transformation, but
            // it won't be updated after the blend. Therefore the noise needs to be stripped before the blend. If
            // the state is passed in the next update (as a fromCam) then the cm virtual camera will procedurally recapture a new
            // noise state through RunLateUpdate above.
            CameraOrientation *= Quaternion.Inverse(PreviousUpdateNoise);
            // Identity marks that no rotational noise is left in CameraOrientation. A second call
            // then multiplies by identity and changes nothing.
            PreviousUpdateNoise = Quaternion.identity;
        }

        #region Utility Methods

        private void RebuildCameraRig()
        {
            // Reset the camera position, orientation, and noise to this generic gameObject is the initial state
            CameraPosition = transform.position;
            CameraOrientation = transform.rotation;
            // Noise continues from absolute game time rather than restarting at zero.
            mNoiseTime = Time.time;
            
            // Rebuild any movers or movers with settings
            if (m_ComposerSettings != null)
            {
                // A new mover starts with no damping state and a zero LastError.
                mComposerMover = new ComposerMutator(m_ComposerSettings);
            }
            
            // Reset all target tracking and pointing data
            mPreviousComposerTarget = null;
            // This runs before the transposer below is rebuilt, so it aims from
            // transform.position.
            if (m_ComposerCameraTarget != null)
                SwitchComposerTargetTo(m_ComposerCameraTarget);

            if (m_TransposerSettings != null)
            {
                mTransposerMover = new TransposerMutator(m_TransposerSettings);
            }
            
            mPreviousTransposerTarget = null;
            if (m_TransposerCameraTarget != null)
                SwitchTransposerTargetTo(m_TransposerCameraTarget);

            if (m_NoiseSettings != null)
            {
                // A new noise mover draws fresh random offsets, so each rebuild shakes
                // differently.
                mNoiseMover = new NoiseMutator(m_NoiseSettings);
            }
        }
        #endregion
    }
}
