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
}
