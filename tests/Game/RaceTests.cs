// Tests of the race jobs G11-G20: each race is started from the menu as a player would, driven by the
// car's inputs (drive, swipe) over simulated time, and judged by what the game prints and saves. The
// player's car starts on the line between the two directions, where the traffic in the lanes passes it by.
using Xunit;
using static Tests.Game.HostRun;
using static Tests.Game.RaceRun;

namespace Tests.Game
{
    public class RaceTests
    {
        [Fact]
        public void G11_TheTutorialRaceIsSetUpAndLeadsToTheMenu()
        {
            using var host = new HostRun(); // a first launch: no EndTutorial
            string output = host.Run(Commands(GasOnArrival, "screen", "wait 24", "wait 5", "screen"));
            string[] screens = Screens(output);
            Assert.Contains("Instiate player carAudi_R8", output);
            Assert.Contains("scene Level_02", screens[0]);
            Assert.Contains("Progress: ", screens[0]); // the time race's prefab, whatever the mode
            Assert.Contains("End game trigger", output);
            Assert.Contains("scene MainMenu", screens[1]);
        }

        [Fact]
        public void G12_SpeedInMphTheTruckStuntNitroAndOvertakes()
        {
            using HostRun host = Launched();
            string output = host.Run(Commands("wait 5", "click Settings", "click Mph", "click SettingsClose", Start(2, loading: false),
                "wait 1.5", Aside(10), "wait 6", "swipe up", Aside(-10), "wait 2", "screen", "wait 6", "screen"));
            string[] screens = Screens(output);
            Assert.Contains("Dif speed", output); // TruckHelper starts the stunt over the truck in lane 5
            Assert.Contains("achievement.jumptruck", output);
            Assert.Contains("Use jump", output);
            Assert.Contains("NitroCount: 5", screens[0]);
            Assert.Contains("NitroLeft: 0.", screens[0]);
            Assert.Contains("Units: mph", screens[1]);
            Assert.Contains("Speed: 112", screens[1]); // 180 km/h
            Assert.Contains("Add overtaking score", output);
            Assert.Contains("Try turn", output); // traffic changes lanes
            Assert.Contains("Distance: 0.", screens[1]);
        }

        [Fact]
        public void G13_PauseCrashSecondChanceFinishVideoBonusAndMenu()
        {
            using HostRun host = Launched();
            string output = host.Run(Commands(Start(2), "wait 3", "click Pause", "screen", "wait 2", "screen", "click Resume",
                Aside(2), "wait 8", "screen", "click Yes", "drive 1 0", "wait 3", "screen", "drive 0 0 1", "wait 5", "screen",
                "click VideoBonus", "screen", "click Menu", "wait 5", "screen"));
            string[] screens = Screens(output);
            Assert.Contains("[Resume]", screens[0]);
            Assert.Equal(Shown(screens[0], "Score"), Shown(screens[1], "Score")); // paused
            Assert.Contains("[Yes]", screens[2]); // crashed into an oncoming car; the video is offered
            Assert.Contains("Second chanse restart", output);
            Assert.True(Shown(screens[3], "Speed") > 100, Value(screens[3], "Speed")); // the road ahead cleared
            Assert.Contains("Title: Crashed!", screens[4]); // a crash that opens the finish screen itself
            int total = Shown(screens[4], "PrizeTotal"), video = Shown(screens[4], "PrizeVideo");
            Assert.Equal(total / 2, video);
            Assert.Contains("[VideoBonus] (off)", screens[5]);
            Assert.Equal(3000 + total + video, Cash(host)); // paid once, and the video's half once
            Assert.Contains("scene MainMenu", screens[6]);
        }

        [Fact]
        public void G14_FreerideScoreThenMissionOvertakes()
        {
            using HostRun host = Launched();
            string output = host.Run(Commands(Start(2), "wait 20", "online off", "drive 0 0 1", "wait 6", "screen", "online on", "click Menu",
                Start(4), "wait 24", "online off", "drive 0 0 1", "wait 6", "screen"));
            string[] screens = Screens(output);
            Chapters.RaceParametrs freeride = Race(host, 0, 1), mission = Race(host, 0, 3);
            Assert.Equal(Shown(screens[0], "Points"), freeride.lastRecord.points);
            Assert.True(freeride.lastRecord.points >= 1000 && freeride.stars >= 1, "points " + freeride.lastRecord.points);
            Assert.Equal(Chapters.MissionType.CountOvertakingHighSpeed, mission.starsReqirements[0].missionType);
            Assert.True(mission.lastRecord.countOnMission >= 5 && mission.stars >= 1, "overtakes " + mission.lastRecord.countOnMission);
            Assert.Contains("MissionUnits: overtakes", screens[1]);
        }

        [Fact]
        public void G15_TimeRaceCrossesTheFinishWithThreeStars()
        {
            using HostRun host = Launched();
            string output = host.Run(Commands(Start(1), "wait 10", "screen", "wait 15", "screen", "click VideoBonus", "screen"));
            string[] screens = Screens(output);
            Chapters.RaceParametrs race = Race(host, 0, 0);
            Assert.Contains("Star3: *", screens[0]);
            Assert.Contains("Finish time", output);
            Assert.Equal((3, 1, 0), (race.stars, race.countSuccedAttempt, race.countFailAttempt)); // the line is crossed once
            Assert.InRange(race.lastRecord.time, 15, race.starsReqirements[2].time);
            Assert.Contains("Done3: done", screens[1]);
            Assert.Contains("Title: Finished!", screens[1]);
            Assert.Equal(Shown(screens[1], "Points"), Shown(screens[2], "Points")); // the score ends counting at the finish
        }

    }

