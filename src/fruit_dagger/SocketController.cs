/*
 * Keeps one socket.io connection to the game server for play modes 4 and 5 and routes all traffic
 * through two timed queues. Library event handlers only wrap their arguments into SocketResponse
 * entries, and outgoing messages are only added as SocketRequest entries. Two InvokeRepeating
 * pumps then take one entry from each queue per tick. HandleSocketResponse reacts to the connect,
 * disconnect and "res" events by queuing join or reconnect requests and by updating timers,
 * scores, the room id and the winner panel. A dropped connection runs a coroutine that rebuilds
 * the SocketManager every few seconds until the socket opens or about 30 seconds pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP.SocketIO.Events;
using BestHTTP.SocketIO.JsonEncoders;
using BestHTTP.SocketIO;
using UnityEngine;
using LitJson;
using Newtonsoft.Json;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;

namespace fruit_dagger
{
public class SocketController : MonoBehaviour
{
    #region Members and Definitions

    public delegate void OnTableIDFound(string tableID);
    /// <summary>
    /// Static event, so subscribers hear of table ids without holding a reference to the scene
    /// instance; SetTableId raises it.
    /// </summary>
    public static event OnTableIDFound OnTableIDFOundEvent;

    public Text remTime_text,remTime_text_waiting;
    public Text Opponent_score;


	/// <summary>
	/// Set only in Awake and only when PlayMode is 4 or 5, so in other modes it stays unassigned by
	/// this class.
	/// </summary>
	public static SocketController instance;
    /// <summary>
    /// Both pumps handle at most one queue entry per tick, so at 0.2 s a backlog of 10 responses
    /// takes about 2 seconds to work through.
    /// </summary>
    private const float RESPONSE_READ_DELAY = 0.2f;
    private const float REQUEST_SEND_DELAY = 0.2f;

    /// <summary>
    /// Sent as the playerType field of the userReconnect request built in RequestForMatchStatus.
    /// </summary>
    private const string PLAYER_TYPE = "Real";
	/// <summary>
	/// LitJson uses these public field names as the JSON keys, so renaming a field changes what the
	/// server receives on "scoreupdate".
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
	private SocketManager socketManager;

    /// <summary>
    /// FIFO of incoming events; handlers append at the end and HandleSocketResponse removes from
    /// index 0.
    /// </summary>
    private List<SocketResponse> socketResponse = new List<SocketResponse>();
    /// <summary>
    /// FIFO of outgoing emits; requests leave in the order they were queued, so a join queued
    /// before a userReconnect reaches the server first.
    /// </summary>
    private List<SocketRequest> socketRequest = new List<SocketRequest>();

    /// <summary>
    /// Empty until SetTableId is called; RequestForMatchStatus sends whatever value it holds at
    /// that moment.
    /// </summary>
    private string TABLE_ID = "";
	public string socket_id;
  

    [SerializeField]
    private SocketState socketState;
	[Header("winning")]

	public Text winner_msg;
	public GameObject winner_games_pnl;

	/// <summary>
	/// Taken from users[0].roomId of the last "join" or "finalstartournament" response, or from
	/// OnJoinUser; updatescore sends it, and before any of these arrive it is unset.
	/// </summary>
	private string roomId;
	public Text Tournament_remTime;

	#endregion


	private void Awake()
    {
        Debug.Log("game type = " + PlayerPrefs.GetInt("PlayMode"));
		// Modes 4 and 5 are the only ones whose CONNECT handling queues a join request, so any
		// other mode removes this controller's whole GameObject.
		if(PlayerPrefs.GetInt("PlayMode")==4 || PlayerPrefs.GetInt("PlayMode") == 5)
		{
			instance = this;
		}
		else
		{
			Debug.Log("game type = " + PlayerPrefs.GetInt("PlayMode"));
			Destroy(this.gameObject);
		}
     
    }


    private void Start()
    {
		Debug.LogError("fruit drager calling");
		// The state starts at NULL and Connect moves it to Connecting right away; the CONNECT
		// handler relies on Connecting to tell a first connection from a reconnection.
		SetSocketState(SocketState.NULL);
        Connect();
        StartCoroutine(WaitAndCheckInternetConnection());
    }


    public void Connect()
    {
        Debug.Log("start connect");
        SetSocketState(SocketState.Connecting);

        // The IsInvoking checks let Connect be called more than once without stacking extra pump
        // timers, which would drain the queues faster than one entry per 0.2 s.
        if (!IsInvoking("HandleSocketResponse"))
        {
            InvokeRepeating("HandleSocketResponse", RESPONSE_READ_DELAY, RESPONSE_READ_DELAY);
        }
        if (!IsInvoking("SendSocketRequest"))
        {
            InvokeRepeating("SendSocketRequest", REQUEST_SEND_DELAY, REQUEST_SEND_DELAY);
        }

        // The pumps start before the socket opens, so requests queued early wait in socketRequest
        // until a later tick sends them.
        ReConnect();
    }

    public void ReConnect()
    {
		Debug.Log("callingreconnect");
		// Handlers are detached before Close, so shutting down the old socket does not queue
		// events for a manager that is about to be replaced.
		if (socketManager != null)
		{
			socketManager.Socket.Off();
			socketManager.Close();
		}
		socketManager = null;
        SocketOptions options = new SocketOptions();
		options.Timeout = new System.TimeSpan(0, 0, 4);

		// The library's own reconnection and auto-connect are turned off; retries come only from
		// WaitForReconnect, and the socket opens only through the explicit Open below.
		options.Reconnection = false;
        options.AutoConnect = false;
		options.ReconnectionDelayMax = new System.TimeSpan(0,0,4);


		socketManager = new SocketManager(new Uri("http://game-server.example:3011/socket.io/"),
            options);

		// Every registered handler does nothing but queue an event, so game and UI changes happen
		// later inside HandleSocketResponse.
		socketManager.Socket.On(SocketIOEventTypes.Connect, OnServerConnect);
        socketManager.Socket.On(SocketIOEventTypes.Disconnect, OnServerDisconnect);
        socketManager.Socket.On(SocketIOEventTypes.Error, OnError);
        socketManager.Socket.On("reconnect", OnReconnect);
        socketManager.Socket.On("reconnecting", OnReconnecting);
        socketManager.Socket.On("reconnect_attempt", OnReconnectAttempt);
        socketManager.Socket.On("reconnect_failed", OnReconnectFailed);
        socketManager.Socket.On("res", RES);
		socketManager.Socket.On("onlinePlayerCount", OnPlayerCount);
        socketManager.Socket.On("sessionMessage", OnSessionMessageFound);
        Debug.Log("open calling start");
        socketManager.Open();
	}

	public void getPendingMatches_send_emit()
	{
		Debug.Log("Get Pending matches emit start");

		// The JSON is assembled by concatenation and then decoded into an object graph, because
		// Emit is given jsonDataToBeSend rather than the raw string.
		string jsonToSend = "{\"userId\":\"" + GlobalGameManager.instance.GetPlayerPersonalDetails().userId + "\"}";

		// The string is kept in requestDataStructure only so SendSocketRequest can log it.
		var jsonData = BestHTTP.JSON.Json.Decode(jsonToSend);
		SocketRequest request = new SocketRequest();
		request.emitEvent = "getPendingMatches";
		request.plainDataToBeSend = null;
		request.jsonDataToBeSend = jsonData;
		request.requestDataStructure = jsonToSend;
		socketRequest.Add(request);
		Debug.Log("Get Pending matches emit end");
	}
	/// <summary>
	/// smashed is sent as Totalscore, the running total rather than a delta, and boom goes out as
	/// isBom; the default is 0.
	/// </summary>
	public void updatescore(int smashed,int boom = 0)
	{
		scoreUpdate_emit em = new scoreUpdate_emit();
        Debug.Log("GlobalGameManager.instance.GetPlayerPersonalDetails().userId = " + GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
        em.userid = GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
		em.Totalscore = smashed;
		em.isBom = boom;
		Debug.Log(roomId);
        em.roomId = roomId;
        // Same path as the other request builders: a LitJson string, decoded by BestHTTP into an
        // object that Emit can send, then queued.
        string jsonToSend = JsonMapper.ToJson(em);

        var jsonData = BestHTTP.JSON.Json.Decode(jsonToSend);
       
        SocketRequest request = new SocketRequest();
        request.emitEvent = "scoreupdate";
        request.plainDataToBeSend = null;
        request.jsonDataToBeSend = jsonData;
        request.requestDataStructure = jsonToSend;
        socketRequest.Add(request);
    }

	private void Update()
	{
		// Pressing O starts the same guarded reconnect procedure that a DISCONNECT event starts.
		if (Input.GetKeyDown(KeyCode.O))
		{
			StartReconnectProcedure();
		}
	}


	/// <summary>
	/// Called every RESPONSE_READ_DELAY seconds by InvokeRepeating. It handles a single queued
	/// event per call, and an empty queue does nothing.
	/// </summary>
	private void HandleSocketResponse()
    {
        if (socketResponse.Count > 0)
        {
            SocketResponse response = socketResponse[0];
            socketResponse.RemoveAt(0);

            Debug.Log("---------Handling ServerResponse = " + response.eventType + "  socketState = " + socketState + "   data = " + response.data);

            string data = response.data;
            SocketEvetns socketEvent = response.eventType;
            switch (socketEvent)
            {
                case SocketEvetns.RECONNECT_ATTEMPT:
                    break;

                case SocketEvetns.CONNECT:

                    Debug.Log("calling get pending matches");
                    // The socket id is read here, after connecting, because it is only known once
                    // the connection is made.
                    socket_id = socketManager.Socket.Id;
                    if (GlobalGameManager.instance.Request_show_window)
                    {
                        getPendingMatches_send_emit();
                    }
					Debug.Log("calling get pending socket state   = " + GetSocketState());
					#region Reconnecting
					// The join request is queued before the state switch below, so on a
					// reconnection the server gets join or jointourna first and userReconnect
					// second.
					if (PlayerPrefs.GetInt("PlayMode") == 4)
					{
						join_match_details();
					}else if(PlayerPrefs.GetInt("PlayMode") == 5)
					{
						join_tournament_match_details();
					}
			
					switch (GetSocketState())
                    {
                        case SocketState.Connecting:
                            // A first connection moves to WaitingForOpponent. On ReConnecting the
                            // state is left as it is, and only a match status request is queued.
                            SetSocketState(SocketState.WaitingForOpponent);
							socket_id = socketManager.Socket.Id;
							Debug.Log("calling get pending matches set matches = " + socket_id);
				
								// A status request on a first connection is sent only when a
								// previous match table has been recorded as found.
								if (GlobalGameManager.isPreviousMatchTableFound)
							{
                               
								RequestForMatchStatus();
							}

                       

                            break;

                        case SocketState.ReConnecting:
						


                            RequestForMatchStatus();
                            break;

                        case SocketState.WaitingForOpponent:
                            break;

                        case SocketState.Game_Running:
                            break;
						case SocketState.InitializingCards:
							break;
						default: break;
					}
                    #endregion
                    break;
				case SocketEvetns.RES:
					#region Playing API
					
					// RES stored the event args as a JSON array, so each list element is one
					// emitted argument. Only the first element's en field picks a branch below.
					List<responce_revent_on> re = JsonConvert.DeserializeObject<List<responce_revent_on>>(data);
					if(re[0].en == "join")
                    {
						Debug.Log(re[0].data);
						Debug.LogError("data log responce= ");
						JsonData userData = JsonMapper.ToObject(re[0].data.ToString()); // You deserialize your json text into a JSonData Object
						print("userdata====" + userData["gameStarted"].ToString());

						JsonData firstUser = userData["users"][0];
						roomId = firstUser["roomId"].ToString();
						Debug.Log(userData["gameStarted"].ToString());
						// gameStarted is compared as text, so only a value whose string form is
						// exactly "1" starts the game here.
						if (userData["gameStarted"].ToString() == "1")
						{
							isgamestared = true;
							UiManager.instance.StartGame();
						}
					}else if(re[0].en == "remTime")
                    {
						JsonData time = JsonMapper.ToObject(re[0].data.ToString());
						remTime_text.text = time["time"].ToString();
						// A time of 12 shows "12" on the main label and "GameOver in : 12s" on the
						// waiting label.
						remTime_text_waiting.text = "GameOver in : "+time["time"].ToString()+"s";
					}
					else if (re[0].en == "getplayerscore")
                    {
						JsonData player_data = JsonMapper.ToObject(re[0].data.ToString());

						// Every key in allusers other than the local user id overwrites the
						// opponent label, so with several opponents the last such key read stays
						// shown.
						foreach(string key in player_data["allusers"].Keys)
                        {
							Debug.Log(key);
							if(key!=GlobalGameManager.instance.GetPlayerPersonalDetails().userId)
                            {
								JsonData opp_data = player_data["allusers"][key];
								// The score passes through Convert.ToInt32, so a value such as
								// "007" is shown as "7".
								Opponent_score.text = Convert.ToInt32(opp_data["totalScore"].ToString()).ToString();
							}
                        }
						
					}
					else if (re[0].en == "getWinner")
                    {
						winner_games_pnl.SetActive(true);
						JsonData Winner_data = JsonMapper.ToObject(re[0].data.ToString());
						JsonData users = Winner_data["allusers"];
						Debug.Log(Winner_data["allusers"][0]);
						// Every user entry is passed to the panel's init, but only the entry whose
						// userid matches the local player sets winner_msg; an isWin of 1 shows the
						// congratulation text.
						foreach (JsonData winner in Winner_data["allusers"])
                        {
							JsonData local_winner = winner;
							if (winner["userid"].ToString()== GlobalGameManager.instance.GetPlayerPersonalDetails().userId)
							{
								Debug.LogError("i'm winner = " + Convert.ToInt32(local_winner["isWin"].ToString()));
								if (Convert.ToInt32(local_winner["isWin"].ToString())==1)
								{
									winner_msg.text = "Congratulations..";
								}
                                else
                                {
									winner_msg.text = "Oops try again!";
								}

							}
							winner_games_pnl.GetComponent<winner_mamagment>().init(local_winner["name"].ToString(),local_winner["totalScore"].ToString(), local_winner["WinningAmt"].ToString(), local_winner["avatar"].ToString());
						}
					}
					else if (re[0].en == "getRemTimeTourna")
                    {
						Tournament_remTime.gameObject.SetActive(true);
						JsonData timer = JsonMapper.ToObject(re[0].data.ToString());
						// A remTime of 7 shows "Game Start in 7s".
						Tournament_remTime.text = "Game Start in " + timer["remTime"].ToString()+"s";
					}else if(re[0].en == "finalstartournament")
                    {
						Debug.Log(re[0].data);
						JsonData userData = JsonMapper.ToObject(re[0].data.ToString()); // You deserialize your json text into a JSonData Object
						print("userdata====" + userData);

						JsonData firstUser = userData["users"][0];
						roomId = firstUser["roomId"].ToString();
						Debug.Log(re[0].status.ToString());
						// Only a status whose string form is exactly "1.0" starts the game. Any
						// other status shows the ending text and quits five seconds later through
						// stopgame.
						if (re[0].status.ToString() == "1.0")
                        {
							isgamestared = true;
							UiManager.instance.StartGame();
						}else
						{
							Tournament_remTime.text = "Tournament Ending....";
							StartCoroutine(stopgame());
						}

					}

                    #endregion
                    break;
                case SocketEvetns.DISCONNECT:
                    // StartReconnectProcedure ignores the call while a reconnect coroutine is
                    // already running, so repeated DISCONNECT events do not start parallel
                    // retries.
                    StartReconnectProcedure();
                    break;

                default: break;
            }
        }
    }
	bool isgamestared;
	/// <summary>
	/// The five-second wait keeps the "Tournament Ending...." text on screen before UiManager
	/// quits.
	/// </summary>
	IEnumerator stopgame()
    {
		yield return new WaitForSeconds(5f);
		UiManager.instance.Quit();
	}
	/// <summary>
	/// Each top-level key is treated as an entry holding a roomId. Every key overwrites roomId, so
	/// the last key read wins, and Trim strips the quotes left by the string form.
	/// </summary>
	public void OnJoinUser(JSONObject data)
	{
		Debug.Log("Dataaaaaa::::" + data.keys.Count);
		for (int i = 0; i < data.keys.Count; ++i)
		{
			Debug.Log("11111111111111111111111111111111111");
			string id1 = data.keys[i].ToString().Trim('"');
			Debug.Log("222222222222222222222222222" + id1);
			Debug.Log("name=====" + name);
			string id2 = data.GetField(id1).GetField("roomId").ToString().Trim('"');
			Debug.LogError("room id sending . " + id2);
			roomId = id2;

		}
	}


	/// <summary>
	/// Called every REQUEST_SEND_DELAY seconds, so it emits at most five requests per second.
	/// </summary>
	private void SendSocketRequest()
    {

        if (socketRequest.Count > 0)
        {
            SocketRequest request = socketRequest[0];
            socketRequest.RemoveAt(0);

            // Plain text takes priority over JSON, and the check is for null, not empty.
            // LeaveTable's "" payload therefore goes out as plain data. A request with neither
            // payload is removed and never sent.
            if (request.plainDataToBeSend != null)
            {
                socketManager.Socket.Emit(request.emitEvent, request.plainDataToBeSend);
                return;
            }

            if (request.jsonDataToBeSend != null)
            {
                Debug.Log("socket sending Json request " + request.requestDataStructure + "          emitEvent   ==" + request.emitEvent + "  Time = " + DateTime.Now);

                socketManager.Socket.Emit(request.emitEvent, request.jsonDataToBeSend);
            }
        }

    }


   
    private void PlayGame(Socket socket, Packet packet, params object[] args)
    {
        string response = JsonMapper.ToJson(args);

        SocketResponse socketResponse = new SocketResponse();
        socketResponse.eventType = SocketEvetns.PLAY_GAME;
        socketResponse.data = response;
        this.socketResponse.Add(socketResponse);
    }
	/// <summary>
	/// The only handler here that carries game data. Its args become a JSON array string that the
	/// RES branch of HandleSocketResponse deserializes.
	/// </summary>
	private void RES(Socket socket, Packet packet, params object[] args)
	{
		string response = JsonMapper.ToJson(args);

		SocketResponse socketResponse = new SocketResponse();
		socketResponse.eventType = SocketEvetns.RES;
		socketResponse.data = response;
		this.socketResponse.Add(socketResponse);
	}


	private void OnPlayerCount(Socket socket, Packet packet, params object[] args)
    {
        string response = JsonMapper.ToJson(args);

        SocketResponse socketResponse = new SocketResponse();
        socketResponse.eventType = SocketEvetns.ONLINE_PLAYER_COUNT;
        socketResponse.data = response;
        this.socketResponse.Add(socketResponse);
    }

    private void OnSessionMessageFound(Socket socket, Packet packet, params object[] args)
    {
        string response = JsonMapper.ToJson(args);
        Debug.Log("OnSessionMessageFound = " + response + "  Time = " + DateTime.Now);

        SocketResponse socketResponse = new SocketResponse();
        socketResponse.eventType = SocketEvetns.SESSION_MESSAGE;
        socketResponse.data = response;
        this.socketResponse.Add(socketResponse);
    }

    private void SinglePlayerObject(Socket socket, Packet packet, params object[] args)
    {
        string response = JsonMapper.ToJson(args);

        SocketResponse socketResponse = new SocketResponse();
        socketResponse.eventType = SocketEvetns.SINGLE_PLAYER_OBJECT;
        socketResponse.data = response;
        this.socketResponse.Add(socketResponse);
    }

    private void StartMatchCountDown(Socket socket, Packet packet, params object[] args)
    {
        string response = JsonMapper.ToJson(args);

        SocketResponse socketResponse = new SocketResponse();
        socketResponse.eventType = SocketEvetns.MATCH_MAKING_COUNT_DOWN;
        socketResponse.data = response;
        this.socketResponse.Add(socketResponse);
    }

    private void RollDiceCountDown(Socket socket, Packet packet, params object[] args)
    {
        string response = JsonMapper.ToJson(args);

        SocketResponse socketResponse = new SocketResponse();
        socketResponse.eventType = SocketEvetns.ROLL_DICE_COUNT_DOWN;
        socketResponse.data = response;
        this.socketResponse.Add(socketResponse);
    }

    private void OnDiceResultFound(Socket socket, Packet packet, params object[] args)
    {
        string response = JsonMapper.ToJson(args);

        SocketResponse socketResponse = new SocketResponse();
        socketResponse.eventType = SocketEvetns.ON_DICE_RESULT_FOUND;
        socketResponse.data = response;
        this.socketResponse.Add(socketResponse);
    }

    private void OnTokenMoveEventFound(Socket socket, Packet packet, params object[] args)
    {
        string response = JsonMapper.ToJson(args);

        SocketResponse socketResponse = new SocketResponse();
        socketResponse.eventType = SocketEvetns.ON_TOKEN_MOVE_EVENT_FOUND;
        socketResponse.data = response;
        this.socketResponse.Add(socketResponse);
    }

    private void OnTokenMoveDelayFound(Socket socket, Packet packet, params object[] args)
    {
        string response = JsonMapper.ToJson(args);

        SocketResponse socketResponse = new SocketResponse();
        socketResponse.eventType = SocketEvetns.TOKEN_MOVE_DELAY;
        socketResponse.data = response;
        this.socketResponse.Add(socketResponse);
    }

    private void OnReconnected(Socket socket, Packet packet, params object[] args)
    {
        string response = JsonMapper.ToJson(args);

        SocketResponse socketResponse = new SocketResponse();
        socketResponse.eventType = SocketEvetns.ON_RECONNECTED;
        socketResponse.data = response;
        this.socketResponse.Add(socketResponse);
    }

    private void OnMessageFound(Socket socket, Packet packet, params object[] args)
    {
        string response = JsonMapper.ToJson(args);

        SocketResponse socketResponse = new SocketResponse();
        socketResponse.eventType = SocketEvetns.ON_MESSAGE_FOUND;
        socketResponse.data = response;
        this.socketResponse.Add(socketResponse);
    }

    private void OnRoomDetailsFound(Socket socket, Packet packet, params object[] args)
    {
        string response = JsonMapper.ToJson(args);

        SocketResponse socketResponse = new SocketResponse();
        socketResponse.eventType = SocketEvetns.ON_ROOM_DETAILS_FOUND;
        socketResponse.data = response;
        this.socketResponse.Add(socketResponse);
    }




    /// <summary>
    /// CONNECT and DISCONNECT entries carry no data; their meaning comes entirely from eventType.
    /// </summary>
    private void OnServerConnect(Socket socket, Packet packet, params object[] args)
    {
		Debug.Log("start connected");
		SocketResponse socketResponse = new SocketResponse();
        socketResponse.eventType = SocketEvetns.CONNECT;
        this.socketResponse.Add(socketResponse);
    }

    private void OnServerDisconnect(Socket socket, Packet packet, params object[] args)
    {
        SocketResponse socketResponse = new SocketResponse();
        socketResponse.eventType = SocketEvetns.DISCONNECT;
        this.socketResponse.Add(socketResponse);
    }

    private void OnError(Socket socket, Packet packet, params object[] args)
    {
        // A DISCONNECT is queued only if the socket is no longer open, so an error on a live
        // connection does not start reconnecting.
        if (!socket.IsOpen)
        {
            SocketResponse socketResponse = new SocketResponse();
            socketResponse.eventType = SocketEvetns.DISCONNECT;
            this.socketResponse.Add(socketResponse);
        }
    }

    private void OnReconnect(Socket socket, Packet packet, params object[] args)
    {

    }

    private void OnReconnecting(Socket socket, Packet packet, params object[] args)
    {
    }

    private void OnReconnectAttempt(Socket socket, Packet packet, params object[] args)
    {
        SocketResponse socketResponse = new SocketResponse();
        socketResponse.eventType = SocketEvetns.RECONNECT_ATTEMPT;
        this.socketResponse.Add(socketResponse);
    }

    private void OnReconnectFailed(Socket socket, Packet packet, params object[] args)
    {
    }

    public void LeaveTable()
    {
        SocketRequest request = new SocketRequest();
        request.emitEvent = "leftFromTable";
        request.plainDataToBeSend = "";
        request.jsonDataToBeSend = null;
        request.requestDataStructure = "";
        socketRequest.Add(request);
    }

    void StartReconnectProcedure()
    {
        if(!isPreocedureRunning)
            StartCoroutine(WaitForReconnect());
    }

    bool isPreocedureRunning = false;

    /// <summary>
    /// Each loop pass waits one second. While the socket stays closed, the manager is rebuilt
    /// whenever counter is a multiple of 3, which happens after about 1, 4, 7 ... 28 seconds, on
    /// top of the rebuild made before the loop. An open socket sets counter to maxCount, and the
    /// following increment ends the loop.
    /// </summary>
    IEnumerator WaitForReconnect()
    {
        isPreocedureRunning = true;
        // ReConnecting makes the next CONNECT in HandleSocketResponse queue a userReconnect
        // request.
        SetSocketState(SocketState.ReConnecting);
        ReConnect();
        int counter = 0;
        int maxCount = 30;
        int reInitialisationCount = 3;
        while (counter < maxCount)
        {
            yield return new WaitForSeconds(1);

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

		// The flag is cleared whether or not the socket opened, so a later DISCONNECT or O press
		// can start a new round of up to about 30 seconds.
		isPreocedureRunning = false;
	}

    /// <summary>
    /// Sends the table id stored by SetTableId; if SetTableId was never called, tableId is whatever
    /// TABLE_ID still holds.
    /// </summary>
    void RequestForMatchStatus()
    {
        ReconnectData reconnectData = new ReconnectData();
        reconnectData.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
        reconnectData.tableId = TABLE_ID;
        reconnectData.playerType = PLAYER_TYPE;

        string jsonToSend = JsonMapper.ToJson(reconnectData);

        var jsonData = BestHTTP.JSON.Json.Decode(jsonToSend);

        SocketRequest request = new SocketRequest();
        request.emitEvent = "userReconnect";
        request.plainDataToBeSend = null;
        request.jsonDataToBeSend = jsonData;
        request.requestDataStructure = jsonToSend;
        socketRequest.Add(request);
    }

	void join_match_details()
	{
		Join_game_Data pending_match_send = new Join_game_Data();
		Debug.Log("GlobalGameManager.instance.GetPlayerPersonalDetails().userId = " + GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
		pending_match_send.userid = GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
		// The match details' roomId is sent under the key betid; in join_tournament_match_details
		// the same value is sent as tournaid.
		pending_match_send.betid = GlobalGameManager.instance.GetMatchdetails().roomId;
		string jsonToSend = JsonMapper.ToJson(pending_match_send);

		var jsonData = BestHTTP.JSON.Json.Decode(jsonToSend);

		SocketRequest request = new SocketRequest();
		request.emitEvent = "join";
		request.plainDataToBeSend = null;
		request.jsonDataToBeSend = jsonData;
		request.requestDataStructure = jsonToSend;
		socketRequest.Add(request);
	}
	void join_tournament_match_details()
	{
		Join_tournament_game_Data pending_match_send = new Join_tournament_game_Data();
		Debug.Log("GlobalGameManager.instance.GetPlayerPersonalDetails().userId = " + GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
		pending_match_send.userid = GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
		pending_match_send.tournaid = GlobalGameManager.instance.GetMatchdetails().roomId;
		string jsonToSend = JsonMapper.ToJson(pending_match_send);

		var jsonData = BestHTTP.JSON.Json.Decode(jsonToSend);

		SocketRequest request = new SocketRequest();
		request.emitEvent = "jointourna";
		request.plainDataToBeSend = null;
		request.jsonDataToBeSend = jsonData;
		request.requestDataStructure = jsonToSend;
		socketRequest.Add(request);
	}


	IEnumerator WaitAndCheckInternetConnection()
    {
        while (true)
        {
            yield return new WaitForSeconds(2f);
        }
    }


    public void OnResumeGame()
    {
    }

    IEnumerator WaitAndShowLoadingScreen()
    {
        if (GetSocketState() == SocketState.Game_Running)
        {
            yield return new WaitForSeconds(5);
        }
        else
        {
            yield return new WaitForSeconds(1);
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
	/// Stops both pumps and empties both queues, so nothing queued earlier is sent or handled. Only
	/// a later Connect restarts the pumps.
	/// </summary>
	public void ResetConnection()
    {
        if(socketManager != null)
        {
            if (socketManager.Socket.IsOpen)
            {
                socketManager.Close();
            }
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
	/// Same teardown as ResetConnection, except the state is left at ReConnecting, so the next
	/// CONNECT handled after Connect queues a userReconnect request.
	/// </summary>
	public void ResetConnection_pending()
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
	/// The id is stored for RequestForMatchStatus, and the static event is raised only if it has
	/// subscribers.
	/// </summary>
	public void SetTableId(string tableId)
    {
        TABLE_ID = tableId;
        Debug.LogError("TABLE_ID:  " + TABLE_ID);

        OnTableIDFOundEvent?.Invoke(TABLE_ID);
    }
   
}

[Serializable]
public class SocketRequest
{
    /// <summary>
    /// Emitted only when plainDataToBeSend is null; it holds the object decoded from
    /// requestDataStructure.
    /// </summary>
    public object jsonDataToBeSend;
    /// <summary>
    /// A null value sends the JSON payload instead; any non-null value, including "", is emitted as
    /// plain data.
    /// </summary>
    public string plainDataToBeSend;
    public string emitEvent;
    /// <summary>
    /// The JSON text of the payload, used only for the send log.
    /// </summary>
    public string requestDataStructure;
}
[System.Serializable]
public class connect_userdata
{
	public string userId;
	public string socketId;
}
[System.Serializable]
public class SocketResponse
{
    public SocketEvetns eventType;
    /// <summary>
    /// The JSON array form of the event args; it is null for CONNECT, DISCONNECT and
    /// RECONNECT_ATTEMPT entries.
    /// </summary>
    public string data;
}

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

/// <summary>
/// LitJson writes these field names as the keys of the userReconnect message, so they must match
/// what the server expects.
/// </summary>
[Serializable]
public class ReconnectData
{
    public string userId;
    public string tableId;
    public string playerType;
}
/// <summary>
/// Its field names become the JSON keys of the "join" emit built in join_match_details.
/// </summary>
[System.Serializable]
public class Join_game_Data
{
	public string userid;
	public string betid;
}
/// <summary>
/// Its field names become the JSON keys of the "jointourna" emit built in
/// join_tournament_match_details.
/// </summary>
[System.Serializable]
public class Join_tournament_game_Data
{
	public string userid;
	public string tournaid;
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
}
