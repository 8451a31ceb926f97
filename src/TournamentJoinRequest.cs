/// <summary>
/// Sent as joinTournament; every value is carried as a string.
/// </summary>
[System.Serializable]
public class TournamentJoinRequest
{
    public string userId;
    public string tournamentId;
    public string currentRound;
    public string waitingTime;
}
