/// <summary>
/// Serializable holder for two int arrays: matches won and total matches.
/// </summary>
[System.Serializable]
public class PlayerProgressData
{
    public int[] winMatches;
    public int[] totalMatches;
}
