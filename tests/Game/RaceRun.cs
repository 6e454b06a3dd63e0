// What the race tests share: a data folder past the tutorial (with the second chapter open if asked), the
// commands that start a race from the menu as a player does, a lane change, and the saved progress.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace Tests.Game
{
    static class RaceRun
    {
        /// <summary>A run that starts at the menu; chapter2 opens the second chapter (Police, Hunter, Duel, Time Race).</summary>
        public static HostRun Launched(bool chapter2 = false)
        {
            var host = new HostRun();
            Directory.CreateDirectory(host.DataPath);
            File.WriteAllText(Path.Combine(host.DataPath, "playerprefs.txt"), "EndTutorial=i1\n");
            if (chapter2)
            {
                Chapters chapters = Host.Persistent.Chapters();
                chapters.chapters[1].isLoked = false;
                using FileStream f = File.Create(Path.Combine(host.DataPath, "chaptersData.wl"));
                new BinaryFormatter().Serialize(f, chapters);
            }
            return host;
        }

        /// <summary>From the menu (once the loading screen has brought it), race n of the chapter's four is started,
        /// and the gas is floored as soon as the level is there (a car left standing 2 s counts as crashed).</summary>
        public static IEnumerable<string> Start(int race, bool chapter2 = false, bool loading = true)
        {
            var c = new List<string> { loading ? "wait 5" : "wait 0", "click Play" };
            if (chapter2) c.AddRange(new[] { "click NextChapter", "wait 1" });
            c.AddRange(new[] { "click Race" + race, "click StartRace", "wait 3" });
            for (int i = 0; i < 6; i++) c.AddRange(new[] { "drive 1 0", "wait 0.2" });
            return c;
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

        public static T Load<T>(HostRun host, string file)
        {
            using FileStream f = File.OpenRead(Path.Combine(host.DataPath, file));
            return (T)new BinaryFormatter().Deserialize(f);
        }

        public static Chapters.RaceParametrs Race(HostRun host, int chapter, int race)
        {
            return Load<Chapters>(host, "chaptersData.wl").chapters[chapter].races[race];
        }

        public static int Cash(HostRun host) { return Load<GamePurchaseManager>(host, "purchaserData.wl").GetCash(); }

        /// <summary>The output of each `screen`, in order.</summary>
        public static string[] Screens(string output) { return output.Split("> screen").Skip(1).ToArray(); }

        /// <summary>The number a screen line shows after "name: " (e.g. "PrizeTotal: $ 3430" gives 3430).</summary>
        public static int Shown(string screen, string name)
        {
            string line = screen.Split('\n').First(l => l.TrimStart().StartsWith(name + ": "));
            return int.Parse(new string(line.Substring(line.IndexOf(':') + 1).Where(char.IsDigit).ToArray()));
        }
    }
}
