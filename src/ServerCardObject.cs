/// <summary>
/// A card as the rummy server names it: cardType is the suit, cardTitle the rank ("A", "2".."10",
/// "J", "Q", "K" or "Joker") and cardValue its points.
/// </summary>
[System.Serializable]
public class ServerCardObject
{
    public int cardId;
    public int cardIndex;
    public string cardTitle;
    public string cardType;
    public int cardValue;
}
