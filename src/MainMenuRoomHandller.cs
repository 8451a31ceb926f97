/*
 * Runs the room-selection lobby. It fetches the room list from the server, turns each room into
 * one button per player count and stake, and sets the download badges for the other games' asset
 * bundles. A Play or Deal tap checks OTP verification and the connection; ShowRooms then shows the
 * loading screen, takes the button lock and sends GetRoomDetails. OnServerResponseFound parses the
 * reply into downloadedRoomDetails, sorts it and calls OnChangeMode, which rebuilds the buttons
 * through SpawnRoomPrefabs. The ispool_game and isDeal_game flags on GlobalGameManager are set
 * before the request and decide which rummy type is listed.
 */
using DG.Tweening;
using LitJson;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using tp;
using static tp.BetCoin;
using Newtonsoft.Json;


public class MainMenuRoomHandller : MonoBehaviour
{
    /// <summary>
    /// The four lists below are parallel: index i in each comes from the same boot entry in
    /// set_bets. They are replaced only on a successful response; otherwise they keep their
    /// Inspector values.
    /// </summary>
    public List<float> bet;
    public List<float> entryFee;
    public List<float> potlimit;
    public List<float> chalLimit;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before this component wakes or after it
    /// is destroyed.
    /// </summary>
    public static MainMenuRoomHandller instance;
    public GameObject loadingScreen;
    public GameObject roomPrefab;
    /// <summary>
    /// Parent of the spawned table buttons. ToggleLoadingScreen hides it whenever the loading
    /// screen is shown.
    /// </summary>
    public Transform container;
    public Scrollbar scrollBar;
    public UnityEngine.UI.Image progressBarImage;

    private bool isLoadRoomDataAgain = false;
    private const int DEFAULT_CHILD = 1;

    [Header("gameicon as enum")]
    public GameObject ludo_gameicon;
    public GameObject teenpatti_gameicon;
    public GameObject muflis_gameicon;
    public GameObject Joker_gameicon;
    public GameObject AK47_gameicon;
    public GameObject Point_Rummy_gameicon;
    public GameObject Pool_Rummy_gameicon;
    public GameObject Deal_Rummy_gameicon;
    public GameObject andarbahar_gameicon;
    public GameObject sevenupdown_gameicon;
    public GameObject dragonvstiger_gameicon;
    public GameObject Roulette36_gameicon;
    public GameObject Roulette12_gameicon;
    public GameObject Aviator_gameicon;
    public GameObject FruitCutter_gameicon;
    public GameObject Car_roulette_gameicon;
    public GameObject DreamCatcher_gameicon;


    /// <summary>
    /// Deserializes the boot-amount response and rebuilds all four lists from it. If status is
    /// false the old lists stay as they were. A null or malformed string throws, and Start swallows
    /// that exception. Each boot entry adds one element to every list, so a result of three entries
    /// gives four lists of three. potlimit and chalLimit are both filled from bm_maxpot.
    /// </summary>
    public void set_bets(string data)
    {

        responcebets responce = JsonConvert.DeserializeObject<responcebets>(data);

        if (responce.status == true)
        {
            // Fresh lists rather than Clear, so any other reference to the old lists keeps the
            // previous values.
            bet = new List<float>();
            entryFee = new List<float>();
            potlimit = new List<float>();
            chalLimit = new List<float>();

            foreach (boot_data b in responce.result)
            {
                bet.Add(b.bm_amount);
                entryFee.Add(b.bm_startbuyin);
                potlimit.Add(b.bm_maxpot);
                chalLimit.Add(b.bm_maxpot);

            }
        }
    }
    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Called through Invoke with a 0.2 s delay after the buttons are rebuilt, so the scroll
    /// position is reset once the new children exist.
    /// </summary>
    private void ChangeSliderValue()
    {
        scrollBar.value = 0f;
    }

    /// <summary>
    /// Polled every 2 s by ToggleNetCheckRoutine while offline. Once the network is back it stops
    /// the polling before calling ShowRooms, so the retry runs only once.
    /// </summary>
    private void CheckInternetConnectivity()
    {
        if (WebServices.instance.IsInternetAvailable())
        {
            ToggleNetCheckRoutine(false);
            ShowRooms();
        }
    }

