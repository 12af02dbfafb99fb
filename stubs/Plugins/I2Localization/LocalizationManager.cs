// Stand-in for I2 Localization's runtime LocalizationManager (I2.Loc). The game's language source
// asset (its term table) is not here: a term with no translation is returned as it is, the term
// itself. Translations come from src/Resources/I2Languages.json ({"German": {"term": "text", ...},
// ...}): only the terms the game shows here. The languages are a small fixed list; the current one is
// chosen as I2 does when the app starts on a device (the saved "I2 Language" setting, else the
// device language, else the first) and switched through CurrentLanguage, which re-localizes
// every Localize.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static readonly (string name, string code)[] languages =
        {
            ("English", "en"), ("German", "de"), ("Spanish", "es"), ("French", "fr"), ("Russian", "ru"), ("Hebrew", "he"), ("Arabic", "ar"),
        };
        static readonly string[] rightToLeftCodes = { "ar", "he", "fa", "ur" };
        const string SavedLanguageKey = "I2 Language";

        static string currentLanguage, currentCode, dataFolder;
        static bool rightToLeft;
        static Dictionary<string, Dictionary<string, string>> translations;

        public delegate void OnLocalizeCallback();
        /// <summary>Raised when the language changes; every enabled Localize listens.</summary>
        public static event OnLocalizeCallback OnLocalizeEvent;

        public static bool IsRight2Left { get { InitializeIfNeeded(); return rightToLeft; } }

        public static string CurrentLanguage
        {
            get { InitializeIfNeeded(); return currentLanguage; }
            set
            {
                InitializeIfNeeded();
                var supported = GetSupportedLanguage(value);
                if (!string.IsNullOrEmpty(supported) && supported != currentLanguage) SetLanguage(supported, true);
            }
        }

        public static List<string> GetAllLanguages(bool SkipDisabled = true) => languages.Select(l => l.name).ToList();

        public static bool HasLanguage(string Language, bool AllowDiscartingRegion = true, bool Initialize = true, bool SkipDisabled = true)
            => FindLanguage(Language, AllowDiscartingRegion) != null;

        /// <summary>The list's name for a language given by name or code, ignoring case (and the region when needed).</summary>
        public static string GetSupportedLanguage(string Language)
            => languages.FirstOrDefault(l => l.code.Equals(Language, StringComparison.OrdinalIgnoreCase)).name ?? FindLanguage(Language, true);

        /// <summary>The term's text in the current language (the term itself when none is held), fixed for right-to-left display when asked.</summary>
        public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true)
        {
            InitializeIfNeeded();
            if (Term == null) return null;
            if (translations.TryGetValue(currentLanguage, out var table) && table.TryGetValue(Term, out var text) && !string.IsNullOrEmpty(text))
                return FixForRTL && rightToLeft ? ApplyRTLfix(text, maxLineLengthForRTL, ignoreRTLnumbers) : text;
            return Term;
        }

        /// <summary>
        /// Reverses right-to-left text for a renderer that lays characters out left to right: split into
        /// lines of at most maxCharacters (0: no split), each reversed; with ignoreNumbers, runs of digits
        /// keep their order.
        /// </summary>
        public static string ApplyRTLfix(string line, int maxCharacters, bool ignoreNumbers)
        {
            if (string.IsNullOrEmpty(line)) return line;
            var lines = new List<string>();
            foreach (var paragraph in line.Split('\n'))
            {
                if (maxCharacters <= 0) { lines.Add(paragraph); continue; }
                var current = new StringBuilder();
                foreach (var word in paragraph.Split(' '))
                {
                    if (current.Length > 0 && current.Length + 1 + word.Length > maxCharacters) { lines.Add(current.ToString()); current.Clear(); }
                    if (current.Length > 0) current.Append(' ');
                    current.Append(word);
                }
                lines.Add(current.ToString());
            }
            return string.Join("\n", lines.Select(l => Reverse(l, ignoreNumbers)));
        }

        static string Reverse(string s, bool keepNumbers)
        {
            var result = new StringBuilder();
            for (int i = s.Length - 1; i >= 0; i--)
            {
                if (keepNumbers && char.IsDigit(s[i]))
                {
                    int end = i;
                    while (i > 0 && char.IsDigit(s[i - 1])) i--;
                    result.Append(s, i, end - i + 1);
                }
                else result.Append(s[i]);
            }
            return result.ToString();
        }

        public static void LocalizeAll(bool Force = false) => OnLocalizeEvent?.Invoke();

        static string FindLanguage(string name, bool allowDiscardingRegion)
        {
            if (string.IsNullOrEmpty(name)) return null;
            var exact = languages.FirstOrDefault(l => l.name.Equals(name, StringComparison.OrdinalIgnoreCase)).name;
            if (exact != null || !allowDiscardingRegion) return exact;
            string WithoutRegion(string n) => n.Split('(', '[')[0].Trim();
            return languages.FirstOrDefault(l => WithoutRegion(l.name).Equals(WithoutRegion(name), StringComparison.OrdinalIgnoreCase)).name;
        }

        static void SetLanguage(string name, bool remember)
        {
            if (remember) PlayerPrefs.SetString(SavedLanguageKey, name);
            currentLanguage = name;
            currentCode = languages.First(l => l.name == name).code;
            rightToLeft = rightToLeftCodes.Contains(currentCode);
            LocalizeAll();
        }

        static void InitializeIfNeeded()
        {
            if (translations != null && dataFolder == Application.persistentDataPath) return;
            dataFolder = Application.persistentDataPath;
            var asset = Resources.Load<TextAsset>("I2Languages");
            translations = asset != null
                ? JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(asset.text)
                : new Dictionary<string, Dictionary<string, string>>();
            var start = FindLanguage(PlayerPrefs.GetString(SavedLanguageKey, ""), false)
                        ?? FindLanguage(Application.systemLanguage.ToString(), true)
                        ?? languages[0].name;
            currentLanguage = start;
            currentCode = languages.First(l => l.name == start).code;
            rightToLeft = rightToLeftCodes.Contains(currentCode);
        }
    }
}
