// Stand-in for the I2 Localization runtime's LocalizationManager: reads the language table
// (data/languages.csv: a Key column, then one column per language code), looks terms up in the
// current language, fills {[NAME]} parameters, and refreshes live Localize components when the
// language changes. Like the runtime it keeps the chosen language between starts: its code goes to
// a file in the save folder (Application.persistentDataPath) and is picked again at the next start;
// without one, the table's first language.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace I2.Loc {
  public static class LocalizationManager {
    static string table_path_value;
    static List<string> language_codes;                      // header order, without "Key"
    static Dictionary<string, string[]> terms;               // term -> one text per language
    static string current_code;
    internal static readonly List<Localize> live_localizers = new List<Localize>();

    static LocalizationManager() {
      EngineLoop.on_reset += () => {
        current_code = null;
        live_localizers.Clear();
      };
    }

    // Own hook: the table file. Defaults to the first data/languages.csv found walking up from
    // the program's directory. Setting it drops the loaded table; it is read again on next use.
    public static string table_path {
      get {
        if (table_path_value == null) table_path_value = find_default_table();
        return table_path_value;
      }
      set {
        table_path_value = value;
        language_codes = null;
        terms = null;
        current_code = null;
      }
    }

    public static string CurrentLanguageCode {
      get {
        ensure_loaded();
        if (current_code == null && File.Exists(language_file)) current_code = File.ReadAllText(language_file);
        if (!language_codes.Contains(current_code) && language_codes.Count > 0) current_code = language_codes[0];
        return current_code;
      }
      set {
        ensure_loaded();
        if (value == null || !language_codes.Contains(value)) return;
        if (value == current_code) return;
        current_code = value;
        File.WriteAllText(language_file, value);
        localize_all();
      }
    }

    static string language_file {
      get { return Path.Combine(Application.persistentDataPath, "i2_language"); }
    }

    public static List<string> GetAllLanguagesCode(bool allowRegions = true, bool SkipDisabled = true) {
      ensure_loaded();
      var result = new List<string>();
      foreach (var code in language_codes) {
        var c = allowRegions ? code : code.Split('-')[0];
        if (!result.Contains(c)) result.Add(c);
      }
      return result;
    }

    public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null) {
      if (Term == null) return null;
      ensure_loaded();
      var code = overrideLanguage ?? CurrentLanguageCode;
      var text = Term;
      string[] row;
      int idx = code == null ? -1 : language_codes.IndexOf(code);
      if (idx >= 0 && terms.TryGetValue(Term, out row) && idx < row.Length && !string.IsNullOrEmpty(row[idx])) {
        text = row[idx];
      }
      if (applyParameters) ApplyLocalizationParams(ref text, localParametersRoot);
      return text;
    }

    // Fills each {[NAME]} whose NAME is a key of the dictionary; other tokens stay as they are.
    public static void ApplyLocalizationParams(ref string translation, Dictionary<string, object> parameters) {
      if (parameters == null) return;
      translation = fill_params(translation, name => {
        object value;
        return parameters.TryGetValue(name, out value) ? (value == null ? "" : value.ToString()) : null;
      });
    }

    // Fills {[NAME]} from the LocalizationParamsManager components on root.
    public static void ApplyLocalizationParams(ref string translation, GameObject root) {
      if (root == null) return;
      var managers = root.GetComponents<LocalizationParamsManager>();
      translation = fill_params(translation, name => {
        foreach (var manager in managers) {
          var value = manager.GetParameterValue(name);
          if (value != null) return value;
        }
        return null;
      });
    }

    static string fill_params(string text, Func<string, string> lookup) {
      if (string.IsNullOrEmpty(text)) return text;
      var sb = new StringBuilder();
      int pos = 0;
      while (pos < text.Length) {
        int open = text.IndexOf("{[", pos, StringComparison.Ordinal);
        if (open < 0) break;
        int close = text.IndexOf("]}", open + 2, StringComparison.Ordinal);
        if (close < 0) break;
        var name = text.Substring(open + 2, close - open - 2);
        var value = lookup(name);
        sb.Append(text, pos, open - pos);
        sb.Append(value ?? text.Substring(open, close + 2 - open));
        pos = close + 2;
      }
      sb.Append(text, pos, text.Length - pos);
      return sb.ToString();
    }

    internal static void localize_all() {
      foreach (var loc in live_localizers.ToArray()) {
        if (loc) loc.OnLocalize(true);
        else live_localizers.Remove(loc);
      }
    }

    static string find_default_table() {
      var dir = new DirectoryInfo(AppContext.BaseDirectory);
      while (dir != null) {
        var candidate = Path.Combine(dir.FullName, "data", "languages.csv");
        if (File.Exists(candidate)) return candidate;
        dir = dir.Parent;
      }
      return null;
    }

    static void ensure_loaded() {
      if (terms != null) return;
      language_codes = new List<string>();
      terms = new Dictionary<string, string[]>();
      var path = table_path;
      if (path == null || !File.Exists(path)) {
        Debug.LogWarning("LocalizationManager: no language table found" + (path == null ? "" : " at " + path));
        return;
      }
      var rows = parse_csv(File.ReadAllText(path));
      if (rows.Count == 0) return;
      for (int i = 1; i < rows[0].Count; i++) language_codes.Add(rows[0][i].Trim());
      for (int r = 1; r < rows.Count; r++) {
        var row = rows[r];
        if (row.Count == 0 || string.IsNullOrEmpty(row[0])) continue;
        var texts = new string[language_codes.Count];
        for (int i = 0; i < texts.Length && i + 1 < row.Count; i++) texts[i] = row[i + 1];
        terms[row[0]] = texts;
      }
    }

    // Comma-separated rows; a field may be quoted, with "" for a quote inside and line breaks kept.
    static List<List<string>> parse_csv(string content) {
      var rows = new List<List<string>>();
      var row = new List<string>();
      var field = new StringBuilder();
      bool quoted = false, field_started = false;
      for (int i = 0; i < content.Length; i++) {
        char c = content[i];
        if (quoted) {
          if (c == '"') {
            if (i + 1 < content.Length && content[i + 1] == '"') { field.Append('"'); i++; }
            else quoted = false;
          } else {
            field.Append(c);
          }
        } else if (c == '"') {
          quoted = true;
          field_started = true;
        } else if (c == ',') {
          row.Add(field.ToString());
          field.Clear();
          field_started = false;
        } else if (c == '\n' || c == '\r') {
          if (c == '\r' && i + 1 < content.Length && content[i + 1] == '\n') i++;
          if (row.Count > 0 || field.Length > 0 || field_started) {
            row.Add(field.ToString());
            rows.Add(row);
          }
          row = new List<string>();
          field.Clear();
          field_started = false;
        } else {
          field.Append(c);
        }
      }
      if (row.Count > 0 || field.Length > 0 || field_started) {
        row.Add(field.ToString());
        rows.Add(row);
      }
      return rows;
    }
  }
}
