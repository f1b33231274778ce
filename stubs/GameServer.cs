// Stand-in for the game's online server: not rebuilt, a plain in-process stand-in. It keeps the
// player's achievements across runs through PlayerPrefs and records each result it is sent.
using System.Collections.Generic;
using UnityEngine;

public static class GameServer {
    public const int AchievementCount = 12;
    /// <summary>Each result sent: mode, score, money.</summary>
    public static readonly List<int[]> Results = new List<int[]>();

    public static bool[] LoadAchievements() {
        bool[] ach = new bool[AchievementCount];
        for (int i = 0; i < ach.Length; i++) ach[i] = PlayerPrefs.GetInt("server.achievement" + (i + 1)) == 1;
        return ach;
    }

    public static void SendAchievement(int id) {
        PlayerPrefs.SetInt("server.achievement" + id, 1);
        Debug.Log("Server: achievement " + id);
    }

    public static void SendResult(int mode, int score, int money) {
        Results.Add(new[] { mode, score, money });
        Debug.Log("Server: result of mode " + mode + ": score " + score + ", money " + money);
    }
}
