/*
 * Keeps one manager object alive across scene loads, holding the player's profile, settings,
 * progress and card styles, which it mirrors to PlayerPrefsData as JSON, and swapping screen
 * prefabs in and out of the scene. On a cold start it launches coroutines that fetch the asset
 * bundle version, social links, notice text, payment gateways, clubs and banners. It also loads
 * saved data through Initialise, sizes the camera to the screen and shows the main menu. When a
 * second copy wakes up, the first copy reruns most of that setup through Start2 and the copy is
 * destroyed. Other code reaches it through the static instance and static fields, and each network
 * result fills its field only when its response arrives.
 */
#region Header NAMESPACES

using LitJson;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

#endregion Header NAMESPACES

public class GlobalGameManager : MonoBehaviour
{
    #region Fields

    public GamePackage gamePackage;
    public bool cardSelected;
    public Sprite defaultUserProfileSprite;

    [SerializeField]
    private LoginType LoginType;

    public static GlobalGameManager instance;

    /// <summary>
    /// Stays -1 until Initialise reads the saved id. It then holds 0 when no id is saved, and
    /// LogOut also sets it to 0.
    /// </summary>
    public static int USER_ID = -1;
    // Base of the lobby REST services; its last five characters are the port and "/".
    public static string SERVER_URL = GameConstants.NORMAL_GAMES_URL;
    /// <summary>
    /// Screen prefabs indexed by the integer value of GameScenes, so their order in the inspector
    /// must match that enum.
    /// </summary>
    public UnityEngine.GameObject[] gameScensPrefabs;

    // The value indexes gameScensPrefabs, as GameScenes does.
    public enum GAME_LIST
    {
        Game_MainMenu = 0,
        Game_Rummy = 1
    }
    /// <summary>
    /// Set by CalculateCameraAdjustAmount for screens to shift camera positions by; it is 0 at a
    /// 3:2 aspect.
    /// </summary>
    public float cameraPosAdjustAmount;
    /// <summary>
    /// True after a cold start through Start and false after Start2 reruns setup for a duplicate
    /// manager.
    /// </summary>
    public static bool isFirstTimeLoading = false;
    public static bool isFirstTimeLoading_popup = false;
    public static bool isFirstTimenotice;
    public static bool IsRoomJoiner = false;
    public static Texture2D playerProfileImage = null;
    public static Texture2D AdhaarFront = null;
    public static Texture2D AdhaarBack = null;
    public static Texture2D Pan = null;

    /// <summary>
    /// Filled in Start and Start2 with the four characters before the trailing slash of the portal
    /// base, so a base ending in ":8080/" gives "8080".
    /// </summary>
    [SerializeField]
    private string GAME_PORT = "";

    [SerializeField]
    private PlayerPersonalDetails playerPersonalDetails = new PlayerPersonalDetails();

    [SerializeField]
    private SettingsData settingsData = new SettingsData();

    [SerializeField]
    private PlayerProgressData playerProgressData = new PlayerProgressData();

    public static Texture2D front = null;
    public static Texture2D back = null;
    public static Texture2D face = null;
    /// <summary>
    /// Overwritten in Start and Start2 with the main camera's size before
    /// CalculateCameraAdjustAmount changes it.
    /// </summary>
    public static float INITITAL_CAM_SIZE = 7.0f;
    /// <summary>
    /// Root of the screen prefab now shown; LoadScene destroys it when the next screen is
    /// instantiated.
    /// </summary>
    public GameObject previousScene;
    /// <summary>
    /// Kept in step with PlayerPrefsData by SetCardBackStyle and SetCardFrontStyle, and reread from
    /// it by Initialise and ResetPlayerDetails.
    /// </summary>
    public int CardBackIndex, CardFrontIndex;
    public bool ImageCaptureFunctionCallFromKYCManager;
    internal bool isplayerOut_pool = false;
    internal bool ispool_game = false;
    internal bool isDeal_game = false;
    public float timeWhenClickOnTournamentPlayButton;
    #endregion Fields

    #region Properties

    [SerializeField]
    private GameScenes currentScene;

    [SerializeField]
    private GameMode gameMode;
    private bool isPreviousMatchAvailable = false;

    [SerializeField]
    private RoomData currentRoomDetails;

    public Teenpatti_Games Teenpatti_GameType { get; internal set; }

    internal Teenpatti_match_details teenpatti_match_details;

    internal string paymentgateway_url;

    public static social_link social_link_;
    public UnityEngine.Sprite[] avatarSprites;
    public UnityEngine.Object recent_gameobjectdownloaded;
    public int T_winning_amount
    {
        get;
        internal set;
    }

