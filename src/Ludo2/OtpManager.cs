/*
 * Runs the OTP entry screen: a numeric pad builds the OTP string one digit at a time, showing each
 * digit in its own box and the whole code in numInput, and the back key removes the last digit. A
 * resend countdown kept in the text of resend_time keeps the resend button black and
 * non-interactive until it reaches zero. The change-mobile button switches the registration
 * manager to its change-mobile screen.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Ludo2
{
    public class OtpManager : MonoBehaviour
    {
        public Text resend_time, resend_button_text;

        public Image resend_button_image;
        public Button resend_button;
        public string OTP;
        [SerializeField] Text[] OTPTexts;
        public Button[] numPadbuttons;
        public InputField numInput;
        public Text Discription;
        public Button BackButton;
        bool start_resend_time;
        void Start()
        {
            Discription.text = "Please type verification code sent \n  to " + GlobalGameManager.instance.GetPlayerPersonalDetails().mobileNo;
            for (int i = 0; i < numPadbuttons.Length; i++)
            {
                // Copying i gives each listener its own value, so button i appends digit i; for
                // example, index 3 appends "3".
                int tmp = i;
                numPadbuttons[i].onClick.AddListener(() => { OnClickOnNumber("" + tmp); });
            }
            BackButton.onClick.AddListener(() => { OnClickOnBack(); });

            resend_button_text.color = Color.black;
            resend_button_image.color = Color.black;
            resend_button.interactable = false;
            start_resend_time = true;
            StartCoroutine(_resend_time());
        }

        public void resend_btn_click()
        {
            resend_button_text.color = Color.black;
            resend_button_image.color = Color.black;
            resend_button.interactable = false;
            start_resend_time = true;
            int i = 60;
            resend_time.text = "in " + i + " s";
            StartCoroutine(_resend_time());
        }

        /// <summary>
        /// Reads the count back from resend_time.text, which must have the form "in N s": "in 60 s"
        /// splits to "60". At 0 the button turns green and interactive. Otherwise the count drops
        /// by one and is written back, and after one second a new run of this coroutine repeats the
        /// step, so 60 takes about a minute.
        /// </summary>
        IEnumerator _resend_time()
        {
            if (start_resend_time)
            {
                int time = Convert.ToInt32(resend_time.text.Split(' ')[1]);
                if (time == 0)
                {
                    start_resend_time = false;
                    resend_button_text.color = Color.green;
                    resend_button_image.color = Color.green;
                    resend_button.interactable = true;
                }
                else
                {
                    time--;

                    resend_time.text = "in " + time + " s";
                    yield return new WaitForSeconds(1f);
                    StartCoroutine(_resend_time());
                }
            }
        }

        private void OnClickOnNumber(string number)
        {
            // Caps the OTP at one digit per box; with four boxes, a fifth press is ignored.
            if (OTP.Length >= OTPTexts.Length)
            {
                return;
            }

            OTP = OTP + number;
            SetOtp(OTP);
        }
        private void OnClickOnBack()
        {
            if (OTP.Length > 0)
            {
                OTP = OTP.Remove(OTP.Length - 1);
                SetOtp(OTP);
            }

        }

        /// <summary>
        /// Boxes past the OTP length are cleared, so deleting a digit empties its box.
        /// </summary>
        private void SetOtp(string otp)
        {
            for (int i = 0; i < OTPTexts.Length; i++)
            {
                if (i < otp.Length)
                {
                    OTPTexts[i].text = otp[i].ToString();
                }
                else
                {
                    OTPTexts[i].text = "";
                }
            }

            numInput.text = otp;
        }

        public void OnClickBak()
        {
            Debug.LogError("chnage mobile");
            RegistrationManager.instance.ShowScreen(RegistrationScreens.ChangeMobile);
        }
    }
}
