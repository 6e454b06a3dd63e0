// Stand-in for the Realistic Car Controller asset (not its code): the car controller that sits on every car,
// beside its Rigidbody, written from what the game's scripts read, write and send to it.
// A plain vehicle, not a physics model: each fixed step, while the car can be controlled, gas (times boost)
// and brake change its speed along its heading and steer turns the heading (as far as the tyres grip); the
// Rigidbody's velocity is set from that, keeping its vertical part (so jumps and gravity work). Speed is then
// reported from the Rigidbody's velocity in km/h (m/s × 3.6).
// Who drives: the host sets the player car's inputs, the game's AI scripts set the others'.
using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class RCC_CarControllerV3 : MonoBehaviour
{
    const float kMinEngineRPM = 800f, kMaxEngineRPM = 7000f;
    const float kDefaultWheelbase = 2.6f;
    /// <summary>Tyre grip: the sideways acceleration a turn may take, in g.</summary>
    const float kGrip = 1f;

    // ---- what the car is (the host sets these per car; no game script does) ----
    /// <summary>Top speed in km/h: driving never takes the car past it.</summary>
    public float maxspeed = 240f;
    /// <summary>Drive at full gas, in N·m at a wheel of 1 m radius: acceleration = engineTorque × gas × boost / mass.</summary>
    public float engineTorque = 10000f;
    /// <summary>Braking at full brake, in N·m at a wheel of 1 m radius: deceleration = brakeTorque × brake / mass.</summary>
    public float brakeTorque = 20000f;
    /// <summary>The front wheels' largest angle in degrees (at steerInput ±1).</summary>
    public float steerAngle = 40f;

    // ---- inputs ----
    /// <summary>0..1.</summary>
    public float gasInput;
    /// <summary>0..1.</summary>
    public float brakeInput;
    /// <summary>-1 (left) .. +1 (right).</summary>
    public float steerInput;
    /// <summary>A factor on the drive: 1 is no boost (the game's jump sets 3.5 and back to 1).</summary>
    public float boostInput = 1f;
    /// <summary>+1 drives forward, -1 in reverse.</summary>
    public int direction = 1;
    /// <summary>While false the controller leaves the Rigidbody alone (it still reports speed).</summary>
    public bool canControl = true;
    /// <summary>Set by the game's AI script on the cars it drives.</summary>
    public bool AIController;

    // ---- what the car reports ----
    /// <summary>km/h, from the Rigidbody's velocity at each fixed step (the game's scripts may also write it).</summary>
    public float speed;
    /// <summary>One gear: idle at rest up to the top at max speed.</summary>
    public float engineRPM = kMinEngineRPM;
    /// <summary>Always false: the stand-in has one gear.</summary>
    public bool changingGear;

    // ---- parts ----
    public RCC_WheelCollider FrontLeftWheelCollider, FrontRightWheelCollider, RearLeftWheelCollider, RearRightWheelCollider;
    /// <summary>Engine sounds, on gas / off gas / at idle; their volumes follow the engine at each fixed step (no clips).</summary>
    public AudioSource engineSoundOn, engineSoundOff, engineSoundIdle;

    Rigidbody mRigid;

    void Awake()
    {
        mRigid = GetComponent<Rigidbody>();
    }

    void Start()
    {
        // A car built without wheels or engine sounds gets them: wheels at a mid-size car's corners.
        if (FrontLeftWheelCollider == null) FrontLeftWheelCollider = Wheel("FrontLeftWheelCollider", new Vector3(-0.8f, 0f, 1.3f));
        if (FrontRightWheelCollider == null) FrontRightWheelCollider = Wheel("FrontRightWheelCollider", new Vector3(0.8f, 0f, 1.3f));
        if (RearLeftWheelCollider == null) RearLeftWheelCollider = Wheel("RearLeftWheelCollider", new Vector3(-0.8f, 0f, -1.3f));
        if (RearRightWheelCollider == null) RearRightWheelCollider = Wheel("RearRightWheelCollider", new Vector3(0.8f, 0f, -1.3f));
        if (engineSoundOn == null) engineSoundOn = Sound("Engine Sound On");
        if (engineSoundOff == null) engineSoundOff = Sound("Engine Sound Off");
        if (engineSoundIdle == null) engineSoundIdle = Sound("Engine Sound Idle");
    }

    RCC_WheelCollider Wheel(string name, Vector3 localPosition)
    {
        var go = new GameObject(name);
        go.transform.SetParent(transform, false);
        go.transform.localPosition = localPosition;
        return go.AddComponent<RCC_WheelCollider>();
    }

    AudioSource Sound(string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(transform, false);
        AudioSource source = go.AddComponent<AudioSource>();
        source.loop = true;
        source.volume = 0f;
        return source;
    }

    float Wheelbase()
    {
        if (FrontLeftWheelCollider == null || RearLeftWheelCollider == null) return kDefaultWheelbase;
        Vector3 front = transform.InverseTransformPoint(FrontLeftWheelCollider.transform.position);
        Vector3 rear = transform.InverseTransformPoint(RearLeftWheelCollider.transform.position);
        float length = Math.Abs(front.z - rear.z);
        return length > 0.1f ? length : kDefaultWheelbase;
    }

    void FixedUpdate()
    {
        if (mRigid == null) mRigid = GetComponent<Rigidbody>();
        if (mRigid == null) return;
        float dt = Time.fixedDeltaTime;
        float maxMetres = Math.Max(0f, maxspeed) / 3.6f;

        if (canControl)
        {
            Vector3 heading = transform.forward;
            heading.y = 0f;
            if (heading.sqrMagnitude < 1e-6f) heading = Vector3.forward;
            heading = heading.normalized;

            Vector3 velocity = mRigid.velocity;
            float along = Vector3.Dot(velocity, heading);
            float mass = Math.Max(mRigid.mass, 1e-3f);

            float gas = Mathf.Clamp01(gasInput), brake = Mathf.Clamp01(brakeInput), steer = Mathf.Clamp(steerInput, -1f, 1f);
            along += (direction < 0 ? -1f : 1f) * gas * boostInput * engineTorque / mass * dt;
            along = Mathf.Clamp(along, -maxMetres, maxMetres);
            float slow = brake * brakeTorque / mass * dt;
            along = Math.Abs(along) <= slow ? 0f : along - Math.Sign(along) * slow;

            // The heading turns as a bicycle would: yaw rate = speed × tan(wheel angle) / wheelbase, as far as
            // the tyres grip (sideways acceleration = speed × yaw rate, at most kGrip × g).
            float wheel = steer * steerAngle * (float)(Math.PI / 180.0);
            float yawRate = along * (float)Math.Tan(wheel) / Wheelbase();
            float maxYawRate = kGrip * Physics.gravity.magnitude / Math.Max(Math.Abs(along), 0.1f);
            yawRate = Mathf.Clamp(yawRate, -maxYawRate, maxYawRate);
            float yawDegrees = yawRate * dt * Mathf.Rad2Deg;
            if (yawDegrees != 0f)
            {
                Quaternion turn = Quaternion.AngleAxis(yawDegrees, Vector3.up);
                transform.rotation = turn * transform.rotation;
                heading = turn * heading;
            }

            mRigid.velocity = heading * along + new Vector3(0f, velocity.y, 0f);
        }

        speed = mRigid.velocity.magnitude * 3.6f;
        float load = maxspeed > 0f ? Mathf.Clamp01(speed / maxspeed) : 0f;
        engineRPM = kMinEngineRPM + (kMaxEngineRPM - kMinEngineRPM) * load;
        Sounds(load);
    }

    void Sounds(float load)
    {
        float gas = canControl ? Mathf.Clamp01(gasInput) : 0f;
        if (engineSoundOn != null) { engineSoundOn.volume = gas; engineSoundOn.pitch = 0.8f + load; }
        if (engineSoundOff != null) { engineSoundOff.volume = (1f - gas) * load; engineSoundOff.pitch = 0.8f + load; }
        if (engineSoundIdle != null) engineSoundIdle.volume = 1f - load;
    }

    /// <summary>Releases gas, brake and steer (boost, a factor, is left as it is).</summary>
    public void InputZero()
    {
        gasInput = 0f;
        brakeInput = 0f;
        steerInput = 0f;
    }

    /// <summary>Message (TraceJumpTruck): sparks at a point of contact; the stand-in draws nothing.</summary>
    void CollisionParticles(Vector3 contactPoint)
    {
    }
}

/// <summary>One of the car's wheels: the game's scripts use only where it is (its transform).</summary>
public class RCC_WheelCollider : MonoBehaviour
{
}
