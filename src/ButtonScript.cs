/*
 * At Start, this wires the Button on the same object to one scene controller, chosen by
 * screenType. MainMenu and Registration require the main menu scene, and InGame requires the
 * gameplay scene. When the scene matches, the configured event is not NULL and the controller
 * singleton exists, a click listener forwards the event to that controller. For Registration the
 * sub-screen is forwarded as well. Otherwise it only logs. If autoInvoke is set, the click is
 * fired once right after wiring.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonScript : MonoBehaviour
{
    /// <summary>
    /// screenType decides which of the event fields below is read; the others are ignored for this
    /// button.
    /// </summary>
    [Header("Screen Name")]
    public UIHandllerScreen screenType;

    [Header("Event Name")]
    public MainMenuButtonEvent mainMenuButtonEvent;

    [Header("Event Name")]
    public InGameUiEvents inGameUiEvents;

    [Header("Event Name")]
    public RegistrationButtonEvents registrationEvents;

    [Header("Sub Screen Name")]
    public RegistrationScreens registrationScreenName;

    public bool autoInvoke = false;
    // Start is called before the first frame update
    void Start()
    {
        switch (screenType)
        {
            case UIHandllerScreen.MainMenu:
                // Returning here also skips autoInvoke, so a button placed in the wrong scene is
                // never auto-clicked.
                if (GlobalGameManager.instance.GetSceneName() != GameScenes.MainMenu)
                {
                    Debug.LogError("Cannot assign button click event scene is not loaded. screenType= "
                    + screenType + "  mainMenuButtonEvent = " + mainMenuButtonEvent);
                    return;
                }
                if (mainMenuButtonEvent != MainMenuButtonEvent.NULL && MainMenuController.instance != null)
                {
                    // The lambda reads mainMenuButtonEvent and MainMenuController.instance at
                    // click time, so later changes to either affect what is sent.
                    GetComponent<Button>().onClick.AddListener(() =>
                    {
                        MainMenuController.instance.HandleUiEvents(mainMenuButtonEvent);
                    });
                }
                else
                {
                    Debug.LogError("Event or Script not found to assign = MainMenuButtonEvent = " + mainMenuButtonEvent);
                    if (MainMenuController.instance != null)
                    {
                        Debug.Log("MainMenuController is not null event is not valid = " + mainMenuButtonEvent + "   objectName = " + gameObject.name);
                    }
                    else
                        Debug.LogError("Null Reference Exception MainMenuController is null");
                }
                break;

            case UIHandllerScreen.InGame:
                if (GlobalGameManager.instance.GetSceneName() != GameScenes.GamePlay)
                {
                    Debug.LogError("Cannot assign button click event scene is not loaded. screenType= "
                   + screenType + "  mainMenuButtonEvent = " + inGameUiEvents);
                    return;
                }

                // The event must not be NULL and InGameUiManager must already exist when Start
                // runs; otherwise no listener is added and the button does nothing through this
                // script.
                if (inGameUiEvents != InGameUiEvents.NULL && InGameUiManager.instance != null)
                {
                    GetComponent<Button>().onClick.AddListener(() =>
                    {
                        InGameUiManager.instance.HandleUiEvents(inGameUiEvents);
                    });
                }
                else
                {
                    if (InGameUiManager.instance != null)
                    {
                        Debug.Log("InGameUiManager is not null event is not valid = " + inGameUiEvents + "   objectName = " + gameObject.name);
                    }
                    else
                        Debug.LogError("Null Reference Exception InGameUiManager is null");
                }
                break;
            case UIHandllerScreen.Registration:
                // Registration buttons also live in the main menu scene, so they use the same
                // scene check as MainMenu.
                if (GlobalGameManager.instance.GetSceneName() != GameScenes.MainMenu)
                {
                    Debug.LogError("Cannot assign button click event scene is not loaded. screenType= "
                    + screenType + "  mainMenuButtonEvent = " + registrationEvents);
                    return;
                }
                if (registrationEvents != RegistrationButtonEvents.NULL && RegistrationManager.instance != null)
                {
                    GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // Registration passes both the event and registrationScreenName, so the
                        // controller receives the sub-screen together with the action.
                        RegistrationManager.instance.HandleEvents(registrationEvents, registrationScreenName);
                    });
                }
                else
                {
                    Debug.LogError("Event or Script not found to assign = registrationEvents = " + registrationEvents);
                    if (RegistrationManager.instance != null)
                    {
                        Debug.Log("RegistrationManager is not null event is not valid = " + registrationEvents + "   objectName = " + gameObject.name);
                    }
                    else
                        Debug.LogError("Null Reference Exception RegistrationManager is null");
                }
                break;
            // Any screenType value without a case is only logged, and no listener is added.
            default:
                Debug.LogError("Unhandled Screen in ButtonScript.Start");
                break;
        }

        // This runs whenever the scene check passed, even if no listener was added above; Invoke
        // then fires only the listeners the Button already has.
        if (autoInvoke == true)
        {
            GetComponent<Button>().onClick.Invoke();
        }
    }
}
