/// <summary>
/// Serializable payload pairing a received card with the thrown-card value and ids.
/// </summary>
[System.Serializable]
public class CardGetData
{
    public string cardThrow;
    public ServerCardObject getcard;
    public string userId;
    public string tableId;
}
