/*
 * Keeps the player's personal, progress, settings and match data in one scene-wide singleton and
 * handles swapping scene prefabs. Awake loads each block from PlayerPrefsData. When reading
 * progress, settings or match data throws, the block is filled with defaults and saved back.
 * Setters replace the cached object and write its JSON back through PlayerPrefsData. LoadScene
 * destroys the previous scene root before instantiating the next one from gameScensPrefabs.
 * Reading or setting progress data also starts referral-count and transaction requests. Earnings
 * from a transaction list are summed into static totals that other screens can read.
 */
using LitJson;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;

namespace Ludo2
{
    public class GlobalGameManager : MonoBehaviour
    {


        public  bool Request_show_window;
        public string roomCode;
        public static bool isPreviousMatchTableFound = false;
        public bool IsLoadLudo = false;
        public int ONLINE_PLAYERS = 1;
        public int PRIVATE_TABLE_ONLINE_PLAYERS = 1;
        public static GlobalGameManager instance;
        /// <summary>
        /// Indexed by the integer value of GameScenes in LoadScene; Start overwrites slot 1 with
        /// the entry chosen from ingameScensPrefabs.
        /// </summary>
        public GameObject[] gameScensPrefabs;
        /// <summary>
        /// Indexed by the "tokennumber" PlayerPrefs value, which PlayerPrefs.GetInt returns as 0
        /// when the key was never set.
        /// </summary>
        public GameObject[] ingameScensPrefabs;
        [SerializeField]
        private PlayerPersonalDetails playerPersonalDetails;
        [SerializeField]
        private PlayerProgressData playerProgressData;
        [SerializeField]
        private SettingsData settingsData;
        [SerializeField]
        private MatchDetails matchDetails;
        [SerializeField]
        public GameMode gameMode;
        /// <summary>
        /// Shared by every screen; LogOut resets it to the "user_icon/user" sprite from Resources.
        /// </summary>
        public static Sprite userProfileSprite = null;
        /// <summary>
        /// Root object of the scene prefab currently on screen; LoadScene destroys it before
        /// instantiating the next scene.
        /// </summary>
        [SerializeField]
        private GameObject previousScene;
        private GameScenes currentScene;
        /// <summary>
        /// Init sets this to true, and IsGameJustOpened reports it until ToggleFirstTimeLoadBool
        /// changes it.
        /// </summary>
        private bool isLoadingFirstTime = true;
        public int selectId;
        public DateTime lastSpinDatatime;
        public DateTime currentSpinDatatime;
        public int TotalSeconds;
        public double commisionFriend;

        public Sprite[] tokenType1;
        public Sprite[] tokenType2;
        public Sprite[] tokenType3;
        public Sprite[] tokenType4;


        // Events
        public Action OnSceneLoaded;
        public List<string> playersName = new List<string>();
        public bool rejoinroompending;
        public string rejoinroomtable_id;


        public string FCM_username;
        public string FCM_table_id;
        public string FCM_sendersocketid;


        internal bool joinrequiestfromsearch;

        // this for create match in the menue
        internal bool start_game_from_menurequest;
        internal apporuve_Join_data start_game_menudata;
        internal bool join_create_match_menu;
        internal bool from_FCM;
        internal bool loginviaclick;
        internal bool spintimeset;
        internal bool playwithfrindnotification;

        internal bool noplayer;
        internal string[] room_player_data_onbline_package_emit;
        internal  List<string> room_player_data_onbline_package_get = new List<string>();
        internal bool istimer_game;
        internal bool tokenmoving;
        public bool Direct_wallet { get; internal set; }
        internal bool isopenaddmoney;
        internal List<Sprite> banner_imageList;

        internal string notice_text;
        internal bool is_referalleaderboard;
        #region Delegates

        #endregion


        #region Inbuild Methods


        /// <summary>
        /// The singleton is assigned before Init runs, so other objects' Start methods can already
        /// use instance and the loaded data.
        /// </summary>
        private void Awake()
        {
            instance = this;
            Init();
        }

