/*
 * Handles the fixed bet-chip buttons: a click picks the chip sprite for the amount, hides the
 * marker on the other buttons under this object, stores the amount and closes the table's bet
 * window.
 */
using System.Linq;
using UnityEngine;

namespace casino_roulette {
	public class set_bet_coin_buttons : MonoBehaviour {

        public Sprite coin_5;
        public Sprite coin_10;
        public Sprite coin_1;
        public Sprite coin_50;
        public Sprite coin_100;
        public Sprite coin_500;
        public Sprite coin_1k;
        public Sprite coin_5k;

        public void Start()
        {
            // coin_5 is the default chip, the same one the "100" button selects.
            DataManager.Instance.coinbetsprite = coin_5;
        }
        /// <summary>
        /// Amounts map to sprites by exact string match; any unlisted string falls back to coin_1,
        /// the same sprite as "500".
        /// </summary>
        public void SetCoinButton(string bet_amt)
        {
            if (bet_amt == "100")
            {
                DataManager.Instance.coinbetsprite = coin_5;
            }
            else if (bet_amt == "200")
            {
                DataManager.Instance.coinbetsprite = coin_10;
            }
            else if (bet_amt == "500")
            {
                DataManager.Instance.coinbetsprite = coin_1;
            }
            else if (bet_amt== "1000")
            {
                DataManager.Instance.coinbetsprite = coin_50;
            }
            else if(bet_amt == "2000")
            {
                DataManager.Instance.coinbetsprite = coin_100;
            }
            else if(bet_amt == "5000")
            {
                DataManager.Instance.coinbetsprite = coin_500;
            }
            else if(bet_amt == "10000")
            {
                DataManager.Instance.coinbetsprite = coin_1k;
            }
            else if(bet_amt == "50000")
            {
                DataManager.Instance.coinbetsprite = coin_5k;
            }
            else
            {
                DataManager.Instance.coinbetsprite = coin_1;
            }

            Debug.Log("Gameobject Name = " + UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name);
            // Buttons are matched to the clicked object by name, so each child needs a unique
            // name; child 0 of each other button is hidden, while the clicked button's own child 0
            // is left as it is.
            foreach(Transform child in transform)
            {
                if (child.gameObject.name != UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name)
                {
                    child.GetChild(0).gameObject.SetActive(false);
                    
                }
            }
            string value = bet_amt;
            if (value != "")
            {
                // bet_amt must be a plain integer string here, since int.Parse throws otherwise
                // and the window would stay open.
                PlayerPrefs.SetInt("mybetamount", int.Parse(value));
                FindObjectOfType<TableScreenManager>().selectBetAMTWin.SetActive(false);
                FindObjectOfType<TableScreenManager>().coinTxt.text = value;
            }
        }
        /// <summary>
        /// True when every character is numeric, and also true for an empty string.
        /// </summary>
        public bool IsNumeric(string value)
        {
            return value.All(char.IsNumber);
        }
    }
}
