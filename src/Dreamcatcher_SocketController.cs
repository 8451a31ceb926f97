/*
 * Keeps one Socket.IO connection to the dream catcher server and carries bets and round updates
 * between it and Dreamcatcher_gamemanager. Connect (called from Start) resets any old socket, sets
 * socketState, starts two 0.2 s pumps and builds a fresh SocketManager. Connect and disconnect
 * events go into socketResponse and are read back one a tick. The round events call the game
 * manager as soon as they arrive. Outgoing bets go into socketRequest and are emitted one a tick,
 * so a burst of three bets takes about 0.6 s. The tableId learned from playerObject is sent back
 * with userReconnect and every bet request.
 */
using System.Collections.Generic;
using BestHTTP.JSON;
using BestHTTP.SocketIO;
using Newtonsoft.Json;
using UnityEngine;
using LitJson;
using System;

/// <summary>
/// Dream catcher's socket, a copy of the spin controller cut to what Dreamcatcher_gamemanager uses:
/// joinRoom on connect (userReconnect when reconnecting), placingBet / removeLastBet / clearBet out,
/// and the round events in (playerObject, waitingCountdown, currentBet, winNo, updateWinning,
/// resetData, lastWinnings). Incoming events are queued and handled on a 0.2 s pump, as in spin.
/// </summary>
public class Dreamcatcher_SocketController : MonoBehaviour
{
    public enum SocketEvetns_dreamcatcher
    {
        CONNECT,
        DISCONNECT,
        PLAY_GAME,
        place_bet_timer,
        NULL
    }

    public static Dreamcatcher_SocketController instance;
    /// <summary>
    /// Filled by OnServerConnect and OnServerDisconnect only; HandleSocketResponse removes the
    /// oldest entry on each tick.
    /// </summary>
    private List<SocketResponse> socketResponse = new List<SocketResponse>();
    /// <summary>
    /// Filled by Send; SendSocketRequest emits and removes the oldest entry on each tick.
    /// </summary>
    private List<SocketRequest> socketRequest = new List<SocketRequest>();
    public SocketManager socketManager;

    /// <summary>
    /// Stays empty until the first playerObject event sets it, so a bet or userReconnect sent
    /// before then carries an empty tableId.
    /// </summary>
    private string tableId = "";
    private const float RESPONSE_READ_DELAY = 0.2f;
    private const float REQUEST_SEND_DELAY = 0.2f;
    [SerializeField] private SocketState socketState;

    public class SocketResponse
    {
        public SocketEvetns_dreamcatcher eventType;
        public string data;
    }

    /// <summary>
    /// One entry of the lastWinnings payload; only winNo is read from it.
    /// </summary>
    public class last_history
    {
        public float winNo;
    }

    void Awake()
    {
        instance = this;
        SetSocketState(SocketState.NULL);
    }

    void Start()
    {
        Connect();
    }

    /// <summary>
    /// Reconnecting keeps the pumps running and only empties the queues; a fresh connect also
    /// cancels and restarts them. IsInvoking keeps a second InvokeRepeating from doubling the tick
    /// rate.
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
        if (!IsInvoking(nameof(HandleSocketResponse)))
        {
            InvokeRepeating(nameof(HandleSocketResponse), RESPONSE_READ_DELAY, RESPONSE_READ_DELAY);
        }

