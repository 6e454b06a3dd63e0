// The level's traffic: the cars and the truck that trafic drives, the police cars of the chase, and the
// traffic root (TrafficDificult, TrafficFillControll) holding the cars on the road at the start.
using UnityEngine;

namespace Host
{
    public static class Traffic
    {
        /// <summary>Six lanes of 4 m: 0-2 the oncoming side (left of the player's start at x 3.61), 3-5 the player's side.</summary>
        public static readonly float[] Lanes = { 13.6f, 9.6f, 5.6f, 1.6f, -2.4f, -6.4f };

        /// <summary>trafic and PoliceCar drive along their local -y: this pose points it down the road (-z), the way
        /// the player drives, with local z up. On the oncoming side trafic's Rotate(0, 180, 0) turns the car about that
        /// same axis, so it rolls over and still drives down the road (its target pose, Euler y + 180, is that pose).</summary>
        public static readonly Quaternion DownTheRoad = Quaternion.Euler(-90, 180, 0);

        static GameObject[] sCars, sPolice;

        /// <summary>Two cars and the truck (with its ramp for the truck stunt).</summary>
        public static GameObject[] Cars => sCars ??= new[]
        {
            Vehicle("Sedan", new Vector3(2, 4.4f, 1.5f), 12, 20, false),
            Vehicle("Van", new Vector3(2, 5, 2), 10, 17, false),
            Vehicle("Truck", new Vector3(2.2f, 10, 3.2f), 10, 13, true),
        };

        public static GameObject[] Police => sPolice ??= new[] { Kit.Prefab("PoliceCar", PoliceCar) };

        /// <summary>The traffic root with its cars on the road from 130 m ahead of the start, the truck first in the
        /// outer lane (the first step of TrafficDificult switches the last ones off; lane 4, the hunter's, starts clear).</summary>
        public static void Place()
        {
            GameObject root = Kit.Go("Traffic");
            root.Add<TrafficDificult>(t => t.prefabsTrafficCar = Cars);
            root.Add<TrafficFillControll>();
            int[] lanes = { 5, 2, 3, 1, 2, 3, 0, 4, 1, 5, 0, 4, 3 };
            for (int i = 0; i < lanes.Length; i++)
            {
                GameObject prefab = Cars[i == 0 ? 2 : i % 2];
                GameObject car = Object.Instantiate(prefab, root.transform);
                car.name = prefab.name + "_" + i;
                car.transform.position = new Vector3(Lanes[lanes[i]], car.transform.position.y, 71.41f - 130 - 12 * i);
            }
        }

        /// <summary>A car for trafic: its body, lights, wheel and LODs; the truck also has the ramp at its back
        /// (TruckHelper's trigger, narrower than the lane so that a car passing beside it keeps clear).</summary>
        static GameObject Vehicle(string name, Vector3 size, float speedMin, float speedMax, bool truck)
        {
            return Kit.Prefab(name, go =>
            {
                Body(go, size, !truck);
                GameObject Part(string n) => Kit.Go(n, go.transform);
                trafic t = go.Add<trafic>(c =>
                {
                    c.speedmin = speedMin;
                    c.speedmax = speedMax;
                    c.distanceforward = 250;
                    c.distanceback = 30;
                    c.stopSignals = Part("StopSignals");
                    c.turnSignalLeft = Part("TurnSignalLeft");
                    c.turnSignalRight = Part("TurnSignalRight");
                    c.wheels = new[] { Part("Wheel") };
                    c.shadow = Part("Shadow");
                });
                go.Add<TrafficLods>(l => { l.lod0 = Part("LOD0"); l.lod1 = Part("LOD1"); l.lod2 = Part("LOD2"); });
                Part("InsideGlass").Add<QualityTrafficGlass>();
                if (!truck) return;
                go.Add<TruckHelper>(h => h.traficScript = t);
                Trigger("Ramp", go.transform, new Vector3(0, size.y / 2 + 1.5f, 0), new Vector3(2, 3, 2));
            });
        }

        static void PoliceCar(GameObject go)
        {
            Body(go, new Vector3(2, 4.6f, 1.5f), true);
            go.transform.position = new Vector3(0, 0.75f, -100000); // far ahead: the first Update places it behind the player
            go.Add<PoliceCar>(p =>
            {
                p.positionLineX = Lanes;
                p.distanceforward = 200;
                p.distanceback = 60;
                p.stopSignals = Kit.Go("StopSignals", go.transform);
                p.wheels = new[] { Kit.Go("Wheel", go.transform) };
            });
            Kit.Go("Lights", go.transform).Add<BlinkPoliceLight>(b => { b.red = Kit.Go("Red", b.transform); b.blue = Kit.Go("Blue", b.transform); });
        }

        /// <summary>Tag Car, down the road at rest height, kinematic (a hit makes it dynamic; drag stands for the
        /// tyres), and the overtaking zone: a trigger that a player's car passing close by leaves (not on the truck,
        /// whose TruckHelper takes any trigger of its own for the ramp).</summary>
        static void Body(GameObject go, Vector3 size, bool overtaking)
        {
            go.tag = "Car";
            go.transform.position = new Vector3(0, size.z / 2, 0);
            go.transform.rotation = DownTheRoad;
            go.Add<Rigidbody>(r => { r.isKinematic = true; r.mass = 1200; r.drag = 2; });
            go.Add<BoxCollider>(b => b.size = size);
            if (overtaking) Trigger("Overtake", go.transform, Vector3.zero, new Vector3(4.2f, size.y + 4, size.z));
        }

        /// <summary>A trigger box on the Ignore Raycast layer, so that the cars' and the AI's rays pass it.</summary>
        public static GameObject Trigger(string name, Transform parent, Vector3 position, Vector3 size)
        {
            GameObject go = Kit.Go(name, parent, position);
            go.layer = 2;
            go.Add<BoxCollider>(b => { b.isTrigger = true; b.size = size; });
            return go;
        }
    }
}
