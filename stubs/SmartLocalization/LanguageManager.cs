// Stand-in for the SmartLocalization package (not its code): the game's texts by key, in English only.
// They come from a plain key=value file that ships with the game, Localization/English.txt beside the
// program (AppContext.BaseDirectory); blank lines and lines starting with # are skipped. A key that isn't
// there is an error in the log and its text is the key itself.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager
    {
        static LanguageManager sInstance;
        readonly Dictionary<string, string> mTexts = new Dictionary<string, string>();

        /// <summary>The one manager, which reads the file on first use.</summary>
        public static LanguageManager Instance
        {
            get
            {
                if (sInstance == null) sInstance = new LanguageManager(Path.Combine(AppContext.BaseDirectory, "Localization", "English.txt"));
                return sInstance;
            }
        }

        LanguageManager(string file)
        {
            if (!File.Exists(file))
            {
                Debug.LogError("LanguageManager: no language file at " + file);
                return;
            }
            int number = 0;
            foreach (string raw in File.ReadAllLines(file))
            {
                number++;
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int eq = line.IndexOf('=');
                if (eq <= 0)
                {
                    Debug.LogError("LanguageManager: " + file + ":" + number + " is not key=value");
                    continue;
                }
                mTexts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }

        /// <summary>The English text for key; the key itself (and an error in the log) if there is none.</summary>
        public string GetTextValue(string key)
        {
            if (key != null && mTexts.TryGetValue(key, out string text)) return text;
            Debug.LogError("LanguageManager: no text for the key " + key);
            return key;
        }
    }
}
