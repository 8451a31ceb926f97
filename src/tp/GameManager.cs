using UnityEngine;
using UnityEngine.UI;

namespace tp
{
    /// <summary>
    /// The local player's stake on the action panel: BLIND from the start of a deal until the cards
    /// are seen, CHAAL after. SeeBtn is the SEE button GameManage shows once the deal is done, and
    /// player_cards holds the card faces by 1-based card number (card n is player_cards[n - 1]).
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
    }
}
