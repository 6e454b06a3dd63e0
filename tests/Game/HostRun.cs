using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace Tests.Game
{
    /// <summary>Runs the game's start (host/) as its user would: typed commands in, the log and screens out.</summary>
    public sealed class HostRun : IDisposable
    {
        public readonly string DataPath = Path.Combine(Path.GetTempPath(), "colorful-test-" + Guid.NewGuid().ToString("N"));

        /// <summary>Runs the host on this run's save folder with the given command lines; returns all it printed.</summary>
        public string Run(params string[] commands)
        {
            var psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" --data \"" + DataPath + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            using Process p = Process.Start(psi);
            var error = p.StandardError.ReadToEndAsync();
            p.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output + error.Result;
        }

        /// <summary>A run that starts at the menu (the tutorial is over); chapter2 opens the second chapter too, and
        /// cars changes the game's first cars before they are saved.</summary>
        public static HostRun Launched(bool chapter2 = false, Action<CarManager> cars = null)
        {
            var host = new HostRun();
            Directory.CreateDirectory(host.DataPath);
            File.WriteAllText(Path.Combine(host.DataPath, "playerprefs.txt"), "EndTutorial=i1\n");
            if (chapter2)
            {
                Chapters chapters = Host.Persistent.Chapters();
                chapters.chapters[1].isLoked = false;
                Save(host, "chaptersData.wl", chapters);
            }
            if (cars != null)
            {
                CarManager saved = Host.Persistent.Cars();
                cars(saved);
                Save(host, "carData.wl", saved);
            }
            return host;
        }

        /// <summary>A save file of this run, read as SaveLoadData reads it.</summary>
        public static T Load<T>(HostRun host, string file)
        {
            using FileStream f = File.OpenRead(Path.Combine(host.DataPath, file));
            return (T)new BinaryFormatter().Deserialize(f);
        }

        public static void Save(HostRun host, string file, object data)
        {
            using FileStream f = File.Create(Path.Combine(host.DataPath, file));
            new BinaryFormatter().Serialize(f, data);
        }

        /// <summary>The output of each `screen`, in order.</summary>
        public static string[] Screens(string output) { return output.Split("> screen").Skip(1).ToArray(); }

        /// <summary>What a screen line shows after "name: " (e.g. "Race1Mode: TimeRace" gives TimeRace).</summary>
        public static string Value(string screen, string name)
        {
            string line = screen.Split('\n').First(l => l.TrimStart().StartsWith(name + ": "));
            return line.Substring(line.IndexOf(": ", StringComparison.Ordinal) + 2);
        }

        /// <summary>The number a screen line shows after "name: " (e.g. "PrizeTotal: $ 3430" gives 3430).</summary>
        public static int Shown(string screen, string name)
        {
            return int.Parse(new string(Value(screen, name).Where(char.IsDigit).ToArray()));
        }

        public static int Cash(HostRun host) { return Load<GamePurchaseManager>(host, "purchaserData.wl").GetCash(); }

        public void Dispose()
        {
            if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
        }
    }
}