    /// <summary>
    /// Destroy only takes effect at the end of the frame, so childCount stays fixed during this
    /// loop and every existing child is removed. Buttons spawned afterwards in the same frame are
    /// added after these.
    /// </summary>
    private void DestroyChildObjects()
    {
        for (int i = 0; i < container.childCount; i++)
        {
            Destroy(container.GetChild(i).gameObject);
        }
    }
    int currentMode = (int)GameMode.ONLINE;

    /// <summary>
    /// Serialized so the parsed rooms can be inspected in the Editor. Cleared and refilled on each
    /// successful response, then replaced by the sorted copy.
    /// </summary>
    [SerializeField]
    private List<RoomData> downloadedRoomDetails = new List<RoomData>();

    /// <summary>
    /// Stores the chosen mode in GlobalGameManager, then rebuilds the table buttons in every case,
    /// including an unknown index, which is only logged. The buttons are always built from the
    /// current downloadedRoomDetails; in fun mode SpawnRoomPrefabs marks each table offline.
    /// </summary>
    public void OnChangeMode(int modeIndex)
    {
        switch (modeIndex)
        {
            case (int)GameMode.FUN_MODE:
                GlobalGameManager.instance.SetGameMode(GameMode.FUN_MODE);
                break;

            case (int)GameMode.PLAY_WITH_FRIENDS:
                GlobalGameManager.instance.SetGameMode(GameMode.PLAY_WITH_FRIENDS);
                MainMenuController.instance.ToggleScreen(ScreenType.PRIVATE_ROOM, isShow: true);
                break;

            case (int)GameMode.ONLINE:
                GlobalGameManager.instance.SetGameMode(GameMode.ONLINE);
                break;

            default:
                Debug.LogError("Unhandled mode index is found = " + modeIndex);
                break;
        }
        SpawnRoomPrefabs();
    }
    private void OnDestroy()
    {
        instance = null;
    }
    /// <summary>
    /// Used for both point and pool rummy. isDeal_game is reset here because SpawnRoomPrefabs
    /// checks the deal flag before the pool flag; a deal flag left over from an earlier tap would
    /// otherwise list best-of tables. Unverified players are switched to mode index 0 and asked to
    /// log in or register. Offline players get only a message and no request.
    /// </summary>
    public void OnlineClickOnPlay(bool ispool)
    {
        GlobalGameManager.instance.ispool_game = ispool;
        GlobalGameManager.instance.isDeal_game = false;
        MainMenuController.instance.ToggleCurrentGamePopUp(false);
        if (GlobalGameManager.instance.GetPlayerPersonalDetails().IsOtpVerified == true)
        {
            if (WebServices.instance.IsInternetAvailable())
            {
                GlobalGameManager.instance.SetGameMode(GameMode.ONLINE);
                ShowRooms();
                MainMenuController.instance.ToggleScreen(ScreenType.ROOM_SELECTION, isShow: true);
            }
            else
            {
                MainMenuController.instance.ShowMessage("Please check your internet connection");
            }
        }
        else
        {
            OnChangeMode(0);
            MainMenuController.instance.ShowMessage(
                "Please login to continue",
                () =>
                {
                    // The two callbacks open the registration screen with "1" and "0"
                    // respectively, paired with the "Login" and "Register" labels passed after
                    // them.
                    MainMenuController.instance.ToggleScreen(ScreenType.REGISTRATION, true, false, "1");
                },
                () =>
                {
                     MainMenuController.instance.ToggleScreen(ScreenType.REGISTRATION, true, false, "0");
                },"Login","Register");
        }
    }
    /// <summary>
    /// Unlike OnlineClickOnPlay this leaves ispool_game untouched. That is harmless because the
    /// deal flag wins in SpawnRoomPrefabs and shows BEST_OF tables.
    /// </summary>
    public void OnlineClickOnDeal()
    {
        GlobalGameManager.instance.isDeal_game = true;
        MainMenuController.instance.ToggleCurrentGamePopUp(false);
        if (GlobalGameManager.instance.GetPlayerPersonalDetails().IsOtpVerified == true)
        {
            if (WebServices.instance.IsInternetAvailable())
            {
                GlobalGameManager.instance.SetGameMode(GameMode.ONLINE);
                ShowRooms();
                MainMenuController.instance.ToggleScreen(ScreenType.ROOM_SELECTION, isShow: true);
            }
            else
            {
                MainMenuController.instance.ShowMessage("Please check your internet connection");
            }
        }
        else
        {
            OnChangeMode(0);
            MainMenuController.instance.ShowMessage(
                "Please login to continue",
                () =>
                {
                    MainMenuController.instance.ToggleScreen(ScreenType.REGISTRATION, true, false, "1");
                },
                () =>
                {
                    MainMenuController.instance.ToggleScreen(ScreenType.REGISTRATION, true, false, "0");
                }, "Login", "Register");
        }
    }


