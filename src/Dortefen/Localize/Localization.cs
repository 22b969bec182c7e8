/*
 * Looks up display text by key in a per-language JSON table of string pairs held in a TextAsset.
 * The table loads on the first Get after start or after a language change.
 */
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Dortefen.Localize {
    /// <summary>
    /// Texts by key from the table Resources/Localize/&lt;language&gt;; a missing key gives the key itself.
    /// </summary>
    public static class Localization {
        private const string TablePath = "Localize/";

        private static string nowLanguage = "Japanese";
        private static Dictionary<string, string> table;

        public static string language {
            get { return nowLanguage; }
            set {
                nowLanguage = value;
                // Dropping the table makes the next Get load the new language's table.
                table = null;
            }
        }

        public static string Get(string key) {
            if (table == null) {
                TextAsset asset = Resources.Load(TablePath + nowLanguage, typeof(TextAsset)) as TextAsset;
                // A missing asset gives an empty table, so every key then comes back unchanged.
                table = asset != null ? JsonSerializer.Deserialize<Dictionary<string, string>>(asset.text) : new Dictionary<string, string>();
            }
            string text;
            return table.TryGetValue(key, out text) ? text : key;
        }
    }
}
