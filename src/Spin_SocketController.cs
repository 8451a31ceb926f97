/*
 * Keeps one Socket.IO connection for a betting table game through BestHTTP and passes traffic both
 * ways through two FIFO lists that Unity drains on fixed 0.2 s timers. ReConnect builds the
 * manager and registers a handler per server event; each handler turns the event args into JSON
 * text with LitJson, and then either appends a tagged SocketResponse for HandleSocketResponse or
 * parses the payload and calls spin_gamemanager_all at once. Request methods build a payload
 * object, serialize it, decode it back with BestHTTP's Json and append a SocketRequest, which
 * SendSocketRequest emits one per tick. socketState chooses what a connect means: Connecting sends
 * joinRoom and ReConnecting sends userReconnect, and a disconnect starts the WaitForReconnect
 * retry loop. Start calls Connect, which starts both timers and opens the first connection, so
 * requests queued earlier wait until the timers run.
 */
using System.Collections.Generic;
using BestHTTP.JSON;
using BestHTTP.SocketIO;
using BestHTTP.WebSocket;
using Newtonsoft.Json;
using UnityEngine;
using LitJson;
using System.Collections;
using System.Linq;
using BestHTTP.SocketIO.Events;
using System;

public class Spin_SocketController : MonoBehaviour
{
    /// <summary>
    /// Tags for entries in socketResponse. HandleSocketResponse acts on CONNECT, DISCONNECT,
    /// PLAY_GAME and place_bet_timer, treats RECONNECT_ATTEMPT and ON_TURN_CHANGE as no-ops, and
    /// removes entries with any other tag with no further effect.
    /// </summary>
    public enum SocketEvetns_andrbhr
    {
        CONNECT,
        DISCONNECT,
        RECONNECT_ATTEMPT,
        PLAY_GAME,
        ON_TURN_CHANGE,
        place_bet_timer,
        PLAYER_TURN_COUNT_DOWN,
        JOKER_CARD_DETAILS,
        SHOW_CARD_TIME,
        TABLE_RESULT,
        NEXT_ROUND_COUNT_DOWN,
        GAME_OVER_COUNT_DOWN,
        DISCARDED_CARD_DATA,
        BOTS_DETAILS,
        OnReconnected,
        TOSS_DATA,
        TOSS_TIMER,
        ON_CHAT_RESPONSE_FOUND,
        ON_RE_JOIN_SCCESS,
        ON_PRIVATE_ROOM_DETAILS_FOUND,
        ON_REMATCH_TIMER_FOUND,
        ON_REMATCH_DETAILS_FOUND,
        ON_FORCE_LEFT_RESPONSE_FOUND,
        ON_LAST_ROUND_RESULT_FOUND,

        NULL
    }

    /// <summary>
    /// Static handle set in Awake; if more than one controller exists, the one whose Awake ran last
    /// is the one stored here.
    /// </summary>
    public static Spin_SocketController instance;
    /// <summary>
    /// Inbound queue: socket handlers append to the end and HandleSocketResponse removes index 0,
    /// so events are handled in arrival order at one per 0.2 s tick. ResetConnection empties it,
    /// which drops events not yet handled.
    /// </summary>
    private List<SocketResponse> socketResponse = new List<SocketResponse>();
    /// <summary>
    /// Outbound queue, drained one entry per SendSocketRequest tick; five requests queued together
    /// leave over about one second (5 × 0.2 s). ResetConnection empties it.
    /// </summary>
    private List<SocketRequest> socketRequest = new List<SocketRequest>();
    /// <summary>
    /// Replaced by a new instance on every ReConnect and null before the first one; other code that
    /// keeps a reference can end up holding a closed manager.
    /// </summary>
    public SocketManager socketManager;


    /// <summary>
    /// Set from the first player entry of the playerObject payload. Until then it is empty, and
    /// every request that carries tableId sends that empty value.
    /// </summary>
    private string tableId = "";
    /// <summary>
    /// Seconds between HandleSocketResponse calls; it is also the delay before the first call.
    /// </summary>
    private const float RESPONSE_READ_DELAY = 0.2f;
    /// <summary>
    /// Seconds between SendSocketRequest calls, and the delay before the first one.
    /// </summary>
    private const float REQUEST_SEND_DELAY = 0.2f;
    /// <summary>
    /// Serialized so the current connection mode shows in the Inspector; only SetSocketState writes
    /// it.
    /// </summary>
    [SerializeField] private SocketState socketState;
    private string lastSereverRequest;
    /// <summary>
    /// Raw JSON text of the last PLAY_GAME or place_bet_timer entry handled by
    /// HandleSocketResponse.
    /// </summary>
    private string lastServerResponse = "";
    private int roundNo;
    /// <summary>
    /// One queued server event: the tag plus the JSON text of the args array. data stays null for
    /// CONNECT, DISCONNECT and RECONNECT_ATTEMPT, whose handlers set no text.
    /// </summary>
    public class SocketResponse
    {
        public SocketEvetns_andrbhr eventType;
        public string data;
    }
    /// <summary>
    /// True while WaitAndCheckSocketState runs; RequestForRoom reads it so two room requests cannot
    /// be in progress at once.
    /// </summary>
    private bool isRunningSocketStateRoutine;
    /// <summary>
    /// Newtonsoft target for card payloads. The values are kept as strings, and the handlers parse
    /// only the text before the first '.', so "7" and "7.0" both give 7.
    /// </summary>
    public class card_data_ab
    {
        public string cardIndexNo;
        public string cardNo;

    }

    /// <summary>
    /// Shape with a single card under lastTrump.
    /// </summary>
    public class last_Trump_history
    {
        public card_data_ab lastTrump;
        
    }
    /// <summary>
    /// One entry of the lastWinnings payload; onlastWinnings passes a list of these to set_history.
    /// </summary>
    public class last_history
    {
        public float winNo;
       
    }
    /// <summary>
    /// Guard so that only one WaitForReconnect coroutine runs at a time; the coroutine sets it on
    /// entry and clears it on exit.
    /// </summary>
    private bool isProcedureRunning;
    /// <summary>
    /// Registers the singleton and puts the state at NULL before Start calls Connect, so a
    /// disconnect arriving before that is not taken as a reason to retry.
    /// </summary>
    void Awake()
    {
        instance = this;
        SetSocketState(SocketState.NULL);
    }