    /// <summary>
    /// Progress callback for the room request. At or above 0.8 the fill tweens to progress + 0.1
    /// over 0.1 s, for example 0.85 to 0.95. Below 0.8 the reported progress is ignored and the bar
    /// steps 0.1 from its current fill while that fill is at most 0.8, so it creeps to at most 0.9
    /// until a late update arrives. currentFillAmount is read before an earlier tween ends, so
    /// quick calls may target the same value.
    /// </summary>
    public void OnProgressBarUpdated(float progress, RequestType requestType)
    {
        if (progressBarImage != null)
        {
            if (progress >= .8f)
            {
                progressBarImage.DOFillAmount(progress + .1f, .1f);
            }
            else
            {
                float currentFillAmount = progressBarImage.fillAmount;
                if (currentFillAmount <= .8f)
                {
                    progressBarImage.DOFillAmount(currentFillAmount + .1f, .1f);
                }
            }
        }
    }

    /// <summary>
    /// Callback for the GetRoomDetails request. On an error it shows the message and falls back to
    /// fun mode. That fallback rebuilds buttons from the previously downloaded rooms, because the
    /// list is cleared only after the error check. Otherwise it rebuilds the room list from the
    /// "userObject" array, sorts it and shows online tables. A response for any other request type
    /// still clears the list, so the lobby ends up empty.
    /// </summary>
    public void OnServerResponseFound(RequestType requestCode, string serverResponse, bool isShowErrorMessage, string errorMessage)
    {   UnityEngine.Debug.Log("Enter in OnServerResponseFound ");
        ToggleLoadingScreen(false);

        if (isShowErrorMessage && errorMessage.Length > 0)
        {
            MainMenuController.instance.ShowMessage(errorMessage);
            OnChangeMode((int)GameMode.FUN_MODE);
            return;
        }
        downloadedRoomDetails.Clear();
        switch (requestCode)
        {
            case RequestType.GetRoomDetails:
                {
                    // A response of zero or one character is treated as "no rooms". The list stays
                    // empty, but the sort and rebuild below still run.
                    if (serverResponse.Length > 1)
                    {
                        var parseObject = JsonMapper.ToObject(serverResponse);

                        var totalObjects = parseObject["userObject"].Count;
                        for (int i = 0; i < totalObjects; i++)
                        {
                            RoomData currentRoomData = new RoomData();
                            currentRoomData.roomId = parseObject["userObject"][i]["roomId"].ToString();
                            currentRoomData.gameMode = GameMode.ONLINE;
                            currentRoomData.sortingOrder = 0;
                            // Each optional field below falls back to a default when its key is
                            // missing or null: commission "0", valueType "Points", empty title and
                            // subtitle, maxPointLimit "80", gameOrPoint 0 and drop points "0".
                            // Only the missing-field cases are logged.
                            if (!parseObject["userObject"][i].ContainsKey("adminCommission") || parseObject["userObject"][i]["adminCommission"] == null)
                            {
                                Debug.LogError("Null Reference Exception found ... room adminCommission is null");
                                currentRoomData.commission = "0";
                            }
                            else
                            {
                                currentRoomData.commission = parseObject["userObject"][i]["adminCommission"].ToString();
                            }

                            if (!parseObject["userObject"][i].ContainsKey("valueType") || parseObject["userObject"][i]["valueType"] == null)
                            {
                                Debug.LogError("Null Reference Exception found ... room value is null");
                                currentRoomData.valueType = "Points";
                            }
                            else
                            {
                                currentRoomData.valueType = parseObject["userObject"][i]["valueType"].ToString();
                            }

                            if (!parseObject["userObject"][i].ContainsKey("roomTitle") || parseObject["userObject"][i]["roomTitle"] == null)
                            {
                                Debug.LogError("Null Reference Exception found ... room title is null");
                                currentRoomData.title = "";
                            }
                            else
                            {
                                currentRoomData.title = parseObject["userObject"][i]["roomTitle"].ToString();
                            }

                            if (!parseObject["userObject"][i].ContainsKey("roomSubTitle") || parseObject["userObject"][i]["roomSubTitle"] == null)
                            {
                                Debug.LogError("Null Reference Exception found ... room subtitle is null ");
                                currentRoomData.subtitle = "";
                            }
                            else
                            {
                                currentRoomData.subtitle = parseObject["userObject"][i]["roomSubTitle"].ToString();
                            }

                            // Drop is allowed only when isDropPoint is present and contains "Yes".
                            // A missing value or any other text, such as "No", disables it.
                            if (!parseObject["userObject"][i].ContainsKey("isDropPoint") || parseObject["userObject"][i]["isDropPoint"] == null || parseObject["userObject"][i]["isDropPoint"].ToString().Contains("Yes") == false)
                            {
                                currentRoomData.isDropAvailable = false;
                            }
                            else
                            {
                                currentRoomData.isDropAvailable = true;
                            }
                            if (!parseObject["userObject"][i].ContainsKey("maxPointLimit") || parseObject["userObject"][i]["maxPointLimit"] == null)
                            {
                                Debug.LogError("Null Reference Exception found ... room maxPointLimit is null ");
                                currentRoomData.maxPointLimit = 80 + "";
                            }
                            else
                            {
                                currentRoomData.maxPointLimit = parseObject["userObject"][i]["maxPointLimit"].ToString();
                            }
                            if (!parseObject["userObject"][i].ContainsKey("gameOrpoint") || parseObject["userObject"][i]["gameOrpoint"] == null)
                            {
                                Debug.LogError("Null Reference Exception found ... room gameOrPoint is null");
                                currentRoomData.gameOrPoint = 0;
                            }
                            else
                            {
                                // int.Parse throws on a non-integer value such as "2.5" or an
                                // empty string, which aborts the whole parse.
                                currentRoomData.gameOrPoint = int.Parse(parseObject["userObject"][i]["gameOrpoint"].ToString());
                            }
                            if (!parseObject["userObject"][i].ContainsKey("firstDropPoint") || parseObject["userObject"][i]["firstDropPoint"] == null)
                            {
                                Debug.LogError("Null Reference Exception found ... room firstDropPoint is null");
                                currentRoomData.firstDrop = 0 + "";
                            }
                            else
                            {
                                currentRoomData.firstDrop = parseObject["userObject"][i]["firstDropPoint"].ToString();
                            }
                            if (!parseObject["userObject"][i].ContainsKey("middleDropPoint") || parseObject["userObject"][i]["middleDropPoint"] == null)
                            {
                                Debug.LogError("Null Reference Exception found ... room middleDropPoint is null");
                                currentRoomData.middleDrop = 0 + "";
                            }
                            else
                            {
                                currentRoomData.middleDrop = parseObject["userObject"][i]["middleDropPoint"].ToString();
                            }
                            // Without gameType the room keeps the default GameType, so it shows
                            // only if SpawnRoomPrefabs looks for that default. Drop is also forced
                            // off.
                            if (!parseObject["userObject"][i].ContainsKey("gameType") || parseObject["userObject"][i]["gameType"] == null)
                            {
                                currentRoomData.isDropAvailable = false;
                            }
                            else
                            {
                                var nameOfRoom = parseObject["userObject"][i]["gameType"].ToString();
                                if (nameOfRoom == "Bestof")
                                {
                                    currentRoomData.gameType = GameType.BEST_OF;
                                    // Best-of and pool rooms sort by their game/point count and
                                    // point rooms by 0. Pool rooms with counts 201 and 101 plus a
                                    // point room therefore end up ordered point, 101, 201.
                                    currentRoomData.sortingOrder = currentRoomData.gameOrPoint;
                                }
                                else if (nameOfRoom == "Pool")
                                {
                                    currentRoomData.gameType = GameType.POOL;
                                    currentRoomData.sortingOrder = currentRoomData.gameOrPoint;
                                }
                                else if (nameOfRoom == "Point")
                                {
                                    currentRoomData.gameType = GameType.POINT;
                                    currentRoomData.sortingOrder = 0;
                                }

                                else
                                {
                                    // An unknown type is only logged; gameType keeps its default
                                    // and sortingOrder stays 0.
                                    Debug.LogError("Game type not found = " + parseObject["userObject"][i]["gameType"]);
                                }
                            }

                            // "players" and "values" have no fallback like the fields above. Both
                            // must be present arrays, and every element is kept as a string. These
                            // two arrays are crossed in SpawnRoomPrefabs to make one table per
                            // pair.
                            currentRoomData.totalPlayers = new string[parseObject["userObject"][i]["players"].Count];
                            for (int j = 0; j < currentRoomData.totalPlayers.Length; j++)
                            {

                                currentRoomData.totalPlayers[j] = parseObject["userObject"][i]["players"][j].ToString();
                            }

                            currentRoomData.totalRoomValues = new string[parseObject["userObject"][i]["values"].Count];
                            for (int j = 0; j < currentRoomData.totalRoomValues.Length; j++)
                            {

                                currentRoomData.totalRoomValues[j] = parseObject["userObject"][i]["values"][j].ToString();
                            }
                            downloadedRoomDetails.Add(currentRoomData);
                        }
                    }
                    break;
                }

            default:
                Debug.LogError("Something went wrong request code is different = " + requestCode);
                break;
        }
        // OrderBy is stable, so rooms with equal sortingOrder keep the server's order.
        downloadedRoomDetails = downloadedRoomDetails.OrderBy(s => s.sortingOrder).ToList();
        // Rebuilds the buttons from the sorted list.
        OnChangeMode((int)GameMode.ONLINE);
        // Delayed so the scrollbar is reset after the new buttons are in place.
        Invoke("ChangeSliderValue", .2f);
    }

