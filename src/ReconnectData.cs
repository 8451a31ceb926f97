/// <summary>
/// Serializable pair of a user id and a table id, both kept as strings.
/// </summary>
[System.Serializable]
public class ReconnectData
{
    public string userId;
    public string tableId;
}
