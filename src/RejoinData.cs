/// <summary>
/// Sent as userReJoin; the points are carried as a string.
/// </summary>
[System.Serializable]
public class RejoinData
{
    public string userId;
    public string tableId;
    public string points;
}
