// The seven game-mode prefabs that InitGameMode instantiates: each holds its mode's managers, its race
// objects (finish line, checkpoint gate, helicopter, bots, target), a canvas with its own HUD, and then what
// all modes share (LevelHud: camera, speed, score, pause, finish screen, second chance).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Modes
    {
        static GameObject[] sModes;

        public static void Fill(InitGameMode init)
        {
            sModes ??= new[] { Freeride(), Missions(), Checkpoints(), Police(), TimeRace(), Hunter(), Bot() };
            init.prefabModeFreeride = sModes[0];
            init.prefabModeMissions = sModes[1];
            init.prefabModeCheckpoints = sModes[2];
            init.prefabModePolice = sModes[3];
            init.prefabModeTimeRace = sModes[4];
            init.prefabModeHunter = sModes[5];
            init.prefabModeBot = sModes[6];
        }

        /// <summary>A mode prefab: its managers and race objects, its canvas, then the camera and HUD of every mode.</summary>
        static GameObject Mode(string name, Action<GameObject, Transform> build)
        {
            return Kit.Prefab("Mode" + name, go =>
            {
                build(go, Kit.Ui("Canvas" + name, go.transform).transform);
                LevelHud.Build(go.transform, null);
            });
        }

        /// <summary>Three stars, shown from the start (they go as time passes) or hidden (they come as targets are met).</summary>
        static GameObject[] Stars(Transform ui, bool shown)
        {
            var stars = new GameObject[3];
            for (int i = 0; i < 3; i++) stars[i] = Kit.Label("Star" + (i + 1), ui, "*", shown).gameObject;
            return stars;
        }

        /// <summary>A trigger across the road, turned to face down it (the scripts move it along its local z).</summary>
        static GameObject Line(string name, Transform parent, float z = -100000)
        {
            GameObject line = Traffic.Trigger(name, parent, new Vector3(3.61f, 0.7f, z), new Vector3(40, 6, 4));
            line.transform.rotation = Quaternion.Euler(0, 180, 0);
            return line;
        }

        static GameObject Freeride()
        {
            return Mode("Freeride", (go, ui) => go.Add<StarsShowFreeride>(s => s.stars = Stars(ui, false)));
        }

        static GameObject Missions()
        {
            return Mode("Missions", (go, ui) => go.Add<StarsShowMissions>(s =>
            {
                s.progressText = Kit.Label("MissionProgress", ui);
                s.countText = Kit.Label("MissionCount", ui);
                s.prefficsText = Kit.Label("MissionUnits", ui);
                s.stars = Stars(ui, false);
            }));
        }

        static GameObject TimeRace()
        {
            return Mode("TimeRace", (go, ui) =>
            {
                TimeRaceManager time = go.Add<TimeRaceManager>(t => { t.currentTimeText = Kit.Label("Time", ui); t.currentDistanceText = Kit.Label("Progress", ui); });
                go.Add<StarsShowTimeRace>(s => { s.checkTime = time; s.stars = Stars(ui, true); });
                Line("FinishLine", go.transform).Add<TriggerEndRace>(t => t.temp = go);
            });
        }

        static GameObject Checkpoints()
        {
            return Mode("Checkpoints", (go, ui) =>
            {
                CheckTime time = go.Add<CheckTime>(c => c.timeText = Kit.Label("TimeLeft", ui));
                go.Add<StarsShowCheckpoints>(s => { s.checkTime = time; s.progressText = Kit.Label("Checkpoints", ui); s.stars = Stars(ui, false); });
                GameObject gate = Line("Checkpoint", go.transform);
                gate.Add<TriggerCheckPoint>(t => t.Level03Canvas = Kit.Ui("Level03Canvas", gate.transform, false));
            });
        }

        /// <summary>The helicopter (PoliceModeController, its chase and catch), the police cars that join in steps once
        /// the chase starts, the chase bar, and the zones where the helicopter can't follow (from 400 m, every 800 m).</summary>
        static GameObject Police()
        {
            return Mode("Police", (go, ui) =>
            {
                TimeRaceManager time = go.Add<TimeRaceManager>(t => t.currentTimeText = Kit.Label("Time", ui));
                go.Add<StarsShowPolice>(s => { s.controller = time; s.stars = Stars(ui, true); });
                Image bar = Kit.Img("ChaseBar", ui);
                GameObject hint = Kit.Ui("ChaseHint", bar.transform, false);
                Kit.Label("ChaseHintText", hint.transform, "speed up to start the chase").gameObject.Add<FadeUI>();
                RectTransform marker = (RectTransform)Kit.Ui("ChaseMarker", bar.transform).transform;
                GameObject cars = Kit.Go("PoliceCars", go.transform, active: false);
                cars.Add<PoliceCarFill>(f =>
                {
                    f.prefabsPoliceCar = Traffic.Police;
                    f.steps = new[] { new PoliceCarFill.CountCar { delay = 2, countCar = 1 }, new PoliceCarFill.CountCar { delay = 8, countCar = 2 }, new PoliceCarFill.CountCar { delay = 10, countCar = 3 } };
                });
                GameObject heli = Kit.Go("Helicopter", go.transform, new Vector3(3.6f, 15, 71.41f + 40));
                Kit.Go("HelicopterBody", heli.transform);
                Transform magnet = Kit.Go("Magnet", heli.transform).transform;
                heli.Add<Rigidbody>(r => { r.useGravity = false; r.mass = 10; r.constraints = RigidbodyConstraints.FreezePositionY; });
                heli.Add<HelicopterController>();
                PoliceModeController chase = heli.Add<PoliceModeController>(p => { p.timeScript = time; p.sliderChase = marker; p.policeCars = cars; });
                heli.Add<HelicopterMagnite>(m => m.magnite = magnet);
                Kit.Ui("PoliceEffects", ui).Add<CanvasGroup>().gameObject.Add<PoliceEffectsController>(e => e.policeController = chase);
                for (int k = 0; k < 3; k++)
                {
                    Line("HelicopterOff", go.transform, 71.41f - 400 - 800 * k).Add<TriggerDisableHelicopter>();
                    Line("HelicopterOn", go.transform, 71.41f - 550 - 800 * k).Add<TriggerEnableHelicopter>();
                }
            });
        }

        static GameObject Hunter()
        {
            return Mode("Hunter", (go, ui) =>
            {
                TimeRaceManager time = go.Add<TimeRaceManager>(t => t.currentTimeText = Kit.Label("Time", ui));
                go.Add<StarsShowHunter>(s => { s.timeRaceManager = time; s.progressText = Kit.Label("KillTime", ui); s.stars = Stars(ui, true); });
                Cars.Target(go.transform, Kit.Img("TargetHealth", ui, fill: true));
            });
        }

        /// <summary>The duel: three rivals on the player's side of the road, their places, and the finish line.</summary>
        static GameObject Bot()
        {
            return Mode("Bot", (go, ui) =>
            {
                go.Add<InitBots>(b => { b.botPrefab = Cars.Bots; b.posX = new[] { Traffic.Lanes[3], Traffic.Lanes[4], Traffic.Lanes[5] }; });
                CheckPlace place = go.Add<CheckPlace>(c => c.enemy = new Transform[3]);
                go.Add<BotRaceManager>(b => { b.checkPlace = place; b.currentPosText = Kit.Label("Place", ui); b.currentDistanceText = Kit.Label("Progress", ui); });
                Line("FinishLine", go.transform).Add<TriggerEndRace>(t => t.temp = go);
            });
        }
    }
}
