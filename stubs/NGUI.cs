// Stand-in for NGUI, the user-interface plug-in: its widgets keep the values the game's scripts
// set (nothing is drawn), and Localization reads the Localization text resource.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour {
    public string text = "";
}

public class UIRoot : MonoBehaviour {
    public int manualHeight = 720;
}

public class UISlider : MonoBehaviour {
    public float value;
}

public class UIButton : MonoBehaviour {
    public bool isEnabled = true;
    public string normalSprite;
}

public class UISprite : MonoBehaviour {
    public string spriteName;
    public Color color = Color.white;
}

public class UITexture : MonoBehaviour {
    public Texture mainTexture;
}

/// <summary>
/// Texts by key from Resources/Localization: lines of comma-separated values, the first one
/// KEY followed by the language names.
/// </summary>
public static class Localization {
    public static string language = "English";
    static string[] languages;
    static Dictionary<string, string[]> texts;

    /// <summary>The key's text in the current language; the key itself where there is none.</summary>
    public static string Get(string key) {
        if (texts == null) Load();
        string[] row;
        int column = Array.IndexOf(languages, language);
        return column > 0 && texts.TryGetValue(key, out row) && column < row.Length ? row[column] : key;
    }

    static void Load() {
        texts = new Dictionary<string, string[]>();
        TextAsset asset = (TextAsset)Resources.Load("Localization", typeof(TextAsset));
        string[] lines = asset.text.Replace("\r", "").Split('\n');
        languages = lines[0].Split(',');
        for (int i = 1; i < lines.Length; i++) {
            string[] row = lines[i].Split(',');
            if (row[0].Length > 0) texts[row[0]] = row;
        }
    }
}
