/*
 * Keeps a Socket.IO connection to the game server and keeps network callbacks apart from game
 * logic by using two first-in, first-out lists. Event handlers wrap each server event as a
 * SocketResponse and append it to one list. The emit methods build SocketRequest entries and
 * append them to the other. Connect starts two repeating timers that take one entry from each list
 * every 0.2 seconds: SendSocketRequest emits the oldest request, and HandleSocketResponse acts on
 * the oldest response by setting the room id, UI texts or global match details, or by loading a
 * scene. SocketState decides what a connect event does, and a disconnect starts a coroutine that
 * rebuilds the socket manager for up to about thirty seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP.JSON;
using BestHTTP.SocketIO;
using Newtonsoft.Json;
using LitJson;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace fruit_dagger
{
    /// <summary>
    /// Socket.IO documentation can be found here : https://socket.io/docs/
    /// Messages to the server needs to be in following format 
    /// {"eventName",  "DataString"} -> plain data Message
    /// eventName -> name of the event(in string)
    /// DataString -> String containing all the data needed to be send to the server
    /// { "EventName",  DictionaryDataStucture of all the key values pairs   }      
    /// EventName -> name of the event(in string)
    /// Eg:
    /// {"CalculateSum", new Dictionary("num01": 78, "num02": 74)}
    /// </summary>
    public class Menusocket : MonoBehaviour
    {
       /// <summary>
       /// Shows the "time" value from a "remTime" reply, and is also overwritten with the raw
       /// "allusers" JSON of a "getWinner" reply.
       /// </summary>
       public Text remTime_text;
       /// <summary>
       /// Set from the totalScore of each user in a "getplayerscore" reply whose key is not the
       /// local user id, so with several opponents the last one enumerated is shown.
       /// </summary>
       public Text Opponent_score;
        /// <summary>
        /// Assigned in Awake, so if more than one of these components exists the last one to awake
        /// is what callers reach.
        /// </summary>
        public static Menusocket instance;

        #region Event Classes

        /// <summary>
        /// Tags each queued SocketResponse. HandleSocketResponse has cases only for CONNECT, RES
        /// and DISCONNECT, so a response with any other tag is removed from the list with no
        /// further effect.
        /// </summary>
        public enum SocketEvetns
        {
            CONNECT,
            DISCONNECT,
            RECONNECT_ATTEMPT,
            PLAY_GAME,
            SINGLE_PLAYER_OBJECT,
            MATCH_MAKING_COUNT_DOWN,
            ROLL_DICE_COUNT_DOWN,
            ON_DICE_RESULT_FOUND,
            ON_TOKEN_MOVE_EVENT_FOUND,
            TOKEN_MOVE_DELAY,
            ON_RECONNECTED,
            ON_MESSAGE_FOUND,
            ON_ROOM_DETAILS_FOUND,
            IS_BOT_WINNER,
            ONLINE_PLAYER_COUNT,
            SESSION_MESSAGE,
            RES,
            NULL
        }

        /// <summary>
        /// Connection phase used by the CONNECT case of HandleSocketResponse to decide whether to
        /// move to WaitingForOpponent or to request match status again.
        /// </summary>
        [Serializable]
        public enum SocketState
        {
            Connecting,
            WaitingForOpponent,
            Game_Running,
            InitializingCards,
            ReConnecting,
            NULL
        }
        /// <summary>
        /// Payload of the "scoreupdate" emit. It is serialized with LitJson, so the field names
        /// become the JSON keys as written, e.g.
        /// {"userid":"..","roomId":"..","isBom":0,"Totalscore":12}.
        /// </summary>
        public class scoreUpdate_emit
        {
            public string userid;
            public string roomId;
            public int isBom;
            public int Totalscore;
        }
        public class getscore_emit
        {
            public string userid;
            public string roomId;
        }
        /// <summary>
        /// Queued outgoing message. SendSocketRequest checks plainDataToBeSend first, so a request
        /// with both fields set is sent as plain data, and one with both null is dropped without
        /// any emit. requestDataStructure is only logged.
        /// </summary>
        [Serializable]
        public class SocketRequest
        {
            public object jsonDataToBeSend;
            public string plainDataToBeSend;
            public string emitEvent;
            public string requestDataStructure;
        }
        [Serializable]
        public class connect_userdata
        {
            public string userId;
            public string socketId;
        }

        /// <summary>
        /// Queued incoming event. data holds the handler arguments serialized to a JSON array
        /// string, and stays null for connect, disconnect and reconnect-attempt events, which carry
        /// no data.
        /// </summary>
        [Serializable]
        public class SocketResponse
        {
            public SocketEvetns eventType;
            public string data;
        }

        /// <summary>
        /// Shape of each element in the array that comes with the "res" event. en selects the
        /// branch in HandleSocketResponse, and data is turned back into text with ToString and then
        /// parsed again with LitJson.
        /// </summary>
        private class responce_revent_on
        {
            public object data;
            public string status;
            public string en;
        }

        /// <summary>
        /// Every field is a string, so values such as players or value go out as JSON strings, not
        /// numbers, when this is serialized.
        /// </summary>
        [Serializable]
        public class JoiningRequestData
        {
            public string userId;
            public string roomId;
            public string players;
            public string color;
            public string type;
            public string gameMode;
            public string value;
            public string isFree;
            public string playerType;
            public string tournamentId;
            public string currentRound;
            public string remainingTable;
        }

        [Serializable]
        public class PrivateRoomJoinRequest
        {
            public string userId;
            public string roomId;
            public string players;
            public string color;
            public string type;
            public string gameMode;
            public string value;
            public string tableId;
            public string isFree;
            public string playerType;
        }

        [Serializable]
        public class RoomCreateRequestData
        {
            public string players;
            public string gameMode;
            public string betValue;
            public string roomId;
            public string isFree;
            public string playerType;
        }

        /// <summary>
        /// diceNumber is the only int here, so after serialization it is a JSON number while the
        /// other fields are strings.
        /// </summary>
        [Serializable]
        public class DiceRequest
        {
            public string isTest;
            public int diceNumber;
            public string tableId;
            public string userId;
            public string playerType;
        }

        [Serializable]
        public class TokenMoveRequest
        {
            public string status;
            public int tokenIndex;
            public string tableId;
            public string userId;
            public string playerType;
        }

        [Serializable]
        public class ReconnectData
        {
            public string userId;
            public string tableId;
            public string playerType;
        }

        [Serializable]
        public class Join_game_Data
        {
            public string userid;
            public string betid;
        }

        [Serializable]
        public class SendMessageData
        {
            public string from;
            public string to;
            public string title;
            public string desc;
            public string tableId;
            public string userId;
            public string playerType;
        }

        #endregion


        /// <summary>
        /// Both timers fire every 0.2 seconds and each handles at most one entry, so the rate is
        /// capped at five requests and five responses per second; a burst of ten responses takes
        /// about two seconds to drain.
        /// </summary>
        private const float RESPONSE_READ_DELAY = 0.2f;
        private const float REQUEST_SEND_DELAY = 0.2f;
        /// <summary>
        /// Sent as playerType in the userReconnect payload built by RequestForMatchStatus.
        /// </summary>
        private const string PLAYER_TYPE = "Real";

        /// <summary>
        /// A new manager is built on every ReConnect call, so handlers are registered again on each
        /// new instance.
        /// </summary>
        private SocketManager socketManager;

        /// <summary>
        /// Serialized so the current phase can be seen and set in the Unity inspector.
        /// </summary>
        [SerializeField] private SocketState socketState;
        /// <summary>
        /// Copied from the socket id each time a CONNECT response is handled.
        /// </summary>
        public string socket_id;

        /// <summary>
        /// Responses are appended by the event handlers and removed from index 0 by
        /// HandleSocketResponse, so they are handled in arrival order.
        /// </summary>
        private List<SocketResponse> socketResponse = new List<SocketResponse>();
        /// <summary>
        /// Requests are appended by the emit methods and removed from index 0 by SendSocketRequest,
        /// so they are sent in the order they were queued.
        /// </summary>
        private List<SocketRequest> socketRequest = new List<SocketRequest>();


        /// <summary>
        /// Set for the whole life of a WaitForReconnect run, so StartReconnectProcedure does not
        /// start a second coroutine while one is active.
        /// </summary>
        private bool isPreocedureRunning;

        /// <summary>
        /// Null until a "join" reply or OnJoinUser sets it. updatescore sends whatever value it
        /// holds at that moment.
        /// </summary>
        private string roomId;
        private bool isgamestared;

        /// <summary>
        /// Empty until SetTableId is called; RequestForMatchStatus sends it as tableId either way.
        /// </summary>
        private string TABLE_ID = "";


        public delegate void OnTableIDFound(string tableID);

        /// <summary>
        /// Static event, so subscribers receive table ids from whichever instance calls SetTableId.
        /// </summary>
        public static event OnTableIDFound OnTableIDFOundEvent;

        private void Awake()
        {
            instance = this;
                
        }

        /// <summary>
        /// The state is first set to NULL, then Connect sets it to Connecting, so the first CONNECT
        /// response takes the Connecting branch of HandleSocketResponse.
        /// </summary>
        private void Start()
        {
            SetSocketState(SocketState.NULL);
            Connect();
            StartCoroutine(WaitAndCheckInternetConnection());
        }
        /// <summary>
        /// Starts the queue timers and opens a fresh connection. The IsInvoking checks stop
        /// repeated calls from stacking extra timers, which would otherwise drain more than one
        /// entry per tick.
        /// </summary>
        public void Connect() 
        {
            Debug.Log("start connect");
            SetSocketState(SocketState.Connecting);
            // Start sending and reading request and response
            if (!IsInvoking("HandleSocketResponse"))
            {
                InvokeRepeating("HandleSocketResponse", RESPONSE_READ_DELAY, RESPONSE_READ_DELAY);
            }

            if (!IsInvoking("SendSocketRequest"))
            {
                InvokeRepeating("SendSocketRequest", REQUEST_SEND_DELAY, REQUEST_SEND_DELAY);
            }

            ReConnect();
        }

        /// <summary>
        /// Closes any existing manager and builds a new one with a 4-second timeout. The library's
        /// own reconnection is turned off, so reconnecting is left to WaitForReconnect and the
        /// DISCONNECT case.
        /// </summary>
        public void ReConnect()
        {
            

            Debug.LogError("callingreconnect");

            if (socketManager != null)
            {
                socketManager.Close();
            }
            
            socketManager = null; 
            
            SocketOptions options = new SocketOptions();
            options.Timeout = System.TimeSpan.FromSeconds(4);
            options.Reconnection = false;
            // With AutoConnect off, the connection starts only at the explicit Open call below,
            // after every handler has been registered.
            options.AutoConnect = false;
            options.ReconnectionDelayMax = TimeSpan.FromSeconds(4);
            socketManager = new SocketManager(new Uri("http://game-server.example:3001//socket.io/"), options);

            // Messages to be recieved from the server
            socketManager.Socket.On(SocketIOEventTypes.Connect, OnServerConnect);
            // A disconnect is queued as a DISCONNECT response, which then starts the reconnect
            // coroutine from HandleSocketResponse.
            socketManager.Socket.On(SocketIOEventTypes.Disconnect, OnServerDisconnect);
            socketManager.Socket.On(SocketIOEventTypes.Error, OnError);
            
            socketManager.Socket.On("reconnect", OnReconnect);
            socketManager.Socket.On("reconnecting", OnReconnecting);
            socketManager.Socket.On("reconnect_attempt", OnReconnectAttempt);
            socketManager.Socket.On("reconnect_failed", OnReconnectFailed);

            // All game replies arrive on "res" and are told apart later by the en field of their
            // first element.
            socketManager.Socket.On("res", RES);
            socketManager.Socket.On("onlinePlayerCount", OnPlayerCount);
            socketManager.Socket.On("sessionMessage", OnSessionMessageFound);
            Debug.Log("open calling start");
            socketManager.Open();
        }

        /// <summary>
        /// Queues a "getPendingMatches" request carrying the local user id. The JSON text is built
        /// by hand and decoded into an object, and the socket library serializes that object when
        /// the request is emitted.
        /// </summary>
        public void getPendingMatches_send_emit()
        {
            Debug.Log("Get Pending matches emit start");
            string str = "{\"userId\":\"" +
                         GlobalGameManager.instance.GetPlayerPersonalDetails().userId + "\"}";

            object jsonObject = Json.Decode(str);


            SocketRequest sock_Request = new SocketRequest();
            sock_Request.emitEvent = "getPendingMatches";
            sock_Request.plainDataToBeSend = null;
            sock_Request.jsonDataToBeSend = jsonObject;
            sock_Request.requestDataStructure = str;

            socketRequest.Add(sock_Request);
            Debug.Log("Get Pending matches emit end");
        }

        /// <summary>
        /// Queues a "scoreupdate" with smashed as Totalscore and boom as isBom (0 by default), e.g.
        /// updatescore(12) sends Totalscore 12 and isBom 0. roomId is whatever the last join reply
        /// set, and the request goes out on a later tick of SendSocketRequest.
        /// </summary>
        public void updatescore(int smashed,int boom=0)
        {

            scoreUpdate_emit j = new scoreUpdate_emit();
            Debug.Log("GlobalGameManager.instance.GetPlayerPersonalDetails().userId = " + GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
            j.userid = GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
            j.Totalscore = smashed;
            j.isBom = boom;
            Debug.Log(roomId);
            j.roomId = roomId;
            string str = JsonMapper.ToJson(j);
            object jsonObject = Json.Decode(str);


            SocketRequest sock_Request = new SocketRequest();
            sock_Request.emitEvent = "scoreupdate";
            sock_Request.plainDataToBeSend = null;
            sock_Request.jsonDataToBeSend = jsonObject;
            sock_Request.requestDataStructure = str;

            socketRequest.Add(sock_Request);
        }
        private void Update()
        {
            // Pressing O triggers the same reconnect path as a disconnect; because of the
            // running-procedure guard, repeated presses while it runs have no effect.
            if(Input.GetKeyDown(KeyCode.O))
            {
                StartReconnectProcedure();
            }
        }



        /// <summary>
        /// Called every 0.2 seconds by InvokeRepeating. It takes at most one response per call, so
        /// each event is acted on from Unity's main loop and not inside the socket callback.
        /// </summary>
        private void HandleSocketResponse()
        {
            if (socketResponse.Count > 0)
            {
                SocketResponse res = socketResponse[0];
                socketResponse.RemoveAt(0);
                Debug.Log("---------Handling ServerResponse = " + res.eventType + "  socketState = " + socketState + "   data = "+res.data);
                string responseData = res.data;

                switch (res.eventType)
                {
                    case SocketEvetns.CONNECT:
                        Debug.Log("calling get pending matches");
                        // Read from the current manager, which changes after each ReConnect, so
                        // the id reflects the latest connection.
                        socket_id = socketManager.Socket.Id;
                        // Pending matches are requested on every connect, including reconnects,
                        // whenever the global flag is set.
                        if (GlobalGameManager.instance.Request_show_window)
                        {
                            getPendingMatches_send_emit();
                        }
                       
                        Debug.Log("calling get pending socket state   = " + GetSocketState());

                        switch (GetSocketState())
                        {
                            // First connection: the state moves to WaitingForOpponent, and match
                            // status is asked for only when a previous match table has been
                            // flagged.
                            case SocketState.Connecting:
                                SetSocketState(SocketState.WaitingForOpponent);
                                socket_id = socketManager.Socket.Id;
                                Debug.Log("calling get pending matches set matches = " + socket_id);
                                if (GlobalGameManager.isPreviousMatchTableFound)
                                {
                                    RequestForMatchStatus();
                                }
                                break;
                            // After a reconnect the state stays ReConnecting, because this case
                            // does not change it, so every later CONNECT also sends userReconnect.
                            case SocketState.ReConnecting:
                                RequestForMatchStatus();
                                break;
                            case SocketState.WaitingForOpponent:
                                break;
                            case SocketState.Game_Running:
                                break;
                            case SocketState.InitializingCards:
                                break;
                        }

                        break;

                    case SocketEvetns.RES:
                        // The data is the JSON array of event arguments, and only its first
                        // element is read; an empty array would throw on the [0] index.
                        List<responce_revent_on> responseObject_ap = JsonConvert.DeserializeObject<List<responce_revent_on>>(responseData);
                        // For "join", the room id is taken from the first entry of "users". A
                        // gameStarted value of "1" starts the game at once through the UI manager.
                        if (responseObject_ap[0].en == "join") {
                            Debug.Log(responseObject_ap[0].data);
                            JsonData userdata = JsonMapper.ToObject(responseObject_ap[0].data.ToString());
                            print ("userdata====" + userdata["gameStarted"].ToString());
                            JsonData users = userdata["users"][0];
                            roomId = users["roomId"].ToString ();
                            Debug.Log(userdata["gameStarted"].ToString());
                         
                            // The value is compared as text, so only the exact string 1 counts as
                            // started; for example 0 or true leave the flag unset.
                            if (userdata["gameStarted"].ToString()== "1"){
                                isgamestared = true;
                                // start the game without check 
                                UiManager.instance.StartGame();
                                
                            }

                        } else if (responseObject_ap[0].en == "remTime") {
                            // Copies the "time" field as text into the remaining-time label with
                            // no formatting.
                            JsonData userdata = JsonMapper.ToObject(responseObject_ap[0].data.ToString());
                              remTime_text.text = userdata["time"].ToString();

                        } else if (responseObject_ap[0].en == "getplayerscore")
                        {
                            JsonData userdata = JsonMapper.ToObject(responseObject_ap[0].data.ToString());

                            // allusers is an object keyed by user id. For example, with local id A
                            // and {"A":{"totalScore":5},"B":{"totalScore":7}}, only B passes the
                            // check and the label shows 7. Convert.ToInt32 throws if totalScore is
                            // not numeric.
                            JsonData allusers = userdata["allusers"];
                            foreach (string i in allusers.Keys)
                            {
                                Debug.Log(i);
                                if(i != GlobalGameManager.instance.GetPlayerPersonalDetails().userId){
                                    JsonData users = allusers[i];
                                    Opponent_score.text = (Convert.ToInt32(users["totalScore"].ToString())).ToString();
                                }
                            }


                        }
                        else if (responseObject_ap[0].en == "getWinner")
                        {
                            // The whole "allusers" value, converted to text, replaces the
                            // remaining-time label.
                            JsonData userdata = JsonMapper.ToObject(responseObject_ap[0].data.ToString());
                              remTime_text.text = userdata["allusers"].ToString();

                        }
                        else if (responseObject_ap[0].en == "startournament")
                        {
                            // The data is parsed but not used further; only the status is logged.
                            JsonData userdata = JsonMapper.ToObject(responseObject_ap[0].data.ToString());

                            Debug.Log(responseObject_ap[0].status.ToString());
                        } else if (responseObject_ap[0].en == "getRemTimeTourna")
                        {
                            JsonData userdata = JsonMapper.ToObject(responseObject_ap[0].data.ToString());
                           

                            // Copies TournaId into the stored match details as roomId, saves
                            // PlayMode 5 in PlayerPrefs and loads build scene index 4, in that
                            // order, so the scene loads with the updated details already saved.
                            MatchDetails d = GlobalGameManager.instance.GetMatchdetails();
                            d.roomId = userdata["TournaId"].ToString();
                            GlobalGameManager.instance.setMatchDetails(d);
                            PlayerPrefs.SetInt("PlayMode", 5);
                            SceneManager.LoadScene(4);


                        }
                        // The server gave us some response to an action we send
                        break;

                    // Starts the reconnect coroutine unless one is already running.
                    case SocketEvetns.DISCONNECT:
                        StartReconnectProcedure();
                        break;
                    
                }
            }
        }

        /// <summary>
        /// Treats each key of data as a table id and reads that entry's roomId. Trim removes the
        /// quotes that ToString keeps around JSON strings. With more than one key, the roomId of
        /// the last key wins.
        /// </summary>
        public void OnJoinUser(JSONObject data)
        {
            Debug.Log("Dataaaaaa::::" + data.keys.Count);
            for (int i = 0; i < data.keys.Count; i++)
            {
                Debug.Log("11111111111111111111111111111111111");
                string tableId = data.keys[i].ToString().Trim('"');
                Debug.Log("222222222222222222222222222" + tableId);
                Debug.Log("name=====" + name);
                string roomId_str = data.GetField(tableId).GetField("roomId").ToString().Trim('"');
                Debug.LogError("room id sending . " + roomId_str);
                roomId = roomId_str;
            }
        }

        /// <summary>
        /// Called every 0.2 seconds by InvokeRepeating. It sends at most one request per call and
        /// removes it from the list before emitting, so a failing emit does not resend it.
        /// </summary>
        private void SendSocketRequest()
        {
            if (socketRequest.Count > 0)
            {
                SocketRequest req = socketRequest[0];
                socketRequest.RemoveAt(0);

                if (req.plainDataToBeSend != null)
                {
                    socketManager.Socket.Emit(req.emitEvent, req.plainDataToBeSend);
                }
                else if (req.jsonDataToBeSend != null)
                {
                    Debug.Log("socket sending Json request " + req.requestDataStructure + "          emitEvent   ==" +
                    req.emitEvent + "  Time = " + DateTime.Now);
                    socketManager.Socket.Emit(req.emitEvent, req.jsonDataToBeSend);
                }
            }
        }

        /// <summary>
        /// Each event handler below follows the same pattern: it serializes the arguments with
        /// LitJson into a JSON array string, tags it with its enum value and appends it to the
        /// response list for HandleSocketResponse to pick up.
        /// </summary>
        private void PlayGame(Socket socket, Packet packet, params object[] args)
        {
            string jsonResponse = JsonMapper.ToJson(args);
            SocketResponse sock_respones = new SocketResponse();
            sock_respones.eventType = SocketEvetns.PLAY_GAME;
            sock_respones.data = jsonResponse;
            socketResponse.Add(sock_respones);
        }
        #region Events
        /// <summary>
        /// Registered for the "res" event in ReConnect; its entries reach the RES case, which
        /// branches on the en field.
        /// </summary>
        private void RES(Socket socket, Packet packet, params object[] args)
        {
            string jsonResponse = JsonMapper.ToJson(args);
            SocketResponse sock_respones = new SocketResponse();
            sock_respones.eventType = SocketEvetns.RES;
            sock_respones.data = jsonResponse;
            socketResponse.Add(sock_respones);
        }
        private void OnPlayerCount(Socket socket, Packet packet, params object[] args)
        {
            string jsonResponse = JsonMapper.ToJson(args);
            SocketResponse sock_respones = new SocketResponse();
            sock_respones.eventType = SocketEvetns.ONLINE_PLAYER_COUNT;
            sock_respones.data = jsonResponse;
            socketResponse.Add(sock_respones);
        }

        private void OnSessionMessageFound(Socket socket, Packet packet, params object[] args)
        {
            string jsonResponse = JsonMapper.ToJson(args);
            Debug.Log("OnSessionMessageFound = "+jsonResponse+ "  Time = "+DateTime.Now);
            SocketResponse sock_respones = new SocketResponse();
            sock_respones.eventType = SocketEvetns.SESSION_MESSAGE;
            sock_respones.data = jsonResponse;
            socketResponse.Add(sock_respones);
        }

        private void SinglePlayerObject(Socket socket, Packet packet, params object[] args)
        {
            string jsonResponse = JsonMapper.ToJson(args);
            SocketResponse sock_respones = new SocketResponse();
            sock_respones.eventType = SocketEvetns.SINGLE_PLAYER_OBJECT;
            sock_respones.data = jsonResponse;
            socketResponse.Add(sock_respones);
        }

        private void StartMatchCountDown(Socket socket, Packet packet, params object[] args)
        {
            string jsonResponse = JsonMapper.ToJson(args);
            SocketResponse sock_respones = new SocketResponse();
            sock_respones.eventType = SocketEvetns.MATCH_MAKING_COUNT_DOWN;
            sock_respones.data = jsonResponse;
            socketResponse.Add(sock_respones);
        }

        private void RollDiceCountDown(Socket socket, Packet packet, params object[] args)
        {
            string jsonResponse = JsonMapper.ToJson(args);
            SocketResponse sock_respones = new SocketResponse();
            sock_respones.eventType = SocketEvetns.ROLL_DICE_COUNT_DOWN;
            sock_respones.data = jsonResponse;
            socketResponse.Add(sock_respones);
        }

        private void OnDiceResultFound(Socket socket, Packet packet, params object[] args)
        {
            string jsonResponse = JsonMapper.ToJson(args);
            SocketResponse sock_respones = new SocketResponse();
            sock_respones.eventType = SocketEvetns.ON_DICE_RESULT_FOUND;
            sock_respones.data = jsonResponse;
            socketResponse.Add(sock_respones);
        }

        private void OnTokenMoveEventFound(Socket socket, Packet packet, params object[] args)
        {
            string jsonResponse = JsonMapper.ToJson(args);
            SocketResponse sock_respones = new SocketResponse();
            sock_respones.eventType = SocketEvetns.ON_TOKEN_MOVE_EVENT_FOUND;
            sock_respones.data = jsonResponse;
            socketResponse.Add(sock_respones);
        }

        private void OnTokenMoveDelayFound(Socket socket, Packet packet, params object[] args)
        {
            string jsonResponse = JsonMapper.ToJson(args);
            SocketResponse sock_respones = new SocketResponse();
            sock_respones.eventType = SocketEvetns.TOKEN_MOVE_DELAY;
            sock_respones.data = jsonResponse;
            socketResponse.Add(sock_respones);
        }

        private void OnReconnected(Socket socket, Packet packet, params object[] args)
        {
            string jsonResponse = JsonMapper.ToJson(args);
            SocketResponse sock_respones = new SocketResponse();
            sock_respones.eventType = SocketEvetns.ON_RECONNECTED;
            sock_respones.data = jsonResponse;
            socketResponse.Add(sock_respones);
        }

        private void OnMessageFound(Socket socket, Packet packet, params object[] args)
        {
            string jsonResponse = JsonMapper.ToJson(args);
            SocketResponse sock_respones = new SocketResponse();
            sock_respones.eventType = SocketEvetns.ON_MESSAGE_FOUND;
            sock_respones.data = jsonResponse;
            socketResponse.Add(sock_respones);
        }

        private void OnRoomDetailsFound(Socket socket, Packet packet, params object[] args)
        {
            string jsonResponse = JsonMapper.ToJson(args);
            SocketResponse sock_respones = new SocketResponse();
            sock_respones.eventType = SocketEvetns.ON_ROOM_DETAILS_FOUND;
            sock_respones.data = jsonResponse;
            socketResponse.Add(sock_respones);
        }
        #endregion

        #region BuildinSocketEvents
        /// <summary>
        /// Queues a CONNECT response with no data; socket id handling and the state-dependent
        /// requests happen later in HandleSocketResponse.
        /// </summary>
        private void OnServerConnect(Socket socket, Packet packet, params object[] args)
        {
            Debug.Log("start connected"); 
            SocketResponse res = new SocketResponse();
            res.eventType = SocketEvetns.CONNECT;
            socketResponse.Add(res);
        }

        private void OnServerDisconnect(Socket socket, Packet packet, params object[] args)
        {
            SocketResponse res = new SocketResponse();
            res.eventType = SocketEvetns.DISCONNECT;
            socketResponse.Add(res);
        }

        /// <summary>
        /// Errors register a handler but queue nothing, so they cause no state change or reconnect
        /// here.
        /// </summary>
        private void OnError(Socket socket, Packet packet, params object[] args)
        {
            
        }

        private void OnReconnect(Socket socket, Packet packet, params object[] args)
        {
            
        }

        private void OnReconnecting(Socket socket, Packet packet, params object[] args)
        {
            
        }

        /// <summary>
        /// The queued RECONNECT_ATTEMPT response has no case in HandleSocketResponse, so it is
        /// removed without effect.
        /// </summary>
        private void OnReconnectAttempt(Socket socket, Packet packet, params object[] args)
        {
            SocketResponse res = new SocketResponse();
            res.eventType = SocketEvetns.RECONNECT_ATTEMPT;
            socketResponse.Add(res);
        }

        private void OnReconnectFailed(Socket socket, Packet packet, params object[] args)
        {
        }
        #endregion

        /// <summary>
        /// plainDataToBeSend is an empty string, not null, so SendSocketRequest emits
        /// "leftFromTable" through the plain-data branch with an empty payload.
        /// </summary>
        public void LeaveTable()
        {
            SocketRequest sock_Request = new SocketRequest();
            sock_Request.emitEvent = "leftFromTable";
            sock_Request.plainDataToBeSend = "";
            sock_Request.jsonDataToBeSend = null;
            sock_Request.requestDataStructure = "";

            socketRequest.Add(sock_Request);
        }

        /// <summary>
        /// Starts WaitForReconnect only when no earlier run is still active, according to
        /// isPreocedureRunning.
        /// </summary>
        private void StartReconnectProcedure()
        {
            if (!isPreocedureRunning)
            {
             StartCoroutine(WaitForReconnect());   
            }
        }
        

        /// <summary>
        /// Rebuilds the connection, then checks once per second for up to 30 checks. While the
        /// socket is closed, ReConnect runs again whenever the counter is a multiple of 3 (0, 3, 6
        /// … 27). For example, if the socket is open at the 5th check, counter is set to 30 and
        /// then increased to 31, which ends the loop.
        /// </summary>
        private IEnumerator WaitForReconnect()
        {
            isPreocedureRunning = true;
            // ReConnecting makes the next CONNECT response send userReconnect through
            // RequestForMatchStatus.
            SetSocketState(SocketState.ReConnecting);
            socketManager = null;
            ReConnect();
            
            int counter = 0;
            int maxCount = 30;
            int reInitialisationCount = 3;
            while (counter < maxCount)
            {
                yield return new WaitForSeconds(1f);
                if (socketManager.Socket.IsOpen)
                {
                    counter = maxCount;
                }
                else
                {
                    if (counter % reInitialisationCount == 0)
                    {
                        ReConnect();
                    }
                }
                
                counter++;
            }

            isPreocedureRunning = false;
        }

        /// <summary>
        /// Queues a "userReconnect" request with the user id, the stored table id (empty if
        /// SetTableId was never called) and the fixed player type.
        /// </summary>
        private void RequestForMatchStatus()
        {
           string str = JsonMapper.ToJson(
               new ReconnectData()
               {userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId,tableId = TABLE_ID,playerType = PLAYER_TYPE});
            
            object jsonObject = Json.Decode(str);


            SocketRequest sock_Request = new SocketRequest();
            sock_Request.emitEvent = "userReconnect";
            sock_Request.plainDataToBeSend = null;
            sock_Request.jsonDataToBeSend = jsonObject;
            sock_Request.requestDataStructure = str;

            socketRequest.Add(sock_Request);
            
        }
        /// <summary>
        /// Queues a "join" request in which betid is the roomId from the global match details.
        /// </summary>
        private void join_match_details()
        {
           Join_game_Data j = new Join_game_Data();
            Debug.Log("GlobalGameManager.instance.GetPlayerPersonalDetails().userId = " + GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
            j.userid = GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
            j.betid = GlobalGameManager.instance.GetMatchdetails().roomId;
            string str = JsonMapper.ToJson(j);
            object jsonObject = Json.Decode(str);


            SocketRequest sock_Request = new SocketRequest();
            sock_Request.emitEvent = "join";
            sock_Request.plainDataToBeSend = null;
            sock_Request.jsonDataToBeSend = jsonObject;
            sock_Request.requestDataStructure = str;

            socketRequest.Add(sock_Request);
        }

        /// <summary>
        /// Loops forever, waiting 2 seconds per pass and doing nothing else, for as long as the
        /// component is enabled.
        /// </summary>
        private IEnumerator WaitAndCheckInternetConnection()
        {
            while (true)
            {
                yield return new WaitForSeconds(2f);
            }
        }

        public void OnResumeGame()
        {
        }

        /// <summary>
        /// Waits 5 seconds while a game is running and 1 second otherwise, then ends with no
        /// further action.
        /// </summary>
        private IEnumerator WaitAndShowLoadingScreen()
        {
            if (GetSocketState() == SocketState.Game_Running)
            {
                yield return new WaitForSeconds(5f);
            }
            else
            {
                yield return new WaitForSeconds(1f);
            }
        }

        public SocketState GetSocketState()
        {
            return socketState;
        }

        public void SetSocketState(SocketState state)
        {
            socketState = state;
        }

        /// <summary>
        /// Closes the socket only if it is open, throws away all queued requests and responses, and
        /// stops both timers, so nothing is sent or handled until Connect is called again. It ends
        /// in state NULL.
        /// </summary>
        public void ResetConnection()
        {
            if ((socketManager != null) && (socketManager.Socket.IsOpen))
            {
                socketManager.Close();
            }

            socketRequest.Clear();
            socketResponse.Clear();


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
        /// <summary>
        /// Same teardown as ResetConnection, but it ends in ReConnecting, so the next handled
        /// CONNECT asks the server for match status.
        /// </summary>
        public void ResetConnection_pending()
        {
            if ((socketManager != null) && (socketManager.Socket.IsOpen))
            {
                socketManager.Close();
            }

            socketRequest.Clear();
            socketResponse.Clear();


            if (IsInvoking("HandleSocketResponse"))
            {
                CancelInvoke("HandleSocketResponse");
            }

            if (IsInvoking("SendSocketRequest"))
            {
                CancelInvoke("SendSocketRequest");
            }

            SetSocketState(SocketState.ReConnecting);
        }

        /// <summary>
        /// Stores the table id used by userReconnect and tells any subscribers. The null check
        /// avoids an exception when no one has subscribed.
        /// </summary>
        public void SetTableId(string tableId)
        {
            TABLE_ID = tableId;
            Debug.LogError("TABLE_ID:  " + TABLE_ID);

            if (OnTableIDFOundEvent != null)
                OnTableIDFOundEvent.Invoke(TABLE_ID);
        }
    }
}
