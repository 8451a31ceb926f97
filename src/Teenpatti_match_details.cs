/// <summary>
/// The Teen Patti event the lobby asks the table to send once its socket is open.
/// </summary>
public class Teenpatti_match_details
{
    public string eventname;
    public JSONObject jsonobject;
}
