/*
 * Shows a message popup with either one OK button or yes/no buttons, and keeps the caller's
 * callbacks until a button is pressed. Each click plays a sound, closes the Message screen through
 * the main menu or in-game manager for the current scene, and then runs and clears the matching
 * callback. The static instance is set in Awake and cleared in OnDestroy. ExecuteDefaultMethod
 * lets other code dismiss the popup as if OK or No was pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Ludo2
{
    public class MessageScript : MonoBehaviour
    {
        public static MessageScript instance;

        public Text descText;
        public Text yesButtonText;
        public Text noButtonText;
        public Text okButtonText;
        public GameObject singleButtonPopUp;
        public GameObject dualbuttonPopUp;

        private Action okButtonCallBackMethod;
        private Action yesButtonCallBackMethod;
        private Action noButtonCallBackMethod;
        /// <summary>
        /// Set by whichever Show method ran last; ExecuteDefaultMethod reads it to pick OK or No.
        /// </summary>
        private bool isSinglePopUpShowing;

        private void Awake()
        {
            instance = this;
        }

        private void OnDestroy()
        {
            instance = null;
        }

        public void ShowSingleButtonPopUp(string message, Action callBackMethod, string okButtonMessageText)
        {
            singleButtonPopUp.SetActive(true);
            dualbuttonPopUp.SetActive(false);
            isSinglePopUpShowing = true;
            okButtonCallBackMethod = callBackMethod;
            descText.text = message;
            okButtonText.text = okButtonMessageText;
        }

        public void ShowDualButtonPopUp(string message, Action clickYes, Action clickNo, string yesText, string noText)
        {
            singleButtonPopUp.SetActive(false);
            dualbuttonPopUp.SetActive(true);
            yesButtonCallBackMethod = clickYes;
            noButtonCallBackMethod = clickNo;
            isSinglePopUpShowing = false;
            descText.text = message;
            yesButtonText.text = yesText;
            noButtonText.text = noText;
        }

        /// <summary>
        /// The screen is closed before the callback runs, and the callback is cleared after it
        /// returns, so a second click does not repeat it.
        /// </summary>
        public void OnClickOnOk()
        {
            SoundManager.instance.PlaySound(Sounds.Click);
            DestroyScreen();
            if (okButtonCallBackMethod != null)
            {
                okButtonCallBackMethod();
                okButtonCallBackMethod = null;
            }
        }

        public void OnClickOnYes()
        {
            SoundManager.instance.PlaySound(Sounds.Click);
            DestroyScreen();
            if (yesButtonCallBackMethod != null)
            {
                yesButtonCallBackMethod();
                yesButtonCallBackMethod = null;
            }
        }

        public void OnClickOnNo()
        {
            SoundManager.instance.PlaySound(Sounds.Click);
            DestroyScreen();
            if (noButtonCallBackMethod != null)
            {
                noButtonCallBackMethod();
                noButtonCallBackMethod = null;
            }
        }

        /// <summary>
        /// In any scene other than MainMenu or InGame nothing is closed, and the callbacks still
        /// run.
        /// </summary>
        private void DestroyScreen()
        {
            if (GlobalGameManager.instance.GetSceneName() == GameScenes.MainMenu)
            {
                if (MainMenuController.instance != null)
                    MainMenuController.instance.DestroyScreen(MainMenuScreens.Message);
            }
            else if (GlobalGameManager.instance.GetSceneName() == GameScenes.InGame)
            {
                if (InGameUiManager.instance != null)
                    InGameUiManager.instance.DestroyOldScreen(InGameScreens.Message);
            }
        }

        /// <summary>
        /// For a dual popup the default action is No, the cancelling choice.
        /// </summary>
        public void ExecuteDefaultMethod()
        {
            if (isSinglePopUpShowing)
            {
                OnClickOnOk();
            }
            else
            {
                OnClickOnNo();
            }
        }
    }
}