    /// <summary>The modes with their own rules (a second class, so that xunit may run it beside the first).</summary>
    public class RaceModeTests
    {
        [Fact]
        public void G16_CheckpointsAddTimeUntilItRunsOut()
        {
            using HostRun host = Launched();
            string output = host.Run(Commands(Start(3), "wait 17", "screen", "drive 0 0 1", "wait 3", "drive 0 0", "online off", "wait 45", "screen"));
            string[] screens = Screens(output);
            Chapters.RaceParametrs race = Race(host, 0, 2);
            Assert.Equal(2, output.Split("Enter checkpount trigger").Length - 1);
            Assert.Contains("Checkpoints: 2/4 pnts", screens[0]);
            Assert.True(Shown(screens[0], "TimeLeft") / 100 > 25 - 14, screens[0]); // 25 s at the start, 15 s a gate
            Assert.Contains("TimeLeft: 00:00", screens[1]);
            Assert.Equal((2, 1), (race.lastRecord.countCheckpoints, race.stars));
        }

        [Fact]
        public void G16_TimeLeftOverAMinuteIsShownInWholeSeconds()
        {
            using HostRun host = Launched();
            string output = host.Run(Commands(Start(3), "wait 83", Repeat(10, "wait 0.5", "screen")));
            Assert.Contains(Screens(output), s => Shown(s, "TimeLeft") / 100 > 60); // the eighth gate lifts it over a minute
        }

        [Fact]
        public void G17_PoliceChaseEscapedThenCaught()
        {
            using HostRun host = Launched(chapter2: true);
            string output = host.Run(Commands(Start(1, chapter2: true), "wait 14", "screen",
                "click Menu", Start(1), "wait 3", "drive 0 0 1", "wait 1", "drive 0 0", "wait 6", "screen"));
            string[] screens = Screens(output);
            Chapters.RaceParametrs race = Race(host, 1, 0);
            Assert.Contains("start pursuit", output);
            Assert.Contains("pursuit finish time", output);
            Assert.Contains("Title: escaped", screens[0]);
            Assert.Contains("Ypu are lose pursuit", output);
            Assert.Contains("Title: arrest", screens[1]);
            Assert.Equal(Shown(screens[1], "PrizePoints"), Shown(screens[1], "PrizeTotal")); // the escape's stars aren't paid again
            Assert.Equal(1, race.countSuccedAttempt);
            Assert.InRange(race.lastRecord.pursuitTime, 2, race.starsReqirements[0].pursuitTime);
        }

        [Fact]
        public void G18_HunterRamsTheTargetUntilItIsWrecked()
        {
            using HostRun host = Launched(chapter2: true);
            string output = host.Run(Commands(Start(2, chapter2: true), "wait 1.5", Aside(6), "wait 6",
                Repeat(8, "drive 0 0 1", "wait 2", "drive 1 0", "wait 5"), "screen"));
            Chapters.RaceParametrs race = Race(host, 1, 1);
            Assert.True(output.Split("Delta strength").Length > 5, "rams");
            Assert.Contains("end race bot damage", output);
            Assert.Contains("TargetHealth: 0.00", Screens(output)[0]);
            Assert.True(race.lastRecord.timeToKill > 0 && race.stars >= 1, "kill time " + race.lastRecord.timeToKill);
        }

        [Fact]
        public void G19_DuelAgainstThreeBotsWonInFirstPlaceThenLost()
        {
            using HostRun host = Launched(chapter2: true);
            string output = host.Run(Commands(Start(3, chapter2: true), "screen", "wait 10", "screen", "wait 24", "screen",
                "click Menu", Start(3), "wait 2", Aside(2), Aside(-2), "drive 0.3 0", "wait 12", "screen", "online off", "drive 0 0 1", "wait 4", "screen"));
            string[] screens = Screens(output);
            Assert.Contains("Place: ", screens[0]);
            Assert.Contains("Place: 1/4", screens[1]);
            Assert.Contains("Title: Win", screens[2]);
            Assert.Contains("Result: first place", screens[2]);
            Assert.Contains("Place: 4/4", screens[3]); // the rival bumped at the start still changes lanes, ahead of the player at 0.3 gas
            Assert.Contains("Title: Lose", screens[4]); // this run's result (a crash), not the race's best
            Assert.Equal(3, Race(host, 1, 2).stars);
        }

        [Fact]
        public void G20_TestDriveDailyBonusPaysForThrownCarsOnceAcrossASecondChance()
        {
            using HostRun host = Launched();
            string output = host.Run(Commands("wait 5", "click TestDriveOffer", "click WatchTestDrive", GasOnArrival,
                "wait 18", "screen", "click Yes", "drive 1 0", "wait 16", "screen"));
            string[] screens = Screens(output);
            int first = Shown(screens[0], "DailyCount"), thrown = output.Split("throw a car").Length - 1;
            Assert.Contains("Instiate player carFlipFlop", output);
            Assert.Contains("DailyTimer: 00:00", screens[0]);
            Assert.Contains("[Yes]", screens[0]); // 15 s more for a video
            Assert.True(first > 0 && thrown > first, "thrown " + first + ", " + thrown);
            Assert.DoesNotContain("Crash gamemanager", output); // the ramp car hits the traffic and throws it
            Assert.Contains("DailyCars: " + (thrown - first) + " cars", screens[1]);
            Assert.Equal(3000 + 100 * thrown, Cash(host)); // each car paid once
        }
    }
}