        if (!IsInvoking(nameof(SendSocketRequest)))
        {
            InvokeRepeating(nameof(SendSocketRequest), REQUEST_SEND_DELAY, REQUEST_SEND_DELAY);
        }
        ReConnect();
    }

    public SocketState GetSocketState()
    {
        return socketState;
    }

    public void SetSocketState(SocketState state)
    {
        socketState = state;
    }

    public string GetTableId()
    {
        return tableId;
    }

    public void SetTableId(string id)
    {
        tableId = id;
    }

    /// <summary>
    /// Dropping both queues means bets not yet sent and events not yet read are lost on every
    /// reset.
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
        // Only a full reset cancels the pumps and clears the state; a reconnect leaves both for
        // Connect to set.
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
    /// Each call throws away the old manager and builds a new one, so the handlers below are
    /// registered again on every socket.
    /// </summary>
    private void ReConnect()
    {
        socketManager?.Close();
        socketManager = null;
        SocketOptions options = new SocketOptions();
        options.Timeout = TimeSpan.FromSeconds(4);
        // Reconnection is off, so a dropped connection is not retried by the library; only
        // OnError's timeout case and callers of Connect open a new one.
        options.Reconnection = false;
        options.AutoConnect = false;
        options.ReconnectionDelayMax = TimeSpan.FromSeconds(4);
        // AutoConnect is off, so nothing connects until Open at the end, after every handler is
        // attached.
        socketManager = new SocketManager(new System.Uri(GameConstants.DreamCatcher_Socket_URL + "/socket.io/"), options);

        socketManager.Socket.On(SocketIOEventTypes.Connect, OnServerConnect);
        socketManager.Socket.On(SocketIOEventTypes.Disconnect, OnServerDisconnect);
        socketManager.Socket.On(SocketIOEventTypes.Error, OnError);
        // From here on the round events are handled inside the callback itself, without passing
        // through socketResponse.
        socketManager.Socket.On("playerObject", PlayGame);
        socketManager.Socket.On("waitingCountdown", MatchCountDown);
        socketManager.Socket.On("currentBet", OnPlacebetresponcefound);
        socketManager.Socket.On("winNo", onwinno);
        socketManager.Socket.On("resetData", onResetData);
        socketManager.Socket.On("updateWinning", on_UpdateWinners);
        socketManager.Socket.On("lastWinnings", onlastWinnings);
        socketManager.Socket.On("leaveUser", onleaveUser);

        socketManager.Open();
    }

    /// <summary>
    /// Reads at most one queued event a tick. The reply to a connect depends on the state set
    /// before the socket opened.
    /// </summary>
    void HandleSocketResponse()
    {
        if (socketResponse.Count > 0)
        {
            SocketResponse response = socketResponse[0];
            socketResponse.RemoveAt(0);
            switch (response.eventType)
            {
                case SocketEvetns_dreamcatcher.CONNECT:
                    // Any other state, such as WaitingForOpponent after an error-driven ReConnect,
                    // sends nothing on connect.
                    switch (socketState)
                    {
                        case SocketState.Connecting:
                            SetSocketState(SocketState.WaitingForOpponent);
                            SendGameJoinRequest();
                            break;
                        // The state stays ReConnecting here; PlayGame moves it to Game_Running
                        // when the server answers with playerObject.
                        case SocketState.ReConnecting:
                            RequestForMatchStatus();
                            break;
                    }
                    break;
                case SocketEvetns_dreamcatcher.DISCONNECT:
                    break;
            }
        }
    }

    private void OnServerConnect(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Enter in OnServerConnect Time = " + DateTime.Now);

        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_dreamcatcher.CONNECT;
        socketResponse.Add(response);
    }

    private void OnServerDisconnect(Socket socket, Packet packet, params object[] args)
    {
        var disconnectResponse = Newtonsoft.Json.JsonConvert.SerializeObject(args);
        Debug.Log("Enter in OnServerDisconnect " + disconnectResponse + "  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_dreamcatcher.DISCONNECT;
        socketResponse.Add(response);
        // The game manager's exit runs at once, while the queued DISCONNECT is later read and
        // ignored.
        Dreamcatcher_gamemanager.instance.exit();
    }

    void OnError(Socket socket, Packet packet, params object[] args)
    {
        var disconnectResponse = Newtonsoft.Json.JsonConvert.SerializeObject(args);
        Debug.LogError("Disconnect error message = " + disconnectResponse);

        // The first argument is taken as the Error; its Code picks the branch.
        var err = args[0] as Error;
        switch (err.Code)
        {
            case SocketIOErrors.Internal:
                Debug.LogError("Internal error! Time = " + DateTime.Now);
                // The text is searched in the serialized args; only this case opens a new socket,
                // and socketState is left as it was.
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
    /// args serializes to an array whose first element is the list of players at the table.
    /// </summary>
    void PlayGame(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("PlayGame = " + details + "  Time = " + DateTime.Now);
        if (GetSocketState() == SocketState.ReConnecting)
        {
            SetSocketState(SocketState.Game_Running);
        }
        JsonData json = JsonMapper.ToObject(details);
        // The table id is read from the first player; each entry is then checked against the local
        // user.
        SetTableId(json[0][0]["tableId"].ToString());
        for (int i = 0; i < json[0].Count; i++)
        {
            int userId = int.Parse(json[0][i]["userId"].ToString());
            if (GlobalGameManager.USER_ID == userId)
            {
                PlayerPersonalDetails personalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
                personalDetails.mainWallet = json[0][i]["mainWallet"].ToString();
                personalDetails.winWallet = json[0][i]["winWallet"].ToString();
                personalDetails.bonusCoins = float.Parse(json[0][i]["bonus2"].ToString());

                // The shown balance is the two wallets added. For example, mainWallet "120.5" and
                // winWallet "30" give "150.5", which is then parsed back into a float for the
                // wallet update.
                personalDetails.gamePoints[0] = ((float.Parse(personalDetails.mainWallet) + float.Parse(personalDetails.winWallet))).ToString();
                GlobalGameManager.instance.SetPlayerPersonalDetails(personalDetails);

                StartCoroutine(Dreamcatcher_gamemanager.instance.onupdate_wallet_amount(float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0])));
            }
        }
    }

    /// <summary>
    /// The first argument is the remaining seconds. For example, 5 gives (5, true) and 0 gives (0,
    /// false), so the flag tells the game manager whether time is left.
    /// </summary>
    void MatchCountDown(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        int timer = Convert.ToInt32(JsonMapper.ToObject(details)[0].ToString());
        if (timer > 0)
            Dreamcatcher_gamemanager.instance.update_place_bet_timmer(timer, true);
        else
            Dreamcatcher_gamemanager.instance.update_place_bet_timmer(timer, false);
    }

    void OnPlacebetresponcefound(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("OnPlacebetresponcefound = " + details + "  Time = " + DateTime.Now);
        JsonData json = JsonMapper.ToObject(details);
        int userId = Convert.ToInt32(json[0]["userId"].ToString());
        int betamount = Convert.ToInt32(json[0]["betAmt"].ToString());
        int bettype = Convert.ToInt32(json[0]["type"].ToString());
        StartCoroutine(Dreamcatcher_gamemanager.instance.onplacebet(userId, betamount, bettype));
    }

    void onwinno(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("onresult Data = " + details + "  Time = " + DateTime.Now);
        // The payload is read as a list of numbers, and only the first one is passed on as the
        // winning number.
        var data1 = JsonConvert.DeserializeObject<List<float>>(details);
        float num = data1[0];
        Dreamcatcher_gamemanager.instance.oNNo_RESULT(num);
    }

    void on_UpdateWinners(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("on_UpdateWinners = " + details + "  Time = " + DateTime.Now);
        JsonData json = JsonMapper.ToObject(details);
        int userId = Convert.ToInt32(json[0]["userId"].ToString());
        int winamount = Convert.ToInt32(json[0]["winAmt"].ToString());
        StartCoroutine(Dreamcatcher_gamemanager.instance.onWinner_Update(userId, winamount));
    }

    void onResetData(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("oNResetData = " + details + "  Time = " + DateTime.Now);

        StartCoroutine(Dreamcatcher_gamemanager.instance.ResetData());
    }

    void onlastWinnings(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("onlastWinnings = " + details + "  Time = " + DateTime.Now);
        // The args are a list whose first element is the list of past results; any later elements
        // are ignored.
        var data_his = JsonConvert.DeserializeObject<List<List<last_history>>>(details);
        // An empty history starts no coroutine, so the shown history stays as it was.
        if (data_his[0].Count > 0)
        {
            StartCoroutine(Dreamcatcher_gamemanager.instance.set_history(data_his[0]));
        }
    }

    void onleaveUser(Socket socket, Packet packet, params object[] args)
    {
        string details = LitJson.JsonMapper.ToJson(args);
        Debug.Log("onleaveUser = " + details + "  Time = " + DateTime.Now);
    }

    public void SendGameJoinRequest()
    {
        Debug.Log("Sending Joining request");
        Send("joinRoom", new JoiningRequestData { userId = "" + GlobalGameManager.USER_ID });
    }

    /// <summary>
    /// Sent on a reconnect so the server can place the user back at the table last learned from
    /// playerObject.
    /// </summary>
    private void RequestForMatchStatus()
    {
        Send("userReconnect", new ReconnectData { userId = "" + GlobalGameManager.USER_ID, tableId = tableId });
    }

    public void Place_bet(string betamount, string type)
    {
        Debug.Log("Sending setting bet request");
        // The amount and type go as the strings the caller gives; the server's currentBet reply,
        // not this call, updates the table through OnPlacebetresponcefound.
        Send("placingBet", new Place_bet_andar_bahar { userId = "" + GlobalGameManager.USER_ID, betamt = betamount, bettype = type, tableId = tableId });
    }

    public void Undo_Place_bet()
    {
        Debug.Log("Sending remove last bet request");
        // Only userId and tableId are set; betamt and bettype keep their defaults in the payload,
        // and Clear_Place_bet below does the same.
        Send("removeLastBet", new Place_bet_andar_bahar { userId = "" + GlobalGameManager.USER_ID, tableId = tableId });
    }

    public void Clear_Place_bet()
    {
        Debug.Log("Sending clear bet request");
        Send("clearBet", new Place_bet_andar_bahar { userId = "" + GlobalGameManager.USER_ID, tableId = tableId });
    }

    /// <summary>Queues one emit; the send pump sends it.</summary>
    void Send(string emitEvent, object payload)
    {
        // The LitJson text is kept in requestDataStructure only for the log line; Json.Decode
        // turns it into the object that is emitted.
        string requestData = LitJson.JsonMapper.ToJson(payload);
        // plainDataToBeSend is null for every request queued here, so the send pump takes the JSON
        // branch.
        socketRequest.Add(new SocketRequest { emitEvent = emitEvent, plainDataToBeSend = null, jsonDataToBeSend = Json.Decode(requestData), requestDataStructure = requestData });
    }

    /// <summary>
    /// Sends at most one request a tick, in the order they were queued; a request that has neither
    /// payload is dropped without being sent.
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
}