    /// <summary>
    /// Opens a new connection. ResetConnection first closes any open socket and clears both queues;
    /// on a non-reconnect call it also stops the timers and sets NULL, and the state is then set to
    /// Connecting or ReConnecting. The state is set before ReConnect so that the CONNECT entry,
    /// handled on a later tick, is read against the right mode.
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
        // The IsInvoking checks stop a repeat Connect during a reconnect from starting a second
        // timer; with two timers each queue would drain twice per 0.2 s.
        if (!IsInvoking(nameof(HandleSocketResponse)))
        {
            InvokeRepeating(nameof(HandleSocketResponse), RESPONSE_READ_DELAY, RESPONSE_READ_DELAY);
        }    

        if (!IsInvoking(nameof(SendSocketRequest)))
        {
            InvokeRepeating(nameof(SendSocketRequest), REQUEST_SEND_DELAY, REQUEST_SEND_DELAY);
        }
        // Built last, after the timers exist, so the Connect event from the new manager is queued
        // and then handled on the next tick.
        ReConnect();
    }

    public int GetRoundNo()
    {
        return roundNo;
    }

    public void PrintTotalSocketResponse()
    {
        Debug.Log("Response count = ");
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
    /// Handles at most one queued event per call, on Unity's main loop through InvokeRepeating; an
    /// empty queue makes the call a no-op.
    /// </summary>
    void HandleSocketResponse()
    {
        if (socketResponse.Count > 0) 
        {

            SocketResponse response = socketResponse[0];
            socketResponse.RemoveAt(0);
            switch (response.eventType)
            {
                // The state at the time of connecting decides the first request: a fresh
                // connection moves on to WaitingForOpponent and sends joinRoom, a reconnection
                // sends userReconnect with the stored tableId, and any other state ignores the
                // connect.
                case SocketEvetns_andrbhr.CONNECT:
                    switch (socketState)
                    {
                        case SocketState.Connecting:
                            SetSocketState(SocketState.WaitingForOpponent);
                            SendGameJoinRequest();
                            break;
                        case SocketState.ReConnecting:
                            RequestForMatchStatus();
                            break;
                    }
                    break;
                case SocketEvetns_andrbhr.RECONNECT_ATTEMPT:
                    break;
                // NULL means no connection was asked for (set in Awake or by a full
                // ResetConnection), so a disconnect in that state starts no retry loop.
                case SocketEvetns_andrbhr.DISCONNECT:
                    if (socketState != SocketState.NULL) StartReconnectProcedure();
                    break;
                // A reconnect counts as finished once game data arrives: the state goes to
                // Game_Running and the reconnecting message screen is removed.
                case SocketEvetns_andrbhr.PLAY_GAME:
                    if (GetSocketState() == SocketState.ReConnecting)
                    {
                        SetSocketState(SocketState.Game_Running);
                        InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage, false);
                    }
                    // response.data is the whole args array, so json[0] is the first emitted
                    // argument, read as a list of player entries; the tableId of the first entry
                    // becomes the current table.
                    JsonData json = JsonMapper.ToObject(response.data);
                    SetTableId(json[0][0]["tableId"].ToString(), 0);
                    int players = 0;
                    for (int i = 0; i < json[0].Count; i++)
                    {
                        int userId = int.Parse(json[0][i]["userId"].ToString());
                        if (GlobalGameManager.USER_ID != userId && players < 6)
                        {
                            players++;
                        }
                        else if (GlobalGameManager.USER_ID != userId)
                        {
                            int temp = UnityEngine.Random.Range(0, 5);
                        }
                    }
                    if (players < 6)
                    {
                        for (int i = players; i < 6; i++)
                        {
                        }
                    }

                    lastServerResponse = response.data;
                    break;
                case SocketEvetns_andrbhr.ON_TURN_CHANGE:
                    break;
                
                case SocketEvetns_andrbhr.place_bet_timer:
                    {
                        // The first argument is the remaining seconds. A positive value shows the
                        // timer, and zero or a negative value hides it: 5 gives (5, true), 0 gives
                        // (0, false).
                        int timer = Convert.ToInt32(JsonMapper.ToObject(response.data)[0].ToString());
                        if (timer > 0)
                            spin_gamemanager_all.instance.update_place_bet_timmer(timer, true);
                        else
                            spin_gamemanager_all.instance.update_place_bet_timmer(timer, false);
                        lastServerResponse = response.data;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Like the other queuing handlers, it writes the args as JSON and appends a tagged entry.
    /// JOKER_CARD_DETAILS has no case in HandleSocketResponse, so the entry is removed on its tick
    /// with no further effect.
    /// </summary>
    void JokerCardDetails(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("JokerCardDetails = " + details + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.JOKER_CARD_DETAILS;
        response.data = details;
        socketResponse.Add(response);
    }
    /// <summary>
    /// Emits directly instead of queueing, so leftFromTable goes out before Close; a queued request
    /// would only be taken from the queue on a later tick, after the manager was closed.
    /// socketState is left unchanged.
    /// </summary>
    public void LeaveTable()
    {
        string requestData = LitJson.JsonMapper.ToJson(new ReconnectData { userId = "" + GlobalGameManager.USER_ID, tableId = tableId });
        // Json.Decode turns the JSON text back into an object graph for Emit to serialize; every
        // request builder below uses the same round trip and keeps the text in
        // requestDataStructure for logging.
        object data = Json.Decode(requestData);
        SocketRequest request = new SocketRequest { emitEvent = "leftFromTable", plainDataToBeSend = null, jsonDataToBeSend = data, requestDataStructure = requestData };
        socketManager.Socket.Emit(request.emitEvent, request.jsonDataToBeSend);
        socketManager.Close();
    }

    /// <summary>
    /// Applies the waitingCountdown value to the bet timer straight from the socket callback: a
    /// positive count shows the timer and zero or less hides it.
    /// </summary>
    void MatchCountDown(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        int timer = Convert.ToInt32(JsonMapper.ToObject(details)[0].ToString());
        if (timer > 0)
            spin_gamemanager_all.instance.update_place_bet_timmer(timer, true);
        else
            spin_gamemanager_all.instance.update_place_bet_timmer(timer, false);

        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.place_bet_timer;
        response.data = details;
    }

    /// <summary>
    /// Logs the error. Because ReConnect turns library reconnection off, an Internal error whose
    /// serialized args contain "Connection timed out" is handled here by building a new manager;
    /// User and other error codes are only logged.
    /// </summary>
    void OnError(Socket socket, Packet packet, params object[] args)
    {
        var disconnectResponse = Newtonsoft.Json.JsonConvert.SerializeObject(args);
        Debug.LogError("Disconnect error message = " + disconnectResponse);

        var err = args[0] as Error;
        switch (err.Code)
        {
            case SocketIOErrors.Internal:
                Debug.LogError("Internal error! Time = " + DateTime.Now);
                if (disconnectResponse.Contains("Connection timed out"))
                {
                    ReConnect();
                }
                break;
            case SocketIOErrors.User:
                Debug.LogError("Exception in an event handler! Time = " + DateTime.Now);
                break;
            default:
                Debug.LogError("server error! Time = " + DateTime.Now);
                break;
        }
    }
    /// <summary>
    /// Queues ON_FORCE_LEFT_RESPONSE_FOUND with the forceLeft payload; HandleSocketResponse has no
    /// case for it.
    /// </summary>
    void OnForceLeftResponseFound(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("OnForceLeftResponseFound = " + details + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.ON_FORCE_LEFT_RESPONSE_FOUND;
        response.data = details;
        socketResponse.Add(response);
    }

    /// <summary>
    /// Queues the gameOverTime payload as GAME_OVER_COUNT_DOWN.
    /// </summary>
    void OnGameOverTimerFound(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("OnGameOverTimerFound = " + details + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.GAME_OVER_COUNT_DOWN;
        response.data = details;
        socketResponse.Add(response);
    }

    /// <summary>
    /// Queues the tableResults payload as TABLE_RESULT.
    /// </summary>
    void OnGotTableResult(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("OnGotTableResult = " + details + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.TABLE_RESULT;
        response.data = details;
        socketResponse.Add(response);
    }
    /// <summary>
    /// Queues the reply to the oldMatchResult request made in RequestForLastRoundResult; the server
    /// uses the same event name both ways.
    /// </summary>
    void OnLastRoundResultFound(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("OnForceLeftResponseFound = " + details + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.ON_LAST_ROUND_RESULT_FOUND;
        response.data = details;
        socketResponse.Add(response);
    }
    /// <summary>
    /// Queues the nextRoundTime payload as NEXT_ROUND_COUNT_DOWN.
    /// </summary>
    void OnNextRoundTimerFound(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("OnNextRoundTimerFound = " + details + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.NEXT_ROUND_COUNT_DOWN;
        response.data = details;
        socketResponse.Add(response);
    }
    /// <summary>
    /// Queues the getPrivateRoomDetails reply, which answers the joiner branch of
    /// WaitAndCheckSocketState.
    /// </summary>
    void OnPrivateRoomDetailsFound(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("OnPrivateRoomDetailsFound = " + details + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.ON_PRIVATE_ROOM_DETAILS_FOUND;
        response.data = details;
        socketResponse.Add(response);
    }
    /// <summary>
    /// currentBet is sent for any player, and only an entry with the local USER_ID updates the
    /// wallet. The shown balance is mainWallet plus winWallet: "100" and "25.5" give 125.5.
    /// </summary>
    void OnPlacebetresponcefound(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("OnPlacebetresponcefound = " + details + "  Time = " + DateTime.Now);
        JsonData json = JsonMapper.ToObject(details);
        int userId = Convert.ToInt32(json[0]["userId"].ToString());
        if (GlobalGameManager.USER_ID == userId)
        { 
            StartCoroutine(spin_gamemanager_all.instance.onupdate_wallet_amount(float.Parse(json[0]["mainWallet"].ToString())+ float.Parse(json[0]["winWallet"].ToString())));
        }
    }
    /// <summary>
    /// Reads the first argument as a card list and logs the integer part of the last card's index.
    /// An empty list is skipped, because Count - 1 would then be an invalid index.
    /// </summary>
    void onandar_card_recive(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("onandar_card_recive = " + details + "  Time = " + DateTime.Now);
        JsonMapper.ToObject(details);
        var data1 = JsonConvert.DeserializeObject<List<List<card_data_ab>>>(details);
        if (data1[0].Count > 0)
        {
            Debug.Log("andar card count = " + Convert.ToInt32(data1[0][data1[0].Count - 1].cardIndexNo.Split('.')[0]));
            int cardIndexNo = Convert.ToInt32(data1[0][data1[0].Count - 1].cardIndexNo.Split('.')[0]);
            int card_No = Convert.ToInt32(data1[0][data1[0].Count - 1].cardNo.Split('.')[0]);
        }
    }
    /// <summary>
    /// Same parsing as onandar_card_recive, applied to the bahar card list.
    /// </summary>
    void onbahar_card_recive(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("onbahar_card_recive = " + details + "  Time = " + DateTime.Now);
        var data1 = JsonConvert.DeserializeObject<List<List<card_data_ab>>>(details);
        if (data1[0].Count > 0)
        {
            Debug.Log("bahar card count = " + Convert.ToInt32(data1[0][data1[0].Count - 1].cardIndexNo.Split('.')[0]));
            int cardIndexNo = Convert.ToInt32(data1[0][data1[0].Count - 1].cardIndexNo.Split('.')[0]);
            int card_No = Convert.ToInt32(data1[0][data1[0].Count - 1].cardNo.Split('.')[0]);
        }
    }
    /// <summary>
    /// Logs the leaveUser payload and parses it.
    /// </summary>
    void onleaveUser(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("onleaveUser = " + details + "  Time = " + DateTime.Now);
        var details1 = JsonMapper.ToObject(details);
    }
    /// <summary>
    /// Passes the winner id and amount to onWinner_Update for any user, not only the local one.
    /// winAmt must be whole-number text, because Convert.ToInt32 throws FormatException on text
    /// such as "12.5".
    /// </summary>
    void on_UpdateWinners(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("on_UpdateWinners = " + details + "  Time = " + DateTime.Now);
        JsonData json = JsonMapper.ToObject(details);
        int userId = Convert.ToInt32(json[0]["userId"].ToString());
        Debug.Log("userid = " + userId);
        int winamount = Convert.ToInt32(json[0]["winAmt"].ToString());
        StartCoroutine(spin_gamemanager_all.instance.onWinner_Update(userId, winamount));
    }
    /// <summary>
    /// The payload is read as a flat card list and only its first card is used. cardIndexNo is
    /// lowered by one before it is passed on, so "3.0" becomes 2, while cardNo is passed as parsed.
    /// </summary>
    void onupdateTrumpCard(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("onupdateTrumpCard = " + details + "  Time = " + DateTime.Now);
       
        var details1 = JsonMapper.ToObject(details);
        var data1 = JsonConvert.DeserializeObject<List<card_data_ab>>(details);
        spin_gamemanager_all.instance.settrumpcard(Convert.ToInt32(data1[0].cardIndexNo.Split('.')[0]) - 1, Convert.ToInt32(data1[0].cardNo.Split('.')[0]));
    }
    /// <summary>
    /// Starts ResetData as a coroutine on this controller, so it stops if this object is disabled
    /// or destroyed.
    /// </summary>
    void onResetData(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("oNResetData = " + details + "  Time = " + DateTime.Now);

        StartCoroutine(spin_gamemanager_all.instance.ResetData());
    }
    /// <summary>
    /// The first argument is read as a float and passed on as the round's result number.
    /// </summary>
    void onwinno(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("onresult Data = " + details + "  Time = " + DateTime.Now);
        var data1 = JsonConvert.DeserializeObject<List<float>>(details);
        float num = data1[0];
        spin_gamemanager_all.instance.oNNo_RESULT(num);
    }

    /// <summary>
    /// Takes the first argument as a list of history entries and passes it to set_history only when
    /// it has at least one entry; an empty list leaves the history display unchanged.
    /// </summary>
    void onlastWinnings(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("onlastWinnings = " + details + "  Time = " + DateTime.Now);
        var json_data = JsonMapper.ToObject(details);
        var data_his = JsonConvert.DeserializeObject<List<List<last_history>>>(details);
        Debug.Log("data count = " + data_his[0].Count);
        if (data_his[0].Count > 0)
        {
            StartCoroutine(spin_gamemanager_all.instance.set_history(data_his[0]));

        }
    }
    void onlastTrumpCards(Socket socket, Packet packet, params object[] args)
    {
    }
    /// <summary>
    /// Logs only.
    /// </summary>
    void OnReconnect(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Reconnected Time = " + DateTime.Now);
    }
    /// <summary>
    /// Queues RECONNECT_ATTEMPT, which HandleSocketResponse treats as a no-op.
    /// </summary>
    void OnReconnectAttempt(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Enter in OnReconnectAttempt Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.RECONNECT_ATTEMPT;
        socketResponse.Add(response);
    }

    /// <summary>
    /// Queues the userReconnectMsg reply, which follows the userReconnect request sent when a
    /// reconnection's CONNECT is handled.
    /// </summary>
    void OnReconnected(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("OnReconnected = " + details + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.OnReconnected;
        response.data = details;
        socketResponse.Add(response);

    }
    /// <summary>
    /// Logs only; retrying is left to WaitForReconnect and the other reconnect paths in this class.
    /// </summary>
    void OnReconnectFailed(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("ReconnectFailed Time = " + DateTime.Now);

    }

    void OnReconnecting(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Reconnecting Time = " + DateTime.Now);
    }

    /// <summary>
    /// Logs only.
    /// </summary>
    void OnReJoinSoccess(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("OnReJoinSoccess = " + details + "  Time = " + DateTime.Now);
    }

    /// <summary>
    /// Queues the reMatchDetails payload, which follows SendReMatchRequest.
    /// </summary>
    void OnRematchDetailsFound(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("OnRematchDetailsFound = " + details + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.ON_REMATCH_DETAILS_FOUND;
        response.data = details;
        socketResponse.Add(response);
    }
    /// <summary>
    /// Queues ON_REMATCH_TIMER_FOUND; no server event registered in ReConnect leads to this method.
    /// </summary>
    void OnRematchTimerFound(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("OnRematchTimerFound = " + details + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.ON_REMATCH_TIMER_FOUND;
        response.data = details;
        socketResponse.Add(response);
    }
    /// <summary>
    /// Queues CONNECT with no data, so the choice between joinRoom and userReconnect is made on the
    /// next tick from the state at that time.
    /// </summary>
    private void OnServerConnect(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Enter in OnServerConnect Time = " + DateTime.Now);

        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.CONNECT;
        socketResponse.Add(response);
    }

    /// <summary>
    /// exit runs at once in the callback, while the queued DISCONNECT reaches
    /// StartReconnectProcedure up to 0.2 s later, so the game manager's exit happens before any
    /// retry begins.
    /// </summary>
    private void OnServerDisconnect(Socket socket, Packet packet, params object[] args)
    {
        var disconnectResponse = Newtonsoft.Json.JsonConvert.SerializeObject(args);
        Debug.Log("Enter in OnServerDisconnect " + disconnectResponse + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.DISCONNECT;
        socketResponse.Add(response);
        spin_gamemanager_all.instance.exit();
    }

    /// <summary>
    /// Queues the showCardTime payload as SHOW_CARD_TIME.
    /// </summary>
    void OnShowCardTimeFound(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("OnShowCardTimeChanged = " + details + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.SHOW_CARD_TIME;
        response.data = details;
        socketResponse.Add(response);
    }

    /// <summary>
    /// Queues the tosData payload as TOSS_DATA.
    /// </summary>
    void OnTossDataFound(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("OnTossDataFound = " + details + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.TOSS_DATA;
        response.data = details;
        socketResponse.Add(response);
    }

    /// <summary>
    /// Queues TOSS_TIMER; no server event registered in ReConnect leads to this method.
    /// </summary>
    void OnTossTimerFound(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("OnTossTimerFound = " + details + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.TOSS_TIMER;
        response.data = details;
        socketResponse.Add(response);
    }
    /// <summary>
    /// Queues the remainingCardsAndTurn payload as ON_TURN_CHANGE, which HandleSocketResponse then
    /// ignores.
    /// </summary>
    void OnTurnChange(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("OnTurnChange = " + details + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.ON_TURN_CHANGE;
        response.data = details;
        socketResponse.Add(response);
    }

    /// <summary>
    /// Queues the cardDropTimeCount payload as PLAYER_TURN_COUNT_DOWN.
    /// </summary>
    void PlayerCountDown(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("PlayerCountDown = " + details + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.PLAYER_TURN_COUNT_DOWN;
        response.data = details;
        socketResponse.Add(response);
    }

    /// <summary>
    /// Handles playerObject in the socket callback. The SocketResponse built here only carries the
    /// text for parsing and is not added to the queue. It sets the table from the first player
    /// entry and updates wallet data from the local player's entry.
    /// </summary>
    void PlayGame(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("PlayGame = " + details + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.PLAY_GAME;
        response.data = details;
        if (GetSocketState() == SocketState.ReConnecting)
        {
            SetSocketState(SocketState.Game_Running);
            InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage, false);
        }
        JsonData json = JsonMapper.ToObject(response.data);
        SetTableId(json[0][0]["tableId"].ToString(), 0);
        for (int i = 0; i < json[0].Count; i++)
        {
            Debug.Log("data = +" + json[0][0]["tableId"].ToString());
            Debug.Log("data = +" + json[0][i]["userId"].ToString());
            
            int userId = int.Parse(json[0][i]["userId"].ToString());
            if (GlobalGameManager.USER_ID == userId)
            {
                PlayerPersonalDetails personalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
                personalDetails.mainWallet = json[0][i]["mainWallet"].ToString();
                personalDetails.winWallet = json[0][i]["winWallet"].ToString();
                personalDetails.bonusCoins = float.Parse(json[0][i]["bonus2"].ToString());

                // The shown balance is the sum of the two wallets written back as text: mainWallet
                // "200" and winWallet "50" give "250"; bonus2 is kept apart in bonusCoins.
                personalDetails.gamePoints[0] = ((float.Parse(personalDetails.mainWallet) + float.Parse(personalDetails.winWallet))).ToString();
                GlobalGameManager.instance.SetPlayerPersonalDetails(personalDetails);

                Debug.Log("data = +" + json[0][i]["mainWallet"].ToString());
                Debug.Log("data = +" + json[0][i]["winWallet"].ToString());
                // Reads gamePoints[0] back from the stored details, so the UI shows the value just
                // saved.
                StartCoroutine(spin_gamemanager_all.instance.onupdate_wallet_amount(float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0])));

            }

        }
    }

    /// <summary>
    /// Throws away the old manager and builds a new one. Off removes every handler first, so a
    /// closing old socket cannot append stale events to the shared queues.
    /// </summary>
    private void ReConnect()
    {
        if (socketManager != null)
        {
            socketManager.Socket.Off();
            socketManager.Close();
        }
        socketManager = null;
        SocketOptions options = new SocketOptions();
        // Reconnection is off, so the library does not retry on its own; retries come from
        // WaitForReconnect, WaitAndCheckSocketState and OnError, each of which calls this method
        // again.
        options.Timeout = TimeSpan.FromSeconds(4);
        options.Reconnection = false;
        // AutoConnect is off so that every handler below is registered before Open; the Connect
        // event cannot fire before OnServerConnect is attached.
        options.AutoConnect = false;
        options.ReconnectionDelayMax = TimeSpan.FromSeconds(4);
        socketManager = new SocketManager(new System.Uri("http://203.0.113.10:3011/socket.io/"), options);

        socketManager.Socket.On(SocketIOEventTypes.Connect, OnServerConnect);
        socketManager.Socket.On(SocketIOEventTypes.Disconnect, OnServerDisconnect);

        socketManager.Socket.On(SocketIOEventTypes.Error, OnError);
        socketManager.Socket.On("reconnect", OnReconnect);
        socketManager.Socket.On("reconnecting", OnReconnecting);
        socketManager.Socket.On("reconnect_attempt", OnReconnectAttempt);
        socketManager.Socket.On("reconnect_failed", OnReconnectFailed);
        // Some server events are handled at once in the callback (playerObject, waitingCountdown,
        // currentBet, winNo, resetData, updateWinning, lastWinnings, leaveUser), and others are
        // queued for HandleSocketResponse.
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
        socketManager.Socket.On("winNo", onwinno);
        socketManager.Socket.On("resetData", onResetData);
        socketManager.Socket.On("updateWinning", on_UpdateWinners);
        socketManager.Socket.On("lastTrumpCards", onlastTrumpCards);
        socketManager.Socket.On("lastWinnings", onlastWinnings);
        socketManager.Socket.On("leaveUser", onleaveUser);
        

        // Opening comes last, after all handlers are attached.
        socketManager.Open();
    }

    /// <summary>
    /// Queued like other requests; the reply arrives on the oldMatchResult event. Update also calls
    /// this when J is pressed.
    /// </summary>
    public void RequestForLastRoundResult()
    {
        string requestData = LitJson.JsonMapper.ToJson(new GetRoundResults { userId = "" + GlobalGameManager.USER_ID, tableId = tableId });
        object data = Json.Decode(requestData);
        SocketRequest request = new SocketRequest { emitEvent = "oldMatchResult", plainDataToBeSend = null, jsonDataToBeSend = data, requestDataStructure = requestData };
        socketRequest.Add(request);
    }

    /// <summary>
    /// Sent when a reconnection's CONNECT is handled. It depends on tableId still holding the table
    /// from before the drop, which ResetConnection does not clear.
    /// </summary>
    private void RequestForMatchStatus()
    {
        string requestData = LitJson.JsonMapper.ToJson(new ReconnectData { userId = "" + GlobalGameManager.USER_ID, tableId = tableId });
        object data = Json.Decode(requestData);
        SocketRequest request = new SocketRequest { emitEvent = "userReconnect", plainDataToBeSend = null, jsonDataToBeSend = data, requestDataStructure = requestData };
        socketRequest.Add(request);
    }

    /// <summary>
    /// A call made while WaitAndCheckSocketState is still running is dropped with an error log, not
    /// queued for later.
    /// </summary>
    public void RequestForRoom(bool isJoiner, string roomCode)
    {
        if (isRunningSocketStateRoutine)
        {
            Debug.LogError("Cannot run same coroutine multiple times = " + " WaitAndCheckSocketState ");
        }
        else
        {
            StartCoroutine(WaitAndCheckSocketState(isJoiner, roomCode));
        }
    }

    /// <summary>
    /// Closes an open socket and clears both queues, so unsent requests and unhandled events are
    /// lost. With isReconnecting true the timers keep running so the new connection's events are
    /// still drained, and the state is left for the caller to set.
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
        socketRequest.Clear();
        socketResponse.Clear();
        if (!isReconnecting)
        {
            if (IsInvoking(nameof(HandleSocketResponse)))
            {
                CancelInvoke(nameof(HandleSocketResponse));
            }

            if (IsInvoking(nameof(SendSocketRequest)))
            {
                CancelInvoke(nameof(SendSocketRequest));
            }
            SetSocketState(SocketState.NULL);
        }
    }

    /// <summary>
    /// Stamps the table and user onto the caller's object, which changes it in place. isCard is
    /// true only when point is zero or less: point 0 gives isCard true, point 12 gives false.
    /// isSendDropEvent picks dropRound over sendShowCards.
    /// </summary>
    public void SendAllCards(SendCardData sendCardRequest, bool isSendDropEvent)
    {

        sendCardRequest.tableId = tableId;
        sendCardRequest.userId = "" + GlobalGameManager.USER_ID;
        if (sendCardRequest.point > 0)
        {
            sendCardRequest.isCard = false;
        }
        else
        {
            sendCardRequest.isCard = true;
        }

        string requestData = LitJson.JsonMapper.ToJson(sendCardRequest);
        object data = Json.Decode(requestData);
        SocketRequest request = new SocketRequest();
        if (!isSendDropEvent)
        {
            request.emitEvent = "sendShowCards";
        }
        else
        {
            request.emitEvent = "dropRound";
        }
        
        request.plainDataToBeSend = null;
        request.jsonDataToBeSend = data;
        request.requestDataStructure = requestData;
        socketRequest.Add(request);
    }

    /// <summary>
    /// Fills tableId and senderId on the caller's object and queues getBotPoints.
    /// </summary>
    public void SendBotCardPoints(BotsCardData sendCardRequest)
    {

        sendCardRequest.tableId = tableId;
        sendCardRequest.senderId = "" + GlobalGameManager.USER_ID;

        string requestData = LitJson.JsonMapper.ToJson(sendCardRequest);
        object data = Json.Decode(requestData);
        SocketRequest request = new SocketRequest { emitEvent = "getBotPoints", plainDataToBeSend = null, jsonDataToBeSend = data, requestDataStructure = requestData };
        socketRequest.Add(request);
    }

    /// <summary>
    /// A point of zero or less is raised to 2 before sending, and this change is written into the
    /// caller's cardData as well: -1 becomes 2.
    /// </summary>
    public void SendCardDropRequest(ServerCardObject cardObject, SendCardData cardData)
    {
        if (cardData.point <= 0)
        {
            cardData.point = 2;
        }
        string requestData = LitJson.JsonMapper.ToJson(new CardDropData { userId = "" + GlobalGameManager.USER_ID, tableId = tableId, card = cardObject, cardPoint = "" + cardData.point , userCards = cardData.cards, cardGroup = cardData.cardGroup });
        object data = Json.Decode(requestData);
        SocketRequest request = new SocketRequest { emitEvent = "dropCard", plainDataToBeSend = null, jsonDataToBeSend = data, requestDataStructure = requestData };
        socketRequest.Add(request);
    }

    /// <summary>
    /// DiscardedCard maps to "openCard" and NormalCard to "nextcard"; any other CardType leaves
    /// cardThrow unset in the payload.
    /// </summary>
    public void SendCardGetRequest(ServerCardObject cardObject, CardType cardType)
    {
        CardGetData cardRequestData = new CardGetData { getcard = cardObject, userId = "" + GlobalGameManager.USER_ID, tableId = tableId};
        if (cardType == CardType.DiscardedCard)
        {
            cardRequestData.cardThrow = "openCard";
        }
        else if (cardType == CardType.NormalCard)
        {
            cardRequestData.cardThrow = "nextcard";
        }
        string requestData = LitJson.JsonMapper.ToJson(cardRequestData);
        object data = Json.Decode(requestData);
        SocketRequest request = new SocketRequest { emitEvent = "getCard", plainDataToBeSend = null, jsonDataToBeSend = data, requestDataStructure = requestData };
        socketRequest.Add(request);
    }

    /// <summary>
    /// A call with exactly three arguments binds to the overload below, because C# prefers a match
    /// that needs no optional parameters; only a call with four arguments reaches this one.
    /// </summary>
    public void SendChatMessage(int receiverId, string title, string desc, string emojiIndex = "")
    {
        string requestData = LitJson.JsonMapper.ToJson(new SendMessageData { from = "" + GlobalGameManager.USER_ID, to = "" + receiverId, title = title, desc = desc, tableId = tableId, emojiIndex = emojiIndex });
        object data = Json.Decode(requestData);
        SocketRequest request = new SocketRequest { emitEvent = "sendMessage", plainDataToBeSend = null, jsonDataToBeSend = data, requestDataStructure = requestData };
        socketRequest.Add(request);
    }

    /// <summary>
    /// Same as the four-argument overload except that emojiIndex is left unset.
    /// </summary>
    public void SendChatMessage(int receiverId, string title, string desc)
    {
        string requestData = LitJson.JsonMapper.ToJson(new SendMessageData { from = "" + GlobalGameManager.USER_ID, to = "" + receiverId, title = title, desc = desc, tableId = tableId });
        object data = Json.Decode(requestData);
        SocketRequest request = new SocketRequest { emitEvent = "sendMessage", plainDataToBeSend = null, jsonDataToBeSend = data, requestDataStructure = requestData };
        socketRequest.Add(request);
    }

    /// <summary>
    /// Queues getDiscardDetails for the current table and user.
    /// </summary>
    public void SendDiscardedCardDataRequest()
    {
        string requestData = LitJson.JsonMapper.ToJson(new ReconnectData { userId = "" + GlobalGameManager.USER_ID, tableId = tableId });
        object data = Json.Decode(requestData);
        SocketRequest request = new SocketRequest { emitEvent = "getDiscardDetails", plainDataToBeSend = null, jsonDataToBeSend = data, requestDataStructure = requestData };
        socketRequest.Add(request);
    }

    /// <summary>
    /// Carries only the user id; the server chooses the table, and the reply is the playerObject
    /// event that sets tableId.
    /// </summary>
    public void SendGameJoinRequest()
    {
        string requestData = LitJson.JsonMapper.ToJson(new JoiningRequestData { userId = "" + GlobalGameManager.USER_ID });
        object data = Json.Decode(requestData);
        Debug.Log("Sending Joining request");
        SocketRequest request = new SocketRequest { emitEvent = "joinRoom", plainDataToBeSend = null, jsonDataToBeSend = data, requestDataStructure = requestData };
        socketRequest.Add(request);
    }
    /// <summary>
    /// betamt and pos are sent exactly as given, with no parsing or range check here.
    /// </summary>
    public void Place_bet(string betamount,string type)
    {
        string requestData = LitJson.JsonMapper.ToJson(new Place_bet_spinwin { userId = "" + GlobalGameManager.USER_ID,betamt=betamount ,pos=type, tableId = tableId });
        object data = Json.Decode(requestData);
        Debug.Log("Sending setting bet request");
        SocketRequest request = new SocketRequest { emitEvent = "placingBet", plainDataToBeSend = null, jsonDataToBeSend = data, requestDataStructure = requestData };
        socketRequest.Add(request);
    }
    /// <summary>
    /// Uses the same payload type with no amount or position; the server event removeLastBet
    /// decides what is undone.
    /// </summary>
    public void Undo_Place_bet( )
    {
        string requestData = LitJson.JsonMapper.ToJson(new Place_bet_spinwin { userId = "" + GlobalGameManager.USER_ID, tableId = tableId });
        object data = Json.Decode(requestData);
        Debug.Log("Sending setting bet request");
        SocketRequest request = new SocketRequest { emitEvent = "removeLastBet", plainDataToBeSend = null, jsonDataToBeSend = data, requestDataStructure = requestData };
        socketRequest.Add(request);
    }
    /// <summary>
    /// Queues clearBet with only user and table ids.
    /// </summary>
    public void Clear_Place_bet()
    {
        string requestData = LitJson.JsonMapper.ToJson(new Place_bet_spinwin { userId = "" + GlobalGameManager.USER_ID, tableId = tableId });
        object data = Json.Decode(requestData);
        Debug.Log("Sending setting bet request");
        SocketRequest request = new SocketRequest { emitEvent = "clearBet", plainDataToBeSend = null, jsonDataToBeSend = data, requestDataStructure = requestData };
        socketRequest.Add(request);
    }
    /// <summary>
    /// The caller's data is sent as it is; no user or table id is added here.
    /// </summary>
    public void SendPrivateTableJoinRequest(JoinPrivateTableData data)
    {
        string requestData = LitJson.JsonMapper.ToJson(data);
        object data1 = Json.Decode(requestData);
        SocketRequest request = new SocketRequest { emitEvent = "joinPrivateRoom", plainDataToBeSend = null, jsonDataToBeSend = data1, requestDataStructure = requestData };
        socketRequest.Add(request);
    }

    /// <summary>
    /// The point value is sent as text.
    /// </summary>
    public void SendRejoinRequest(int point)
    {
        string requestData = LitJson.JsonMapper.ToJson(new RejoinData { userId = "" + GlobalGameManager.USER_ID, tableId = tableId, points = "" +point});
        object data = Json.Decode(requestData);
        SocketRequest request = new SocketRequest { emitEvent = "userReJoin", plainDataToBeSend = null, jsonDataToBeSend = data, requestDataStructure = requestData };
        socketRequest.Add(request);
    }

    /// <summary>
    /// Queues reMatch with user and table ids; the reply arrives on reMatchDetails.
    /// </summary>
    public void SendReMatchRequest()
    {
        string requestData = LitJson.JsonMapper.ToJson(new ReconnectData { userId = "" + GlobalGameManager.USER_ID, tableId = tableId });
        object data = Json.Decode(requestData);
        SocketRequest request = new SocketRequest { emitEvent = "reMatch", plainDataToBeSend = null, jsonDataToBeSend = data, requestDataStructure = requestData };
        socketRequest.Add(request);
    }

    /// <summary>
    /// Queues showCards with user and table ids.
    /// </summary>
    public void SendShowCardRequest()
    {
        string requestData = LitJson.JsonMapper.ToJson(new ReconnectData { userId = "" + GlobalGameManager.USER_ID, tableId = tableId });
        object data = Json.Decode(requestData);
        SocketRequest request = new SocketRequest { emitEvent = "showCards", plainDataToBeSend = null, jsonDataToBeSend = data, requestDataStructure = requestData };
        socketRequest.Add(request);
    }

    /// <summary>
    /// Sends at most one request per tick. Plain data is preferred over JSON data when both are
    /// set, and a request with neither is removed without being sent. Every builder shown sets only
    /// the JSON field.
    /// </summary>
    void SendSocketRequest()
    {
        if (socketRequest.Count > 0)
        {
            SocketRequest request = socketRequest[0];
            socketRequest.RemoveAt(0);
            if (request.plainDataToBeSend != null)
            {
                socketManager.Socket.Emit(request.emitEvent, request.plainDataToBeSend);
                Debug.Log("sending Plain request " + request.requestDataStructure + "         event = " + request.emitEvent + "   Time = " + DateTime.Now);
            }
            else if (request.jsonDataToBeSend != null)
            {
                socketManager.Socket.Emit(request.emitEvent, request.jsonDataToBeSend);
                Debug.Log("sending Json request " + request.requestDataStructure + "          emitEvent   ==" + request.emitEvent + "  Time = " + DateTime.Now);
            }
        }
    }

    /// <summary>
    /// Queues splitRequest with user and table ids.
    /// </summary>
    public void SendSplitRequest()
    {
        string requestData = LitJson.JsonMapper.ToJson(new ReconnectData { userId = "" + GlobalGameManager.USER_ID, tableId = tableId });
        object data = Json.Decode(requestData);
        SocketRequest request = new SocketRequest { emitEvent = "splitRequest", plainDataToBeSend = null, jsonDataToBeSend = data, requestDataStructure = requestData };
        socketRequest.Add(request);
    }

    /// <summary>
    /// Joins the tournament stored in the room details; a null remaining time is sent as an empty
    /// string.
    /// </summary>
    public void SendTournamentJoinRequest()
    {
        TournamentJoinRequest data = new TournamentJoinRequest();
        RoomData roomData = GlobalGameManager.instance.GetRoomDetails();
        data.userId = "" + GlobalGameManager.USER_ID;
        data.tournamentId = roomData.roomId;
        data.currentRound = "" + roomData.currentRound;
        if (roomData.tournamentRemainingTime == null)
        {
            data.waitingTime = "";
        }
        else
        {
            data.waitingTime = roomData.tournamentRemainingTime;
        }

        string requestData = LitJson.JsonMapper.ToJson(data);
        object data1 = Json.Decode(requestData);
        SocketRequest request = new SocketRequest { emitEvent = "joinTournament", plainDataToBeSend = null, jsonDataToBeSend = data1, requestDataStructure = requestData };
        socketRequest.Add(request);
    }

    /// <summary>
    /// Writes the state with no check on which transitions are allowed.
    /// </summary>
    public void SetSocketState(SocketState state)
    {
        socketState = state;
    }
    public void SetTableId(string id, int roundNoToSet)
    {
        tableId = id;
        
    }
    /// <summary>
    /// Opens the first connection and starts the internet watchdog, which runs for the whole life
    /// of this object.
    /// </summary>
    void Start()
    {
        Connect();
        StartCoroutine(WaitAndCheckInternetConnection());
    }

    /// <summary>
    /// Starts a retry loop only if none is running, so repeated disconnect events during a retry do
    /// not stack coroutines.
    /// </summary>
    void StartReconnectProcedure()
    {
        if (!isProcedureRunning)
        {
            StartCoroutine(WaitForReconnect());
        }
    }
    /// <summary>
    /// The J key asks the server for the last round result.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.J))
        {
            RequestForLastRoundResult();
        }
    }

    /// <summary>
    /// Checks every 3 s, and only in Game_Running. When the internet is reported missing it closes
    /// the manager, which leaves the drop to be handled by the disconnect and reconnect paths.
    /// </summary>
    IEnumerator WaitAndCheckInternetConnection()
    {
        while (true)
        {
            yield return new WaitForSeconds(3);
            if (GetSocketState() == SocketState.Game_Running)
            {
                if (!WebServices.instance.IsInternetAvailable())
                {
                    if (socketManager != null)
                    {
                        socketManager.Close();
                    }
                }
            }
        }

    }

    /// <summary>
    /// Waits up to 30 checks 2 s apart (about 60 s) for an open socket, rebuilding the manager on
    /// every tenth failed check (counts 10, 20 and 30). As soon as the socket is open it queues one
    /// room request and stops; if it never opens, nothing is sent.
    /// </summary>
    IEnumerator WaitAndCheckSocketState(bool isJoiner, string roomCode)
    {
        isRunningSocketStateRoutine = true;
        int count = 0;
        while (count < 30)
        {
            if (socketManager == null || !socketManager.Socket.IsOpen)
            {
                count++;
                if (count % 10 == 0)
                {
                    ReConnect();
                }
                yield return new WaitForSeconds(2);
                continue;
            }
            else
            {
                if (!isJoiner)
                {
                    RoomCodeRequestData roomRequestData = new RoomCodeRequestData();
                    RoomData roomData = GlobalGameManager.instance.GetRoomDetails();
                    roomRequestData.userId = "" + GlobalGameManager.USER_ID;
                    roomRequestData.players = roomData.playersCount;
                    roomRequestData.roomId = roomData.roomId;
                    roomRequestData.value = roomData.values;
                    roomRequestData.pointvalue = roomData.values;
                    // Only the three listed game types set valueType and gameType; any other type
                    // leaves both unset. value and pointvalue are both taken from roomData.values.
                    if (GlobalGameManager.instance.GetRoomDetails().gameType == GameType.POINT_RUMMY)
                    {
                        roomRequestData.valueType = "Point";
                        roomRequestData.gameType = "Point";
                    }
                    if (GlobalGameManager.instance.GetRoomDetails().gameType == GameType.POOL)
                    {
                        roomRequestData.valueType = "Pool";
                        roomRequestData.gameType = "Pool";
                    }
                    if (GlobalGameManager.instance.GetRoomDetails().gameType == GameType.BEST_OF)
                    {
                        roomRequestData.valueType = "Bestof";
                        roomRequestData.gameType = "Bestof";
                    }
                    
                    roomRequestData.valueSubType = roomData.gameOrPoint.ToString();
                    roomRequestData.gameOrpoint = roomData.gameOrPoint;
                    roomRequestData.coins = GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0];
                    roomRequestData.ispractice = "0";
                    roomRequestData.adminCommission = "10";
                    roomRequestData.userName = GlobalGameManager.instance.GetPlayerPersonalDetails().userName;
                    string requestData = LitJson.JsonMapper.ToJson(roomRequestData);
                    object data = Json.Decode(requestData);
                    SocketRequest request = new SocketRequest { emitEvent = "createPrivateRoom", plainDataToBeSend = null, jsonDataToBeSend = data, requestDataStructure = requestData };
                    socketRequest.Add(request);
                }
                else
                {
                    // A joiner sends the room code as tableId together with its coins and name,
                    // and asks for the room details instead of creating a room.
                    string requestData = LitJson.JsonMapper.ToJson(new JoinRoomCodeRequestData { tableId = roomCode,userId= "" + GlobalGameManager.USER_ID, coins = GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0] , userName = GlobalGameManager.instance.GetPlayerPersonalDetails().userName});
                    object data = Json.Decode(requestData);
                    SocketRequest request = new SocketRequest { emitEvent = "getPrivateRoomDetails", plainDataToBeSend = null, jsonDataToBeSend = data, requestDataStructure = requestData };
                    socketRequest.Add(request);
                }
                break;
            }
        }
        // The flag is cleared one frame after the loop ends, so RequestForRoom refuses a new call
        // until then.
        yield return new WaitForEndOfFrame();
        isRunningSocketStateRoutine = false;
    }

    /// <summary>
    /// Shows the reconnecting message, sets ReConnecting so the next CONNECT sends userReconnect,
    /// and builds a new manager. It then checks once a second for up to 30 s and rebuilds whenever
    /// i % 5 == 0, so a dead link is rebuilt after seconds 1, 6, 11, 16, 21 and 26.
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
        int totalcount = 30;
        int waittime = 5;
        for (int i = 0; i < totalcount; i++)
        {
            yield return new WaitForSeconds(1);
            if (socketManager.Socket.IsOpen)
            {
                // Setting i to the limit ends the loop as soon as the socket is open; the message
                // screen is then removed later by the PLAY_GAME path, not here.
                i = totalcount;
            }
            else if (i % waittime == 0)
            {
                ReConnect();
            }
        }
        if (!socketManager.Socket.IsOpen && InGameUiManager.instance != null)
        {
            InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage, false);
            // Retry starts this coroutine again when pressed, which is after isProcedureRunning
            // has been cleared below; Cancel goes back to the main menu.
            InGameUiManager.instance.ShowMessage("ReConnect Attempt failed, please check your network connection", () => { StartCoroutine(WaitForReconnect()); }, () => { InGameUiManager.instance.GoToMainMenu(false); }, "Retry", "Cancel"); ;

        }
        isProcedureRunning = false;
        yield break;
    }
}
