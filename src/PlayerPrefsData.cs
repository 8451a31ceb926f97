using System;
using UnityEngine;

/// <summary>
/// Static helpers over PlayerPrefs; each key is the name of a PrefsKey member.
/// </summary>
public class PlayerPrefsData
{
    public static void SaveData(PrefsKey prefsKey, string data)
    {
        PlayerPrefs.SetString(prefsKey.ToString(), data);
        SaveAll();
    }

    public static void SaveData(PrefsKey prefsKey, int data)
    {
        PlayerPrefs.SetInt(prefsKey.ToString(), data);
        SaveAll();
    }

    public static string GetString(PrefsKey prefsKey, string defaultValue = "")
    {
        return PlayerPrefs.GetString(prefsKey.ToString(), defaultValue);
    }

    public static int GetInt(PrefsKey prefsKey, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(prefsKey.ToString(), defaultValue);
    }

    public static bool HasKey(PrefsKey prefsKey)
    {
        return PlayerPrefs.HasKey(prefsKey.ToString());
    }

    public static void SaveAll()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reads progress from jsonData, or from the stored progress when jsonData is empty. The
    /// arrays always come back with one entry per GameMode, zeros where nothing was stored.
    /// </summary>
    public static PlayerProgressData GetPlayerProgressData(string jsonData)
    {
        if (jsonData.Length <= 0)
        {
            jsonData = GetString(PrefsKey.PlayerProgressData, "");
        }
        PlayerProgressData playerProgressData = null;
        if (jsonData.Length > 0)
        {
            playerProgressData = JsonUtility.FromJson<PlayerProgressData>(jsonData);
        }
        if (playerProgressData == null)
        {
            playerProgressData = new PlayerProgressData();
        }
        int gameModeCount = Enum.GetNames(typeof(GameMode)).Length;
        if (playerProgressData.winMatches == null || playerProgressData.winMatches.Length < gameModeCount)
        {
            Array.Resize(ref playerProgressData.winMatches, gameModeCount);
        }
        if (playerProgressData.totalMatches == null || playerProgressData.totalMatches.Length < playerProgressData.winMatches.Length)
        {
            Array.Resize(ref playerProgressData.totalMatches, playerProgressData.winMatches.Length);
        }
        return playerProgressData;
    }
}
