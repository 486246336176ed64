// Stand-in for the SmartLocalization package (outside code that no registry serves): it reads the game's own language
// data, one file Language.CODE.txt a language beside the program, of KEY=TEXT lines. English is loaded from the start,
// and a language with no data leaves the current one in place.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SmartLocalization
{
    public class LanguageManager
    {
        private static LanguageManager instance;
        private Dictionary<string, string> texts = new Dictionary<string, string>();

        private LanguageManager() => ChangeLanguage("en");

        public static LanguageManager Instance => instance ??= new LanguageManager();

        public void ChangeLanguage(string languageCode)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Language." + languageCode + ".txt");
            if (File.Exists(file))
                texts = File.ReadAllLines(file).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
        }

        public string GetTextValue(string key) => texts.TryGetValue(key, out string text) ? text : null;
    }
}
