/// <summary>
/// The player's switches, one per SettingsType, kept in PlayerPrefs as JSON.
/// </summary>
[System.Serializable]
public class SettingsData
{
    public bool[] settings;
}
