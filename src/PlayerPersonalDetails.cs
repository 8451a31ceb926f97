/// <summary>
/// The signed-in player as the lobby keeps it; gamePoints[0] is the playable balance.
/// </summary>
[System.Serializable]
public class PlayerPersonalDetails
{
    public string userName;
    public string emailId;
    public string mobileNo;
    public string password;
    public string countryName;
    public string socialId;
    public string userProfileImageUrl;
    public string referralCode;
    public string[] gamePoints;
    public string mainWallet;
    public string winWallet;
    public float bonusCoins;
    public bool IsOtpVerified;
    public string clubid;
}
