namespace Ludo2
{
    /// <summary>
    /// The token positions the server last sent, one entry a player.
    /// </summary>
    [System.Serializable]
    public class TokenPos
    {
        public PlayerTokenData[] playerTokenPosData;
    }

    [System.Serializable]
    public class PlayerTokenData
    {
        public string userId;
        public TokenPosData[] tokenPos;
    }

    [System.Serializable]
    public class TokenPosData
    {
        public int tokenId;
        public int tokenPos;
    }
}
