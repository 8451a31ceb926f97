/*
 * Keeps one Socket.IO connection to the game server for a card-betting table and translates
 * between server events and the game scene. Start connects and launches a three-second internet
 * watchdog. ReConnect rebuilds the SocketManager, registers every listener and opens it. Listeners
 * either update Dragon_gamemanager directly or wrap the payload in a SocketResponse for
 * HandleSocketResponse. Outgoing requests share one path: a data object is serialized with
 * LitJson, decoded back into a generic object with BestHTTP's Json, and emitted through
 * SendSocketRequest, usually carrying the stored tableId. socketState decides what a successful
 * connect does: send a join request or ask to restore the match.
 */
using System;
using BestHTTP.SocketIO;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using BestHTTP;
using UnityEngine.UI;
using BestHTTP.JSON;
using LitJson;
using Newtonsoft.Json;

public class Dragon_socket_controller : MonoBehaviour
{
    #region PUBLIC_VARIABLES

    /// <summary>
    /// Assigned in Awake, so the component that ran Awake most recently is the one other scripts
    /// reach through this field.
    /// </summary>
    public static Dragon_socket_controller instance;

    #endregion

    #region PRIVATE_VARIABLE

    private const float RESPONSE_READ_DELAY = 0.2f;
    private const float REQUEST_SEND_DELAY = 0.2f;

    /// <summary>
    /// Starts empty and is written only through SetTableId, which the playerObject handler calls;
    /// most outgoing requests copy this value, so requests sent before the first playerObject event
    /// carry the initial value.
    /// </summary>
    private string tableId = "";
    /// <summary>
    /// Raw JSON text of the last PLAY_GAME or place_bet_timer item handled by HandleSocketResponse.
    /// </summary>
    private string lastServerResponse = "";

    /// <summary>
    /// Replaced on every ReConnect, so code that keeps a reference to an older manager holds a
    /// closed one.
    /// </summary>
    public SocketManager socketManager;

    /// <summary>
    /// Serialized so the current connection state can be watched in the Inspector while the game
    /// runs.
    /// </summary>
    [SerializeField]
    private SocketState socketState;

    //Request and response data.
    private string lastSereverRequest;
    private int roundNo;
    /// <summary>
    /// Set for the whole run of WaitAndCheckSocketState; RequestForRoom refuses to start a second
    /// run while it is true.
    /// </summary>
    private bool isRunningSocketStateRoutine;
    /// <summary>
    /// Set for the whole run of WaitForReconnect; StartReconnectProcedure checks it so two
    /// reconnect loops can't overlap.
    /// </summary>
    private bool isProcedureRunning;
    #endregion

    #region UNITY_CALLBACKS

    void Awake()
    {
        // Setting the state to NULL here, before Start calls Connect, means no connect handling
        // can see a leftover state.
        instance = this;
        SetSocketState(SocketState.NULL);
    }

    void Start()
    {
        // A first connect (not reconnecting) sets the state to Connecting, so the CONNECT event
        // that follows sends the join request.
        Connect();
        // The watchdog loops for as long as this component is enabled; it acts only while the
        // state is Game_Running.
        StartCoroutine(WaitAndCheckInternetConnection());
    }

    // Update is used to debugging socket events.
    void Update()
    {
        // Pressing J requests the previous round's result; this works only once tableId has been
        // set.
        if (Input.GetKeyDown(KeyCode.J))
        {
            RequestForLastRoundResult();
        }
    }
    /// <summary>
    /// Set once by the PLAY_GAME case of HandleSocketResponse and not reset anywhere in this class,
    /// so setcard_first runs at most once per instance.
    /// </summary>
    public bool issetted_first_card = false;
    int j = 0;
    #endregion
    #region POPUPS_HANDLING
    #endregion

    #region UTILITY_AND_GETTER_SETTER
    /// <summary>
    /// Order matters: ResetConnection sets the state to NULL for a first connect, so the new state
    /// has to be assigned after it; reversing the two would leave NULL, and the CONNECT handler
    /// would then do nothing.
    /// </summary>
    public void Connect(bool isReconnecting = false)
    {
        ResetConnection(isReconnecting);

        if (isReconnecting)
        {
            SetSocketState(SocketState.ReConnecting);
        }
        else
        {
            SetSocketState(SocketState.Connecting);
        }

        // ReConnect closes whatever manager exists again and builds a new one, so calling Connect
        // while already connected drops that connection.
        ReConnect();
    }

    public int GetRoundNo()
    {
        return roundNo;
    }

    public SocketState GetSocketState()
    {
        return socketState;
    }

    public string GetTableId()
    {
        return tableId;
    }

