/*
 * Counts s down once per second into secondTxt, restarting the timer whenever the object is
 * enabled; other scripts reach it through the static Instance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace casino_roulette{
    public class SecondManager : MonoBehaviour
    {
        public int s = 20;
        public Text secondTxt;

        public static SecondManager Instance;

        private void Awake()
        {
            Instance = this;
        }

        private void OnEnable()
        {
            GetSeconds();
        }

        public void GetSeconds()
        {
            CancelInvoke("secMinus");
            // Cancelling first keeps a single repeating timer; s is not reset, so a restart
            // continues from its current value.
            InvokeRepeating("secMinus", 0f, 1f);
        }

        public void CancelSecondInvoke()
        {
            CancelInvoke("secMinus");
        }



        public void secMinus()
        {
            // From 20 the label reads 00:20 down to 00:0 without zero padding, and the timer stops
            // once s reaches -1.
            if (s >= 0)
            {
                secondTxt.text = "00" + ":" + s;
                s--;
            }
            else
            {
                CancelInvoke("secMinus");
            }
        }
       
    }
}
