/// <summary>
/// Serializable redeem request that ReedemManager fills and sends as JSON.
/// </summary>
[System.Serializable]
public class RedeemRequestData
{
    public string userId;
    public string redeemAmount;
    public string withdrawAmountLimit;
    public string gameType;
}
