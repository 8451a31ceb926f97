using UnityEngine;

namespace tp
{
    /// <summary>
    /// The action panel's moves, each sent to the server as a move of the game mode. PackButton gives
    /// up the hand (isPack true); ChalButton puts the amount on the panel into the pot (a blind chaal
    /// while the cards are unseen); ShowButton does the same and asks for the show when two players
    /// are left; SideShowButton asks the previous player for a side show. The server's move answer
    /// marks the seat for every player.
    /// </summary>
    public class CoinChalGenrator : MonoBehaviour
    {
        public static CoinChalGenrator Instance;

        void Awake()
        {
            Instance = this;
        }

        public void PackButton()
        {
            bool _seen = false;
            int _currentSeatNo = 0;
            for (int i = 0; i < GameManage.Instance.AllUsers.Count; i++)
            {
                if (GameManage.Instance.AllUsers[i].GetComponent<PlayerDataList>().userId == DataManager.Instance.userId)
                {
                    _currentSeatNo = GameManage.Instance.AllUsers[i].GetComponent<PlayerDataList>().seatNo;
                    _seen = GameManage.Instance.AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.text == "SEEN";
                }
            }
            JSONObject moveJson = new JSONObject();
            moveJson.AddField("userId", DataManager.Instance.userId);
            moveJson.AddField("roomId", DataManager.Instance.roomId);
            moveJson.AddField("isShow", false);
            moveJson.AddField("seen", _seen);
            moveJson.AddField("currentSeatNo", _currentSeatNo);
            moveJson.AddField("chalAmount", PlayerPrefs.GetFloat("mychalAmount", GameManage.Instance.betAmount[BetCoin.Instance.betIndex]));
            moveJson.AddField("roomPrice", GameManage.Instance.betAmount[BetCoin.Instance.betIndex]);
            moveJson.AddField("isPack", true);
            GameManage.Instance.ActionPanel.SetActive(false);
            SendByMode("move", "move2cards", "moveVariation", moveJson);
        }

        public void ChalButton()
        {
            Bet("move", "move2cards", "moveVariation", false);
        }

        public void ShowButton()
        {
            Bet("move", "move2cards", "moveVariation", true);
        }

        public void SideShowButton()
        {
            Bet("sideShow", "sideShow2cards", "sideShowVariation", false);
        }

        /// <summary>
        /// Sends the amount on the panel and takes it from the local balance, as the boot is taken;
        /// a blind chaal counts toward the forced see of the fourth blind turn.
        /// </summary>
        void Bet(string regular, string twoCards, string variation, bool isShow)
        {
            PlayerDataList me = GameManage.Instance.AllUsers[0].GetComponent<PlayerDataList>();
            float amount = float.Parse(ChalAmountPanel.Instance.bet_amount_txt.text);
            bool seen = me.seeblindtxt.text == "SEEN";
            if (!seen)
            {
                GameManage.Instance.blindCount++;
            }
            JSONObject moveJson = new JSONObject();
            moveJson.AddField("userId", DataManager.Instance.userId);
            moveJson.AddField("roomId", DataManager.Instance.roomId);
            moveJson.AddField("isShow", isShow);
            moveJson.AddField("seen", seen);
            moveJson.AddField("currentSeatNo", me.seatNo);
            moveJson.AddField("chalAmount", amount);
            moveJson.AddField("roomPrice", GameManage.Instance.betAmount[BetCoin.Instance.betIndex]);
            moveJson.AddField("isPack", false);
            DataManager.Instance.amount -= amount;
            me.AmountTxt.text = DataManager.Instance.amount.ToString();
            GameManage.Instance.ActionPanel.SetActive(false);
            SendByMode(regular, twoCards, variation, moveJson);
        }

        /// <summary>Modes 1 and 4 use the plain event, mode 3 the two-card one, any other the variation one.</summary>
        public static void SendByMode(string regular, string twoCards, string variation, JSONObject jobj)
        {
            if (PlayerPrefs.GetInt("game_mode") == 1 || PlayerPrefs.GetInt("game_mode") == 4)
            {
                TestSocketIO.Instance.SendData(regular, jobj, "");
            }
            else if (PlayerPrefs.GetInt("game_mode") == 3)
            {
                TestSocketIO.Instance.SendData(twoCards, jobj, "");
            }
            else
            {
                TestSocketIO.Instance.SendData(variation, jobj, "");
            }
        }
    }
}
