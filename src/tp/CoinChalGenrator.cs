using UnityEngine;

namespace tp
{
    /// <summary>
    /// The action panel's moves. PackButton gives up the hand: the move goes to the server with
    /// isPack true, and the server's move answer marks the seat packed for every player.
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
            if (PlayerPrefs.GetInt("game_mode") == 1 || PlayerPrefs.GetInt("game_mode") == 4)
            {
                TestSocketIO.Instance.SendData("move", moveJson, "");
            }
            else if (PlayerPrefs.GetInt("game_mode") == 3)
            {
                TestSocketIO.Instance.SendData("move2cards", moveJson, "");
            }
            else
            {
                TestSocketIO.Instance.SendData("moveVariation", moveJson, "");
            }
        }
    }
}
