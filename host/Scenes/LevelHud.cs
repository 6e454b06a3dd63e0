// What every mode prefab (and TestDrive) carries besides its own managers: the chase camera rig with the
// rain, the gameplay canvas (speed, distance, score, nitro, view, pause), the pause view, the finish screen and the
// second-chance offer. The SecondChanseController comes last, so that it hears a crash or the race's end
// after the mode's managers have checked the result (ScoreManager, CheckTime, TimeRaceManager, the daily bonus).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class LevelHud
    {
        public static void Build(Transform root, DailyMissionController daily)
        {
            Transform rig = CameraRig(root);
            var forChance = new List<(Button, string)>();
            Button Btn(string name, Transform parent, string method) { Button b = Kit.Ui(name, parent).Add<Button>(); forChance.Add((b, method)); return b; }

            // the gameplay canvas: HUDSpeed fades it out on a crash and in again on a restart
            GameObject hud = Kit.Ui("HUD", root);
            GameObject play = Kit.Ui("CanvasGamePlay", hud.transform);
            play.Add<FadeUI>();
            play.Add<HUDSpeed>(h => { h.speedText = Kit.Label("Speed", play.transform); h.prefixText = Kit.Label("Units", play.transform); });
            play.Add<DistancePlayer>(d => d.distanceText = Kit.Label("Distance", play.transform));
            ScoreManager score = hud.Add<ScoreManager>(s =>
            {
                s.scoreText = Kit.Label("Score", play.transform);
                s.overtakingNotif1st = Kit.Label("Overtaking1st", play.transform, "overtaking", false).gameObject;
                s.overtakingNotif3rd = Kit.Label("Overtaking3rd", play.transform, "overtaking", false).gameObject;
            });
            GameObject nitro = Kit.Ui("Nitro", play.transform);
            GameObject burn = Kit.Ui("NitroBurn", nitro.transform, false);
            burn.Add<FadeUI>();
            nitro.Add<UIBurnNitro>(n => { n.nitroString = Kit.Img("NitroLeft", burn.transform, fill: true); n.burnAnim = (RectTransform)Kit.Ui("NitroFlame", burn.transform).transform; });
            Kit.Label("NitroCount", play.transform).gameObject.Add<UICountJump>();
            if (daily != null)
            {
                daily.timerText = Kit.Label("DailyTimer", play.transform);
                daily.countText = Kit.Label("DailyCount", play.transform);
            }

            // pause: the game all but stops and the pause camera turns round the car
            ChangePause pause = play.Add<ChangePause>();
            play.Add<EngineVolumePause>();
            GameObject paused = Kit.Ui("CanvasPause", hud.transform, false);
            paused.Add<PauseCamera>(p => { p.cam = rig; p.posOffset = new Vector3(4, 2, -6); p.rotOffset = new Vector3(10, -30, 0); });
            Kit.Wire(Kit.Btn("Pause", play.transform, pause, "ChangePauseGame").onClick, paused, "SetActive", true);
            Kit.Btn("View", play.transform, play.Add<ViewButton>(), "ChangeView");
            Kit.Wire(Kit.Btn("Resume", paused.transform, pause, "ChangePauseGame").onClick, paused, "SetActive", false);
            Btn("Menu", paused.transform, "LoadMenu");

            // the finish screen, with the daily bonus's result in TestDrive
            GameObject finish = Kit.Ui("CanvasFinish", hud.transform, false);
            FinishScreen screen = finish.Add<FinishScreen>();
            screen.scoreManager = score;
            screen.titleText = Kit.Label("Title", finish.transform);
            screen.scoresText = Kit.Label("Points", finish.transform);
            screen.missionText = Kit.Label("Result", finish.transform);
            screen.prizeScoreText = Kit.Label("PrizePoints", finish.transform);
            screen.bonusText = Kit.Label("BonusFactor", Kit.Label("CarBonus", finish.transform).transform);
            screen.prizeBonusText = Kit.Label("PrizeCarBonus", finish.transform);
            screen.prizeVideoBonusText = Kit.Label("PrizeVideo", finish.transform);
            screen.prizeTotalText = Kit.Label("PrizeTotal", finish.transform);
            screen.completeMissionLine = new GameObject[3];
            screen.prizeMission = new Text[3];
            screen.targetMission = new Text[3];
            for (int i = 0; i < 3; i++)
            {
                Transform line = Kit.Ui("Star" + (i + 1) + "Line", finish.transform).transform;
                screen.targetMission[i] = Kit.Label("Target" + (i + 1), line);
                screen.prizeMission[i] = Kit.Label("Prize" + (i + 1), line);
                screen.completeMissionLine[i] = Kit.Label("Done" + (i + 1), line, "done", false).gameObject;
            }
            screen.videoBtn = Kit.Btn("VideoBonus", finish.transform, screen, "VideoBtn");
            Btn("Menu", finish.transform, "LoadMenu");
            if (daily != null)
            {
                daily.finishRect = Kit.Ui("DailyResult", finish.transform);
                daily.finishScoresText = Kit.Label("DailyCars", daily.finishRect.transform);
                daily.finishPrizeText = Kit.Label("DailyPrize", daily.finishRect.transform);
            }

            // the second chance: a rewarded video revives the car; no shows the finish screen
            GameObject offer = Kit.Ui("CanvasSecondChanse", hud.transform, false);
            Kit.Label("Offer", offer.transform, "second chance? watch a video");
            Btn("Yes", offer.transform, "Yes");
            Button no = Kit.Btn("No", offer.transform, finish, "SetActive", true);
            Kit.Wire(no.onClick, offer, "SetActive", false);
            SecondChanseController chance = Kit.Go("SecondChanse", root).Add<SecondChanseController>(c =>
            {
                c.canvasSecondChanse = offer;
                c.canvasGamePlay = play;
                c.canvasFinishScreen = finish;
            });
            foreach ((Button b, string method) in forChance) Kit.Wire(b.onClick, chance, method);
        }

        /// <summary>The chase camera rig (RCC_Camera): the rain (child 0), the main camera (child 1, as PauseCamera
        /// wants) and the rain's pose at high speed.</summary>
        static Transform CameraRig(Transform root)
        {
            GameObject rig = Kit.Go("RCCCamera", root);
            rig.Add<RCC_Camera>();
            GameObject rain = Kit.Go("Rain", rig.transform, new Vector3(0, 4, 6));
            GameObject cam = Kit.Go("Main Camera", rig.transform, tag: "MainCamera");
            cam.Add<Camera>();
            // the post effects that the quality steps switch (and the game raises on a fast device)
            CoolMotionBlur blur = cam.Add<CoolMotionBlur>();
            BloomPro bloom = cam.Add<BloomPro>();
            GameObject reflection = Kit.Go("Reflection", cam.transform);
            cam.Add<QualtyPostEffects>(q => { q.blur = blur; q.bloom = bloom; q.reflection = reflection; q.rtCubemap = new Cubemap(64, TextureFormat.RGB24, false); });
            Transform fast = Kit.Go("RainHighSpeed", rig.transform, new Vector3(0, 3, 12)).transform;
            fast.localRotation = Quaternion.Euler(-40, 0, 0);
            rain.Add<ParticleSystem>();
            rain.Add<RainSpeed>();
            rain.Add<RainRotation>(r => r.highSpeedTransform = fast);
            rain.Add<QualityRain>();
            return rig.transform;
        }
    }

    /// <summary>The HUD's View button: the chase view or the cockpit, by ChangeCamera to the first child of the player
    /// car's rig, as ChangePause sends it (the car comes after the HUD, so it is found at the tap).</summary>
    public sealed class ViewButton : MonoBehaviour
    {
        public void ChangeView()
        {
            FindObjectOfType<SetPlayerOnTraffic>().GetComponentInChildren<RCCWheelCamera>().transform.GetChild(0).SendMessage("ChangeCamera");
        }
    }
}