    /// <summary>
    /// Opens the private-room screen directly; no room list is fetched. Unlike the online handlers
    /// it leaves the game mode unchanged when the player is not verified.
    /// </summary>
    public void PlayWithFriendsClickOnPlay()
    {
        MainMenuController.instance.ToggleCurrentGamePopUp(false);
        if (GlobalGameManager.instance.GetPlayerPersonalDetails().IsOtpVerified == true)
        {
            if (WebServices.instance.IsInternetAvailable())
            {
                GlobalGameManager.instance.SetGameMode(GameMode.PLAY_WITH_FRIENDS);
                MainMenuController.instance.ToggleScreen(ScreenType.PRIVATE_ROOM, isShow: true);
            }
            else
            {
                MainMenuController.instance.ShowMessage("Please check your internet connection");
            }
        }
        else
        {
            MainMenuController.instance.ShowMessage(
                "Please login to continue",() =>
                { MainMenuController.instance.ToggleScreen(ScreenType.REGISTRATION, true, false, "1"); },
                () =>
                { MainMenuController.instance.ToggleScreen(ScreenType.REGISTRATION, true, false, "0"); },
                "Login", "Register"
                );
        }

    }   

    /// <summary>
    /// When offline it hides the loading screen and starts the 2 s poll, so the list is fetched
    /// later without another tap. When online it shows the loading screen before checking the
    /// button lock. If the lock is already set, it returns with the loading screen still up and no
    /// new request; OnServerResponseFound hides it when a response arrives. The request body is a
    /// default RoomData serialized to JSON.
    /// </summary>
    private void ShowRooms()
    {
        if (!WebServices.instance.IsInternetAvailable())
        {
            ToggleLoadingScreen(false);
            ToggleNetCheckRoutine(true);
            return;
        }

        ToggleLoadingScreen(true);

        if (MainMenuController.instance.IsButtonLock())
        {
            return;
        }

        // Taken before the request so repeated taps do not queue more requests.
        MainMenuController.instance.ToggleButtonLock(true);

        RoomData currentRoomData = new RoomData();
        WebServices.instance.SendRequest(RequestType.GetRoomDetails, JsonMapper.ToJson(currentRoomData), true, true, OnServerResponseFound
            , OnProgressBarUpdated);
    }

