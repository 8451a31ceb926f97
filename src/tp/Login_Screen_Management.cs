/*
 * Keeps the sign-up form's input fields and an error window, and exposes the most recently awoken
 * instance statically so other code can call ShowErrorMessage.
 */
using UnityEngine;
using UnityEngine.UI;

namespace tp
{
    /// <summary>
    /// The sign-up form's fields and its error window.
    /// </summary>
    public class Login_Screen_Management : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so it stays null until one instance has woken, and a later instance
        /// replaces an earlier one.
        /// </summary>
        public static Login_Screen_Management instance;
        public InputField name_txt;
        public InputField email_txt;
        public InputField mobile_txt;
        public InputField password_txt;
        public InputField confirm_txt;
        public GameObject Error_Win;
        public Text ErrorMsg;

        void Awake()
        {
            instance = this;
        }

        public void ShowErrorMessage(string msg)
        {
            ErrorMsg.text = msg;
            Error_Win.SetActive(true);
        }
    }
}
