/*
 * Keeps one Socket.IO connection to the aviator game server and passes data between its events,
 * aviator_gamemanager and the global player state. Start calls Connect, which resets any old
 * manager, records a SocketState and calls ReConnect. ReConnect builds a fresh SocketManager,
 * registers every event handler and opens it. Incoming arguments become JSON text through LitJson;
 * some handlers act on aviator_gamemanager at once, while others wrap the text in a SocketResponse
 * for HandleSocketResponse, which joins the room on connect and starts the retry loop on
 * disconnect. Bet, cashout, cancel, balance and leave actions build a payload with the user id and
 * current tableId and emit it immediately, sharing the socketState, tableId and socketManager
 * fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP.SocketIO;
using UnityEngine;
using Newtonsoft.Json;
using LitJson;
using static aviator_gamemanager;

/// <summary>
/// Unity component meant to exist once in a scene; other scripts reach it through the static
/// instance field that Awake assigns.
/// </summary>
public class aviator_SocketController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake with no check for an existing object, so the last instance to wake is the
    /// one other scripts see.
    /// </summary>
    public static aviator_SocketController instance;
    /// <summary>
    /// Server table identifier, empty until a playerObject event arrives; every bet, cashout,
    /// cancel, balance and leave request copies it, so a request sent before the first playerObject
    /// carries an empty table id.
    /// </summary>
    private string tableId = ""; 
    private const float RESPONSE_READ_DELAY = 0.2f;
    private const float REQUEST_SEND_DELAY = 0.2f;
    /// <summary>
    /// Replaced wholesale by ReConnect on every connect or reconnect, so the handlers and the
    /// IsOpen checks always refer to the newest manager; it is null only before the first connect.
    /// </summary>
    public SocketManager socketManager;

    /// <summary>
    /// Connection phase read by the guards in this class: NULL after Awake or a fresh reset,
    /// Connecting or ReConnecting while opening, WaitingForOpponent after the server connect event,
    /// and Game_Running, which is set only when a playerObject arrives while ReConnecting.
    /// </summary>
    [SerializeField] private SocketState socketState;

    #region Socket

    /// <summary>
    /// Payload for the cashOut and cancel_bet events; amounts travel as strings and xValue as a
    /// number, left at its default of 0 when a bet is cancelled.
    /// </summary>
    [Serializable]
    public class Cashout_aviator
    {
        public string tableId;
        public string betamt;
        public string bettype;
        public string userId;
        public double xValue;
    }

    /// <summary>
    /// Payload for the placingBet and useramount events; bettype is never filled in this class, so
    /// it is serialized as null, and betamt is null as well for useramount.
    /// </summary>
    [Serializable]
    public class placebet_aviator
    {
        public string tableId;
        public string betamt;
        public string bettype;
        public string userId;
    }
    #endregion

    //Variables
    private string lastSereverRequest;
    private int roundNo;
    // VARIABLES [SocketEvents]
    private string lastServerResponse = "";
    private bool isRunningSocketStateRoutine = false;
    /// <summary>
    /// True while WaitForReconnect runs, so repeated disconnects start at most one retry loop at a
    /// time.
    /// </summary>
    private bool isProcedureRunning;
    public bool issetted_first_card;
    private int j;
    /// <summary>
    /// Internal tags that route a received event inside HandleSocketResponse; they are not the
    /// server's event names, which are mapped to handlers in ReConnect.
    /// </summary>
    public enum SocketEvetns_andrbhr
   
    {
        CONNECT = 0,                        // EVENT
        DISCONNECT,                         // EVENT
        RECONNECT_ATTEMPT,
        PLAY_GAME,                              //EVENT
        ON_TURN_CHANGE,                         //EVENT
        place_bet_timer,                  //EVENT
        PLAYER_TURN_COUNT_DOWN,                  //EVENT
        JOKER_CARD_DETAILS,                   //EVENT
        SHOW_CARD_TIME,                          //EVENT
        TABLE_RESULT,                       //EVENT
        NEXT_ROUND_COUNT_DOWN,                     //EVENT
        GAME_OVER_COUNT_DOWN,                       //EVENT
        DISCARDED_CARD_DATA,                  //EVENT
        BOTS_DETAILS,                         //EVENT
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
        NULL,
    }
    /// <summary>
    /// Pairs an internal event tag with the JSON text of the event arguments; data stays null for
    /// the connect, disconnect and reconnect-attempt items.
    /// </summary>
    public class SocketResponse               // TO CREATE INSTANCE OF RESPONCE RECEIVED
    {
        public SocketEvetns_andrbhr eventType;
        public string data;
    }
    #region INITIALIZERS
    /// <summary>
    /// Runs before Start, so the singleton reference and the NULL state exist before Connect is
    /// first called.
    /// </summary>
    private void Awake()
    {
        instance = this;
        SetSocketState(SocketState.NULL);
    }
    /// <summary>
    /// Opens the first connection, then starts the internet watchdog, which loops for as long as
    /// this component runs coroutines.
    /// </summary>
    void Start()
    {
        Connect(false);    
        StartCoroutine(WaitAndCheckInternetConnection());
    }

    /// <summary>
    /// Start of the Cycle
    /// </summary>
    /// <param name="isReconnecting"></param>
    public void Connect(bool isReconnecting = false)
    {
        // Order matters: the old manager is closed and, for a fresh connect, pending invokes are
        // cancelled and the state reset to NULL before the new state is written, so the Connecting
        // or ReConnecting value set next is not overwritten.
        ResetConnection(isReconnecting);
        if (isReconnecting)
        {
            SetSocketState(SocketState.ReConnecting);
        }
        else
        {
            SetSocketState(SocketState.Connecting);
        }
        ReConnect();
    }

    /// <summary>
    /// Entry point for disconnect recovery; a call while a retry loop is already running does
    /// nothing.
    /// </summary>
    private void StartReconnectProcedure()
    {
        if (!isProcedureRunning)
        {
           StartCoroutine(WaitForReconnect());
        }
    }

    /// <summary>
    /// Every 3 seconds, and only while the state is Game_Running, closes the socket when
    /// WebServices reports no internet; in any other state each pass does nothing.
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
    /// Retry loop: one immediate ReConnect, then up to 30 checks spaced 5 seconds apart, 150
    /// seconds at most. On a check that finds the socket closed, ReConnect runs again only when the
    /// counter is a multiple of 5, that is at i = 0, 5, 10, 15, 20 and 25, giving six retries after
    /// the first; an open socket ends the loop early.
    /// </summary>
    IEnumerator WaitForReconnect()
    {
        isProcedureRunning = true;
        SetSocketState(SocketState.ReConnecting);
        ReConnect();

        int total_attempt_times = 30;
        float delayBetweenReconnect = 5f;
        int tryReconnectAfterAttemps = 5;
        for (int i = 0; i < total_attempt_times; i++)
        {
            yield return new WaitForSeconds(delayBetweenReconnect);
            // IsOpen is read on whichever manager ReConnect built most recently, since each retry
            // replaces socketManager.
            if (socketManager.Socket.IsOpen)
            {
                // Setting the counter to the limit ends the for loop after this pass, acting as a
                // break.
                i = total_attempt_times;
            }
            else
            {
                if (i % tryReconnectAfterAttemps == 0)
                {
                    ReConnect();
                }
            }
        }
        // Cleared whether the socket came back or all attempts ran out, so a later disconnect can
        // start a new loop.
        isProcedureRunning = false;
    }

    #region Setter Methods

    /// <summary>
    /// Plain setter with no transition checks; any state may follow any other.
    /// </summary>
    public void SetSocketState(SocketState state)
    {
        socketState = state;
    }
    #endregion
    public SocketState GetSocketState()
    {
        return socketState;
    }
    public string GetTableId()
    {
        return tableId;
    }
    public int GetRoundNo()
    {
        return roundNo;
    }

    public class last_Trump_history
    {
        public card_data_ab lastTrump;
    }
    
    public class card_data_ab
    {
        public string cardIndexNo;
        public string cardNo;
    }

    /// <summary>
    /// Emited When a Player Reconnect
    /// </summary>
    /// <param name="socket"></param>
    /// <param name="packet"></param>
    /// <param name="args"></param>
    private void PlayGame(Socket socket, Packet packet, params object[] args)
    {
        // Handles the playerObject event here instead of through HandleSocketResponse. ToJson
        // wraps args as an array, so data[0] is the first argument, expected to be a non-empty
        // array of player objects that each carry a numeric userId.
        string Response = JsonMapper.ToJson(args);
        SocketResponse item = new SocketResponse();
        item.eventType = SocketEvetns_andrbhr.PLAY_GAME;
        item.data = Response;

        // A playerObject that arrives during a reconnect marks recovery as complete: the state
        // returns to Game_Running and the socket message screen is removed.
        if (GetSocketState() == SocketState.ReConnecting)
        {
            SetSocketState(SocketState.Game_Running);
            InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage);
        }

        JsonData data = JsonMapper.ToObject(item.data);
        // The table id is taken from the first player entry, so an empty player array fails at
        // this line.
        SetTableId(data[0][0]["tableId"].ToString(),0);

        // Scans every player entry and updates the wallet only for the entry whose userId equals
        // the logged-in USER_ID.
        for (int i = 0; i < data[0].Count; i++)
        {
            if(j<6)
            {
                int id = int.Parse(data[0][i]["userId"].ToString());
                if (GlobalGameManager.USER_ID == id)
                {
                    PlayerPersonalDetails myInfo = GlobalGameManager.instance.GetPlayerPersonalDetails();
                    myInfo.mainWallet = data[0][i]["mainWallet"].ToString();
                    myInfo.winWallet = data[0][i]["winWallet"].ToString();
                    myInfo.bonusCoins = float.Parse(data[0][i]["bonus2"].ToString());
                    myInfo.gamePoints[0] = (float.Parse(myInfo.mainWallet) + float.Parse(myInfo.winWallet)).ToString();
                    GlobalGameManager.instance.SetPlayerPersonalDetails(myInfo);
                       aviator_gamemanager.instance.onupdate_wallet_amount(float.Parse(myInfo.gamePoints[0])); 
                }

            }
            int id2 = int.Parse(data[0][i]["userId"].ToString());
            if (GlobalGameManager.USER_ID == id2)
            {
                PlayerPersonalDetails myInfo = GlobalGameManager.instance.GetPlayerPersonalDetails();
                myInfo.mainWallet = data[0][i]["mainWallet"].ToString();
                myInfo.winWallet = data[0][i]["winWallet"].ToString();
                // Game points are the sum of both wallets: mainWallet "100" and winWallet "25.5"
                // give 125.5, stored back as the string "125.5" before the game manager receives
                // the new total.
                myInfo.gamePoints[0] = (float.Parse(myInfo.mainWallet) + float.Parse(myInfo.winWallet)).ToString();
                GlobalGameManager.instance.SetPlayerPersonalDetails(myInfo);
                aviator_gamemanager.instance.onupdate_wallet_amount(float.Parse(myInfo.gamePoints[0]));
            }
        }
        
    }

    /// <summary>
    /// Stores only the table id; the request builders below read it each time they create a
    /// payload.
    /// </summary>
    public void SetTableId(string id, int roundNoToSet)
    {
        tableId = id;
    }

    /// <summary>
    /// Emitetd When The Turn Is Change
    /// </summary>
    /// <param name="socket"></param>
    /// <param name="packet"></param>
    /// <param name="args"></param>
    private void OnTurnChange(Socket socket, Packet packet, params object[] args)
    {
        // Forwarder pattern shared by several handlers: serialize args to JSON, log it, tag it
        // with an internal event and hand it to HandleSocketResponse.
        string Response = JsonMapper.ToJson(args);
        Debug.Log("OnTurnChange = " + Response + "  Time = " + System.DateTime.Now);
        SocketResponse item = new SocketResponse();
        item.eventType = SocketEvetns_andrbhr.ON_TURN_CHANGE;
        item.data = Response;
        HandleSocketResponse(item);
    }

    /// <summary>
    /// Emited When A Player Is Waiting For Opponent
    /// </summary>
    /// <param name="socket"></param>
    /// <param name="packet"></param>
    /// <param name="args"></param>
    private void MatchCountDown(Socket socket, Packet packet, params object[] args)
    {
        // Handles waitingCountdown directly. The first argument is a whole number of seconds: a
        // positive value such as 7 calls update_place_bet_timmer(7, true), while 0 or below passes
        // false.
        string Response = JsonMapper.ToJson(args);
        Debug.Log("MatchCountDown = " + Response + "  Time = " + System.DateTime.Now);

        int time_count = System.Convert.ToInt32(JsonMapper.ToObject(Response)[0].ToString());
        if (time_count > 0)
        {
            aviator_gamemanager.instance.update_place_bet_timmer(time_count, true);
        }
        else
        {
            aviator_gamemanager.instance.update_place_bet_timmer(time_count, false);
        }

        SocketResponse item = new SocketResponse();
        item.eventType = SocketEvetns_andrbhr.place_bet_timer;
        item.data = Response;
    }
    private void winningcountdown(Socket socket, Packet packet, params object[] args)
    {
        // Reads winningScreenTime and result from the first argument as floats; winning_time is
        // assigned on the game manager before updatevalue is called, so updatevalue already sees
        // the new time.
        string Response = JsonMapper.ToJson(args);
        Debug.Log("winningcountdown = " + Response + "  Time = " + System.DateTime.Now);

        JsonData data = JsonMapper.ToObject(Response);

        Debug.LogError("winningcountdown =  " + data[0]["winningScreenTime"].ToString());
        Debug.LogError("winningcountdown =  " + data[0]["result"].ToString());
        float winningScreenTime = float.Parse(data[0]["winningScreenTime"].ToString());
        float result = float.Parse(data[0]["result"].ToString());
        aviator_gamemanager.instance.winning_time = winningScreenTime;
        aviator_gamemanager.instance.updatevalue( winningScreenTime , result);
    }


    private void OnError(Socket socket, Packet packet, params object[] args)
    {
        // Error events carry a BestHTTP Error as the first argument, and its Code picks the
        // branch. Only an Internal error whose serialized text mentions a connection timeout
        // rebuilds the socket; user and server errors are only logged.
        string jsonResponse = Newtonsoft.Json.JsonConvert.SerializeObject(args);
        Debug.LogError("Disconnect error message = " + jsonResponse);

        SocketIOErrors code = (args[0] as Error).Code;
        if(code == SocketIOErrors.Internal)
        {
            Debug.LogError("Internal error! Time = " + System.DateTime.Now);
            if (jsonResponse.Contains("Connection timed out"))
            {
                ReConnect();
            }
        }
        else if (code == SocketIOErrors.User)
        {
            Debug.LogError("Exception in an event handler! Time = " + System.DateTime.Now);
        }
        else
        {
            Debug.LogError("server error! Time = " + System.DateTime.Now);
        }

    }

    private void ongetwinnumber(Socket so, Packet p, params object[] args)
    {
        // Passes the whole parsed argument array to the game manager's ongetresultnumber
        // coroutine, started on this component, so it stops if this object is disabled or
        // destroyed.
        string Response = JsonMapper.ToJson(args);
        Debug.Log("ongetwinnumber = " + Response + "  Time = " + System.DateTime.Now);
        JsonData data = JsonMapper.ToObject(Response);
        StartCoroutine( aviator_gamemanager.instance.ongetresultnumber(data));
    }
    private void ongetwinnumber_runninggame(Socket so, Packet p, params object[] args)
    {
        // Resumes a round already in progress. winningtimer must be an integer string, and the
        // coroutine starts only when more than 2 seconds remain: 3 starts it, 2 does not.
        string Response = JsonMapper.ToJson(args);
        Debug.Log("running gamedata  = " + Response + "  Time = " + System.DateTime.Now);
        JsonData data = JsonMapper.ToObject(Response);
        int timeval = System.Convert.ToInt32(data[0]["winningtimer"].ToString());
        string winNo = data[0]["winNo"].ToString();
        if (timeval > 2)
        {
            StartCoroutine(aviator_gamemanager.instance.ongetresultnumber_running(timeval, winNo));
        }
     }
    private void on_UpdateWinners(Socket so, Packet p, params object[] args)
    {
        // winAmt is parsed as a float and passed to Convert.ToInt32, which rounds to the nearest
        // integer and sends halves to the even neighbour: 12.7 gives 13, 12.5 gives 12 and 13.5
        // gives 14.
        string Response = JsonMapper.ToJson(args);
        Debug.Log("on_UpdateWinners = " + Response + "  Time = " + System.DateTime.Now);
        JsonData data = JsonMapper.ToObject(Response);
        int user_id = System.Convert.ToInt32(data[0]["userId"].ToString());
        Debug.Log("userid = " + user_id);
        int betamt = System.Convert.ToInt32(float.Parse(data[0]["winAmt"].ToString()));
       

        aviator_gamemanager.instance.onWinner_Update(user_id, betamt);
    }

    private void OnLastRoundResultFound(Socket socket, Packet packet, params object[] args)
    {
        // Tags the oldMatchResult event as ON_LAST_ROUND_RESULT_FOUND and hands it to
        // HandleSocketResponse.
        string Response = JsonMapper.ToJson(args);
        Debug.Log("OnForceLeftResponseFound = " + Response + "  Time = " + System.DateTime.Now);
        SocketResponse item = new SocketResponse();
        item.eventType = SocketEvetns_andrbhr.ON_LAST_ROUND_RESULT_FOUND;
        item.data = Response;
        HandleSocketResponse(item);
    }

    private void OnNextRoundTimerFound(Socket socket, Packet packet, params object[] args)
    {
        // Tags nextRoundTime as NEXT_ROUND_COUNT_DOWN for HandleSocketResponse.
        string Response = JsonMapper.ToJson(args);
        Debug.Log("OnNextRoundTimerFound = " + Response + "  Time = " + System.DateTime.Now);
        SocketResponse item = new SocketResponse();
        item.eventType = SocketEvetns_andrbhr.NEXT_ROUND_COUNT_DOWN;
        item.data = Response;
        HandleSocketResponse(item);
    }
    private void OnTossTimerFound(Socket socket, Packet packet, params object[] args)
    {
        string Response = JsonMapper.ToJson(args);
        Debug.Log("OnTossTimerFound = " + Response + "  Time = " + System.DateTime.Now);
        SocketResponse item = new SocketResponse();
        item.eventType = SocketEvetns_andrbhr.TOSS_TIMER;
        item.data = Response;
        HandleSocketResponse(item);
    }
    private void OnPlacebetresponcefound(Socket socket, Packet packet, params object[] args)
    {
        // Handles currentBet. userId, betAmt and type go to Convert.ToInt32 straight from their
        // strings, so each must be an integer string; a decimal betAmt such as "10.5" throws a
        // FormatException here, unlike the cashout and winner handlers that parse a float first.
        string Response = JsonMapper.ToJson(args);
        Debug.Log("OnPlacebetresponcefound = " + Response + "  Time = " + System.DateTime.Now);
        JsonData data = JsonMapper.ToObject(Response);
        int user_id = System.Convert.ToInt32(data[0]["userId"].ToString());
        Debug.Log("userid = " + user_id);
        int betamt = System.Convert.ToInt32(data[0]["betAmt"].ToString());
        int bettype = System.Convert.ToInt32(data[0]["type"].ToString());

        aviator_gamemanager.instance.onplacebet(user_id, betamt,bettype);
    }
    private void OnCashoutresponcefound(Socket socket, Packet packet, params object[] args)
    {
        // Handles cashout_history. multi and cashout stay floats, while betAmt is rounded to an
        // int the same way as winAmt in on_UpdateWinners, so 99.6 becomes 100.
        string Response = JsonMapper.ToJson(args);
        Debug.Log("OnCashoutresponcefound = " + Response + "  Time = " + System.DateTime.Now);
        JsonData data = JsonMapper.ToObject(Response);
        int user_id = System.Convert.ToInt32(data[0]["userId"].ToString());
        float multi = float.Parse(  data[0]["multi"].ToString());
        float cashout = float.Parse(data[0]["cashout"].ToString());
        int betamt = System.Convert.ToInt32( float.Parse(data[0]["betAmt"].ToString()));


        aviator_gamemanager.instance.oncashout(user_id,betamt,multi,cashout);
    }

    private void onleaveUser(Socket socket, Packet packet, params object[] args)
    {
        string Response = JsonMapper.ToJson(args);
        Debug.Log("onleaveUser = " + Response + "  Time = " + System.DateTime.Now);
        JsonData data = JsonMapper.ToObject(Response);
    }


    #region Player Action Start And End Confirmation



    /// <summary>
    /// Emited When Player Countdown Start
    /// </summary>
    /// <param name="socket"></param>
    /// <param name="packet"></param>
    /// <param name="args"></param>
    private void PlayerCountDown(Socket socket, Packet packet, params object[] args)
    {
        // Tags cardDropTimeCount as PLAYER_TURN_COUNT_DOWN for HandleSocketResponse.
        string Response = JsonMapper.ToJson(args);
        Debug.Log("PlayerCountDown = " + Response + "  Time = " + System.DateTime.Now);
        SocketResponse item = new SocketResponse();
        item.eventType = SocketEvetns_andrbhr.PLAYER_TURN_COUNT_DOWN;
        item.data = Response;
        HandleSocketResponse(item);
    }

    private void OnShowCardTimeFound(Socket socket, Packet packet, params object[] args)
    {
        string Response = JsonMapper.ToJson(args);
        Debug.Log("OnShowCardTimeChanged = " + Response + "  Time = " + System.DateTime.Now);
        SocketResponse item = new SocketResponse();
        item.eventType = SocketEvetns_andrbhr.SHOW_CARD_TIME;
        item.data = Response;
        HandleSocketResponse(item);
    }
    #endregion



    private void onupdateWinning(Socket socket, Packet packet, params object[] args)
    {
        string Response = JsonMapper.ToJson(args);
        Debug.LogError("onupdateWinning = " + Response + "  Time = " + System.DateTime.Now);
        JsonData data = JsonMapper.ToObject(Response);
    }
    private void onResetData(Socket socket, Packet packet, params object[] args)
    {
        string Response = JsonMapper.ToJson(args);
        Debug.Log("oNResetData = " + Response + "  Time = " + System.DateTime.Now);
            // The payload is only logged; the reset itself is done by the game manager's ResetData
            // coroutine, started on this component.
            StartCoroutine( aviator_gamemanager.instance.ResetData());
    }
    private void onlastWinnings(Socket socket, Packet packet, params object[] args)
    {
        // Deserializes with Newtonsoft into a list of lists because args arrives as an array of
        // arguments; obj[0] is the history from the first argument, and set_history is not called
        // when that list is empty.
        string Response = JsonMapper.ToJson(args);
        Debug.Log("onlastWinnings = " + Response + "  Time = " + System.DateTime.Now);
        JsonData data = JsonMapper.ToObject(Response);
        List<List<last_history>> obj = JsonConvert.DeserializeObject<List<List<last_history>>>(Response);
        Debug.Log("data count = " + obj[0].Count);
        if (obj[0].Count > 0)
        {
            aviator_gamemanager.instance.set_history(obj[0]);
        }
       
    }
    private void onlastTrumpCards(Socket socket, Packet packet, params object[] args)
    {
    }
    /// <summary>
    /// Emited When Player Get Reconnected
    /// </summary>
    /// <param name="socket"></param>
    /// <param name="packet"></param>
    /// <param name="args"></param>
    private void OnReconnect(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Reconnected Time = " + System.DateTime.Now);       
    }

    private void OnReconnectAttempt(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Enter in OnReconnectAttempt Time = " + System.DateTime.Now);
        SocketResponse item = new SocketResponse();
        item.eventType = SocketEvetns_andrbhr.RECONNECT_ATTEMPT;
        HandleSocketResponse(item);
    }
    private void OnReconnected(Socket socket, Packet packet, params object[] args)
    {
        // Tags userReconnectMsg as OnReconnected and forwards its JSON to HandleSocketResponse.
        string Response = JsonMapper.ToJson(args);
        Debug.Log("OnReconnected = " + Response + "  Time = " + System.DateTime.Now);
        SocketResponse item = new SocketResponse();
        item.eventType = SocketEvetns_andrbhr.OnReconnected;
        item.data = Response;
        HandleSocketResponse(item);
    }
    private void OnReconnectFailed(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("ReconnectFailed Time = " + System.DateTime.Now);
    }
    private void OnReconnecting(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Reconnecting Time = " + System.DateTime.Now);
    }
    private void OnReJoinSoccess(Socket socket, Packet packet, params object[] args)
    {
        string Response = JsonMapper.ToJson(args);
        Debug.Log("OnReJoinSoccess = " + Response + "  Time = " + System.DateTime.Now);
    }

    private void OnRematchDetailsFound(Socket socket, Packet packet, params object[] args)
    {
        string Response = JsonMapper.ToJson(args);
        Debug.Log("OnRematchDetailsFound = " + Response + "  Time = " + System.DateTime.Now);
        SocketResponse item = new SocketResponse();
        item.eventType = SocketEvetns_andrbhr.ON_REMATCH_DETAILS_FOUND;
        item.data = Response;
        HandleSocketResponse(item);
    }

    private void OnRematchTimerFound(Socket socket, Packet packet, params object[] args)
    {
        string Response = JsonMapper.ToJson(args);
        Debug.Log("OnRematchTimerFound = " + Response + "  Time = " + System.DateTime.Now);
        SocketResponse item = new SocketResponse();
        item.eventType = SocketEvetns_andrbhr.ON_REMATCH_TIMER_FOUND;
        item.data = Response;
        HandleSocketResponse(item);
    }
    
    /// <summary>
    /// Emited When Handshake Is Done And Connecting Is Successfull
    /// </summary>
    /// <param name="socket"></param>
    /// <param name="packet"></param>
    /// <param name="args"></param>
    private void OnServerConnect(Socket socket, Packet packet, params object[] args)
    {
        // The Socket.IO connect event. Routing it through HandleSocketResponse moves the state to
        // WaitingForOpponent and sends joinRoom, so every new connection, including each one made
        // by a retry, rejoins the room.
        Debug.Log("Enter in OnServerConnect Time = " + System.DateTime.Now);
        SocketResponse item = new SocketResponse();
        item.eventType = SocketEvetns_andrbhr.CONNECT;
        HandleSocketResponse(item);
    }

    /// <summary>
    /// Emited When the connection is closed
    /// </summary>
    /// <param name="socket"></param>
    /// <param name="packet"></param>
    /// <param name="args"></param>
    private void OnServerDisconnect(Socket socket, Packet packet, params object[] args)
    {
        // Logs the disconnect arguments and routes a DISCONNECT item, which starts the retry loop
        // unless the state is NULL.
        string jsonResponse = Newtonsoft.Json.JsonConvert.SerializeObject(args);
        Debug.Log("Enter in OnServerDisconnect " + jsonResponse + "  Time = " + System.DateTime.Now);
        SocketResponse item = new SocketResponse();
        item.eventType = SocketEvetns_andrbhr.DISCONNECT;
        HandleSocketResponse(item);
    }
    #endregion    

    #region [Socket]

    // --- FOR SETTING OPTION RECONNECT AND Time OUT
    /// <summary>
    /// Resets Connection  
    /// // INITIAL METHOD  STEP:01
    /// </summary>
    public void ResetConnection(bool isReconnecting = false)
    {
        // CLOSING PREVIOUS CONNECTION
        if (socketManager != null && socketManager.Socket.IsOpen)
        {
            socketManager.Close();
        }
        // A reconnect keeps pending Invoke calls and the current state; only a fresh connect
        // clears them and resets the state to NULL.
        if (!isReconnecting)
        {
            // CANCLE PREVIOES INVOKE
            if (IsInvoking("HandleSocketResponse"))
            {
                // CancelInvoke by method name stops calls scheduled with Invoke or InvokeRepeating
                // on this component.
                CancelInvoke("HandleSocketResponse");
            }
            // CANCLE SEND INVOKE
            if (IsInvoking("SendSocketRequest"))
            {
                CancelInvoke("SendSocketRequest");
            }
            // RESET CONNECTION STATE
            SetSocketState(SocketState.NULL);
        }
    }
    // --- CONNECTION RESET 
    /// <summary>
    /// Self Reconnect Method Through Out Game
    /// //INITIAL METHOD STEP:02
    /// </summary>
    private void ReConnect()
    {
        // Always discards the previous manager, so each call yields a new SocketManager with a
        // single fresh set of handlers and no duplicate registrations.
        socketManager?.Close();
        socketManager = null;
        SocketOptions options = new SocketOptions();
        // A connection attempt that has not completed within 4 seconds is reported as timed out by
        // the library.
        options.Timeout = TimeSpan.FromSeconds(4);                      // SET TIME OUT
        // The library's own reconnection is off; recovery comes from WaitForReconnect and OnError
        // calling this method again.
        options.Reconnection = false;                                   // AUTO RECONNECT OFF
        // Auto-connect is off so that every handler below is registered before Open is called at
        // the end.
        options.AutoConnect = false;                                    // AUTO CONNECT OFF
        options.ReconnectionDelayMax = TimeSpan.FromSeconds(4);         // END RECONNECT TIME DELAY
        System.Uri uri = new System.Uri("http://game.example:3009/socket.io/");     // FOR LIVE  
        socketManager = new BestHTTP.SocketIO.SocketManager(uri, options);
        /*CALLBACKS*/                          
        socketManager.Socket.On(SocketIOEventTypes.Connect, OnServerConnect);
        socketManager.Socket.On(SocketIOEventTypes.Disconnect, OnServerDisconnect);
        socketManager.Socket.On(SocketIOEventTypes.Error, OnError);

        socketManager.Socket.On("reconnect", OnReconnect);
        socketManager.Socket.On("reconnecting", OnReconnecting);
        socketManager.Socket.On("reconnect_attempt", OnReconnectAttempt);
        socketManager.Socket.On("reconnect_failed", OnReconnectFailed);
        /* SOCKET CALLBACKS START */
        socketManager.Socket.On("playerObject", PlayGame);
        socketManager.Socket.On("remainingCardsAndTurn", OnTurnChange);
        socketManager.Socket.On("waitingCountdown", MatchCountDown);
        socketManager.Socket.On("cardDropTimeCount", PlayerCountDown);
        socketManager.Socket.On("showCardTime", OnShowCardTimeFound);
        socketManager.Socket.On("nextRoundTime", OnNextRoundTimerFound);
        socketManager.Socket.On("userReconnectMsg", OnReconnected);
        socketManager.Socket.On("currentBet", OnPlacebetresponcefound);
        socketManager.Socket.On("cashout_history", OnCashoutresponcefound);
        socketManager.Socket.On("reMatchDetails", OnRematchDetailsFound);
        socketManager.Socket.On("oldMatchResult", OnLastRoundResultFound);
        socketManager.Socket.On("useramount", onuseramountupdate);
        socketManager.Socket.On("winningCountdown", winningcountdown);
        socketManager.Socket.On("resetData", onResetData);
        socketManager.Socket.On("lastTrumpCards", onlastTrumpCards);
        socketManager.Socket.On("lastWinnings", onlastWinnings);
        socketManager.Socket.On("leaveUser", onleaveUser);
        socketManager.Socket.On("updateWinning", on_UpdateWinners);
        
        socketManager.Socket.On("winningResult", ongetwinnumber);
        // Opening is the last step; the connect handler then triggers the room join.
        socketManager.Open();
    }
    /// <summary>
    /// Handles the useramount event. The first argument is the balance as a number, so 500 becomes
    /// 500f and is written into gamePoints[0] as "500" before the game manager is told.
    /// </summary>
    void onuseramountupdate(Socket so, Packet p, object[] args)
    {
        string Response = JsonMapper.ToJson(args);
        Debug.Log("useramount = " + Response + "  Time = " + System.DateTime.Now);
        JsonData data = JsonMapper.ToObject(Response);
        float bal = float.Parse(data[0].ToString());
        GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0] = bal.ToString();
        aviator_gamemanager.instance.updatewalletbalance(bal);
    }
    /// <summary> 
    /// Add Some Condition and Socket State management so that unwanted Message not retrieved
    /// </summary>
    /// <param name="item"></param>

    private void HandleSocketResponse(SocketResponse item)
    {
        // Only CONNECT, DISCONNECT, PLAY_GAME and place_bet_timer have cases; any other tag passes
        // through the switch with no effect.
        switch (item.eventType)
        {
            case SocketEvetns_andrbhr.CONNECT:
                // The state is set before the join request goes out.
                SetSocketState(SocketState.WaitingForOpponent);
                SendGameJoinRequest();
                break;
            case SocketEvetns_andrbhr.DISCONNECT:
                // A disconnect while the state is NULL starts no retry loop.
                if (socketState != SocketState.NULL) StartReconnectProcedure();
                break;
            case SocketEvetns_andrbhr.PLAY_GAME:   //just to check user own data
                Debug.LogError("play game setting user data ");
                if (GetSocketState() == SocketState.ReConnecting)
                {
                    SetSocketState(SocketState.Game_Running);
                    InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage);
                }
                // Same reconnect check and table id update as PlayGame, with the raw JSON kept in
                // lastServerResponse.
                JsonData data = JsonMapper.ToObject(item.data);
                SetTableId(data[0][0]["tableId"].ToString(),0);
                lastServerResponse = item.data;
                break;
            
            case SocketEvetns_andrbhr.place_bet_timer:
                // Same rule as MatchCountDown: a positive count shows the timer, 0 or below passes
                // false.
                int time_count = System.Convert.ToInt32(JsonMapper.ToObject(item.data)[0].ToString());
                if (time_count > 0)
                {
                    aviator_gamemanager.instance.update_place_bet_timmer(time_count, true);
                }
                else
                {
                    aviator_gamemanager.instance.update_place_bet_timmer(time_count, false);
                }
                lastServerResponse = item.data;
                break;
        }
    }

    public void LeaveTable()
    {
        // Tells the server the user left the current table, emitting userId and tableId as
        // leftFromTable at once.
        ReconnectData data = new ReconnectData()
        {
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId
        };
        // The payload is serialized to a JSON string and parsed back by BestHTTP's JSON decoder
        // into an object, so Emit sends a JSON object rather than a quoted string; every sender
        // below repeats these steps.
        string jsonData = JsonMapper.ToJson(data);
        object timerDecode = BestHTTP.JSON.Json.Decode(jsonData);
        SocketRequest thisRequest = new SocketRequest()
        {
            emitEvent = "leftFromTable",
            plainDataToBeSend = null,
            jsonDataToBeSend = timerDecode,
            requestDataStructure = jsonData
        };
        SendSocketRequest_withoutinvoke(thisRequest);
    }

    public void SendGameJoinRequest()
    {
        // Called on every server connect. The join carries only the user id, so tableId stays as
        // it was until the next playerObject sets it.
        JoiningRequestData data = new JoiningRequestData()
        {
            userId = "" + GlobalGameManager.USER_ID            
        };

        string jsonData = JsonMapper.ToJson(data);
        object timerDecode = BestHTTP.JSON.Json.Decode(jsonData);
        Debug.Log("Sending Joining request");
        SocketRequest thisRequest = new SocketRequest()
        {
            emitEvent = "joinRoom",
            plainDataToBeSend = null,
            jsonDataToBeSend = timerDecode,
            requestDataStructure = jsonData
        };
        SendSocketRequest_withoutinvoke(thisRequest);
    }

    public void Place_bet(string betamount)
    {

        // Emits placingBet with the amount exactly as given, the user id and the current tableId.
        placebet_aviator data = new placebet_aviator()
        {
            userId = "" + GlobalGameManager.USER_ID,
            betamt = betamount,
            tableId = tableId
        };
        string jsonData = JsonMapper.ToJson(data);
        object timerDecode = BestHTTP.JSON.Json.Decode(jsonData);
        Debug.Log("Sending setting bet request");
        SocketRequest thisRequest = new SocketRequest()
        {
            emitEvent = "placingBet",
            plainDataToBeSend = null,
            jsonDataToBeSend = timerDecode,
            requestDataStructure = jsonData
        };
        SendSocketRequest_withoutinvoke(thisRequest);
    }

    public void useramount()
    {

        // Requests the player's balance under the useramount event name, the same name
        // onuseramountupdate is registered for.
        placebet_aviator data = new placebet_aviator()
        {
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId
        };
        string jsonData = JsonMapper.ToJson(data);
        object timerDecode = BestHTTP.JSON.Json.Decode(jsonData);
        Debug.Log("getting user amount");
        SocketRequest thisRequest = new SocketRequest()
        {
            emitEvent = "useramount",
            plainDataToBeSend = null,
            jsonDataToBeSend = timerDecode,
            requestDataStructure = jsonData
        };
        SendSocketRequest_withoutinvoke(thisRequest);
    }

    public void cashout(string betamount,float xvalue)
    {

        // Unlike the other senders, this payload is serialized with Newtonsoft, and the float
        // multiplier is widened into the double xValue field: 2.5f stays 2.5, while 1.1f gains
        // extra digits when widened.
        Cashout_aviator data = new Cashout_aviator()
        {
            userId = "" + GlobalGameManager.USER_ID,
            betamt = betamount,
            tableId = tableId,
            xValue = xvalue
        };
        Debug.LogError("xvalues cashout = " + xvalue);
        string jsonData = JsonConvert.SerializeObject(data);
        object timerDecode = BestHTTP.JSON.Json.Decode(jsonData);
        Debug.Log("sending cashout ");
        SocketRequest thisRequest = new SocketRequest()
        {
            emitEvent = "cashOut",
            plainDataToBeSend = null,
            jsonDataToBeSend = timerDecode,
            requestDataStructure = jsonData
        };
        SendSocketRequest_withoutinvoke(thisRequest);
    }
    public void cancel_bet(string betamount)
    {

        // Reuses the cashout payload without xValue, so xValue is sent as 0 under the cancel_bet
        // event.
        Cashout_aviator data = new Cashout_aviator()
        {
            userId = "" + GlobalGameManager.USER_ID,
            betamt = betamount,
            tableId = tableId
        };
        string jsonData = JsonMapper.ToJson(data);
        object timerDecode = BestHTTP.JSON.Json.Decode(jsonData);
        SocketRequest thisRequest = new SocketRequest()
        {
            emitEvent = "cancel_bet",
            plainDataToBeSend = null,
            jsonDataToBeSend = timerDecode,
            requestDataStructure = jsonData
        };
        SendSocketRequest_withoutinvoke(thisRequest);
    }
    #region Sends Request

    /// <summary>
    /// Sends at once on the current socketManager. Plain data wins if both fields are set, and a
    /// request with neither set is dropped without a log; every sender in this class sets only
    /// jsonDataToBeSend.
    /// </summary>
    private void SendSocketRequest_withoutinvoke(SocketRequest item)
    {
        // SEND PLAIN TEXT OR JSON DATA
        if (item.plainDataToBeSend != null)
        {
            socketManager.Socket.Emit(item.emitEvent, item.plainDataToBeSend);
            Debug.Log("sending Plain request " + item.requestDataStructure + "         event = " + item.emitEvent + "   Time = " + System.DateTime.Now);
        }
        else if (item.jsonDataToBeSend != null)
        {
            socketManager.Socket.Emit(item.emitEvent, item.jsonDataToBeSend);
            Debug.Log("sending Json request " + item.requestDataStructure + "          emitEvent   ==" + item.emitEvent+ "  Time = " + System.DateTime.Now);
        }
    }

    #endregion
    #region Debug And Checking Method
    public void PrintTotalSocketResponse()
    {
        Debug.Log("Response count = ");
    } //FOR CHECKING AND DEBUGGING
    #endregion
}
#endregion
