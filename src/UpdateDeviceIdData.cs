/// <summary>
/// UpdateDeviceId payload: the login details plus the device that takes over the session.
/// Every field is a string.
/// </summary>
[System.Serializable]
public class UpdateDeviceIdData
{
    public string email;
    public string password;
    public string LoginType;
    public string deviceId;
    public string playerId;
    public string deviceName;
    public string deviceOs;
    public string deviceRam;
    public string deviceModel;
    public string deviceProcessor;
}
