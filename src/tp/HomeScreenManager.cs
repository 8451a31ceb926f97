using UnityEngine;
using UnityEngine.UI;

namespace tp
{
    /// <summary>
    /// The Teen Patti home screen: the player's name and balance, and the server's notices (the
    /// account is blocked, a friend invites to a private table, a friend came online).
    /// </summary>
    public class HomeScreenManager : MonoBehaviour
    {
        public static HomeScreenManager instance;
        public Text username_txt;
        public Text serverCoin_txt;
        public GameObject blockedWin;
        public GameObject inviteWin;
        public Text inviteMsg;
        public GameObject onlineWin;
        public Text onlineMsg;
        /// <summary>
        /// The room of the last invitation, for joining it.
        /// </summary>
        public string inviteRoomId;

        void Awake()
        {
            instance = this;
        }

        public void setHomeScreenValues()
        {
            username_txt.text = DataManager.Instance.userName;
            serverCoin_txt.text = DataManager.Instance.amount.ToString();
        }

        public void UserBlocked()
        {
            blockedWin.SetActive(true);
        }

        public void DisplayInviteMessage(string roomId, string name, string roomPrice)
        {
            inviteRoomId = roomId;
            inviteMsg.text = name + " invites you to a private table of " + roomPrice;
            inviteWin.SetActive(true);
        }

        public void DisplayOnline(string name)
        {
            onlineMsg.text = name + " is online";
            onlineWin.SetActive(true);
        }
    }
}
