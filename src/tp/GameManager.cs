using UnityEngine;
using UnityEngine.UI;

namespace tp
{
    /// <summary>
    /// The local player's stake on the action panel: BLIND from the start of a deal until the cards
    /// are seen, CHAAL after. SeeBtn is the SEE button GameManage shows once the deal is done, and
    /// player_cards holds the card faces by 1-based card number (card n is player_cards[n - 1]).
    /// SeeButton is the SEE button's handler.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public static GameManager Instance;
        public GameObject SeeBtn;
        public Text chalBtnTxt;
        public Sprite[] player_cards;

        void Awake()
        {
            Instance = this;
        }

        public void SetBlind()
        {
            chalBtnTxt.text = "BLIND";
        }

        public void SetChal()
        {
            chalBtnTxt.text = "CHAAL";
        }

        /// <summary>
        /// Shows the local player's cards and marks the seat SEEN, as the forced see of the fourth
        /// blind turn does: the stake on an open action panel doubles and the server hears seen.
        /// </summary>
        public void SeeButton()
        {
            PlayerDataList me = GameManage.Instance.AllUsers[0].GetComponent<PlayerDataList>();
            SetChal();
            SeeBtn.SetActive(false);
            if (PlayerPrefs.GetInt("game_mode") != 3)
            {
                for (int j = 0; j < me.myCards.Length; j++)
                {
                    me.myCards[j].GetComponent<Image>().sprite = player_cards[me.myCardNo[j] - 1];
                }
            }
            else
            {
                for (int j = 0; j < me.my2PattiCards.Length; j++)
                {
                    if (j == 2)
                    {
                        me.my2PattiCards[j].SetActive(true);
                        me.my2PattiCards[j].GetComponent<Animator>().enabled = true;
                    }
                    me.my2PattiCards[j].GetComponent<Image>().sprite = player_cards[me.myExtra2PattiNo[j] - 1];
                }
            }
            me.seeblindtxt.text = "SEEN";
            me.seeblindtxt.transform.parent.gameObject.SetActive(true);
            if (GameManage.Instance.ActionPanel.activeSelf)
            {
                ChalAmountPanel.Instance.bet_amount_txt.text = (float.Parse(ChalAmountPanel.Instance.bet_amount_txt.text) * 2).ToString();
            }
            JSONObject jobj = new JSONObject();
            jobj.AddField("userId", DataManager.Instance.userId);
            jobj.AddField("roomId", DataManager.Instance.roomId);
            CoinChalGenrator.SendByMode("seen", "seen2cards", "seenVariation", jobj);
        }
    }
}
