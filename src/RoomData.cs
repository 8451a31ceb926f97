/// <summary>
/// One rummy table as the room list offers it; values and amounts are kept as the server's text.
/// </summary>
[System.Serializable]
public class RoomData
{
    public string roomId;
    public string title;
    public string subtitle;
    public string playersCount;
    public string values;
    public string valueType;
    public string commission;
    public string maxPointLimit;
    public string firstDrop;
    public string middleDrop;
    public string requireAmountForEntry;
    public string entry_or_value;
    public string[] totalPlayers;
    public string[] totalRoomValues;
    public GameType gameType;
    public GameMode gameMode;
    public bool isDropAvailable;
    public bool isRoomJoiner;
    public int gameOrPoint;
    public int sortingOrder;
    public int currentRound;
    public string tournamentRemainingTime;
}
