/// <summary>
/// AddBonus payload: the bonus credited to a player, as strings.
/// </summary>
[System.Serializable]
public class AddBonus
{
    public string userId;
    public string amount;
}
