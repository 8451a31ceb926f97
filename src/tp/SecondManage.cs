/*
 * Counts down from ten once a second in a Text each time the object is enabled. It resets
 * VariationManager's data before starting and hides that manager's VariationCanvas once the count
 * ends.
 */
using UnityEngine;
using UnityEngine.UI;

namespace tp
{
    public class SecondManage : MonoBehaviour
    {
        public int s = 10;
        public Text secondTxt;
        public static SecondManage Instance;
        void Awake()
        {
            Instance = this;
        }

        void OnEnable()
        {
            s = 10;
            VariationManager.Instance.ResetData();
        GetSeconds();
        }

        public void GetSeconds()
        {
            // The first tick runs at once and the rest follow one second apart.
            InvokeRepeating("secMinus", 0, 1f);
        }
        public void CancelSecondInvoke()
        {
            CancelInvoke("secMinus");
            
        }

        public void secMinus()
        {
            // Starting at 10, the text shows 10 down to 0 over eleven ticks; the next tick finds
            // -1, stops repeating and hides the canvas.
            if (s >= 0)
            {
                secondTxt.text = s.ToString();
                s--;

            }
            else
            {
            CancelInvoke("secMinus");
                VariationManager.Instance.VariationCanvas.SetActive(false);
                
            }
        }


    }
}
