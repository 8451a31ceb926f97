/*
 * Drives the play-with-friends private room flow, with GlobalGameManager.IsRoomJoiner choosing
 * between two paths. A creator requests a new room at start and is shown its code. A joiner types
 * a code, submits it, and is shown the room's details before playing. OnSocketResponseFound stores
 * the server's table id and, for a joiner, asks the web service for room details, which
 * OnServerResponseFound matches by room id and copies into roomData. HandleEvents routes button
 * presses behind a button lock, and its 'play' case builds the join request from roomData and
 * roomCode.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Values are cast to int to index the screens array, so this order must match the order of the
/// panels assigned to screens.
/// </summary>
public enum PlayWithFriendsScreen
{
    RoomCode,
    JoinRoom,
    RoomDetails,
}

public class PlayWithFriendsModeManager : MonoBehaviour
{

    public static PlayWithFriendsModeManager instance;

    public InputField roomCodeInputField;
    /// <summary>
    /// One panel per PlayWithFriendsScreen value, in enum order. ShowScreen looks up Heading,
    /// Players and Entry children by path on each panel, and RoomCode/Text on the RoomCode panel.
    /// </summary>
    public GameObject[] screens;
    /// <summary>
    /// Shown while a socket or web request is pending and hidden again when a reply or an error
    /// arrives.
    /// </summary>
    public GameObject loadingScreen;

    //_______________________  private variables   _______________________

    private string roomCode;
    /// <summary>
    /// Starts as an empty object so a joiner has something to fill from the socket and web replies;
    /// for a creator, Start replaces it with the room details held by GlobalGameManager.
    /// </summary>
    private RoomData roomData = new RoomData();

    private void Awake()
    {
        // The static handle points at the most recently awakened instance; OnDestroy clears it so
        // it never points at a destroyed component.
        instance = this;
    }

    /// <summary>
    /// Returns the index of the first panel active in the hierarchy, cast to the enum; if no panel
    /// is active it logs an error and falls back to RoomCode.
    /// </summary>
    private PlayWithFriendsScreen GetActiveScreen()
    {
        for (int i = 0; i < screens.Length; i++)
        {
            if (screens[i].activeInHierarchy)
            {
                return (PlayWithFriendsScreen)i;
            }
        }

        Debug.LogError("No Active Screen Found in PlayWithFriendsManager");
        return PlayWithFriendsScreen.RoomCode;
    }

    //_____________________________________________ all the UI events are defined this function  ____________________________________________
    public void HandleEvents(string eventName)
    {
        // The click sound plays even when the press is then rejected by the button lock.
        SoundManager.instance.PlayClickSound();

        // A press while the lock is set is ignored; otherwise the lock is taken before the event
        // runs, so a second tap cannot start the same request twice.
        if (InGameUiManager.instance.IsButtonLock())
        {
            Debug.LogError("Button is lock");
            return;
        }
        InGameUiManager.instance.ToggleButtonLock(true);

        switch (eventName)
        {

            case "close":
                InGameUiManager.instance.GoToMainMenu(true);
                break;

            case "share":

                break;

            case "play":

                // Copies the joiner flag into the shared room details before either path
                // continues.
                GlobalGameManager.instance.GetRoomDetails().isRoomJoiner = GlobalGameManager.IsRoomJoiner;
                if (GlobalGameManager.IsRoomJoiner)
                {
                    // Only joiners are checked here. The room's value string is compared
                    // numerically with the first gamePoints entry, so a value of '50' against '20'
                    // shows the message, and OK returns to the main menu.
                    if (float.Parse(roomData.values) > float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0]))
                    {
                        InGameUiManager.instance.ShowMessage("You don't have sufficent coins to play this game",
                       () =>
                       {
                           InGameUiManager.instance.GoToMainMenu(true);
                       },
                       "OK");
                       
                       
                        return;
                    }
                }

                // By this point roomCode holds the tableId from the socket reply, since
                // OnSocketResponseFound overwrites the typed text.
                JoinPrivateTableData joinPrivateTableData = new JoinPrivateTableData
                {
                    roomId = roomData.roomId,
                    players = roomData.playersCount,
                    value = roomData.values,
                    userId = $"{GlobalGameManager.USER_ID}",
                    tableId = roomCode,
                    privateAvatarIndex = GlobalGameManager.instance.privateAvtarIndex,
                    privateName = GlobalGameManager.instance.privateUserName
                };

                ToggleLoadingScreen(true);

                InGameUiManager.instance.DestroyOldScreen(InGameScreens.PLAY_WITH_FRIENDS, false);
                SocketController.instance.SendPrivateTableJoinRequest(joinPrivateTableData);

                break;

            case "submit":
                // The typed code is kept in roomCode; an empty field shows a message and stops
                // before any request is sent.
                roomCode = roomCodeInputField.text;
                if (string.IsNullOrEmpty(roomCode))
                {
                    InGameUiManager.instance.ShowMessage("Please enter room Id");
                    return;
                }

                // Requests the room as a joiner (true) with the typed code, then shows the loading
                // overlay until a reply hides it.
                SocketController.instance.RequestForRoom(true, roomCode);
                ToggleLoadingScreen(true);
                break;

            default:
                Debug.LogError("unhandled event name found = " + eventName);
                break;
        }
    }
   

    /// <summary>
    /// Looks at only the one panel at the enum's index, using the same index mapping as ShowScreen.
    /// </summary>
    private bool IsScreenActive(PlayWithFriendsScreen screenName)
    {
        return screens[(int)screenName].activeInHierarchy;
    }

    private void OnDestroy()
    {
        instance = null;
    }


    //_______________________________________________ when backend responses are found this function called ... ______________________ 
    public void OnServerResponseFound(RequestType requestCode, string serverResponse, bool isShowErrorMessage, string errorMessage)
    {
        Debug.Log("Enter in OnServerResponseFound ");
        // The overlay is hidden on every reply, including errors, before anything else runs.
        ToggleLoadingScreen(false);
        // The error flag alone does not stop processing: with an empty message, the reply still
        // goes on to the switch below.
        if (isShowErrorMessage)
        {
            if (errorMessage.Length > 0)
            {
                InGameUiManager.instance.ShowMessage(errorMessage);
                return;
            }
        }

        switch (requestCode)
        {

            case RequestType.GetRoomDetails:
                {
                    // A response of zero or one character is treated as empty, and nothing is
                    // shown.
                    if (serverResponse.Length > 1)
                    {
                        JsonData jsonData = JsonMapper.ToObject(serverResponse);

                        // Walks every entry of result and processes only those whose RUMMYROOM_ID
                        // equals the id taken from the socket reply; if several entries match,
                        // each pass overwrites roomData and the last one wins.
                        for (int i = 0; i < jsonData["result"].Count; i++)
                        {
                            if (jsonData["result"][i]["RUMMYROOM_ID"].ToString() == roomData.roomId)
                            {
                                roomData.roomId = jsonData["result"][i]["RUMMYROOM_ID"].ToString();
                                // The game mode comes from GlobalGameManager, not from the reply.
                                roomData.gameMode = GlobalGameManager.instance.GetGameMode();

                                // Each optional field below follows the same pattern. A missing
                                // key or null value logs an error and stores a default such as
                                // '0', 'Points' or an empty string; otherwise the value's text is
                                // copied.
                                if (!jsonData["result"][i].ContainsKey("RUMMYROOM_ADMINCOMM") || jsonData["result"][i]["RUMMYROOM_ADMINCOMM"] == null)
                                {
                                    Debug.LogError("Null Reference Exception found ... room adminCommission is null");
                                    roomData.commission = "0";
                                }
                                else
                                {
                                    roomData.commission = jsonData["result"][i]["RUMMYROOM_ADMINCOMM"].ToString();
                                }

                                if (!jsonData["result"][i].ContainsKey("RUMMYROOM_POINTVALUE") || jsonData["result"][i]["RUMMYROOM_POINTVALUE"] == null)
                                {
                                    Debug.LogError("Null Reference Exception found ... room value is null");
                                    roomData.valueType = "Points";
                                }
                                else
                                {
                                    roomData.valueType = jsonData["result"][i]["RUMMYROOM_POINTVALUE"].ToString();
                                }

                                if (!jsonData["result"][i].ContainsKey("RUMMYROOM_TITLE") || jsonData["result"][i]["RUMMYROOM_TITLE"] == null)
                                {
                                    Debug.LogError("Null Reference Exception found ... room title is null");
                                    roomData.title = "";
                                }
                                else
                                {
                                    roomData.title = jsonData["result"][i]["RUMMYROOM_TITLE"].ToString();
                                }

                                if (!jsonData["result"][i].ContainsKey("RUMMYROOM_TITLE") || jsonData["result"][i]["RUMMYROOM_TITLE"] == null)
                                {
                                    Debug.LogError("Null Reference Exception found ... room subtitle is null ");
                                    roomData.subtitle = "";
                                }
                                else
                                {
                                    roomData.subtitle = jsonData["result"][i]["RUMMYROOM_TITLE"].ToString();
                                }

                                // Drop is enabled when the text contains the digit 1, so '1' gives
                                // true and '0' gives false; a missing or null value also gives
                                // false.
                                if (jsonData["result"][i].ContainsKey("RUMMYROOM_CANDROP") && jsonData["result"][i]["RUMMYROOM_CANDROP"] != null)
                                {
                                    if (!jsonData["result"][i]["RUMMYROOM_CANDROP"].ToString().Contains("1"))
                                    {
                                        roomData.isDropAvailable = false;
                                    }
                                    else
                                    {
                                        roomData.isDropAvailable = true;
                                    }
                                }
                                else
                                {
                                    roomData.isDropAvailable = false;
                                }

                                // The point limit is fixed at 80 rather than read from the reply;
                                // it drives the POINT entry amount below.
                                roomData.maxPointLimit = $"{80}";

                                if (!jsonData["result"][i].ContainsKey("RUMMYROOM_SUBTYPE") || jsonData["result"][i]["RUMMYROOM_SUBTYPE"] == null)
                                {
                                    Debug.LogError("Null Reference Exception found ... room gameOrPoint is null");
                                    roomData.gameOrPoint = 0;
                                }
                                else
                                {
                                    // A subtype whose text is not an integer makes Convert.ToInt32
                                    // throw a FormatException.
                                    roomData.gameOrPoint = System.Convert.ToInt32(jsonData["result"][i]["RUMMYROOM_SUBTYPE"].ToString());
                                }

                                Debug.Log("game or point value = " + roomData.gameOrPoint);


                                if (!jsonData["result"][i].ContainsKey("RUMMYROOM_FIRSTDROPPOINT") || jsonData["result"][i]["RUMMYROOM_FIRSTDROPPOINT"] == null)
                                {
                                    Debug.LogError("Null Reference Exception found ... room firstDropPoint is null");
                                    roomData.firstDrop = "0";
                                }
                                else
                                {
                                    roomData.firstDrop = jsonData["result"][i]["RUMMYROOM_FIRSTDROPPOINT"].ToString();
                                }

                                if (!jsonData["result"][i].ContainsKey("RUMMYROOM_MIDDLEDROPPOINT") || jsonData["result"][i]["RUMMYROOM_MIDDLEDROPPOINT"] == null)
                                {
                                    Debug.LogError("Null Reference Exception found ... room middleDropPoint is null");
                                    roomData.middleDrop = "0";
                                }
                                else
                                {
                                    roomData.middleDrop = jsonData["result"][i]["RUMMYROOM_MIDDLEDROPPOINT"].ToString();
                                }

                                // Default to POINT with sorting order 0; these values stay when
                                // RUMMYROOM_TYPE is missing or unrecognised.
                                roomData.gameType = GameType.POINT;

                                roomData.sortingOrder = 0;

                                //game type
                                if (!jsonData["result"][i].ContainsKey("RUMMYROOM_TYPE") || jsonData["result"][i]["RUMMYROOM_TYPE"] == null)
                                {
                                    // With no room type, the defaults above stay and drop is
                                    // turned off, overriding the RUMMYROOM_CANDROP result.
                                    roomData.isDropAvailable = false;
                                }
                                else
                                {
                                    // Type '3' is best-of, '2' is pool and '1' is points. Best-of
                                    // and pool take the entry from RUMMYROOM_ENTRYAMT and sort by
                                    // the subtype number; points takes the point value and sorts
                                    // at 0.
                                    string gameType = jsonData["result"][i]["RUMMYROOM_TYPE"].ToString();
                                    if (gameType == "3")
                                    {
                                        roomData.gameType = GameType.BEST_OF;
                                        roomData.entry_or_value = jsonData["result"][i]["RUMMYROOM_ENTRYAMT"].ToString();
                                        roomData.sortingOrder = roomData.gameOrPoint;

                                        // Subtype '2' gives the title Bo2, and any other subtype
                                        // gives Bo3.
                                        if (jsonData["result"][i]["RUMMYROOM_SUBTYPE"].ToString() == "2")
                                        {
                                            roomData.title = "Bo2";
                                        }
                                        else
                                        {
                                            roomData.title = "Bo3";
                                        }
                                    }
                                    else if (gameType == "2")
                                    {
                                        roomData.gameType = GameType.POOL;
                                        roomData.entry_or_value = jsonData["result"][i]["RUMMYROOM_ENTRYAMT"].ToString();
                                        roomData.sortingOrder = roomData.gameOrPoint;

                                        // Subtype '101' gives the title 101, and any other subtype
                                        // gives 201.
                                        if (jsonData["result"][i]["RUMMYROOM_SUBTYPE"].ToString() == "101")
                                        {
                                            roomData.title = "101";
                                        }
                                        else
                                        {
                                            roomData.title = "201";
                                        }
                                    }
                                    else if (gameType == "1")
                                    {
                                        roomData.gameType = GameType.POINT;
                                        roomData.sortingOrder = 0;

                                        roomData.entry_or_value = jsonData["result"][i]["RUMMYROOM_POINTVALUE"].ToString();
                                        if (jsonData["result"][i]["RUMMYROOM_SUBTYPE"].ToString() == "0")
                                        {
                                            roomData.title = "POINTS";
                                        }
                                        else
                                        {
                                            roomData.title = "POINTS";
                                        }
                                    }
                                    else
                                    {
                                        Debug.LogError("Game type not found = " + jsonData["result"][i]["gameType"]);
                                    }
                                }



                                // The player count from room details replaces the one taken from
                                // the socket reply.
                                roomData.playersCount = jsonData["result"][i]["RUMMYROOM_PLAYER"].ToString();
                                // POINT needs the value times the 80-point limit, so a value of
                                // '0.5' gives requireAmountForEntry '40'. Best-of and pool need
                                // exactly the value.
                                switch (roomData.gameType)
                                {
                                    case GameType.POINT:
                                        roomData.requireAmountForEntry = $"{float.Parse(roomData.values) * float.Parse(roomData.maxPointLimit)}";
                                        break;

                                    case GameType.BEST_OF:
                                        roomData.requireAmountForEntry = roomData.values;
                                        break;

                                    case GameType.POOL:
                                        roomData.requireAmountForEntry = roomData.values;
                                        break;

                                    default:
                                        Debug.LogError("Unhandled GameType found in room script.");
                                        break;
                                }

                                // Publishes the filled roomData to GlobalGameManager before
                                // showing the details panel, so later steps read the same details.
                                GlobalGameManager.instance.SetRoomData(roomData);

                                ShowScreen(PlayWithFriendsScreen.RoomDetails);
                            }
                        }
                    }
                    break;
                }


            default:
                {
                    Debug.LogError("Something went wrong request code is different = " + requestCode);
                    break;
                }
        }
    }

    public void OnSocketResponseFound(string serverResponse)
    {
        // The reply is a JSON array, and only its first element is read.
        JsonData jsonData = JsonMapper.ToObject(serverResponse);

        // success is parsed as a float and truncated, so '1' and '1.0' both count as success.
        // Anything else shows the server's message and hides the overlay.
        int success = (int)(float.Parse(jsonData[0]["success"].ToString()));

        if (success != 1)
        {
            InGameUiManager.instance.ShowMessage(jsonData[0]["message"].ToString());
            ToggleLoadingScreen(false);
            return;
        }

        // From here on, roomCode holds the server's tableId, which the RoomCode panel shows and
        // 'play' sends.
        roomCode = jsonData[0]["data"][0]["tableId"].ToString();
        SocketController.instance.SetTableId(roomCode, 1);

        // A creator stops here and is shown the code to share; only a joiner goes on to fetch room
        // details.
        if (!GlobalGameManager.IsRoomJoiner)
        {
            ToggleLoadingScreen(false);
            ShowScreen(PlayWithFriendsScreen.RoomCode);
            return;
        }

        Debug.Log("Comming Join Calling Value = " + jsonData[0]["value"].ToString());
        Debug.Log("Comming Join Calling Playes = " + jsonData[0]["players"].ToString());
        Debug.Log("Comming Join Calling Roomid = " + jsonData[0]["Id"].ToString());

        // value, players and Id are kept so the details reply can be matched by room id, and so
        // the coin check in 'play' has a value to compare.
        roomData.values = jsonData[0]["value"].ToString();
        roomData.playersCount = jsonData[0]["players"].ToString();
        roomData.roomId = jsonData[0]["Id"].ToString();

        // The reply is delivered to OnServerResponseFound, which is passed in as the callback.
        WebServices.instance.SendRequest(RequestType.GetRoomDetails, JsonMapper.ToJson(new RoomData()), true, true, OnServerResponseFound);
    }


    /// <summary>
    /// Deactivates every panel, activates the one at the enum's index, then fills that panel's
    /// texts from roomData and roomCode.
    /// </summary>
    private void ShowScreen(PlayWithFriendsScreen screenName)
    {
        for (int i = 0; i < screens.Length; i++)
        {
            screens[i].SetActive(false);
        }

        screens[(int)screenName].SetActive(true);

        switch (screenName)
        {

            case PlayWithFriendsScreen.RoomCode:

                {
                    int tempIndex = (int)screenName;
                    // Shows the server tableId that OnSocketResponseFound stored in roomCode.
                    screens[tempIndex].transform.Find("RoomCode/Text").GetComponent<Text>().text = roomCode;

                    string title = "";
                    // The heading is built from the game type: BEST_OF with gameOrPoint 2 gives
                    // 'BEST OF 2', and POOL with 101 gives 'POOL-101'.
                    switch (roomData.gameType)
                    {
                        case GameType.POINT:
                            title = "POINT";
                            break;

                        case GameType.BEST_OF:
                            title = "BEST OF " + roomData.gameOrPoint;
                            break;

                        case GameType.POOL:
                            title = "POOL-" + roomData.gameOrPoint;
                            break;

                        default:
                            title = "UNKNOWN";
                            Debug.LogError("UNKNOWN game type found  = " + roomData.gameType);
                            break;
                    }
                    screens[tempIndex].transform.Find("Heading").GetComponent<Text>().text = title ?? "";
                    screens[tempIndex].transform.Find("Players").GetComponent<Text>().text = "Players : " + roomData.playersCount;
                    // Entry reads the value type, then the value, for example 'Points : 0.5'.
                    screens[tempIndex].transform.Find("Entry").GetComponent<Text>().text = roomData.valueType + " : " + roomData.values;
                    break;
                }


            // JoinRoom needs no filling, because the player types the code into
            // roomCodeInputField.
            case PlayWithFriendsScreen.JoinRoom:

                break;

            // Fills the same heading, players and entry texts as the RoomCode panel, without the
            // code.
            case PlayWithFriendsScreen.RoomDetails:
                {
                    int tempIndex = (int)screenName;
                    string title = "";
                    switch (roomData.gameType)
                    {
                        case GameType.POINT:
                            title = "POINT";
                            break;

                        case GameType.BEST_OF:
                            title = "BEST OF " + roomData.gameOrPoint;
                            break;

                        case GameType.POOL:
                            title = "POOL-" + roomData.gameOrPoint;
                            break;

                        default:
                            title = "UNKNOWN";
                            Debug.LogError("UNKNOWN game type found  = " + roomData.gameType);
                            break;
                    }
                    screens[tempIndex].transform.Find("Heading").GetComponent<Text>().text = title ?? "";
                    screens[tempIndex].transform.Find("Players").GetComponent<Text>().text = "Players : " + roomData.playersCount;
                    screens[tempIndex].transform.Find("Entry").GetComponent<Text>().text = roomData.valueType + " : " + roomData.values;
                    break;
                }

            default:
                Debug.LogError("unhandled screen name found = " + screenName);
                break;
        }
    }

    /// <summary>
    /// IsRoomJoiner chooses the path. Joiners get the code-entry panel and no request is sent;
    /// creators adopt GlobalGameManager's room details and ask the socket for a new room.
    /// </summary>
    private void Start()
    {
        if (GlobalGameManager.IsRoomJoiner)
        {
            ShowScreen(PlayWithFriendsScreen.JoinRoom);
            ToggleLoadingScreen(false);
            return;
        }
        roomData = GlobalGameManager.instance.GetRoomDetails();

        ToggleLoadingScreen(true);
        // IsRoomJoiner is always false on this path, so the room is requested as a creator with no
        // code.
        SocketController.instance.RequestForRoom(GlobalGameManager.IsRoomJoiner, "");
    }

    private void ToggleLoadingScreen(bool isShow)
    {
        loadingScreen.SetActive(isShow);
    }
}