        private void Start()
        {
            // The global:: prefix resolves SoundManager from the root namespace.
            global::SoundManager.instance.ToggleBgMusic(false);
            // The main menu is instantiated before slot 1 is replaced, so only later LoadScene
            // calls for slot 1 use the token-specific prefab.
            LoadScene(GameScenes.MainMenu);
            // Keeps the device screen from dimming during long matches.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            instance.gameScensPrefabs[1] = instance.ingameScensPrefabs[PlayerPrefs.GetInt("tokennumber")];
        }

        /// <summary>
        /// Each of the three try blocks loads one data block. On an exception it writes defaults
        /// and persists them, so the next launch reads a valid record. Personal details have no
        /// fallback, so an exception there is not caught here.
        /// </summary>
        private void Init()
        {
            playerPersonalDetails = PlayerPrefsData.GetPlayerPersonalDetails();
            try
            {
                playerProgressData = PlayerPrefsData.GetPlayerProgressData("");
            }
            catch (Exception)
            {
                // winMatches is sized [number of GameMode names, 4]. For example, five modes give
                // a 5×4 grid of 20 counters, all starting at zero.
                int totalModes = Enum.GetNames(typeof(GameMode)).Length;
                playerProgressData.winMatches = new int[totalModes, 4];
                playerProgressData.socialId = "";
                playerProgressData.profilePicture = "user";
                playerProgressData.winMatches = new int[totalModes, 4];
                for (int i = 0; i < totalModes; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        playerProgressData.winMatches[i, j] = 0;
                    }
                }
                // Progress is stored with LitJson's JsonMapper, as are settings and personal
                // details.
                PlayerPrefsData.SaveData(PrefsKey.PlayerProgressData, JsonMapper.ToJson(playerProgressData));
            }

            try
            {
                settingsData = PlayerPrefsData.GetSettingsData();
            }
            catch (Exception)
            {
                // Only music and sound effects are switched on; the other settings flags keep the
                // values settingsData already held.
                settingsData.isMusicOn = settingsData.isSfxOn = true;
                PlayerPrefsData.SaveData(PrefsKey.SettingsData, JsonMapper.ToJson(settingsData));
            }

            try
            {
                matchDetails = PlayerPrefsData.GetMatchDetails();
            }
            catch (Exception)
            {
                // The default is an offline two-player match with blue as the player's colour,
                // empty room and table ids, and "0" for both amounts.
                matchDetails.roomId = "";
                matchDetails.tableId = "";
                matchDetails.entryAmount = "0";
                matchDetails.winnigAmount = "0";
                matchDetails.numberOfPlayers = 2;
                matchDetails.isQuickMode = false;
                matchDetails.isRoomCreator = false;
                matchDetails.gameMode = GameMode.OFFLINE;
                matchDetails.userChoosenColor = BoardColors.BLUE;
                PlayerPrefsData.SaveData(PrefsKey.MatchDetails, JsonMapper.ToJson(matchDetails));
            }

            AdjustCameraSize();
            ToggleFirstTimeLoadBool(true);
        }

        private void AdjustCameraSize()
        {
            Debug.LogError("screen width = " + Screen.width);
            Debug.LogError("screen Height = " + Screen.height);
            // Scales the main camera's current orthographic size by aspect ratio / 1.5. For
            // example, size 5 on a 1080×1920 screen gives 5 / 1.5 × 0.5625 = 1.875. Because it
            // scales the current value, each extra call shrinks it again.
            Camera.main.orthographicSize = ((Camera.main.orthographicSize / 1.5f) * (((float)Screen.width) / (float)Screen.height));
        }

        #endregion

        #region Public Methods

        public void SetUserId(string idToSet)
        {
            playerPersonalDetails.userId = idToSet;
        }

        public bool IsGameJustOpened()
        {
            return isLoadingFirstTime;
        }

        public void ToggleFirstTimeLoadBool(bool isShow)
        {
            isLoadingFirstTime = isShow;
        }

