using UnityEngine;
using UnityEngine.UI;

namespace casino_roulette
{
    public partial class OTPSend : MonoBehaviour
    {
        string randomNumber;
        public InputField txtVerOTP;

        // Start is called before the first frame update
        void Start()
        {
            login();
        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Compares the typed text with randomNumber exactly, with no trimming, and only logs the
        /// outcome.
        /// </summary>
        public void Verify()
        {
            if(txtVerOTP.text == randomNumber)
            {
                Debug.Log("Yes");
            }
            else
            {
                Debug.Log("wrong");

            }
        }
    }
}
