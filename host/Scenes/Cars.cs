// The cars of the levels: the player's 20 (InitPlayerCar spawns CarManager.currentCar), the duel's AI
// rivals (InitBots) and the hunter's target.
using System.Linq;
using UnityEngine;

namespace Host
{
    public static class Cars
    {
        static GameObject[] sPlayer, sBots;

        /// <summary>Indexed by CarManager.PlayerCar.</summary>
        public static GameObject[] Player => sPlayer ??= Enumerable.Range(0, 20).Select(i => Kit.Prefab("Car_" + (CarManager.PlayerCar)i, go => PlayerCar(go, i))).ToArray();

        /// <summary>Five rivals of rising top speed (all a little under the first car's); InitBots draws three.</summary>
        public static GameObject[] Bots => sBots ??= Enumerable.Range(0, 5).Select(i => Kit.Prefab("Rival_" + i, go => Ai(go, 140 + 8 * i))).ToArray();

        /// <summary>The car's Rigidbody, box and controller, with specs that grow with the car's number.</summary>
        static RCC_CarControllerV3 Body(GameObject go, string tag, int i)
        {
            go.tag = tag;
            go.transform.position = new Vector3(0, 0.7f, 0);
            go.Add<Rigidbody>(r => r.mass = 1350);
            go.Add<BoxCollider>(b => b.size = new Vector3(1.8f, 1.4f, 4.4f));
            return go.Add<RCC_CarControllerV3>(c =>
            {
                c.maxspeed = 180 + 8 * i;
                c.engineTorque = 30 * (300 + 20 * i);
                c.brakeTorque = 10 * (2000 + 100 * i);
                c.steerAngle = 30 + i / 2;
            });
        }

        static void PlayerCar(GameObject go, int i)
        {
            Body(go, "Player", i);
            go.Add<SetPlayerOnTraffic>();
            go.Add<RCC_CameraConfig>();
            go.Add<ConstantForce>();
            go.Add<TraceJumpTruck>(t => t.fromFile = TruckPath()); // before CrashController: it sets the speed that one reads
            GameObject ragdoll = Kit.Go("Ragdoll", go.transform, active: false);
            Kit.Go("Homeless", ragdoll.transform).Add<Rigidbody>(r => r.mass = 70);
            go.Add<CrashController>(c => c.ragdoll = ragdoll);
            // the nitro ramp: a low trigger ahead of the bumper (the FlipFlop carries it all the time)
            GameObject ramp = Traffic.Trigger("Trampline", go.transform, new Vector3(0, -0.3f, 3.4f), new Vector3(2.2f, 0.8f, 2.4f));
            ramp.SetActive(i == (int)CarManager.PlayerCar.FlipFlop);
            ramp.Add<TriggerTrampline>();
            ramp.Add<TriggerCountTrampline>();
            go.Add<JumpController>(j => j.trampline = ramp);
            go.Add<Swype>();
            // the cockpit, off at the start, and the rig that switches to it (the HUD's View button and pause send
            // ChangeCamera to the rig's first child)
            GameObject interier = Kit.Go("Interier", go.transform, active: false);
            interier.Add<InterierDashboard>(d =>
            {
                d.RPMNeedle = Kit.Go("RPMNeedle", interier.transform);
                d.KMHNeedle = Kit.Go("KMHNeedle", interier.transform);
                d.steerWheel = Kit.Go("SteerWheel", interier.transform).transform;
            });
            GameObject rig = Kit.Go("WheelCamera", go.transform);
            rig.Add<RCCWheelCamera>(w => w.interier = interier);
            Kit.Go("Camera", rig.transform).Add<RCCWheelCamera>(w => w.interier = interier);
            Kit.Go("Head Light Effect", go.transform);
            Customizable(go, (CarManager.PlayerCar)i);
        }

        /// <summary>The car's CarCastomize with its own body and neon materials, which it paints from the saved tuning.</summary>
        public static CarCastomize Customizable(GameObject go, CarManager.PlayerCar car)
        {
            return go.Add<CarCastomize>(c =>
            {
                c.car = car;
                c.bodyMat = new Material(Shader.Find("Standard")) { name = car + "_body" };
                c.neonMat = new Material(Shader.Find("Particles/Additive")) { name = car + "_neon" };
            });
        }

        /// <summary>An AI car: RCC_AICarController drives it on the lanes, AIRestart keeps it near the player.</summary>
        static RCC_AICarController Ai(GameObject go, float maxSpeed)
        {
            Body(go, "AI", 0).maxspeed = maxSpeed;
            RCC_AICarController ai = go.Add<RCC_AICarController>(a => { a.forwardDistanceLine = new float[Traffic.Lanes.Length]; a.usePositionAliginment = false; });
            go.Add<AIRestart>();
            return ai;
        }

        /// <summary>The hunter's target, 40 m ahead in lane 4: an AI car held under 80 km/h.</summary>
        public static void Target(Transform parent, UnityEngine.UI.Image health)
        {
            GameObject go = Kit.Go("Target", parent);
            RCC_AICarController ai = Ai(go, 160);
            go.transform.position = new Vector3(Traffic.Lanes[4], 0.7f, 71.41f - 40);
            go.transform.rotation = Quaternion.Euler(0, 180, 0);
            ai.limitSpeed = true;
            ai.maximumSpeed = 80;
            go.GetComponent<Rigidbody>().drag = 0.5f; // the tyres bring it back to its pace after a push
            go.Add<DamageManager>(d => d.imageDamage = health);
        }

        /// <summary>TraceJumpTruck's recorded stunt, 151 frames of 0.02 s as offsets from the truck (car = truck - pos):
        /// up the ramp from 8 m behind to the front of the roof (0-50), then the flight, landing at rest height by 106.</summary>
        static TraceJumpTruck.Point[] TruckPath()
        {
            var path = new TraceJumpTruck.Point[151];
            Vector3 start = new Vector3(0, -0.9f, 8), roof = new Vector3(0, 2.3f, -5), ramp = roof - start; // in 1 s
            for (int i = 0; i < path.Length; i++)
            {
                float t = (i - 50) * 0.02f;
                Vector3 offset = i <= 50 ? Vector3.Lerp(start, roof, i / 50f) : roof + new Vector3(0, 2.63f * t - 4.905f * t * t, -15 * t);
                Vector3 velocity = i <= 50 ? ramp : new Vector3(0, 2.63f - 9.81f * t, -15);
                path[i] = new TraceJumpTruck.Point
                {
                    pos = -offset,
                    velocity = velocity,
                    rot = Quaternion.Euler(i <= 50 ? -14 : Mathf.Lerp(-10, 0, t), 180, 0),
                };
            }
            return path;
        }
    }
}
