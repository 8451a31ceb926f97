/*
 * Lets the player step through a fixed ladder of bet sizes with plus and minus buttons, showing
 * the current size in a text field. The selector index is the only state, and every change
 * rewrites the text from the array. Each frame the buttons are enabled or disabled so the index
 * cannot be stepped past either end. Enabling or disabling the object resets the choice to the
 * smallest bet.
 */
using UnityEngine;
using UnityEngine.UI;

namespace casino_roulette
{
    public class BetCoin : MonoBehaviour
    {
        public Button minus_btn;
        public Button plus_btn;
        /// <summary>
        /// Bet sizes in ascending order; the selector indexes into this array, so index 0 shows 10
        /// and the last index, 7, shows 500.
        /// </summary>
        private int[] betAmount = new int[] { 10, 20, 50, 100, 200,300,400,500 };
        private int bet_selector;
        public Text bet_amount_txt;
        // Start is called before the first frame update
        void Start()
        {
            bet_amount_txt.text = betAmount[bet_selector].ToString();
        }

        // Update is called once per frame
        void Update()
        {
            if (bet_selector == 0)
            {
                minus_btn.interactable = false;
            }
            else
            {
                minus_btn.interactable = true;
            }
            // With eight entries, the plus button goes inactive once the index reaches 7.
            if (bet_selector == (betAmount.Length - 1))
            {
                plus_btn.interactable = false;
            }
            else
            {
                plus_btn.interactable = true;
            }
        }
        public void Increase_BetAmount_BTN()
        {
            bet_selector++;
            bet_amount_txt.text = betAmount[bet_selector].ToString();

        }
        public void Decrease_BetAmount_BTN()
        {
            bet_selector--;
            bet_amount_txt.text = betAmount[bet_selector].ToString();

        }
        public void OnEnable()
        {
            bet_selector = 0;
            bet_amount_txt.text = betAmount[bet_selector].ToString();
        }

        private void OnDisable()
        {
            bet_selector = 0;
            bet_amount_txt.text = betAmount[bet_selector].ToString();
        }
    }
}
