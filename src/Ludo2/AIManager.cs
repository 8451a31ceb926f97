using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Ludo2
{
    /// <summary>
    /// What one movable token would do with the rolled number.
    /// </summary>
    public class MovableTokenStats
    {
        public TokenScript token;
        public int targetPos;
        public bool isKillingToken;
        public bool isReachingHome;
        public bool isOpeningToken;
        public bool isEscapingDanger;
        public bool isReachingSafePos;
    }

    /// <summary>
    /// The tokens of a seat that can move with the rolled number, with what each move would do.
    /// </summary>
    public class MovableTokensData
    {
        public List<MovableTokenStats> tokensStats = new List<MovableTokenStats>();
    }

    /// <summary>
    /// Picks the computer seat's token: each kind of move (capture, reaching home, leaving the
    /// base, escaping a token behind, reaching a safe cell) has a weight and the move with the
    /// highest sum wins, the furthest token on a tie. The weights move towards the kinds of move
    /// the player picks and are kept under PrefsKey.AI_Data.
    /// </summary>
    public class AIManager : MonoBehaviour
    {
        public static AIManager instance;

        private const double LEARNING_RATE = 0.05;

        /// <summary>
        /// Kill, home, open, escape, safe.
        /// </summary>
        private double[] actionWeights = { 5, 4, 3, 2.5, 2 };

        private void Awake()
        {
            instance = this;
            string savedWeights = PlayerPrefsData.GetString(PrefsKey.AI_Data);
            if (savedWeights.Length > 0)
            {
                JsonData data = JsonMapper.ToObject(savedWeights);
                for (int i = 0; i < actionWeights.Length && i < data.Count; i++)
                {
                    actionWeights[i] = double.Parse(data[i].ToString());
                }
            }
        }

        private void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        /// <summary>
        /// Null when no token of the seat is active for this roll.
        /// </summary>
        public MovableTokensData GetTokenStats(PlayerScript playerScript, DiceNumber diceNumber)
        {
            MovableTokensData movableTokensData = new MovableTokensData();
            TokenScript[] tokens = playerScript.GetAllTokens();
            for (int i = 0; i < tokens.Length; i++)
            {
                if (!tokens[i].IsActive())
                {
                    continue;
                }
                MovableTokenStats stats = new MovableTokenStats();
                int currentPos = tokens[i].GetCurrentPos();
                stats.token = tokens[i];
                stats.isOpeningToken = currentPos == 0;
                stats.targetPos = currentPos == 0 ? 1 : currentPos + (int)diceNumber + 1;
                stats.isReachingHome = stats.targetPos >= TokenScript.END_POS;
                stats.isReachingSafePos = !stats.isReachingHome && tokens[i].IsOnStopPoint(stats.targetPos);
                stats.isKillingToken = !stats.isReachingSafePos && IsKillingAt(playerScript, GetGlobalPos(playerScript, stats.targetPos));
                stats.isEscapingDanger = !tokens[i].IsOnStopPoint() && IsInDanger(playerScript, tokens[i].GetGlobalPos());
                movableTokensData.tokensStats.Add(stats);
            }
            if (movableTokensData.tokensStats.Count <= 0)
            {
                return null;
            }
            return movableTokensData;
        }

        public TokenScript GetBestTokenToMove(MovableTokensData movableTokensData, PlayerScript playerScript, DiceNumber diceNumber)
        {
            if (movableTokensData == null)
            {
                return null;
            }
            TokenScript bestToken = null;
            double bestScore = double.MinValue;
            int bestPos = -1;
            for (int i = 0; i < movableTokensData.tokensStats.Count; i++)
            {
                MovableTokenStats stats = movableTokensData.tokensStats[i];
                double score = GetScore(stats);
                int currentPos = stats.token.GetCurrentPos();
                if (score > bestScore || (score == bestScore && currentPos > bestPos))
                {
                    bestScore = score;
                    bestPos = currentPos;
                    bestToken = stats.token;
                }
            }
            return bestToken;
        }

        /// <summary>
        /// Each kind of move the player's chosen token makes gains weight.
        /// </summary>
        public void LearnPlayerAction(MovableTokensData movableTokensData, TokenScript tokenMoved)
        {
            if (movableTokensData == null)
            {
                return;
            }
            for (int i = 0; i < movableTokensData.tokensStats.Count; i++)
            {
                if (movableTokensData.tokensStats[i].token == tokenMoved)
                {
                    bool[] actions = GetActions(movableTokensData.tokensStats[i]);
                    for (int j = 0; j < actions.Length; j++)
                    {
                        if (actions[j])
                        {
                            actionWeights[j] += LEARNING_RATE;
                        }
                    }
                }
            }
        }

        public void WriteActionParametrs()
        {
            PlayerPrefsData.SaveData(PrefsKey.AI_Data, JsonMapper.ToJson(actionWeights));
        }

        private double GetScore(MovableTokenStats stats)
        {
            bool[] actions = GetActions(stats);
            double score = 0;
            for (int i = 0; i < actions.Length; i++)
            {
                if (actions[i])
                {
                    score += actionWeights[i];
                }
            }
            return score;
        }

        private bool[] GetActions(MovableTokenStats stats)
        {
            return new bool[] { stats.isKillingToken, stats.isReachingHome, stats.isOpeningToken, stats.isEscapingDanger, stats.isReachingSafePos };
        }

        /// <summary>
        /// The cell on the shared track for a position on the seat's path, -1 off the track (see
        /// TokenScript.GetGlobalPos).
        /// </summary>
        private int GetGlobalPos(PlayerScript playerScript, int pos)
        {
            if (pos <= 0 || pos > 51)
            {
                return -1;
            }
            int globalPos = pos + playerScript.GetGlobalValue();
            if (globalPos > GameConstant.TOTAL_GLOBAL_POS)
            {
                globalPos -= GameConstant.TOTAL_GLOBAL_POS;
            }
            return globalPos;
        }

        /// <summary>
        /// A move onto the cell captures when one, three or four opponent tokens stand there (two
        /// make a block).
        /// </summary>
        private bool IsKillingAt(PlayerScript playerScript, int globalPos)
        {
            if (globalPos < 0)
            {
                return false;
            }
            int opponentTokens = 0;
            TokenScript[] tokensThere = InGameManager.instance.GetTokensAtPos(globalPos);
            for (int i = 0; i < tokensThere.Length; i++)
            {
                if (tokensThere[i].GetParentScript() != playerScript)
                {
                    opponentTokens++;
                }
            }
            return opponentTokens > 0 && opponentTokens != 2;
        }

        /// <summary>
        /// True when an opponent token stands one to six cells behind the cell.
        /// </summary>
        private bool IsInDanger(PlayerScript playerScript, int globalPos)
        {
            if (globalPos < 0)
            {
                return false;
            }
            PlayerScript[] players = InGameManager.instance.GetAllPlayers();
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i] == null || players[i] == playerScript)
                {
                    continue;
                }
                TokenScript[] tokens = players[i].GetAllTokens();
                for (int j = 0; j < tokens.Length; j++)
                {
                    int opponentPos = tokens[j].GetGlobalPos();
                    if (opponentPos < 0)
                    {
                        continue;
                    }
                    int distance = (globalPos - opponentPos + GameConstant.TOTAL_GLOBAL_POS) % GameConstant.TOTAL_GLOBAL_POS;
                    if (distance >= 1 && distance <= 6)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