        /// <summary>
        /// An empty userId counts as not logged in. The login prompt appears only when the main
        /// menu is current and its controller exists, but false is returned either way.
        /// </summary>
        public bool CheckUserVerification()
        {
            if (GetPlayerPersonalDetails().userId == "")
            {
                if (GlobalGameManager.instance.GetSceneName() == GameScenes.MainMenu && MainMenuController.instance != null)
                    MainMenuController.instance.ShowMessage("Please login to continue.",
                        () => { MainMenuController.instance.ShowRegistrionSubScreen(RegistrationScreens.Login); },
                        () => { }, "Login", "Cancel");
                return false;
            }
            else
            {
                return true;
            }
        }

        public void SetMatchDetails(MatchDetails matchDetailsToAssign)
        {
            matchDetails = matchDetailsToAssign;
            // Persisted with Newtonsoft's JsonConvert rather than JsonMapper.
            PlayerPrefsData.SaveData(PrefsKey.MatchDetails, JsonConvert.SerializeObject(matchDetails));
        }

        public MatchDetails GetMatchDetails()
        {
            return matchDetails;
        }

        /// <summary>
        /// The cast (int)gameScene must be a valid index into gameScensPrefabs, or Instantiate's
        /// argument access throws IndexOutOfRangeException.
        /// </summary>
        public void LoadScene(GameScenes gameScene, Action _action = null)
        {
            if (previousScene != null)
            {
                WaitAndDestroyOldScreen(previousScene);
            }
            previousScene = Instantiate(gameScensPrefabs[(int)gameScene], Vector3.zero, Quaternion.identity);
            currentScene = gameScene;
            // OnSceneLoaded is overwritten rather than appended, so a callback left from an
            // earlier load is dropped, and passing no action clears it.
            OnSceneLoaded = _action;
        }

        public GameScenes GetSceneName()
        {
            return currentScene;
        }

        /// <summary>
        /// Replaces and persists the details, then asks the main menu to download the profile
        /// picture. MainMenuController.instance is used without a null check, so this must run
        /// while that controller exists.
        /// </summary>
        public void SetPlayerPersonalDetails(PlayerPersonalDetails playerDetails)
        {
            playerPersonalDetails = playerDetails;
            string pdf = JsonMapper.ToJson(playerPersonalDetails);
            Debug.Log("prefab data get");
            PlayerPrefsData.SaveData(PrefsKey.PlayerPersonalDetails, pdf);
            MainMenuController.instance.DownloadUserProfilePicture();
        }
        /// <summary>
        /// The earnings totals are nullable, so adding a null value to them makes the total null.
        /// </summary>
        public static int total_referal_count = 0;
        public static float? total_ref_earning = 0f;
        public static float? total__earning = 0f;

        /// <summary>
        /// Shape of the referral-count reply, with a single referal_count field.
        /// </summary>
        public class referl_count_responce
        {
            public int referal_count;
        }
        

