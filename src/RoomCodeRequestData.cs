/// <summary>
/// Sent as createPrivateRoom; field names are the payload keys.
/// </summary>
[System.Serializable]
public class RoomCodeRequestData
{
    public string roomId;
    public string players;
    public int gameOrpoint;
    public string value;
    public string pointvalue;
    public string userId;
    public string coins;
    public string userName;
    public string valueType;
    public string gameType;
    public string valueSubType;
    public string ispractice;
    public string adminCommission;
}