    #endregion Properties
    /// <summary>
    /// Wraps playerProfileImage, which must not be null, in a sprite with its pivot at the
    /// bottom-left corner and 0.01 pixels per unit. At that scale each texture pixel spans 100
    /// world units.
    /// </summary>
    public Sprite getplayer_profile_sprite()
    {
        Texture2D _t2d = playerProfileImage;
        Rect _rect = new Rect(0, 0, _t2d.width, _t2d.height);

        Sprite.Create(_t2d, _rect, new Vector2(0f, 0f), 1f);
        return Sprite.Create(_t2d, _rect, new Vector2(0f, 0f), 0.01f);

    }

    #region Methods

    /// <summary>
    /// The first manager becomes the singleton and survives scene loads. A later copy, for example
    /// from reloading a scene that contains one, asks the existing instance to rerun setup through
    /// Start2 and then destroys itself, so instance never changes after the first Awake.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            // The servers write numbers with a decimal point, whatever the device's language.
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        }
        else
        {
            instance.Start2();
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Scales the camera by how far the screen's width-to-height ratio is from 1.5. At 1080x1920
    /// the factor is 1.5 - 0.5625 = 0.9375, so the orthographic size grows by 2.97 * 0.9375 ≈ 2.78
    /// and cameraPosAdjustAmount becomes 1.35. At 1920x1080 the factor is about -0.278, so the size
    /// shrinks by about 0.83. The change is added to the camera's current size, so each call shifts
    /// it again.
    /// </summary>
    private void CalculateCameraAdjustAmount()
    {
        float defaultOrthographicCamSize = 2.97f;
        float defaultCameraPosAdjustAmount = 1.44f;
        float aspectRatio = 1.5f - (float)Screen.width / Screen.height;
        float orthographicSizeAdjustAmount = defaultOrthographicCamSize * aspectRatio;
        cameraPosAdjustAmount = defaultCameraPosAdjustAmount * aspectRatio;
        Camera.main.orthographicSize = Camera.main.orthographicSize + orthographicSizeAdjustAmount;
    }
    public static List<Club_responce_data> club_list;
    /// <summary>
    /// The first two-second wait outlasts the one-second delayed Destroy in
    /// WaitAndDestroyOldScreen, so the old screen's assets are already unreferenced when they are
    /// unloaded. The managed heap is then collected two seconds later.
    /// </summary>
    IEnumerator CollectGarbages()
    {
        yield return new WaitForSeconds(2);
        Resources.UnloadUnusedAssets();
        yield return new WaitForSeconds(2);
        GC.Collect();
    }



    #region GameManagerScriptFunctions
    public int GetCardBackIndex()
    {
        return CardBackIndex;
    }

    public int GetCardFrontIndex()
    {
        return CardFrontIndex;
    }

    public string GetDeviceId()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public string GetFacebookImageURL(string socialID)
    {
        return "http://graph.facebook.com/" + socialID + "/picture?type=large";
    }

    public GameMode GetGameMode()
    {
        return gameMode;
    }

    /// <summary>
    /// Rereads the saved login type each time, defaulting to value 0, and overwrites the serialized
    /// field with it.
    /// </summary>
    public LoginType GetLoginType()
    {
        LoginType = (LoginType)PlayerPrefsData.GetInt(PrefsKey.LoginType, 0);
        return LoginType;
    }

    public PlayerPersonalDetails GetPlayerPersonalDetails()
    {
        return playerPersonalDetails;
    }

    public PlayerProgressData GetPlayerPrgressData()
    {
        return playerProgressData;
    }

    /// <summary>
    /// When the fetched social links carry a website, that value also replaces
    /// GameConstants.GAME_PORTAL_URL, so later calls keep returning it even if social_link_ is
    /// cleared.
    /// </summary>
    public string GetPortalURL()
    {
        if (social_link_ == null || string.IsNullOrEmpty(social_link_.website))
        {
            return GameConstants.GAME_PORTAL_URL;
        }
        else
        {
            GameConstants.GAME_PORTAL_URL = social_link_.website;
            return social_link_.website;
        }
    }

    public RoomData GetRoomDetails()
    {
        return currentRoomDetails;
    }

    public GameScenes GetSceneName()
    {
        return currentScene;
    }

    public string GetServerPort()
    {
        return GAME_PORT;
    }

    public SettingsData GetSettingsData()
    {
        return settingsData;
    }

    /// <summary>
    /// Posts an empty form and scans the gateways that have both status and client_status equal to
    /// "1". Each such entry overwrites paymentgateway_url, so the last one in the list wins. A
    /// "manual" entry stores the word "manual" and reads its UPI id and barcode URL by position
    /// from extra_data. The first value is the id and the second is the URL, whatever their keys,
    /// so extra_data needs at least two entries.
    /// </summary>
    public IEnumerator Getpaymentgateways()
    {
        UnityWebRequest request = UnityWebRequest.Post("https://portal.example:3001/getpaymentGatewayes", new WWWForm());
        yield return request.SendWebRequest();
        Debug.Log("paymentgateways URLs = " + request.downloadHandler.text);
        paymentgatewayes_responce _result = JsonConvert.DeserializeObject<paymentgatewayes_responce>(request.downloadHandler.text);
        if (_result.status)
        {

            foreach (var item in _result.result)
            {
                if (item.status == "1" && item.client_status == "1")
                {
                    if (item.unique_slug == "manual")
                    {
                        GlobalGameManager.instance.paymentgateway_url = "manual";

                        List<menualpaymentresponce_> test = JsonConvert.DeserializeObject<List<menualpaymentresponce_>>(item.extra_data);

                        menualpaymentresponce_data menual = new menualpaymentresponce_data();
                        menual.upi_id = test[0].value;
                        menual.BarCodeUrl = test[1].value;
                        GlobalGameManager.instance.paymentgateway_menualupi = menual.upi_id;
                        GlobalGameManager.instance.paymentgateway_barcodeurl = menual.BarCodeUrl;

                        // The barcode sprite arrives later through the callback, so
                        // barcodeImageMenual stays at its old value until the download finishes.
                        WebServices.instance.DownloadImage_banner(menual.BarCodeUrl, "barcode" + item.id, (Sprite downloadedSprite, string imageName) =>
                        {
                            GlobalGameManager.instance.barcodeImageMenual = downloadedSprite;
                        });
                    }
                    else
                    {
                        GlobalGameManager.instance.paymentgateway_url = item.api_url;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The arrays are sized from the enum name counts before anything is read, so a fresh install
    /// gets one slot per GamePoints and SettingsType name. The Settings key marks whether data was
    /// ever saved. Without it, guest defaults are written at once: every setting true and every
    /// point "000". With it, each JSON blob is restored separately, and a blob that fails to parse
    /// is replaced by defaults and saved back.
    /// </summary>
    public void Initialise()
    {
        playerPersonalDetails.gamePoints = new string[Enum.GetNames(typeof(GamePoints)).Length];
        settingsData.settings = new bool[Enum.GetNames(typeof(SettingsType)).Length];
        // Progress data is loaded in both branches, before the Settings check.
        playerProgressData = PlayerPrefsData.GetPlayerProgressData("");
        if (!PlayerPrefsData.HasKey(PrefsKey.Settings))
        {
            playerPersonalDetails.userName = "Guest";
            for (int i = 0; i < settingsData.settings.Length; i++)
            {
                settingsData.settings[i] = true;
            }
            for (int i = 0; i < playerPersonalDetails.gamePoints.Length; i++)
            {
                playerPersonalDetails.gamePoints[i] = "000";
            }

            CardBackIndex = PlayerPrefsData.GetInt(PrefsKey.BackSideCardIndex, 0);
            CardFrontIndex = PlayerPrefsData.GetInt(PrefsKey.FrontSideCardIndex, 0);

            PlayerPrefsData.SaveData(PrefsKey.PersonalDetails, JsonUtility.ToJson(playerPersonalDetails));
            PlayerPrefsData.SaveData(PrefsKey.Settings, JsonUtility.ToJson(settingsData));
            PlayerPrefsData.SaveAll();
        }
        else
        {
            try
            {

                settingsData = JsonUtility.FromJson<SettingsData>(PlayerPrefsData.GetString(PrefsKey.Settings, ""));
                // The raw JSON strings are kept in dummySettings and dummyLogin for inspection
                // alongside the parsed objects.
                dummySettings = PlayerPrefsData.GetString(PrefsKey.Settings, "");
            }
            catch (Exception ex)
            {
                settingsData = new SettingsData();
                settingsData.settings = new bool[Enum.GetNames(typeof(SettingsType)).Length];
                for (int i = 0; i < settingsData.settings.Length; i++)
                {
                    settingsData.settings[i] = true;
                }
                SetSettingsData(settingsData);
                Debug.LogError("Exception foubnd= " + ex.ToString());
            }

            try
            {
                playerPersonalDetails = JsonUtility.FromJson<PlayerPersonalDetails>(PlayerPrefsData.GetString(PrefsKey.PersonalDetails, ""));
                dummyLogin = PlayerPrefsData.GetString(PrefsKey.PersonalDetails, "");
            }
            catch (Exception)
            {
                playerPersonalDetails = new PlayerPersonalDetails();
                playerPersonalDetails.gamePoints = new string[Enum.GetNames(typeof(GamePoints)).Length];
                SetPlayerPersonalDetails(playerPersonalDetails);
            }
            CardBackIndex = PlayerPrefsData.GetInt(PrefsKey.BackSideCardIndex, 0);
            CardFrontIndex = PlayerPrefsData.GetInt(PrefsKey.FrontSideCardIndex, 0);
        }
        // Read last, so USER_ID reflects the saved id even on a first run, where it becomes 0.
        USER_ID = PlayerPrefsData.GetInt(PrefsKey.UserId, 0);
        Debug.Log("Loading Game With User Id" + USER_ID);
    }

    public bool IsPreviousTableAvailable()
    {
        return isPreviousMatchAvailable;
    }
    /// <summary>
    /// Clears the pool-out flag, schedules the current screen for destruction one second later, and
    /// instantiates the prefab whose index is the GameScenes value. The new screen and the old one
    /// coexist for that second.
    /// </summary>
    public void LoadScene(GameScenes gameScene)
    {
        instance.isplayerOut_pool = false;
        if (previousScene != null)
        {
            WaitAndDestroyOldScreen(previousScene);
        }
        previousScene = Instantiate(gameScensPrefabs[(int)gameScene], Vector3.zero, Quaternion.identity);
        currentScene = gameScene;

    }

    /// <summary>
    /// Resets the account to a guest in memory and in PlayerPrefsData; match counts are zeroed
    /// locally only and not sent to the server. The loop runs over the length of winMatches but
    /// also writes totalMatches, so totalMatches must be at least as long.
    /// </summary>
    public void LogOut()
    {
        PlayerPrefsData.SaveData(PrefsKey.UserId, 0);
        playerPersonalDetails.password = "";
        playerPersonalDetails.emailId = "";
        playerPersonalDetails.mobileNo = "";
        playerPersonalDetails.password = "";
        playerPersonalDetails.userName = "Guest";
        playerPersonalDetails.IsOtpVerified = false;
        playerPersonalDetails.referralCode = "------";
        USER_ID = 0;
        for (int i = 0; i < playerPersonalDetails.gamePoints.Length; i++)
        {
            playerPersonalDetails.gamePoints[i] = "000";
        }
        for (int i = 0; i < playerProgressData.winMatches.Length; i++)
        {
            int total = 0;
            int win = 0;

            playerProgressData.totalMatches[i] = total;
            playerProgressData.winMatches[i] = win;
        }
        SetPlayerProgressData(playerProgressData, false);
        SetPlayerPersonalDetails(playerPersonalDetails);

        // A downloaded profile texture is destroyed before being replaced, but the default
        // sprite's texture is kept, since other sprites still use it.
        if (playerProfileImage != null && playerProfileImage != this.defaultUserProfileSprite.texture)
            DestroyImmediate(playerProfileImage);
        playerProfileImage = this.defaultUserProfileSprite.texture;

        // Open screens are told to redraw, and either may be absent when LogOut runs.
        if (MainMenuController.instance != null)
        {
            MainMenuController.instance.UpdateUserProfile();
        }

        if (PlayerProfileManager.instance != null)
        {
            PlayerProfileManager.instance.OnProfileDownloaded();
        }
    }

    /// <summary>
    /// Saves every data blob before the in-game state is flushed, then frees a downloaded profile
    /// texture the same way LogOut does.
    /// </summary>
    private void OnApplicationQuit()
    {
        SaveAllData();
        if (InGameManager.instance != null)
        {
            InGameManager.instance.FlushGameData(false);
        }

        if (playerProfileImage != null && playerProfileImage != this.defaultUserProfileSprite.texture)
            DestroyImmediate(playerProfileImage);
    }

    /// <summary>
    /// Builds fresh guest details and writes only those to PlayerPrefsData. The settings are set
    /// back to true in memory but stay unsaved until SetSettingsData or SaveAllData runs.
    /// </summary>
    public void ResetPlayerDetails()
    {
        PlayerPersonalDetails playDetails = new PlayerPersonalDetails();
        playDetails.gamePoints = new string[Enum.GetNames(typeof(GamePoints)).Length];
        playDetails.userName = "Guest";
        for (int i = 0; i < settingsData.settings.Length; i++)
        {
            settingsData.settings[i] = true;
        }
        for (int i = 0; i < playDetails.gamePoints.Length; i++)
        {
            playDetails.gamePoints[i] = "000";
        }

        CardBackIndex = PlayerPrefsData.GetInt(PrefsKey.BackSideCardIndex, 0);
        CardFrontIndex = PlayerPrefsData.GetInt(PrefsKey.FrontSideCardIndex, 0);
        Debug.LogError(PlayerPrefsData.GetInt(PrefsKey.BackSideCardIndex, 0) + "   " + PlayerPrefsData.GetInt(PrefsKey.FrontSideCardIndex, 0));
        PlayerPrefsData.SaveData(PrefsKey.PersonalDetails, JsonUtility.ToJson(playDetails));
        PlayerPrefsData.SaveAll();
        playerPersonalDetails = playDetails;
        if (MainMenuController.instance != null)
        {
            MainMenuController.instance.UpdateAllText();
        }
    }

    /// <summary>
    /// Each setter writes its blob, and SaveAll then commits them in one step; progress is not sent
    /// to the server.
    /// </summary>
    private void SaveAllData()
    {
        SetPlayerPersonalDetails(playerPersonalDetails);
        SetSettingsData(settingsData);
        SetPlayerProgressData(playerProgressData, false);
        PlayerPrefsData.SaveAll();
    }

    public void SetCardBackStyle(int BackSidecardIndex)
    {
        CardBackIndex = BackSidecardIndex;
        PlayerPrefsData.SaveData(PrefsKey.BackSideCardIndex, CardBackIndex);
    }

    public void SetCardFrontStyle(int index)
    {
        CardFrontIndex = index;
        PlayerPrefsData.SaveData(PrefsKey.FrontSideCardIndex, CardFrontIndex);
    }

    public void SetGameMode(GameMode gameModeToBeAssign)
    {
        gameMode = gameModeToBeAssign;
    }

    public void SetLoginType(LoginType type)
    {
        LoginType = type;
        PlayerPrefsData.SaveData(PrefsKey.LoginType, (int)type);
    }

    /// <summary>
    /// If the points array is missing or shorter than the GamePoints name count, it is replaced by
    /// a new array of nulls, and the old entries are dropped. With three names and a two-element
    /// array, the stored array has three null slots. The object is kept by reference, so later
    /// changes to it reach the manager too.
    /// </summary>
    public void SetPlayerPersonalDetails(PlayerPersonalDetails playerDetails)
    {
        int gamePointLength = Enum.GetNames(typeof(GamePoints)).Length;
        if (playerDetails.gamePoints == null || playerDetails.gamePoints.Length < gamePointLength)
        {
            playerDetails.gamePoints = new string[gamePointLength];
        }

        playerPersonalDetails = playerDetails;
        PlayerPrefsData.SaveData(PrefsKey.PersonalDetails, JsonUtility.ToJson(playerPersonalDetails));
    }

    /// <summary>
    /// With isReflectToServer, the progress is serialised by LitJson to a string, and that string
    /// is nested inside the request JSON with the user id as text, so the server receives it
    /// encoded twice.
    /// </summary>
    public void SetPlayerProgressData(PlayerProgressData datToAssign, bool isReflectToServer = false)
    {
        playerProgressData = datToAssign;
        PlayerPrefsData.SaveData(PrefsKey.PlayerProgressData, JsonUtility.ToJson(datToAssign));

        if (isReflectToServer)
        {
            SetPlayerProgressRequestData playerProgressRequestData = new SetPlayerProgressRequestData();
            playerProgressRequestData.userId = "" + USER_ID;
            playerProgressRequestData.playerProgress = JsonMapper.ToJson(playerProgressData);
            WebServices.instance.SendRequest(RequestType.SetPlayerprogressData, JsonMapper.ToJson(playerProgressRequestData), true, true);
        }
    }

    /// <summary>
    /// Copies the room's game mode into gameMode as well, so GetGameMode matches the current room;
    /// room must not be null.
    /// </summary>
    public void SetRoomData(RoomData room)
    {
        currentRoomDetails = room;
        SetGameMode(room.gameMode);
    }

    /// <summary>
    /// Same rule as SetPlayerPersonalDetails: a short or missing array becomes a new one, with
    /// every setting false.
    /// </summary>
    public void SetSettingsData(SettingsData settings)
    {

        int settingsLength = Enum.GetNames(typeof(SettingsType)).Length;
        if (settings.settings == null || settings.settings.Length < settingsLength)
        {
            Debug.LogError("Null Reference exception storing null value... settingsLength");
            settings.settings = new bool[settingsLength];
        }

        settingsData = settings;
        PlayerPrefsData.SaveData(PrefsKey.Settings, JsonUtility.ToJson(settingsData));
    }

    private void SetText()
    {
    }



    /// <summary>
    /// Begins by replacing banner_imageList with an empty list, so banners already downloaded into
    /// it are dropped. It then stores the notice text only when the response status is true, and
    /// otherwise leaves notice_text unchanged.
    /// </summary>
    public IEnumerator shownotice_text()
    {
        instance.banner_imageList = new List<Sprite>();
        UnityWebRequest notice_Text = UnityWebRequest.Get("http://portal.example:3001/getnoticetext");
        yield return notice_Text.SendWebRequest();
        Debug.Log("notice Text react respponce = " + notice_Text.downloadHandler.text + "   URl = http://portal.example:3001/getnoticetext");

        Notice_responce my_Notify_response = JsonConvert.DeserializeObject<Notice_responce>(notice_Text.downloadHandler.text);
        if (my_Notify_response.status)
        {
           instance.notice_text = my_Notify_response.result.ftbanner_text;
            Debug.Log("Notice Text = " + instance.notice_text);
        }
    }
    /// <summary>
    /// Shape of the notice response: a success flag and an object holding the banner text.
    /// </summary>
    [Serializable]
    public class Notice_responce
    {
        public bool status;
        public Notice_text_obj result;
    }

    [Serializable]
    public class Notice_text_obj
    {
        public string ftbanner_text;
    }


    /// <summary>
    /// Fetches and stores the notice text exactly as shownotice_text does, including emptying
    /// banner_imageList first.
    /// </summary>
    public IEnumerator Get_URL_Social()
    {
        instance.banner_imageList = new List<Sprite>();
        UnityWebRequest notice_Text = UnityWebRequest.Get("http://portal.example:3001/getnoticetext");
        yield return notice_Text.SendWebRequest();
        Debug.Log("notice Text react respponce = " + notice_Text.downloadHandler.text + "   URl = http://portal.example:3001/getnoticetext");
        Notice_responce my_Notify_response = JsonConvert.DeserializeObject<Notice_responce>(notice_Text.downloadHandler.text);
        if (my_Notify_response.status)
        {
            instance.notice_text = my_Notify_response.result.ftbanner_text;
            Debug.Log("Notice Text = " + instance.notice_text);
        }
    }

    /// <summary>
    /// Stores the fetched links in the static social_link_, which GetPortalURL then prefers over
    /// the built-in portal URL.
    /// </summary>
    public IEnumerator getsocial_linq()
    {
        UnityWebRequest request = UnityWebRequest.Get("http://portal.example:3001/getsociallink");
        yield return request.SendWebRequest();
        Debug.Log("get social link = " + request.downloadHandler.text);
        get_social_link_res _result = JsonConvert.DeserializeObject<get_social_link_res>(request.downloadHandler.text);
        if (_result.status)
        {
            social_link_ = _result.result;
        }
    }

    /// <summary>
    /// Passes only the version field of the response to assetbundleresponce, which decides whether
    /// cached bundles must go.
    /// </summary>
    public IEnumerator getassetsbundle_version()
    {
        UnityWebRequest request = UnityWebRequest.Get("http://portal.example:3001/getassetsbundleurl");
        yield return request.SendWebRequest();

        Debug.Log("get getassetsbundleurl = " + request.downloadHandler.text);
        string version = JsonConvert.DeserializeObject<bundleresponceversion>(request.downloadHandler.text).version;
        Debug.LogError("assetsbundle vestion = " + version);
        this.assetbundleresponce(version);
    }


    /// <summary>
    /// Shape of the bundle version response; only version is read.
    /// </summary>
    public class bundleresponceversion
    {
        public string version;
    }

    public class get_social_link_res
    {
        public bool status;
        public social_link result;
    }
    /// <summary>
    /// Links and texts from the social link service, each empty until a response arrives.
    /// </summary>
    public class social_link
    {
        public string facebook_url = "";
        public string youtube_url = "";
        public string instagram_url = "";
        public string whatsaap_url = "";
        public string telegram_url = "";
        public string termsandcnditionurl = "";
        public string privacyurl = "";
        public string shareText = "";
        public string website = "";
    }


    /// <summary>
    /// A missing stored version or a different one clears every cached bundle, and the new version
    /// is then stored, so the clearing happens once for each server version change. The room
    /// handler is asked to recheck bundles only when its object is active. Any exception there,
    /// such as the handler not existing yet, is swallowed.
    /// </summary>
    public void assetbundleresponce(string version)
    {
        if (PlayerPrefs.HasKey("assets_version"))
        {
            if (version != PlayerPrefs.GetString("assets_version"))
            {
                Debug.LogError("getassetsbundleurl verstion miss match the key");

                delete_assets_bundlekeys();


                PlayerPrefs.SetString("assets_version", version);
            }

        }
        else
        {
            Debug.LogError("getassetsbundleurl not have the key");
            delete_assets_bundlekeys();
            PlayerPrefs.SetString("assets_version", version);

        }
        try
        {
            if (MainMenuRoomHandller.instance.gameObject.active)
            {
                MainMenuRoomHandller.instance.check_assetsbundle();
            }
        }
        catch
        {

        }
    }

    /// <summary>
    /// Removes the PlayerPrefs keys and Unity's cached versions for each bundle name, then nulls
    /// every slot of the scene manager's loaded bundle array so that no loaded object stays
    /// referenced there.
    /// </summary>
    public void delete_assets_bundlekeys()
    {
        PlayerPrefs.DeleteKey("teenpatti_object");
        PlayerPrefs.DeleteKey(nameof(GlobalGameManager));
        PlayerPrefs.DeleteKey("dragon_vs_tiger_gamescene");
        PlayerPrefs.DeleteKey("andarbahar_gamescene");
        PlayerPrefs.DeleteKey("7updown_gamescene");
        PlayerPrefs.DeleteKey("aviator");
        PlayerPrefs.DeleteKey("fruit_Cutter_gamescene");
        PlayerPrefs.DeleteKey("Dream_Catcher_game_object");
        PlayerPrefs.DeleteKey("car_roulette_game_scene");
        PlayerPrefs.DeleteKey("table_casino_36");
        PlayerPrefs.DeleteKey("table_12_casino");
        PlayerPrefs.DeleteKey("teenpatti_object");
        PlayerPrefs.DeleteKey("GamePlay");

        Caching.ClearAllCachedVersions("rummy");
        Caching.ClearAllCachedVersions("teenpatti");
        Caching.ClearAllCachedVersions("roulette12");
        Caching.ClearAllCachedVersions("roulette");
        Caching.ClearAllCachedVersions("car_roulette");
        Caching.ClearAllCachedVersions("dream");
        Caching.ClearAllCachedVersions("fruitcutter");
        Caching.ClearAllCachedVersions("aviator");
        Caching.ClearAllCachedVersions("7updown");
        Caching.ClearAllCachedVersions("andarbahar");
        Caching.ClearAllCachedVersions("dragonvstiger");
        Caching.ClearAllCachedVersions("ludo");
        for (int i = 0; i < global_all_scene_manager.instance.assetsbundlelistgameobject.Length; i++)
        {
            global_all_scene_manager.instance.assetsbundlelistgameobject[i] = null;
        }
    }

    /// <summary>
    /// The network coroutines start first so their requests run while setup continues. The camera
    /// size is recorded before CalculateCameraAdjustAmount changes it, and Initialise must run
    /// before LoadScene so that the main menu sees the loaded profile. The chosen table and
    /// ambience are reset to index 0 on every start.
    /// </summary>
    private void Start()
    {
        StartCoroutine(getassetsbundle_version());
        StartCoroutine(getsocial_linq());
        StartCoroutine(shownotice_text());
        StartCoroutine(Getpaymentgateways());
        GAME_PORT = "http://portal.example:3001/".Substring("http://portal.example:3001/".Length - 5, 4);
        avatarSprites = Resources.LoadAll<Sprite>("Avatars");
        INITITAL_CAM_SIZE = Camera.main.orthographicSize;
        Screen.fullScreen = true;
        CalculateCameraAdjustAmount();
        isFirstTimeLoading = true;
        isFirstTimeLoading_popup = true;
        Screen.sleepTimeout = (int)UnityEngine.SleepTimeout.NeverSleep;
        Initialise();
        LoadScene(GameScenes.MainMenu);
        StartCoroutine(getClub_List());
        StartCoroutine(show_Popup_banners());
        StartCoroutine(showbanners());
        PlayerPrefsData.SaveData(PrefsKey.SelectedTableIndex, 0);
        PlayerPrefsData.SaveData(PrefsKey.SelectedAmbienceIndex, 0);
    }
    public List<Sprite> banner_imageList;
    public int all_banner;
    internal string firebasetoken;
    internal bool isfirebasetoken_submit;
    /// <summary>
    /// Runs on the surviving manager when a duplicate wakes up. It repeats Start's setup with the
    /// first-time flags false, but it refetches only the notice, clubs and banners, not the bundle
    /// version, social links or payment gateways.
    /// </summary>
    public void Start2()
    {
        StartCoroutine(shownotice_text());
        GAME_PORT = "http://portal.example:3001/".Substring("http://portal.example:3001/".Length - 5, 4);
        avatarSprites = Resources.LoadAll<Sprite>("Avatars");
        INITITAL_CAM_SIZE = Camera.main.orthographicSize;
        Screen.fullScreen = true;
        CalculateCameraAdjustAmount();
        isFirstTimeLoading = false;
        isFirstTimeLoading_popup = false;
        Screen.sleepTimeout = (int)UnityEngine.SleepTimeout.NeverSleep;
        Initialise();
        LoadScene(GameScenes.MainMenu);
        StartCoroutine(getClub_List());
        StartCoroutine(show_Popup_banners());
        StartCoroutine(showbanners());
        PlayerPrefsData.SaveData(PrefsKey.SelectedTableIndex, 0);
        PlayerPrefsData.SaveData(PrefsKey.SelectedAmbienceIndex, 0);
    }
    /// <summary>
    /// Filled by show_Popup_banners in the order the downloads finish; all_Popup_banner holds the
    /// count expected.
    /// </summary>
    public List<Sprite> Popup_banner_imageList;
    public int all_Popup_banner;


    /// <summary>
    /// all_Popup_banner is set to the server's count before any image has downloaded, so a list
    /// shorter than that count means downloads are still in progress. Each image is requested under
    /// a name built from its banner id.
    /// </summary>
    public IEnumerator show_Popup_banners()
    {
        instance.Popup_banner_imageList = new List<Sprite>();

        UnityWebRequest banners = UnityWebRequest.Get("http://portal.example:3001/get_popup_bannerapi");
        yield return banners.SendWebRequest();
        Debug.Log("Popbanner react respponce = " + banners.downloadHandler.text);
        Banner_responce banner_Result = JsonConvert.DeserializeObject<Banner_responce>(banners.downloadHandler.text);
        if (banner_Result.status)
        {
            all_Popup_banner = banner_Result.result.Count;
            foreach (var r in banner_Result.result)
            {
                WebServices.instance.DownloadImage_banner(r.banner_image, "popupbanner" + r.banner_id, (Sprite downloadedSprite, string imageName) =>
                {
                    instance.Popup_banner_imageList.Add(downloadedSprite);
                });
            }

        }
    }
    /// <summary>
    /// Unlike the popups, every banner is requested under the same image name. The count is again
    /// set before the downloads finish.
    /// </summary>
    public IEnumerator showbanners()
    {
        instance.banner_imageList = new List<Sprite>();
        UnityWebRequest banners = UnityWebRequest.Get("http://portal.example:3001/getbannerapi");
        yield return banners.SendWebRequest();
        Debug.Log("banner react respponce = " + banners.downloadHandler.text);
        Banner_responce banner_Result = JsonConvert.DeserializeObject<Banner_responce>(banners.downloadHandler.text);
        if (banner_Result.status)
        {
            all_banner = banner_Result.result.Count;
            foreach (var r in banner_Result.result)
            {
                WebServices.instance.DownloadImage_banner(r.banner_image, "facebook", (Sprite downloadedSprite, string imageName) =>
                {
                    // autoscroll_banner_ad starts showing them once the list is full.
                    instance.banner_imageList.Add(downloadedSprite);
                });
            }
        }
    }
    /// <summary>
    /// Shape of both banner responses; result holds one entry per banner.
    /// </summary>
    [Serializable]
    public class Banner_responce
    {
        public bool status;
        public List<Banner> result;
    }
    [Serializable]
    public class Banner
    {
        public int banner_id;
        public string banner_image;
        public string banner_tt;
    }
    /// <summary>
    /// Posts an empty form and replaces the static club_list with the whole result list.
    /// </summary>
    private IEnumerator getClub_List()
    {
        WWWForm form = new WWWForm();

        UnityWebRequest request = UnityWebRequest.Post("http://portal.example:3001/getclubs", form);
        yield return request.SendWebRequest();
        Debug.Log("club List responce  = " + request.downloadHandler.text);

        club_list = Newtonsoft.Json.JsonConvert.DeserializeObject<Club_resp>(request.downloadHandler.text).result;
    }


    public void TogglePreviousMatchStatus(bool isMatchAvailable)
    {
        isPreviousMatchAvailable = isMatchAvailable;
    }
    internal bool isroullet12;
    internal bool isludo_play_click;
    internal DateTime last_dailly_bonusdate;
    /// <summary>
    /// The one-second delay leaves the old screen visible while the new one appears. The cleanup
    /// coroutine starts even when gm is null.
    /// </summary>
    public void WaitAndDestroyOldScreen(GameObject gm)
    {
        if (gm == null)
        {
            Debug.LogError("Null reference exception found gm is null in GlobalGameManager.WaitAndDestroyOldScreen ");
        }
        else
        {
            Destroy(gm, 1);
        }
        StartCoroutine(CollectGarbages());
    }

    public string dummyLogin = "";
    public string dummySettings = "";
    public string privateAvtarIndex = "";
    public string privateUserName = "";
    public Material sevenupdownmaterial;
    #endregion GameManagerScriptFunctions

    #endregion Methods
    public string notice_text;
    public string coinpackangeresponce;
    /// <summary>
    /// Stores the raw response body for other code to parse. The body is stored only when there is
    /// no network error, otherwise the previous text stays. An HTTP error status is not a network
    /// error, so such a body is stored too.
    /// </summary>
    public IEnumerator coin_package_add()
    {
        Debug.LogError("add coin package start calling from globalgamemanager");
        UnityWebRequest www = UnityWebRequest.Get("http://portal.example:3001/getcoinpackages");
        yield return www.SendWebRequest();
        Debug.LogError("responce= add coinpackage = " + www.downloadHandler.text);
        Debug.Log(www.downloadHandler.text);
        if (!www.isNetworkError)
        { instance.coinpackangeresponce = www.downloadHandler.text; }
    }

    /// <summary>
    /// Filled by Getpaymentgateways from a manual gateway's extra_data.
    /// </summary>
    public string paymentgateway_menualupi;
    public string paymentgateway_barcodeurl;

    public Sprite barcodeImageMenual;
    internal string selected_upiamount;
}

/// <summary>
/// Shape of the club list response read by getClub_List.
/// </summary>
public class Club_resp
{
    public bool status;
    public List<Club_responce_data> result;
}

public class Club_responce_data
{
    public string id;
    public string name;
    public string email;
}

/// <summary>
/// UPI id and barcode URL taken from a manual gateway in Getpaymentgateways.
/// </summary>
public class menualpaymentresponce_data
{
    public string upi_id;
    public string BarCodeUrl;
}

/// <summary>
/// One key and value pair from a gateway's extra_data; Getpaymentgateways reads the values by
/// position and ignores the keys.
/// </summary>
public class menualpaymentresponce_
{
    public string value;
    public string key;
}