        public PlayerPersonalDetails GetPlayerPersonalDetails()
        {

            return playerPersonalDetails;
        }
        /// <summary>
        /// Posts the logged-in userId as form data. The reply text is only written to the log here;
        /// nothing is parsed or stored.
        /// </summary>
        public IEnumerator referal_count()
        {
            WWWForm _data = new WWWForm();
            _data.AddField("userId", GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
            UnityWebRequest _request = UnityWebRequest.Post("http://api.example:3001/referall_count", _data);
            yield return _request.SendWebRequest();
            Debug.Log("Referal count responce = " + _request.downloadHandler.text);
        }


        public IEnumerator transaction_data()
        {
            Debug.Log("transaction data api call satrt");
            WWWForm _data = new WWWForm();
            _data.AddField("userId", GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
            // Same userId form as referal_count, sent to the URL at index 10 of
            // GameConstant.GAME_URLS; the reply is only logged.
            UnityWebRequest _request = UnityWebRequest.Post(GameConstant.GAME_URLS[10], _data);
            yield return _request.SendWebRequest();
            Debug.Log("transaction responce = " + _request.downloadHandler.text);
            
        }
        /// <summary>
        /// Flattens the grouped transactions and sorts them by created in descending order. It
        /// closes the FetchingData screen and recomputes both earnings totals from zero.
        /// </summary>
        private void SpawnHistoryData_(List<List<transaction>> _data)
        {
            Debug.Log("transaction lenth  =  " + _data.Count);

            List<transaction> _List = new List<transaction>();
            foreach (var item in _data)
            {
                if (item.Count > 0)
                {
                    _List.AddRange(item);
                }

            }
            // LINQ's OrderByDescending is a stable sort, so entries with equal created values keep
            // their original relative order.
            _List= _List.OrderByDescending(x=>x.created).ToList();
            MainMenuController.instance.DestroyScreen(MainMenuScreens.FetchingData);
            total_ref_earning = 0;
            total__earning = 0f;
            Debug.Log("all data count  = " + _List.Count);
            for (int i = 0; i < _List.Count; i++)
            {
                transaction _pararmeter_show = _List[i];
                // Entries with isWin set are match results. They count only as "Win" with nonzero
                // betvalue and coins. For example, betvalue 10 and coins 8 add 18 to
                // total__earning.
                if (_pararmeter_show.isWin != null)
                {
                    Debug.Log("Win datat = " + JsonConvert.SerializeObject(_pararmeter_show));
                    if (_pararmeter_show.betvalue !=0 &&
                        _pararmeter_show.isWin != "Loss" &&
                        _pararmeter_show.isWin == "Win")
                    {
                        if (_pararmeter_show.coins != 0)
                        {
                            total__earning = total__earning + (_pararmeter_show.betvalue + _pararmeter_show.coins);
                        }

                    }
                    continue;
                }
                else
                {
                    // Non-match entries count only when fromUserId is present; they then split by
                    // referalAmountBy.
                    if (_pararmeter_show.fromUserId != null)
                    {
                        // A SpinWheel entry adds its nonzero referalAmount to total__earning only,
                        // not to total_ref_earning.
                        if (_pararmeter_show.referalAmountBy == "SpinWheel")
                        {
                            if (_pararmeter_show.referalAmount !=0)
                            {
                                total__earning = total__earning + (float?)_pararmeter_show.referalAmount;
                            }
                        }
                        else if (_pararmeter_show.referalAmountBy != "Signup")
                        {
                            // For any type other than SpinWheel and Signup, a nonzero netamt with
                            // a positive amount adds amount to both totals. Otherwise the entry's
                            // referalAmount is added to total__earning alone. Signup entries add
                            // nothing.
                            if (_pararmeter_show.netamt != 0 && _pararmeter_show.amount > 0)
                            {
                                Debug.LogError("amount = " + _pararmeter_show.amount);
                                Debug.LogError("netamt = " + _pararmeter_show.netamt);
                                total__earning = total__earning + _pararmeter_show.amount;
                                total_ref_earning = total_ref_earning + _pararmeter_show.amount;
                                continue;
                            }
                            total__earning = total__earning + _pararmeter_show.referalAmount;
                        }
                    }
                }
                
            }

            
        }

        /// <summary>
        /// Each call starts both network coroutines and returns the cached progress at once,
        /// without waiting for either reply.
        /// </summary>
        public PlayerProgressData GetPlayerProgressData()
        {
            StartCoroutine(referal_count());
            StartCoroutine(transaction_data());
            return playerProgressData;
        }

        public void SetPlayerProgressData(PlayerProgressData dataToAssign, bool isReflectToServer = false)
        {
            StartCoroutine(referal_count());
            StartCoroutine(transaction_data());
            // A null argument keeps the current progress, but it is still saved below.
            if (dataToAssign != null)
            {
                playerProgressData = dataToAssign;

            }

            // When reflected to the server, the same JSON string is sent via WebServices and saved
            // locally, so both copies match.
            if (isReflectToServer)
            {
                ProgressData progressDataPackage = new ProgressData();
                progressDataPackage.userId = GetPlayerPersonalDetails().userId;
                progressDataPackage.playerProgress = JsonMapper.ToJson(playerProgressData);
                WebServices.instance.SendRequest(RequestType.UpdatePlayerProgressData, JsonMapper.ToJson(progressDataPackage), true, true);
                PlayerPrefsData.SaveData(PrefsKey.PlayerProgressData, progressDataPackage.playerProgress);
            }
            else
                PlayerPrefsData.SaveData(PrefsKey.PlayerProgressData, JsonMapper.ToJson(playerProgressData));
        }

        public SettingsData GetSettingsData()
        {
            return settingsData;
        }

        public void SetSettingsData(SettingsData dataToAssign)
        {
            settingsData = dataToAssign;
            PlayerPrefsData.SaveData(PrefsKey.SettingsData, JsonMapper.ToJson(settingsData));
        }

        /// <summary>
        /// Clears the account and progress in memory only; no SaveData call is made here. Wallet
        /// amounts are reset to the string "000".
        /// </summary>
        public void LogOut()
        {
            playerPersonalDetails.userId = "";
            playerPersonalDetails.userName = "Guest";
            playerPersonalDetails.emailId = "";
            playerPersonalDetails.mobileNo = "";
            playerPersonalDetails.password = "";
            playerPersonalDetails.referralCode = "";
            playerPersonalDetails.socialId = "";
            playerPersonalDetails.coins = "000";
            playerPersonalDetails.bonus = "000";
            playerPersonalDetails.winWallet = "000";
            playerPersonalDetails.mainWallet = "000";
            playerPersonalDetails.isKycApproved = false;
            //progress resetup
            int totalModes = Enum.GetNames(typeof(GameMode)).Length;
            playerProgressData.winMatches = new int[totalModes, 4];
            playerProgressData.socialId = "";
            playerProgressData.profilePicture = "user";
            for (int i = 0; i < totalModes; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    playerProgressData.winMatches[i, j] = 0;
                }
            }
            if (FacebookHandller.instance != null)
            {
                FacebookHandller.instance.LogOut();
            }
            // The default avatar is loaded from Resources, and the menu's profile picture is
            // refreshed only if a MenuHandller exists.
            userProfileSprite = Resources.Load<Sprite>("user_icon/user");
            if (MenuHandller.instance != null)
            {
                MenuHandller.instance.UpdateProfilePic();
            }
        }

        /// <summary>
        /// Runs on both pause and resume, but acts only on resume (pause == false).
        /// </summary>
        private void OnApplicationPause(bool pause)
        {
            Debug.LogError("OnApplicationPause.......");
            if (!pause)
            {
                // Offline and local matches have no server state to resynchronise, so they return
                // early.
                if (instance.GetMatchDetails().gameMode == GameMode.OFFLINE || instance.GetMatchDetails().gameMode == GameMode.LOCAL_PLAYER)
                {
                    return;
                }


                // Resuming is also skipped while the winner or play-with-friends screen is open.
                if (InGameUiManager.instance != null)
                {
                    if (InGameUiManager.instance.IsScreenActive(InGameScreens.WinnerScreen) || InGameUiManager.instance.IsScreenActive(InGameScreens.PlayWithFriends))
                        return;
                }
                if (SocketController.instance != null)
                {
                    SocketController.instance.OnResumeGame();
                }
            }
        }

        /// <summary>
        /// The running game is stopped before PlayerPrefsData.SaveAll, so any state StopGame writes
        /// is included in the final save.
        /// </summary>
        private void OnApplicationQuit()
        {
            if (InGameManager.instance != null)
            {
                InGameManager.instance.StopGame();
            }
            PlayerPrefsData.SaveAll();
        }


        #endregion

        #region Private Methods



        #endregion

        #region Helping Methods

        /// <summary>
        /// Unity's Destroy with a zero delay removes the object at the end of the current frame. A
        /// full garbage collection is then scheduled 0.5 s later.
        /// </summary>
        private void WaitAndDestroyOldScreen(GameObject gm)
        {
            if (gm != null)
            {
                Destroy(gm, 0f);
            }
            // nameof keeps the Invoke target string in step with the method name if it is renamed.
            Invoke(nameof(CollectGarbages), 0.5f);
        }

        private void CollectGarbages()
        {
            GC.Collect();
        }

        #endregion
    }


