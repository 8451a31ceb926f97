using UnityEngine;

namespace casino_roulette
{
    public partial class OTPSend
    {
        /// <summary>
        /// Makes the code Verify compares the typed text with. No SMS service is wired here, so the
        /// code is only logged.
        /// </summary>
        void login()
        {
            randomNumber = Random.Range(100000, 1000000).ToString();
            Debug.Log("OTP = " + randomNumber);
        }
    }
}
