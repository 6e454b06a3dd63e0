using System;
using System.Diagnostics;
using System.IO;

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
