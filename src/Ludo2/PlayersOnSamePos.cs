using System.Collections.Generic;

namespace Ludo2
{
    /// <summary>
    /// The tokens that stand on one cell, grouped so they can be laid out side by side.
    /// </summary>
    [System.Serializable]
    public class PlayersOnSamePos
    {
        public int tokenGlobalPos;
        public List<TokenScript> tokens;
        public bool isOnHorizontalLane;
    }
}
