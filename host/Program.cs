// The game's start: a console program that does the Unity player's part. It registers the scenes
// that the scripts name (built from code in Scenes/), loads scene 0 and runs frames of the engine
// stand-in (stubs/), reading typed commands from standard input, one a line:
//   screen | click NAME | swipe up|left|right | slider NAME VALUE | drive GAS STEER [BRAKE]
//   wait SECONDS | online on|off | quit
// Options: --data DIR (saved progress; else $UNITY_PERSISTENT_DATA_PATH, else ./savedata).
using System;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--data") Application.persistentDataPath = args[i + 1];
            Scenes.Register();
            Player.LoadScene(0);
            Player.Step();
            string line;
            while (!Player.Quitting && (line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                Console.WriteLine("> " + line.Trim());
                try { Commands.Run(line.Trim()); }
                catch (Exception e) when (e is ArgumentException || e is InvalidOperationException || e is FormatException)
                {
                    Console.WriteLine("error: " + e.Message);
                }
                catch (Exception e)
                {
                    Debug.LogException(e is System.Reflection.TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                }
            }
            if (!Player.Quitting) Player.Quit();
            return 0;
        }
    }
}
