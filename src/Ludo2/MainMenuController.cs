/*
 * Runs the main menu scene. It spawns screen prefabs into layered parent transforms, routes popups
 * and registration subscreens through a single ShowScreen entry, and handles replies for login,
 * device takeover, progress data, version, maintenance, referral balance and settings in one
 * callback. On start it either removes the splash a frame later or goes straight to
 * OnSplashScreenDestroy. That method checks the game version, then calls FetchUserData when a user
 * id is stored, or opens the Login subscreen when it is empty. FetchUserData stores
 * isUpdateCoinsOnly and loginSuccessCallBackMethod in fields that the later Login reply reads, so
 * a second call before that reply replaces both values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

namespace Ludo2
{
    /// <summary>
    /// Awake assigns the static instance every time, so the most recently awakened controller is
    /// the one other scripts reach through MainMenuController.instance.
    /// </summary>
    public class MainMenuController : MonoBehaviour
    {
        /// <summary>
        /// Raised only after a successful Login reply, and it carries the mainWallet string, not
        /// the summed coins value.
        /// </summary>
        public static event UpdateBalance UpdateBalanceEvent;
        public static MainMenuController instance;
        [Header("UI Related Things")]
        public Canvas canvas;
        /// <summary>
        /// Indexed by (int)MainMenuScreens in SpawnScreen, so the prefab order must match the enum
        /// order exactly.
        /// </summary>
        public GameObject[] screens;
        /// <summary>
        /// Indexed by (int)ScreenLayers. GetDestroyableScreen scans from the last entry down, so
        /// higher indexes count as the layers drawn on top.
        /// </summary>
        public Transform[] screenLayers;
        public KYCScreens defaultKycScreen;

        /// <summary>
        /// When assigned, a copy is instantiated under this object's parent each time
        /// OnSplashScreenDestroy runs.
        /// </summary>
        public GameObject previousGameCheckObject;

        /// <summary>
        /// Set true by ShowScreen through ToggleButtonLock and cleared 0.5 seconds later; other
        /// scripts read it through ISButtonLock.
        /// </summary>
        bool isButtonLock = false;

        public bool isComeFromRedeem;

        /// <summary>
        /// Filled from referredAmt in a Login or UpdateDeviceId reply and kept in this field, so
        /// the later UpdateReferBalance reply can add the same amount to the wallet.
        /// </summary>
        private float refferAmount = 0;
        /// <summary>
        /// Written by FetchUserData and read when the Login reply arrives; when true, the reply
        /// runs loginSuccessCallBackMethod.
        /// </summary>
        private bool isUpdateCoinsOnly;
        private Action loginSuccessCallBackMethod;
        /// <summary>
        /// Prevents WaitAndCheckNetworkConnection from being started while another copy is still
        /// polling.
        /// </summary>
        private bool isCheckingNetworkConnection = false;

        public delegate void UpdateBalance(string coin);

        private void Awake()
        {
            // Set in Awake so it is available before any Start method that uses
            // MainMenuController.instance.
            instance = this;
            if (canvas != null)
            {
                // Switches the canvas to camera space, so it renders through the scene's main
                // camera.
                canvas.worldCamera = Camera.main;
                canvas.renderMode = RenderMode.ScreenSpaceCamera;
            }
        }
        void Start()
        {
            SoundManager.instance.UpdateSounds(false);
            // On the first open of the game the profile picture is fetched and the splash is
            // removed a frame later; on later returns to this scene the splash step is skipped.
            if (GlobalGameManager.instance.IsGameJustOpened())
            {

                DownloadUserProfilePicture();
                StartCoroutine(WaitAndDestroySplash());
            }
            else
            {
                OnSplashScreenDestroy();
            }
            // Maintenance and settings are requested on every Start whether or not a user is
            // stored; both replies are handled in OnServerResponseFound.
            WebServices.instance.SendRequest(RequestType.GetMaintenance, "{}", true, true, OnServerResponseFound);
            WebServices.instance.SendRequest(RequestType.GetSettings, "{}", true, true, OnServerResponseFound);
        }

        /// <summary>
        /// Sets GlobalGameManager.userProfileSprite. It first uses a bundled sprite where one
        /// applies, then replaces it when the download callback returns a non-null sprite. For
        /// LoginType.facebook with an empty socialId, only the bundled default is used.
        /// </summary>
        public void DownloadUserProfilePicture()
        {
            PlayerPersonalDetails playerPersonalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
            if (playerPersonalDetails.loginType == LoginType.facebook)
            {
                if (playerPersonalDetails.socialId.Length > 0)
                {
                    // Prefers the imageUrl stored from the server's userProfile field and builds a
                    // URL from socialId only when imageUrl is empty.
                    string urlToDownload = (!string.IsNullOrEmpty(playerPersonalDetails.imageUrl)) ?
                        playerPersonalDetails.imageUrl : "http://graph.facebook.com/" + GlobalGameManager.instance.GetPlayerPersonalDetails().socialId + "/picture?type=large";
                    // The callback runs after the download finishes, so it refreshes the menu
                    // picture only if a MenuHandller exists at that moment.
                    WebServices.instance.DownloadImage_banner(urlToDownload, LoginType.facebook.ToString(), (Sprite downloadedSprite, string imageName) => {
                        if (downloadedSprite != null)
                        {
                            downloadedSprite.name = imageName;
                            GlobalGameManager.userProfileSprite = downloadedSprite;
                            if (MenuHandller.instance != null)
                            {
                                MenuHandller.instance.UpdateProfilePic();
                            }
                        }
                    });
                }
                else
                {
                    GlobalGameManager.userProfileSprite = Resources.Load<Sprite>("user_icon/user");
                }
            }
            else
            {
                // The name refers to a sprite under Resources/user_icon. UpdatePlayerProgressData
                // fills it with "user" or the facebook enum name when it is empty.
                string playerProfileProfilePictureName = GlobalGameManager.instance.GetPlayerProgressData().profilePicture;
                if (playerProfileProfilePictureName.Length > 0)
                {
                    GlobalGameManager.userProfileSprite = Resources.Load<Sprite>("user_icon/" + playerProfileProfilePictureName);
                }
                else
                {
                    GlobalGameManager.userProfileSprite = Resources.Load<Sprite>("user_icon/user");
                }
                // Uses the same URL choice as the facebook branch, so a local login still tries to
                // download imageUrl after the bundled sprite has been set.
                string urlToDownload = (!string.IsNullOrEmpty(playerPersonalDetails.imageUrl)) ?
                   playerPersonalDetails.imageUrl : "http://graph.facebook.com/" + GlobalGameManager.instance.GetPlayerPersonalDetails().socialId + "/picture?type=large";
                print("isprofile url download "+ urlToDownload);
                WebServices.instance.DownloadImage_banner(urlToDownload, LoginType.facebook.ToString(), (Sprite downloadedSprite, string imageName) => {
                    if (downloadedSprite != null)
                    {
                        downloadedSprite.name = imageName;
                        GlobalGameManager.userProfileSprite = downloadedSprite;
                        if (MenuHandller.instance != null)
                        {
                            MenuHandller.instance.UpdateProfilePic();
                        }
                    }
                });
            }
            // This refresh runs at once and shows whatever sprite is set now; the download
            // callbacks refresh again later if they succeed.
            if (MenuHandller.instance != null)
            {
                MenuHandller.instance.UpdateProfilePic();
            }
        }

        /// <summary>
        /// Decides where the player goes after the splash: a stored non-empty userId leads to a
        /// login refresh and then either the in-game load hook or the main menu, and an empty
        /// userId leads to the Login subscreen.
        /// </summary>
        void OnSplashScreenDestroy()
        {
            GlobalGameManager.instance.GetPlayerPersonalDetails();
            checkGameVersion();
            if (previousGameCheckObject != null)
            {
                Instantiate(previousGameCheckObject, transform.parent);
            }
            // An empty userId means no stored session, so the player is sent to the Login
            // subscreen instead of fetching data.
            if (GlobalGameManager.instance.GetPlayerPersonalDetails().userId != "")
            {
                FetchUserData();
                // When IsLoadLudo is set, the OnSceneLoaded hook runs instead of opening the main
                // menu; FetchUserData has already been sent in both cases.
                if (GlobalGameManager.instance.IsLoadLudo)
                {
                    GlobalGameManager.instance.OnSceneLoaded?.Invoke();
                }
                else
                {

                    ShowScreen(MainMenuScreens.MainMenu);
                }
            }
            else
            {

                ShowRegistrionSubScreen(RegistrationScreens.Login);
            }
        }

        public void checkGameVersion()
        {
            WebServices.instance.SendRequest(RequestType.GetGameVersion, "{}", true, true, OnServerResponseFound);
        }

        /// <summary>
        /// A zero-second wait still resumes no earlier than the next frame, so the splash is
        /// removed, and OnSplashScreenDestroy runs, on later frames rather than inside Start.
        /// </summary>
        IEnumerator WaitAndDestroySplash()
        {
            yield return new WaitForSeconds(0f);
            DestroyScreen(MainMenuScreens.Splash);
            yield return new WaitForSeconds(0f);
            OnSplashScreenDestroy();
        }
        /// <summary>
        /// Used by ShowScreen when the layer already held other screens: they are toggled off this
        /// frame and the new screen is spawned on a later frame.
        /// </summary>
        IEnumerator WaitAndShowScreen(MainMenuScreens screenName, object[] otherParameters)
        {
            yield return new WaitForSeconds(0f);
            ShowScreen(screenName, otherParameters);
        }
        public void UpdateAllTexts()
        {
            if (MenuHandller.instance != null)
            {
                MenuHandller.instance.UpdateText();
            }
        }
        /// <summary>
        /// Acts on the status code from CheckPreviousScreenStatus. Code 2 means a screen of the
        /// same type is already on the layer, so nothing new is spawned. Code 1 means other screens
        /// were toggled off and the spawn is deferred. Code 0 means the layer was empty and the
        /// screen spawns at once. For example, a second ShowMessage while a Message popup exists
        /// returns 2, so the second text is not shown.
        /// </summary>
        public void ShowScreen(MainMenuScreens screenName, object[] otherParameters = null)
        {
            // The 0.5-second lock starts even when status 2 causes an early return.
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
            else
            {
                SpawnScreen(screenName, otherParameters);
            }
        }

        void SpawnScreen(MainMenuScreens screenName, object[] otherParameters)
        {
            // The prefab comes from screens by enum index and its parent is the layer that
            // GetScreenLayer picks for it.
            GameObject screenToShow = Instantiate(screens[(int)screenName], screenLayers[(int)GetScreenLayer(screenName)]);
            screenToShow.GetComponent<ScreenScript>().ToggleScreen(true);
            // otherParameters must follow the layouts built by ShowMessage and
            // ShowRegistrionSubScreen, because each slot is cast by position. Message expects
            // index 0 as the single/dual flag and then the text, the callbacks and the button
            // labels. Registration expects a RegistrationScreens value at index 0.
            if (screenName == MainMenuScreens.Message)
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
            else if (screenName == MainMenuScreens.Registration)
            {
                screenToShow.GetComponent<RegistrationManager>().ShowScreen((RegistrationScreens)otherParameters[0]);
            }
        }
        public void ShowMessage(string messageToShow, Action callBackMethod = null, string okButtonText = "OK")
        {
            // Index 0 set to true selects ShowSingleButtonPopUp; the remaining slots are the text,
            // the callback and the OK label, in that order.
            object[] otherParameters = new object[] { true, messageToShow, callBackMethod, okButtonText };
            ShowScreen(MainMenuScreens.Message, otherParameters);
        }
        public void ShowMessage(string messageToShow, Action onClickOnYes, Action onClickOnNo, string yesButtonText = "Yes", string noButtontext = "No")
        {
            // Index 0 set to false selects ShowDualButtonPopUp, which reads six slots: the flag,
            // the text, the yes action, the no action, the yes label and the no label.
            object[] otherParameters = new object[] { false, messageToShow, onClickOnYes, onClickOnNo, yesButtonText, noButtontext };
            ShowScreen(MainMenuScreens.Message, otherParameters);
        }
        public void ShowRegistrionSubScreen(RegistrationScreens registrationScreen)
        {
            object[] otherParameters = new object[] { registrationScreen };
            ShowScreen(MainMenuScreens.Registration, otherParameters);
        }
        /// <summary>
        /// Returns 0, 1 or 2 for ShowScreen. Every child on the target layer whose type differs
        /// from screenName is toggled off. Any child present makes the status 1, and a child of the
        /// same type overrides that with 2. In the 2 case, the other screens on that layer have
        /// already been toggled off.
        /// </summary>
        int CheckPreviousScreenStatus(MainMenuScreens screenName)
        {
            ScreenLayers screenLayerToCheck = GetScreenLayer(screenName);
            int returnStatus = 0;
            bool shouldSpawnNewInstance = false;
            for (int i = 0; i < screenLayers[(int)screenLayerToCheck].childCount; i++)
            {
                ScreenScript screenScript = screenLayers[(int)screenLayerToCheck].GetChild(i).gameObject.GetComponent<ScreenScript>();
                // The types are compared as integers because GetScreenType's type is cast here
                // before matching against the MainMenuScreens value.
                if ((int)screenScript.GetScreenType() == (int)screenName)
                {
                    shouldSpawnNewInstance = true;
                }
                else
                {
                    screenScript.ToggleScreen(false);
                }
                returnStatus = 1;
            }
            if (shouldSpawnNewInstance)
            {
                return 2;
            }
            return returnStatus;
        }
        /// <summary>
        /// When joinrequiestfromsearch is false, every screen on the named screen's layer is
        /// toggled off, not only the named one. For example, DestroyScreen(Splash) toggles off all
        /// Layer1 screens.
        /// </summary>
        public void DestroyScreen(MainMenuScreens screenName)
        {
            print("Menu destroy join request from search  == " + GlobalGameManager.instance.joinrequiestfromsearch );
            // While the flag is set, the named screen is left alone and the call instead starts a
            // play-with-friends join and loads the in-game scene. OnServerResponseFound calls
            // DestroyScreen(FetchingData) for most replies, so the next such reply takes this path
            // once before the flag is cleared.
            if (!GlobalGameManager.instance.joinrequiestfromsearch)
            {
                
                print("destory screen = " + screenName.ToString());
                ScreenLayers screenLayerToCheck = GetScreenLayer(screenName);
                for (int i = 0; i < screenLayers[(int)screenLayerToCheck].childCount; i++)
                {
                    screenLayers[(int)screenLayerToCheck].GetChild(i).gameObject.GetComponent<ScreenScript>().ToggleScreen(false);
                }

            }
            else {
                print("Play_with_friend_mode Play");
                GlobalGameManager.instance.GetMatchDetails().gameMode = GameMode.PlAY_WITH_FRIENDS;
                // ColorSelection is shown only for a verified user, but the in-game scene load
                // below runs either way.
                if (GlobalGameManager.instance.CheckUserVerification())
                {
                    GlobalGameManager.instance.GetMatchDetails().isQuickMode = false;
                    instance.ShowScreen(MainMenuScreens.ColorSelection);
                }
                GlobalGameManager.instance.joinrequiestfromsearch = false;
                GlobalGameManager.instance.Request_show_window = true;
                GlobalGameManager.instance.GetMatchDetails().isRoomCreator = false;
                instance.LoadInGameScene();
               
            }
        }
        /// <summary>
        /// Returns the first child of the layer whose screen type matches, or null when none does.
        /// </summary>
        public GameObject GetScreen(MainMenuScreens screenName)
        {
            int screenLayerToCheck = (int)GetScreenLayer(screenName);
            for (int i = 0; i < screenLayers[screenLayerToCheck].childCount; i++)
            {
                if ((MainMenuScreens)screenLayers[screenLayerToCheck].GetChild(i).GetComponent<ScreenScript>().GetScreenType() == screenName)
                {
                    return screenLayers[screenLayerToCheck].GetChild(i).gameObject;
                }
            }
            return null;
        }
        /// <summary>
        /// Matches by screen type among the layer's children, using the same test as GetScreen.
        /// </summary>
        public bool IsScreenActive(MainMenuScreens screenName)
        {
            int screenLayerToCheck = (int)GetScreenLayer(screenName);
            for (int i = 0; i < screenLayers[screenLayerToCheck].childCount; i++)
            {
                if ((MainMenuScreens)screenLayers[screenLayerToCheck].GetChild(i).GetComponent<ScreenScript>().GetScreenType() == screenName)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Only FetchingData, Message and LoadingScreen get their own layers. Every other screen
        /// shares Layer1, so showing any Layer1 screen toggles off the other Layer1 screens.
        /// </summary>
        public ScreenLayers GetScreenLayer(MainMenuScreens screenName)
        {
            switch (screenName)
            {
                case MainMenuScreens.FetchingData:
                    return ScreenLayers.Layer2;

                case MainMenuScreens.Message:
                    return ScreenLayers.Layer3;

                case MainMenuScreens.LoadingScreen:
                    return ScreenLayers.Layer4;
            }
            return ScreenLayers.Layer1;
        }
        public void LoadInGameScene()
        {
            StartCoroutine(WaitAndLoadInGameScene());
        }
        /// <summary>
        /// Waits until the end of the current frame, then shows the loading screen on Layer4 and
        /// asks GlobalGameManager to load the in-game scene.
        /// </summary>
        IEnumerator WaitAndLoadInGameScene()
        {
            yield return new WaitForEndOfFrame();
            ShowScreen(MainMenuScreens.LoadingScreen);
            GlobalGameManager.instance.LoadScene(GameScenes.InGame);
        }
        /// <summary>
        /// Any pending unlock is cancelled first, so repeated locks extend the window. A lock at 0
        /// seconds and another at 0.3 seconds unlock at 0.8 seconds. Passing false unlocks at once
        /// and leaves no pending unlock.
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
                // Invoke looks the method up by its name string, so renaming UnlockButtonEvents
                // without updating these strings stops the unlock from running.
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
        /// <summary>
        /// Sends a Login request built from stored credentials. The email field carries the mobile
        /// number for local logins and the socialId otherwise. When isUpdateCoin is false, it also
        /// shows FetchingData and requests progress data, and each of those two replies removes the
        /// FetchingData layer.
        /// </summary>
        public void FetchUserData(bool isUpdateCoin = false, Action onDataFound = null)
        {
            isUpdateCoinsOnly = isUpdateCoin;
            loginSuccessCallBackMethod = onDataFound;

            PlayerPersonalDetails playerPersonalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
            LoginData loginData = new LoginData();
            if (playerPersonalDetails.loginType == LoginType.local)
            {
                loginData.email = playerPersonalDetails.mobileNo;
            }
            else
            {
                loginData.email = playerPersonalDetails.socialId;
            }
            loginData.password = playerPersonalDetails.password;
            // The device id lets the server compare sessions; a mismatch comes back as the "Device
            // Id not matched" message handled in OnServerResponseFound.
            loginData.deviceId = SystemInfo.deviceUniqueIdentifier;
            loginData.LoginType = "phone";
            string jsonData = JsonMapper.ToJson(loginData);
            WebServices.instance.SendRequest(RequestType.Login, jsonData, true, true, OnServerResponseFound);
            if (!isUpdateCoin)
            {
                ShowScreen(MainMenuScreens.FetchingData);
                FetchPlayerProgressData();
            }
        }
        public void FetchPlayerProgressData()
        {
            UserIdData userIdData = new UserIdData();
            // A null userId is sent as an empty string rather than being left out of the JSON.
            userIdData.userId = (GlobalGameManager.instance.GetPlayerPersonalDetails().userId == null) ? "" : GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
            WebServices.instance.SendRequest(RequestType.GetplayerProgressData, JsonMapper.ToJson(userIdData), true, true, OnServerResponseFound);
        }


        /// <summary>
        /// Single callback for all requests sent from this class, dispatched on requestType.
        /// playerGameDetails is fetched once at the top, edited by the branches and written back
        /// with SetPlayerPersonalDetails where a branch saves changes.
        /// </summary>
        public void OnServerResponseFound(RequestType requestType, string serverResponse, bool isShowErrorMessage, string errorMessage)
        {
            PlayerPersonalDetails playerGameDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
            // Every reply type except UpdatePlayerProgressData clears the FetchingData layer,
            // which also means the join-from-search path in DestroyScreen can run here.
            if (requestType != RequestType.UpdatePlayerProgressData)
            {
                DestroyScreen(MainMenuScreens.FetchingData);
            }
            if (requestType == RequestType.Login)
            {
                if (isShowErrorMessage)
                {
                    // A non-empty error message is shown and handling stops. When that message
                    // contains "Internet", reachability polling starts and later calls
                    // FetchUserData again.
                    if (errorMessage.Length > 0)
                    {
                        ShowMessage(errorMessage);
                        if (errorMessage.Contains("Internet"))
                        {
                            CheckNetworkConnection();
                        }
                        return;

                    }
                    else if (serverResponse.Length <= 0)
                    {
                        ShowMessage("Something went wrong on server");
                        return;
                    }
                }

                JsonData jsonData = JsonMapper.ToObject(serverResponse);

                // Success requires status to be the JSON boolean true; a string such as "true"
                // does not match.
                if (jsonData["status"].Equals(true))
                {
                    GlobalGameManager.instance.SetUserId(jsonData["result"]["userId"].ToString());


                    playerGameDetails.isMobileVerified = true;
                    // kycStatus containing "Verified" sets approval, any other value clears it,
                    // and a missing field keeps the previous value.
                    if (jsonData["result"]["kycStatus"] != null)
                    {
                        if (jsonData["result"]["kycStatus"].ToString().Contains("Verified"))
                        {
                            playerGameDetails.isKycApproved = true;
                        }
                        else
                        {
                            playerGameDetails.isKycApproved = false;
                        }
                    }
                    if (jsonData["result"]["name"] != null && jsonData["result"]["name"].ToString().Length > 0)
                    {
                        playerGameDetails.userName = jsonData["result"]["name"].ToString();
                    }
                    // A missing or empty wallet becomes "000", which float.Parse reads as 0. For
                    // example, mainWallet "50" with no winWallet gives coins "50".
                    if (jsonData["result"]["mainWallet"] != null && jsonData["result"]["mainWallet"].ToString().Length > 0)
                    {
                        playerGameDetails.mainWallet = jsonData["result"]["mainWallet"].ToString();
                    }
                    else
                    {
                        playerGameDetails.mainWallet = "000";
                    }
                    if (jsonData["result"]["userProfile"] != null && jsonData["result"]["userProfile"].ToString().Length > 0)
                    {
                        playerGameDetails.imageUrl = jsonData["result"]["userProfile"].ToString();
                    }
                    if (jsonData["result"]["totalLoss"] != null && jsonData["result"]["totalLoss"].ToString().Length > 0)
                    {
                        // The explicit cast expects a JSON integer; LitJson throws when the field
                        // holds another type, such as a string.
                        playerGameDetails.totalLoss = (int)jsonData["result"]["totalLoss"];
                    }
                    else
                    {
                        playerGameDetails.totalLoss = 0;
                    }
                    if (jsonData["result"]["totalWin"] != null && jsonData["result"]["totalWin"].ToString().Length > 0)
                    {
                        playerGameDetails.totalWin = (int)jsonData["result"]["totalWin"];
                    }
                    else
                    {
                        playerGameDetails.totalWin = 0;
                    }
                    if (jsonData["result"]["winWallet"] != null && jsonData["result"]["winWallet"].ToString().Length > 0)
                    {
                        playerGameDetails.winWallet = jsonData["result"]["winWallet"].ToString();
                    }
                    else
                    {
                        playerGameDetails.winWallet = "000";
                    }
                    if (jsonData["result"]["emailId"] != null && jsonData["result"]["emailId"].ToString().Length > 0)
                    {
                        playerGameDetails.emailId = jsonData["result"]["emailId"].ToString();
                    }
                    if (jsonData["result"]["socialId"] != null && jsonData["result"]["socialId"].ToString().Length > 0)
                    {
                        playerGameDetails.socialId = jsonData["result"]["socialId"].ToString();
                    }
                    if (jsonData["result"]["mobile"] != null && jsonData["result"]["mobile"].ToString().Length > 0)
                    {
                        playerGameDetails.mobileNo = jsonData["result"]["mobile"].ToString();
                    }
                    if (jsonData["result"]["referalCode"] != null && jsonData["result"]["referalCode"].ToString().Length > 0)
                    {
                        playerGameDetails.referralCode = jsonData["result"]["referalCode"].ToString();
                    }
                    if (jsonData["result"]["referredAmt"] != null && jsonData["result"]["referredAmt"].ToString().Length > 0)
                    {
                        refferAmount = float.Parse(jsonData["result"]["referredAmt"].ToString());
                    }
                    //Check spin_date_and_time in this area
                    if (jsonData["result"]["lastSpinDate"] != null && jsonData["result"]["lastSpinDate"].ToString().Length > 0)
                    {
                        Debug.LogError("last spin save  ="+jsonData["result"]["lastSpinDate"].ToString());
                        var datetime = jsonData["result"]["lastSpinDate"].ToString();
                        // A blank value or the zero placeholder is replaced with a fixed
                        // timestamp, so Convert.ToDateTime always receives a parseable value.
                        if (datetime == "" || datetime == "0000-00-00 00:00:00")
                        {
                            datetime = "2019-05-13T14:45:26.074Z";
                            GlobalGameManager.instance.lastSpinDatatime = Convert.ToDateTime(datetime);
                            Debug.LogError("last spin date time saving= " + GlobalGameManager.instance.lastSpinDatatime);
                        }
                        else
                        {
                            // Everything from the first '.' onward is dropped. A value ending in
                            // 10:20:30.123Z becomes one ending in 10:20:30, losing the fractional
                            // seconds and the Z marker.
                            datetime = datetime.Split('.')[0];
                            GlobalGameManager.instance.lastSpinDatatime = Convert.ToDateTime(datetime);
                            Debug.LogError("last spin date time saving= " + GlobalGameManager.instance.lastSpinDatatime);
                        }
                        // The current local time is stored next to the last spin time, and
                        // spintimeset marks both as ready for the spin logic.
                        GlobalGameManager.instance.currentSpinDatatime = DateTime.Now;
                        GlobalGameManager.instance.spintimeset = true;
                    }
                    
                    // coins is rebuilt as the numeric sum of the two wallets, for example "120.5"
                    // and "30" give "150.5", and stored as a string.
                    playerGameDetails.coins = "" + (float.Parse(playerGameDetails.mainWallet) + float.Parse(playerGameDetails.winWallet));
                    UpdateBalanceEvent?.Invoke(playerGameDetails.mainWallet);
                    // The caller's callback runs only for coin-only refreshes, after the wallets
                    // and coins have been updated.
                    if (isUpdateCoinsOnly)
                    {
                        if (loginSuccessCallBackMethod != null)
                        {
                            loginSuccessCallBackMethod();
                        }
                    }

                    // A positive referral amount triggers UpdateReferBalance; that reply adds
                    // refferAmount to the wallet.
                    if (refferAmount > 0)
                    {
                        UserIdData userIdData = new UserIdData();
                        userIdData.userId = (GlobalGameManager.instance.GetPlayerPersonalDetails().userId == null) ? "" : GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
                        WebServices.instance.SendRequest(RequestType.UpdateReferBalance, JsonMapper.ToJson(userIdData), true, true, OnServerResponseFound);
                    }
                    GlobalGameManager.instance.SetPlayerPersonalDetails(playerGameDetails);
                    UpdateAllTexts();
                }
                else
                {
                    string messageToShow = "";
                    // The error text comes from "response" when the raw reply contains that word
                    // anywhere, otherwise from "message".
                    if (serverResponse.Contains("response")) {
                        messageToShow = jsonData["response"].ToString();
                    } else
                    {
                        messageToShow = jsonData["message"].ToString();
                    }
                    if (messageToShow.Contains("Device Id not matched"))
                    {
                        // Choosing Yes sends an UpdateDeviceId request with this device's details
                        // to take over the session; choosing No does nothing.
                        ShowMessage("This account is already used on another device, Do you want to close other device session and continue with this device ?", () => {
                            UpdateDeviceIdData updateDevice = new UpdateDeviceIdData();
                            if (playerGameDetails.loginType == LoginType.local)
                            {
                                updateDevice.email = playerGameDetails.mobileNo;
                            }
                            else
                            {
                                updateDevice.email = playerGameDetails.socialId;
                            }
                            // Here LoginType is the enum name, unlike the fixed "phone" value sent
                            // by FetchUserData.
                            updateDevice.LoginType = "" + playerGameDetails.loginType;
                            updateDevice.password = playerGameDetails.password;
                            updateDevice.deviceId = SystemInfo.deviceUniqueIdentifier;
                            // Apostrophes in the device name are replaced with spaces before
                            // serialising.
                            updateDevice.deviceName = SystemInfo.deviceName.Replace("'", " ");
                            updateDevice.deviceOs = SystemInfo.operatingSystem;
                            updateDevice.deviceRam = SystemInfo.systemMemorySize.ToString();
                            updateDevice.deviceModel = SystemInfo.deviceName.Replace("'", " ");
                            updateDevice.deviceProcessor = SystemInfo.processorType;
                            // This loading screen is removed at the start of the UpdateDeviceId
                            // branch.
                            ShowScreen(MainMenuScreens.LoadingScreen);
                            WebServices.instance.SendRequest(RequestType.UpdateDeviceId, JsonMapper.ToJson(updateDevice), true, true, OnServerResponseFound);
                        },
                      () => { }, "Yes", "No");
                    }
                    else if (messageToShow.Contains("User Not Verified"))
                    {
                        // An unverified user is marked and sent to the OTP verification subscreen.
                        playerGameDetails.isMobileVerified = false;
                        ShowRegistrionSubScreen(RegistrationScreens.OTP_Verification);
                    }
                    else if (messageToShow.Contains("User is blocked by admin"))
                    {
                        // The Contact Us button opens the site and then starts
                        // WaitAndCloseApplication, so the app quits afterwards.
                        ShowMessage(messageToShow + " Please contact us to unblock your account", () => {
                            Application.OpenURL("https://gamesite.example/");
                            StartCoroutine(WaitAndCloseApplication());
                        }, "Contact Us");
                    }
                    else if (isShowErrorMessage)
                    {
                        // Other failures lead back to the Login subscreen only when error display
                        // is enabled and there is message text.
                        if (messageToShow.Length > 0)
                        {
                            ShowMessage("Authorization failed " + messageToShow + " please login again to continue.");
                            ShowRegistrionSubScreen(RegistrationScreens.Login);
                        }
                    }
                }

            }
            else if (requestType == RequestType.UpdateDeviceId)
            {
                DestroyScreen(MainMenuScreens.LoadingScreen);
                if (errorMessage.Length > 0 || serverResponse.Length <= 0)
                {
                    ShowMessage(errorMessage.Length > 0 ? errorMessage : "Server response not found.");
                    return;
                }
                JsonData jsonData = JsonMapper.ToObject(serverResponse);
                string message = jsonData["message"].ToString();
                // Success is judged by the message text alone; on success, profile and wallet
                // fields are read the same way as in a Login reply.
                if (message.Contains("Device Id updated successfully"))
                {
                    GlobalGameManager.instance.SetUserId(jsonData["result"]["userId"].ToString());
                    if (jsonData["result"]["name"] != null && jsonData["result"]["name"].ToString().Length > 0)
                    {
                        playerGameDetails.userName = jsonData["result"]["name"].ToString();
                    }
                    if (jsonData["result"]["emailId"] != null && jsonData["result"]["emailId"].ToString().Length > 0)
                    {
                        playerGameDetails.emailId = jsonData["result"]["emailId"].ToString();
                    }
                    if (jsonData["result"]["socialId"] != null && jsonData["result"]["socialId"].ToString().Length > 0)
                    {
                        playerGameDetails.socialId = jsonData["result"]["socialId"].ToString();
                    }
                    if (jsonData["result"]["mobile"] != null && jsonData["result"]["mobile"].ToString().Length > 0)
                    {
                        playerGameDetails.mobileNo = jsonData["result"]["mobile"].ToString();
                    }
                    if (jsonData["result"]["referalCode"] != null && jsonData["result"]["referalCode"].ToString().Length > 0)
                    {
                        playerGameDetails.referralCode = jsonData["result"]["referalCode"].ToString();
                    }

                    // The same "000" defaults as the Login branch keep the coins sum parseable.
                    if (jsonData["result"]["mainWallet"] != null && jsonData["result"]["mainWallet"].ToString().Length > 0)
                    {
                        playerGameDetails.mainWallet = jsonData["result"]["mainWallet"].ToString();
                    }
                    else
                    {
                        playerGameDetails.mainWallet = "000";
                    }

                    if (jsonData["result"]["winWallet"] != null && jsonData["result"]["winWallet"].ToString().Length > 0)
                    {
                        playerGameDetails.winWallet = jsonData["result"]["winWallet"].ToString();
                    }
                    else
                    {
                        playerGameDetails.winWallet = "000";
                    }
                    if (jsonData["result"]["referredAmt"] != null && jsonData["result"]["referredAmt"].ToString().Length > 0)
                    {
                        refferAmount = float.Parse(jsonData["result"]["referredAmt"].ToString());
                    }
                    // coins is rebuilt from both wallets before saving, as in the Login branch.
                    playerGameDetails.coins = "" + (float.Parse(playerGameDetails.mainWallet) + float.Parse(playerGameDetails.winWallet));
                    GlobalGameManager.instance.SetPlayerPersonalDetails(playerGameDetails);
                    UpdateAllTexts();

                    if (refferAmount > 0)
                    {
                        UserIdData userIdData = new UserIdData();
                        userIdData.userId = (GlobalGameManager.instance.GetPlayerPersonalDetails().userId == null) ? "" : GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
                        WebServices.instance.SendRequest(RequestType.UpdateReferBalance, JsonMapper.ToJson(userIdData), true, true, OnServerResponseFound);
                    }
                }
                else
                {
                    if (message.Length > 0)
                    {
                        ShowMessage(message);
                    }
                    else
                    {
                        ShowMessage("Server response not found.");
                    }
                }
            }
            else if (requestType == RequestType.GetplayerProgressData)
            {

                // On an error or an empty reply this branch returns before
                // UpdatePlayerProgressData, so no defaults are filled.
                if (errorMessage.Length > 0 || serverResponse.Length <= 0)
                {
                    // Do nothing just go to next screen
                    return;
                }

                JsonData jsonData = JsonMapper.ToObject(serverResponse);
                // Success here is a "success" field whose text contains "1", not the boolean
                // status used by other replies.
                if (jsonData["success"].ToString().Contains("1") && jsonData["result"]["playerProgress"] != null)
                {
                    string playerProgressData = jsonData["result"]["playerProgress"].ToString();

                    if (playerProgressData.Length > 10) // 10 length for blank data.
                    {
                        // Backslashes are stripped so escaped JSON inside the string can be parsed
                        // by PlayerPrefsData.GetPlayerProgressData.
                        playerProgressData = playerProgressData.Replace(@"\", "");
                        GlobalGameManager.instance.SetPlayerProgressData(PlayerPrefsData.GetPlayerProgressData(playerProgressData), false);
                    }
                }
                // Runs whether or not server progress was applied, so profilePicture and
                // winMatches get their defaults.
                UpdatePlayerProgressData();
            }
            else if (requestType == RequestType.GetGameVersion)
            {
                if (errorMessage.Length > 0 || serverResponse.Length <= 0)
                {
                    // Do nothing just go to next screen
                    return;
                }
                JsonData jsonData = JsonMapper.ToObject(serverResponse);

                if (jsonData["status"].Equals(true))
                {
                    // Any difference from Application.version, older or newer, triggers the update
                    // prompt, and both buttons end in WaitAndCloseApplication.
                    if (jsonData["result"][0]["version"].ToString() != Application.version)
                    {
                        ShowMessage("Please update your application", () => {
                            StartCoroutine(WaitAndCloseApplication());
                            Application.OpenURL("https://gamesite.example/");
                        }, () => {
                            StartCoroutine(WaitAndCloseApplication());
                        }, "Update", "Close");
                    }
                }
            }
            else if (requestType == RequestType.GetMaintenance)
            {
                if (errorMessage.Length > 0 || serverResponse.Length <= 0)
                {
                    // Do nothing just go to next screen
                    return;
                }
                JsonData jsonData = JsonMapper.ToObject(serverResponse);

                if (jsonData["status"].Equals(true))
                {
                    // Maintenance is on only when the value is exactly "Yes"; closing the message
                    // quits the application.
                    if (jsonData["result"][0]["maintainance"].ToString() == "Yes")
                    {
                        ShowMessage(jsonData["result"][0]["maintainanceMsg"].ToString(), () => { Application.Quit(); });
                    }
                }
            }
            else if (requestType == RequestType.UpdateReferBalance)
            {
                if (errorMessage.Length > 0 || serverResponse.Length <= 0)
                {
                    // Do nothing just go to next screen
                    return;
                }
                JsonData jsonData = JsonMapper.ToObject(serverResponse);
                if (int.Parse(jsonData["success"].ToString()) == 1)
                {
                    // The referral amount is added to both coins and mainWallet, so coins stays
                    // equal to main plus win. For example, main 50, win 30 and a referral of 10
                    // give main 60 and coins 90.
                    playerGameDetails.coins = "" + (refferAmount + float.Parse(playerGameDetails.coins));
                    playerGameDetails.mainWallet = "" + (refferAmount + float.Parse(playerGameDetails.mainWallet));
                    GlobalGameManager.instance.SetPlayerPersonalDetails(playerGameDetails);
                    UpdateAllTexts();
                }
                else
                {
                    Debug.LogError("Unable to update refer balance");
                }
            }
            else if (requestType == RequestType.GetSettings)
            {
                if (errorMessage.Length > 0 || serverResponse.Length <= 0)
                {
                    // Do nothing just go to next screen
                    return;
                }
                JsonData jsonData = JsonMapper.ToObject(serverResponse);

                if (jsonData["status"].Equals(true))
                {
                    //In minute spinWheelTimer
                    GlobalGameManager.instance.TotalSeconds = int.Parse(jsonData["result"][0]["spinWheelTimer"].ToString()) * 60;
                }

                Debug.LogError("total second by menu = "+ GlobalGameManager.instance.TotalSeconds);
            }
        }
        /// <summary>
        /// Starts the polling coroutine only when none is already running.
        /// </summary>
        void CheckNetworkConnection()
        {
            if (!isCheckingNetworkConnection)
            {
                StartCoroutine(WaitAndCheckNetworkConnection());
            }
        }
        /// <summary>
        /// Checks reachability every 2 seconds until it is not NotReachable, then calls
        /// OnNetworkFound once and clears the guard flag.
        /// </summary>
        IEnumerator WaitAndCheckNetworkConnection()
        {
            isCheckingNetworkConnection = true;
            bool isNetworkFound = false;
            while (!isNetworkFound)
            {
                yield return new WaitForSeconds(2);
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    isNetworkFound = true;
                    OnNetworkFound();
                }
            }
            isCheckingNetworkConnection = false;
        }
        /// <summary>
        /// Repeats the full login fetch, including the FetchingData screen and the progress
        /// request.
        /// </summary>
        void OnNetworkFound()
        {
            FetchUserData();
        }

        public void SetKycScreen(KYCScreens kycscreen)
        {
            defaultKycScreen = kycscreen;
        }

        /// <summary>
        /// Calls Application.Quit every second without stopping; where Quit has no effect, such as
        /// in the Unity editor, the loop keeps running.
        /// </summary>
        IEnumerator WaitAndCloseApplication()
        {
            while (true)
            {
                yield return new WaitForSeconds(1);
                Application.Quit();
            }
        }

        /// <summary>
        /// Returns the type of the first child on the highest-index layer that has children, or
        /// MainMenu when every layer is empty. With a Message on Layer3 and the main menu on
        /// Layer1, it returns Message.
        /// </summary>
        public MainMenuScreens GetDestroyableScreen()
        {
            for (int i = screenLayers.Length - 1; i >= 0; i--)
            {
                if (screenLayers[i].childCount > 0)
                {
                    return (MainMenuScreens)screenLayers[i].GetChild(0).GetComponent<ScreenScript>().GetScreenType();
                }
            }
            return MainMenuScreens.MainMenu;
        }

        /// <summary>
        /// Fills defaults in the progress data held by GlobalGameManager: it copies socialId from
        /// the personal details, sets a profile picture name when empty, and creates the winMatches
        /// grid when missing.
        /// </summary>
        public void UpdatePlayerProgressData()
        {
            PlayerProgressData playerProgressData = GlobalGameManager.instance.GetPlayerProgressData();
            playerProgressData.socialId = GlobalGameManager.instance.GetPlayerPersonalDetails().socialId;
            if (string.IsNullOrEmpty(playerProgressData.profilePicture))
            {
                // If didn't found then Set facebook user photo as profile
                if (GlobalGameManager.instance.GetPlayerPersonalDetails().loginType == LoginType.facebook)
                {
                    // The enum name is stored so DownloadUserProfilePicture can load a sprite of
                    // that name from Resources/user_icon.
                    playerProgressData.profilePicture = "" + LoginType.facebook;
                }
                else
                {
                    playerProgressData.profilePicture = "user";
                }
            }
            if (playerProgressData.winMatches == null)
            {
                int numberOfGameModes = Enum.GetNames(typeof(GameMode)).Length;
                // The grid has one row per GameMode name and four columns.
                playerProgressData.winMatches = new int[numberOfGameModes, 4];
                for (int i = 0; i < numberOfGameModes; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        playerProgressData.winMatches[i, j] = 0;
                    }
                }
            }
        }
    }
}
