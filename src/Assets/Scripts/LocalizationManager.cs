/*
 * Resolves UI text for the language in GameManager settings. The language's file is loaded on
 * first use and reloaded only when the language changes, and a missing key is returned unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 多语言：读取 Resources/Localization/&lt;语言&gt;.txt（每行 key=value）
/// </summary>
public static class LocalizationManager
{
    static GameData.language current;
    static Dictionary<string, string> texts;

    public static string Get(string key)
    {
        GameData.language language = GameManager.Instance.SettingsDate.language;
        if (texts == null || current != language)
        {
            texts = new Dictionary<string, string>();
            current = language;
            foreach (string line in Resources.Load<TextAsset>("Localization/" + language).text.Split('\n'))
            {
                int i = line.IndexOf('=');
                // The line is split at the first '=', so a value may contain '='. Lines without a
                // key are skipped, a later duplicate wins, and a trailing '\r' from CRLF endings
                // is trimmed.
                if (i > 0) texts[line.Substring(0, i)] = line.Substring(i + 1).TrimEnd('\r');
            }
        }
        string value;
        return texts.TryGetValue(key, out value) ? value : key;
    }
}
