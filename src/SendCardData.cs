/// <summary>
/// A hand sent to the server with a show or a drop: its cards, its points and its groups. isCard
/// is set by the socket controller when the hand has no points left.
/// </summary>
[System.Serializable]
public class SendCardData
{
    public string userId;
    public string tableId;
    public ServerCardObject[] cards;
    public int point;
    public ResultStatus cardGroup;
    public bool isCard;
}
