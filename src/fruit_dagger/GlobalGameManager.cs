/*
 * Keeps one long-lived MonoBehaviour that holds the signed-in player's profile, progress, settings
 * and current match, and persists the profile and settings as JSON in PlayerPrefs. Awake sets up a
 * single shared instance that survives scene loads. Init seeds the in-memory data from another
 * profile source or from PlayerPrefs, falling back to guest defaults when reading fails. The login
 * coroutine posts credentials and hands the reply to Loginresponce, which builds a fresh profile,
 * starts the avatar download and saves the result. The plain data classes at the end are what gets
 * stored and passed around.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace fruit_dagger
{
    /// <summary>
    /// Other code reaches this object through the static instance, so it assumes Awake has already
    /// run in the first loaded copy.
    /// </summary>
    public class GlobalGameManager : MonoBehaviour
    {



        public bool Request_show_window;

        public string roomCode;

        public bool IsLoadLudo = false;

        /// <summary>
        /// Set by the first copy to wake; any later copy destroys its own game object, so exactly
        /// one manager stays alive.
        /// </summary>
        public static GlobalGameManager instance;
        public GameObject[] gameScensPrefabs;
        public GameObject[] ingameScensPrefabs;

        [SerializeField]
        private PlayerPersonalDetails playerPersonalDetails;
        [SerializeField]
        private PlayerProgressData playerProgressData;
        [SerializeField]
        private SettingsData settingsData;
        [SerializeField]
        private MatchDetails MatchDetails;
        [SerializeField]
        public GameMode gameMode;
        [SerializeField]
        GameObject previousScene;

        GameScenes currentScene;

        bool isLoadingFirstTime = true;
        public int selectId;

        /// <summary>
        /// Filled from the server's lastSpinDate during login, with currentSpinDatatime taken from
        /// the device clock at the same moment, so the two can be compared for the spin timer.
        /// </summary>
        public DateTime lastSpinDatatime;
        public DateTime currentSpinDatatime;
        public int TotalSeconds;

        public double commisionFriend;

        public int ONLINE_PLAYERS = 1;
        public int PRIVATE_TABLE_ONLINE_PLAYERS = 1;
        public Sprite[] tokenType1;
        public Sprite[] tokenType2;
        public Sprite[] tokenType3;
        public Sprite[] tokenType4;

        public List<string> playersName = new List<string>();

        /// <summary>
        /// Root address kept as a constant; the login coroutine below posts to its own full address
        /// and does not build from this value.
        /// </summary>
        public const string BaseUrl = "http://gameadmin.example:3001/";

        public static bool isbannershow = true;

        public Action OnSceneLoaded;

        public bool rejoinroompending = false;
        public string rejoinroomtable_id;

        public string FCM_username;
        public string FCM_table_id;
        public string FCM_sendersocketid;
        internal bool joinrequiestfromsearch;
        internal bool start_game_from_menurequest;
        internal bool join_create_match_menu;
        internal bool from_FCM;
        internal bool loginviaclick;
        internal bool spintimeset;

        /// <summary>
        /// Static, so the avatar downloaded during login stays available after scene changes; it
        /// stays null until a download finishes.
        /// </summary>
        public static Sprite userProfileSprite = null;




        internal List<Sprite> banner_imageList;
        public static bool isPreviousMatchTableFound = false;



        /// <summary>
        /// Keeps the first manager and destroys the whole game object of any duplicate, such as a
        /// second copy in a scene loaded later.
        /// </summary>
        void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
            else
            {
                Destroy(this.gameObject);
            }
        }

        // Use this for initialization
        void Start()
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            // Keeps this object when scenes change, which the static instance relies on to stay
            // valid.
            DontDestroyOnLoad(this);
        }

        public void setMatchDetails(MatchDetails matchDetails)
        {
            MatchDetails = matchDetails;
        }

        public MatchDetails GetMatchdetails()
        {
            return MatchDetails;
        }

        /// <summary>
        /// Fills the profile, progress and settings fields, then rescales the camera and marks the
        /// game as just opened, so it expects Camera.main to exist when it runs.
        /// </summary>
        public void Init()
        {
            try
            {
                // Reads the profile held by the global-namespace GlobalGameManager, which is a
                // different class from this one, and copies its fields one by one.
                global::PlayerPersonalDetails details = global::GlobalGameManager.instance.GetPlayerPersonalDetails();

                playerPersonalDetails.userId = global::GlobalGameManager.USER_ID.ToString();
                playerPersonalDetails.userName = details.userName;
                playerPersonalDetails.emailId = details.emailId;
                playerPersonalDetails.mobileNo = details.mobileNo;
                playerPersonalDetails.password = details.password;
                playerPersonalDetails.referralCode = details.referralCode;
                playerPersonalDetails.socialId = "";
                // Coins, bonus and both wallets are all set from the first gamePoints entry, so an
                // empty gamePoints list throws and sends execution to the guest defaults.
                playerPersonalDetails.coins = details.gamePoints[0];
                playerPersonalDetails.bonus = details.gamePoints[0];
                playerPersonalDetails.winWallet = details.gamePoints[0];
                playerPersonalDetails.mainWallet = details.gamePoints[0];
                playerPersonalDetails.isKycApproved = playerPersonalDetails.isMobileVerified = true;
                playerPersonalDetails.loginType = LoginType.phone;
                // The password is cleared only for the save and put back straight after, so the
                // JSON in PlayerPrefs never holds it while the in-memory copy does.
                playerPersonalDetails.password = "";
                PlayerPrefsData.SaveData(PrefsKey.PlayerPersonalDetails, JsonMapper.ToJson(playerPersonalDetails));
                playerPersonalDetails.password = details.password;
            }
            catch (Exception e)
            {
                Debug.LogError("Error while parsing player personal details, exception = " + e.Message);
                // Guest defaults use empty ids and "000" balances, and both verification flags are
                // false; these defaults are saved, so the next read finds valid data.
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
                playerPersonalDetails.isKycApproved = playerPersonalDetails.isMobileVerified = false;
                playerPersonalDetails.loginType = LoginType.phone;
                PlayerPrefsData.SaveData(PrefsKey.PlayerPersonalDetails, JsonMapper.ToJson(playerPersonalDetails));

            }
            try
            {
                // Any failure while loading saved progress falls through to the defaults below and
                // saves them.
                playerProgressData = PlayerPrefsData.GetPlayerProgressData("");
            }
            catch (Exception)
            {
                // Creates one row of four zeroed counters for each GameMode value; for example,
                // three modes give a 3 by 4 grid of zeros.
                int count = Enum.GetNames(typeof(GameMode)).Length;
                playerProgressData.winMatches = new int[count, 4];
                playerProgressData.socialId = "";
                playerProgressData.profilePicture = "user";
                playerProgressData.winMatches = new int[count, 4];
                for (int i = 0; i < count; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        playerProgressData.winMatches[i, j] = 0;
                    }
                }
                PlayerPrefsData.SaveData(PrefsKey.PlayerProgressData, JsonMapper.ToJson(playerProgressData));
            }

            try
            {
                // If loading the saved settings fails, music and effects both default to on and
                // that choice is saved.
                settingsData = PlayerPrefsData.GetSettingsData();
            }
            catch (Exception)
            {
                settingsData.isMusicOn = settingsData.isSfxOn = true;
                PlayerPrefsData.SaveData(PrefsKey.SettingsData, JsonMapper.ToJson(settingsData));
            }


            AdjustCameraSize();

            ToggleFirstTimeLoadBool(true);
        }

        /// <summary>
        /// Posts the stored mobile number, password and device id as form fields, then passes the
        /// raw reply text to Loginresponce without checking whether the request succeeded.
        /// </summary>
        IEnumerator Login_c(string mobile)
        {
            WWWForm form = new WWWForm();
            form.AddField("email", global::GlobalGameManager.instance.GetPlayerPersonalDetails().mobileNo);
            form.AddField("LoginType", "phone");
            form.AddField("password", global::GlobalGameManager.instance.GetPlayerPersonalDetails().password);
            form.AddField("deviceId", global::GlobalGameManager.instance.GetDeviceId());

            UnityWebRequest request = UnityWebRequest.Post(
                "https://gameadmin.example:3001/login",
                form);
            yield return request.SendWebRequest();
            Debug.Log("Register responce fruitdragger= " + request.downloadHandler.text);
            Loginresponce(request.downloadHandler.text);
        }

        /// <summary>
        /// Fetches an image from the given address and turns the whole texture into a sprite with a
        /// centred pivot, stored in the static userProfileSprite.
        /// </summary>
        IEnumerator download_profile_img(string v1)
        {
            WWWForm form = new WWWForm();
            Debug.Log(v1);
            UnityWebRequest request = UnityWebRequestTexture.GetTexture(v1);

            yield return request.SendWebRequest();
            Texture2D currentImage = DownloadHandlerTexture.GetContent(request);
            userProfileSprite = Sprite.Create(currentImage, new Rect(0, 0, currentImage.width, currentImage.height), new Vector2(0.5f, 0.5f));
        }

        /// <summary>
        /// Builds a new profile from the JSON reply. It acts only when "status" is true, and any
        /// field that is missing or empty keeps the new object's default value.
        /// </summary>
        public void Loginresponce(string serverResponse)
        {
            JsonData data = JsonMapper.ToObject(serverResponse);
            PlayerPersonalDetails personalDetails = new PlayerPersonalDetails();
            Debug.Log("save prefb player details " + serverResponse);
            // Asks the server for the profile image first, so the download runs while the rest of
            // the reply is parsed.
            if (data["status"].Equals(true))
            {
                {
                    StartCoroutine(download_profile_img(data["result"]["userProfile"].ToString()));

                    // Writes the id into the current profile right away; the complete profile then
                    // replaces it at the end of this branch.
                    instance.SetUserId(data["result"]["userId"].ToString());
                    personalDetails.userId = data["result"]["userId"].ToString();
                    personalDetails.isMobileVerified = true;
                    if (data["result"]["kycStatus"] != null)
                    {
                        // KYC counts as approved only when the status text contains "Verified";
                        // when the key is absent the flag keeps its default of false.
                        if (data["result"]["kycStatus"].ToString().Contains("Verified"))
                        {
                            personalDetails.isKycApproved = true;
                        }
                        else
                        {
                            personalDetails.isKycApproved = false;
                        }
                    }
                    if (data["result"]["name"] != null && data["result"]["name"].ToString().Length > 0)
                    {
                        personalDetails.userName = data["result"]["name"].ToString();
                    }
                    // A missing or empty wallet becomes "000", so the float.Parse below still
                    // works and counts it as 0.
                    if (data["result"]["mainWallet"] != null && data["result"]["mainWallet"].ToString().Length > 0)
                    {
                        personalDetails.mainWallet = data["result"]["mainWallet"].ToString();
                    }
                    else
                    {
                        personalDetails.mainWallet = "000";
                    }
                    if (data["result"]["winWallet"] != null && data["result"]["winWallet"].ToString().Length > 0)
                    {
                        personalDetails.winWallet = data["result"]["winWallet"].ToString();
                    }
                    else
                    {
                        personalDetails.winWallet = "000";
                    }
                    if (data["result"]["emailId"] != null && data["result"]["emailId"].ToString().Length > 0)
                    {
                        personalDetails.emailId = data["result"]["emailId"].ToString();
                    }
                    if (data["result"]["socialId"] != null && data["result"]["socialId"].ToString().Length > 0)
                    {
                        personalDetails.socialId = data["result"]["socialId"].ToString();
                    }
                    if (data["result"]["mobile"] != null && data["result"]["mobile"].ToString().Length > 0)
                    {
                        personalDetails.mobileNo = data["result"]["mobile"].ToString();
                    }
                    if (data["result"]["referalCode"] != null && data["result"]["referalCode"].ToString().Length > 0)
                    {
                        personalDetails.referralCode = data["result"]["referalCode"].ToString();
                    }
                    if (data["result"]["fbimgPath"] != null && data["result"]["fbimgPath"].ToString().Length > 0)
                    {
                        personalDetails.imageUrl = data["result"]["fbimgPath"].ToString();
                    }
                    if (data["result"]["lastSpinDate"] != null && data["result"]["lastSpinDate"].ToString().Length > 0)
                    {
                        Debug.LogError("last spin save  =" + data["result"]["lastSpinDate"].ToString());
                        string lastspin_date = data["result"]["lastSpinDate"].ToString();
                        // A zero-date placeholder is swapped for a fixed earlier timestamp so
                        // Convert.ToDateTime gets a parseable value.
                        if (lastspin_date == "" || lastspin_date == "0000-00-00 00:00:00")
                        {
                            lastspin_date = "2019-05-13T14:45:26.074Z";
                            instance.lastSpinDatatime = System.Convert.ToDateTime(lastspin_date);
                        }
                        else
                        {
                            instance.lastSpinDatatime = System.Convert.ToDateTime(lastspin_date);
                        }
                        instance.spintimeset = true;
                        instance.currentSpinDatatime = DateTime.Now;
                    }

                    // Coins hold the sum of both wallets as text; for example, mainWallet "100"
                    // and winWallet "50.5" give coins "150.5".
                    personalDetails.coins = "" + (float.Parse(personalDetails.mainWallet) + float.Parse(personalDetails.winWallet));
                    // Saves the new profile to PlayerPrefs and replaces the whole in-memory
                    // profile, so fields the reply lacked are not carried over from the old one.
                    instance.SetPlayerPersonalDetails(personalDetails);
                }
            }
            else
            {

                if (data.Keys.Contains("response"))
                {

                }


            }
        }

        /// <summary>
        /// Scales the current orthographic size by the screen's height-to-width ratio divided by
        /// 1.5; for example, size 5 on 1080x1920 gives 5 / 1.5 * 1920 / 1080 ≈ 5.93. The result
        /// depends on the current size, so each call rescales it again.
        /// </summary>
        void AdjustCameraSize()
        {
            Camera.main.orthographicSize = ((Camera.main.orthographicSize / 1.5f) * Screen.height) / Screen.width;
        }
        public void SetUserId(string idToSet)
        {
            playerPersonalDetails.userId = idToSet;
        }
        /// <summary>
        /// Returns true from Init onward until someone calls ToggleFirstTimeLoadBool(false).
        /// </summary>
        public bool IsGameJustOpened()
        {
            return isLoadingFirstTime;
        }

        public void ToggleFirstTimeLoadBool(bool isShow)
        {
            isLoadingFirstTime = isShow;
        }


        public GameScenes GetSceneName()
        {
            return currentScene;
        }


        /// <summary>
        /// Destroys the old screen after one second and forces a garbage collection at 1.2 seconds,
        /// so the collection runs after the destroy has taken place.
        /// </summary>
        void WaitAndDestroyOldScreen(GameObject gm)
        {
            if (gm != null)
                Destroy(gm, 1);
            Invoke("CollectGarbages", 1.2f);
        }

        void CollectGarbages()
        {
            System.GC.Collect();
        }

        /// <summary>
        /// Replaces the stored profile and saves all of its fields to PlayerPrefs as JSON,
        /// including the password if one is set.
        /// </summary>
        public void SetPlayerPersonalDetails(PlayerPersonalDetails playerDetails)
        {
            playerPersonalDetails = playerDetails;
            string json = JsonMapper.ToJson(playerPersonalDetails);

            Debug.Log("prefab data get for user = " + playerPersonalDetails.userId);
            PlayerPrefsData.SaveData(PrefsKey.PlayerPersonalDetails, json);
        }
        public PlayerPersonalDetails GetPlayerPersonalDetails()
        {
            return playerPersonalDetails;
        }

        public PlayerProgressData GetPlayerProgressData()
        {
            return playerProgressData;
        }
        public SettingsData GetSettingsData()
        {
            return settingsData;
        }

        /// <summary>
        /// Replaces the settings and saves them at once, so they load again on the next start.
        /// </summary>
        public void SetSettingsData(SettingsData dataToAssign)
        {
            settingsData = dataToAssign;
            PlayerPrefsData.SaveData(PrefsKey.SettingsData, JsonMapper.ToJson(settingsData));
        }

        /// <summary>
        /// Resets the in-memory profile to guest values and clears all progress; this method writes
        /// nothing to PlayerPrefs, so the saved profile stays until something saves over it.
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

            // Builds the same zeroed grid as Init, with one row per GameMode value and four
            // columns.
            int count = Enum.GetNames(typeof(GameMode)).Length;
            playerProgressData.winMatches = new int[count, 4];
            playerProgressData.socialId = "";
            playerProgressData.profilePicture = "user";
            for (int i = 0; i < count; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    playerProgressData.winMatches[i, j] = 0;
                }
            }
        }
    }
    /// <summary>
    /// Serialised to JSON with JsonMapper for PlayerPrefs; balances are kept as strings, and coins
    /// holds the summed wallets as text.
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
        public LoginType loginType;
        public bool isKycApproved;
        public bool isMobileVerified;
        public int totalWin;
        public int totalLoss;
        /// <summary>
        /// Default avatar address used when login gives no image path.
        /// </summary>
        public string imageUrl = "http://203.0.113.11/profile_photo_8.png";

    }
    /// <summary>
    /// Holds per-mode win counts in winMatches, a grid with one row per GameMode value and four
    /// columns.
    /// </summary>
    [Serializable]
    public class PlayerProgressData
    {
        public string profilePicture;
        public string socialId;
        public int[,] winMatches;
    }
    /// <summary>
    /// Holds the current match. The manager only stores and returns this object and does not fill
    /// it itself.
    /// </summary>
    [System.Serializable]
    public class MatchDetails
    {
        public string roomId;
        public string tableId;
        public PlayerDetails[] playerDetails;
        public int numberOfPlayers;
        public string entryAmount;
        public string winnigAmount;
        public List<string> winnersList;
        public bool isQuickMode;
        public bool isRoomCreator;
        public GameMode gameMode;
        public string remainingTime;
        public int currentTournamentRound;

        /// <summary>
        /// Searches players in order and returns the first whose userId matches, or null when none
        /// does; it expects playerDetails to be set.
        /// </summary>
        public PlayerDetails GetPlayerDetails(string id)
        {
            PlayerDetails _playerDetails = null;
            for (int i = 0; i < playerDetails.Length; i++)
            {
                if (playerDetails[i].userId == id)
                {
                    _playerDetails = playerDetails[i];
                    break;
                }
            }
            return _playerDetails;
        }
    }


    /// <summary>
    /// Holds one player's in-match state. IsOneKillEvent lets listeners subscribe to a single bool
    /// signal through the isOneQuillTrigger delegate.
    /// </summary>
    public class PlayerDetails
    {
        public string userId;
        public string userName;
        public Sprite profileImage;
        public bool isPlayerLeft;
        public int playerLife;
        public string profileUrl;
        public bool isOneKill;

        public delegate void isOneQuillTrigger(bool isTrue);
        public event isOneQuillTrigger IsOneKillEvent;


    }
}
