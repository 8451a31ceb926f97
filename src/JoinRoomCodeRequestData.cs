/// <summary>
/// Sent as getPrivateRoomDetails to join a private table by its code.
/// </summary>
[System.Serializable]
public class JoinRoomCodeRequestData
{
    public string tableId;
    public string userId;
    public string coins;
    public string userName;
}
