/// <summary>
/// Serializable record pairing a user id with an array of table ids.
/// </summary>
[System.Serializable]
public class PreviousTableSessionData
{
    public string userId;
    public string[] tableIds;
}
