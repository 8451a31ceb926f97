/*
 * Shows a single- or dual-button message popup without sound or a static instance, and always
 * closes it through MainMenuController. Each click closes the Message screen first, then runs and
 * clears the stored callback. This variant is usable only while the main menu controller exists.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Ludo2
{
    public class MessageScriptOld : MonoBehaviour
    {
        public Text descText;
        public Text yesButtonText;
        public Text noButtonText;
        public Text okButtonText;
        public GameObject singleButtonPopUp;
        public GameObject dualbuttonPopUp;
        private Action okButtonCallBackMethod;
        private Action yesButtonCallbackMethod;
        private Action noButtonCallBackMethod;

        public void ShowSingleButtonPopUp(string message, Action callBackMethod, string okButtonMessageText)
        {
            singleButtonPopUp.SetActive(true);
            dualbuttonPopUp.SetActive(false);
            descText.text = message;
            okButtonText.text = okButtonMessageText;
            okButtonCallBackMethod = callBackMethod;
        }

        public void ShowDualButtonPopUp(string message, Action clickYes, Action clickNo, string yesText, string noText)
        {
            singleButtonPopUp.SetActive(false);
            dualbuttonPopUp.SetActive(true);
            descText.text = message;
            yesButtonCallbackMethod = clickYes;
            noButtonCallBackMethod = clickNo;

            // An empty yesText or noText keeps the label already on the button. A null string
            // throws, because Length is read without a null check.
            if (yesText.Length > 0)
                yesButtonText.text = yesText;
            if (noText.Length > 0)
                noButtonText.text = noText;
        }

        public void OnClickOnOk()
        {
            DestroyScreen();
            if (okButtonCallBackMethod != null)
            {
                okButtonCallBackMethod();
                okButtonCallBackMethod = null;
            }
        }

        public void OnClickOnYes()
        {
            DestroyScreen();
            if (yesButtonCallbackMethod != null)
            {
                yesButtonCallbackMethod();
                yesButtonCallbackMethod = null;
            }
        }

        public void OnClickOnNo()
        {
            DestroyScreen();
            if (noButtonCallBackMethod != null)
            {
                noButtonCallBackMethod();
                noButtonCallBackMethod = null;
            }
        }

        /// <summary>
        /// Unlike MessageScript, the current scene is not checked, so MainMenuController.instance
        /// must be non-null.
        /// </summary>
        private void DestroyScreen()
        {
            MainMenuController.instance.DestroyScreen(MainMenuScreens.Message);
        }
    }
}
