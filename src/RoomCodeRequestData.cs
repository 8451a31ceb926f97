/// <summary>
/// Sent as createPrivateRoom: the same payload as a table join (JoiningRequestData).
/// </summary>
[System.Serializable]
public class RoomCodeRequestData : JoiningRequestData
{
}
