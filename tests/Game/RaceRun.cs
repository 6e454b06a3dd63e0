// What the race tests share: the commands that start a race from the menu as a player does, a lane
// change, and the saved progress.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using static Tests.Game.HostRun;

namespace Tests.Game
{
    static class RaceRun
    {
        /// <summary>From the menu (once the loading screen has brought it), race n of the chapter's four is started,
        /// and the gas is floored as soon as the level is there (a car left standing 2 s counts as crashed).</summary>
        public static IEnumerable<string> Start(int race, bool chapter2 = false, bool loading = true)
        {
            var c = new List<string> { loading ? "wait 5" : "wait 0", "click Play" };
            if (chapter2) c.AddRange(new[] { "click NextChapter", "wait 1" });
            c.AddRange(new[] { "click Race" + race, "click StartRace" });
            c.AddRange(GasOnArrival);
            return c;
        }

        /// <summary>The level's loading waited out, and the gas floored as the car arrives.</summary>
        public static readonly string[] GasOnArrival = Commands("wait 3", Repeat(6, "drive 1 0", "wait 0.2"));

        public static IEnumerable<string> Repeat(int times, params string[] commands)
        {
            return Enumerable.Repeat(commands, times).SelectMany(c => c);
        }

        /// <summary>A lane change of about the given metres to the right (negative: left), coasting at full grip: the
        /// car turns and turns back for as long, 9.81 T² metres aside, and heads down the road again. Each half
        /// (the drive command's frame and the wait) lasts a whole number of tenths, so it has as many physics steps.</summary>
        public static IEnumerable<string> Aside(float metres)
        {
            int frames = 6 * (int)MathF.Round(MathF.Sqrt(MathF.Abs(metres) / 9.81f) * 10);
            string t = ((frames - 1) / 60f).ToString("0.0000", CultureInfo.InvariantCulture);
            string s = metres > 0 ? "0.5" : "-0.5", back = metres > 0 ? "-0.5" : "0.5";
            return new[] { "drive 0 " + s, "wait " + t, "drive 0 " + back, "wait " + t, "drive 1 0" };
        }

        public static string[] Commands(params object[] parts)
        {
            return parts.SelectMany(p => p is string s ? new[] { s } : (IEnumerable<string>)p).ToArray();
        }

        public static Chapters.RaceParametrs Race(HostRun host, int chapter, int race)
        {
            return Load<Chapters>(host, "chaptersData.wl").chapters[chapter].races[race];
        }
    }
}
