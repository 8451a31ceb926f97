/*
 * Runs the shared message popup in one of two layouts: a single OK button, or a yes/no pair. The
 * Show methods switch layouts, set the text and store the callbacks. Each click handler plays the
 * click sound, asks the current scene's screen manager to remove the popup, then runs the matching
 * callback once and clears it. instance tracks whichever popup is enabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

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
    private Action yesButtonCallbackMethod;
    private Action noButtonCallBackMethod;

    /// <summary>
    /// Picks the screen manager by the scene GlobalGameManager reports. In any scene other than the
    /// main menu or gameplay nothing is removed.
    /// </summary>
    private void DestroyScreen()
    {
        if (GlobalGameManager.instance.GetSceneName() == GameScenes.MainMenu)
        {
            if (MainMenuController.instance == null)
            {
                Debug.LogError("Null reference exception found mainmenu controller instance is null.. ");
                return;
            }
            MainMenuController.instance.DestroyOldScreens(ScreenType.MESSAGE);
        }
        else if (GlobalGameManager.instance.GetSceneName() == GameScenes.GamePlay)
        {
            if (InGameUiManager.instance != null)
            {
                InGameUiManager.instance.DestroyOldScreen(InGameScreens.MessageScreen);
            }
            else
            {
                Debug.LogError("Null reference exception found InGameUiManager instance is null.. ");
            }
        }
    }

    /// <summary>
    /// Closing counts as "no" when a no callback is stored. Otherwise it counts as "OK". At most
    /// one callback runs.
    /// </summary>
    public void OnClickOnClosePopUp()
    {
        SoundManager.instance.PlayClickSound();
        DestroyScreen();
        if (noButtonCallBackMethod != null)
        {
            noButtonCallBackMethod.Invoke();
            // Cleared after the call so a second click cannot run the same callback again.
            noButtonCallBackMethod = null;
        }
        else if (okButtonCallBackMethod != null)
        {
            okButtonCallBackMethod.Invoke();
            okButtonCallBackMethod = null;
        }
    }

    public void OnClickOnNo()
    {
        SoundManager.instance.PlayClickSound();
        DestroyScreen();
        if (noButtonCallBackMethod != null)
        {
            noButtonCallBackMethod.Invoke();
            noButtonCallBackMethod = null;
        }
    }

    public void OnClickOnOk()
    {
        SoundManager.instance.PlayClickSound();
        DestroyScreen();
        if (okButtonCallBackMethod != null)
        {
            okButtonCallBackMethod.Invoke();
            okButtonCallBackMethod = null;
        }
    }

    public void OnClickOnYes()
    {
        SoundManager.instance.PlayClickSound();
        DestroyScreen();
        if (yesButtonCallbackMethod != null)
        {
            yesButtonCallbackMethod.Invoke();
            yesButtonCallbackMethod = null;
        }
    }

    /// <summary>
    /// Cleared on disable so callers never reach a hidden popup through instance.
    /// </summary>
    private void OnDisable()
    {
        instance = null;
    }

    private void OnEnable()
    {
        instance = this;
    }

    /// <summary>
    /// An empty yesText or noText leaves that button's current label unchanged; a null label throws
    /// on Length.
    /// </summary>
    public void ShowDualButtonPopUp(string message, Action clickYes, Action clickNo, string yesText, string noText)
    {   Debug.LogError("showing message popup2 = " + message);
        singleButtonPopUp.SetActive(false);
        dualbuttonPopUp.SetActive(true);
        descText.text = message;

        yesButtonCallbackMethod = clickYes;
        noButtonCallBackMethod = clickNo;
        if (yesText.Length > 0)
        {
            yesButtonText.text = yesText;
        }
        if (noText.Length > 0)
        {
            noButtonText.text = noText;
        }
    }

    /// <summary>
    /// Unlike the dual popup, the OK label is always overwritten, including with an empty string.
    /// </summary>
    public void ShowSingleButtonPopUp(string message, Action callBackMethod, string okButtonMessageText)
    {
        Debug.LogError("showing message popup = " + message);
        singleButtonPopUp.SetActive(true);
        dualbuttonPopUp.SetActive(false);
        descText.text = message;
        okButtonText.text = okButtonMessageText;
        okButtonCallBackMethod = callBackMethod;
    }
}
