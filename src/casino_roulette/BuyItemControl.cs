/*
 * Opens a fixed web page in the in-app browser when its buy button is pressed; nothing happens on
 * start.
 */
using UnityEngine;

namespace casino_roulette
{
    public class BuyItemControl : MonoBehaviour
    {
        string orderid = "";

        public int index = 1;

        public GameObject loadingWindow;
        void Start()
        {

        }

        public void BuyButton()
        {
            InAppBrowser.OpenURL("https://www.google.com/");
        }
    }
}
