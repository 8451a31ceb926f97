using System;
using System.Collections;
using UnityEngine;

namespace Ludo2
{
    /// <summary>
    /// Screens of the game board, shown the way MainMenuController shows the menu's: one screen a
    /// layer, spawned from screens[(int)InGameScreens] under screenLayers[(int)ScreenLayers].
    /// </summary>
    public class InGameUiManager : MonoBehaviour
    {
        public static InGameUiManager instance;

        public GameObject[] screens;
        public Transform[] screenLayers;
        public GameObject giftObject;
        public GameObject gameHidePanel;
        public GameObject leaveRoomButton;
        public Sprite filledLifeSprite;
        public Sprite emptyLifeSprite;

        bool isButtonLock = false;

        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// An online or tournament match starts on the searching screen and a friends match on the
        /// friends screen (unless it came for the pending tables, which the socket opens). Offline
        /// and local matches start on the board.
        /// </summary>
        private void Start()
        {
            switch (GlobalGameManager.instance.GetMatchDetails().gameMode)
            {
                case GameMode.ONLINE:
                case GameMode.TOURNAMENT:
                    ShowScreen(InGameScreens.SearchingScreen);
                    break;
                case GameMode.PlAY_WITH_FRIENDS:
                    if (!GlobalGameManager.instance.Request_show_window)
                    {
                        ShowScreen(InGameScreens.PlayWithFriends);
                    }
                    break;
            }
        }

        private void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        IEnumerator WaitAndShowScreen(InGameScreens screenName, object[] otherParameters)
        {
            yield return new WaitForSeconds(0f);
            ShowScreen(screenName, otherParameters);
        }

        public void ShowScreen(InGameScreens screenName, object[] otherParameters = null)
        {
            ToggleButtonLock(true);
            int canShowScreen = CheckPreviousScreenStatus(screenName);
            if (canShowScreen == 2)
            {
                return;
            }
            else if (canShowScreen == 1)
            {
                StartCoroutine(WaitAndShowScreen(screenName, otherParameters));
                return;
            }
            SpawnScreen(screenName, otherParameters);
        }

        void SpawnScreen(InGameScreens screenName, object[] otherParameters)
        {
            GameObject screenToShow = Instantiate(screens[(int)screenName], screenLayers[(int)GetScreenLayer(screenName)]);
            screenToShow.GetComponent<ScreenScript>().ToggleScreen(true);
            // Message parameters: [0] = true for one button (message, OK action, OK text), false for
            // two (message, yes action, no action, yes text, no text).
            if (screenName == InGameScreens.Message || screenName == InGameScreens.JoinRequest_msg)
            {
                if ((bool)otherParameters[0])
                {
                    screenToShow.GetComponent<MessageScript>().ShowSingleButtonPopUp((string)otherParameters[1], (Action)otherParameters[2], (string)otherParameters[3]);
                }
                else
                {
                    screenToShow.GetComponent<MessageScript>().ShowDualButtonPopUp((string)otherParameters[1], (Action)otherParameters[2], (Action)otherParameters[3], (string)otherParameters[4], (string)otherParameters[5]);
                }
            }
        }

        public void ShowMessage(string messageToShow, Action callBackMethod = null, string okButtonText = "OK")
        {
            object[] otherParameters = new object[] { true, messageToShow, callBackMethod, okButtonText };
            ShowScreen(InGameScreens.Message, otherParameters);
        }

        public void ShowMessage(string messageToShow, Action onClickOnYes, Action onClickOnNo, string yesButtonText = "Yes", string noButtontext = "No")
        {
            object[] otherParameters = new object[] { false, messageToShow, onClickOnYes, onClickOnNo, yesButtonText, noButtontext };
            ShowScreen(InGameScreens.Message, otherParameters);
        }

        public void Show_JoinRequest_Message(string messageToShow, Action onClickOnYes, Action onClickOnNo, string yesButtonText = "Yes", string noButtontext = "No")
        {
            object[] otherParameters = new object[] { false, messageToShow, onClickOnYes, onClickOnNo, yesButtonText, noButtontext };
            ShowScreen(InGameScreens.JoinRequest_msg, otherParameters);
        }

