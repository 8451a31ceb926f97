/*
 * Serializable record of a match's player count and player list.
 */
using System;
using System.Collections.Generic;
[Serializable] public class MatchData
{
        public int numberOfPlayers;
        public List<Player> players;
}
