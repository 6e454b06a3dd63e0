// The race levels Level_01..03 (the same road under its own fog colour; Level_02 is also the tutorial) and TestDrive
// (the daily bonus and the VIP test drive: the FlipFlop, the ramp car, throws the traffic for money). Art is
// left out: objects the scripts don't read are bare placeholders.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    public static class Levels
    {
        public static void Build(string level)
        {
            bool testDrive = level == "TestDrive";
            // DailyMissionController picks the FlipFlop in its Awake, so it must wake before InitPlayerCar spawns the car.
            // (SetTestDriveCar is left out: its Bugatti would fight it, and the FlipFlop is the VIP car of the test drive.)
            DailyMissionController daily = testDrive ? Kit.Go("DailyMission").Add<DailyMissionController>() : null;
            Kit.Go("InitPlayerCar").Add<InitPlayerCar>(p => p.playerCars = Cars.Player);
            if (testDrive) LevelHud.Build(Kit.Go("DailyBonus").transform, daily);
            else Modes.Fill(Kit.Go("InitGameMode").Add<InitGameMode>());
            Road(level);
            Kit.Go("StreetLights").Add<QuallityLightOnLevel>();
            Traffic.Place();
            // the nitro ramp's body (TramplineRB): parked under the road, it rides ahead of the car while the nitro
            // burns; tagged Player, it makes the traffic it hits dynamic, for the car's ramp trigger to throw
            GameObject ramp = Kit.Go("Trmpline", null, "Player");
            ramp.transform.position = new Vector3(0, -2, 0);
            ramp.Add<Rigidbody>(r => { r.useGravity = false; r.mass = 10000; r.constraints = RigidbodyConstraints.FreezePositionY; });
            ramp.Add<BoxCollider>(b => { b.center = new Vector3(0, -0.3f, 3.6f); b.size = new Vector3(2.2f, 0.8f, 1); });
            ramp.Add<TramplineRB>();
        }

        /// <summary>The endless road: pooled 50 m pieces (each switched off 75 m behind the player) and tunnels,
        /// whose entrance stops the rain and whose exit starts it; the fog follows; the lanes for the traffic.</summary>
        static void Road(string level)
        {
            GameObject road = Kit.Go("Road");
            road.Add<GetRoadLines>(l => { l.positionLineX = Traffic.Lanes; l.reverseMinLine = 0; l.reverseMaxLine = 2; });
            road.Add<RoadGenerator>(g =>
            {
                g.roadList = new[] { Piece("Road_A"), Piece("Road_B") };
                g.notRepeatList = new[] { Piece("Road_Bridge") };
                g.tunelEntrance = new[] { Piece("Tunnel_Entrance", true) };
                g.tunelTile = new[] { Piece("Tunnel") };
                g.tunelExit = new[] { Piece("Tunnel_Exit", false) };
                g.startPosRoad = new Vector3(3.6f, 0, 0);
                g.prefabWidth = 50;
                g.countPart = 4;
            });
            Color day = level == "Level_01" ? new Color(0.62f, 0.75f, 0.9f) : level == "Level_03" ? new Color(0.45f, 0.48f, 0.52f) : new Color(0.95f, 0.6f, 0.4f);
            GameObject plane = Kit.Go("FogPlane", road.transform);
            plane.Add<MeshRenderer>(r => r.sharedMaterial = new Material(Shader.Find("Unlit/Color")) { name = "Fog" });
            road.Add<ChangeFog>(f => { f.defaultFogColor = day; f.tunelFogColor = new Color(0.1f, 0.1f, 0.12f); f.planeOnTunel = plane.transform; });
        }

        static readonly Dictionary<string, GameObject> sPieces = new Dictionary<string, GameObject>();

        static RoadGenerator.RoadObject Piece(string name, bool? rain = null)
        {
            if (!sPieces.TryGetValue(name, out GameObject prefab))
                sPieces[name] = prefab = Kit.Prefab(name, go =>
                {
                    go.Add<DisableAfterPlayer>();
                    // roadside props by distance (the quality step's LOD multiplier scales the distances)
                    GameObject near = Kit.Go("PropsNear", go.transform), far = Kit.Go("PropsFar", go.transform);
                    go.Add<DistanceLOD>(d => d.LODs = new[] { new DistanceLOD.LOD { objectLOD = near, distance = 150 }, new DistanceLOD.LOD { objectLOD = far, distance = 400 } });
                    if (rain.HasValue)
                        Traffic.Trigger("RainTrigger", go.transform, new Vector3(0, 3, -2), new Vector3(40, 6, 2)).Add<TriggerTumelRain>(t => t.entranceTunel = rain.Value);
                });
            return new RoadGenerator.RoadObject { prefab = prefab, objectsForPool = new List<GameObject>() };
        }
    }
}