        /// <summary>
        /// 2: a screen of this type is already on its layer. 1: other screens were on the layer and
        /// are being hidden, show again next frame. 0: the layer is free.
        /// </summary>
        int CheckPreviousScreenStatus(InGameScreens screenName)
        {
            Transform layer = screenLayers[(int)GetScreenLayer(screenName)];
            int returnStatus = 0;
            bool isScreenAlreadyExists = false;
            for (int i = 0; i < layer.childCount; i++)
            {
                ScreenScript screenScript = layer.GetChild(i).gameObject.GetComponent<ScreenScript>();
                if ((InGameScreens)screenScript.GetScreenType() == screenName)
                {
                    isScreenAlreadyExists = true;
                }
                else
                {
                    screenScript.ToggleScreen(false);
                }
                returnStatus = 1;
            }
            if (isScreenAlreadyExists)
            {
                return 2;
            }
            return returnStatus;
        }

        /// <summary>
        /// Hides every screen on the layer of the given screen.
        /// </summary>
        public void DestroyOldScreen(InGameScreens screenName)
        {
            Transform layer = screenLayers[(int)GetScreenLayer(screenName)];
            for (int i = 0; i < layer.childCount; i++)
            {
                layer.GetChild(i).gameObject.GetComponent<ScreenScript>().ToggleScreen(false);
            }
        }

        public bool IsScreenActive(InGameScreens screenName)
        {
            Transform layer = screenLayers[(int)GetScreenLayer(screenName)];
            for (int i = 0; i < layer.childCount; i++)
            {
                if ((InGameScreens)layer.GetChild(i).GetComponent<ScreenScript>().GetScreenType() == screenName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The screen on the highest layer that holds one; the back key closes it first.
        /// </summary>
        public InGameScreens GetDestroyableScreen()
        {
            for (int i = screenLayers.Length - 1; i >= 0; i--)
            {
                if (screenLayers[i].childCount > 0)
                {
                    return (InGameScreens)screenLayers[i].GetChild(0).GetComponent<ScreenScript>().GetScreenType();
                }
            }
            return InGameScreens.LoadingScreen;
        }

        public ScreenLayers GetScreenLayer(InGameScreens screenName)
        {
            switch (screenName)
            {
                case InGameScreens.pending:
                case InGameScreens.SocketMessage:
                    return ScreenLayers.Layer2;

                case InGameScreens.Message:
                case InGameScreens.JoinRequest_msg:
                    return ScreenLayers.Layer3;

                case InGameScreens.LoadingScreen:
                    return ScreenLayers.Layer4;
            }
            return ScreenLayers.Layer1;
        }

        public Transform[] GetLayers()
        {
            return screenLayers;
        }

        public GameObject GetGiftObject()
        {
            return giftObject;
        }

        /// <summary>
        /// The panel covers the board while a match is being found.
        /// </summary>
        public void showGameHidePanel()
        {
            gameHidePanel.SetActive(true);
        }

        public void DestroyGameHidePanel()
        {
            gameHidePanel.SetActive(false);
        }

        public void ToggleLeaveRoomButton(bool isShow)
        {
            leaveRoomButton.SetActive(isShow);
        }

        /// <summary>
        /// Locking starts a 0.5 second window after which the buttons answer again.
        /// </summary>
        public void ToggleButtonLock(bool isLockButtons)
        {
            if (IsInvoking("UnlockButtonEvents"))
            {
                CancelInvoke("UnlockButtonEvents");
            }
            isButtonLock = isLockButtons;
            if (isLockButtons)
            {
                Invoke("UnlockButtonEvents", 0.5f);
            }
        }

        void UnlockButtonEvents()
        {
            isButtonLock = false;
        }

        public bool ISButtonLock()
        {
            return isButtonLock;
        }
    }
}
