/// <summary>
/// One emit waiting to go out on a bet game's socket: the event name and its payload, either plain
/// text or a decoded JSON structure; requestDataStructure keeps the JSON text for the log.
/// </summary>
public class SocketRequest
{
    public object jsonDataToBeSend;
    public string plainDataToBeSend;
    public string emitEvent;
    public string requestDataStructure;
}