    /// <summary>
    /// One entry a table of the rummy picked in the lobby (point, pool, or deal: best of), for each
    /// player count and value the room offers. Point tables need the value times the point limit
    /// to enter, the others the value. A tap starts the game there; in fun mode it is played offline
    /// against the computer.
    /// </summary>
    private void SpawnRoomPrefabs()
    {
        // The deal flag is checked first, then the pool flag, and POINT is the default. For a room
        // with players ["2","6"] and values ["1","5"] this yields four buttons: 2x1, 2x5, 6x1 and
        // 6x5.
        DestroyChildObjects();
        GameType gameType = GlobalGameManager.instance.isDeal_game ? GameType.BEST_OF : (GlobalGameManager.instance.ispool_game ? GameType.POOL : GameType.POINT);
        foreach (RoomData room in downloadedRoomDetails.Where(room => room.gameType == gameType))
        {
            foreach (string players in room.totalPlayers)
            {
                foreach (string value in room.totalRoomValues)
                {
                    // A JSON round trip gives each button its own copy of the room. Setting the
                    // per-table fields therefore does not change the shared downloaded entry or
                    // the other tables.
                    RoomData table = JsonUtility.FromJson<RoomData>(JsonUtility.ToJson(room));
                    table.playersCount = players;
                    table.values = value;
                    table.entry_or_value = value;
                    // For point tables the entry is value times maxPointLimit, for example "0.5"
                    // with limit "80" gives "40". Either string failing to parse as a float throws
                    // and stops the rebuild.
                    table.requireAmountForEntry = gameType == GameType.POINT ? "" + float.Parse(value) * float.Parse(room.maxPointLimit) : value;
                    if (GlobalGameManager.instance.GetGameMode() == GameMode.FUN_MODE)
                    {
                        table.gameMode = GameMode.OFFLINE;
                    }

                    // The prefab must have children named Title, Players and Entry, or Find
                    // returns null and the text assignment throws.
                    GameObject roomObject = Instantiate(roomPrefab, container);
                    roomObject.name = room.title + "_" + players + "x" + value;
                    roomObject.transform.Find("Title").GetComponent<Text>().text = room.title;
                    roomObject.transform.Find("Players").GetComponent<Text>().text = players + " Players";
                    roomObject.transform.Find("Entry").GetComponent<Text>().text = table.requireAmountForEntry;
                    // table is declared inside the loop, so each listener captures its own copy.
                    roomObject.GetComponent<Button>().onClick.AddListener(() => MainMenuController.instance.StartGame(table));
                }
            }
        }
    }

