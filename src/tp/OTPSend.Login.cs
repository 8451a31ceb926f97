using UnityEngine;

namespace tp
{
    public partial class OTPSend
    {
        /// <summary>
        /// Makes the code Verify compares the typed text with: four digits, 1000 to 9999.
        /// </summary>
        void login()
        {
            randomNumber = Random.Range(1000, 10000).ToString();
        }
    }
}
