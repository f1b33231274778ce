// Stand-ins for the small plug-ins the game's scripts call: the device's local notifications
// (written to the log), the PlayerPrefsX and PlayerPrefsPlus helpers (stored through PlayerPrefs)
// and DispatcherSystem (a message handed to whoever listens).
using System;
using System.Globalization;
using UnityEngine;

public static class LocalNotification {
    public static void SendRepeatingNotification(int id, long delay, long timeout, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon) {
        Debug.Log("Notification " + id + " scheduled in " + delay + " s, every " + timeout + " s: " + title + " - " + message);
    }
}

public static class PlayerPrefsX {
    public static void SetBool(string name, bool value) { PlayerPrefs.SetInt(name, value ? 1 : 0); }
}

public static class PlayerPrefsPlus {
    public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }

    public static void SetColour(string key, Color colour) {
        PlayerPrefs.SetString(key, string.Format(CultureInfo.InvariantCulture, "{0};{1};{2};{3}", colour.r, colour.g, colour.b, colour.a));
    }

    public static Color GetColour(string key) {
        float[] v = Array.ConvertAll(PlayerPrefs.GetString(key).Split(';'), s => float.Parse(s, CultureInfo.InvariantCulture));
        return new Color(v[0], v[1], v[2], v[3]);
    }
}

public static class DispatcherSystem {
    public static event Action<string, string> Dispatched;

    public static void Dispatch(string name, string value) {
        if (Dispatched != null) Dispatched(name, value);
    }
}
