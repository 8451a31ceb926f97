/*
 * Runs the game's Socket.IO link as a singleton for online and tournament matches, using two FIFO
 * queues that timers drain every 0.2 seconds. Library callbacks turn server events into
 * SocketResponse entries. HandleSocketResponse reads them one per tick and routes each to the
 * in-game, menu or private-room managers. Outgoing calls build JSON payloads into SocketRequest
 * entries, which SendSocketRequest emits one per tick. A SocketState value decides what a fresh
 * connection does: join a room, or ask for the match status when reconnecting. The join-request
 * and pending-match events are handled directly in their callbacks instead of going through the
 * queue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP.SocketIO;
using UnityEngine;
using BestHTTP.JSON;
using BestHTTP.SocketIO.Events;
using LitJson;


namespace Ludo2
{
    /// <summary>
    /// Lives on a scene object and is reached through the static instance. Callers must go through
    /// Connect, not ReConnect alone, to start the two queue pumps. After ResetConnection they stay
    /// stopped until Connect runs again.
    /// </summary>
    public class SocketController : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake only for online-style modes. In computer or local-player matches the
        /// object is destroyed and this stays at whatever it held before, possibly null.
        /// </summary>
        public static SocketController instance = null;

        /// <summary>
        /// Both pumps fire every 0.2 seconds and each handles at most one entry per tick. At most 5
        /// responses and 5 requests go through per second. A burst of 10 queued requests takes
        /// about 2 seconds to drain.
        /// </summary>
        private const float RESPONSE_READ_DELAY = 0.2f, REQUEST_SEND_DELAY = 0.2f;

        /// <summary>
        /// Filled by the socket event callbacks and drained from index 0 by HandleSocketResponse,
        /// so server events are processed in arrival order.
        /// </summary>
        private List<SocketResponse> socketResponse = new List<SocketResponse>();
        private List<SocketRequest> socketRequest = new List<SocketRequest>();

        /// <summary>
        /// Written only through SetTableId. It is copied into the dice, token-move, chat and
        /// userReconnect payloads, so those requests carry an empty table id until SetTableId runs.
        /// </summary>
        private string TABLE_ID = "";

        /// <summary>
        /// Sent as both playerType and type in every join, dice, move, chat and reconnect payload.
        /// </summary>
        private const string PLAYER_TYPE = "Real";

        /// <summary>
        /// Replaced on every ReConnect call. Code holding an older reference would talk to a closed
        /// manager.
        /// </summary>
        private SocketManager socketManager;
        /// <summary>
        /// Serialized so the current state shows in the Unity inspector. It is changed only through
        /// SetSocketState.
        /// </summary>
        [SerializeField]
        private SocketState socketState;

        /// <summary>
        /// Raised by SetTableId with the new id, only for a non-empty id outside computer mode.
        /// </summary>
        public delegate void OnTableIDFound(string tableID);
        public static event OnTableIDFound OnTableIDFOundEvent;
        /// <summary>
        /// Replaced wholesale each time a getPendingMatches response arrives. It starts as an empty
        /// list.
        /// </summary>
        public List<pending_private_room_data> pendingprivatematchplayers=new List<pending_private_room_data>();
        /// <summary>
        /// Filled from the live socket when the CONNECT response is handled. It is sent as
        /// senderSocketId in join requests, so it stays empty until the first connection has been
        /// processed.
        /// </summary>
        public string socket_id;
        /// <summary>
        /// Keeps this component only when the match is neither COMPUTER nor LOCAL_PLAYER. Offline
        /// modes get no socket object at all.
        /// </summary>
        private void Awake()
        {
            if (GlobalGameManager.instance.GetMatchDetails().gameMode != GameMode.COMPUTER && GlobalGameManager.instance.GetMatchDetails().gameMode != GameMode.LOCAL_PLAYER)
            {
                instance = this;
            }
            else
            {
                Destroy(gameObject);
            }

        }



        /// <summary>
        /// Order matters here. The stored table id must be in place before Connect, so that a
        /// reconnect-on-start userReconnect payload carries it. The state is reset to NULL before
        /// Connect moves it to Connecting.
        /// </summary>
        private void Start()
        {
            // When a previous table was found, the CONNECT handler later sends userReconnect
            // instead of a join request and clears this flag.
            if (GlobalGameManager.isPreviousMatchTableFound)
            {
                SetTableId(GlobalGameManager.instance.GetMatchDetails().tableId);
                
            }
            SetSocketState(SocketState.NULL);
            Connect();

            // Starts the endless internet check that closes the socket while a game is running
            // offline.
            StartCoroutine(WaitAndCheckInternetConnection());
        }

        /// <summary>
        /// Sets the Connecting state and starts both queue pumps. The IsInvoking checks mean
        /// repeated calls never stack extra timers. It then opens a fresh socket.
        /// </summary>
        public void Connect()
        {
            Debug.Log("start connect");
            SetSocketState(SocketState.Connecting);
            // InvokeRepeating goes by method name, so renaming HandleSocketResponse or
            // SendSocketRequest silently stops the pumps.
            if (!IsInvoking("HandleSocketResponse"))
                InvokeRepeating("HandleSocketResponse", RESPONSE_READ_DELAY, RESPONSE_READ_DELAY);
            if (!IsInvoking("SendSocketRequest"))
                InvokeRepeating("SendSocketRequest", REQUEST_SEND_DELAY, REQUEST_SEND_DELAY);
            ReConnect();
           
         
        }

        /// <summary>
        /// Builds a brand-new SocketManager each time. Callbacks are registered on that new socket
        /// only, so every event name must be listed here to keep receiving it after a reconnect.
        /// </summary>
        public void ReConnect()
        {
            Debug.Log("callingreconnect");
            // Closes the previous manager if one exists. WaitForReconnect nulls the field first,
            // so on that path the old manager is not closed here.
            if (this.socketManager != null)
                this.socketManager.Close();
            this.socketManager = null;
            SocketOptions options = new SocketOptions();
            // With a 4 second timeout, built-in reconnection off and AutoConnect off, the socket
            // connects only through the explicit Open call below. Retries come from
            // WaitForReconnect, not from the library.
            options.Timeout = new TimeSpan(0, 0, 4);
            options.Reconnection = false;
            options.AutoConnect = false;
            options.ReconnectionDelayMax = new TimeSpan(0, 0, 4);
            // Tournament matches use a separate server endpoint and every other online mode uses
            // the standard one.
            if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.TOURNAMENT)
                socketManager = new SocketManager(new Uri("http://203.0.113.10:3003/socket.io/"), options);
            else
            socketManager = new SocketManager(new Uri("http://game-server.example:3002/socket.io/"), options);
            // Connect, Disconnect and reconnect_attempt callbacks only enqueue a marker. The state
            // logic runs later in HandleSocketResponse.
            socketManager.Socket.On(SocketIOEventTypes.Connect, OnServerConnect);

            socketManager.Socket.On(SocketIOEventTypes.Disconnect, OnServerDisconnect);

            socketManager.Socket.On(SocketIOEventTypes.Error, OnError);

            socketManager.Socket.On("reconnect", OnReconnect);

            socketManager.Socket.On("reconnecting", OnReconnecting);

            socketManager.Socket.On("reconnect_attempt", OnReconnectAttempt);

            socketManager.Socket.On("reconnect_failed", OnReconnectFailed);

            // The following game events are all serialized and queued, apart from
            // roomRoundWaiting, which updates the timer label right away.
            socketManager.Socket.On("playerObject", PlayGame);

            socketManager.Socket.On("singlePlayerObj", SinglePlayerObject);

            socketManager.Socket.On("startRoundWaiting", StartMatchCountDown);

            socketManager.Socket.On("rollDiceTimer", RollDiceCountDown);

            socketManager.Socket.On("diceResult", OnDiceResultFound);

            socketManager.Socket.On("moveTokenResult", OnTokenMoveEventFound);

            socketManager.Socket.On("userReconnectMsg", OnReconnected);

            socketManager.Socket.On("sendMessage", OnMessageFound);

            socketManager.Socket.On("getPrivateRoomDetails", OnRoomDetailsFound);

            socketManager.Socket.On("isBotWinner", IsBotWinner);

            socketManager.Socket.On("onlinePlayerCount", OnPlayerCount);

            socketManager.Socket.On("sessionMessage", OnSessionMessageFound);
            // These four handlers act inside the callback without using the response queue.
            socketManager.Socket.On("getPendingMatches", getpendingmatches_responce_on);
            socketManager.Socket.On("receiveJoinRequest", OnreceiveJoinRequest);
            socketManager.Socket.On("approveJoinRequest", OnapproveJoinRequest);
            socketManager.Socket.On("roomRoundWaiting", ontime_responce_found_remining);

            
            Debug.Log("open calling start");
            // Must come after all On registrations so that no early event arrives before its
            // handler exists.
            socketManager.Open();
        }
        /// <summary>
        /// Clears Request_show_window before queuing, so later CONNECT handling will not request
        /// pending matches again. With the playwithfrindnotification flag still false, the reply is
        /// shown on the pending screen.
        /// </summary>
        public void getPendingMatches_send_emit()
        {
            GlobalGameManager.instance.Request_show_window = false;
            Debug.Log("Get Pending matches emit start");
            // Builds the payload by string concatenation. A userId of 7 gives {"userId":"7"},
            // which Json.Decode turns into an object the socket can emit.
            string jsonData = "{\"userId\":\"" + GlobalGameManager.instance.GetPlayerPersonalDetails().userId +  "\"}";
            object jsonObject = Json.Decode(jsonData);

            SocketRequest socketRequestData = new SocketRequest();
            socketRequestData.emitEvent = "getPendingMatches";
            socketRequestData.plainDataToBeSend = null;
            socketRequestData.jsonDataToBeSend = jsonObject;
            socketRequestData.requestDataStructure = jsonData;
            socketRequest.Add(socketRequestData);
            Debug.Log("Get Pending matches emit end");
        }
        /// <summary>
        /// Same request as getPendingMatches_send_emit, but it sets playwithfrindnotification. The
        /// reply handler then sends join requests to players at the current table instead of
        /// showing the pending screen.
        /// </summary>
        public void getPendingMatches_send_emit_from_playwithfriend()
        {
            GlobalGameManager.instance.playwithfrindnotification = true;
            Debug.Log("Get Pending matches emit start");
            string jsonData = "{\"userId\":\"" + GlobalGameManager.instance.GetPlayerPersonalDetails().userId +  "\"}";
            object jsonObject = Json.Decode(jsonData);

            SocketRequest socketRequestData = new SocketRequest();
            socketRequestData.emitEvent = "getPendingMatches";
            socketRequestData.plainDataToBeSend = null;
            socketRequestData.jsonDataToBeSend = jsonObject;
            socketRequestData.requestDataStructure = jsonData;
            socketRequest.Add(socketRequestData);
            Debug.Log("Get Pending matches emit end");
        }
        #region READING REQUEST
        /// <summary>
        /// Handles at most one queued event per 0.2 second tick. CONNECT runs the state machine,
        /// DISCONNECT starts the reconnect procedure, and game events go to InGameManager or
        /// PlayWithFriendsModeManager. Event types with no case, or with an empty case, are dropped
        /// after logging.
        /// </summary>
        private void HandleSocketResponse()
        {
            if (socketResponse.Count > 0)
            {
                SocketResponse response = socketResponse[0];
                socketResponse.RemoveAt(0);

                Debug.Log("---------Handling ServerResponse = " + response.eventType + "  socketState = " + socketState + "   data = " + response.data);

                switch (response.eventType)
                {
                    case SocketEvetns.RECONNECT_ATTEMPT:
                        break;
                    // Runs on every successful connect, including reconnects. It refreshes
                    // socket_id first because join and approve payloads use it.
                    case SocketEvetns.CONNECT:
                        Debug.Log("calling get pending matches");
                        socket_id = socketManager.Socket.Id;
                            // Still true only if no pending-matches request has gone out yet. The
                            // emit call clears it.
                            if(GlobalGameManager.instance.Request_show_window) { getPendingMatches_send_emit();
                        }
                        Debug.Log("calling get pending socket state   = " + GetSocketState());
                        
                        switch (GetSocketState())
                        {
                            // First connect of a session moves to WaitingForOpponent. A known
                            // previous table leads to userReconnect and clears the flag so it
                            // happens once. ONLINE and TOURNAMENT modes send joinRoom or
                            // joinTournament. Any other mode sends nothing here.
                            case SocketState.Connecting:
                                SetSocketState(SocketState.WaitingForOpponent);
                                socket_id = socketManager.Socket.Id;
                                    Debug.Log("calling get pending matches set matches = "+ socket_id);
                                if (GlobalGameManager.isPreviousMatchTableFound)
                                {
                                    RequestForMatchStatus();
                                    GlobalGameManager.isPreviousMatchTableFound = false;
                                    break;
                                }
                                else if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.ONLINE || GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.TOURNAMENT)
                                {
                                    SendJoiningRequest();
                                    
                                        break;

                                }

                                    break;

                            // A connect that follows WaitForReconnect asks the server for this
                            // table's current state. The reply comes back as playerObject and
                            // userReconnectMsg.
                            case SocketState.ReConnecting:
                                RequestForMatchStatus();
                                break;
                            // Connects in any other state only remove the socket status screen.
                            default:
                                InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage);
                                break;
                        }
                        break;
                    case SocketEvetns.DISCONNECT:
                        // StartReconnectProcedure ignores the call if a reconnect coroutine is
                        // already running, so repeated disconnect events start only one.
                        StartReconnectProcedure();
                        break;
                    case SocketEvetns.ROLL_DICE_COUNT_DOWN:
                        InGameManager.instance.OnPlayerTurnCountDownFound(response.data);
                        break;
                    case SocketEvetns.PLAY_GAME:
                        if (InGameManager.instance != null)
                        {
                            // The first player data after a reconnect marks the game as running
                            // again. That state enables the internet check in
                            // WaitAndCheckInternetConnection.
                            if (GetSocketState() == SocketState.ReConnecting)
                            {
                                SetSocketState(SocketState.Game_Running);
                                InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage);
                            }
                            InGameManager.instance.OnPlayerDataFound(response.data);
                        }
                        break;
                    case SocketEvetns.MATCH_MAKING_COUNT_DOWN:
                        if (InGameManager.instance != null)
                            InGameManager.instance.OnMatchStartCountDownFound(response.data);
                        break;
                    case SocketEvetns.ON_DICE_RESULT_FOUND:
                        if (InGameManager.instance != null)
                            InGameManager.instance.OnDiceResultFound(response.data);
                        break;
                    case SocketEvetns.ON_TOKEN_MOVE_EVENT_FOUND:
                        if (InGameManager.instance != null)
                            InGameManager.instance.OnTokenMoveEventFound(response.data);
                        break;
                    case SocketEvetns.SINGLE_PLAYER_OBJECT:
                        break;
                    case SocketEvetns.ON_RECONNECTED:
                        // The server reply is matched by substring. Any userReconnectMsg payload
                        // without "Reconnect Success" leaves the table and sends the user back to
                        // the menu.
                        if(!response.data.Contains("Reconnect Success"))
                        {
                            LeaveTable();
                            InGameUiManager.instance.DestroyOldScreen(InGameScreens.LoadingScreen);
                            InGameUiManager.instance.ShowMessage("Previous match not found", ()=>{
                                InGameManager.instance.LoadMainMenu(MainMenuScreens.LudoMenu);
                            }, "OK");
                        }
                        break;
                    case SocketEvetns.TOKEN_MOVE_DELAY:
                        break;
                    case SocketEvetns.ON_MESSAGE_FOUND:
                        InGameManager.instance.OnMessageFound(response.data);
                        break;
                    case SocketEvetns.IS_BOT_WINNER:
                        InGameManager.instance.OnBotFound(response.data);
                        break;
                    case SocketEvetns.ON_ROOM_DETAILS_FOUND:
                        if (PlayWithFriendsModeManager.instance != null)
                            PlayWithFriendsModeManager.instance.OnRoomDataFound(response.data);
                        break;
                    case SocketEvetns.ONLINE_PLAYER_COUNT:
                        break;
                    case SocketEvetns.SESSION_MESSAGE:
                        // Only tournament matches react. A session message lacking "Success" shows
                        // an error whose OK button returns to the menu.
                        if(GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.TOURNAMENT && !response.data.Contains("Success"))
                        {
                            InGameUiManager.instance.ShowMessage("Something went wrong", ()=>{
                                InGameManager.instance.LoadMainMenu(MainMenuScreens.LudoMenu);
                            }, "OK");
                        }
                        break;

                }
            }

        }
        #endregion

        #region SENDING REQUEST
        /// <summary>
        /// Sends at most one queued request per tick. An entry with non-null plain data is emitted
        /// as is, otherwise its decoded JSON object is emitted. Entries where both are null are
        /// removed without being sent.
        /// </summary>
        private void SendSocketRequest()
        {
            if (socketRequest.Count > 0)
            {
                SocketRequest requestPacket = socketRequest[0];
                socketRequest.RemoveAt(0);

                // LeaveTable sets plain data to an empty string, which is not null, so
                // "leftFromTable" goes out through this branch.
                if (requestPacket.plainDataToBeSend != null)
                {
                    socketManager.Socket.Emit(requestPacket.emitEvent, requestPacket.plainDataToBeSend);
                }
                else if (requestPacket.jsonDataToBeSend != null)
                {
                    // Before every JSON emit the userId/socketId pair is sent again directly on
                    // the socket. The server therefore gets the current socket id ahead of each
                    // JSON request.
                    connect_send_userid_emit();
                    Debug.Log("socket sending Json request " + requestPacket.requestDataStructure +"          emitEvent   ==" +requestPacket.emitEvent + "  Time = "+ System.DateTime.Now);
                    socketManager.Socket.Emit(requestPacket.emitEvent, requestPacket.jsonDataToBeSend);
                }

            }
        }
        #endregion

        #region LISTENING_RESPONSE




        /// <summary>
        /// JsonMapper.ToJson(args) serializes the whole argument array, so the queued data is JSON
        /// array text whose first element is the server's payload. The handlers below follow the
        /// same pattern.
        /// </summary>
        private void PlayGame(Socket socket, Packet packet, params object[] args)
        {

            string jsonFormattedData = JsonMapper.ToJson(args);

            SocketResponse response = new SocketResponse();
            response.eventType = SocketEvetns.PLAY_GAME;
            response.data = jsonFormattedData;

            socketResponse.Add(response);
        }
        private void IsBotWinner(Socket socket, Packet packet, params object[] args)
        {

            string jsonFormattedData = JsonMapper.ToJson(args);

            SocketResponse response = new SocketResponse();
            response.eventType = SocketEvetns.IS_BOT_WINNER;
            response.data = jsonFormattedData;

            socketResponse.Add(response);
        }
        private void OnPlayerCount(Socket socket, Packet packet, params object[] args)
        {

            string jsonFormattedData = JsonMapper.ToJson(args);

            SocketResponse response = new SocketResponse();
            response.eventType = SocketEvetns.ONLINE_PLAYER_COUNT;
            response.data = jsonFormattedData;

            socketResponse.Add(response);
        }
        private void OnSessionMessageFound(Socket socket, Packet packet, params object[] args)
        {

            string jsonFormattedData = JsonMapper.ToJson(args);

            Debug.Log("OnSessionMessageFound = "+jsonFormattedData +"  Time = "+System.DateTime.Now);
            SocketResponse response = new SocketResponse();
            response.eventType = SocketEvetns.SESSION_MESSAGE;
            response.data = jsonFormattedData;

            socketResponse.Add(response);
        }
        /// <summary>
        /// The serialized args are an array wrapping the server's list. Removing the first and last
        /// characters leaves just the list: "[[a,b]]" becomes "[a,b]". The flag set by the
        /// play-with-friend entry point then decides between sending join requests and showing the
        /// pending screen.
        /// </summary>
        private void getpendingmatches_responce_on(Socket socket, Packet packet, params object[] args)
        {
            if(GlobalGameManager.instance.playwithfrindnotification)
            {
                string jsonFormattedData = JsonMapper.ToJson(args);

                Debug.Log("OnSessionMessageFound = " + jsonFormattedData + "  Time = " + System.DateTime.Now);
                jsonFormattedData=jsonFormattedData.Remove(0,1);
                jsonFormattedData=jsonFormattedData.Remove(jsonFormattedData.Length-1,1);
                Debug.Log("OnSessionMessageFound = " + jsonFormattedData + "  Time = " + System.DateTime.Now);
                pendingprivatematchplayers = Newtonsoft.Json.JsonConvert.DeserializeObject<List<pending_private_room_data>>(jsonFormattedData);
         

                foreach (pending_private_room_data datda in pendingprivatematchplayers)
                {
                    // Table ids are compared as text with everything from the first dot removed,
                    // so a tableId rendered as "17.5" matches a stored id of "17". The
                    // match-details id is compared as is.
                    if (datda.tableId.ToString().Split('.')[0] == GlobalGameManager.instance.GetMatchDetails().tableId)
                    {
                        // Sends one sendJoinRequest per player at the matching table, addressed to
                        // that player's socket and carrying this client's socket_id and user
                        // details.
                        foreach (pending_player_data data in datda.players1)
                        {

                            sendjoinRequest_data data_send = new sendjoinRequest_data();
                            // Convert.ToInt32 rounds a fractional table id to the nearest integer
                            // and throws on values outside the Int32 range.
                            data_send.tableIdTOJoin = Convert.ToInt32(datda.tableId);
                            data_send.senderSocketId = socket_id;
                            data_send.receiverSocketId = data.socketId;
                            data_send.senderUserName = GlobalGameManager.instance.GetPlayerPersonalDetails().userName;
                            data_send.senderUserId = Convert.ToInt32(GlobalGameManager.instance.GetPlayerPersonalDetails().userId);

                            Send_joinRequiest_to_join(data_send);
                        }
                    }
                }
                // Cleared after processing so the next getPendingMatches reply falls back to
                // showing the pending screen.
                GlobalGameManager.instance.playwithfrindnotification = false;
            }
            else
            {
                string jsonFormattedData = JsonMapper.ToJson(args);

                Debug.Log("OnSessionMessageFound = " + jsonFormattedData + "  Time = " + System.DateTime.Now);
                jsonFormattedData = jsonFormattedData.Remove(0, 1);
                jsonFormattedData = jsonFormattedData.Remove(jsonFormattedData.Length - 1, 1);
                Debug.Log("OnSessionMessageFound = " + jsonFormattedData + "  Time = " + System.DateTime.Now);
                pendingprivatematchplayers = Newtonsoft.Json.JsonConvert.DeserializeObject<List<pending_private_room_data>>(jsonFormattedData);
                // Shows the pending-matches screen built from the list just stored, and clears
                // Request_show_window so CONNECT does not ask again.
                InGameUiManager.instance.ShowScreen(InGameScreens.pending);
                GlobalGameManager.instance.Request_show_window = false;
            }


        }
        /// <summary>
        /// Strips the surrounding array brackets to get the single request object. If a game scene
        /// is loaded the accept/reject prompt is shown through InGameUiManager, otherwise through
        /// MainMenuController. Accept sends approveJoinRequest back with the sender's socket id.
        /// </summary>
        private void OnreceiveJoinRequest(Socket socket,Packet packet,params object[] args)
        {
            string jsonFormattedData = JsonMapper.ToJson(args);

            Debug.Log("OnreceiveJoinRequest = " + jsonFormattedData + "  Time = " + System.DateTime.Now);
            jsonFormattedData = jsonFormattedData.Remove(0, 1);
            jsonFormattedData = jsonFormattedData.Remove(jsonFormattedData.Length - 1, 1);
            Debug.Log("OnreceiveJoinRequest = " + jsonFormattedData + "  Time = " + System.DateTime.Now);
            Join_request_msg_data joinrequest_data = Newtonsoft.Json.JsonConvert.DeserializeObject<Join_request_msg_data>(jsonFormattedData);
            Debug.Log(InGameManager.instance != null ? InGameManager.instance.gameObject : null);
            Debug.Log(InGameManager.instance);
            // Picks the UI owner by whether an InGameManager exists. Both branches send the same
            // approval payload.
            if (InGameManager.instance != null)
            {
                InGameUiManager.instance.Show_JoinRequest_Message(joinrequest_data.senderUserName + " want to join your table", () =>
                {
                    Debug.Log("yess button call");
                    approveJoinRequest_emit(new apporuve_Join_data() { tableIdTOJoin = joinrequest_data.tableIdTOJoin.ToString(), senderSocketId = joinrequest_data.senderSocketId });
            },()=> { InGameUiManager.instance.DestroyOldScreen(InGameScreens.JoinRequest_msg);
                },"Accept",
                "Reject");
            }
            else
            {
                MainMenuController.instance.ShowMessage(joinrequest_data.senderUserName + " want to join your table", () =>
                {
                    Debug.Log("yess button call");
                    approveJoinRequest_emit(new apporuve_Join_data() { tableIdTOJoin = joinrequest_data.tableIdTOJoin.ToString(), senderSocketId = joinrequest_data.senderSocketId });
                },()=> { InGameUiManager.instance.DestroyOldScreen(InGameScreens.JoinRequest_msg);
                   },"Accept",
                   "Reject");
            }
            
        }
        /// <summary>
        /// Reads the approval with its table id. A request started from search records the table as
        /// a pending rejoin and returns to the menu. Otherwise the pending screen is replaced by a
        /// loading screen and the room details for that table are requested.
        /// </summary>
        private void OnapproveJoinRequest(Socket socket,Packet packet,params object[] args)
        {
            string jsonFormattedData = JsonMapper.ToJson(args);
             
            Debug.Log("OnapproveJoinRequest = " + jsonFormattedData + "  Time = " + System.DateTime.Now);
            jsonFormattedData = jsonFormattedData.Remove(0,1);
            jsonFormattedData = jsonFormattedData.Remove(jsonFormattedData.Length-1,1);
            Debug.Log("OnapproveJoinRequest = " + jsonFormattedData + "  Time = " + System.DateTime.Now);
            onapporuve_success join_data = Newtonsoft.Json.JsonConvert.DeserializeObject<onapporuve_success>(jsonFormattedData);
            if(GlobalGameManager.instance.joinrequiestfromsearch)
            {
                // The rejoin flag and table id stay on GlobalGameManager so they outlive the scene
                // change triggered by LoadMainMenu.
                GlobalGameManager.instance.rejoinroompending = true;
                GlobalGameManager.instance.rejoinroomtable_id = join_data.tableId;

                InGameManager.instance.LoadMainMenu(MainMenuScreens.LudoMenu);
            }
            else
            {
                InGameUiManager.instance.DestroyOldScreen(InGameScreens.pending);
                InGameUiManager.instance.ShowScreen(InGameScreens.LoadingScreen);
                // The answer arrives as getPrivateRoomDetails and is queued as
                // ON_ROOM_DETAILS_FOUND, which PlayWithFriendsModeManager consumes.
                instance.GetRoomDetails(join_data.tableId);
            }
         
        }
            private void SinglePlayerObject(Socket socket, Packet packet, params object[] args)
        {

            string jsonFormattedData = JsonMapper.ToJson(args);

            SocketResponse response = new SocketResponse();
            response.eventType = SocketEvetns.SINGLE_PLAYER_OBJECT;
            response.data = jsonFormattedData;

            socketResponse.Add(response);
        }

        private void StartMatchCountDown(Socket socket, Packet packet, params object[] args)
        {

            string jsonFormattedData = JsonMapper.ToJson(args);

            SocketResponse response = new SocketResponse();
            response.eventType = SocketEvetns.MATCH_MAKING_COUNT_DOWN;
            response.data = jsonFormattedData;

            socketResponse.Add(response);
        }

        private void RollDiceCountDown(Socket socket, Packet packet, params object[] args)
        {

            string jsonFormattedData = JsonMapper.ToJson(args);

            SocketResponse response = new SocketResponse();
            response.eventType = SocketEvetns.ROLL_DICE_COUNT_DOWN;
            response.data = jsonFormattedData;

            socketResponse.Add(response);
        }

        /// <summary>
        /// Updates the room timer label directly from the first argument as whole seconds. 125
        /// gives 125/60 = 2 and 125%60 = 5, shown as "2 : 5" with no zero padding.
        /// </summary>
        void ontime_responce_found_remining(Socket socket,Packet packet,params object[] args)
        {
            Debug.Log("round timmer remaining coun t = ");
            string jsonFormattedData = JsonMapper.ToJson(args);
            Debug.Log("round timmer remaining coun t = "+jsonFormattedData);
            // LitJson parses the array text so index 0 is the first server argument. int.Parse
            // requires that value to be an integer string.
            JsonData convertedObject = LitJson.JsonMapper.ToObject(jsonFormattedData);
            Debug.Log("round timmer remaining coun t EXACT = "+ float.Parse(convertedObject[0].ToString()));
            InGameManager.instance.room_is_timer.text = ((int.Parse(convertedObject[0].ToString())/60).ToString()+" : "+(int.Parse(convertedObject[0].ToString())%60));
        }
        private void OnDiceResultFound(Socket socket, Packet packet, params object[] args)
        {

            string jsonFormattedData = JsonMapper.ToJson(args);

            SocketResponse response = new SocketResponse();
            response.eventType = SocketEvetns.ON_DICE_RESULT_FOUND;
            response.data = jsonFormattedData;

            socketResponse.Add(response);
        }

        private void OnTokenMoveEventFound(Socket socket, Packet packet, params object[] args)
        {

            string jsonFormattedData = JsonMapper.ToJson(args);

            SocketResponse response = new SocketResponse();
            response.eventType = SocketEvetns.ON_TOKEN_MOVE_EVENT_FOUND;
            response.data = jsonFormattedData;

            socketResponse.Add(response);
        }


        /// <summary>
        /// Builds a TOKEN_MOVE_DELAY entry, which HandleSocketResponse takes from the queue without
        /// acting on it.
        /// </summary>
        private void OnTokenMoveDelayFound(Socket socket, Packet packet, params object[] args)
        {

            string jsonFormattedData = JsonMapper.ToJson(args);

            SocketResponse response = new SocketResponse();
            response.eventType = SocketEvetns.TOKEN_MOVE_DELAY;
            response.data = jsonFormattedData;

            socketResponse.Add(response);
        }

        private void OnReconnected(Socket socket, Packet packet, params object[] args)
        {

            string jsonFormattedData = JsonMapper.ToJson(args);

            SocketResponse response = new SocketResponse();
            response.eventType = SocketEvetns.ON_RECONNECTED;
            response.data = jsonFormattedData;

            socketResponse.Add(response);
        }


        private void OnMessageFound(Socket socket, Packet packet, params object[] args)
        {

            string jsonFormattedData = JsonMapper.ToJson(args);

            SocketResponse response = new SocketResponse();
            response.eventType = SocketEvetns.ON_MESSAGE_FOUND;
            response.data = jsonFormattedData;

            socketResponse.Add(response);
        }

        private void OnRoomDetailsFound(Socket socket, Packet packet, params object[] args)
        {

            string jsonFormattedData = JsonMapper.ToJson(args);

            SocketResponse response = new SocketResponse();
            response.eventType = SocketEvetns.ON_ROOM_DETAILS_FOUND;
            response.data = jsonFormattedData;

            socketResponse.Add(response);
        }

        /// <summary>
        /// Queues the CONNECT marker for the state machine and also sends the user/socket id pair
        /// right away, without waiting for the queue.
        /// </summary>
        private void OnServerConnect(Socket socket, Packet packet, params object[] args)
        {
            Debug.Log("start connected");
            SocketResponse response = new SocketResponse();
            response.eventType = SocketEvetns.CONNECT;
            socketResponse.Add(response);
           
            connect_send_userid_emit();
        }

        /// <summary>
        /// The marker makes HandleSocketResponse start WaitForReconnect on the main update loop.
        /// </summary>
        private void OnServerDisconnect(Socket socket, Packet packet, params object[] args)
        {
            SocketResponse response = new SocketResponse();
            response.eventType = SocketEvetns.DISCONNECT;
            socketResponse.Add(response);

        }

        private void OnError(Socket socket, Packet packet, params object[] args)
        {

        }

        /// <summary>
        /// Announces the user id again on the library's reconnect event. Library reconnection is
        /// off in ReConnect.
        /// </summary>
        private void OnReconnect(Socket socket, Packet packet, params object[] args)
        {
            connect_send_userid_emit();

        }

        private void OnReconnecting(Socket socket, Packet packet, params object[] args)
        {

        }

        /// <summary>
        /// Queued only as a marker. HandleSocketResponse takes no action for it.
        /// </summary>
        private void OnReconnectAttempt(Socket socket, Packet packet, params object[] args)
        {

            SocketResponse response = new SocketResponse();
            response.eventType = SocketEvetns.RECONNECT_ATTEMPT;
            socketResponse.Add(response);
        }

        private void OnReconnectFailed(Socket socket, Packet packet, params object[] args)
        {

        }


        #region EVENT SENDER FUNCTIONS

        /// <summary>
        /// Builds the join payload from the current match details. For tournaments tournamentId
        /// mirrors roomId and the round and remaining time are sent too. The event is
        /// joinTournament for tournaments and joinRoom otherwise.
        /// </summary>
        private void SendJoiningRequest()
        {
            JoiningRequestData requestData = new JoiningRequestData();

            requestData.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
            // A null roomId is sent as an empty string, and so is tournamentId, which copies it.
            requestData.roomId = GlobalGameManager.instance.GetMatchDetails().roomId?? "";
            requestData.players = GlobalGameManager.instance.GetMatchDetails().numberOfPlayers + "";
            requestData.playerType = PLAYER_TYPE;
            requestData.RoomTime = GlobalGameManager.instance.GetMatchDetails().RoomTime;
            requestData.RoomType = GlobalGameManager.instance.GetMatchDetails().RoomType;
            requestData.tournamentId = requestData.roomId;
            requestData.currentRound = GlobalGameManager.instance.GetMatchDetails().currentTournamentRound+"";
            requestData.remainingTable = GlobalGameManager.instance.GetMatchDetails().remainingTime;
            if (GlobalGameManager.instance.GetMatchDetails().isQuickMode)
                requestData.gameMode = "Quick";
            else
                requestData.gameMode = "Classic";

            requestData.isFree = "No";
            
                // Red is the default. Only BLUE, GREEN and YELLOW override it, so any other chosen
                // colour is sent as Red.
                requestData.color = "Red";
            switch (GlobalGameManager.instance.GetMatchDetails().userChoosenColor)
            {
                case BoardColors.BLUE: requestData.color = "Blue"; break;
                case BoardColors.GREEN: requestData.color = "Green"; break;
                case BoardColors.YELLOW: requestData.color = "Yellow"; break;
            }
            requestData.type = PLAYER_TYPE;
            // A null entry amount goes out as an empty value string.
            requestData.value = GlobalGameManager.instance.GetMatchDetails().entryAmount ?? "";

            string jsonData = JsonMapper.ToJson(requestData);
            object jsonObject = Json.Decode(jsonData);

            SocketRequest socketRequestData = new SocketRequest();
            if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.TOURNAMENT)
            {
                socketRequestData.emitEvent = "joinTournament";
            }
            else
            {
                socketRequestData.emitEvent = "joinRoom";
            }
            socketRequestData.plainDataToBeSend = null;
            socketRequestData.jsonDataToBeSend = jsonObject;
            socketRequestData.requestDataStructure = jsonData;
            socketRequest.Add(socketRequestData);
        }
        /// <summary>
        /// Queues the approval for the requesting player. The table id is logged through
        /// Convert.ToInt32, so a non-numeric tableIdTOJoin throws before anything is queued.
        /// </summary>
        public void approveJoinRequest_emit(apporuve_Join_data join_Request)
        {
            Debug.Log("send SocketRequest to Join apporuble " + Convert.ToInt32(join_Request.tableIdTOJoin) +" socket id = "+join_Request.senderSocketId);
            
            string jsonData = JsonMapper.ToJson(join_Request);
            object jsonObject = Json.Decode(jsonData);

            SocketRequest socketRequestData = new SocketRequest();
            socketRequestData.emitEvent = "approveJoinRequest";
            socketRequestData.plainDataToBeSend = null;
            socketRequestData.jsonDataToBeSend = jsonObject;
            socketRequestData.requestDataStructure = jsonData;
            socketRequest.Add(socketRequestData);
        }
        /// <summary>
        /// Emits "connnectsenduserid" at once with the user id and live socket id, bypassing the
        /// queue. It is called on connect, on reconnect and before every queued JSON request.
        /// </summary>
        public void connect_send_userid_emit()
        {

            connect_userdata datda= new connect_userdata();
            datda.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
            // Reads the id from the current manager, so it needs a non-null socketManager.
            datda.socketId=socketManager.Socket.Id;
            Debug.Log("send SocketRequest to Join apporuble");
            string jsonData = JsonMapper.ToJson(datda);
            object jsonObject = Json.Decode(jsonData);
            SocketRequest socketRequestData = new SocketRequest();
            socketManager.Socket.Emit("connnectsenduserid", jsonObject);
        }

        /// <summary>
        /// Queues a diceRoll for the stored table with isTest set to "Yes" and the requested face.
        /// </summary>
        public void SendDiceRequest(DiceNumber numberToGenerate)
        {
            DiceRequest data = new DiceRequest();
            data.isTest = "Yes";
            data.diceNumber = (int)numberToGenerate + 1;    // added one because dice result range is from zero
            data.userId= GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
            data.tableId = TABLE_ID;
            data.playerType= PLAYER_TYPE;

            string jsonData = JsonMapper.ToJson(data);
            object jsonObject = Json.Decode(jsonData);

            SocketRequest socketRequestData = new SocketRequest();
            socketRequestData.emitEvent = "diceRoll";
            socketRequestData.plainDataToBeSend = null;
            socketRequestData.jsonDataToBeSend = jsonObject;
            socketRequestData.requestDataStructure = jsonData;
            socketRequest.Add(socketRequestData);
        }
        /// <summary>
        /// Queues one sendJoinRequest. The payload is serialized from sendjoinRequest_data exactly
        /// as the caller filled it.
        /// </summary>
        public  void Send_joinRequiest_to_join(sendjoinRequest_data sendjoinRequest_Data)
        {
            Debug.Log("send SocketRequest to Join apporuble");
            string jsonData = JsonMapper.ToJson(sendjoinRequest_Data);
            object jsonObject = Json.Decode(jsonData);

            SocketRequest socketRequestData = new SocketRequest();
            socketRequestData.emitEvent = "sendJoinRequest";
            socketRequestData.plainDataToBeSend = null;
            socketRequestData.jsonDataToBeSend = jsonObject;
            socketRequestData.requestDataStructure = jsonData;
            socketRequest.Add(socketRequestData);
        }
        /// <summary>
        /// Send Token Move Event to the server, which then broadcast that to all other players 
        /// in room, including the sender itself
        /// </summary>
        public void SendTokenMoveEvent(string tokenStatus, int tokenIndex)
        {
            // The token status string and index are passed through unchanged and tagged with the
            // stored table id.
            TokenMoveRequest data = new TokenMoveRequest();
            data.status = tokenStatus;
            data.tokenIndex = tokenIndex;
            data.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
            data.tableId = TABLE_ID;
            data.playerType = PLAYER_TYPE;

            string jsonData = JsonMapper.ToJson(data);
            object jsonObject = Json.Decode(jsonData);

            SocketRequest socketRequestData = new SocketRequest();
            socketRequestData.emitEvent = "moveToken";
            socketRequestData.plainDataToBeSend = null;
            socketRequestData.jsonDataToBeSend = jsonObject;
            socketRequestData.requestDataStructure = jsonData;
            socketRequest.Add(socketRequestData);
        }

        /// <summary>
        /// Sends leftFromTable with an empty plain payload and no JSON, which makes
        /// SendSocketRequest take its plain-data branch.
        /// </summary>
        public void LeaveTable()
        {
            SocketRequest socketRequestData = new SocketRequest();
            socketRequestData.emitEvent = "leftFromTable";
            socketRequestData.plainDataToBeSend = "";
            socketRequestData.jsonDataToBeSend = null;
            socketRequestData.requestDataStructure = "";
            socketRequest.Add(socketRequestData);
        }

        /// <summary>
        /// Shows the chat entry locally before queuing the send, so the sender sees it even if the
        /// emit never happens.
        /// </summary>
        public void SendMessage(string receiverId, string title, string desc)
        {
            SendMessageData data = new SendMessageData();
            data.from = GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
            data.to = receiverId;
            data.title = title;
            data.desc = desc;
            data.tableId = TABLE_ID;
            data.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
            data.playerType = PLAYER_TYPE;

            string jsonData = JsonMapper.ToJson(data);
            InGameManager.instance.ShowMessageAndChat(data.from, receiverId, title, desc);
            object jsonObject = Json.Decode(jsonData);

            SocketRequest socketRequestData = new SocketRequest();
            socketRequestData.emitEvent = "sendMessage";
            socketRequestData.plainDataToBeSend = null;
            socketRequestData.jsonDataToBeSend = jsonObject;
            socketRequestData.requestDataStructure = jsonData;
            socketRequest.Add(socketRequestData);
        }

        /// <summary>
        /// Queues createPrivateRoom with player count, Quick or Classic mode, bet value ("" when
        /// null) and room id.
        /// </summary>
        public void SendCreateRoomRequest()
        {
            RoomCreateRequestData requestData = new RoomCreateRequestData();

            requestData.players = GlobalGameManager.instance.GetMatchDetails().numberOfPlayers + "";
            requestData.playerType = PLAYER_TYPE;

            if (GlobalGameManager.instance.GetMatchDetails().isQuickMode)
                requestData.gameMode = "Quick";
            else
                requestData.gameMode = "Classic";

            requestData.isFree = "No";
            requestData.betValue = GlobalGameManager.instance.GetMatchDetails().entryAmount ?? "";
            requestData.roomId = GlobalGameManager.instance.GetMatchDetails().roomId;

            string jsonData = JsonMapper.ToJson(requestData);
            object jsonObject = Json.Decode(jsonData);

            SocketRequest socketRequestData = new SocketRequest();
            socketRequestData.emitEvent = "createPrivateRoom";
            socketRequestData.plainDataToBeSend = null;
            socketRequestData.jsonDataToBeSend = jsonObject;
            socketRequestData.requestDataStructure = jsonData;
            socketRequest.Add(socketRequestData);
        }

        /// <summary>
        /// Builds {"tableId":"&lt;roomId&gt;"} by concatenation. A roomId of 12 gives
        /// {"tableId":"12"}, and the reply is routed to PlayWithFriendsModeManager.
        /// </summary>
        public void GetRoomDetails(string roomId)
        {
            string jsonData = "{\"tableId\":\"" + roomId +"\"}";
            object jsonObject = Json.Decode(jsonData);

            SocketRequest socketRequestData = new SocketRequest();
            socketRequestData.emitEvent = "getPrivateRoomDetails";
            socketRequestData.plainDataToBeSend = null;
            socketRequestData.jsonDataToBeSend = jsonObject;
            socketRequestData.requestDataStructure = jsonData;
            socketRequest.Add(socketRequestData);
        }

        /// <summary>
        /// To Join Private Room
        /// </summary>
        /// <param name="tableId"> give -1 for new table creation else existing table id</param>
        public void SendPrivateRoomJoiningRequst(string tableId)
        {
            // Same fields and colour rule as SendJoiningRequest plus the target tableId, but
            // without tournament fields. It always emits joinPrivateRoom.
            PrivateRoomJoinRequest requestData = new PrivateRoomJoinRequest();

            requestData.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
            requestData.roomId = GlobalGameManager.instance.GetMatchDetails().roomId?? "";
            requestData.players = GlobalGameManager.instance.GetMatchDetails().numberOfPlayers + "";
            requestData.tableId = tableId;
            requestData.playerType = PLAYER_TYPE;
            if (GlobalGameManager.instance.GetMatchDetails().isQuickMode)
                requestData.gameMode = "Quick";
            else
                requestData.gameMode = "Classic";

            requestData.isFree = "No";

            requestData.color = "Red";
            switch (GlobalGameManager.instance.GetMatchDetails().userChoosenColor)
            {
                case BoardColors.BLUE: requestData.color = "Blue"; break;
                case BoardColors.GREEN: requestData.color = "Green"; break;
                case BoardColors.YELLOW: requestData.color = "Yellow"; break;
            }
            requestData.type = PLAYER_TYPE;
            requestData.value = GlobalGameManager.instance.GetMatchDetails().entryAmount ?? "";

            string jsonData = JsonMapper.ToJson(requestData);
            object jsonObject = Json.Decode(jsonData);

            SocketRequest socketRequestData = new SocketRequest();
            socketRequestData.emitEvent = "joinPrivateRoom";
            socketRequestData.plainDataToBeSend = null;
            socketRequestData.jsonDataToBeSend = jsonObject;
            socketRequestData.requestDataStructure = jsonData;
            socketRequest.Add(socketRequestData);
        }

        #endregion


        #endregion


        /// <summary>
        /// Pressing the O key starts the same reconnect procedure as a server disconnect.
        /// </summary>
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.O))
            {
                StartReconnectProcedure();
            }
        }


        /// <summary>
        /// True while WaitForReconnect runs. StartReconnectProcedure checks it so two coroutines
        /// never rebuild the socket at the same time.
        /// </summary>
        private bool isPreocedureRunning;

        private void StartReconnectProcedure()
        {
            if (!isPreocedureRunning)
                StartCoroutine(WaitForReconnect());
        }


        /// <summary>
        /// Sets ReConnecting so the next CONNECT sends userReconnect, then polls once per second
        /// for up to 30 seconds. The check runs after each wait, and counters 0, 3, 6, …, 27
        /// rebuild the socket, so 10 rebuilds follow the first one. When the socket is open the
        /// counter jumps to 30 and the loop ends.
        /// </summary>
        IEnumerator WaitForReconnect()
        {
            isPreocedureRunning = true;
            SetSocketState(SocketState.ReConnecting);
            // Nulling the field first makes ReConnect skip Close on the old manager.
            this.socketManager = null;
            ReConnect();
            int counter = 0;
            int maxCount = 30;
            int reInitialisationCount = 3;
            while (counter < maxCount)
            {
                yield return new WaitForSeconds(1);
                if (socketManager.Socket.IsOpen)
                {
                    // Setting the counter to maxCount ends the loop after the increment below.
                    // Open at the third check leaves counter 2, which becomes 30 and then 31.
                    counter = maxCount;
                }
                else if (counter % reInitialisationCount == 0)
                    ReConnect();
                counter++;
            }
            // Still closed after the loop, so the user gets Retry, which restarts this coroutine
            // directly, or Cancel, which returns to the menu.
            if (!socketManager.Socket.IsOpen)
            {
                InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage);
                InGameUiManager.instance.ShowMessage("ReConnect Attempt failed, please check your network connection", () =>
                {
                    StartCoroutine(WaitForReconnect());
                }, () =>
                {
                    InGameManager.instance.LoadMainMenu(MainMenuScreens.LudoMenu);
                },
                "Retry",
                "Cancel");
            }
            // Cleared before the user answers the prompt, so a new disconnect can start another
            // procedure in the meantime.
            isPreocedureRunning = false;
        }

        /// <summary>
        /// Queues userReconnect with the stored table id. The answer arrives as userReconnectMsg,
        /// handled in the ON_RECONNECTED case, plus player data.
        /// </summary>
        private void RequestForMatchStatus()
        {
            ReconnectData data = new ReconnectData();
            data.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
            data.tableId = TABLE_ID;
            data.playerType = PLAYER_TYPE;

            string jsonData = JsonMapper.ToJson(data);
            object jsonObject = Json.Decode(jsonData);

            SocketRequest socketRequestData = new SocketRequest();
            socketRequestData.emitEvent = "userReconnect";
            socketRequestData.plainDataToBeSend = null;
            socketRequestData.jsonDataToBeSend = jsonObject;
            socketRequestData.requestDataStructure = jsonData;
            socketRequest.Add(socketRequestData);
        }

        /// <summary>
        /// Checks every 2 seconds for the whole life of the component. Only in Game_Running with no
        /// internet does it close the socket manager.
        /// </summary>
        private IEnumerator WaitAndCheckInternetConnection()
        {
            while (true)
            {
                yield return new WaitForSeconds(2f);
                if (GetSocketState() == SocketState.Game_Running)
                {
                    if (!WebServices.instance.IsInternetAvailable())
                    {
                        if (socketManager != null)
                            socketManager.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Shows a loading screen and hides it later. It waits 5 seconds when a game is running and
        /// 3 seconds otherwise, with the state read when the coroutine starts.
        /// </summary>
        public void OnResumeGame()
        {
            InGameUiManager.instance.ShowScreen(InGameScreens.LoadingScreen);
            StartCoroutine(WaitAndShowLoadingScreen());
        }

        private IEnumerator WaitAndShowLoadingScreen()
        {
            if (GetSocketState() == SocketState.Game_Running)
            {
                yield return new WaitForSeconds(5);
            }
            else
            {
                yield return new WaitForSeconds(3);
            }
            InGameUiManager.instance.DestroyOldScreen(InGameScreens.LoadingScreen);
        }

        #region SOCKET STATE FUNCTIONS

        public SocketState GetSocketState()
        {
            return socketState;
        }

        public void SetSocketState(SocketState state)
        {
            this.socketState = state;
        }

        /// <summary>
        /// Closes an open socket, drops every queued request and response, stops both pumps and
        /// sets the NULL state. Only Connect restarts the pumps.
        /// </summary>
        public void ResetConnection()
        {
            if (socketManager != null && socketManager.Socket.IsOpen)
                socketManager.Close();
            socketRequest.Clear();
            socketResponse.Clear();

            if (IsInvoking("HandleSocketResponse"))
                CancelInvoke("HandleSocketResponse");

            if (IsInvoking("SendSocketRequest"))
                CancelInvoke("SendSocketRequest");

            SetSocketState(SocketState.NULL);
        }
        /// <summary>
        /// Same teardown as ResetConnection but leaves the state at ReConnecting. A later Connect
        /// overwrites that state with Connecting.
        /// </summary>
        public void ResetConnection_pending()
        {
            if (socketManager != null && socketManager.Socket.IsOpen)
                socketManager.Close();
            socketRequest.Clear();
            socketResponse.Clear();

            if (IsInvoking("HandleSocketResponse"))
                CancelInvoke("HandleSocketResponse");

            if (IsInvoking("SendSocketRequest"))
                CancelInvoke("SendSocketRequest");

            SetSocketState(SocketState.ReConnecting);
        }

        #endregion

        /// <summary>
        /// Stores the id locally and on the match details, then raises OnTableIDFOundEvent for a
        /// non-empty id outside computer mode. Subscribers are called synchronously.
        /// </summary>
        public void SetTableId(string tableId)
        {
            TABLE_ID = tableId;
            GlobalGameManager.instance.GetMatchDetails().tableId = tableId;
            GameMode gameMode = GlobalGameManager.instance.GetMatchDetails().gameMode;
            // Uses LogError, so the table id shows in the error log even where ordinary logs are
            // filtered out.
            Debug.LogError("TABLE_ID:  " + TABLE_ID);
            if (!string.IsNullOrEmpty(tableId) && gameMode != GameMode.COMPUTER)
            {
                if (OnTableIDFOundEvent != null)
                    OnTableIDFOundEvent(TABLE_ID);
            }
        }
    }
}
