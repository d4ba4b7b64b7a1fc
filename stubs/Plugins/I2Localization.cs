// Stand-in for the I2 Localization runtime: terms read from the game's Resources/Localization/Terms.csv.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private static List<string> _languages;
        private static Dictionary<string, string[]> _terms;
        private static int _currentLanguage;

        // Unknown languages are ignored, as in I2.
        public static string CurrentLanguage
        {
            get
            {
                Load();
                return _languages[_currentLanguage];
            }
            set
            {
                int index = LanguageIndex(value, true);
                if (index >= 0)
                {
                    // Only the index changes here; I2 also remembers the choice in PlayerPrefs and
                    // relocalizes the Localize components in the scene.
                    _currentLanguage = index;
                }
            }
        }

        public static bool HasLanguage(string Language, bool AllowDiscartingRegion = true, bool Initialize = true)
        {
            return LanguageIndex(Language, AllowDiscartingRegion) >= 0;
        }

        // The term's text in the current language, or null for an unknown term.
        public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0)
        {
            Load();
            string[] translations;
            // FixForRTL and maxLineLengthForRTL are ignored, so right-to-left text comes back as
            // stored, while I2 reshapes it when the current language is right-to-left.
            return Term != null && _terms.TryGetValue(Term, out translations) ? translations[_currentLanguage] : null;
        }

        // "Spanish (Mexico)" matches "Spanish" when the region may be discarded.
        private static int LanguageIndex(string language, bool allowDiscardingRegion)
        {
            Load();
            int index = _languages.FindIndex(known => string.Equals(known, language, StringComparison.OrdinalIgnoreCase));
            if (index < 0 && allowDiscardingRegion && language != null)
            {
                index = _languages.FindIndex(known => string.Equals(WithoutRegion(known), WithoutRegion(language), StringComparison.OrdinalIgnoreCase));
            }
            return index;
        }

        private static string WithoutRegion(string language)
        {
            int region = language.IndexOf(" (", StringComparison.Ordinal);
            return region < 0 ? language : language.Substring(0, region);
        }

        // First row: Key, then one column per language; then one row per term.
        private static void Load()
        {
            if (_terms != null)
            {
                return;
            }
            string[] lines = Resources.Load<TextAsset>("Localization/Terms").text.Split('\n');
            _languages = SplitRow(lines[0]).Skip(1).ToList();
            var terms = new Dictionary<string, string[]>();
            foreach (string line in lines.Skip(1).Where(line => line.Trim().Length > 0))
            {
                List<string> fields = SplitRow(line);
                terms[fields[0]] = fields.Skip(1).ToArray();
            }
            _terms = terms;
        }

        // Fields are separated by commas; a quoted field may hold commas and doubled quotes.
        private static List<string> SplitRow(string line)
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            line = line.TrimEnd('\r');
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                {
                    field.Append('"');
                    i++;
                }
                else if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (c == ',' && !quoted)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else
                {
                    field.Append(c);
                }
            }
            fields.Add(field.ToString());
            return fields;
        }
    }
}
