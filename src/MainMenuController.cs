/*
 * Runs the main menu scene. It keeps a set of layered UI parents, spawns or hides screen prefabs
 * on them, handles every menu button press, and logs the stored player in again to fill in the
 * wallet, name and profile picture. Most screen changes go through ToggleScreen. ToggleScreen
 * looks up a layer with GetScreenLayer, lets the private DestroyOldScreens decide whether to do
 * nothing, retry after 0.2 seconds or spawn, and briefly locks the buttons. Replies to this
 * class's login, app version, device id and referral requests, and player progress replies, all
 * come back to OnServerResponseFound, which can chain further requests. Start and the delayed Init
 * choose between a splash path on first load and a direct main menu with a record fetch, and fall
 * back to a two-second internet poll when offline.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using LitJson;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

/// <summary>
/// Singleton MonoBehaviour for the menu. The static instance is set in Awake. Other scripts, and
/// lambdas inside this class, reach screens and message popups through it. Button lock, pending
/// room join and running-game flags all live on this one object.
/// </summary>
public class MainMenuController : MonoBehaviour
{

    //Public
    public static MainMenuController instance;

    /// <summary>
    /// Its worldCamera is pointed at Camera.main in Awake. Its CanvasScaler is changed at runtime
    /// by ChangeCanvasScallerProperty.
    /// </summary>
    public Canvas canvas;
    public ScreenType showScreen;
    public Image backgroundImage;
    public GameObject userProfileImage;
    /// <summary>
    /// Holds one parent Transform per UIScreenLayers value, indexed by casting the enum to int, so
    /// the array order must follow the enum order. Spawned screens become children here, and every
    /// child is expected to carry a ScreenScript, because the lookups below call
    /// GetComponent&lt;ScreenScript&gt;() on each one without a null check.
    /// </summary>
    public Transform[] screenLayer;
    /// <summary>
    /// Screen prefabs or scene objects, indexed by casting ScreenType to int. SpawnScreen
    /// instantiates from this array and LAYER_3 screens are toggled on the entry itself.
    /// HandleUiEvents also activates entries 18 and 25 directly by number, so reordering the array
    /// changes those buttons too.
    /// </summary>
    public GameObject[] screens;
    public Text coinText;
    public Text userName;
    public Text currentTimeText;
    public Text onlinePlayersText;
    public Text ReferralCodeText;
    /// <summary>
    /// True for half a second after a locking screen change. Most button events return early while
    /// it is set. UnlockButtonEvents clears it, and so does ToggleButtonLock(false).
    /// </summary>
    bool isButtonLock = false;

    public GameObject previousGameStatus;
    public Image TableSelected;
    public Image AmbienceSelected;
    /// <summary>
    /// tableSprites and ambienceSprites are indexed by the saved SelectedTableIndex and
    /// SelectedAmbienceIndex. Both default to 0 when nothing is saved, so each array needs at least
    /// one entry.
    /// </summary>
    public Sprite[] tableSprites;
    public Sprite[] ambienceSprites;

    //Private


    private Image progressBarImage;
    /// <summary>
    /// Table name shown on the running-game popup. ToggleRuningGame sets it and
    /// ToggleCurrentGamePopUp(true) reads it.
    /// </summary>
    private string runningGameName = "";
    public GameObject dummyObject;
    /// <summary>
    /// StartGame sets this before loading the game scene. While it is true, FetchUserRecords skips
    /// the app version check. The next successful Login reply clears it and then runs
    /// ProcedToJoinRoom.
    /// </summary>
    private bool isLoadInGame = false;

    public GameObject levelBar;

    /// <summary>
    /// The three logos are chosen in SpawnScreen from GlobalGameManager.gamePackage when the splash
    /// screen spawns. Any package other than the two checked there gets fairLogo.
    /// </summary>
    [Header("For testing purpose")]
    public Sprite thunderLogo;
    public Sprite fairLogo;
    public Sprite rockLogo;

    /// <summary>
    /// The support, withdrawal, transaction and KYC buttons set this to true before opening
    /// PLAYER_PROFILE. Within this class it is only ever assigned true.
    /// </summary>
    public bool isSupportProfile;
    /// <summary>
    /// Tells the profile screen which section to open. Each profile-type button assigns it just
    /// before calling ToggleScreen(PLAYER_PROFILE), so the value is in place when that screen is
    /// created.
    /// </summary>
    public profile_screens_enums profile_screen_type;

    //New running game Object
    public GameObject gamehide;
    /// <summary>
    /// The ongoing-game popup and the no-game popup. Both are hidden by
    /// ToggleCurrentGamePopUp(false), which HandleUiEvents calls at the start of every button
    /// event.
    /// </summary>
    public GameObject runningGameObject;
    public GameObject noGameObject;
    /// <summary>
    /// Decides which popup ToggleCurrentGamePopUp(true) shows. Only ToggleRuningGame changes it.
    /// </summary>
    private bool isRunningGameAvailable = false;
    /// <summary>
    /// Guard for WaitAndShowNoGameScreen. It stays true for the coroutine's 2.5 seconds of waits,
    /// so repeated requests in that window do not start overlapping scale tweens.
    /// </summary>
    private bool isShowingNoGameScreenAnimation = false;
    /// <summary>
    /// Shown on first load by Init, which fills Notice_txt from GlobalGameManager.notice_text.
    /// </summary>
    public GameObject Notice;
    public Text Notice_txt;

    /// <summary>
    /// Shows "ID : " followed by GlobalGameManager.USER_ID. UpdateAllText refreshes it.
    /// </summary>
    public Text UserIDText;

    /// <summary>
    /// Prefab and parent for the popup banners built in change_target_start_. Each banner is named
    /// after its sprite, so on later visits Init can find it by name and hide it.
    /// </summary>
    public GameObject popupbanner_image_prefab;
    public GameObject popupbanner_image_transform;
    //---------------------------------------------------------------------------------------------------------------


    #region Custom Methods

    private void Awake()
    {
        // Set before the canvas check, so instance exists even when the canvas reference is
        // missing. Giving the canvas the main camera lets a Screen Space - Camera or World Space
        // canvas render through it.
        instance = this;

        if (canvas == null)
        {
            Debug.LogError("Null Reference Exception found canvas is null in MAinMenuController.Awake");
            return;
        }
        // Camera.main is looked up once here. A camera created later is not picked up by this
        // canvas.
        canvas.worldCamera = Camera.main;
    }

    /// <summary>
    /// Sets CanvasScaler.matchWidthOrHeight: 0 scales the UI by screen width, 1 by height, and
    /// values in between blend the two, so 0.5 weights them equally. The canvas object must carry a
    /// CanvasScaler or GetComponent returns null.
    /// </summary>
    public void ChangeCanvasScallerProperty(float valueToAssign)
    {
        canvas.gameObject.GetComponent<CanvasScaler>().matchWidthOrHeight = valueToAssign;
    }

    /// <summary>
    /// Sends a version and maintenance request with an empty JSON body "{}". The reply is handled
    /// by the GetAppVersion branch of OnServerResponseFound, which can quit the app or wipe caches.
    /// </summary>
    public void CheckAppVersion()
    {
        WebServices.instance.SendRequest(RequestType.GetAppVersion, "{}", true, true, OnServerResponseFound);
    }
    /// <summary>
    /// Run every two seconds by ToggleNetCheckRoutine while offline. On the first check that finds
    /// a connection it stops the polling first, so it does not fire again, then refetches the
    /// player record and spawns another previous-game checker.
    /// </summary>
    void CheckInternetConnectivity()
    {
        if (WebServices.instance.IsInternetAvailable())
        {
            ToggleNetCheckRoutine(false);
            FetchUserRecords();
            CheckPreviousGameAvailable();
        }
    }
    /// <summary>
    /// Instantiates the previousGameStatus prefab as a sibling of this object, under the same
    /// parent. Each call adds a new instance. Start calls it, and so does CheckInternetConnectivity
    /// when the connection returns.
    /// </summary>
    public void CheckPreviousGameAvailable()
    {

        GameObject obj = Instantiate(previousGameStatus, transform.parent);
    }
    /// <summary>
    /// Refreshes the player record with isUpdateDeviceId true, which also skips the version check
    /// in FetchUserRecords. It then asks the server on oldPortNumber to remove this player from the
    /// listed tables. otherTables is a comma-separated list of table ids; an empty string sends no
    /// close request.
    /// </summary>
    public void CloseOtherSessions(string oldPortNumber, string otherTables)
    {
        FetchUserRecords(true);

        if (otherTables.Length > 0)
        {
            // A list without commas becomes a one-entry array. For example "12,15" gives two ids
            // and "12" gives one.
            string[] tableIDs = null;
            if (otherTables.Contains(","))
                tableIDs = otherTables.Split(',');
            else
                tableIDs = new string[] { otherTables };

            // Cuts the last five characters off SERVER_URL and appends oldPortNumber and
            // "/forceLeftPlayer". For example, a 30-character SERVER_URL keeps its first 25
            // characters before the port is added. SERVER_URL needs at least five characters for
            // Substring to succeed.
            string url = GlobalGameManager.SERVER_URL.Substring(0, GlobalGameManager.SERVER_URL.Length - 5);
            url += oldPortNumber + "/forceLeftPlayer";

            WebServices.instance.ClosePreviousTableSessions(tableIDs, url);
        }
    }
    /// <summary>
    /// Hides every child of the type's layer whose ScreenType matches, including ones already in
    /// their hide animation, by calling ToggleScreen(false, isAvoidDestroy) on its ScreenScript.
    /// The lock call afterwards always runs. true starts a fresh half-second lock; false cancels
    /// any pending unlock and unlocks at once.
    /// </summary>
    public void DestroyOldScreens(ScreenType screenType, bool isLockButton = true, bool isAvoidDestroy = false)
    {
        UIScreenLayers requestedScreenLayer = GetScreenLayer(screenType);
        for (int i = 0; i < screenLayer[(int)requestedScreenLayer].childCount; i++)
        {
            GameObject g = screenLayer[(int)requestedScreenLayer].GetChild(i).gameObject;
            ScreenType activeScreenType = (ScreenType)g.GetComponent<ScreenScript>().GetScreenType();
            if (activeScreenType == screenType)
            {
                g.GetComponent<ScreenScript>().ToggleScreen(false, isAvoidDestroy);
            }
        }

        ToggleButtonLock(isLockButton);
    }
    /// <summary>
    /// Hides every child of the layer whatever its type, with isAvoidDestroy false.
    /// WaitAndLoadScene uses this to clear LAYER_1 before the game scene loads.
    /// </summary>
    public void DestroyOldScreens(UIScreenLayers uiLayer)
    {

        for (int i = 0; i < screenLayer[(int)uiLayer].childCount; i++)
        {
            screenLayer[(int)uiLayer].GetChild(i).gameObject.GetComponent<ScreenScript>().ToggleScreen(false, false);
        }
    }
    /// <summary>
    /// Decides what ToggleScreen must do on one layer. Screens already hiding are ignored. Every
    /// other visible screen of a different type is told to hide right away. A visible screen of the
    /// requested type is kept, or hidden when isShow is false. Returns 0 when a visible screen of
    /// the requested type exists, 1 when only other visible screens were found (they are now
    /// hiding), and 2 when nothing on the layer was visible.
    /// </summary>
    private int DestroyOldScreens(UIScreenLayers uiLayer, ScreenType screenType, bool isShow, string messageToShow, bool isAvoidDestroy)
    {
        bool isActiveScreenFound = false;
        // If several visible screens match the requested type, _alScr ends up holding the last one
        // in child order.
        ScreenScript _alScr = null;
        for (int i = 0; i < screenLayer[(int)uiLayer].childCount; i++)
        {
            GameObject g = screenLayer[(int)uiLayer].GetChild(i).gameObject;
            ScreenScript _scr = g.GetComponent<ScreenScript>();
            if (!_scr.IsHiding())
            {

                if (_scr.GetScreenType() == (int)screenType)
                {
                    _alScr = _scr;
                    isActiveScreenFound = true;
                }
                else
                {
                    // Other screens are hidden in this same pass, whether showing or hiding was
                    // requested. So a request to show or to hide screen A removes every other
                    // visible screen on A's layer.
                    screenLayer[(int)uiLayer].GetChild(i).gameObject.GetComponent<ScreenScript>().ToggleScreen(false, isAvoidDestroy);
                    isActiveScreenFound = true;
                }
            }

        }


        // Hiding the requested screen still returns 0, which ToggleScreen treats as finished.
        if (!isShow && _alScr != null)
        {
            _alScr.ToggleScreen(false, isAvoidDestroy);
        }


        // Traced example: a layer with a visible SETTINGS screen and a request for PAYMENT (both
        // LAYER_2) returns 1 and hides SETTINGS. The same request on an empty layer returns 2. A
        // request for SETTINGS itself returns 0.
        if (isActiveScreenFound)
        {
            if (_alScr != null)
                return 0;
            else return 1;
        }
        else
        {
            if (_alScr != null)
                return 0;
            else return 2;
        }
    }
    /// <summary>
    /// Starts a download only while GlobalGameManager.playerProfileImage is null and the stored URL
    /// is non-empty. The texture is delivered to OnUserProfileDownloaded, which caches it and
    /// updates the menu.
    /// </summary>
    public void DownloadProfilePhoto()
    {
        PlayerPersonalDetails details = GlobalGameManager.instance.GetPlayerPersonalDetails();
        if (GlobalGameManager.playerProfileImage == null)
        {
            if (details.userProfileImageUrl.Length > 0)
            {
                Debug.LogError("ImageURl = " + details.userProfileImageUrl);
                WebServices.instance.DownloadImage(details.userProfileImageUrl, "userProfile", OnUserProfileDownloaded);
            }
            else
            {
                Debug.LogError("Profile url not found to download");
            }
        }
    }
    /// <summary>
    /// Logs in again with the stored credentials to refresh the player record. isCheckLoginSessions
    /// only changes which overlay is shown (LOADING instead of FETCHING_DATA). The reply goes to
    /// OnServerResponseFound and progress updates go to OnProgressBarUpdated.
    /// </summary>
    public void FetchUserRecords(bool isUpdateDeviceId = false, bool isCheckLoginSessions = false)
    {
        Debug.Log("Fetching user records isUpdateDeviceId = " + isUpdateDeviceId + "  isCheckLoginSessions = " + isCheckLoginSessions);

        // Spawning FETCHING_DATA stores that screen's bar in progressBarImage. The reset below and
        // OnProgressBarUpdated use it.
        if (!isCheckLoginSessions)
            ToggleScreen(ScreenType.FETCHING_DATA, true, true);
        else
            ToggleScreen(ScreenType.LOADING, true, true);


        PlayerPersonalDetails details = GlobalGameManager.instance.GetPlayerPersonalDetails();
        LoginData data = new LoginData();
        LoginType loginType = GlobalGameManager.instance.GetLoginType();
        // Phone logins send the mobile number and password. Any other login type sends the social
        // id in both fields, with the type string "Facebook".
        data.email = loginType == LoginType.MOBILE ? details.mobileNo : details.socialId;
        data.password = loginType == LoginType.MOBILE ? details.password : details.socialId;
        data.LoginType = loginType == LoginType.MOBILE ? "phone" : "Facebook";
        data.deviceId = GlobalGameManager.instance.GetDeviceId();

        string jsonData = JsonMapper.ToJson(data);

        // Starts the bar from empty. If the fetching overlay has already been destroyed, Unity's
        // overloaded null check reports progressBarImage as null and the reset is skipped.
        if (progressBarImage != null)
            progressBarImage.fillAmount = 0;
        WebServices.instance.SendRequest(RequestType.Login, jsonData, true, true, OnServerResponseFound, OnProgressBarUpdated);


        // The version check is skipped while a room join is pending and on the device-id refresh
        // started by CloseOtherSessions.
        if (!isLoadInGame && !isUpdateDeviceId)
            CheckAppVersion();
    }
    /// <summary>
    /// Returns the combined wallet total stored in gamePoints[0], formatted by
    /// Utility.ConvertAmountText. A null entry is passed on as an empty string.
    /// </summary>
    public string getCoins()
    {
        PlayerPersonalDetails details = GlobalGameManager.instance.GetPlayerPersonalDetails();
        string coinText = Utility.ConvertAmountText(details.gamePoints[0] ?? "");

        return coinText;
    }
    /// <summary>
    /// Returns the type of the first child of the first non-empty layer, checking layers 5, 4, 3, 1
    /// and 0 in that order, or ScreenType.NULL when all are empty. Each loop returns on its first
    /// pass, so it works as a "does this layer have children" test. Screens in their hide animation
    /// count as well.
    /// </summary>
    public ScreenType GetDestroyableActiveScreen()
    {
        for (int i = 0; i < screenLayer[5].childCount; i++)
        {
            return (ScreenType)(screenLayer[5].GetChild(i).gameObject.GetComponent<ScreenScript>().GetScreenType());
        }
        for (int i = 0; i < screenLayer[4].childCount; i++)
        {
            return (ScreenType)(screenLayer[4].GetChild(i).gameObject.GetComponent<ScreenScript>().GetScreenType());
        }
        for (int i = 0; i < screenLayer[3].childCount; i++)
        {
            return (ScreenType)(screenLayer[3].GetChild(i).gameObject.GetComponent<ScreenScript>().GetScreenType());
        }
        for (int i = 0; i < screenLayer[3].childCount; i++)
        {
            return (ScreenType)(screenLayer[3].GetChild(i).gameObject.GetComponent<ScreenScript>().GetScreenType());
        }
        for (int i = 0; i < screenLayer[1].childCount; i++)
        {
            return (ScreenType)(screenLayer[1].GetChild(i).gameObject.GetComponent<ScreenScript>().GetScreenType());
        }
        for (int i = 0; i < screenLayer[0].childCount; i++)
        {
            return (ScreenType)(screenLayer[0].GetChild(i).gameObject.GetComponent<ScreenScript>().GetScreenType());
        }
        return ScreenType.NULL;
    }
    /// <summary>
    /// Maps a screen type to the layer it is spawned on. Any type not listed, NULL included, falls
    /// through to LAYER_1. Screens on the same layer replace each other through DestroyOldScreens,
    /// so SETTINGS and PAYMENT (both LAYER_2) cannot be open together, while MESSAGE on LAYER_5 can
    /// sit alongside either.
    /// </summary>
    public UIScreenLayers GetScreenLayer(ScreenType screenType)
    {
        switch (screenType)
        {
            case ScreenType.MAIN_MENU:
                return UIScreenLayers.LAYER_1;
            case ScreenType.GAMES:
                return UIScreenLayers.LAYER_1;
            case ScreenType.PLAYER_PROFILE:
                return UIScreenLayers.LAYER_1;
            case ScreenType.TOP_MENU:
                return UIScreenLayers.LAYER_1;
            case ScreenType.BOTTOM_MENU:
                return UIScreenLayers.LAYER_1;
            case ScreenType.PRIVATE_ROOM:
                return UIScreenLayers.LAYER_2;
            case ScreenType.SETTINGS:
                return UIScreenLayers.LAYER_2;
            case ScreenType.PAYMENT:
                return UIScreenLayers.LAYER_2;
            case ScreenType.CARD_SELECTION:
                return UIScreenLayers.LAYER_2;
            case ScreenType.SUPPORT:
                return UIScreenLayers.LAYER_2;
            case ScreenType.MESSAGE:
                return UIScreenLayers.LAYER_5;
            case ScreenType.LOADING:
                return UIScreenLayers.LAYER_7;
            case ScreenType.SPLASH:
                return UIScreenLayers.LAYER_7;
            case ScreenType.REGISTRATION:
                return UIScreenLayers.LAYER_4;
            case ScreenType.TABLE_SELECTION:
                return UIScreenLayers.LAYER_4;
            case ScreenType.TUTORIAL:
                return UIScreenLayers.LAYER_4;
            case ScreenType.ROOM_SELECTION:
                return UIScreenLayers.LAYER_4;
            case ScreenType.HOW_TO_PLAY:
                return UIScreenLayers.LAYER_4;
            case ScreenType.FETCHING_DATA:
                return UIScreenLayers.LAYER_6;
            case ScreenType.FORTUNE_WHEEL:
                return UIScreenLayers.LAYER_4;
            case ScreenType.IDENTITY_SCREEN:
                return UIScreenLayers.LAYER_4;
            case ScreenType.AMBIENCE:
                return UIScreenLayers.LAYER_4;
            case ScreenType.COUPON_SCREEN:
                return UIScreenLayers.LAYER_2;
            case ScreenType.LEADERBOARD:
                return UIScreenLayers.LAYER_2;
            case ScreenType.TOURNAMENT:
                return UIScreenLayers.LAYER_4;
            default:
                return UIScreenLayers.LAYER_1;
        }
    }
    /// <summary>
    /// Central handler for menu buttons. Every event first plays the click sound and hides the
    /// running-game popups. Most events then require a network route, an unlocked button state and,
    /// for money or card games, a verified login, before showing a screen or starting a game. A
    /// return inside the switch ends the handler with nothing more done.
    /// </summary>
    public void HandleUiEvents(MainMenuButtonEvent eventType)
    {
        Debug.Log("Button Event Calling MAin MEnu = " + eventType.ToString());
        SoundManager.instance.PlayClickSound();
        ToggleCurrentGamePopUp(false);
        switch (eventType)
        {
            case MainMenuButtonEvent.HOME:

                // Application.internetReachability only reports whether a network route exists.
                // Several cases further down use WebServices.IsInternetAvailable instead.
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {
                    if (isButtonLock)
                    {
                        Debug.LogError("Button is lock returning from method ..");
                        return;
                    }
                    // If MAIN_MENU is already visible, ToggleScreen gets 0 from DestroyOldScreens
                    // and leaves it in place. Other LAYER_1 screens are hidden.
                    ToggleScreen(ScreenType.MAIN_MENU, true);
                }
                break;


            case MainMenuButtonEvent.GAME:

                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {
                    if (isButtonLock)
                    {
                        Debug.LogError("Button is lock returning from method ..");
                        return;
                    }
                    // The GAME and TURNAMENT buttons only show a "Coming Soon" message once the
                    // connection and lock checks pass.
                    ShowMessage("Coming Soon");
                }

                break;

            case MainMenuButtonEvent.TURNAMENT:

                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {
                    if (isButtonLock)
                    {
                        Debug.LogError("Button is lock returning from method ..");
                        return;
                    }
                    ShowMessage("Coming Soon");
                }

                break;

            case MainMenuButtonEvent.SETTINGS:

                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {
                    if (isButtonLock)
                    {
                        Debug.LogError("Button is lock returning from method ..");
                        return;
                    }
                    // Pressing SETTINGS while it is open closes it. A press during the close
                    // animation does nothing: IsScreenActive still sees the screen, and
                    // ToggleScreen finds nothing visible on the layer and returns.
                    if (IsScreenActive(ScreenType.SETTINGS))
                    {
                        ToggleScreen(ScreenType.SETTINGS, false);
                    }
                    else
                    {
                        ToggleScreen(ScreenType.SETTINGS, true);
                    }
                }

                break;

            case MainMenuButtonEvent.PLAY_NOW:

                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {
                    // PLAY_NOW skips the button lock check. It switches the game mode to ONLINE
                    // and goes straight to WaitAndLoadScene.
                    GlobalGameManager.instance.SetGameMode(GameMode.ONLINE);
                    StartCoroutine(WaitAndLoadScene());
                }
                break;

            case MainMenuButtonEvent.Teenpatti:

                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {
                    // The click does nothing while the pressed button's "download/downloading"
                    // child is active. currentSelectedGameObject is the button that raised this
                    // event.
                    if (!EventSystem.current.currentSelectedGameObject.transform.Find("download/downloading").gameObject.active)
                    {

                        // Unverified players get a Login/Register choice. Each answer opens the
                        // registration screen with its ScreenState number passed as a string,
                        // which SpawnScreen hands to RegistrationManager.ShowScreen.
                        if (!GlobalGameManager.instance.GetPlayerPersonalDetails().IsOtpVerified)
                        {
                            ShowMessage(Constants.PLEASE_LOGIN_MESSAGE, () =>
                            {
                                ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.LOGIN_SCREEN).ToString());
                            }, () =>
                            {
                                ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.REGISTRATION_SCREEN_1).ToString());
                            }, "Login", "Register");
                        }
                        else
                        {
                            if (!EventSystem.current.currentSelectedGameObject.transform.Find("download/downloading").gameObject.active)
                            {
                                // A non-null slot 1 means the teenpatti bundle object is already
                                // loaded. The chosen variant is stored on GlobalGameManager before
                                // screens[25] is activated. Otherwise loadassets_and_wait
                                // downloads the bundle through the pressed button and is passed
                                // the same variant.
                                if (global_all_scene_manager.instance.assetsbundlelistgameobject[1] != null)
                                {
                                    GlobalGameManager.instance.Teenpatti_GameType = Teenpatti_Games.Classic;
                                    screens[25].SetActive(true);

                                }
                                else
                                    StartCoroutine(
                                        Loadassetsbundle.instance.loadassets_and_wait(Constants.ASSETS_BASE_PATH + "teenpatti", "teenpatti_object", EventSystem.current.currentSelectedGameObject, true, Teenpatti_Games.Classic, false));

                            }

                        }

                    }

                }
                break;

            case MainMenuButtonEvent.roullet12:
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {

                    if (!EventSystem.current.currentSelectedGameObject.transform.Find("download/downloading").gameObject.active)
                    {
                        // Roulette pattern: an empty slot 8 downloads the roulette12 bundle. A
                        // filled slot destroys the previous scene object, stops menu music and
                        // calls PlayButton_Click(4). The 36-number table below uses slot 7 and
                        // PlayButton_Click(2).
                        if (global_all_scene_manager.instance.assetsbundlelistgameobject[8] == null)

                            StartCoroutine(
                                 Loadassetsbundle.instance.loadassets(Constants.ASSETS_BASE_PATH + "roulette12", "table_12_casino", EventSystem.current.currentSelectedGameObject, gameassetsdownloadlist.Roulette12));
                        else
                        {

                            // previousScene is destroyed through GlobalGameManager before the new
                            // game starts, so the old game object does not stay alongside the new
                            // one.
                            if (GlobalGameManager.instance.previousScene != null)
                            {
                                GlobalGameManager.instance.WaitAndDestroyOldScreen(GlobalGameManager.instance.previousScene);
                            }
                            SoundManager.instance.ToggleBgMusic(false);
                            casino_roulette.DataManager.Instance.PlayButton_Click(4);

                        }

                    }

                }
                break;

            case MainMenuButtonEvent.roullet36:
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {

                    if (!EventSystem.current.currentSelectedGameObject.transform.Find("download/downloading").gameObject.active)
                    {
                        if (global_all_scene_manager.instance.assetsbundlelistgameobject[7] == null)

                            StartCoroutine(
                            Loadassetsbundle.instance.loadassets(Constants.ASSETS_BASE_PATH + "roulette", "table_casino_36", EventSystem.current.currentSelectedGameObject, gameassetsdownloadlist.Roulette36));
                        else
                        {

                            if (GlobalGameManager.instance.previousScene != null)
                            {
                                GlobalGameManager.instance.WaitAndDestroyOldScreen(GlobalGameManager.instance.previousScene);
                            }
                            SoundManager.instance.ToggleBgMusic(false);
                            casino_roulette.DataManager.Instance.PlayButton_Click(2);

                        }

                    }

                }
                break;

            case MainMenuButtonEvent.Spin2win:

                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {
                    GlobalGameManager.instance.T_winning_amount = 0;
                    // Spin2win resets the stored winning amount and loads scene build index 8
                    // directly. It needs no bundle and is not gated on the button lock or on
                    // login.
                    SceneManager.LoadScene(8);
                }

                break;

            case MainMenuButtonEvent.Andar_bahar:

                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {
                    if (!EventSystem.current.currentSelectedGameObject.transform.Find("download/downloading").gameObject.active)
                    {
                        // Instantiated-game pattern: an empty slot in assetsbundlelistgameobject
                        // starts Loadassetsbundle.loadassets for that game's bundle. A filled slot
                        // destroys the old scene object, stops music and instantiates the cached
                        // prefab. Andar bahar uses slot 3, seven up down 4, dragon vs tiger 2,
                        // dream catcher 11, aviator 6 and car roulette 10.
                        if (global_all_scene_manager.instance.assetsbundlelistgameobject[3] == null)

                            StartCoroutine(
                                Loadassetsbundle.instance.loadassets(Constants.ASSETS_BASE_PATH + "andarbahar", "andarbahar_gamescene", EventSystem.current.currentSelectedGameObject, gameassetsdownloadlist.andarbahar));
                        else
                        {
                            if (GlobalGameManager.instance.previousScene != null)
                            {
                                GlobalGameManager.instance.WaitAndDestroyOldScreen(GlobalGameManager.instance.previousScene);
                            }
                            SoundManager.instance.ToggleBgMusic(false);
                            Instantiate(global_all_scene_manager.instance.assetsbundlelistgameobject[3]);
                        }
                    }

                }

                break;
            case MainMenuButtonEvent.sevenupdown:

                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {
                    if (!EventSystem.current.currentSelectedGameObject.transform.Find("download/downloading").gameObject.active)
                    {
                        if (global_all_scene_manager.instance.assetsbundlelistgameobject[4] == null)

                            StartCoroutine(
                            Loadassetsbundle.instance.loadassets(Constants.ASSETS_BASE_PATH + "7updown", "7updown_gamescene", EventSystem.current.currentSelectedGameObject, gameassetsdownloadlist.sevenupdown));
                        else
                        {

                            if (GlobalGameManager.instance.previousScene != null)
                            {
                                GlobalGameManager.instance.WaitAndDestroyOldScreen(GlobalGameManager.instance.previousScene);
                            }
                            SoundManager.instance.ToggleBgMusic(false);
                            Instantiate(global_all_scene_manager.instance.assetsbundlelistgameobject[4]);
                        }
                    }
                }

                break;

            case MainMenuButtonEvent.Dragon_Vs_Tiger:

                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {
                    if (!EventSystem.current.currentSelectedGameObject.transform.Find("download/downloading").gameObject.active)
                    {
                        if (global_all_scene_manager.instance.assetsbundlelistgameobject[2] == null)
                            base.StartCoroutine(Loadassetsbundle.instance.loadassets("https://game-assets.example/catalog2/dragonvstiger", "dragon_vs_tiger_gamescene", EventSystem.current.currentSelectedGameObject, gameassetsdownloadlist.dragonvstiger));
                        else
                        {
                            if (GlobalGameManager.instance.previousScene != null)
                            {
                                GlobalGameManager.instance.WaitAndDestroyOldScreen(GlobalGameManager.instance.previousScene);
                            }
                            SoundManager.instance.ToggleBgMusic(false);
                            Instantiate(global_all_scene_manager.instance.assetsbundlelistgameobject[2]);
                        }
                    }
                }

                break;

            case MainMenuButtonEvent.DreamCatcher:

                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {
                    if (!EventSystem.current.currentSelectedGameObject.transform.Find("download/downloading").gameObject.active)
                    {
                        if (global_all_scene_manager.instance.assetsbundlelistgameobject[11] == null)

                            StartCoroutine(
                            Loadassetsbundle.instance.loadassets(Constants.ASSETS_BASE_PATH + "dream", "Dream_Catcher_game_object", EventSystem.current.currentSelectedGameObject, gameassetsdownloadlist.DreamCatcher));
                        else
                        {
                            if (GlobalGameManager.instance.previousScene != null)
                            {
                                GlobalGameManager.instance.WaitAndDestroyOldScreen(GlobalGameManager.instance.previousScene);
                            }
                            SoundManager.instance.ToggleBgMusic(false);
                            Instantiate(global_all_scene_manager.instance.assetsbundlelistgameobject[11]);
                        }
                    }

                }

                break;

            case MainMenuButtonEvent.Aviator:

                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {
                    if (!EventSystem.current.currentSelectedGameObject.transform.Find("download/downloading").gameObject.active)
                    {
                        if (global_all_scene_manager.instance.assetsbundlelistgameobject[6] == null)

                            StartCoroutine(
                          Loadassetsbundle.instance.loadassets("https://game-assets.example/catalog2/aviator", "aviator", EventSystem.current.currentSelectedGameObject, gameassetsdownloadlist.Aviator));
                        else
                        {
                            if (GlobalGameManager.instance.previousScene != null)
                            {
                                GlobalGameManager.instance.WaitAndDestroyOldScreen(GlobalGameManager.instance.previousScene);
                            }
                            SoundManager.instance.ToggleBgMusic(false);
                            Instantiate(global_all_scene_manager.instance.assetsbundlelistgameobject[6]);
                        }
                    }
                }
                break;
            case MainMenuButtonEvent.Fruit_Cutter:

                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {

                    // Fruit cutter requires a verified login. With slot 9 filled it activates
                    // screens[18] rather than instantiating the prefab.
                    if (!GlobalGameManager.instance.GetPlayerPersonalDetails().IsOtpVerified)
                    {
                        ShowMessage(Constants.PLEASE_LOGIN_MESSAGE, () =>
                        {
                            ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.LOGIN_SCREEN).ToString());
                        }, () =>
                        {
                            ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.REGISTRATION_SCREEN_1).ToString());
                        }, "Login", "Register");
                    }
                    else
                    {
                        if (!EventSystem.current.currentSelectedGameObject.transform.Find("download/downloading").gameObject.active)
                        {

                            if (global_all_scene_manager.instance.assetsbundlelistgameobject[9] != null)
                            {

                                GlobalGameManager.instance.Teenpatti_GameType = Teenpatti_Games.AK47;
                                screens[18].SetActive(true);
                            }
                            else
                            {
                                StartCoroutine(
                            Loadassetsbundle.instance.loadassets(Constants.ASSETS_BASE_PATH + "fruitcutter", "fruit_Cutter_gamescene", EventSystem.current.currentSelectedGameObject, gameassetsdownloadlist.Fruit_Cutter));


                            }
                        }
                    }


                }
                break;

            case MainMenuButtonEvent.Car_roulette:

                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {

                    if (!EventSystem.current.currentSelectedGameObject.transform.Find("download/downloading").gameObject.active)
                    {
                        if (global_all_scene_manager.instance.assetsbundlelistgameobject[10] == null)

                            StartCoroutine(
                          Loadassetsbundle.instance.loadassets(Constants.ASSETS_BASE_PATH + "car_roulette", "car_roulette_game_scene", EventSystem.current.currentSelectedGameObject, gameassetsdownloadlist.car_roulette));
                        else
                        {

                            if (GlobalGameManager.instance.previousScene != null)
                            {
                                GlobalGameManager.instance.WaitAndDestroyOldScreen(GlobalGameManager.instance.previousScene);
                            }
                            SoundManager.instance.ToggleBgMusic(false);
                            Instantiate(global_all_scene_manager.instance.assetsbundlelistgameobject[10]);
                        }
                    }
                }
                break;

            case MainMenuButtonEvent.Ludo:
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {
                    // The ludo flag is set before the download check, so it is set even when the
                    // click is ignored. Ludo switches the device to portrait before instantiating
                    // slot 5 and leaves the menu music playing.
                    GlobalGameManager.instance.isludo_play_click = true;
                    if (!EventSystem.current.currentSelectedGameObject.transform.Find("download/downloading").gameObject.active)
                    {
                        if (global_all_scene_manager.instance.assetsbundlelistgameobject[5] == null)

                            base.StartCoroutine(Loadassetsbundle.instance.loadassets(Constants.ASSETS_BASE_PATH + "ludo", "GlobalGameManager", EventSystem.current.currentSelectedGameObject, gameassetsdownloadlist.ludo));
                        else
                        {

                            if (GlobalGameManager.instance.previousScene != null)
                            {
                                GlobalGameManager.instance.WaitAndDestroyOldScreen(GlobalGameManager.instance.previousScene);
                            }
                            Screen.orientation = ScreenOrientation.Portrait;
                            Instantiate(global_all_scene_manager.instance.assetsbundlelistgameobject[5]);

                        }

                    }

                }
                break;

            case MainMenuButtonEvent.Teenpatti_ak47:

                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {

                    if (!GlobalGameManager.instance.GetPlayerPersonalDetails().IsOtpVerified)
                    {
                        ShowMessage(Constants.PLEASE_LOGIN_MESSAGE, () =>
                        {
                            ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.LOGIN_SCREEN).ToString());
                        }, () =>
                        {
                            ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.REGISTRATION_SCREEN_1).ToString());
                        }, "Login", "Register");
                    }
                    else
                    {
                        if (!EventSystem.current.currentSelectedGameObject.transform.Find("download/downloading").gameObject.active)
                        {
                            if (global_all_scene_manager.instance.assetsbundlelistgameobject[1] != null)
                            {

                                GlobalGameManager.instance.Teenpatti_GameType = Teenpatti_Games.AK47;
                                screens[25].SetActive(true);
                            }
                            else
                            {
                                StartCoroutine(
                           Loadassetsbundle.instance.loadassets_and_wait(Constants.ASSETS_BASE_PATH + "teenpatti", "teenpatti_object", EventSystem.current.currentSelectedGameObject, true, Teenpatti_Games.AK47, false));


                            }
                        }
                    }


                }
                break;

            case MainMenuButtonEvent.PointRummy:

                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {

                if (!GlobalGameManager.instance.GetPlayerPersonalDetails().IsOtpVerified)
                    {
                        ShowMessage(Constants.PLEASE_LOGIN_MESSAGE, () =>
                        {
                            ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.LOGIN_SCREEN).ToString());
                        }, () =>
                        {
                            ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.REGISTRATION_SCREEN_1).ToString());
                        }, "Login", "Register");
                    }
                    else
                    {
                        if (!EventSystem.current.currentSelectedGameObject.transform.Find("download/downloading").gameObject.active)
                    {
                        // The three rummy buttons share slot 0 and the rummy bundle. When the slot
                        // is empty, loadassets_and_wait gets false as its fourth argument and, as
                        // its last, false for point rummy and true for pool and deal. When it is
                        // filled, the prefab is copied into gameScensPrefabs[1] and
                        // MainMenuRoomHandller starts the mode, but only if a handler instance
                        // exists.
                        if (global_all_scene_manager.instance.assetsbundlelistgameobject[0] == null)

                            StartCoroutine(
                           Loadassetsbundle.instance.loadassets_and_wait(Constants.ASSETS_BASE_PATH + "rummy", "GamePlay", EventSystem.current.currentSelectedGameObject, false, Teenpatti_Games.AK47, false));
                        else
                        {

                            if (MainMenuRoomHandller.instance != null)
                            {
                                // gameScensPrefabs[1] is overwritten with the cached rummy object
                                // before OnlineClickOnPlay runs, so the handler reads the bundle's
                                // object from that slot.
                                GlobalGameManager.instance.gameScensPrefabs[1] = global_all_scene_manager.instance.assetsbundlelistgameobject[0];
                                MainMenuRoomHandller.instance.OnlineClickOnPlay(false);
                            }

                        }

                    }

                    }

                }
                break;

            case MainMenuButtonEvent.PoolRummy:

                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {
                    if (!GlobalGameManager.instance.GetPlayerPersonalDetails().IsOtpVerified)
                    {
                        ShowMessage(Constants.PLEASE_LOGIN_MESSAGE, () =>
                        {
                            ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.LOGIN_SCREEN).ToString());
                        }, () =>
                        {
                            ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.REGISTRATION_SCREEN_1).ToString());
                        }, "Login", "Register");
                    }
                    else
                    {
                        if (!EventSystem.current.currentSelectedGameObject.transform.Find("download/downloading").gameObject.active)
                        {
                            if (global_all_scene_manager.instance.assetsbundlelistgameobject[0] == null)

                                StartCoroutine(
                               Loadassetsbundle.instance.loadassets_and_wait(Constants.ASSETS_BASE_PATH + "rummy", "GamePlay", EventSystem.current.currentSelectedGameObject, false, Teenpatti_Games.AK47, true));
                            else
                            {

                                if (MainMenuRoomHandller.instance != null)
                                {
                                    GlobalGameManager.instance.gameScensPrefabs[1] = global_all_scene_manager.instance.assetsbundlelistgameobject[0];
                                    MainMenuRoomHandller.instance.OnlineClickOnPlay(true);
                                }

                            }
                        }
                    }

                }
                break;

            case MainMenuButtonEvent.DealRummy:

                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {
                  if (!GlobalGameManager.instance.GetPlayerPersonalDetails().IsOtpVerified)
                    {
                        ShowMessage(Constants.PLEASE_LOGIN_MESSAGE, () =>
                        {
                            ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.LOGIN_SCREEN).ToString());
                        }, () =>
                        {
                            ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.REGISTRATION_SCREEN_1).ToString());
                        }, "Login", "Register");
                    }
                    else
                    {

                        if (!EventSystem.current.currentSelectedGameObject.transform.Find("download/downloading").gameObject.active)
                    {
                        if (global_all_scene_manager.instance.assetsbundlelistgameobject[0] == null)

                            StartCoroutine(
                           Loadassetsbundle.instance.loadassets_and_wait(Constants.ASSETS_BASE_PATH + "rummy", "GamePlay", EventSystem.current.currentSelectedGameObject, false, Teenpatti_Games.AK47, true));
                        else
                        {

                            if (MainMenuRoomHandller.instance != null)
                            {
                                GlobalGameManager.instance.gameScensPrefabs[1] = global_all_scene_manager.instance.assetsbundlelistgameobject[0];
                                MainMenuRoomHandller.instance.OnlineClickOnDeal();
                            }

                        }
                        }
                    }



                }
                break;
            case MainMenuButtonEvent.Teenpatti_muflish:

                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {

                    if (!GlobalGameManager.instance.GetPlayerPersonalDetails().IsOtpVerified)
                    {
                        ShowMessage(Constants.PLEASE_LOGIN_MESSAGE, () =>
                        {
                            ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.LOGIN_SCREEN).ToString());
                        }, () =>
                        {
                            ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.REGISTRATION_SCREEN_1).ToString());
                        }, "Login", "Register");
                    }
                    else
                    {
                        if (!EventSystem.current.currentSelectedGameObject.transform.Find("download/downloading").gameObject.active)
                        {

                            if (global_all_scene_manager.instance.assetsbundlelistgameobject[1] != null)
                            {
                                SoundManager.instance.ToggleBgMusic(false);
                                // Muflish and joker stop the menu music before opening
                                // screens[25]. The classic and AK47 variants leave it playing.
                                GlobalGameManager.instance.Teenpatti_GameType = Teenpatti_Games.Muflish;
                                screens[25].SetActive(true);
                            }
                            else
                            {
                                StartCoroutine(
                           Loadassetsbundle.instance.loadassets_and_wait(Constants.ASSETS_BASE_PATH + "teenpatti", "teenpatti_object", EventSystem.current.currentSelectedGameObject, true, Teenpatti_Games.Muflish, false));
                            }
                        }



                    }

                }
                break;
            case MainMenuButtonEvent.Teenpatti_joker:

                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
                }
                else
                {
                    if (!GlobalGameManager.instance.GetPlayerPersonalDetails().IsOtpVerified)
                    {
                        ShowMessage(Constants.PLEASE_LOGIN_MESSAGE, () =>
                        {
                            ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.LOGIN_SCREEN).ToString());
                        }, () =>
                        {
                            ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.REGISTRATION_SCREEN_1).ToString());
                        }, "Login", "Register");
                    }
                    else
                    {
                        if (!EventSystem.current.currentSelectedGameObject.transform.Find("download/downloading").gameObject.active)
                        {
                            if (global_all_scene_manager.instance.assetsbundlelistgameobject[1] != null)
                            {

                                SoundManager.instance.ToggleBgMusic(false);
                                GlobalGameManager.instance.Teenpatti_GameType = Teenpatti_Games.Joker;
                                screens[25].SetActive(true);
                            }
                            else

                            {
                                StartCoroutine(
                           Loadassetsbundle.instance.loadassets_and_wait(Constants.ASSETS_BASE_PATH + "teenpatti", "teenpatti_object", EventSystem.current.currentSelectedGameObject, true, Teenpatti_Games.Joker, false));
                            }


                        }



                    }


                }

                break;

            case MainMenuButtonEvent.PLAYER_PROFILE:

                if (!GlobalGameManager.instance.GetPlayerPersonalDetails().IsOtpVerified)
                {
                    ShowMessage(Constants.PLEASE_LOGIN_MESSAGE, () =>
                    {
                        ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.LOGIN_SCREEN).ToString());
                    }, () =>
                    {
                        ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.REGISTRATION_SCREEN_1).ToString());
                    }, "Login", "Register");
                }
                else
                {

                    // Blocked while a profile screen already exists (PlayerProfileManager.instance
                    // is set), so a second one cannot be stacked. profile_screen_type is assigned
                    // before ToggleScreen, so it is in place when the screen is created.
                    if (isButtonLock || PlayerProfileManager.instance != null)
                    {
                        Debug.LogError("Button is lock returning from method ..");
                        return;
                    }
                    profile_screen_type = profile_screens_enums.profile;
                    ToggleScreen(ScreenType.PLAYER_PROFILE, true);
                }
                break;
            case MainMenuButtonEvent.UPDATE_APP:
                // Opens the portal URL from GlobalGameManager through Application.OpenURL.
                Application.OpenURL(GlobalGameManager.instance.GetPortalURL());
                break;

            case MainMenuButtonEvent.QUIT_GAME:
                // Yes quits the application. The No callback is empty.
                ShowMessage("Do you really want to exit?", () =>
                {
                    Debug.LogError("Quit Game Called...");
                    Application.Quit();
                }, () =>
                {
                }, "Yes", "No");
                break;

            case MainMenuButtonEvent.HELP:


                if (isButtonLock)
                {
                    Debug.LogError("Button is lock returning from method ..");
                    return;
                }
                ToggleScreen(ScreenType.HOW_TO_PLAY, true, true, "", false);

                break;

            case MainMenuButtonEvent.PRIVATE_TABLE:

                if (isButtonLock)
                {
                    Debug.LogError("Button is lock returning from method ..");
                    return;
                }
                // Pressing the private table button while its screen is open hides it and switches
                // MainMenuRoomHandller to mode 2. Otherwise the screen opens only if WebServices
                // reports a connection; if not, a message is shown whose OK returns to the main
                // menu.
                if (IsScreenActive(ScreenType.PRIVATE_ROOM))
                {
                    DestroyOldScreens(ScreenType.PRIVATE_ROOM);
                    MainMenuRoomHandller.instance.OnChangeMode(2);
                }
                else
                {
                    if (!WebServices.instance.IsInternetAvailable())
                    {
                        ShowMessage("Internet connection not found, please check your internet connection.", () =>
                        {
                            ToggleScreen(ScreenType.MAIN_MENU, true);
                        }, "OK");
                        return;
                    }
                    ToggleScreen(ScreenType.PRIVATE_ROOM, true);
                }
                break;

            case MainMenuButtonEvent.CREATE_ROOM:
                if (isButtonLock)
                {
                    Debug.LogError("Button is lock returning from method ..");
                    return;
                }
                if (!WebServices.instance.IsInternetAvailable())
                {
                    ShowMessage("Internet connection not found, please check your internet connection.");
                    return;
                }

                // Create closes the private room screen, marks this player as the room creator and
                // opens ROOM_SELECTION. JOIN_ROOM below marks a joiner, switches to
                // PLAY_WITH_FRIENDS and loads the game scene directly.
                DestroyOldScreens(ScreenType.PRIVATE_ROOM);
                GlobalGameManager.IsRoomJoiner = false;
                ToggleScreen(ScreenType.ROOM_SELECTION, true);

                break;

            case MainMenuButtonEvent.JOIN_ROOM:

                if (isButtonLock)
                {
                    Debug.LogError("Button is lock returning from method ..");
                    return;
                }
                if (!WebServices.instance.IsInternetAvailable())
                {
                    ShowMessage("Internet connection not found, please check your internet connection.");
                    return;
                }

                DestroyOldScreens(ScreenType.PRIVATE_ROOM);
                GlobalGameManager.IsRoomJoiner = true;
                GlobalGameManager.instance.SetGameMode(GameMode.PLAY_WITH_FRIENDS);
                LoadInGameScene();
                break;

            case MainMenuButtonEvent.ADD_CASH:

                if (isButtonLock)
                {
                    Debug.LogError("Button is lock returning from method ..");
                    return;
                }

                if (!WebServices.instance.IsInternetAvailable())
                {
                    ShowMessage("Internet connection not found, please check your internet connection.");
                    return;
                }

                // The login prompt is followed by an explicit return, so PAYMENT does not open for
                // unverified players.
                if (!GlobalGameManager.instance.GetPlayerPersonalDetails().IsOtpVerified)
                {
                    ShowMessage(Constants.PLEASE_LOGIN_MESSAGE, () =>
                    {
                        ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.LOGIN_SCREEN).ToString());
                    }, () =>
                    {
                        ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.REGISTRATION_SCREEN_1).ToString());
                    }, "Login", "Register");
                    return;
                }
                // PAYMENT toggles: it closes if visible, including during its close animation
                // (IsScreenActive counts that), and opens otherwise.
                if (IsScreenActive(ScreenType.PAYMENT))
                {
                    ToggleScreen(ScreenType.PAYMENT, false);
                }
                else
                    ToggleScreen(ScreenType.PAYMENT, true);
                break;

            case MainMenuButtonEvent.ROOMS:

                if (isButtonLock)
                {
                    Debug.LogError("Button is lock returning from method ..");
                    return;
                }
                ToggleScreen(ScreenType.ROOM_SELECTION, true);
                break;

            case MainMenuButtonEvent.SELECT_TABLE:

                if (isButtonLock)
                {
                    Debug.LogError("Button is lock returning from method ..");
                    return;
                }
                if (IsScreenActive(ScreenType.TABLE_SELECTION))
                {
                    ToggleScreen(ScreenType.TABLE_SELECTION, false);
                }
                else
                    ToggleScreen(ScreenType.TABLE_SELECTION, true);
                break;

            case MainMenuButtonEvent.CARD_BUTTON:

                if (isButtonLock)
                {
                    Debug.LogError("Button is lock returning from method ..");
                    return;
                }
                // The toggle buttons pass the negation of IsScreenActive, so one press opens the
                // screen and the next closes it.
                ToggleScreen(ScreenType.CARD_SELECTION, !IsScreenActive(ScreenType.CARD_SELECTION));
                break;
            case MainMenuButtonEvent.SUPPORT_BUTTON:

                if (!GlobalGameManager.instance.GetPlayerPersonalDetails().IsOtpVerified)
                {
                    ShowMessage(Constants.PLEASE_LOGIN_MESSAGE, () =>
                    {
                        ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.LOGIN_SCREEN).ToString());
                    }, () =>
                    {
                        ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.REGISTRATION_SCREEN_1).ToString());
                    }, "Login", "Register");
                }
                else
                {

                    if (isButtonLock || PlayerProfileManager.instance != null)
                    {
                        Debug.LogError("Button is lock returning from method ..");
                        return;
                    }
                    isSupportProfile = true;
                    profile_screen_type = profile_screens_enums.support;
                    ToggleScreen(ScreenType.PLAYER_PROFILE, true);
                }
                break;

            case MainMenuButtonEvent.Withdrawl:

                if (!GlobalGameManager.instance.GetPlayerPersonalDetails().IsOtpVerified)
                {
                    ShowMessage(Constants.PLEASE_LOGIN_MESSAGE, () =>
                    {
                        ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.LOGIN_SCREEN).ToString());
                    }, () =>
                    {
                        ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.REGISTRATION_SCREEN_1).ToString());
                    }, "Login", "Register");
                }
                else
                {

                    if (isButtonLock || PlayerProfileManager.instance != null)
                    {
                        Debug.LogError("Button is lock returning from method ..");
                        return;
                    }
                    isSupportProfile = true;
                    profile_screen_type = profile_screens_enums.withdraw;
                    ToggleScreen(ScreenType.PLAYER_PROFILE, true);
                }
                break;
            case MainMenuButtonEvent.Transaction:

                Debug.LogError("transaction button click");
                if (!GlobalGameManager.instance.GetPlayerPersonalDetails().IsOtpVerified)
                {
                    ShowMessage(Constants.PLEASE_LOGIN_MESSAGE, () =>
                    {
                        ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.LOGIN_SCREEN).ToString());
                    }, () =>
                    {
                        ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.REGISTRATION_SCREEN_1).ToString());
                    }, "Login", "Register");
                }
                else
                {

                    if (isButtonLock || PlayerProfileManager.instance != null)
                    {
                        Debug.LogError("Button is lock returning from method ..");
                        return;
                    }
                    isSupportProfile = true;
                    profile_screen_type = profile_screens_enums.transaction;
                    ToggleScreen(ScreenType.PLAYER_PROFILE, true);
                }
                break;

            case MainMenuButtonEvent.KYC:

                Debug.LogError("transaction button click");
                if (!GlobalGameManager.instance.GetPlayerPersonalDetails().IsOtpVerified)
                {
                    ShowMessage(Constants.PLEASE_LOGIN_MESSAGE, () =>
                    {
                        ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.LOGIN_SCREEN).ToString());
                    }, () =>
                    {
                        ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.REGISTRATION_SCREEN_1).ToString());
                    }, "Login", "Register");
                }
                else
                {

                    if (isButtonLock || PlayerProfileManager.instance != null)
                    {
                        Debug.LogError("Button is lock returning from method ..");
                        return;
                    }
                    isSupportProfile = true;
                    profile_screen_type = profile_screens_enums.kyc;
                    ToggleScreen(ScreenType.PLAYER_PROFILE, true);
                }
                break;

            case MainMenuButtonEvent.SCRATCH_CARD_POINTS:
                break;

            case MainMenuButtonEvent.SHARE:
                break;

            case MainMenuButtonEvent.FORTUNE_WHEEL:

                if (isButtonLock)
                {
                    Debug.LogError("Button is lock returning from method ..");
                    return;
                }
                ToggleScreen(ScreenType.FORTUNE_WHEEL, !IsScreenActive(ScreenType.FORTUNE_WHEEL));
                break;

            case MainMenuButtonEvent.IDENTITY:

                if (isButtonLock)
                {
                    Debug.LogError("Button is lock returning from method ..");
                    return;
                }
                ToggleScreen(ScreenType.IDENTITY_SCREEN, !IsScreenActive(ScreenType.IDENTITY_SCREEN));
                break;

            case MainMenuButtonEvent.AMBIENCE:

                if (isButtonLock)
                {
                    Debug.LogError("Button is lock returning from method ..");
                    return;
                }
                ToggleScreen(ScreenType.AMBIENCE, !IsScreenActive(ScreenType.AMBIENCE));
                break;

            case MainMenuButtonEvent.COUPON:

                if (isButtonLock)
                {
                    Debug.LogError("Button is lock returning from method ..");
                    return;
                }
                ToggleScreen(ScreenType.COUPON_SCREEN, !IsScreenActive(ScreenType.COUPON_SCREEN));
                break;

            case MainMenuButtonEvent.LEADERBOARD:

                if (isButtonLock)
                {
                    Debug.LogError("Button is lock returning from method ..");
                    return;
                }
                ToggleScreen(ScreenType.LEADERBOARD, !IsScreenActive(ScreenType.LEADERBOARD));
                break;

            case MainMenuButtonEvent.TOURNAMENT:

                // TOURNAMENT toggles its screen without checking the button lock.
                ToggleScreen(ScreenType.TOURNAMENT, !IsScreenActive(ScreenType.TOURNAMENT));
                break;

            case MainMenuButtonEvent.FACEBOOK:
                break;

            default:
                Debug.LogError("Unhandled Main Menu Event Found = " + eventType);
                break;
        }
    }
    /// <summary>
    /// Invoked 0.2 seconds after Start. Clears layers 0, 1 and 3, then takes one of two paths. On
    /// first load it shows the notice and splash and runs WaitAndHideSplashScreen. Otherwise it
    /// shows the main menu and, for verified players, refreshes the record now or starts polling
    /// for a connection.
    /// </summary>
    void Init()
    {
        gamehide.SetActive(false);
        UpdateAllText();

        // Destroy is deferred to the end of the frame. childCount and the child indexes stay the
        // same during each loop, so every child is reached.
        for (int i = 0; i < screenLayer[0].childCount; i++)
        {
            Destroy(screenLayer[0].GetChild(i).gameObject);
        }
        for (int i = 0; i < screenLayer[1].childCount; i++)
        {
            Destroy(screenLayer[1].GetChild(i).gameObject);
        }
        for (int i = 0; i < screenLayer[3].childCount; i++)
        {
            Destroy(screenLayer[3].GetChild(i).gameObject);
        }


        if (GlobalGameManager.isFirstTimeLoading)
        {
            Notice.SetActive(true);

            // A failure while reading notice_text is caught and ignored. Without the catch it
            // would end Init before the splash is shown.
            try
            {
                Notice_txt.text = GlobalGameManager.instance.notice_text;
            }
            catch { }
            // Cleared at once, so later menu loads in the same session take the else branch.
            GlobalGameManager.isFirstTimeLoading = false;

            this.ToggleScreen(ScreenType.SPLASH, true, false);
            StartCoroutine(WaitAndHideSplashScreen());
        }
        else
        {

            // On later visits, banners built during the first load are hidden by matching child
            // names to sprite names. Any exception in the loop is ignored.
            try
            {
                foreach (var item in GlobalGameManager.instance.Popup_banner_imageList)
                {
                    if (popupbanner_image_transform.transform.Find(item.name) != null)
                    {
                        popupbanner_image_transform.transform.Find(item.name).gameObject.SetActive(false);
                    }
                }

            }
            catch { }




            ToggleScreen(ScreenType.MAIN_MENU, true);


            // Unverified players get the main menu without a record fetch. Verified ones fetch
            // right away, or poll every two seconds until a connection appears.
            if (GlobalGameManager.instance.GetPlayerPersonalDetails().IsOtpVerified)
            {
                if (WebServices.instance.IsInternetAvailable())
                    FetchUserRecords();
                else
                    ToggleNetCheckRoutine(true);
            }

        }
    }
    public bool IsButtonLock()
    {
        return isButtonLock;
    }
    /// <summary>
    /// Unlike the private DestroyOldScreens, this does not skip screens that are hiding. A screen
    /// in its close animation still counts as active.
    /// </summary>
    bool IsScreenActive(ScreenType screenName)
    {
        UIScreenLayers requestedScreenLayer = GetScreenLayer(screenName);
        for (int i = 0; i < screenLayer[(int)requestedScreenLayer].childCount; i++)
        {
            GameObject g = screenLayer[(int)requestedScreenLayer].GetChild(i).gameObject;
            ScreenType activeScreenType = (ScreenType)g.GetComponent<ScreenScript>().GetScreenType();

            if (activeScreenType == screenName)
            {
                return true;
            }
        }
        return false;
    }
    public void LoadInGameScene()
    {
        StartCoroutine(WaitAndLoadScene());
    }
    /// <summary>
    /// Resumes a saved match. It marks the previous-match status, reads the RoomData JSON saved
    /// under PrefsKey.PreviousMatchDetails, stores it, copies its joiner flag and loads the game
    /// scene. An empty saved string, or a parse that yields null, logs an error and loads nothing.
    /// The status toggle has already run in those cases.
    /// </summary>
    public void OnClickOnCurrentGame()
    {
        GlobalGameManager.instance.TogglePreviousMatchStatus(true);
        RoomData data = new RoomData();
        string jsondata = PlayerPrefsData.GetString(PrefsKey.PreviousMatchDetails, "");
        if (jsondata.Length <= 0)
        {
            Debug.LogError("Null Reference excption found previous match details not found...");
            return;
        }
        data = JsonUtility.FromJson<RoomData>(jsondata);
        if (data == null)
        {
            Debug.LogError("Null Reference exception got null object while parsing previous match data.");
            return;
        }
        GlobalGameManager.instance.SetRoomData(data);


        GlobalGameManager.IsRoomJoiner = data.isRoomJoiner;
        LoadInGameScene();
    }
    void OnLoginFailed()
    {
    }
    /// <summary>
    /// Once progress reaches 0.8, the bar tweens to progress plus 0.1 over 0.1 seconds: 0.9 gives
    /// 1.0, and 0.95 targets 1.05, which the Image clamps to 1. Below 0.8 the reported progress is
    /// ignored. The bar creeps 0.1 up from its current fill, but only while that fill is at most
    /// 0.8, so 0.3 goes to 0.4 and 0.85 stays put.
    /// </summary>
    public void OnProgressBarUpdated(float progress, RequestType requestType)
    {

        if (progressBarImage != null)
        {
            if (progress >= 0.8f)
            {
                progressBarImage.DOFillAmount(progress + 0.1f, 0.1f);
            }
            else
            {
                float currentFillAmount = progressBarImage.fillAmount;
                if (currentFillAmount <= 0.8f)
                    progressBarImage.DOFillAmount(currentFillAmount + 0.1f, 0.1f);
            }
        }
    }
    /// <summary>
    /// Callback for every request this class sends through WebServices, branching on requestType.
    /// Login and GetAppVersion replies are checked for errors and empty bodies before parsing. The
    /// progress, device-id and referral branches parse the body straight away. Unknown types are
    /// only logged.
    /// </summary>
    public void OnServerResponseFound(RequestType requestType, string serverResponse, bool isShowErrorMessage, string errorMessage)
    {
        if (requestType == RequestType.Login)
        {
            // The fetching overlay is removed first on every Login reply, whether it succeeded or
            // failed.
            DestroyOldScreens(ScreenType.FETCHING_DATA);
            // On a transport or server error: show the message, start connection polling if the
            // network is gone, and drop the LOADING overlay before returning.
            if (isShowErrorMessage && errorMessage.Length > 0)
            {
                ShowMessage(errorMessage, OnLoginFailed, "OK");
                if (!WebServices.instance.IsInternetAvailable())
                {
                    ToggleNetCheckRoutine(true);
                }

                DestroyOldScreens(ScreenType.LOADING);
                return;
            }
            if (serverResponse.Length <= 0)
            {
                ShowMessage("Server is not responding please try again later.");
                DestroyOldScreens(ScreenType.LOADING);
                return;
            }
            if (serverResponse.Length > 0)
            {
                DestroyOldScreens(ScreenType.LOADING);
                JsonData obj = JsonMapper.ToObject(serverResponse);
                // The reply is a failure when "success" is anything other than "6" and "status" is
                // false. Every other combination is handled as a successful login.
                if (obj["success"].ToString() != "6" && obj["status"].Equals(false))
                {
                    string errMessage = "";
                    // The error text is taken from the "response" field when the raw reply
                    // contains the word response anywhere, and from "message" otherwise.
                    if (!serverResponse.Contains("response"))
                        errMessage = obj["message"].ToString();
                    else
                        errMessage = obj["response"].ToString();

                    Debug.LogError(errMessage);
                    // Failure texts are matched by substring. Blocked accounts get a contact
                    // dialog. Unverified ones go to registration step 2. A device mismatch starts
                    // UpdateDeviceID with the stored mobile number and password. Anything else
                    // logs out and returns to the login screen.
                    if (errMessage.Contains("User is blocked by admin"))
                    {
                        ShowMessage("Your record is obstructed by administrator please reach us to unblock your account.", () =>
                        {
                            Application.OpenURL(GlobalGameManager.instance.GetPortalURL());

                        }, () =>
                        {
                        }, "Contact Us", "Cancel");
                    }
                    else if (errMessage.Contains("User Not Verified"))
                    {
                        ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.REGISTRATION_SCREEN_2).ToString());
                    }
                    else if (errMessage.Contains("Device Id not matched"))
                    {
                        PlayerPersonalDetails details = GlobalGameManager.instance.GetPlayerPersonalDetails();
                        UpdateDeviceID(details.mobileNo, details.password);
                    }
                    else
                    {
                        GlobalGameManager.instance.LogOut();
                        UpdateAllText();
                        ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.LOGIN_SCREEN).ToString());
                        ShowMessage("Authorization failed " + obj["message"] + " please login again to continue");
                    }
                }
                else
                {
                    PlayerPersonalDetails details = GlobalGameManager.instance.GetPlayerPersonalDetails();
                    // USER_ID is set before the token coroutine starts, so savetocken, which reads
                    // it after five seconds, sees this login's id.
                    GlobalGameManager.USER_ID = int.Parse(obj["result"]["userId"].ToString());
                    if (!string.IsNullOrEmpty(GlobalGameManager.instance.firebasetoken))
                    {
                        StartCoroutine(savetocken(GlobalGameManager.instance.firebasetoken));
                    }

                    details.userName = obj["result"]["userName"].ToString();

                    details.emailId = obj["result"]["emailId"].ToString();
                    details.mobileNo = obj["result"]["mobile"].ToString();
                    details.countryName = obj["result"]["countryName"].ToString();
                    details.socialId = obj["result"]["socialId"].ToString();

                    if (obj["result"]["userProfile"] != null && obj["result"]["userProfile"].ToString().Length > 0)
                    {
                        details.userProfileImageUrl = obj["result"]["userProfile"].ToString();

                    }
                    else
                    {
                        details.userProfileImageUrl = "";
                    }

                    if (obj["result"]["referalCode"] != null && obj["result"]["referalCode"].ToString().Length > 0)
                    {
                        details.referralCode = obj["result"]["referalCode"].ToString();
                    }
                    // gamePoints[1] and winWallet fall back to "000" when the field is missing or
                    // empty.
                    if (obj["result"]["mainWallet"] == null || obj["result"]["mainWallet"].ToString().Length <= 0)
                        details.gamePoints[1] = "000";
                    else
                        details.gamePoints[1] = Utility.DeleteDecimals(obj["result"]["mainWallet"].ToString());


                    if (obj["result"]["winWallet"] == null || obj["result"]["winWallet"].ToString().Length <= 0)
                        details.winWallet = "000";
                    else
                        details.winWallet = Utility.DeleteDecimals(obj["result"]["winWallet"].ToString());


                    // A positive referral amount calls UpdateUserReferrAmount and returns early.
                    // This happens before the totals are computed, before the details are stored
                    // and before the texts and picture are updated. That request's reply sends a
                    // new Login, so this branch runs again with the refreshed record.
                    if (obj["result"]["referredAmt"] != null && obj["result"]["referredAmt"].ToString().Length > 0)
                    {
                        if (float.Parse(obj["result"]["referredAmt"].ToString()) > 0)
                        {
                            UpdateUserReferrAmount();
                            return;
                        }
                    }

                    // mainWallet and winWallet are assigned again with "0" fallbacks. The sum
                    // below therefore parses "0" rather than an empty string when a wallet is
                    // missing.
                    if (obj["result"]["mainWallet"] == null || obj["result"]["mainWallet"].ToString().Length <= 0)
                        details.mainWallet = "0";
                    else
                        details.mainWallet = Utility.DeleteDecimals(obj["result"]["mainWallet"].ToString());

                    if (obj["result"]["winWallet"] == null || obj["result"]["winWallet"].ToString().Length <= 0)
                        details.winWallet = "0";
                    else
                        details.winWallet = Utility.DeleteDecimals(obj["result"]["winWallet"].ToString());

                    // bonus2 is read only when the raw text contains it and the value is
                    // non-empty. Otherwise bonusCoins keeps its previous value.
                    if (serverResponse.Contains("bonus2") && obj["result"]["bonus2"] != null && obj["result"]["bonus2"].ToString().Length > 0)
                    {

                        details.bonusCoins =
                              float.Parse(obj["result"]["bonus2"].ToString());
                    }
                    Debug.Log("win wallete = " + details.winWallet);
                    Debug.Log("main wallete = " + details.mainWallet);

                    // Combined balance: mainWallet "150" and winWallet "50" give gamePoints[0] =
                    // "200". StartGame and ProcedToJoinRoom compare this figure with a room's
                    // entry cost.
                    details.gamePoints[0] = (float.Parse(details.mainWallet) + float.Parse(details.winWallet)).ToString();




                    GlobalGameManager.instance.SetPlayerPersonalDetails(details);

                    UpdateAllText();



                    // A join requested by StartGame is completed here, once the fresh balances
                    // have been stored.
                    if (isLoadInGame)
                    {
                        isLoadInGame = false;
                        ProcedToJoinRoom();
                    }
                    // The profile picture is requested on every successful login, even when a
                    // cached texture already exists.
                    WebServices.instance.DownloadImage(details.userProfileImageUrl, "userProfile", OnUserProfileDownloaded);
                }
            }
        }
        else if (requestType == RequestType.GetAppVersion)
        {
            // The reply is ignored when an error message came back or the body is empty. Only the
            // first entry of "result" is read.
            if (errorMessage.Length <= 0 && serverResponse.Length > 0)
            {
                JsonData obj = JsonMapper.ToObject(serverResponse);
                Debug.LogError("game update api calling responce = " + serverResponse + obj["result"][0]["maintainance"]);
                // When "maintainance" is "Yes", the server's maintenance text is shown and OK
                // quits the application.
                if (obj["result"][0]["maintainance"].ToString() == "Yes")
                {
                    ShowMessage(obj["result"][0]["maintainanceMsg"].ToString(), () =>
                    {
                        Application.Quit();
                    }, "OK");
                    return;
                }
                // An exact string comparison with Application.version. Any difference, older or
                // newer, is treated as an available update.
                if (obj["result"][0]["version"].ToString() == Application.version)
                {
                    Debug.Log("Version upto date.. ");
                    return;
                }
                // Before the dialog opens, Unity's cached asset bundles and every PlayerPrefs key
                // are erased, so this happens whichever button the player picks. Download opens
                // the portal and then quits; Cancel quits.
                Caching.ClearCache();
                PlayerPrefs.DeleteAll();
                ShowMessage("New app version found, please download latest version to continue.", () =>
                {
                    StartCoroutine(WaitAndCloseApplication());
                }, () =>
                {
                    Application.Quit();
                }, "Download", "Cancel");
            }
        }
        else if (requestType == RequestType.GetPlayerProgressData)
        {
            JsonData obj = JsonMapper.ToObject(serverResponse);
            // "success" only has to contain the character 1, so "1" and "10" both pass.
            if (!obj["success"].ToString().Contains("1"))
            {
                Debug.LogError("Unable to update player progress data raw data is empty");
                return;
            }
            string fileData = obj["data"][0]["playerProgress"].ToString();
            // Progress strings of ten characters or fewer are treated as empty and ignored.
            if (fileData.Length <= 10)
            {
                Debug.LogError("Unable to update player progress data raw data is empty");
                return;
            }
            // Every backslash is removed, turning escaped quotes into plain ones so the stored
            // JSON can be parsed.
            fileData = fileData.Replace("\\", "");
            //Parsing the raw json data
            GlobalGameManager.instance.SetPlayerProgressData(PlayerPrefsData.GetPlayerProgressData(fileData), false);
            UpdateLevel();
        }
        else if (requestType == RequestType.UpdateDeviceId)
        {
            JsonData obj = JsonMapper.ToObject(serverResponse);
            string successResponse = obj["message"].ToString();
            PlayerPersonalDetails details = GlobalGameManager.instance.GetPlayerPersonalDetails();
            // On a success message, a plain Login is sent with the same credentials and no
            // progress callback. Its reply lands in the Login branch above.
            if (successResponse.Contains("Device Id updated successfully"))
            {
                LoginData data = new LoginData();
                LoginType loginType = GlobalGameManager.instance.GetLoginType();
                data.email = loginType == LoginType.MOBILE ? details.mobileNo : details.socialId;
                data.password = loginType == LoginType.MOBILE ? details.password : details.socialId;
                data.LoginType = loginType == LoginType.MOBILE ? "phone" : "Facebook";
                data.deviceId = GlobalGameManager.instance.GetDeviceId();


                string jsonData = JsonMapper.ToJson(data);

                WebServices.instance.SendRequest(RequestType.Login, jsonData, true, true, OnServerResponseFound);
            }
            else
            {
                // On failure, the LOADING overlay is dropped without locking buttons, the login
                // screen opens, and IsOtpVerified is cleared on the details object.
                DestroyOldScreens(ScreenType.LOADING, false);
                ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.LOGIN_SCREEN).ToString());
                details.IsOtpVerified = false;
                var m = "";
                if (!serverResponse.Contains("response"))
                    m = obj["message"].ToString();
                else
                    m = obj["response"].ToString();


                if (m.Contains("User is blocked by admin"))
                {
                    MainMenuController.instance.ShowMessage(m + " Please contact us to unblock your account", () =>
                    {
                        Application.OpenURL(GlobalGameManager.instance.GetPortalURL());

                    }, () =>
                    {
                    }, "Contact Us", "Cancel");
                }
                else
                {
                    // Other failure texts are shown only when the request asked for error messages
                    // and the text is non-empty.
                    if (isShowErrorMessage && m.Length > 0)
                    {
                        MainMenuController.instance.ShowMessage(m);
                    }
                }
            }
        }
        else if (requestType == RequestType.UpdateReferredAmount)
        {
            // After the referral update replies, the player logs in again with the progress bar
            // callback attached. The Login branch then reloads all balances.
            instance.DestroyOldScreens(ScreenType.LOADING, false);

            PlayerPersonalDetails details = GlobalGameManager.instance.GetPlayerPersonalDetails();
            JsonData obj = JsonMapper.ToObject(serverResponse);
            LoginData data = new LoginData();
            LoginType loginType = GlobalGameManager.instance.GetLoginType();
            data.email = loginType == LoginType.MOBILE ? details.mobileNo : details.socialId;
            data.password = loginType == LoginType.MOBILE ? details.password : details.socialId;
            data.LoginType = loginType == LoginType.MOBILE ? "phone" : "Facebook";
            data.deviceId = GlobalGameManager.instance.GetDeviceId();


            string jsonData = JsonMapper.ToJson(data);
            WebServices.instance.SendRequest(RequestType.Login, jsonData, true, true, OnServerResponseFound, OnProgressBarUpdated);
        }
        else
        {
            Debug.LogError("Unexpected Request type found = " + requestType);
        }
    }
    /// <summary>
    /// Waits five seconds, then sends the push token. If USER_ID is set, the token is posted as a
    /// form with user_id and device_token to SERVER_URL plus "updateDeviceToken".
    /// </summary>
    IEnumerator savetocken(string tocken)
    {
        yield return new WaitForSeconds(5f);
        // While USER_ID is still 0, the token is only stored on GlobalGameManager and the submit
        // flag is set to false.
        if (GlobalGameManager.USER_ID != 0)
        {
            // The submit flag is set before the request goes out, and the response is not
            // inspected. The using block disposes the request once it completes.
            GlobalGameManager.instance.isfirebasetoken_submit = true;
            var form = new WWWForm();
            form.AddField("user_id", GlobalGameManager.USER_ID);
            form.AddField("device_token", tocken);
            using (UnityWebRequest www = UnityWebRequest.Post(GlobalGameManager.SERVER_URL + "updateDeviceToken", form))
            {
                yield return www.SendWebRequest();
            }
        }
        else
        {
            GlobalGameManager.instance.firebasetoken = tocken;
            GlobalGameManager.instance.isfirebasetoken_submit = false;
        }

    }
    /// <summary>
    /// Replaces the stored details with one of two fixed test accounts (index 1, or any other
    /// value) with an empty profile URL, then runs a normal record fetch with them.
    /// </summary>
    public void OnTestUserSelected(int index)
    {
        PlayerPersonalDetails details = GlobalGameManager.instance.GetPlayerPersonalDetails();
        if (index == 1)
        {
            details.emailId = "test.user2@mail.example";
            details.password = "TEST_PASSWORD";
            details.userProfileImageUrl = "";
        }
        else
        {
            details.emailId = "test.user1@mail.example";
            details.password = "TEST_PASSWORD";
            details.userProfileImageUrl = "";
        }
        FetchUserRecords();
    }
    /// <summary>
    /// Caches the downloaded texture, or the default profile sprite's texture when the download
    /// gave null. It then notifies an open profile screen and updates the menu's avatar.
    /// </summary>
    public void OnUserProfileDownloaded(Texture2D userProfileSprite)
    {
        if (userProfileSprite != null)
            GlobalGameManager.playerProfileImage = userProfileSprite;
        else
            GlobalGameManager.playerProfileImage = GlobalGameManager.instance.defaultUserProfileSprite.texture;


        if (PlayerProfileManager.instance != null)
            PlayerProfileManager.instance.OnProfileDownloaded();

        // Unity's overloaded comparison makes this false once the menu has been destroyed. A
        // download that finishes after a scene change therefore does not touch destroyed UI.
        if (this != null)
        {
            userProfileImage.transform.Find("Loading").gameObject.SetActive(false);
            userProfileImage.transform.Find("Mask/Photo").GetComponent<RawImage>().texture = GlobalGameManager.playerProfileImage;
        }
    }
    /// <summary>
    /// Finishes a join queued by StartGame once fresh balances arrive. Offline rooms, or rooms
    /// whose entry cost is at most gamePoints[0] (for example 100 against 250), load the game
    /// scene, provided a connection exists for online play. A cost of 300 against 250 offers to
    /// open the portal instead.
    /// </summary>
    private void ProcedToJoinRoom()
    {
        RoomData selectedRoomData = GlobalGameManager.instance.GetRoomDetails();
        if ((selectedRoomData.gameMode == GameMode.OFFLINE || float.Parse(selectedRoomData.requireAmountForEntry) <= float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0])))
        {
            if (selectedRoomData.gameMode != GameMode.OFFLINE && !WebServices.instance.IsInternetAvailable())
            {
                Debug.LogError("Internet connection not available");
                ShowMessage("Internet connection not available, please check your internet connection and try again.");
                return;
            }
            LoadInGameScene();
        }
        else
        {
            ShowMessage("You don't have enough coins to get into the room, so please buy some coins to start. You want to buy some coins?", () =>
            {
                Application.OpenURL(GlobalGameManager.instance.GetPortalURL());
            }, () =>
            {
                // NO BUTTON CALL
            }, "Yes", "No");
        }
    }
    /// <summary>
    /// Shows the ambience chosen on the ambience screen (SelectedAmbienceIndex) on the menu's icon.
    /// </summary>
    public void SetAmbienceIcon()
    {
        // The saved index must be a valid position in ambienceSprites, or the lookup throws.
        AmbienceSelected.sprite = ambienceSprites[PlayerPrefsData.GetInt(PrefsKey.SelectedAmbienceIndex, 0)];
    }
    public void SetBackground(Sprite spriteToAssign)
    {
        backgroundImage.sprite = spriteToAssign;
    }
    public void SetTableImageIcon()
    {
        // The table icon is read from SelectedTableIndex (default 0), which must be a valid
        // position in tableSprites.
        TableSelected.sprite = tableSprites[PlayerPrefsData.GetInt(PrefsKey.SelectedTableIndex, 0)];
    }
    /// <summary>
    /// Single-button popup. okButtonText travels in the yes-text slot, which SpawnScreen hands to
    /// ShowSingleButtonPopUp. Messages are shown without locking buttons. While a MESSAGE screen is
    /// visible and not hiding, ToggleScreen gets 0 and the new text is not displayed.
    /// </summary>
    public void ShowMessage(string messageToShow, Action callBackMethod = null, string okButtonText = "OK")
    {
        ToggleScreen(ScreenType.MESSAGE, true, false, messageToShow, false, true, callBackMethod, null, null, okButtonText);
    }
    /// <summary>
    /// Two-button popup. Both callbacks are handed to MessageScript.ShowDualButtonPopUp together
    /// with the button labels.
    /// </summary>
    public void ShowMessage(string messageToShow, Action onClickOnYes, Action onClickOnNo, string yesButtonText = "Yes", string noButtontext = "No")
    {
        ToggleScreen(ScreenType.MESSAGE, true, false, messageToShow, false, false, null, onClickOnYes, onClickOnNo, yesButtonText, noButtontext);
    }
    /// <summary>
    /// Instantiates screens[(int)screenType] under the layer's parent and tells its ScreenScript to
    /// show. Then it applies per-type setup: message text and buttons, the registration step
    /// carried in messageToShow, the fetching overlay's progress bar, or the splash logo.
    /// </summary>
    void SpawnScreen(ScreenType screenType, UIScreenLayers uiLayer, string messageToShow, bool isShowSingleButtonPopUp = true, Action onClickOnMessageOkButton = null, Action onClickOnMessageYesButton = null, Action onClickOnMessageNoButton = null, string messagePopUpYesButtonText = "", string messagePopUpNoButtonText = "")
    {
        GameObject newScreen = Instantiate(screens[(int)screenType], screenLayer[(int)uiLayer]);
        newScreen.GetComponent<ScreenScript>().ToggleScreen(true, false);

        //Set message for message screen.
        if (screenType == ScreenType.MESSAGE)
        {
            if (isShowSingleButtonPopUp)
            {
                newScreen.GetComponent<MessageScript>().ShowSingleButtonPopUp(messageToShow, onClickOnMessageOkButton, messagePopUpYesButtonText);
            }
            else
            {
                newScreen.GetComponent<MessageScript>().ShowDualButtonPopUp(messageToShow, onClickOnMessageYesButton, onClickOnMessageNoButton, messagePopUpYesButtonText, messagePopUpNoButtonText);
            }
        }
        else if (screenType == ScreenType.REGISTRATION)
        {
            newScreen.GetComponent<RegistrationManager>().ShowScreen(messageToShow);
        }
        else if (screenType == ScreenType.FETCHING_DATA)
        {
            // Caches the new fetching overlay's bar for FetchUserRecords and OnProgressBarUpdated.
            // It is replaced each time this screen type spawns.
            progressBarImage = newScreen.transform.Find("BarBg/Bar").GetComponent<Image>();
        }
        else if (screenType == ScreenType.SPLASH)
        {
            // The splash "Icon" image gets one of three logos according to
            // GlobalGameManager.gamePackage.
            if (GlobalGameManager.instance.gamePackage == GamePackage.ThunderForceRummy)
            {
                var k = newScreen.transform.Find("Icon").gameObject.GetComponent<Image>();

                k.sprite = thunderLogo;
            }
            else if (GlobalGameManager.instance.gamePackage == GamePackage.RockRummy)
            {
                var k = newScreen.transform.Find("Icon").gameObject.GetComponent<Image>();

                k.sprite = rockLogo;
            }
            else
            {
                var k = newScreen.transform.Find("Icon").gameObject.GetComponent<Image>();
                k.sprite = fairLogo;
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {

        // Banner setup runs in its own coroutine and waits until GlobalGameManager has loaded
        // every banner sprite.
        StartCoroutine(change_target_start_());
        SoundManager.instance.ToggleBgMusic(true);
        ToggleCurrentGamePopUp(false);
        // gamehide is shown now and hidden again by Init 0.2 seconds later.
        gamehide.SetActive(true);

        Invoke("Init", 0.2f);

        // Start spawns one previous-game checker immediately. CheckInternetConnectivity adds
        // another when the connection comes back.
        CheckPreviousGameAvailable();


        // The clock first updates after 0.1 seconds and then every 60 seconds from that point, not
        // on minute boundaries. The displayed minute can therefore trail the real one by up to a
        // minute.
        InvokeRepeating("UpdateCurrentTime", 0.1f, 60);

        SetTableImageIcon();
        SetAmbienceIcon();

        // On first load with a cached picture, the method returns here and skips the offline
        // message. WaitAndHideSplashScreen later starts polling if the network is missing.
        if (GlobalGameManager.isFirstTimeLoading)
        {
            if (GlobalGameManager.playerProfileImage != null)
            {
                userProfileImage.transform.Find("Mask/Photo").GetComponent<RawImage>().texture = GlobalGameManager.playerProfileImage;
                return;
            }
        }
        else
        {
            if (GlobalGameManager.playerProfileImage != null)
            {
                userProfileImage.transform.Find("Mask/Photo").GetComponent<RawImage>().texture = GlobalGameManager.playerProfileImage;
            }
        }

        if (UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
        {
            MainMenuController.instance.ShowMessage("PLease check your internet Connection!", null, "OK");
            return;
        }
    }
    /// <summary>
    /// Validates and starts a room. Friend games copy the joiner flag and mode onto the room.
    /// Online rooms need a verified login, enough coins and a connection. When everything passes,
    /// the room is stored and the game scene loads.
    /// </summary>
    public void StartGame(RoomData room)
    {
        if (GlobalGameManager.instance.GetGameMode() == GameMode.PLAY_WITH_FRIENDS)
        {
            room.isRoomJoiner = GlobalGameManager.IsRoomJoiner;
            room.gameMode = GameMode.PLAY_WITH_FRIENDS;
            GlobalGameManager.instance.SetGameMode(GameMode.PLAY_WITH_FRIENDS);
        }

        // Offline rooms skip both the login and the coin check.
        if (room.gameMode != GameMode.OFFLINE && !GlobalGameManager.instance.GetPlayerPersonalDetails().IsOtpVerified)
        {
            ShowMessage(Constants.PLEASE_LOGIN_MESSAGE, () =>
            {
                ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.LOGIN_SCREEN).ToString());
            }, () =>
            {
                ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.REGISTRATION_SCREEN_1).ToString());
            }, "Login", "Register");
            return;
        }
        Debug.LogError(room.requireAmountForEntry);
        // Example: requireAmountForEntry "100" with gamePoints[0] "250" proceeds, while "300"
        // against "250" opens the buy-coins dialog. Both strings must parse as floats.
        if (room.gameMode == GameMode.OFFLINE || float.Parse(room.requireAmountForEntry) <= float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0]))
        {
            if (room.gameMode != GameMode.OFFLINE && !WebServices.instance.IsInternetAvailable())
            {
                Debug.LogError("Internet connection not available");
                ShowMessage("Internet connection not available, please check your internet connection and try again.");
                return;
            }
            GlobalGameManager.instance.SetRoomData(room);
            // Set before loading, so the next Login reply finishes the join through
            // ProcedToJoinRoom.
            isLoadInGame = true;            
            LoadInGameScene();
        }
        else
        {
            ShowMessage("You don't have enough coins to get into the room, so please buy some coins to start. You want to buy some coins?", () =>
            {
                // Yes opens PAYMENT and then hides ROOM_SELECTION. Because hiding goes through
                // DestroyOldScreens, every other visible LAYER_4 screen is hidden as well.
                ToggleScreen(ScreenType.PAYMENT, true);
                ToggleScreen(ScreenType.ROOM_SELECTION, false);
            }, () =>
            {
                // NO BUTTON CALL
            }, "Yes", "No");
        }
    }
    /// <summary>
    /// Each call cancels a pending unlock first, so repeated locks extend the lock. A lock at 0 s
    /// and another at 0.3 s unlock at 0.8 s. Passing false unlocks immediately.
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
    /// <summary>
    /// false hides both popups. true shows the running-game popup with its table name when a game
    /// is flagged. Otherwise it plays the no-game animation, unless one is already running.
    /// </summary>
    public void ToggleCurrentGamePopUp(bool isShow)
    {
        if (!isShow)
        {
            runningGameObject.SetActive(false);
            noGameObject.SetActive(false);
            return;
        }
        if (isRunningGameAvailable)
        {
            runningGameObject.SetActive(true);
            runningGameObject.transform.Find("Text").GetComponent<Text>().text = runningGameName;
        }
        else
        {
            if (!isShowingNoGameScreenAnimation)
                StartCoroutine(WaitAndShowNoGameScreen());
        }
    }
    /// <summary>
    /// Starts or stops the two-second CheckInternetConnectivity poll. The IsInvoking checks keep a
    /// second InvokeRepeating from stacking and make stopping safe to call when nothing is
    /// scheduled.
    /// </summary>
    void ToggleNetCheckRoutine(bool isShow)
    {
        if (isShow)
        {
            if (!IsInvoking("CheckInternetConnectivity"))
            {
                InvokeRepeating("CheckInternetConnectivity", 2f, 2f);
            }
        }
        else
        {
            if (IsInvoking("CheckInternetConnectivity"))
            {
                CancelInvoke("CheckInternetConnectivity");
            }
        }
    }
    /// <summary>
    /// Records whether a game is running, and its table name, for the next
    /// ToggleCurrentGamePopUp(true). Passing false also hides both popups immediately.
    /// </summary>
    public void ToggleRuningGame(bool isShow, string tableName = "Game")
    {
        isRunningGameAvailable = isShow;
        this.runningGameName = tableName;
        if (!isShow)
        {
            runningGameObject.SetActive(false);
            noGameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Single entry point for showing or hiding a layered screen. It optionally locks buttons,
    /// defers registration hiding while RegistrationManager still has work, and otherwise acts on
    /// the result of the private DestroyOldScreens. The message and button arguments are only used
    /// when a MESSAGE screen is spawned.
    /// </summary>
    public void ToggleScreen(ScreenType screenType, bool isShow, bool isLockScreen = true, string messageToShow = "", bool isAvoidDestroy = false, bool isShowSingleButtonPopUp = true, Action onClickOnMessageOkButton = null, Action onClickOnMessageYesButton = null, Action onClickOnMessageNoButton = null, string messagePopUpYesButtonText = "", string messagePopUpNoButtonText = "")
    {
        UIScreenLayers requestedScreenLayer = GetScreenLayer(screenType);
        if (isLockScreen)
        {
            ToggleButtonLock(true);
        }

        //REGISTRATION FIX WHEN HIDING FROM MAIN MEKNU INVOLVE SOME PROCESS.
        if (screenType == ScreenType.REGISTRATION && !isShow && RegistrationManager.instance != null && RegistrationManager.instance.DestroyAllScreen())
        {
            // When registration is being hidden and a manager exists, DestroyAllScreen is called.
            // While it returns true, the whole request is retried after 0.2 seconds. It sits last
            // in the condition, so it is only called in that case.
            StartCoroutine(WaitForAnimationToEnd(screenType, isShow, isLockScreen, messageToShow, isAvoidDestroy, isShowSingleButtonPopUp, onClickOnMessageOkButton, onClickOnMessageYesButton, onClickOnMessageNoButton, messagePopUpYesButtonText, messagePopUpNoButtonText));
            return;
        }
        // 0 leaves things as they are. 1 means other screens on the layer have just been told to
        // hide. 2 means nothing on the layer is visible.
        int result = DestroyOldScreens(requestedScreenLayer, screenType, isShow, messageToShow, isAvoidDestroy);

        //check whether any other screen is active or not

        if (result == 0)//matching screen found already so dont do anything.
        {

        }
        else if (result == 1)//wait for other screen to destroy
        {
            // The retry calls this method again with identical arguments. It runs the full check
            // again and locks again when isLockScreen is true.
            StartCoroutine(WaitForAnimationToEnd(screenType, isShow, isLockScreen, messageToShow, isAvoidDestroy, isShowSingleButtonPopUp, onClickOnMessageOkButton, onClickOnMessageYesButton, onClickOnMessageNoButton, messagePopUpYesButtonText, messagePopUpNoButtonText));
        }
        else if (result == 2)//no other screen active just create a new screen
        {
            if (!isShow)
            {
                //screen is not showing when there is no other screen in that layer. So just return
                if (requestedScreenLayer == UIScreenLayers.LAYER_3)
                {
                    // LAYER_3 screens are toggled on the screens entry itself rather than on a
                    // spawned copy, both when hiding here and when showing below.
                    screens[(int)screenType].GetComponent<ScreenScript>().ToggleScreen(false, false);
                }
                return;
            }
            if (requestedScreenLayer != UIScreenLayers.LAYER_3)
            {
                SpawnScreen(screenType, requestedScreenLayer, messageToShow, isShowSingleButtonPopUp, onClickOnMessageOkButton, onClickOnMessageYesButton, onClickOnMessageNoButton, messagePopUpYesButtonText, messagePopUpNoButtonText);
            }
            else
            {
                screens[(int)screenType].SetActive(true);
                screens[(int)screenType].GetComponent<ScreenScript>().ToggleScreen(true, false);
            }
        }
    }
    /// <summary>
    /// Invoked 0.5 seconds after a lock by ToggleButtonLock.
    /// </summary>
    void UnlockButtonEvents()
    {
        isButtonLock = false;
    }



    /// <summary>
    /// Checked every frame. The C key deletes every PlayerPrefs key and logs whether the settings
    /// key still exists.
    /// </summary>
    private void Update()
    {

        if (Input.GetKeyDown(KeyCode.C))
        {
            PlayerPrefs.DeleteAll();
            Debug.Log(PlayerPrefsData.HasKey(PrefsKey.Settings));
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                string currentSceneName = GlobalGameManager.instance.GetSceneName().ToString();
            }
        }
    }
    /// <summary>
    /// Refreshes the user id, coin total, name and referral code from the stored details. A null
    /// gamePoints[0] is shown as the formatted empty string.
    /// </summary>
    public void UpdateAllText()
    {
        PlayerPersonalDetails details = GlobalGameManager.instance.GetPlayerPersonalDetails();
        UserIDText.text = "ID : " + GlobalGameManager.USER_ID;
        coinText.text = Utility.ConvertAmountText(details.gamePoints[0] ?? "");
        userName.text = details.userName;
        ReferralCodeText.text = details.referralCode;
    }
    /// <summary>
    /// Waits until GlobalGameManager reports a banner count above zero, then until that many
    /// sprites are loaded. If the count stays at 0, it keeps waiting. On the first load of the
    /// session it builds one named banner per sprite, then clears the first-load flag so later
    /// menus skip building.
    /// </summary>
    public IEnumerator change_target_start_()
    {
        yield return new WaitUntil(() => GlobalGameManager.instance.all_Popup_banner > 0);

        Debug.Log("calling from change target" + GlobalGameManager.instance.all_Popup_banner + " images count = " + GlobalGameManager.instance.Popup_banner_imageList.Count);
        yield return new WaitUntil(() => GlobalGameManager.instance.Popup_banner_imageList.Count == GlobalGameManager.instance.all_Popup_banner);



        foreach (var item in GlobalGameManager.instance.Popup_banner_imageList)
        {
            if (GlobalGameManager.isFirstTimeLoading_popup)
            {
                var tppbannerimg = Instantiate(instance.popupbanner_image_prefab, instance.popupbanner_image_transform.transform);
                tppbannerimg.GetComponent<Image>().sprite = item;
                tppbannerimg.name = item.name;
                Debug.LogError("banner image from mainmenu = " + tppbannerimg.name);
            }

        }


        GlobalGameManager.isFirstTimeLoading_popup = false;

    }
    /// <summary>
    /// Formats the local 24-hour time with zero padding. At 9:05 the hour "9" becomes "09" and the
    /// minute "5" becomes "05", giving "09:05".
    /// </summary>
    void UpdateCurrentTime()
    {
        string min = "" + DateTime.Now.Minute;
        string hr = "" + DateTime.Now.Hour;
        if (min.Length <= 1)
        {
            min = "0" + min;
        }
        if (hr.Length <= 1)
        {
            hr = "0" + hr;
        }
        currentTimeText.text = hr + ":" + min;
    }
    /// <summary>
    /// Asks whether to take over the session from another device. Yes sends UpdateDeviceId with
    /// this device's details and shows LOADING; the reply is handled in OnServerResponseFound. No
    /// logs out and opens the login screen.
    /// </summary>
    public void UpdateDeviceID(string mobile, string password)
    {
        instance.ShowMessage("This account is already used on a different device. Do you want to close another session of your device and start with this app?", () =>
        {
            UpdateDeviceIdData data = new UpdateDeviceIdData();
            LoginType loginType = GlobalGameManager.instance.GetLoginType();
            data.email = mobile;

            data.password = loginType == LoginType.MOBILE ? password : GlobalGameManager.instance.GetPlayerPersonalDetails().socialId;
            // LoginType is sent as "phone" for every login type, while the password falls back to
            // the social id for non-phone logins.
            data.LoginType = "phone";
            data.deviceId = GlobalGameManager.instance.GetDeviceId();
            data.playerId = "playerID";
            // An empty device name is sent as "Undefined".
            if (SystemInfo.deviceName != "")
                data.deviceName = SystemInfo.deviceName;
            else
                data.deviceName = "Undefined";
            data.deviceOs = SystemInfo.operatingSystem;
            data.deviceRam = SystemInfo.systemMemorySize.ToString();
            data.deviceModel = SystemInfo.deviceModel;
            data.deviceProcessor = SystemInfo.processorType;

            string jsonData = JsonMapper.ToJson(data);

            instance.ToggleScreen(ScreenType.LOADING, true);
            WebServices.instance.SendRequest(RequestType.UpdateDeviceId, jsonData, true, true, OnServerResponseFound);
        }, () =>
        {
            GlobalGameManager.instance.LogOut();
            UpdateAllText();
            ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.LOGIN_SCREEN).ToString());
        }, "Yes", "No");
    }
    /// <summary>
    /// Utility.GetUserLevel returns the level, progress and target. [3, 40, 100] shows "Level : 3"
    /// and fills the bar to 0.4. The float casts avoid integer division, which would give 0 here.
    /// </summary>
    public void UpdateLevel()
    {
        if (levelBar == null)
        {
            Debug.LogError("Null Reference Exception found Level bar is null");
            return;
        }
        int[] userLevel = Utility.GetUserLevel(GlobalGameManager.instance.GetPlayerPrgressData());
        levelBar.transform.Find("Text").GetComponent<Text>().text = "Level : " + userLevel[0];
        levelBar.transform.Find("Bar").GetComponent<Image>().fillAmount = (float)userLevel[1] / (float)userLevel[2];
    }
    /// <summary>
    /// Performs the same avatar update as OnUserProfileDownloaded, without the texture fallback or
    /// the destroyed-object check.
    /// </summary>
    public void UpdateUserProfile()
    {
        userProfileImage.transform.Find("Loading").gameObject.SetActive(false);
        userProfileImage.transform.Find("Mask/Photo").GetComponent<RawImage>().texture = GlobalGameManager.playerProfileImage;
    }
    /// <summary>
    /// Builds the body by concatenation: USER_ID 42 gives {"userId":"42"}. It shows LOADING and
    /// sends UpdateReferredAmount; the reply triggers a fresh Login.
    /// </summary>
    void UpdateUserReferrAmount()
    {
        Debug.LogError("Updating Referal Amount");
        string json = "{\"userId\":\"" + GlobalGameManager.USER_ID + "\"}";
        instance.ToggleScreen(ScreenType.LOADING, true);
        WebServices.instance.SendRequest(RequestType.UpdateReferredAmount, json, true, true, OnServerResponseFound);

    }
    #endregion
    #region Custom Coroutines

    /// <summary>
    /// Opens the portal URL, waits one second, then quits the application.
    /// </summary>
    IEnumerator WaitAndCloseApplication()
    {
        Application.OpenURL(GlobalGameManager.instance.GetPortalURL());
        yield return new WaitForSeconds(1);
        Application.Quit();
    }
    /// <summary>
    /// Keeps the splash for two seconds, hides it and waits another half second. Unverified players
    /// are logged out and sent to the login screen. Verified players get the main menu, plus a
    /// record fetch or a connection poll.
    /// </summary>
    IEnumerator WaitAndHideSplashScreen()
    {
        yield return new WaitForSeconds(2);
        DestroyOldScreens(ScreenType.SPLASH);
        yield return new WaitForSeconds(0.5f);
        if (!GlobalGameManager.instance.GetPlayerPersonalDetails().IsOtpVerified)
        {
            GlobalGameManager.instance.LogOut();
            UpdateAllText();
            ToggleScreen(ScreenType.REGISTRATION, true, false, ((int)ScreenState.LOGIN_SCREEN).ToString());
        }
        else
        {
            ToggleScreen(ScreenType.MAIN_MENU, true);
            if (!WebServices.instance.IsInternetAvailable())
            {
                ToggleNetCheckRoutine(true);
            }
            else
            {
                FetchUserRecords();
            }
        }
    }
    /// <summary>
    /// Hides every LAYER_1 screen and waits a frame. It then shows LOADING, hides that overlay
    /// again with isAvoidDestroy true while releasing the button lock, and asks GlobalGameManager
    /// to load the GamePlay scene.
    /// </summary>
    IEnumerator WaitAndLoadScene()
    {
        DestroyOldScreens(UIScreenLayers.LAYER_1);
        yield return new WaitForSeconds(0);
        ToggleScreen(ScreenType.LOADING, true);
        DestroyOldScreens(ScreenType.LOADING, false, true);
        GlobalGameManager.instance.LoadScene(GameScenes.GamePlay);
    }
    /// <summary>
    /// Remembers the popup's scale and grows it from zero with an OutBack ease over 0.3 seconds.
    /// After two seconds it shrinks it with InBack, and after another half second it restores the
    /// original scale and deactivates it. Restoring the scale means the next run starts from the
    /// right target size.
    /// </summary>
    IEnumerator WaitAndShowNoGameScreen()
    {
        isShowingNoGameScreenAnimation = true;
        Vector3 targetScale = noGameObject.transform.localScale;
        noGameObject.transform.localScale = Vector3.zero;
        noGameObject.SetActive(true);
        noGameObject.transform.DOScale(targetScale, 0.3f).SetEase(Ease.OutBack);
        yield return new WaitForSeconds(2);
        noGameObject.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack);
        yield return new WaitForSeconds(0.5f);
        noGameObject.transform.localScale = targetScale;
        noGameObject.SetActive(false);
        isShowingNoGameScreenAnimation = false;
    }
    /// <summary>
    /// Delay used by ToggleScreen for deferred requests. After 0.2 seconds it replays ToggleScreen
    /// with exactly the arguments it was given, and the defaults match ToggleScreen's own.
    /// </summary>
    IEnumerator WaitForAnimationToEnd(ScreenType screenType, bool isShow, bool isLockScreen = true, string messageToShow = "", bool isAvoidDestroy = false, bool isShowSingleButtonPopUp = true, Action onClickOnMessageOkButton = null, Action onClickOnMessageYesButton = null, Action onClickOnMessageNoButton = null, string messagePopUpYesButtonText = "", string messagePopUpNoButtonText = "")
    {

        yield return new WaitForSeconds(0.2f);
        ToggleScreen(screenType, isShow, isLockScreen, messageToShow, isAvoidDestroy, isShowSingleButtonPopUp, onClickOnMessageOkButton, onClickOnMessageYesButton, onClickOnMessageNoButton, messagePopUpYesButtonText, messagePopUpNoButtonText);
    }
    #endregion
}
