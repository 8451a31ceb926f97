/// <summary>
/// Serializable tournament registration state: tournament id, round number, round status and an
/// entered flag.
/// </summary>
[System.Serializable]
public class RegisteredTournamentData
{
    public string tournamentId;
    public int roundNo;
    public string roundStatus;
    public bool isEntered;
}