    /// <summary>
    /// Stored as JSON through JsonMapper. Wallet and coin amounts are kept as strings.
    /// </summary>
    [Serializable]
    public class PlayerPersonalDetails
    {
        public string userId;
        public string userName;
        public string emailId;
        public string mobileNo;
        public string password;
        public string referralCode;
        public string socialId;
        public string coins;
        public string bonus;
        public string winWallet;
        public string mainWallet;
        public string imageUrl="http://203.0.113.10/profile_photo_8.png";
        public LoginType loginType;
        public bool isKycApproved;
        public bool isMobileVerified;
        public int totalWin;
        public int totalLoss;
    }

    [Serializable]
    public class MatchDetails
    {
        public string roomId;
        public string tableId;
        public PlayerDetails[] playerDetails;
        public BoardColors userChoosenColor;
        public int numberOfPlayers;
        public string entryAmount;
        public string winnigAmount;
        public List<string> winnersList;
        public bool isQuickMode;
        public bool isRoomCreator;
        public GameMode gameMode;
        public string remainingTime;
        public int currentTournamentRound;
        public string RoomTime;
        public string RoomType;

        /// <summary>
        /// Linear search returning the first player whose userId matches, or null when none does. A
        /// null playerDetails array throws NullReferenceException.
        /// </summary>
        public PlayerDetails GetPlayerDetails(string id)
        {
            PlayerDetails temp = null;
            for (int i = 0; i < playerDetails.Length; i++)
            {
                if (playerDetails[i].userId == id)
                {
                    temp = playerDetails[i];
                    break;
                }
            }
            return temp;
        }
    }

