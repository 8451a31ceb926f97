using UnityEngine;
using UnityEngine.UI;

namespace tp
{
    /// <summary>
    /// The stake part of the action panel: the amount label, the plus and minus buttons, and the
    /// SHOW and SIDE SHOW buttons. The plus button doubles the stake once a turn (PlayerPrefs "plus",
    /// which each turn clears; GameManage leaves it interactable only below the chaal limit), the minus
    /// button takes the raise back.
    /// </summary>
    public class ChalAmountPanel : MonoBehaviour
    {
        public static ChalAmountPanel Instance;
        public Text bet_amount_txt;
        public Button plus_btn;
        public Button minus_btn;
        public GameObject ShowBtn;
        public GameObject SideShowBtn;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>Each time the action panel opens, SHOW or SIDE SHOW is offered by the players left.</summary>
        void OnEnable()
        {
            if (GameManage.Instance != null)
            {
                GameManage.Instance.ActionPanelOnWithCheck();
            }
        }

        public void PlusButton()
        {
            if (PlayerPrefs.GetInt("plus") == 0)
            {
                bet_amount_txt.text = (float.Parse(bet_amount_txt.text) * 2).ToString();
                PlayerPrefs.SetInt("plus", 1);
                plus_btn.interactable = false;
                minus_btn.interactable = true;
            }
        }

        public void MinusButton()
        {
            if (PlayerPrefs.GetInt("plus") == 1)
            {
                bet_amount_txt.text = (float.Parse(bet_amount_txt.text) / 2).ToString();
                PlayerPrefs.SetInt("plus", 0);
                plus_btn.interactable = true;
                minus_btn.interactable = false;
            }
        }

        /// <summary>
        /// A side show is offered when more than two players are still in the round, the local
        /// player has seen the cards and so has at least one other of them.
        /// </summary>
        public void ForMakeSideShowBtnOn()
        {
            int counter = 0;
            bool mySeen = false;
            bool otherSeen = false;
            for (int i = 0; i < GameManage.Instance.AllUsers.Count; i++)
            {
                PlayerDataList player = GameManage.Instance.AllUsers[i].GetComponent<PlayerDataList>();
                if (player.isInGame && !player.pack.active)
                {
                    counter++;
                    if (player.seeblindtxt.text == "SEEN")
                    {
                        if (player.userId == DataManager.Instance.userId)
                        {
                            mySeen = true;
                        }
                        else
                        {
                            otherSeen = true;
                        }
                    }
                }
            }
            SideShowBtn.SetActive(counter > 2 && mySeen && otherSeen);
        }
    }
}
