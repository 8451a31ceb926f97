/*
 * Turns a purchase button number into a coin amount and opens the payment page for that amount and
 * user in the in-app browser. The loading panel is shown for two seconds, until Hide turns it off.
 */
using UnityEngine;

namespace casino_roulette
{
    public class BuyCoins : MonoBehaviour
    {
        public int amount = 10;
        public void BuyButtonClick(int i)
        {
            HomeScreenManager.instance.loadingpanel.SetActive(true);
            // Button numbers 1 to 8 map to 10 through 2000. Any other number keeps the amount from
            // the previous click or the inspector, so 9 after clicking 3 still sends 100.
            switch (i)
            {
                case 1:
                    amount = 10;
                    break;
                case 2:
                    amount = 50;
                    break;
                case 3:
                    amount = 100;
                    break;
                case 4:
                    amount = 200;
                    break;
                case 5:
                    amount = 500;
                    break;
                case 6:
                    amount = 1000;
                    break;
                case 7:
                    amount = 1500;
                    break;
                case 8:
                    amount = 2000;
                    break;
                default:
                    break;
            }

            InAppBrowser.OpenURL(TestSocketIO.instance.MyIP + "/api/payment?amount=" + amount + "&id=" + DataManager.Instance.userId);
            // Invoke finds the method by its name string, so renaming Hide stops the panel from
            // closing without any compile error.
            Invoke("Hide", 2);
        }
        void Update()
        {

        }
        public void Hide()
        {
            HomeScreenManager.instance.loadingpanel.SetActive(false);

        }
    }
}
