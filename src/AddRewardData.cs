/// <summary>
/// AddRewardCoins payload: the coins won on the fortune wheel, as strings.
/// </summary>
[System.Serializable]
public class AddRewardData
{
    public string userId;
    public string coins;
}
