// The rules the races rest on: the stars a mode's result earns and the once-only prize of a star (the
// race's own code, run in this process), and the crash rules as a time race plays them out.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Tests.Game.HostRun;
using static Tests.Game.RaceRun;
using Mode = GameManager.GameMode;
using Result = Chapters.StarRequirements;

namespace Tests.Game
{
    /// <summary>
    /// Putting this class in the GameInProcess collection keeps it from running alongside the
    /// in-process menu test, since it sets Application.persistentDataPath and Chapters.Instance for
    /// the whole process.
    /// </summary>
    [Collection("GameInProcess")]
    public sealed class RaceRulesTests : IDisposable
    {
        /// <summary>
        /// A folder for this test instance only; xUnit makes a new instance for each test.
        /// </summary>
        readonly string mData = Path.Combine(Path.GetTempPath(), "colorful-rules-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Sets the second chapter's first race to the given mode and returns the stars its
        /// CheckStars gives. The result starts empty, and the lambda fills in only the field that
        /// mode is judged by.
        /// </summary>
        static int Stars(Mode mode, Func<Result, Result> result)
        {
            Chapters.RaceParametrs race = Host.Persistent.Chapters().chapters[1].races[0];
            race.mode = mode;
            return race.CheckStars(result(new Result()));
        }

        [Fact]
        public void StarsByModeFromTheRaceResult()
        {
            // The thresholds are read from the game's own race data, so the test follows whatever
            // values the data holds.
            Result[] need = Host.Persistent.Chapters().chapters[1].races[0].starsReqirements;
            for (int k = 0; k < 3; k++)
            {
                // A result exactly at star k's threshold earns k+1 stars, so each threshold counts
                // as reached. For time, lower is better: one second over the first star's time
                // gives 0.
                Assert.Equal(k + 1, Stars(Mode.TimeRace, r => { r.time = need[k].time; return r; }));
                Assert.Equal(k + 1, Stars(Mode.Police, r => { r.pursuitTime = need[k].pursuitTime; return r; }));
                Assert.Equal(k + 1, Stars(Mode.Hunter, r => { r.timeToKill = need[k].timeToKill; return r; }));
                Assert.Equal(k + 1, Stars(Mode.Freeride, r => { r.points = need[k].points; return r; }));
                Assert.Equal(k + 1, Stars(Mode.Checkpoints, r => { r.countCheckpoints = need[k].countCheckpoints; return r; }));
                Assert.Equal(k + 1, Stars(Mode.Mission, r => { r.countOnMission = need[k].countOnMission; return r; }));
                // In the bot race, place 1 gives 3 stars and place 3 gives 1.
                Assert.Equal(3 - k, Stars(Mode.Bot, r => { r.placeBot = k + 1; return r; }));
            }
            // short of the first star, or no result at all (not finished, caught, not wrecked, no place)
            Assert.Equal(0, Stars(Mode.TimeRace, r => { r.time = need[0].time + 1; return r; }));
            Assert.Equal(0, Stars(Mode.Freeride, r => { r.points = need[0].points - 1; return r; }));
            Assert.Equal(0, Stars(Mode.Checkpoints, r => { r.countCheckpoints = need[0].countCheckpoints - 1; return r; }));
            // Fourth place is past the last starred place.
            Assert.Equal(0, Stars(Mode.Bot, r => { r.placeBot = 4; return r; }));
            // An empty result earns nothing in these modes.
            foreach (Mode timed in new[] { Mode.TimeRace, Mode.Police, Mode.Hunter, Mode.Bot })
                Assert.Equal(0, Stars(timed, r => r));
        }

        [Fact]
        public void AStarsPrizeIsPaidOnce()
        {
            // The folder is created and made the data path, so the save that CheckResult makes
            // lands where the last assert looks.
            Directory.CreateDirectory(mData);
            Application.persistentDataPath = mData;
            // Chapters.Instance is set to the default chapters, and the race is taken from it.
            Chapters.Instance = Host.Persistent.Chapters();
            Chapters.RaceParametrs race = Chapters.Instance.chapters[0].races[0];
            Result[] need = race.starsReqirements;

            // A time at the second star's threshold earns stars 1 and 2, and both prizes are added
            // to the sum.
            Assert.True(race.CheckResult(new Result { time = need[1].time }));
            Assert.Equal(need[0].prize + need[1].prize, race.sumPrizeFromLastRace);
            // One second faster than star 2's time earns no new star here. The check returns
            // false, counts a failed attempt and adds no prize.
            Assert.False(race.CheckResult(new Result { time = need[1].time - 1 }));
            Assert.Equal(need[0].prize + need[1].prize, race.sumPrizeFromLastRace); // the race's checks add up (a second chance)
            Assert.True(race.CheckResult(new Result { time = need[2].time }));
            // Reaching star 3 adds only its own prize, so each star's prize is in the sum once.
            Assert.Equal(need[0].prize + need[1].prize + need[2].prize, race.sumPrizeFromLastRace);
            Assert.Equal((3, 2, 1, need[2].time), (race.stars, race.countSuccedAttempt, race.countFailAttempt, race.lastRecord.time));
            Assert.True(File.Exists(Path.Combine(mData, "chaptersData.wl")));
        }

        [Fact]
        public void CrashRules_TrafficEndsATimeRaceAndSoDoesTurningRoundButNotABriefStop()
        {
            using HostRun host = Launched();
            // The run starts with a stop of under 2 s, then drives into traffic and accepts the
            // second chance with Yes, then drives the wrong way.
            string output = host.Run(Commands(Start(1), "wait 1", "drive 0 0 1", "wait 1.5", "drive 1 0", "wait 1.5", Aside(-2), "wait 8", "screen", "click Yes", "drive 0 1", "wait 5", "screen"));
            string[] screens = Screens(output);
            Assert.Contains("collision with traffic", output); // into the oncoming lane's cars
            Assert.Contains("[Yes]", screens[0]);
            Assert.Contains("Second chanse restart", output);
            Assert.Contains("Wrong direction", output);
            Assert.Contains("[VideoBonus]", screens[1]);
            // Splitting on the crash message and subtracting one counts the crashes: the traffic
            // one and the wrong-direction one.
            Assert.Equal(2, output.Split("Crash gamemanager").Length - 1); // not the stop of under 2 s at the start
            Chapters.RaceParametrs race = Race(host, 0, 0);
            // The race's saved stars and attempt counts stay at zero.
            Assert.Equal((0, 0, 0), (race.stars, race.countSuccedAttempt, race.countFailAttempt)); // a crashed time race has no result
        }

        public void Dispose()
        {
            // Only AStarsPrizeIsPaidOnce creates this folder, so for the other tests there is
            // nothing to delete.
            if (Directory.Exists(mData)) Directory.Delete(mData, true);
        }
    }
}
