/*
 * Keeps one Socket.IO connection to the game server, turning incoming named events into
 * game-manager and UI calls and turning player actions into emitted JSON events. ReConnect builds
 * a fresh SocketManager, registers the event handlers and opens it; Connect, WaitForReconnect and
 * WaitAndCheckSocketState are the paths that call it. Incoming handlers serialize the event
 * arguments to a JSON array string, then either act on gamemanager_7updown directly or wrap the
 * text in a SocketResponse for HandleSocketResponse, which branches on the event type and the
 * current socketState. Outgoing requests fill a data object with the user id and the stored
 * tableId, serialize it, decode it back to an object tree and pass a SocketRequest to
 * SendSocketRequest. socketState and tableId are the shared state: the connect handler reads the
 * state to choose between joining a room and asking for match status, and the player object
 * payload sets the tableId that later requests carry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP.JSON;
using BestHTTP.SocketIO;
using BestHTTP.SocketIO.Events;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;

public class socket_controller_7updown : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and never cleared, so the component that ran Awake last is the one reached
    /// through this field.
    /// </summary>
    public static socket_controller_7updown instance;

    private const float RESPONSE_READ_DELAY = 0.2f;
    private const float REQUEST_SEND_DELAY = 0.2f;
    /// <summary>
    /// Replaced on every ReConnect call and null until the first one, which is why several callers
    /// check it for null before use.
    /// </summary>
    public SocketManager socketManager;
    /// <summary>
    /// Stays empty until a player object payload or SetTableId stores one; every table-scoped
    /// request copies whatever is here at send time, and ResetConnection does not clear it, so a
    /// reconnect can still name the table it dropped from.
    /// </summary>
    private string tableId = "";
    private string lastServerResponse = "";
    /// <summary>
    /// Serialized so it shows in the inspector; HandleSocketResponse reads it to decide what a
    /// connect or disconnect event means.
    /// </summary>
    [SerializeField]
    private SocketState socketState;
    private string lastSereverRequest;
    private int roundNo;
    /// <summary>
    /// True from the start of WaitAndCheckSocketState until one frame after it ends; RequestForRoom
    /// refuses to start a second copy while it is set.
    /// </summary>
    private bool isRunningSocketStateRoutine;
    /// <summary>
    /// Guards WaitForReconnect so that repeated disconnect events during one reconnect attempt do
    /// not start overlapping copies.
    /// </summary>
    private bool isProcedureRunning;
    /// <summary>
    /// Next free opponent slot while PlayGame walks the player list; reset to 0 for each player
    /// object and used after the loop to hide the slots left over.
    /// </summary>
    int j;
    
    /// <summary>
    /// Runs before Start, so the state is NULL when Start calls Connect; while the state is NULL a
    /// disconnect event does not trigger the reconnect procedure.
    /// </summary>
    void Awake()
    {
        instance = this;
        SetSocketState(SocketState.NULL);
    }
    
    /// <summary>
    /// Entry point for a fresh join or a manual reconnect; the state chosen here decides what the
    /// connect handler sends once the socket opens.
    /// </summary>
    public void Connect(bool isReconnecting = false)
    {
        // Must come before the state is set, because on a fresh connect ResetConnection itself
        // sets the state to NULL, which would otherwise overwrite Connecting.
        ResetConnection(isReconnecting);
        if (isReconnecting)
        {
            SetSocketState(SocketState.ReConnecting);
        }
        else
        {
            SetSocketState(SocketState.Connecting);
        }

        // Always builds a brand new manager; the old one, if any, is closed inside ReConnect.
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
    /// Central dispatcher for events that were wrapped as SocketResponse; an event type with no
    /// case below passes through without effect, and the same type can mean different things
    /// depending on socketState.
    /// </summary>
    private void HandleSocketResponse(SocketResponse item)
    {
        switch (item.eventType)
        {
            // A connect means different things by state: while ReConnecting it asks the server for
            // the current match using the stored tableId, while Connecting it joins a room, and in
            // any other state nothing is sent.
            case SocketEvetns_andrbhr.CONNECT:
                switch (socketState)
                {
                    case SocketState.ReConnecting:
                        RequestForMatchStatus();    
                        break;
                   
                    case SocketState.Connecting:
                        // The state moves off Connecting before the join is sent, so a later
                        // connect event in this state sends neither request.
                        SetSocketState(SocketState.WaitingForOpponent);
                        SendGameJoinRequest();
                        break;
                }

                break;

            case SocketEvetns_andrbhr.DISCONNECT:
                // NULL is the state set by Awake and by a non-reconnecting ResetConnection, so a
                // deliberate reset does not start the reconnect loop while any other state does.
                if (socketState != SocketState.NULL) StartReconnectProcedure();
                break;

            case SocketEvetns_andrbhr.PLAY_GAME:
                if (GetSocketState() == SocketState.ReConnecting)
                {
                    SetSocketState(SocketState.Game_Running);
                    InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage);
                }

                // The payload is the emitted arguments as an array, so [0] is the player list and
                // [0][0] its first entry, which supplies the table id.
                JsonData tableData = JsonMapper.ToObject(item.data);
                SetTableId(tableData[0][0]["tableId"].ToString(), 0);

                // Fills opponent slots in list order while skipping the local user, stopping at
                // six; slots above the count filled are then deactivated.
                int limit = 0;
                for (int i = 0; i < tableData[0].Count; i++)
                {
                    int id = int.Parse(tableData[0][i]["userId"].ToString());
                    if (GlobalGameManager.USER_ID != id && limit<6)
                    {
                        gamemanager_7updown.instance.players_opppent_profile[limit].set_player_data(tableData[0][i]["userName"].ToString(),tableData[0][i]["userId"].ToString());
                        limit++;
                    }

                    else if (GlobalGameManager.USER_ID != id)
                    {
                        UnityEngine.Random.Range(0, 5);
                    }
                }
                if (limit<6)
                {
                    for (int i=limit; i <6; i++)
                    {
                        gamemanager_7updown.instance.players_opppent_profile[i].gameObject.SetActive(false);
                    }
                }
                
                lastServerResponse = item.data;
                
                break;

            case SocketEvetns_andrbhr.place_bet_timer:
                // The first emitted value is read as whole seconds; for example [12] passes 12
                // with true, while [0] or a negative number passes the value with false.
                int time = Convert.ToInt32(JsonMapper.ToObject(item.data)[0].ToString());
                if (time > 0)
                {
                    gamemanager_7updown.instance.update_place_bet_timmer(time, true);
                }
                else
                {
                    gamemanager_7updown.instance.update_place_bet_timmer(time, false);
                }

                lastServerResponse = item.data;
                break;

            // Both event types are matched here only so that they are recognised; they change
            // nothing.
            case SocketEvetns_andrbhr.RECONNECT_ATTEMPT:
            case SocketEvetns_andrbhr.ON_TURN_CHANGE:

                break;
        }
    }
    
    /// <summary>
    /// Like the other wrappers below, serializes the arguments with LitJson so the data is a JSON
    /// array whose first element is the first value the server emitted.
    /// </summary>
    void JokerCardDetails(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("JokerCardDetails = " + data + "  Time = " + DateTime.Now);

        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.JOKER_CARD_DETAILS;
        response.data = data;
        
        HandleSocketResponse(response);
    }
    /// <summary>
    /// Emits leftFromTable with the user id and current tableId; it neither closes the socket nor
    /// changes socketState, so the connection stays as it was.
    /// </summary>
    public void LeaveTable()
    {
       
        ReconnectData data = new ReconnectData();
        
        data.userId = "" + GlobalGameManager.USER_ID;
        data.tableId = tableId;
        
        string requestDataStructure1 = JsonMapper.ToJson(data);
        // Decoding the LitJson text back into dictionaries and lists makes the emitted argument an
        // object tree rather than one quoted string; every request builder below uses the same
        // round trip.
        object json = Json.Decode(requestDataStructure1);

        SocketRequest item = new SocketRequest();
        item.emitEvent = "leftFromTable";
        item.plainDataToBeSend = null;
        item.jsonDataToBeSend = json;
        item.requestDataStructure = requestDataStructure1;
        
        SendSocketRequest(item);
    }

    /// <summary>
    /// Handles waitingCountdown by driving the bet timer directly, with the same rule as
    /// place_bet_timer: positive seconds pass true, zero or below pass false.
    /// </summary>
    void MatchCountDown(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("MatchCountDown = " + data + "  Time = " + DateTime.Now);

        int time = Convert.ToInt32(JsonMapper.ToObject(data)[0].ToString());
        if (time > 0)
        {
            gamemanager_7updown.instance.update_place_bet_timmer(time, true);
        }
        else
        {
            gamemanager_7updown.instance.update_place_bet_timmer(time, false);
        }
        
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.place_bet_timer;
        response.data = data;
    }

    /// <summary>
    /// Reads userId and winAmt from the first emitted object; Convert.ToInt32 on text such as
    /// "12.5" throws a FormatException, so both fields must arrive as whole numbers.
    /// </summary>
    void on_UpdateWinners(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.LogError("on_UpdateWinners = " + data + "  Time = " + DateTime.Now);

        JsonData jsonObject = JsonMapper.ToObject(data);

        int userid = Convert.ToInt32(jsonObject[0]["userId"].ToString());
        Debug.Log("userid = " + userid);

        int winamt = Convert.ToInt32(jsonObject[0]["winAmt"].ToString());
        gamemanager_7updown.instance.onWinner_Update(userid, winamt);
      
    }
    
    /// <summary>
    /// Expects the first argument to be a BestHTTP Error so its code can be read; the decision
    /// below is made on that code plus the serialized text.
    /// </summary>
    void OnError(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonConvert.SerializeObject(args);
        Debug.LogError("Disconnect error message = " + data);

        SocketIOErrors socketIOError = (args[0] as Error).Code;

        // Only an internal error whose text contains "Connection timed out" rebuilds the
        // connection; other internal errors, exceptions thrown in event handlers and server errors
        // are only logged.
        if (socketIOError == SocketIOErrors.Internal)
        {
            Debug.LogError("Internal error! Time = " + DateTime.Now);

            if (data.Contains("Connection timed out"))
            {
                ReConnect();
            }

        }
        else if (socketIOError == SocketIOErrors.User)
        {
            Debug.LogError("Exception in an event handler! Time = " + DateTime.Now);
        }
        else
        {
            Debug.LogError("server error! Time = " + DateTime.Now);
        }
    }

    void OnForceLeftResponseFound(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("OnForceLeftResponseFound = " + data + "  Time = " + DateTime.Now);

        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.ON_FORCE_LEFT_RESPONSE_FOUND;
        response.data = data;
        
        HandleSocketResponse(response);
    }

    void OnGameOverTimerFound(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("OnGameOverTimerFound = " + data + "  Time = " + DateTime.Now);

        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.GAME_OVER_COUNT_DOWN;
        response.data = data;
        
        HandleSocketResponse(response);
    }

    void OnGotTableResult(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("OnGotTableResult = " + data + "  Time = " + DateTime.Now);

        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.TABLE_RESULT;
        response.data = data;
        
        HandleSocketResponse(response);
    }

    void OnLastRoundResultFound(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("OnForceLeftResponseFound = " + data + "  Time = " + DateTime.Now);

        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.ON_LAST_ROUND_RESULT_FOUND;
        response.data = data;
        
        HandleSocketResponse(response);
    }

    void OnNextRoundTimerFound(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("OnNextRoundTimerFound = " + data + "  Time = " + DateTime.Now);

        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.NEXT_ROUND_COUNT_DOWN;
        response.data = data;
        
        HandleSocketResponse(response);
    }

    void OnPrivateRoomDetailsFound(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("OnPrivateRoomDetailsFound = " + data + "  Time = " + DateTime.Now);

        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.ON_PRIVATE_ROOM_DETAILS_FOUND;
        response.data = data;

        HandleSocketResponse(response);
    }

    /// <summary>
    /// Reads the bettor, amount and bet side as integers from the first emitted object and hands
    /// them to the game manager's coroutine.
    /// </summary>
    void OnPlacebetresponcefound(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("OnPlacebetresponcefound = " + data + "  Time = " + DateTime.Now);

        JsonData jsonObject = JsonMapper.ToObject(data);

        int userid = Convert.ToInt32(jsonObject[0]["userId"].ToString());
        Debug.Log("userid = " + userid);

        int betamount = Convert.ToInt32(jsonObject[0]["betAmt"].ToString());
        int type = Convert.ToInt32(jsonObject[0]["type"].ToString());

       
        // The coroutine is started on this component, so it is tied to this object's lifetime
        // rather than to the game manager's.
        StartCoroutine(gamemanager_7updown.instance.onplacebet(userid, betamount,type));


    }

    void onandar_card_recive(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("onandar_card_recive = " + data + "  Time = " + DateTime.Now);

        JsonData jsonObject = JsonMapper.ToObject(data);
        List<List<card_data_ab>> result = JsonConvert.DeserializeObject<List<List<card_data_ab>>>(data);

        if (result[0].Count > 0)
        {
            Debug.Log("andar card count = " + Convert.ToInt32(result[0][result[0].Count - 1].cardIndexNo.Split('.')[0]));

            int andarindex = Convert.ToInt32(result[0][result[0].Count - 1].cardIndexNo.Split('.')[0]);
            int andarcard = Convert.ToInt32(result[0][result[0].Count - 1].cardNo.Split('.')[0]);

        }
    }
    void onbahar_card_recive(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("onbahar_card_recive = " + data + "  Time = " + DateTime.Now);

        List<List<card_data_ab>> result = JsonConvert.DeserializeObject<List<List<card_data_ab>>>(data);

        if (result[0].Count > 0)
        {
            Debug.Log("bahar card count = " +
                      Convert.ToInt32(result[0][result[0].Count - 1].cardIndexNo.Split('.')[0]));

            int andarindex = Convert.ToInt32(result[0][result[0].Count - 1].cardIndexNo.Split('.')[0]);
            int andarcard = Convert.ToInt32(result[0][result[0].Count - 1].cardNo.Split('.')[0]);

        }
    }
    void onleaveUser(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("onleaveUser = " + data + "  Time = " + DateTime.Now);

        JsonData jsonObject = JsonMapper.ToObject(data);

    }
    void onupdateWinning(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.LogError("onupdateWinning = " + data + "  Time = " + DateTime.Now);

        JsonData jsonObject = JsonMapper.ToObject(data);

    }
    /// <summary>
    /// Expects the first argument to be a card object whose fields are numeric text; the part
    /// before the first dot is kept, so "3.0" becomes 3, and the index is lowered by one to
    /// zero-based, giving 2.
    /// </summary>
    void onupdateTrumpCard(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("onupdateTrumpCard = " + data + "  Time = " + DateTime.Now);

        JsonData jsonObject = JsonMapper.ToObject(data);

        List<card_data_ab> result = JsonConvert.DeserializeObject<List<card_data_ab>>(data);
        
        gamemanager_7updown.instance.settrumpcard(Convert.ToInt32(result[0].cardIndexNo.Split('.')[0])-1,Convert.ToInt32(result[0].cardNo.Split('.')[0]));
    }
    /// <summary>
    /// The payload is only logged; the reset itself is entirely up to the game manager.
    /// </summary>
    void onResetData(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("oNResetData = " + data + "  Time = " + DateTime.Now);

        gamemanager_7updown.instance.ResetData();

    }
    
    /// <summary>
    /// Expects the first argument to be an array of numbers; for example [[3,4]] passes {3, 4} to
    /// the dice result handler.
    /// </summary>
    void onDiceData(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("Dice Data = " + data + "  Time = " + DateTime.Now);

        List<float[]> List = JsonConvert.DeserializeObject<List<float[]>>(data);
        float[] slotindex =  List[0];
        
        gamemanager_7updown.instance.oNDICE_RESULT(slotindex);
        
    }

    void onlastWinnings(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("onlastWinnings = " + data + "  Time = " + DateTime.Now);

        JsonData jsonObject = JsonMapper.ToObject(data);

        List<List<last_history>> result = JsonConvert.DeserializeObject<List<List<last_history>>>(data);

        Debug.Log("data count = " + result[0].Count);

    }

    void onlastTrumpCards(Socket socket, Packet packet, params object[] args)
    {
    }

    void OnReconnect(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Reconnected Time = " + DateTime.Now);
    }

    void OnReconnectAttempt(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Enter in OnReconnectAttempt Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.RECONNECT_ATTEMPT;

        HandleSocketResponse(response);
    }

    void OnReconnected(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("OnReconnected = " + data + "  Time = " + DateTime.Now);

        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.OnReconnected;
        response.data = data;

        HandleSocketResponse(response);
    }

    void OnReconnectFailed(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("ReconnectFailed Time = " + DateTime.Now);
    }

    void OnReconnecting(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Reconnecting Time = " + DateTime.Now);
    }

    void OnReJoinSoccess(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("OnReJoinSoccess = " + data + "  Time = " + DateTime.Now);


    }

    void OnRematchDetailsFound(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("OnRematchDetailsFound = " + data + "  Time = " + DateTime.Now);

        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.ON_REMATCH_DETAILS_FOUND;
        response.data = data;
        HandleSocketResponse(response);
    }

    void OnRematchTimerFound(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("OnRematchTimerFound = " + data + "  Time = " + DateTime.Now);

        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.ON_REMATCH_TIMER_FOUND;
        response.data = data;

        HandleSocketResponse(response);
    }

    /// <summary>
    /// Routes the library's connect event into the dispatcher, where socketState picks joinRoom or
    /// userReconnect.
    /// </summary>
    void OnServerConnect(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Enter in OnServerConnect Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.CONNECT;

        HandleSocketResponse(response);
    }

    /// <summary>
    /// Routes the disconnect into the dispatcher, which starts the reconnect procedure unless the
    /// state is NULL.
    /// </summary>
    void OnServerDisconnect(Socket socket, Packet packet, params object[] args)
    {
       
        string data = JsonConvert.SerializeObject(args);
        Debug.Log("Enter in OnServerDisconnect "+data+"  Time = " + DateTime.Now);
        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.DISCONNECT;

        HandleSocketResponse(response);
    }

    void OnShowCardTimeFound(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("OnShowCardTimeChanged = " + data + "  Time = " + DateTime.Now);

        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.SHOW_CARD_TIME;
        response.data = data;

        HandleSocketResponse(response);
    }

    void OnTossDataFound(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("OnTossDataFound = " + data + "  Time = " + DateTime.Now);

        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.TOSS_DATA;
        response.data = data;

        HandleSocketResponse(response);
    }

    void OnTossTimerFound(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("OnTossTimerFound = " + data + "  Time = " + DateTime.Now);

        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.TOSS_TIMER;
        response.data = data;

        HandleSocketResponse(response);
    }

    void OnTurnChange(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("OnTurnChange = " + data + "  Time = " + DateTime.Now);

        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.ON_TURN_CHANGE;
        response.data = data;

        HandleSocketResponse(response);
    }

    void PlayerCountDown(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("PlayerCountDown = " + data + "  Time = " + DateTime.Now);

        SocketResponse response = new SocketResponse();
        response.eventType = SocketEvetns_andrbhr.PLAYER_TURN_COUNT_DOWN;
        response.data = data;

        HandleSocketResponse(response);
    }

    /// <summary>
    /// Handles playerObject directly: it stores the table id, fills up to six opponent slots,
    /// refreshes the local user's wallet figures and hides the opponent slots left unused.
    /// </summary>
    void PlayGame(Socket socket, Packet packet, params object[] args)
    {
        string data = JsonMapper.ToJson(args);
        Debug.Log("PlayGame = " + data + "  Time = " + DateTime.Now);

        SocketResponse item = new SocketResponse();
        item.eventType = SocketEvetns_andrbhr.PLAY_GAME;
        item.data = data;

        // Receiving the player object while ReConnecting is taken as proof the game is live again,
        // so the state becomes Game_Running and the reconnect message screen is removed when a UI
        // manager exists.
        if (GetSocketState() == SocketState.ReConnecting)
        {
            SetSocketState(SocketState.Game_Running);
            if (InGameUiManager.instance != null) InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage);
        }

        JsonData tableData = JsonMapper.ToObject(item.data);
        // Needs at least one entry in the list, since the table id is read from the first one.
        SetTableId(tableData[0][0]["tableId"].ToString(), 0);
        j = 0;

        // Example: five entries with the local user second fill slots 0 to 3 from entries 1, 3, 4
        // and 5, leaving j at 4 so slots 4 and 5 are hidden afterwards.
        for (int i = 0; i < tableData[0].Count; i++)
        {
            
            if (j < 6)
            { 
            int id = int.Parse(tableData[0][i]["userId"].ToString());
            if (GlobalGameManager.USER_ID != id && j<6)
            {
                gamemanager_7updown.instance.players_opppent_profile[j].set_player_data(tableData[0][i]["profilePic"].ToString(),tableData[0][i]["userName"].ToString(), tableData[0][i]["userId"].ToString(),j);
                j++;
            }

            else if (GlobalGameManager.USER_ID != id)
            {
                UnityEngine.Random.Range(0, 5);

            }
            else if (GlobalGameManager.USER_ID == id)
            {
                            // The local user's entry updates the stored personal details and the
                            // bonus coins, and the shown wallet total.
                            PlayerPersonalDetails playerPersonalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
                            playerPersonalDetails.mainWallet = tableData[0][i]["mainWallet"].ToString();
                            playerPersonalDetails.winWallet = tableData[0][i]["winWallet"].ToString();
                            playerPersonalDetails.bonusCoins = float.Parse(tableData[0][i]["bonus2"].ToString());
                            // gamePoints[0] holds main plus win wallet as text; for example
                            // "150.5" and "20" give "170.5".
                            playerPersonalDetails.gamePoints[0] = (float.Parse(playerPersonalDetails.mainWallet) + float.Parse(playerPersonalDetails.winWallet)).ToString();
                            GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails);
                            gamemanager_7updown.instance.onupdate_wallet_amount(float.Parse(tableData[0][i]["mainWallet"].ToString()) + float.Parse(tableData[0][i]["winWallet"].ToString()));
                        }
            }

                // This check runs outside the slot limit, so the local user's wallet is refreshed
                // even when the six opponent slots are already full.
                int id1 = int.Parse(tableData[0][i]["userId"].ToString());
                if (GlobalGameManager.USER_ID == id1)
                {
                    PlayerPersonalDetails playerPersonalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
                    playerPersonalDetails.mainWallet = tableData[0][i]["mainWallet"].ToString();
                    playerPersonalDetails.winWallet = tableData[0][i]["winWallet"].ToString();

                    playerPersonalDetails.gamePoints[0] = (float.Parse(playerPersonalDetails.mainWallet) + float.Parse(playerPersonalDetails.winWallet)).ToString();

                    GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails);

                    gamemanager_7updown.instance.onupdate_wallet_amount(float.Parse(tableData[0][i]["mainWallet"].ToString()) + float.Parse(tableData[0][i]["winWallet"].ToString()));
                }
        }
        // Any slot index from j up to 5 has no opponent in this payload and is deactivated.
        if (j < 6)
        {
            for (int i = j; i < 6; i++)
            {
                gamemanager_7updown.instance.players_opppent_profile[i].gameObject.SetActive(false);
            }
        }
    }
    public void PrintTotalSocketResponse() { Debug.Log("Response count = "); }

    /// <summary>
    /// Closes any previous manager and builds a new one; every handler must be registered on the
    /// new socket before Open, or events arriving right after the connection opens would have no
    /// listener.
    /// </summary>
    void ReConnect()
    {
        socketManager?.Close();

        // The library's own reconnection and auto-connect are off, so reconnecting is driven by
        // this class's coroutines and the connection opens only at the Open call below.
        SocketOptions options = new SocketOptions
        {
            Timeout = new TimeSpan(0, 0, 4),
            Reconnection = false,
            AutoConnect = false,
            ReconnectionDelayMax = new TimeSpan(0, 0, 4)
        };


        socketManager = new SocketManager(new Uri( "http://game-server.example:3007/socket.io/"), options);

        // Built-in connect, disconnect and error events, which feed the dispatcher and the error
        // handler.
        socketManager.Socket.On(SocketIOEventTypes.Connect, OnServerConnect);
        socketManager.Socket.On(SocketIOEventTypes.Disconnect, OnServerDisconnect);
        socketManager.Socket.On(SocketIOEventTypes.Error, OnError);
        
        // Reconnect-related events registered by name; their handlers only log.
        socketManager.Socket.On("reconnect", OnReconnect);
        socketManager.Socket.On("reconnecting", OnReconnecting);
        socketManager.Socket.On("reconnect_attempt", OnReconnectAttempt);
        socketManager.Socket.On("reconnect_failed", OnReconnectFailed);
        
        // Server event names on the left must match the server's emitted names exactly; each maps
        // to the handler that parses its payload.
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

        socketManager.Socket.On("winDiceNo", onDiceData);
        socketManager.Socket.On("resetData", onResetData);
        socketManager.Socket.On("updateWinning", onupdateWinning);
        socketManager.Socket.On("lastTrumpCards", onlastTrumpCards);
        socketManager.Socket.On("lastWinnings", onlastWinnings);
        socketManager.Socket.On("leaveUser", onleaveUser);

        socketManager.Socket.On("updateWinning", on_UpdateWinners);

        // Opened last, after all handlers are in place.
        socketManager.Open();
    }

    /// <summary>
    /// Emits oldMatchResult with the user id and current tableId.
    /// </summary>
    public void RequestForLastRoundResult()
    {
        GetRoundResults data = new GetRoundResults();
        
        data.userId = "" + GlobalGameManager.USER_ID;
        data.tableId = tableId;
        
        string requestDataStructure1 = JsonMapper.ToJson(data);
        object json = Json.Decode(requestDataStructure1);

        SocketRequest item = new SocketRequest();
        item.emitEvent = "oldMatchResult";

        item.plainDataToBeSend = null;                  
        item.jsonDataToBeSend = json;
        item.requestDataStructure = requestDataStructure1;
        
        SendSocketRequest(item);
    }

   

    /// <summary>
    /// Sent on connect while ReConnecting; it relies on tableId still holding the table the user
    /// dropped from.
    /// </summary>
    void RequestForMatchStatus()
    {
        ReconnectData data = new ReconnectData();
        
        data.userId = "" + GlobalGameManager.USER_ID;
        data.tableId = tableId;
        
        string requestDataStructure1 = JsonMapper.ToJson(data);
        object json = Json.Decode(requestDataStructure1);

        SocketRequest item = new SocketRequest();
        item.emitEvent = "userReconnect";
        item.plainDataToBeSend = null;
        item.jsonDataToBeSend = json;
        item.requestDataStructure = requestDataStructure1;
        
        SendSocketRequest(item);
    }

    /// <summary>
    /// A call while the room coroutine is already running is logged and dropped, not queued, so the
    /// caller's room code is lost.
    /// </summary>
    public void RequestForRoom(bool isJoiner, string roomCode)
    {
        if (isRunningSocketStateRoutine)
        {
            Debug.LogError("Cannot run same coroutine multiple times =  " + "WaitAndCheckSocketState ");
            return;
        }

        StartCoroutine(WaitAndCheckSocketState(isJoiner, roomCode));
    }

    /// <summary>
    /// Closes the socket only when it is open; on a fresh connect it also cancels pending Invoke
    /// calls scheduled by name for the dispatcher and the sender, and sets the state to NULL.
    /// </summary>
    public void ResetConnection(bool isReconnecting = false)
    {
        if (socketManager != null && socketManager.Socket.IsOpen)
        {
            socketManager.Close();
        }

        // A reconnect keeps the current state, so the connect handler can still see ReConnecting
        // and ask for match status.
        if (!isReconnecting)
        {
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
    /// Stamps the request with tableId and user id, then marks it as a card show when points are
    /// zero or below; for example point 0 sets isCard true and point 25 sets it false.
    /// </summary>
    public void SendAllCards(SendCardData sendCardRequest, bool isSendDropEvent)
    {
        sendCardRequest.tableId = tableId;
        sendCardRequest.userId = "" + GlobalGameManager.USER_ID;
        if (sendCardRequest.point <= 0)
        {
            sendCardRequest.isCard = true;
        }
        else
        {
            sendCardRequest.isCard = false;
        }
        string requestDataStructure = JsonMapper.ToJson(sendCardRequest);
        object json = Json.Decode(requestDataStructure);

        SocketRequest item = new SocketRequest();

        // The same payload goes out as dropRound or sendShowCards depending on the flag.
        if (isSendDropEvent)
        {
            item.emitEvent = "dropRound";
        }
        else
        {
            item.emitEvent = "sendShowCards";
        }

        item.plainDataToBeSend = null;
        item.jsonDataToBeSend = json;
        item.requestDataStructure = requestDataStructure;
        
        SendSocketRequest(item);
    }

    /// <summary>
    /// This request carries the user id as senderId rather than userId.
    /// </summary>
    public void SendBotCardPoints(BotsCardData sendCardRequest)
    {
        sendCardRequest.tableId = tableId;
        sendCardRequest.senderId = "" + GlobalGameManager.USER_ID;

        string requestDataStructure = JsonMapper.ToJson(sendCardRequest);
        object json = Json.Decode(requestDataStructure);

        SocketRequest item = new SocketRequest();
        item.emitEvent = "getBotPoints";

        item.plainDataToBeSend = null;
        item.jsonDataToBeSend = json;
        item.requestDataStructure = requestDataStructure;
        
        SendSocketRequest(item);
    }

    /// <summary>
    /// Builds the dropCard payload from the card dropped plus the hand and its groups.
    /// </summary>
    public void SendCardDropRequest(ServerCardObject cardObject, SendCardData cardData)
    {
        CardDropData data = new CardDropData();

        // Zero or negative points are replaced by 2 before sending, so a point of -1 is sent as
        // "2".
        if (cardData.point <= 0)
        {
            cardData.point = 2;
        }
        
        data.userId = "" + GlobalGameManager.USER_ID;
        data.tableId = tableId;
        data.card = cardObject;
        data.cardPoint = "" + cardData.point;
        data.userCards = cardData.cards;
        data.cardGroup = cardData.cardGroup;

        string requestDataStructure1 = JsonMapper.ToJson(data);
        object json = Json.Decode(requestDataStructure1);

        SocketRequest item = new SocketRequest();
        item.emitEvent = "dropCard";

        item.plainDataToBeSend = null;
        item.jsonDataToBeSend = json;
        item.requestDataStructure = requestDataStructure1;
        

        SendSocketRequest(item);
    }

    /// <summary>
    /// Maps the pile the card was taken from to the server's wording: DiscardedCard sends
    /// "openCard" and WastedCard sends "nextcard"; any other card type leaves cardThrow unset.
    /// </summary>
    public void SendCardGetRequest(ServerCardObject cardObject, CardType cardType)
    {
        CardGetData item = new CardGetData();
        item.getcard = cardObject;
        item.userId = "" + GlobalGameManager.USER_ID;
        item.tableId = tableId;

        if (cardType == CardType.DiscardedCard)
        {
            item.cardThrow = "openCard";
        }
        else if (cardType == CardType.WastedCard)
        {
            item.cardThrow = "nextcard";
        }

        string requestDataStructure = JsonMapper.ToJson(item);
        object json = Json.Decode(requestDataStructure);

        SocketRequest sendItem = new SocketRequest();
        sendItem.emitEvent = "getCard";

        sendItem.plainDataToBeSend = null;
        sendItem.jsonDataToBeSend = json;
        sendItem.requestDataStructure = requestDataStructure;

        SendSocketRequest(sendItem);
    }

    /// <summary>
    /// A call with exactly three arguments binds to the three-parameter overload below rather than
    /// this one, because C# prefers the candidate that needs no default arguments, so only callers
    /// passing an emoji index reach this version.
    /// </summary>
    public void SendChatMessage(int receiverId, string title, string desc, string emojiIndex = "")
    {
        SendMessageData data = new SendMessageData();
        
        data.from = "" + GlobalGameManager.USER_ID;
        data.to = "" + receiverId;
        data.title = title;
        data.desc = desc;
        data.tableId = tableId;
        data.emojiIndex = emojiIndex;
        
        string requestDataStructure1 = JsonMapper.ToJson(data);
        object json = Json.Decode(requestDataStructure1);

        SocketRequest item = new SocketRequest();
        item.emitEvent = "sendMessage";

        item.plainDataToBeSend = null;
        item.jsonDataToBeSend = json;
        item.requestDataStructure = requestDataStructure1;
        

        SendSocketRequest(item);
    }

    /// <summary>
    /// Sends the same sendMessage payload without setting emojiIndex.
    /// </summary>
    public void SendChatMessage(int receiverId, string title, string desc)
    {
        SendMessageData data = new SendMessageData();
        
        data.from = "" + GlobalGameManager.USER_ID;
        data.to = "" + receiverId;
        data.title = title;
        data.desc = desc;
        data.tableId = tableId;
        
        string requestDataStructure1 = JsonMapper.ToJson(data);
        object json = Json.Decode(requestDataStructure1);

        SocketRequest item = new SocketRequest();
        item.emitEvent = "sendMessage";

        item.plainDataToBeSend = null;
        item.jsonDataToBeSend = json;
        item.requestDataStructure = requestDataStructure1;
        

        SendSocketRequest(item);
    }

    /// <summary>
    /// Emits getDiscardDetails with the user id and current tableId.
    /// </summary>
    public void SendDiscardedCardDataRequest()
    {
        ReconnectData data = new ReconnectData();

        data.userId = "" + GlobalGameManager.USER_ID;
        data.tableId = tableId;

        string requestDataStructure1 = JsonMapper.ToJson(data);
        object json = Json.Decode(requestDataStructure1);

        SocketRequest item = new SocketRequest();
        item.emitEvent = "getDiscardDetails";

        item.plainDataToBeSend = null;
        item.jsonDataToBeSend = json;
        item.requestDataStructure = requestDataStructure1;
        

        SendSocketRequest(item);
    }

    /// <summary>
    /// Carries only the user id; no tableId is sent, and the table id is taken later from the
    /// player object payload.
    /// </summary>
    public void SendGameJoinRequest()
    {
        JoiningRequestData data = new JoiningRequestData();

        data.userId = "" + GlobalGameManager.USER_ID;

        string requestDataStructure = JsonMapper.ToJson(data);
        object json = Json.Decode(requestDataStructure);
        Debug.Log("Sending Joining request");

        SocketRequest item = new SocketRequest();
        item.emitEvent = "joinRoom";

        item.plainDataToBeSend = null;
        item.jsonDataToBeSend = json;
        item.requestDataStructure = requestDataStructure;
        
        SendSocketRequest(item);
    }

    /// <summary>
    /// The amount and bet type are passed on as the caller's text without checks or conversion.
    /// </summary>
    public void Place_bet(string betamount,string type)
    {
        Place_bet_andar_bahar data = new Place_bet_andar_bahar();

        data.userId = "" + GlobalGameManager.USER_ID;
        data.betamt = betamount;
        data.bettype = type;
        data.tableId = tableId;

        string requestDataStructure = JsonMapper.ToJson(data);
        object json = Json.Decode(requestDataStructure);
        Debug.Log("Sending setting bet request");

        SocketRequest item = new SocketRequest();
        item.emitEvent = "placingBet";

        item.plainDataToBeSend = null;
        item.jsonDataToBeSend = json;
        item.requestDataStructure = requestDataStructure;

        SendSocketRequest(item);
    }

    /// <summary>
    /// The caller's data is sent as given; no user or table id is filled in here.
    /// </summary>
    public void SendPrivateTableJoinRequest(JoinPrivateTableData data)
    {
        string requestDataStructure1 = JsonMapper.ToJson(data);
        object json = Json.Decode(requestDataStructure1);

        SocketRequest item = new SocketRequest();
        item.emitEvent = "joinPrivateRoom";

        item.plainDataToBeSend = null;
        item.jsonDataToBeSend = json;
        item.requestDataStructure = requestDataStructure1;
        
        SendSocketRequest(item);
    }

    /// <summary>
    /// The points value is sent as text alongside the user and table ids.
    /// </summary>
    public void SendRejoinRequest(int point)
    {
        RejoinData data = new RejoinData();

        data.userId = "" + GlobalGameManager.USER_ID;
        data.tableId = tableId;
        data.points = "" + point;

        string requestDataStructure1 = JsonMapper.ToJson(data);
        object json = Json.Decode(requestDataStructure1);

        SocketRequest item = new SocketRequest();
        item.emitEvent = "userReJoin";

        item.plainDataToBeSend = null;
        item.jsonDataToBeSend = json;
        item.requestDataStructure = requestDataStructure1;
        

        SendSocketRequest(item);
    }

    public void SendReMatchRequest()
    {
        ReconnectData data = new ReconnectData();
        
        data.userId = "" + GlobalGameManager.USER_ID;
        data.tableId = tableId;
        
        string requestDataStructure1 = JsonMapper.ToJson(data);
        object json = Json.Decode(requestDataStructure1);

        SocketRequest item = new SocketRequest();
        item.emitEvent = "reMatch";

        item.plainDataToBeSend = null;
        item.jsonDataToBeSend = json;
        item.requestDataStructure = requestDataStructure1;
        
        SendSocketRequest(item);
    }

    public void SendShowCardRequest()
    {
        ReconnectData data = new ReconnectData();

        data.userId = "" + GlobalGameManager.USER_ID;
        data.tableId = tableId;

        string requestDataStructure1 = JsonMapper.ToJson(data);
        object json = Json.Decode(requestDataStructure1);

        SocketRequest item = new SocketRequest();
        item.emitEvent = "showCards";

        item.plainDataToBeSend = null;
        item.jsonDataToBeSend = json;
        item.requestDataStructure = requestDataStructure1;
        

        SendSocketRequest(item);
    }

    /// <summary>
    /// Plain data wins when both fields are set; when both are null nothing is emitted or logged.
    /// socketManager must already exist, so ReConnect has to have run before any request.
    /// </summary>
    void SendSocketRequest(SocketRequest item)
    {
        if (item.plainDataToBeSend != null)
        {
            socketManager.Socket.Emit(item.emitEvent, new object[] {item.plainDataToBeSend});
            Debug.Log("sending Plain request " + item.requestDataStructure + "         event = " + item.emitEvent + "   Time = " +
                      DateTime.Now);
        }
        else if (item.jsonDataToBeSend != null)
        {
            socketManager.Socket.Emit(item.emitEvent, new object[] {item.jsonDataToBeSend});
            Debug.Log("sending Json request " + item.requestDataStructure + "          emitEvent   ==" + item.emitEvent +
                      "  Time = " + DateTime.Now);
        }
    }

    public void SendSplitRequest()
    {
        ReconnectData data = new ReconnectData();

        data.userId = "" + GlobalGameManager.USER_ID;
        data.tableId = tableId;

        string requestDataStructure1 = JsonMapper.ToJson(data);
        object json = Json.Decode(requestDataStructure1);

        SocketRequest item = new SocketRequest();
        item.emitEvent = "splitRequest";

        item.plainDataToBeSend = null;
        item.jsonDataToBeSend = json;
        item.requestDataStructure = requestDataStructure1;
        

        SendSocketRequest(item);
    }

    /// <summary>
    /// Builds joinTournament from the stored room details; a null remaining time is sent as an
    /// empty string.
    /// </summary>
    public void SendTournamentJoinRequest()
    {
        TournamentJoinRequest data = new TournamentJoinRequest();
        var roomDetails = GlobalGameManager.instance.GetRoomDetails();

        data.userId = "" + GlobalGameManager.USER_ID;
        data.tournamentId = roomDetails.roomId;
        data.currentRound = "" + roomDetails.currentRound;
        data.waitingTime = roomDetails.tournamentRemainingTime == null ? "" : roomDetails.tournamentRemainingTime ;

        
        string requestDataStructure1 = JsonMapper.ToJson(data);
        object json = Json.Decode(requestDataStructure1);

        SocketRequest item = new SocketRequest();
        item.emitEvent = "joinTournament";

        item.plainDataToBeSend = null;
        item.jsonDataToBeSend = json;
        item.requestDataStructure = requestDataStructure1;
        
        SendSocketRequest(item);
    }

    public void SetSocketState(SocketState state)
    {
        socketState = state;
    }

    public void SetTableId(string id, int roundNoToSet)
    {
        tableId = id;
    }

    /// <summary>
    /// Connects straight away and starts the internet watchdog, which runs for as long as this
    /// component runs coroutines.
    /// </summary>
    void Start()
    {
        Connect();
        StartCoroutine(WaitAndCheckInternetConnection());

        
    }

    /// <summary>
    /// Only one reconnect procedure runs at a time; later disconnects during it are ignored.
    /// </summary>
    void StartReconnectProcedure()
    {
        if (!isProcedureRunning)
        {
            StartCoroutine(WaitForReconnect());
        }
    }

    void Update()
    {
        // Pressing J requests the last round result.
        if (Input.GetKeyDown(KeyCode.J))
        {
            RequestForLastRoundResult();
        }
    }
    
    /// <summary>
    /// Every 3 seconds, and only while the game is running, closes the socket when the internet
    /// check reports no connection.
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
    /// Waits for an open socket, checking up to 30 times 2 seconds apart, then sends one room
    /// request and stops; if the socket never opens, nothing is sent.
    /// </summary>
    IEnumerator WaitAndCheckSocketState(bool isJoiner, string roomCode)
    {
        isRunningSocketStateRoutine = true;

        for (int i = 0; i < 30;)
        {
            // i only counts failed checks, so the loop ends on the 30th failure or at the first
            // open socket.
            if (socketManager == null || !socketManager.Socket.IsOpen)
            {
                i++;

                // i is raised before this test, so the connection is rebuilt on the 10th, 20th and
                // 30th failed check, roughly every 20 seconds.
                if (i % 10 == 0)
                {
                    ReConnect();
                }

                yield return new WaitForSeconds(2);
            }
            else
            {
                // A creator sends createPrivateRoom built from the stored room details, while a
                // joiner sends getPrivateRoomDetails with the code it was given.
                if (!isJoiner)
                {
                    RoomCodeRequestData data = new RoomCodeRequestData();
                    var roomDetails = GlobalGameManager.instance.GetRoomDetails();
                    data.userId = "" + GlobalGameManager.USER_ID;
                    data.players = roomDetails.playersCount;
                    data.roomId = roomDetails.roomId;
                    data.value = roomDetails.values;
                    data.pointvalue = roomDetails.values;
                       

                    // Each game type sets the same word for valueType and gameType; a type other
                    // than these three leaves both fields unset.
                    if (GlobalGameManager.instance.GetRoomDetails().gameType == GameType.POINT)
                    {
                        data.valueType = "Point";
                        data.gameType = "Point";
                    }
                    if (GlobalGameManager.instance.GetRoomDetails().gameType == GameType.POOL)
                    {
                        data.valueType = "Pool";
                        data.gameType = "Pool";
                    }
                    if (GlobalGameManager.instance.GetRoomDetails().gameType == GameType.BEST_OF)
                    {
                        data.valueType = "Bestof";
                        data.gameType = "Bestof";
                    }
                    data.valueSubType = roomDetails.gameOrPoint.ToString();
                    data.gameOrpoint = roomDetails.gameOrPoint;
                    // Coins come from the stored gamePoints[0], which PlayGame keeps as main plus
                    // win wallet.
                    data.coins = GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0];
                    data.ispractice = "0";
                    data.adminCommission = "10";
                    data.userName = GlobalGameManager.instance.GetPlayerPersonalDetails().userName;
                    string requestDataStructure = JsonMapper.ToJson(data);
                    object json = Json.Decode(requestDataStructure);

                    SocketRequest item = new SocketRequest();
                    item.emitEvent = "createPrivateRoom";

                    item.plainDataToBeSend = null;
                    item.jsonDataToBeSend = json;
                    item.requestDataStructure = requestDataStructure;

                    SendSocketRequest(item);
                }
                else
                {
                   
                      var data1 = new JoinRoomCodeRequestData()
                    {
                        tableId = roomCode,
                        userId = "" + GlobalGameManager.USER_ID,
                        coins = GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0],
                        userName = GlobalGameManager.instance.GetPlayerPersonalDetails().userName
                      };
                    string requestDataStructure1 = JsonMapper.ToJson(data1);
                    object json = Json.Decode(requestDataStructure1);

                    SocketRequest item = new SocketRequest();
                    item.emitEvent = "getPrivateRoomDetails";

                    item.plainDataToBeSend = null;
                    item.jsonDataToBeSend = json;
                    item.requestDataStructure = requestDataStructure1;

                    SendSocketRequest(item);
                }

                // Leaves the loop after one send, so each call sends at most one room request.
                break;
            }
        }
        
        // The guard is cleared one frame after the request, so a RequestForRoom made within that
        // frame is still refused.
        yield return new WaitForEndOfFrame();
        isRunningSocketStateRoutine = false;
    }

    /// <summary>
    /// Shows the reconnect message, sets ReConnecting so the connect handler sends userReconnect,
    /// and rebuilds the connection; it then checks once a second for up to 30 seconds.
    /// </summary>
    IEnumerator WaitForReconnect()
    {
        isProcedureRunning = true;

        if (InGameUiManager.instance != null)
        {
            InGameUiManager.instance.ShowMessage(
                "Poor Network connection, Please check your internet connection", null);
            InGameUiManager.instance.ShowSocketMessage("ReConnecting");
        }
        SetSocketState(SocketState.ReConnecting);
        ReConnect();

        for (int i = 0; i < 30; i++)
        {
            yield return new WaitForSeconds(1);
            // socketManager is non-null here because ReConnect assigned it just before the loop.
            if (socketManager.Socket.IsOpen)
            {
                i = 100; // will exit out the loop
                break;
            }
            else
            {
                // The first check has i equal to 0, so a closed socket is rebuilt after 1 second
                // and then after 6, 11, 16, 21 and 26 seconds.
                if (i % 5 == 0)
                {
                    ReConnect();
                }
            }
        }

        // After 30 failed checks the reconnect screen is replaced by a prompt: Retry starts this
        // procedure again and Cancel leaves for the main menu.
        if (!socketManager.Socket.IsOpen && InGameUiManager.instance != null)
        {
            InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage);
            InGameUiManager.instance.ShowMessage(
                "ReConnect Attempt failed, please check your network connection", () =>
                    {
                        StartCoroutine(WaitForReconnect());
                    }, () =>
                    {
                        InGameUiManager.instance.GoToMainMenu(false);
                    },
                "Retry", "Cancel");
        }

        // Cleared even after a failure prompt is shown, so the Retry callback, which runs later,
        // can start a new procedure.
        isProcedureRunning = false;
    }
     
    /// <summary>
    /// Event kind plus the raw JSON array text of the emitted arguments, as passed to
    /// HandleSocketResponse.
    /// </summary>
    public class SocketResponse
    {
        public SocketEvetns_andrbhr eventType;
        public string data;
    }
    /// <summary>
    /// Tags for wrapped events; HandleSocketResponse switches on them, and the same tag can be
    /// produced by more than one handler.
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
   /// Card fields arrive as numeric text; callers keep only the part before the first dot before
   /// converting to an integer.
   /// </summary>
   public class card_data_ab
    {
        public string cardIndexNo;
        public string cardNo;

    }
    /// <summary>
    /// One entry of the lastWinnings list, deserialized from the first emitted argument.
    /// </summary>
    public class last_history
    {
        public string isAndar;

    }
    public class last_Trump_history
    {
        public card_data_ab lastTrump;
    }

}
