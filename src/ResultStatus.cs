/// <summary>
/// How a hand stands: its groups in hand order, the type of each group and the points the hand
/// counts.
/// </summary>
[System.Serializable]
public class ResultStatus
{
    public ServerCardObject[][] groups;
    public CardsGroupType[] groupTypes;
    public int points;
}