    /// <summary>
    /// Central dispatcher for wrapped events. Only CONNECT, PLAY_GAME and place_bet_timer have
    /// cases; every other event type falls through to default, so the wrappers that pass those
    /// types here end up only logging the message.
    /// </summary>
    private void HandleSocketResponse(SocketResponse item)
    {
        switch (item.eventType)
        {
            case SocketEvetns_andrbhr.CONNECT:
                // The reaction to a connect depends on why we connected. Connecting means a fresh
                // session, so the client joins a room. ReConnecting means a dropped session, so
                // the stored tableId is sent to resume. Any other state does nothing.
                switch (socketState)
                {
                    case SocketState.Connecting:
                        // The state moves to WaitingForOpponent before the join is sent, so a
                        // second CONNECT event won't send a second join.
                        SetSocketState(SocketState.WaitingForOpponent);
                        SendGameJoinRequest();
                        break;
                    case SocketState.ReConnecting:
                        RequestForMatchStatus();
                        break;
                }
                break;

            case SocketEvetns_andrbhr.DISCONNECT:
                break;
            case SocketEvetns_andrbhr.PLAY_GAME:
                Debug.LogError("play game setting user data ");
                // When coming back from a reconnect, a player list shows the game is live again,
                // so the state becomes Game_Running and the reconnect message screen is removed.
                if (GetSocketState() == SocketState.ReConnecting)
                {
                    SetSocketState(SocketState.Game_Running);
                    InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage);
                }

                // item.data is the whole argument array as JSON, so data[0] is the first argument:
                // an array of player entries, each with tableId, userId and userName.
                JsonData data = JsonMapper.ToObject(item.data);
                // The table id is read from the first player entry; every entry is assumed to
                // belong to the same table.
                SetTableId(data[0][0]["tableId"].ToString(), 0);
                // This local counter shadows the field of the same name and counts how many
                // opponent slots have been filled.
                int j = 0;
                for (int i = 0; i < data[0].Count; i++)
                {
                    if (!issetted_first_card)
                    {
                        issetted_first_card = true;
                        Dragon_gamemanager.instance.setcard_first();
                    }
                    int id = int.Parse(data[0][i]["userId"].ToString());
                    // Opponents fill slots 0 to 5 in payload order and the local player is
                    // skipped. Example: four entries including the local player put three
                    // opponents in slots 0, 1 and 2.
                    if (GlobalGameManager.USER_ID != id && j < 6)
                    {
                        Dragon_gamemanager.instance.players_opppent_profile[j].set_player_data(data[0][i]["userName"].ToString(), data[0][i]["userId"].ToString());
                        j++;
                    }
                    else if (GlobalGameManager.USER_ID != id)
                    {
                        int pcIndex = UnityEngine.Random.Range(0, 5);
                    }
                }
                // Hides the slots left empty. In the four-player example, j ends at 3, so slots 3,
                // 4 and 5 are deactivated.
                if (j < 6)
                {
                    for (int k = j; k < 6; k++)
                    {
                        Dragon_gamemanager.instance.players_opppent_profile[k].gameObject.SetActive(false);
                    }
                }
                lastServerResponse = item.data;
                break;

            case SocketEvetns_andrbhr.place_bet_timer:
                // The first argument is a bare number of seconds. Convert.ToInt32 throws
                // FormatException if that number has a fractional part, such as "4.5".
                int timecountdown = Convert.ToInt32(JsonMapper.ToObject(item.data)[0].ToString());
                // A positive count is passed with true, and zero or a negative count with false.
                // Example: 7 gives (7, true); 0 gives (0, false).
                if (timecountdown > 0)
                {
                    Dragon_gamemanager.instance.update_place_bet_timmer(timecountdown, true);

                }
                else
                {
                    Dragon_gamemanager.instance.update_place_bet_timmer(timecountdown, false);
                }
                lastServerResponse = item.data;
                break;
            default:
                break;
        }
    }
    private void JokerCardDetails(Socket socket, Packet packet, params object[] args)
    {
        // JsonMapper.ToJson on the params array produces a JSON array string, so the server's
        // first argument is always at index 0 when it is parsed again later; every listener below
        // relies on this.
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("JokerCardDetails = " + receivedMessage + "  Time = " + System.DateTime.Now);
        SocketResponse newSocketResponseItem = new SocketResponse()
        {
            eventType = SocketEvetns_andrbhr.JOKER_CARD_DETAILS,
            data = receivedMessage
        };

        HandleSocketResponse(newSocketResponseItem);
    }
    /// <summary>
    /// Tells the server the local user is leaving the current table, identified by userId and the
    /// stored tableId.
    /// </summary>
    public void LeaveTable()
    {
        string odj = JsonMapper.ToJson(new ReconnectData
        {
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId
        });
        // Decoding the LitJson string back into a generic object tree gives Emit structured data
        // instead of a plain string.
        object plainDataToBeSend = Json.Decode(odj);

        SocketRequest item = new SocketRequest()
        {
            emitEvent = "leftFromTable",
            plainDataToBeSend = null,
            jsonDataToBeSend = plainDataToBeSend,
            requestDataStructure = odj
        };
        SendSocketRequest(item);
    }
    /// <summary>
    /// Handles waitingCountdown by driving the bet timer directly, with the same positive/zero rule
    /// as the place_bet_timer case of HandleSocketResponse.
    /// </summary>
    private void MatchCountDown(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("MatchCountDown = " + receivedMessage + "  Time = " + System.DateTime.Now);
        // Expects a whole number as the first argument; a fractional value makes Convert.ToInt32
        // throw before the timer is touched.
        int time_to_wait = Convert.ToInt32(JsonMapper.ToObject(receivedMessage)[0].ToString());
        if (time_to_wait > 0)
        {
            Dragon_gamemanager.instance.update_place_bet_timmer(time_to_wait, true);

        }
        else
        {
            Dragon_gamemanager.instance.update_place_bet_timmer(time_to_wait, false);
        }
        SocketResponse newSocketResponseItem = new SocketResponse();
        newSocketResponseItem.eventType = SocketEvetns_andrbhr.place_bet_timer;
        newSocketResponseItem.data = receivedMessage;
    }
    /// <summary>
    /// Classifies a BestHTTP error by its code. Only an Internal error whose serialized text
    /// contains "Connection timed out" rebuilds the connection; all other errors are only logged.
    /// </summary>
    private void OnError(Socket socket, Packet packet, params object[] args)
    {
        // check the type of the error
        string receivedMessage = Newtonsoft.Json.JsonConvert.SerializeObject(args);
        Debug.LogError("Disconnect error message = " + receivedMessage);

        // Assumes args[0] is a BestHTTP Error; for any other type, the as-cast yields null and
        // reading Code throws.
        SocketIOErrors errType = (args[0] as BestHTTP.SocketIO.Error).Code;
        switch (errType)
        {
            case SocketIOErrors.Internal:
                Debug.LogError("Internal error! Time = " + System.DateTime.Now);
                // The timeout is detected by a substring search in the serialized argument text,
                // so a change in the error wording would stop this reconnect.
                if (receivedMessage.Contains("Connection timed out"))
                {
                    ReConnect();
                }
                break;

            case SocketIOErrors.User:
                Debug.LogError("Exception in an event handler! Time = " + System.DateTime.Now);
                break;

            default:
                Debug.LogError("server error! Time = " + System.DateTime.Now);
                break;
        }
    }
    /// <summary>
    /// Wraps forceLeft events; HandleSocketResponse has no case for ON_FORCE_LEFT_RESPONSE_FOUND,
    /// so the message is only logged.
    /// </summary>
    private void OnForceLeftResponseFound(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("OnForceLeftResponseFound = " + receivedMessage + "  Time = " + System.DateTime.Now);
        SocketResponse newSocketResponseItem = new SocketResponse()
        {
            eventType = SocketEvetns_andrbhr.ON_FORCE_LEFT_RESPONSE_FOUND,
            data = receivedMessage
        };

        HandleSocketResponse(newSocketResponseItem);
    }
    /// <summary>
    /// Wraps gameOverTime events; GAME_OVER_COUNT_DOWN reaches the default case.
    /// </summary>
    private void OnGameOverTimerFound(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("OnGameOverTimerFound = " + receivedMessage + "  Time = " + System.DateTime.Now);
        SocketResponse newSocketResponseItem = new SocketResponse()
        {
            eventType = SocketEvetns_andrbhr.GAME_OVER_COUNT_DOWN,
            data = receivedMessage
        };

        HandleSocketResponse(newSocketResponseItem);
    }
    /// <summary>
    /// Wraps tableResults events; TABLE_RESULT reaches the default case.
    /// </summary>
    private void OnGotTableResult(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("OnGotTableResult = " + receivedMessage + "  Time = " + System.DateTime.Now);
        SocketResponse newSocketResponseItem = new SocketResponse()
        {
            eventType = SocketEvetns_andrbhr.TABLE_RESULT,
            data = receivedMessage
        };

        HandleSocketResponse(newSocketResponseItem);
    }
    #region winner-update
    /// <summary>
    /// Reports one winner to the game manager: userId and winAmt are read from the first argument
    /// and converted to integers, so a fractional winAmt such as "12.5" throws FormatException and
    /// nothing is reported.
    /// </summary>
    private void on_UpdateWinners(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("on_UpdateWinners = " + receivedMessage + "  Time = " + System.DateTime.Now);

        JsonData msg_res = JsonMapper.ToObject(receivedMessage);
        int userid = Convert.ToInt32(msg_res[0]["userId"].ToString());
        Debug.Log("userid = " + userid);
        int userwinningAMt = Convert.ToInt32(msg_res[0]["winAmt"].ToString());
        Dragon_gamemanager.instance.onWinner_Update(userid, userwinningAMt);
    }
    #endregion
    /// <summary>
    /// Receives the reply to the oldMatchResult request; ON_LAST_ROUND_RESULT_FOUND reaches the
    /// default case of HandleSocketResponse.
    /// </summary>
    private void OnLastRoundResultFound(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("OnForceLeftResponseFound = " + receivedMessage + "  Time = " + System.DateTime.Now);
        SocketResponse newSocketResponseItem = new SocketResponse()
        {
            eventType = SocketEvetns_andrbhr.ON_LAST_ROUND_RESULT_FOUND,
            data = receivedMessage
        };

        HandleSocketResponse(newSocketResponseItem);
    }
    /// <summary>
    /// Wraps nextRoundTime events; NEXT_ROUND_COUNT_DOWN reaches the default case.
    /// </summary>
    private void OnNextRoundTimerFound(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("OnNextRoundTimerFound = " + receivedMessage + "  Time = " + System.DateTime.Now);
        SocketResponse newSocketResponseItem = new SocketResponse()
        {
            eventType = SocketEvetns_andrbhr.NEXT_ROUND_COUNT_DOWN,
            data = receivedMessage
        };

        HandleSocketResponse(newSocketResponseItem);
    }
    /// <summary>
    /// Receives getPrivateRoomDetails events, which share their name with the event the joiner path
    /// of WaitAndCheckSocketState emits; the wrapped item reaches the default case.
    /// </summary>
    private void OnPrivateRoomDetailsFound(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("OnPrivateRoomDetailsFound = " + receivedMessage + "  Time = " + System.DateTime.Now);
        SocketResponse newSocketResponseItem = new SocketResponse()
        {
            eventType = SocketEvetns_andrbhr.ON_PRIVATE_ROOM_DETAILS_FOUND,
            data = receivedMessage
        };

        HandleSocketResponse(newSocketResponseItem);
    }
    /// <summary>
    /// Shows one player's bet. userId, betAmt and type come from the first argument as integers,
    /// and the animation runs as a coroutine owned by this component, so it stops if this
    /// GameObject is deactivated or destroyed.
    /// </summary>
    private void OnPlacebetresponcefound(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("OnPlacebetresponcefound = " + receivedMessage + "  Time = " + System.DateTime.Now);
        JsonData msg_res = JsonMapper.ToObject(receivedMessage);
        int userid = Convert.ToInt32(msg_res[0]["userId"].ToString());
        Debug.Log("userid = " + userid);
        int userbetamt = Convert.ToInt32(msg_res[0]["betAmt"].ToString());
        int betType = Convert.ToInt32(msg_res[0]["type"].ToString());
        StartCoroutine(Dragon_gamemanager.instance.onplacebet(userid, userbetamt, betType));

    }

    /// <summary>
    /// Builds the round history strip from the first argument: a list of rounds, each holding a
    /// two-number cardNo.
    /// </summary>
    private void Lat_Card_Dragon(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("Lat_Card_Dragon = " + receivedMessage + "  Time = " + System.DateTime.Now);
        // The args array is itself a list, so the payload deserializes as a list of lists and the
        // history sits at index 0.
        List<List<last_history>> last_history_list = JsonConvert.DeserializeObject<List<List<last_history>>>(receivedMessage);
        Debug.Log("data count = " + last_history_list[0].Count);
        // An empty history list leaves the previous history on screen, because set_history is not
        // called.
        if (last_history_list[0].Count > 0)
        {
            foreach (last_history item in last_history_list[0])
            {
                // Each round is labelled by comparing its two cards. Example: [7, 7] gives "Tie",
                // [11, 3] gives "D", and [5, 9] gives "T". A cardNo with fewer than two values
                // throws ArgumentOutOfRangeException.
                if (item.cardNo[0] == item.cardNo[1])
                {
                    item.winningTypeText = "Tie";

                }
                else if (item.cardNo[0] > item.cardNo[1])
                {
                    item.winningTypeText = "D";
                }
                else
                {
                    item.winningTypeText = "T";
                }

            }
            Dragon_gamemanager.instance.set_history(last_history_list[0]);
        }
    }
    private void winCardNo_Dragon(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("winCardNo_Dragon = " + receivedMessage + "  Time = " + System.DateTime.Now);
        // The first argument is a list of numbers, read as floats and handed over unchanged to
        // set_card_value.
        List<List<float>> last_history_list = JsonConvert.DeserializeObject<List<List<float>>>(receivedMessage);
        Dragon_gamemanager.instance.set_card_value( last_history_list[0]);
    }
    private void onleaveUser(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("onleaveUser = " + receivedMessage + "  Time = " + System.DateTime.Now);
        // The payload is parsed only; a leaveUser event changes no state in this class.
        JsonData msg_res = JsonMapper.ToObject(receivedMessage);


    }
    private void onupdateWinning(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.LogError("onupdateWinning = " + receivedMessage + "  Time = " + System.DateTime.Now);
        // Parsed and logged as an error-level entry only; no state changes here.
        JsonData msg_res = JsonMapper.ToObject(receivedMessage);



    }
    private void onupdateTrumpCard(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("onupdateTrumpCard = " + receivedMessage + "  Time = " + System.DateTime.Now);
        JsonData msg_res = JsonMapper.ToObject(receivedMessage);
        // The argument array deserializes directly into card_data_ab objects, and only the first
        // one is used.
        List<card_data_ab> card_datas_list = JsonConvert.DeserializeObject<List<card_data_ab>>(receivedMessage);
        // Both fields arrive as numeric strings; Split('.') keeps the whole part, and the index is
        // shifted to zero-based. Example: cardIndexNo "3.0" and cardNo "12.0" call settrumpcard(2,
        // 12).
        Dragon_gamemanager.instance.settrumpcard(Convert.ToInt32(card_datas_list[0].cardIndexNo.Split('.')[0]) - 1, Convert.ToInt32(card_datas_list[0].cardNo.Split('.')[0]));


    }
    private void onResetData(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("oNResetData = " + receivedMessage + "  Time = " + System.DateTime.Now);
        // Every resetData event clears the game manager's data; the payload itself is only logged.
        Dragon_gamemanager.instance.ResetData();


    }
    /// <summary>
    /// Pairs an event kind with the raw JSON argument text that listeners pass to
    /// HandleSocketResponse.
    /// </summary>
    public class SocketResponse
    {
        public SocketEvetns_andrbhr eventType;
        public string data;
    }
    /// <summary>
    /// One history entry as deserialized by Newtonsoft.Json; cardNo comes from the server, while
    /// winningTypeText is filled in by Lat_Card_Dragon.
    /// </summary>
    public class last_history
    {
        public string winningTypeText;

        public List<float> cardNo;
    }
    public class last_Trump_history
    {
        public card_data_ab lastTrump;
    }
    /// <summary>
    /// Card fields arrive as strings and are parsed in onupdateTrumpCard.
    /// </summary>
    public class card_data_ab
    {
        public string cardIndexNo;
        public string cardNo;
    }
    /// <summary>
    /// Tags for SocketResponse items; the explicit numbers fix each member's integer value.
    /// </summary>
    public enum SocketEvetns_andrbhr
    {
        CONNECT = 0,
        DISCONNECT = 1,
        RECONNECT_ATTEMPT = 2,
        PLAY_GAME = 3,
        ON_TURN_CHANGE = 4,
        place_bet_timer = 5,
        PLAYER_TURN_COUNT_DOWN = 6,
        JOKER_CARD_DETAILS = 7,
        SHOW_CARD_TIME = 8,
        TABLE_RESULT = 9,
        NEXT_ROUND_COUNT_DOWN = 10,
        GAME_OVER_COUNT_DOWN = 11,
        DISCARDED_CARD_DATA = 12,
        BOTS_DETAILS = 13,
        OnReconnected = 14,
        TOSS_DATA = 15,
        TOSS_TIMER = 16,
        ON_CHAT_RESPONSE_FOUND = 17,
        ON_RE_JOIN_SCCESS = 18,
        ON_PRIVATE_ROOM_DETAILS_FOUND = 19,
        ON_REMATCH_TIMER_FOUND = 20,
        ON_REMATCH_DETAILS_FOUND = 21,
        ON_FORCE_LEFT_RESPONSE_FOUND = 22,
        ON_LAST_ROUND_RESULT_FOUND = 23,
        NULL = 24
    }
    private void onlastWinnings(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("onlastWinnings = " + receivedMessage + "  Time = " + System.DateTime.Now);
        JsonData msg_res = JsonMapper.ToObject(receivedMessage);

        // Deserialized the same way as the lastCards payload, but the result is only logged, not
        // shown.
        List<List<last_history>> last_history_list = JsonConvert.DeserializeObject<List<List<last_history>>>(receivedMessage);
        Debug.Log("data count = " + last_history_list[0].Count);

    }
    private void onlastTrumpCards(Socket socket, Packet packet, params object[] args)
    {
    }
    private void OnReconnect(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Reconnected Time = " + System.DateTime.Now);
    }
    /// <summary>
    /// Wraps reconnect_attempt events; RECONNECT_ATTEMPT has no case in HandleSocketResponse.
    /// </summary>
    private void OnReconnectAttempt(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Enter in OnReconnectAttempt Time = " + System.DateTime.Now);
        SocketResponse newSocketResponseItem = new SocketResponse()
        {
            eventType = SocketEvetns_andrbhr.RECONNECT_ATTEMPT
        };

        HandleSocketResponse(newSocketResponseItem);
    }
    /// <summary>
    /// Wraps userReconnectMsg events; the OnReconnected event type reaches the default case.
    /// </summary>
    private void OnReconnected(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("OnReconnected = " + receivedMessage + "  Time = " + System.DateTime.Now);
        SocketResponse newSocketResponseItem = new SocketResponse()
        {
            eventType = SocketEvetns_andrbhr.OnReconnected,
            data = receivedMessage
        };

        HandleSocketResponse(newSocketResponseItem);
    }
    private void OnReconnectFailed(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("ReconnectFailed Time = " + System.DateTime.Now);
    }
    private void OnReconnecting(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Reconnecting Time = " + System.DateTime.Now);
    }
    /// <summary>
    /// The rejoin reply is only logged; this handler is not registered in ReConnect.
    /// </summary>
    private void OnReJoinSoccess(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("OnReJoinSoccess = " + receivedMessage + "  Time = " + System.DateTime.Now);


    }
    private void OnRematchDetailsFound(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("OnRematchDetailsFound = " + receivedMessage + "  Time = " + System.DateTime.Now);
        SocketResponse newSocketResponseItem = new SocketResponse()
        {
            eventType = SocketEvetns_andrbhr.ON_REMATCH_DETAILS_FOUND,
            data = receivedMessage
        };

        HandleSocketResponse(newSocketResponseItem);
    }
    private void OnRematchTimerFound(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("OnRematchTimerFound = " + receivedMessage + "  Time = " + System.DateTime.Now);
        SocketResponse newSocketResponseItem = new SocketResponse()
        {
            eventType = SocketEvetns_andrbhr.ON_REMATCH_TIMER_FOUND,
            data = receivedMessage
        };

        HandleSocketResponse(newSocketResponseItem);
    }
    /// <summary>
    /// A successful connection enters HandleSocketResponse as CONNECT, which either joins a room or
    /// resumes a match, depending on socketState.
    /// </summary>
    private void OnServerConnect(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Enter in OnServerConnect Time = " + System.DateTime.Now);
        SocketResponse newSocketResponseItem = new SocketResponse()
        {
            eventType = SocketEvetns_andrbhr.CONNECT
        };

        HandleSocketResponse(newSocketResponseItem);
    }
    /// <summary>
    /// A disconnect changes no state. Within this class, a new connection is started by Connect,
    /// the timeout branch of OnError, the internet watchdog, WaitForReconnect and
    /// WaitAndCheckSocketState.
    /// </summary>
    private void OnServerDisconnect(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = Newtonsoft.Json.JsonConvert.SerializeObject(args);

        Debug.Log("Enter in OnServerDisconnect " + receivedMessage + "  Time = " + System.DateTime.Now);
        SocketResponse newSocketResponseItem = new SocketResponse()
        {
            eventType = SocketEvetns_andrbhr.DISCONNECT
        };

        HandleSocketResponse(newSocketResponseItem);
    }
    /// <summary>
    /// Wraps showCardTime events; SHOW_CARD_TIME reaches the default case.
    /// </summary>
    private void OnShowCardTimeFound(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("OnShowCardTimeChanged = " + receivedMessage + "  Time = " + System.DateTime.Now);
        SocketResponse newSocketResponseItem = new SocketResponse()
        {
            eventType = SocketEvetns_andrbhr.SHOW_CARD_TIME,
            data = receivedMessage
        };

        HandleSocketResponse(newSocketResponseItem);
    }
    /// <summary>
    /// Wraps tosData events; TOSS_DATA reaches the default case.
    /// </summary>
    private void OnTossDataFound(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("OnTossDataFound = " + receivedMessage + "  Time = " + System.DateTime.Now);
        SocketResponse newSocketResponseItem = new SocketResponse()
        {
            eventType = SocketEvetns_andrbhr.TOSS_DATA,
            data = receivedMessage
        };

        HandleSocketResponse(newSocketResponseItem);
    }
    private void OnTossTimerFound(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("OnTossTimerFound = " + receivedMessage + "  Time = " + System.DateTime.Now);
        SocketResponse newSocketResponseItem = new SocketResponse()
        {
            eventType = SocketEvetns_andrbhr.TOSS_TIMER,
            data = receivedMessage
        };

        HandleSocketResponse(newSocketResponseItem);
    }
    /// <summary>
    /// Wraps remainingCardsAndTurn events; ON_TURN_CHANGE reaches the default case.
    /// </summary>
    private void OnTurnChange(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("OnTurnChange = " + receivedMessage + "  Time = " + System.DateTime.Now);
        SocketResponse newSocketResponseItem = new SocketResponse()
        {
            eventType = SocketEvetns_andrbhr.ON_TURN_CHANGE,
            data = receivedMessage
        };

        HandleSocketResponse(newSocketResponseItem);
    }
    // CountDown in player timer.
    private void PlayerCountDown(Socket socket, Packet packet, params object[] args)
    {

        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("PlayerCountDown = " + receivedMessage + "  Time = " + System.DateTime.Now);
        SocketResponse newSocketResponseItem = new SocketResponse()
        {
            eventType = SocketEvetns_andrbhr.PLAYER_TURN_COUNT_DOWN,
            data = receivedMessage
        };

        HandleSocketResponse(newSocketResponseItem);
    }
    /// <summary>
    /// Handles playerObject directly rather than through HandleSocketResponse: it stores the table
    /// id, fills up to six opponent slots with profile data, and refreshes the local player's
    /// wallet from the same list.
    /// </summary>
    private void PlayGame(Socket socket, Packet packet, params object[] args)
    {
        string receivedMessage = JsonMapper.ToJson(args);
        Debug.Log("PlayGame = " + receivedMessage + "  Time = " + System.DateTime.Now);
        SocketResponse newSocketResponseItem = new SocketResponse();
        newSocketResponseItem.eventType = SocketEvetns_andrbhr.PLAY_GAME;
        newSocketResponseItem.data = receivedMessage;

        // Game_Running is set here only when the client was reconnecting; SetSocketState is
        // public, so other code may also set it.
        if (GetSocketState() == SocketState.ReConnecting)
        {
            SetSocketState(SocketState.Game_Running);
            InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage);
        }

        JsonData data = JsonMapper.ToObject(newSocketResponseItem.data);
        SetTableId(data[0][0]["tableId"].ToString(), 0);
        // Resets the shared slot counter so every new player list fills slots from 0.
        j = 0;

        for (int i = 0; i < data[0].Count; i++)
        {
            // Once six opponents are placed, this block is skipped for the remaining entries, but
            // the wallet block below still runs for each one.
            if (j < 6)
            {
                int id = int.Parse(data[0][i]["userId"].ToString());
                if (GlobalGameManager.USER_ID != id && j < 6)
                {
                    Dragon_gamemanager.instance.players_opppent_profile[j].set_player_data(data[0][i]["profilePic"].ToString(), data[0][i]["userName"].ToString(), data[0][i]["userId"].ToString(), j);
                    j++;
                }
                else if (GlobalGameManager.USER_ID != id)
                {
                    int pcIndex = UnityEngine.Random.Range(0, 5);
                }
                else if (GlobalGameManager.USER_ID == id)
                {
                    // The local player's wallet is read from the list. Example: mainWallet "100"
                    // and winWallet "25.5" make gamePoints[0] "125.5", which is then shown through
                    // onupdate_wallet_amount(125.5).
                    PlayerPersonalDetails personalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
                    personalDetails.mainWallet = data[0][i]["mainWallet"].ToString();
                    personalDetails.winWallet = data[0][i]["winWallet"].ToString();
                    personalDetails.bonusCoins = float.Parse(data[0][i]["bonus2"].ToString());
                    personalDetails.gamePoints[0] = "" + (float.Parse(personalDetails.mainWallet) + float.Parse(personalDetails.winWallet));
                    GlobalGameManager.instance.SetPlayerPersonalDetails(personalDetails);
                    Dragon_gamemanager.instance.onupdate_wallet_amount(float.Parse(personalDetails.gamePoints[0]));
                }


            }

            // Runs for the local player's entry however many opponents are placed, so when the
            // block above also ran, the wallet is written twice with the same sum; this pass
            // doesn't touch bonusCoins.
            int id1 = int.Parse(data[0][i]["userId"].ToString());
            if (GlobalGameManager.USER_ID == id1)
            {
                PlayerPersonalDetails personalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
                personalDetails.mainWallet = data[0][i]["mainWallet"].ToString();
                personalDetails.winWallet = data[0][i]["winWallet"].ToString();
                personalDetails.gamePoints[0] = "" + (float.Parse(personalDetails.mainWallet) + float.Parse(personalDetails.winWallet));
                GlobalGameManager.instance.SetPlayerPersonalDetails(personalDetails);
                Dragon_gamemanager.instance.onupdate_wallet_amount(float.Parse(personalDetails.gamePoints[0]));
            }

        }
        // Deactivates the slots left empty. Example: with three opponents placed, slots 3, 4 and 5
        // are hidden.
        if (j < 6)
        {
            for (int i = j; i < 6; i++)
            {
                Dragon_gamemanager.instance.players_opppent_profile[i].gameObject.SetActive(false);
            }
        }
    }
    public void PrintTotalSocketResponse()
    {
        Debug.Log("Response count = ");
    }
    /// <summary>
    /// Always builds a fresh manager after closing the old one, so listeners are registered on a
    /// new socket each time instead of piling up on one.
    /// </summary>
    private void ReConnect()
    {
        socketManager?.Close();
        socketManager = null;

        // The library's own reconnection is off; recovery is handled by this class's coroutines.
        // AutoConnect is off so the connection starts only at Open, after all handlers below are
        // attached.
        SocketOptions options = new SocketOptions()
        {
            Timeout = new TimeSpan(0, 0, 4),
            Reconnection = false,
            AutoConnect = false,
            ReconnectionDelayMax = new TimeSpan(0, 0, 4)
        };

        socketManager = new SocketManager(new Uri("http://game.example:3005/socket.io/"), options);

        // The library's built-in connect, disconnect and error events come first, followed by the
        // named reconnect events.
        socketManager.Socket.On(SocketIOEventTypes.Connect, OnServerConnect);
        socketManager.Socket.On(SocketIOEventTypes.Disconnect, OnServerDisconnect);
        socketManager.Socket.On(SocketIOEventTypes.Error, OnError);
        socketManager.Socket.On("reconnect", OnReconnect);
        socketManager.Socket.On("reconnecting", OnReconnecting);
        socketManager.Socket.On("reconnect_attempt", OnReconnectAttempt);
        socketManager.Socket.On("reconnect_failed", OnReconnectFailed);

        // Server event names, each mapped to the handler that parses its payload.
        socketManager.Socket.On("playerObject", PlayGame);
        socketManager.Socket.On("remainingCardsAndTurn", OnTurnChange);
        socketManager.Socket.On("waitingCountdown", MatchCountDown);
        socketManager.Socket.On("cardDropTimeCount", PlayerCountDown);
        socketManager.Socket.On("jocker", JokerCardDetails);
        socketManager.Socket.On("showCardTime", OnShowCardTimeFound);
        socketManager.Socket.On("tableResults", OnGotTableResult);
        socketManager.Socket.On("nextRoundTime", OnNextRoundTimerFound);
        socketManager.Socket.On("gameOverTime", OnGameOverTimerFound);
        socketManager.Socket.On("userReconnectMsg", OnReconnected);

        socketManager.Socket.On("tosData", OnTossDataFound);

        socketManager.Socket.On("getPrivateRoomDetails", OnPrivateRoomDetailsFound);
        socketManager.Socket.On("currentBet", OnPlacebetresponcefound);
        socketManager.Socket.On("reMatchDetails", OnRematchDetailsFound);
        socketManager.Socket.On("forceLeft", OnForceLeftResponseFound);
        socketManager.Socket.On("oldMatchResult", OnLastRoundResultFound);
        #region andarbahar_listeners
        socketManager.Socket.On("resetData", onResetData);
        // updateWinning is registered twice, to onupdateWinning here and to on_UpdateWinners
        // below.
        socketManager.Socket.On("updateWinning", onupdateWinning);
        socketManager.Socket.On("lastTrumpCards", onlastTrumpCards);
        socketManager.Socket.On("lastWinnings", onlastWinnings);
        socketManager.Socket.On("leaveUser", onleaveUser);


        socketManager.Socket.On("lastCards", Lat_Card_Dragon);
        socketManager.Socket.On("winCardNo", winCardNo_Dragon);
        socketManager.Socket.On("updateWinning", on_UpdateWinners);
        #endregion
        // Opening last means no server event can arrive before its handler is attached.
        socketManager.Open();
    }
    /// <summary>
    /// Asks for the previous round's result for the current table; the reply arrives as
    /// oldMatchResult in OnLastRoundResultFound.
    /// </summary>
    public void RequestForLastRoundResult()
    {
        GetRoundResults getMatchResult = new GetRoundResults()
        {
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId
        };

        string odj = JsonMapper.ToJson(getMatchResult);
        object plainDataToBeSend = Json.Decode(odj);

        SocketRequest item = new SocketRequest()
        {
            emitEvent = "oldMatchResult",
            plainDataToBeSend = null,
            jsonDataToBeSend = plainDataToBeSend,
            requestDataStructure = odj
        };
        SendSocketRequest(item);
    }
    /// <summary>
    /// Sent on CONNECT while in ReConnecting, so the server can restore this user's seat at the
    /// stored table.
    /// </summary>
    private void RequestForMatchStatus()
    {
        string odj = JsonMapper.ToJson(new ReconnectData
        {
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId
        });
        object plainDataToBeSend = Json.Decode(odj);
        SocketRequest item = new SocketRequest()
        {
            emitEvent = "userReconnect",
            plainDataToBeSend = null,
            jsonDataToBeSend = plainDataToBeSend,
            requestDataStructure = odj
        };
        SendSocketRequest(item);
    }
    /// <summary>
    /// Starts the wait-then-send routine for creating a private room (isJoiner false) or looking
    /// one up by code (isJoiner true). A call made while that routine is still running is logged
    /// and dropped.
    /// </summary>
    public void RequestForRoom(bool isJoiner, string roomCode) //Emit createPrivateRoom
    {
        if (isRunningSocketStateRoutine)
        {
            Debug.LogError("Cannot run same coroutine multiple times =  WaitAndCheckSocketState ");
            return;
        }

        StartCoroutine(WaitAndCheckSocketState(isJoiner, roomCode));
    }
    /// <summary>
    /// Closes the current manager if its socket is open. For a fresh connect, it also cancels any
    /// pending Invoke calls of the two named methods and clears the state; a reconnect keeps the
    /// current state.
    /// </summary>
    public void ResetConnection(bool isReconnecting = false)
    {
        if (socketManager != null)
        {
            if (socketManager.Socket.IsOpen)
            {
                socketManager.Close();
            }
        }

        if (!isReconnecting)
        {
            // IsInvoking and CancelInvoke by name affect only calls scheduled with Invoke on this
            // component.
            if (IsInvoking("HandleSocketResponse"))
            {
                CancelInvoke("HandleSocketResponse");
            }

            if (IsInvoking("SendSocketRequest"))
            {
                CancelInvoke("SendSocketRequest");
            }

            SetSocketState(SocketState.NULL);
        }
    }

    /// <summary>
    /// Fills in the table and user ids and derives isCard from the point value, then sends the
    /// cards as a drop (dropRound) or a show (sendShowCards).
    /// </summary>
    public void SendAllCards(SendCardData sendCardRequest, bool isSendDropEvent)
    {
        sendCardRequest.tableId = tableId;
        sendCardRequest.userId = "" + GlobalGameManager.USER_ID;

        // A point value of zero or less marks the cards as a valid hand. Example: point 0 gives
        // isCard true, while point 40 gives false.
        if (sendCardRequest.point <= 0)
        {
            sendCardRequest.isCard = true;
        }
        else
        {
            sendCardRequest.isCard = false;
        }

        string odj = JsonMapper.ToJson(sendCardRequest);
        object plainDataToBeSend = Json.Decode(odj);

        SocketRequest item = new SocketRequest();

        if (!isSendDropEvent)
        {
            item.emitEvent = "sendShowCards";
        }
        else
        {
            item.emitEvent = "dropRound";
        }

        item.plainDataToBeSend = null;
        item.jsonDataToBeSend = plainDataToBeSend;
        item.requestDataStructure = odj;
        SendSocketRequest(item);
    }

    /// <summary>
    /// Sends bot card points with the local user recorded as senderId.
    /// </summary>
    public void SendBotCardPoints(BotsCardData sendCardRequest)
    {
        sendCardRequest.tableId = tableId;
        sendCardRequest.senderId = "" + GlobalGameManager.USER_ID;

        string odj = JsonMapper.ToJson(sendCardRequest);
        object plainDataToBeSend = Json.Decode(odj);
        SocketRequest item = new SocketRequest()
        {
            emitEvent = "getBotPoints",
            plainDataToBeSend = null,
            jsonDataToBeSend = plainDataToBeSend,
            requestDataStructure = odj
        };
        SendSocketRequest(item);
    }

    public void SendCardDropRequest(ServerCardObject cardObject, SendCardData cardData)
    {

        // A point value of zero or less is replaced with 2 on the caller's object before it is
        // sent. Example: point -1 is sent as cardPoint "2".
        if (cardData.point <= 0)
        {
            cardData.point = 2;
        }

        string odj = JsonMapper.ToJson(new CardDropData
        {
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId,
            card = cardObject,
            cardPoint = "" + cardData.point,
            userCards = cardData.cards,
            cardGroup = cardData.cardGroup
        });
        object plainDataToBeSend = Json.Decode(odj);

        SocketRequest item = new SocketRequest()
        {
            emitEvent = "dropCard",
            plainDataToBeSend = null,
            jsonDataToBeSend = plainDataToBeSend,
            requestDataStructure = odj
        };
        SendSocketRequest(item);
    }

    /// <summary>
    /// Requests a card, taking it from the discard pile (openCard) or from the deck group
    /// (nextcard).
    /// </summary>
    public void SendCardGetRequest(ServerCardObject cardObject, CardType cardType)
    {
        CardGetData newData = new CardGetData
        {
            getcard = cardObject,
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId
        };

        // A card type other than these two leaves cardThrow as CardGetData initializes it.
        if (cardType == CardType.DiscardedCard)
        {
            newData.cardThrow = "openCard";
        }
        else if (cardType == CardType.CardGroup)
        {
            newData.cardThrow = "nextcard";
        }

        string odj = JsonMapper.ToJson(newData);
        object plainDataToBeSend = Json.Decode(odj);

        SocketRequest item = new SocketRequest()
        {
            emitEvent = "getCard",
            plainDataToBeSend = null,
            jsonDataToBeSend = plainDataToBeSend,
            requestDataStructure = odj
        };
        SendSocketRequest(item);
    }

    /// <summary>
    /// With exactly three arguments, C# overload resolution picks the overload below, because this
    /// one would need its optional parameter filled by default; only calls that pass emojiIndex
    /// reach this version.
    /// </summary>
    public void SendChatMessage(int receiverId, string title, string desc, string emojiIndex = "")
    {
        string odj = JsonMapper.ToJson(new SendMessageData
        {
            from = "" + GlobalGameManager.USER_ID,
            to = "" + receiverId,
            title = title,
            desc = desc,
            tableId = tableId,
            emojiIndex = emojiIndex
        });
        object plainDataToBeSend = Json.Decode(odj);

        SocketRequest item = new SocketRequest()
        {
            emitEvent = "sendMessage",
            plainDataToBeSend = null,
            jsonDataToBeSend = plainDataToBeSend,
            requestDataStructure = odj
        };
        SendSocketRequest(item);
    }

    /// <summary>
    /// Same request without emojiIndex, so that field is left as SendMessageData initializes it.
    /// </summary>
    public void SendChatMessage(int receiverId, string title, string desc)
    {
        string odj = JsonMapper.ToJson(new SendMessageData
        {
            from = "" + GlobalGameManager.USER_ID,
            to = "" + receiverId,
            title = title,
            desc = desc,
            tableId = tableId
        });
        object plainDataToBeSend = Json.Decode(odj);

        SocketRequest item = new SocketRequest()
        {
            emitEvent = "sendMessage",
            plainDataToBeSend = null,
            jsonDataToBeSend = plainDataToBeSend,
            requestDataStructure = odj
        };
        SendSocketRequest(item);
    }

    public void SendDiscardedCardDataRequest()
    {
        string odj = JsonMapper.ToJson(new ReconnectData
        {
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId
        });
        object plainDataToBeSend = Json.Decode(odj);

        SocketRequest item = new SocketRequest()
        {
            emitEvent = "getDiscardDetails",
            plainDataToBeSend = null,
            jsonDataToBeSend = plainDataToBeSend,
            requestDataStructure = odj
        };
        SendSocketRequest(item);
    }

    /// <summary>
    /// Sends only the user id; it is triggered on CONNECT while in Connecting, right after the
    /// state moves to WaitingForOpponent.
    /// </summary>
    public void SendGameJoinRequest()
    {
        string odj = JsonMapper.ToJson(new JoiningRequestData
        {
            userId = "" + GlobalGameManager.USER_ID
        });
        object plainDataToBeSend = Json.Decode(odj);
        Debug.Log("Sending Joining request");

        SocketRequest item = new SocketRequest()
        {
            emitEvent = "joinRoom",
            plainDataToBeSend = null,
            jsonDataToBeSend = plainDataToBeSend,
            requestDataStructure = odj
        };
        SendSocketRequest(item);
    }
    /// <summary>
    /// Bet amount and type are forwarded as the caller's strings, with no parsing or range check.
    /// </summary>
    public void Place_bet(string betamount, string type)
    {
        string odj = JsonMapper.ToJson(new Place_bet_andar_bahar
        {
            userId = "" + GlobalGameManager.USER_ID,
            betamt = betamount,
            bettype = type,
            tableId = tableId
        });
        object plainDataToBeSend = Json.Decode(odj);
        Debug.Log("Sending setting bet request");

        SocketRequest item = new SocketRequest()
        {
            emitEvent = "placingBet",
            plainDataToBeSend = null,
            jsonDataToBeSend = plainDataToBeSend,
            requestDataStructure = odj
        };
        SendSocketRequest(item);
    }

    public void SendPrivateTableJoinRequest(JoinPrivateTableData data)
    {
        string odj = JsonMapper.ToJson(data);
        object plainDataToBeSend = Json.Decode(odj);
        SocketRequest item = new SocketRequest()
        {
            emitEvent = "joinPrivateRoom",
            plainDataToBeSend = null,
            jsonDataToBeSend = plainDataToBeSend,
            requestDataStructure = odj
        };
        SendSocketRequest(item);
    }

    public void SendRejoinRequest(int point)
    {
        string odj = JsonMapper.ToJson(new RejoinData
        {
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId,
            points = "" + point
        });
        object plainDataToBeSend = Json.Decode(odj);

        SocketRequest item = new SocketRequest()
        {
            emitEvent = "userReJoin",
            plainDataToBeSend = null,
            jsonDataToBeSend = plainDataToBeSend,
            requestDataStructure = odj
        };
        SendSocketRequest(item);
    }

    public void SendReMatchRequest()
    {
        string odj = JsonMapper.ToJson(new ReconnectData
        {
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId
        });
        object plainDataToBeSend = Json.Decode(odj);

        SocketRequest item = new SocketRequest()
        {
            emitEvent = "reMatch",
            plainDataToBeSend = null,
            jsonDataToBeSend = plainDataToBeSend,
            requestDataStructure = odj
        };
        SendSocketRequest(item);
    }

    public void SendShowCardRequest()
    {
        string odj = JsonMapper.ToJson(new ReconnectData
        {
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId
        });
        object plainDataToBeSend = Json.Decode(odj);

        SocketRequest item = new SocketRequest()
        {
            emitEvent = "showCards",
            plainDataToBeSend = null,
            jsonDataToBeSend = plainDataToBeSend,
            requestDataStructure = odj
        };
        SendSocketRequest(item);
    }

    /// <summary>
    /// Plain data wins when both payloads are present. When both are null, nothing is emitted and
    /// nothing is logged. Calling this while socketManager is null throws a NullReferenceException.
    /// </summary>
    private void SendSocketRequest(SocketRequest item)
    {
        if (item.plainDataToBeSend != null)
        {
            socketManager.Socket.Emit(item.emitEvent, item.plainDataToBeSend);
            Debug.Log("sending Plain request " + item.requestDataStructure + "         event = " + item.emitEvent + "   Time = " + System.DateTime.Now);
        }
        else
        {
            if (item.jsonDataToBeSend != null)
            {
                socketManager.Socket.Emit(item.emitEvent, item.jsonDataToBeSend);
                Debug.Log("sending Json request " + item.requestDataStructure + "          emitEvent   ==" + item.emitEvent + "  Time = " + System.DateTime.Now);
            }
        }
    }

    public void SendSplitRequest()
    {
        string odj = JsonMapper.ToJson(new ReconnectData
        {
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId
        });
        object plainDataToBeSend = Json.Decode(odj);

        SocketRequest item = new SocketRequest()
        {
            emitEvent = "splitRequest",
            plainDataToBeSend = null,
            jsonDataToBeSend = plainDataToBeSend,
            requestDataStructure = odj
        };
        SendSocketRequest(item);
    }

    /// <summary>
    /// Builds the tournament join from the stored room details; a null remaining time is sent as an
    /// empty string.
    /// </summary>
    public void SendTournamentJoinRequest()
    {
        TournamentJoinRequest data = new TournamentJoinRequest();
        RoomData roomData = GlobalGameManager.instance.GetRoomDetails();
        data.userId = "" + GlobalGameManager.USER_ID;
        data.tournamentId = roomData.roomId;
        data.currentRound = "" + roomData.currentRound;
        data.waitingTime = roomData.tournamentRemainingTime == null ? "" : roomData.tournamentRemainingTime;
        string odj = JsonMapper.ToJson(data);
        object plainDataToBeSend = Json.Decode(odj);

        SocketRequest item = new SocketRequest()
        {
            emitEvent = "joinTournament",
            plainDataToBeSend = null,
            jsonDataToBeSend = plainDataToBeSend,
            requestDataStructure = odj
        };
        SendSocketRequest(item);
    }
    public void SetSocketState(SocketState state)
    {
        socketState = state;
    }

    /// <summary>
    /// Stores only the id; the round argument is not stored, so roundNo is left unchanged.
    /// </summary>
    public void SetTableId(string id, int roundNoToSet)
    {
        tableId = id;
    }

    #endregion

    /// <summary>
    /// The flag check stops a second reconnect loop from starting while WaitForReconnect is
    /// running.
    /// </summary>
    private void StartReconnectProcedure()
    {
        if (!isProcedureRunning)
        {
            StartCoroutine(WaitForReconnect());
        }
    }
    #region WAIT_FUNCTIONS
    IEnumerator WaitAndCheckInternetConnection()
    {
        while (true)
        {
            // Checks every three seconds; only a running game with no internet connection forces
            // the socket closed and starts the reconnect procedure.
            yield return new WaitForSeconds(3f);

            if (GetSocketState() == SocketState.Game_Running)
            {
                if (!WebServices.instance.IsInternetAvailable())
                {
                    if (socketManager != null)
                    {
                        socketManager.Close();
                    }
                    StartReconnectProcedure();
                }
            }
        }
    }

    /// <summary>
    /// donot use update without any reason.
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitAndCheckSocketState(bool isJoiner, string roomCode)
    {
        // The flag stays set until the final frame wait, so RequestForRoom rejects repeat calls
        // for the whole wait.
        isRunningSocketStateRoutine = true;
        // Up to 30 checks of a closed socket, 2 seconds apart, about one minute in all; every 10th
        // failed check (10, 20, 30) rebuilds the connection. If the socket never opens, the loop
        // ends without sending anything.
        int waitTime = 30;
        int connectTime = 10;
        int counter = 0;

        while (counter < waitTime)
        {
            if (socketManager == null || !socketManager.Socket.IsOpen)
            {
                counter++;

                if (counter % connectTime == 0)
                {
                    ReConnect();
                }

                yield return new WaitForSeconds(2f);
                continue;
            }

            // Creator path: the room request is built from the stored room details and the
            // player's coins and name.
            if (!isJoiner)
            {
                RoomCodeRequestData roomData = new RoomCodeRequestData();
                RoomData preData = GlobalGameManager.instance.GetRoomDetails();
                roomData.userId = "" + GlobalGameManager.USER_ID;
                roomData.players = preData.playersCount;
                roomData.roomId = preData.roomId;
                roomData.value = preData.values;
                roomData.pointvalue = preData.values;
                // POINT, POOL and BEST_OF map to "Point", "Pool" and "Bestof"; any other game type
                // leaves valueType and gameType as RoomCodeRequestData initializes them.
                if (GlobalGameManager.instance.GetRoomDetails().gameType == GameType.POINT)
                {
                    roomData.valueType = "Point";
                    roomData.gameType = "Point";
                }
                if (GlobalGameManager.instance.GetRoomDetails().gameType == GameType.POOL)
                {
                    roomData.valueType = "Pool";
                    roomData.gameType = "Pool";
                }
                if (GlobalGameManager.instance.GetRoomDetails().gameType == GameType.BEST_OF)
                {
                    roomData.valueType = "Bestof";
                    roomData.gameType = "Bestof";
                }
                roomData.valueSubType = preData.gameOrPoint.ToString();
                roomData.gameOrpoint = preData.gameOrPoint;

                roomData.coins = GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0];

                // Practice flag and commission are fixed strings here, not taken from the room
                // details.
                roomData.ispractice = "0";
                roomData.adminCommission = "10";
                roomData.userName = GlobalGameManager.instance.GetPlayerPersonalDetails().userName;
                string odj = JsonMapper.ToJson(roomData);
                object plainDataToBeSend = Json.Decode(odj);

                SocketRequest itemData = new SocketRequest()
                {
                    emitEvent = "createPrivateRoom",
                    plainDataToBeSend = null,
                    jsonDataToBeSend = plainDataToBeSend,
                    requestDataStructure = odj
                };
                SendSocketRequest(itemData);
            }
            else
            {
                // Joiner path: the typed room code is sent as the tableId to look the room up.
                string odj = JsonMapper.ToJson(new JoinRoomCodeRequestData
                {
                    tableId = roomCode,
                    userId = "" + GlobalGameManager.USER_ID,
                    coins = GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0],
                    userName = GlobalGameManager.instance.GetPlayerPersonalDetails().userName
                });
                object plainDataToBeSend = Json.Decode(odj);
                SocketRequest itemData = new SocketRequest()
                {
                    emitEvent = "getPrivateRoomDetails",
                    plainDataToBeSend = null,
                    jsonDataToBeSend = plainDataToBeSend,
                    requestDataStructure = odj
                };
                SendSocketRequest(itemData);
            }

            // Once the socket is open, exactly one request is sent and the loop ends.
            break;
        }

        // The flag is cleared one frame after the request or the timeout.
        yield return new WaitForEndOfFrame();
        isRunningSocketStateRoutine = false;
    }

    /// <summary>
    /// Shows the reconnect messages and sets ReConnecting, so the next CONNECT sends userReconnect.
    /// It then checks once a second for up to 30 seconds and rebuilds the connection whenever the
    /// loop index is a multiple of 5.
    /// </summary>
    IEnumerator WaitForReconnect()
    {
        isProcedureRunning = true;

        if (InGameUiManager.instance != null)
        {
            InGameUiManager.instance.ShowMessage("Poor Network connection, Please check your internet connection");
            InGameUiManager.instance.ShowSocketMessage("ReConnecting");
        }

        SetSocketState(SocketState.ReConnecting);
        ReConnect();

        int WaitTimeToReconnect = 30;
        int ConnectionResetInterval = 5;
        // Index 0 is checked after the first second, so a second rebuild follows one second after
        // the first if the socket is still closed; later rebuilds follow at indexes 5, 10, 15, 20
        // and 25.
        for (int i = 0; i < WaitTimeToReconnect; i++)
        {
            yield return new WaitForSeconds(1f);

            if (socketManager.Socket.IsOpen)
            {
                i = WaitTimeToReconnect;
                break;
            }
            else
            {
                if (i % ConnectionResetInterval == 0)
                {
                    ReConnect();
                }
            }
        }

        // After 30 seconds without a connection, the socket message is replaced by a dialog: Retry
        // runs this whole procedure again, and Cancel returns to the main menu.
        if (!socketManager.Socket.IsOpen && InGameUiManager.instance != null)
        {
            InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage);

            InGameUiManager.instance.ShowMessage("ReConnect Attempt failed, please check your network connection",
                () =>
                {
                    StartCoroutine(WaitForReconnect());
                },
                () =>
                {
                    InGameUiManager.instance.GoToMainMenu(false);
                }, "Retry", "Cancel");
        }

        // The state stays ReConnecting after a failure, and the watchdog acts only in
        // Game_Running, so no new attempt starts unless the user presses Retry.
        isProcedureRunning = false;
    }
    #endregion









}