    /// <summary>
    /// A failure in set_bets is swallowed here, so the bet lists keep their Inspector values. The
    /// bundle checks still run.
    /// </summary>
    private void Start()
    {
        try
        {
            set_bets(tp.DataManager.Instance.boolresponce_);
        }
        catch
        {
        }

        Debug.Log("assets downloaded or not = " + global_all_scene_manager.instance.assetsbundlelistgameobject[3]);
       check_assetsbundle();
    }


    /// <summary>
    /// For each game, the PlayerPrefs key gates the work. Without the key, cached versions of that
    /// bundle name are cleared. With the key, the game's "download" marker is hidden in both
    /// branches. If the slot in assetsbundlelistgameobject is still null, the bundle load also
    /// starts as a coroutine. Slots used here: 0 rummy, 1 teen patti, 2 dragon vs tiger, 3 andar
    /// bahar, 4 7 up down, 5 ludo, 6 aviator, 7 roulette 36, 8 roulette 12, 9 fruit cutter, 10 car
    /// roulette, 11 dream catcher.
    /// </summary>
    public void check_assetsbundle()
    {
        if (PlayerPrefs.HasKey("GlobalGameManager"))
        {
            if (global_all_scene_manager.instance.assetsbundlelistgameobject[5] != null)
            {
                ludo_gameicon.transform.Find("download").gameObject.SetActive(false);
            }
            else
            {
                ludo_gameicon.transform.Find("download").gameObject.SetActive(false);
                // The coroutine belongs to this component, so the load stops if this object is
                // disabled or destroyed.
                StartCoroutine(Loadassetsbundle.instance.loadassets("https://bundles.example/site1/ludo", "GlobalGameManager", ludo_gameicon, gameassetsdownloadlist.ludo));
            }
        }
        else
        {
            Caching.ClearAllCachedVersions("ludo");
        }

        if (PlayerPrefs.HasKey("dragon_vs_tiger_gamescene"))
        {
            if (global_all_scene_manager.instance.assetsbundlelistgameobject[2] != null)
            {
                dragonvstiger_gameicon.transform.Find("download").gameObject.SetActive(false);
            }
            else
            {
                dragonvstiger_gameicon.transform.Find("download").gameObject.SetActive(false);
                StartCoroutine(Loadassetsbundle.instance.loadassets("https://bundles.example/site2/dragonvstiger", "dragon_vs_tiger_gamescene", dragonvstiger_gameicon, gameassetsdownloadlist.dragonvstiger));
            }
        }
        else
        {
            Caching.ClearAllCachedVersions("dragonvstiger");
        }
        if (PlayerPrefs.HasKey("andarbahar_gamescene"))
        {
            if (global_all_scene_manager.instance.assetsbundlelistgameobject[3] != null)
            {
                andarbahar_gameicon.transform.Find("download").gameObject.SetActive(false);
            }
            else
            {
                andarbahar_gameicon.transform.Find("download").gameObject.SetActive(false);
                StartCoroutine(Loadassetsbundle.instance.loadassets("https://bundles.example/site1/andarbahar", "andarbahar_gamescene", andarbahar_gameicon, gameassetsdownloadlist.andarbahar));
            }
        }
        else
        {
            Caching.ClearAllCachedVersions("andarbahar");
        }
        if (PlayerPrefs.HasKey("7updown_gamescene"))
        {
            if (global_all_scene_manager.instance.assetsbundlelistgameobject[4] != null)
            {
                sevenupdown_gameicon.transform.Find("download").gameObject.SetActive(false);
            }
            else
            {
                sevenupdown_gameicon.transform.Find("download").gameObject.SetActive(false);
                StartCoroutine(Loadassetsbundle.instance.loadassets("https://bundles.example/site1/7updown", "7updown_gamescene", sevenupdown_gameicon, gameassetsdownloadlist.sevenupdown));
            }

        }
        else
        {
            Caching.ClearAllCachedVersions("7updown");
        }
        if (PlayerPrefs.HasKey("aviator"))
        {
            if (global_all_scene_manager.instance.assetsbundlelistgameobject[6] != null)
            {
                Aviator_gameicon.transform.Find("download").gameObject.SetActive(false);
            }
            else
            {
                Aviator_gameicon.transform.Find("download").gameObject.SetActive(false);

                StartCoroutine(Loadassetsbundle.instance.loadassets("https://bundles.example/site2/aviator", "aviator", Aviator_gameicon, gameassetsdownloadlist.Aviator));
            }
        }
        else
        {
            Caching.ClearAllCachedVersions("aviator");
        }
        if (PlayerPrefs.HasKey("fruit_Cutter_gamescene"))
        {
            if (global_all_scene_manager.instance.assetsbundlelistgameobject[9] != null)
            {
                FruitCutter_gameicon.transform.Find("download").gameObject.SetActive(false);
            }
            else
            {
                FruitCutter_gameicon.transform.Find("download").gameObject.SetActive(false);
                StartCoroutine(Loadassetsbundle.instance.loadassets("https://bundles.example/site1/fruitcutter", "fruit_Cutter_gamescene", FruitCutter_gameicon, gameassetsdownloadlist.Fruit_Cutter));
            }
        }
        else
        {
            Caching.ClearAllCachedVersions("fruitcutter");
        }
        if (PlayerPrefs.HasKey("Dream_Catcher_game_object"))
        {
            if (global_all_scene_manager.instance.assetsbundlelistgameobject[11] != null)
            {
                DreamCatcher_gameicon.transform.Find("download").gameObject.SetActive(false);
            }
            else
            {
                DreamCatcher_gameicon.transform.Find("download").gameObject.SetActive(false);
                StartCoroutine(Loadassetsbundle.instance.loadassets("https://bundles.example/site1/dream", "Dream_Catcher_game_object", DreamCatcher_gameicon, gameassetsdownloadlist.DreamCatcher));
            }
        }
        else
        {
            Caching.ClearAllCachedVersions("dream");
        }
        if (PlayerPrefs.HasKey("car_roulette_game_scene"))
        {
            if (global_all_scene_manager.instance.assetsbundlelistgameobject[10] != null)
            {
                Car_roulette_gameicon.transform.Find("download").gameObject.SetActive(false);
            }
            else
            {
                Car_roulette_gameicon.transform.Find("download").gameObject.SetActive(false);
                StartCoroutine(Loadassetsbundle.instance.loadassets("https://bundles.example/site1/car_roulette", "car_roulette_game_scene", Car_roulette_gameicon, gameassetsdownloadlist.car_roulette));
            }
        }
        else
        {
            Caching.ClearAllCachedVersions("car_roulette");
        }
        if (PlayerPrefs.HasKey("table_casino_36"))
        {
            if (global_all_scene_manager.instance.assetsbundlelistgameobject[7] != null)
            {
                Roulette36_gameicon.transform.Find("download").gameObject.SetActive(false);
            }
            else
            {
                Roulette36_gameicon.transform.Find("download").gameObject.SetActive(false);
                StartCoroutine(Loadassetsbundle.instance.loadassets("https://bundles.example/site1/roulette", "table_casino_36", Roulette36_gameicon, gameassetsdownloadlist.Roulette36));
            }
        }
        else
        {
            Caching.ClearAllCachedVersions("roulette");
        }
        if (PlayerPrefs.HasKey("table_12_casino"))
        {
            if (global_all_scene_manager.instance.assetsbundlelistgameobject[8] != null)
            {
                Roulette12_gameicon.transform.Find("download").gameObject.SetActive(false);
            }
            else
            {
                Roulette12_gameicon.transform.Find("download").gameObject.SetActive(false);
                StartCoroutine(Loadassetsbundle.instance.loadassets("https://bundles.example/site1/roulette12", "table_12_casino", Roulette12_gameicon, gameassetsdownloadlist.Roulette12));
            }
        }
        else
        {
            Caching.ClearAllCachedVersions("roulette12");
        }
        // One bundle covers four teen patti variants, so all four icons change together, but only
        // the classic icon is passed to the loader.
        if (PlayerPrefs.HasKey("teenpatti_object"))
        {
            if (global_all_scene_manager.instance.assetsbundlelistgameobject[1] != null)
            {
                teenpatti_gameicon.transform.Find("download").gameObject.SetActive(false);
                Joker_gameicon.transform.Find("download").gameObject.SetActive(false);
                muflis_gameicon.transform.Find("download").gameObject.SetActive(false);
                AK47_gameicon.transform.Find("download").gameObject.SetActive(false);
            }
            else
            {
                teenpatti_gameicon.transform.Find("download").gameObject.SetActive(false);
                Joker_gameicon.transform.Find("download").gameObject.SetActive(false);
                muflis_gameicon.transform.Find("download").gameObject.SetActive(false);
                AK47_gameicon.transform.Find("download").gameObject.SetActive(false);
                StartCoroutine(Loadassetsbundle.instance.loadassets_and_wait("https://bundles.example/site1/teenpatti", "teenpatti_object", teenpatti_gameicon, true, Teenpatti_Games.Classic, false));
            }
        }
        else
        {
            Caching.ClearAllCachedVersions("teenpatti");
        }
        // The three rummy icons share one bundle; only the point-rummy icon is handed to the
        // loader.
        if (PlayerPrefs.HasKey("GamePlay"))
        {
            if (global_all_scene_manager.instance.assetsbundlelistgameobject[0] != null)
            {
                Point_Rummy_gameicon.transform.Find("download").gameObject.SetActive(false);
                Pool_Rummy_gameicon.transform.Find("download").gameObject.SetActive(false);
                Deal_Rummy_gameicon.transform.Find("download").gameObject.SetActive(false);
            }
            else
            {
                Point_Rummy_gameicon.transform.Find("download").gameObject.SetActive(false);
                Pool_Rummy_gameicon.transform.Find("download").gameObject.SetActive(false);
                Deal_Rummy_gameicon.transform.Find("download").gameObject.SetActive(false);
                StartCoroutine(Loadassetsbundle.instance.loadassets_and_wait("https://bundles.example/site1/rummy", "GamePlay", Point_Rummy_gameicon, false, Teenpatti_Games.AK47,true));

            }
        }
        else
        {
            Caching.ClearAllCachedVersions("rummy");
        }

    }
    /// <summary>
    /// Shows either the spinner or the room list, never both at once.
    /// </summary>
    private void ToggleLoadingScreen(bool isShow)
    {
        loadingScreen.SetActive(isShow);
        container.gameObject.SetActive(!isShow);
    }

    /// <summary>
    /// The IsInvoking checks keep a second repeating invoke from stacking up and make a cancel with
    /// no active poll a no-op. Polling starts after 2 s and repeats every 2 s.
    /// </summary>
    private void ToggleNetCheckRoutine(bool isShow)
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
}
