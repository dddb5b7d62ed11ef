// Part of a plain stand-in of Unity's engine: PlayerPrefs kept in memory, saved to a text file (PLAYERPREFS_PATH or ./PlayerPrefs.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine;

public static class PlayerPrefs
{
    internal static Dictionary<string, object> data;
    static readonly CultureInfo CI = CultureInfo.InvariantCulture;
    static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") is string p && p != "" ? p : "PlayerPrefs.txt";

    static Dictionary<string, object> D
    {
        get
        {
            if (data != null) return data;
            data = new Dictionary<string, object>();
            if (File.Exists(FilePath))
                foreach (var line in File.ReadAllLines(FilePath))
                {
                    var f = line.Split('\t');
                    if (f.Length != 3) continue;
                    string k = Uri.UnescapeDataString(f[0]), v = Uri.UnescapeDataString(f[2]);
                    data[k] = f[1] == "int" ? int.Parse(v, CI) : f[1] == "float" ? float.Parse(v, CI) : v;
                }
            return data;
        }
    }

    public static int GetInt(string key, int defaultValue = 0) => D.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
    public static float GetFloat(string key, float defaultValue = 0f) => D.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
    public static string GetString(string key, string defaultValue = "") => D.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    public static void SetInt(string key, int value) => D[key] = value;
    public static void SetFloat(string key, float value) => D[key] = value;
    public static void SetString(string key, string value) => D[key] = value ?? "";
    public static bool HasKey(string key) => D.ContainsKey(key);
    public static void DeleteAll() => D.Clear();

    /// <summary>
    /// Only this call writes the file; Unity also saves preferences on its own when the application
    /// quits.
    /// </summary>
    public static void Save()
    {
        var sb = new StringBuilder();
        foreach (var kv in D)
            sb.Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(kv.Value is int ? "int" : kv.Value is float ? "float" : "string")
                .Append('\t').Append(Uri.EscapeDataString(Convert.ToString(kv.Value, CI))).Append('\n');
        var dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
        if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
        File.WriteAllText(FilePath, sb.ToString());
    }

}
