/// <summary>
/// Sent as sendMessage; emojiIndex stays null when no emoji is sent.
/// </summary>
[System.Serializable]
public class SendMessageData
{
    public string from;
    public string to;
    public string title;
    public string desc;
    public string tableId;
    public string emojiIndex;
}