    [Serializable]
    public class PlayerProgressData
    {
        public string profilePicture;
        public string socialId;
        /// <summary>
        /// Win counters indexed as [GameMode value, 0..3], sized by GlobalGameManager.
        /// </summary>
        public int[,] winMatches;
    }

    [Serializable]
    public class SettingsData
    {
        public bool isMusicOn;
        public bool isSfxOn;
        public bool notification;
        public bool vibration;
        public bool gameChat;
        public bool FriendsNotification;
        public bool BuddyRequest;
        public bool OnlineStatus;
        /// <summary>
        /// Raises the shared chat event with this instance's gameChat value; with no subscribers
        /// the null-conditional call does nothing.
        /// </summary>
        public void CallChatEVent()
        {
            OnChatOnEvent?.Invoke(gameChat);
        }
        
        /// <summary>
        /// Static, so subscribers hear every SettingsData instance that calls CallChatEVent.
        /// </summary>
        public static event OnChatChange OnChatOnEvent;
        public delegate void OnChatChange(bool gameChat);
        
    }

    [Serializable]
    public class KycDetails
    {
        public int userId;
        public string adharNo;
        public string aadharUserName;
        public string panNo;
        public string panUserName;
        public bool isMobileVerified;
        public bool isAdharVerified;
        public bool isPanVerified;
        public bool isBankVerified;
        public Sprite adharFrontImage;
        public Sprite adharBackImage;
        public Sprite panImage;
        public string adharFrontImageURL;
        public string adharBackImageURL;
        public string panImageURL;
        public string bankName;
        public string accountNo;
        public string ifscCode;
        public string bankAddress;
        public string accountHolderName;
        public string mobileStatus;
        public string adharStatus;
        public string panStatus;
        public string bankStatus;
        public string adharRejectionMessage;
        public string panRejectionMessage;
        public string bankRejectionMessage;
    }
}
