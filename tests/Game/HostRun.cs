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

        /// <summary>A run that starts at the menu (the tutorial is over); chapter2 opens the second chapter too.</summary>
        public static HostRun Launched(bool chapter2 = false)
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

        /// <summary>The lines printed by the last `screen` command.</summary>
        public static string LastScreen(string output)
        {
            int at = output.LastIndexOf("> screen", StringComparison.Ordinal);
            return at < 0 ? "" : output.Substring(at);
        }

        public void Dispose()
        {
            if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
        }
    }
}
