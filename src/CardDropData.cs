/// <summary>
/// Serializable payload describing a dropped card, its points, the user's cards and grouping
/// result.
/// </summary>
[System.Serializable]
public class CardDropData
{
    public string userId;
    public string tableId;
    public ServerCardObject card;
    public string cardPoint;
    public ServerCardObject[] userCards;
    public ResultStatus cardGroup;
}
