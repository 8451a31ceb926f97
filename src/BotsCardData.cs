/// <summary>
/// Serializable payload of a bot's point totals with user, table and sender ids.
/// </summary>
[System.Serializable]
public class BotsCardData
{
    public int point;
    public int reservePoint;
    public string userId;
    public string tableId;
    public string senderId;
}
