namespace Ludo2
{
    /// <summary>
    /// A join request another player sent to this player's private table (receiveJoinRequest).
    /// </summary>
    [System.Serializable]
    public class Join_request_msg_data
    {
        public int tableIdTOJoin;
        public string senderUserName;
        public string senderSocketId;
    }

    /// <summary>
    /// The answer that lets the sender of a join request in (approveJoinRequest).
    /// </summary>
    [System.Serializable]
    public class apporuve_Join_data
    {
        public string tableIdTOJoin;
        public string senderSocketId;
    }
}
