/// <summary>
/// Lobby services that are posted to directly with UnityWebRequest rather than through
/// WebServices and GameConstants.GAME_URLS.
/// </summary>
public class ServicesUrl
{
    public const string updateDeviceToken = GameConstants.NORMAL_GAMES_URL + "updateDeviceToken";
    public const string paymentrequest = GameConstants.NORMAL_GAMES_URL + "paymentrequest";
    public const string rank_new = GameConstants.NORMAL_GAMES_URL + "rank_new";
}
