/*
 * Keeps one Socket.IO connection to the game server through BestHTTP's SocketManager, and turns
 * server events into calls on carroulette_Gamemanager, GlobalGameManager and InGameUiManager. Each
 * incoming handler turns its args into JSON text with LitJson. It then either acts on that JSON
 * directly or wraps it in a SocketResponse and passes it to HandleSocketResponse, which switches
 * on the event type. Each outgoing request builds a data object, serializes it with LitJson,
 * decodes it with BestHTTP's Json.Decode, and emits it through SendSocketRequest. The handlers and
 * requests share socketState, which picks what a CONNECT event does, and tableId, which is learned
 * from the playerObject event and sent with most requests. Awake must run before Start's Connect,
 * and every request needs socketManager to be non-null.
 */
#pragma warning disable CS0618, CS0219

using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using BestHTTP.JSON;
using BestHTTP.SocketIO;
using BestHTTP.SocketIO.Events;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;

public class carroulette_Socket_Controller : MonoBehaviour
{
	/// <summary>
	/// Singleton reference assigned in Awake; other scripts reach the controller through it, and
	/// the most recently awoken instance wins.
	/// </summary>
	public static carroulette_Socket_Controller instance;

	private const float RESPONSE_READ_DELAY = 0.2f;

	private const float REQUEST_SEND_DELAY = 0.2f;


	/// <summary>
	/// Replaced with a new manager on every ReConnect call, so every handler and every emit goes
	/// through whichever manager is current; it stays null until the first ReConnect.
	/// </summary>
	public SocketManager socketManager;

	/// <summary>
	/// Serialized so it can be watched in the Inspector; HandleSocketResponse reads it on CONNECT
	/// to choose between joining and asking for match status.
	/// </summary>
	[SerializeField]
	private SocketState socketState;

	/// <summary>
	/// Stays empty until a playerObject event arrives, so requests sent before that carry an empty
	/// tableId.
	/// </summary>
	private string tableId = "";

	private string lastSereverRequest;

	/// <summary>
	/// Raw JSON of the last PLAY_GAME or place_bet_timer response that HandleSocketResponse
	/// handled.
	/// </summary>
	private string lastServerResponse = "";

	/// <summary>
	/// Private and only read by GetRoundNo, so that method returns its initial 0.
	/// </summary>
	private int roundNo = 0;

	/// <summary>
	/// Guard that lets only one WaitAndCheckSocketState coroutine run at a time; the coroutine
	/// clears it on its last frame.
	/// </summary>
	private bool isRunningSocketStateRoutine;

	/// <summary>
	/// Guard that StartReconnectProcedure checks so that only one WaitForReconnect coroutine is
	/// started through it.
	/// </summary>
	private bool isProcedureRunning;

	public bool issetted_first_card;

	private int j;

	/// <summary>
	/// Sets the singleton and resets the state to NULL before any Start runs, so Connect can then
	/// move it to Connecting.
	/// </summary>
	void Awake()
	{
		instance = this;
		SetSocketState(SocketState.NULL);
	}

	// Use this for initialization
	void Start()
	{
		// Called without arguments, so the state becomes Connecting and the first CONNECT event
		// sends the join request.
		Connect();

		// Starts the connectivity watchdog, which runs for the life of this component.
		StartCoroutine(WaitAndCheckInternetConnection());
	}

	/// <summary>
	/// Polled every frame: pressing J emits an oldMatchResult request for the current table.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.J))
		{
			RequestForLastRoundResult();
		}
	}

	/// <summary>
	/// Checks every 3 seconds. It only acts while the game is running and WebServices reports no
	/// internet, and then it only closes the socket; it starts no reconnect of its own.
	/// </summary>
	IEnumerator WaitAndCheckInternetConnection()
	{
		while (true)
		{
			yield return new WaitForSeconds(3.0f);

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
	/// Order matters here. ResetConnection may set the state to NULL, so the Connecting or
	/// ReConnecting state has to be set after it and before ReConnect, because the CONNECT handler
	/// reads it.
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

		ReConnect();
	}

	/// <summary>
	/// Throws away any old manager and builds a new one. Every call registers all the event
	/// handlers again on the new instance, so handlers never outlive their manager.
	/// </summary>
	void ReConnect()
	{
		if (socketManager != null)
		{
			socketManager.Close();
		}
		socketManager = null;

		SocketOptions options = new SocketOptions();
		// A connection attempt gives up after 4 seconds; on an internal error whose text contains
		// "Connection timed out", OnError calls this method again.
		options.Timeout = new TimeSpan(0, 0, 4);
		// The library's own reconnection is turned off, and reconnecting is driven by
		// WaitForReconnect, WaitAndCheckSocketState and OnError instead.
		options.Reconnection = false;
		// With AutoConnect off, the connection waits for the Open call at the end, so every
		// handler is attached before any event can arrive.
		options.AutoConnect = false;
		options.ReconnectionDelayMax = new TimeSpan(0, 0, 4);

		socketManager = new SocketManager(new Uri("http://game-server.example:3010/socket.io/"), options);

		socketManager.Socket.On(SocketIOEventTypes.Connect, OnServerConnect);
		socketManager.Socket.On(SocketIOEventTypes.Disconnect, OnServerDisconnect);
		socketManager.Socket.On(SocketIOEventTypes.Error, OnError);

		socketManager.Socket.On("reconnect", OnReconnect);
		socketManager.Socket.On("reconnecting", OnReconnecting);
		socketManager.Socket.On("reconnect_attempt", OnReconnectAttempt);
		socketManager.Socket.On("reconnect_failed", OnReconnectFailed);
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
		socketManager.Socket.On("resetData", onResetData);
		// "updateWinning" is registered here and again further down with on_UpdateWinners, so two
		// handlers are bound to the same event name.
		socketManager.Socket.On("updateWinning", onupdateWinning);
		socketManager.Socket.On("lastTrumpCards", onlastTrumpCards);

		socketManager.Socket.On("lastWinnings", onlastWinnings);
		socketManager.Socket.On("leaveUser", onleaveUser);
		socketManager.Socket.On("lastCards", Lat_Card_Dragon);
		socketManager.Socket.On("winType", on_Updatewinnertype);
		socketManager.Socket.On("updateWinning", on_UpdateWinners);

		// Opens the connection only after all handlers are attached.
		socketManager.Open();

	}

	/// <summary>
	/// Closes the socket only if it is open. When not reconnecting, it also cancels pending Invoke
	/// calls for the two dispatch methods, which are scheduled by name, and resets the state to
	/// NULL.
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
	public void PrintTotalSocketResponse()
	{
		Debug.Log("Response count = ");
	}

	/// <summary>
	/// Starts WaitForReconnect only if none is already running through this entry point.
	/// </summary>
	private void StartReconnectProcedure()
	{
		if (!isProcedureRunning)
		{
			StartCoroutine(WaitForReconnect());
		}
	}

	/// <summary>
	/// Polls once a second for up to 30 seconds. When the socket is still closed and the loop index
	/// is a multiple of 5 (0, 5, 10, 15, 20, 25), it rebuilds the manager, so the first rebuild
	/// comes one second after the one at the top. Example: the socket opens at i = 7, i is set to
	/// 30, the loop's increment makes it 31 and the loop exits.
	/// </summary>
	IEnumerator WaitForReconnect()
	{
		isProcedureRunning = true;

		if (InGameUiManager.instance != null)
		{
			InGameUiManager.instance.ShowMessage("Poor Network connection, Please check your internet connection", null, "OK");
			InGameUiManager.instance.ShowSocketMessage("ReConnecting");
		}
		SetSocketState(SocketState.ReConnecting);
		ReConnect();

		int maxAttempts = 30;
		int reconnectInterval = 5;
		for (int i = 0; i < maxAttempts; i++)
		{
			yield return new WaitForSeconds(1.0f);

			if (socketManager.Socket.IsOpen)
			{
				// Jumps the index to the limit so the for loop ends after this pass.
				i = maxAttempts;
			}
			else if (i % reconnectInterval == 0)
			{
				ReConnect();
			}
		}

		// If the socket is still closed after all attempts, the user is offered Retry, which
		// starts this coroutine again, or Cancel, which goes back to the main menu.
		if (!socketManager.Socket.IsOpen && InGameUiManager.instance != null)
		{
			InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage);
			InGameUiManager.instance.ShowMessage("ReConnect Attempt failed, please check your network connection",
				() => StartCoroutine(WaitForReconnect()),
				() => InGameUiManager.instance.GoToMainMenu(false),
				"Retry", "Cancel");
		}

		// Cleared only after the loop and the dialog setup have finished, so the guard covers the
		// whole polling window.
		isProcedureRunning = false;
	}

	/// <summary>
	/// Runs the CONNECT response synchronously. No data is attached, because the CONNECT case only
	/// looks at socketState.
	/// </summary>
	private void OnServerConnect(Socket socket, Packet packet, params object[] args)
	{
		Debug.Log("Enter in OnServerConnect Time = " + DateTime.Now);
		SocketResponse response = new SocketResponse();

		response.eventType = SocketEvetns_andrbhr.CONNECT;

		HandleSocketResponse(response);
	}

	/// <summary>
	/// Logs the disconnect arguments; the DISCONNECT case in HandleSocketResponse takes no action.
	/// </summary>
	private void OnServerDisconnect(Socket socket, Packet packet, params object[] args)
	{
		string message = JsonConvert.SerializeObject(args);
		Debug.Log("Enter in OnServerDisconnect " + message + "  Time = " + DateTime.Now);

		SocketResponse response = new SocketResponse();

		response.eventType = SocketEvetns_andrbhr.DISCONNECT;

		HandleSocketResponse(response);
	}

	/// <summary>
	/// Handles the server's "userReconnectMsg" event by passing its JSON along as an OnReconnected
	/// response.
	/// </summary>
	private void OnReconnected(Socket socket, Packet packet, params object[] args)
	{
		string message = JsonMapper.ToJson(args);
		Debug.Log("OnReconnected = " + message + "  Time = " + DateTime.Now);

		SocketResponse response = new SocketResponse();

		response.eventType = SocketEvetns_andrbhr.OnReconnected;

		response.data = message;

		HandleSocketResponse(response);
	}

	/// <summary>
	/// The first argument is cast to BestHTTP's Error to read its code. Only an Internal error
	/// whose serialized text contains "Connection timed out" rebuilds the manager, and it leaves
	/// socketState as it is; User errors and all other codes are only logged.
	/// </summary>
	private void OnError(Socket socket, Packet packet, params object[] args)
	{
		string message = JsonConvert.SerializeObject(args);

		Debug.LogError("Disconnect error message = " + message);

		var errorCode = (args[0] as Error).Code;
		if (errorCode == SocketIOErrors.Internal)
		{
			Debug.LogError("Internal error! Time = " + DateTime.Now);
			if (message.Contains("Connection timed out"))
			{
				ReConnect();
			}

		}
		else if (errorCode == SocketIOErrors.User)
		{
			Debug.LogError("Exception in an event handler! Time = " + DateTime.Now);
		}
		else
		{
			Debug.LogError("server error! Time = " + DateTime.Now);
		}
	}

	private void OnReconnect(Socket socket, Packet packet, params object[] args)
	{
		Debug.Log("Reconnected Time = " + DateTime.Now);
	}

	/// <summary>
	/// Dispatches RECONNECT_ATTEMPT without data; HandleSocketResponse has no case for this type.
	/// </summary>
	private void OnReconnectAttempt(Socket socket, Packet packet, params object[] args)
	{
		Debug.Log("Enter in OnReconnectAttempt Time = " + DateTime.Now);

		SocketResponse response = new SocketResponse();
		response.eventType = SocketEvetns_andrbhr.RECONNECT_ATTEMPT;
		HandleSocketResponse(response);
	}

	private void OnReconnectFailed(Socket socket, Packet packet, params object[] args)
	{
		Debug.Log("ReconnectFailed Time = " + DateTime.Now);
	}

	private void OnReconnecting(Socket socket, Packet packet, params object[] args)
	{
		Debug.Log("Reconnecting Time = " + DateTime.Now);
	}

	#region RECEIVING Socket EVENTS


	/// <summary>
	/// Handles "playerObject" inline instead of going through HandleSocketResponse. The JSON has
	/// the form [[player, player, ...]], so [0] is the player list and [0][0] is the first player,
	/// whose tableId becomes the current table. If the state was ReConnecting, it becomes
	/// Game_Running and the reconnect message screen is removed.
	/// </summary>
	private void PlayGame(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("PlayGame = " + jsonData + "  Time = " + DateTime.Now);

		SocketResponse response = new SocketResponse();

		response.eventType = SocketEvetns_andrbhr.PLAY_GAME;

		response.data = jsonData;

		if (GetSocketState() == SocketState.ReConnecting)
		{
			SetSocketState(SocketState.Game_Running);
			
			InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage);
		}


		JsonData matchingActivePlayerData = JsonMapper.ToObject(response.data);

		// Needs at least one player in the list; an empty list makes this index fail before any
		// wallet is updated.
		SetTableId(matchingActivePlayerData[0][0]["tableId"].ToString(), 0);

		// Only the entry whose userId matches the local USER_ID updates the wallet. int.Parse
		// throws on a userId that isn't an integer, and the float.Parse calls use the current
		// culture.
		for (int i = 0; i < matchingActivePlayerData[0].Count; i++)
		{
			// For the local player this branch also stores bonus2 as bonusCoins. The same wallet
			// update is then done again by the block below.
			if (j < 6)
			{

				int UserID_ = int.Parse(matchingActivePlayerData[0][i]["userId"].ToString());
				if (GlobalGameManager.USER_ID != UserID_)
				{
					int r = UnityEngine.Random.Range(0, 5);
				}
				else if (GlobalGameManager.USER_ID == UserID_)
				{
					PlayerPersonalDetails playerInfo = GlobalGameManager.instance.GetPlayerPersonalDetails();
					playerInfo.mainWallet = matchingActivePlayerData[0][i]["mainWallet"].ToString();
					playerInfo.winWallet = matchingActivePlayerData[0][i]["winWallet"].ToString();
					playerInfo.bonusCoins = float.Parse(matchingActivePlayerData[0][i]["bonus2"].ToString());
					// Total points are the main wallet plus the win wallet, stored as a string.
					// For example, "100" and "25.5" give "125.5", which is then passed as a float
					// to the game manager.
					playerInfo.gamePoints[0] = (float.Parse(playerInfo.mainWallet) + float.Parse(playerInfo.winWallet)).ToString();
					GlobalGameManager.instance.SetPlayerPersonalDetails(playerInfo);
					carroulette_Gamemanager.instance.onupdate_wallet_amount(float.Parse(playerInfo.gamePoints[0]));
				}
			}
			int si_userid = int.Parse(matchingActivePlayerData[0][i]["userId"].ToString());
			if (GlobalGameManager.USER_ID == si_userid)
			{
				PlayerPersonalDetails playerInfo = GlobalGameManager.instance.GetPlayerPersonalDetails();
				playerInfo.mainWallet = matchingActivePlayerData[0][i]["mainWallet"].ToString();
				playerInfo.winWallet = matchingActivePlayerData[0][i]["winWallet"].ToString();
				playerInfo.gamePoints[0] = (float.Parse(playerInfo.mainWallet) + float.Parse(playerInfo.winWallet)).ToString();
				GlobalGameManager.instance.SetPlayerPersonalDetails(playerInfo);
				carroulette_Gamemanager.instance.onupdate_wallet_amount(float.Parse(playerInfo.gamePoints[0]));
			}
		}
	}

	/// <summary>
	/// Only logs the leaving user's payload; the parsed JsonData is not read.
	/// </summary>
	void onleaveUser(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("onleaveUser = " + jsonData + "  Time = " + DateTime.Now);

		JsonData JD = JsonMapper.ToObject(jsonData);
	}
	/// <summary>
	/// Logs the winning update at error level; on_UpdateWinners, registered for the same event
	/// name, is the method that acts on it.
	/// </summary>
	void onupdateWinning(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.LogError("onupdateWinning = " + jsonData + "  Time = " + DateTime.Now);

		JsonData JD = JsonMapper.ToObject(jsonData);

	}
	/// <summary>
	/// Expects a JSON array of objects with cardIndexNo and cardNo fields, which Newtonsoft maps to
	/// card_data_ab by name.
	/// </summary>
	void onupdateTrumpCard(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("onupdateTrumpCard = " + jsonData + "  Time = " + DateTime.Now);

		JsonData JD = JsonMapper.ToObject(jsonData);
		List<card_data_ab> cardNumbers = JsonConvert.DeserializeObject<List<card_data_ab>>(jsonData);

	}
	/// <summary>
	/// Asks the game manager to reset its round state; the payload is only logged.
	/// </summary>
	void onResetData(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("oNResetData = " + jsonData + "  Time = " + DateTime.Now);

		carroulette_Gamemanager.instance.ResetData();
	}

	/// <summary>
	/// The args array wraps a single array of strings, so it is read as a list of lists and element
	/// [0] is the history. set_history is called only when that history has at least one entry.
	/// </summary>
	void onlastWinnings(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("onlastWinnings = " + jsonData + "  Time = " + DateTime.Now);
		List<List<String>> cardNumbers = JsonConvert.DeserializeObject<List<List<String>>>(jsonData);

		List<String> p = cardNumbers[0];

		if (p.Count > 0)
		{
			carroulette_Gamemanager.instance.set_history(p);
			
		}
	}

	/// <summary>
	/// Bound to "lastTrumpCards"; receiving that event does nothing.
	/// </summary>
	void onlastTrumpCards(Socket socket, Packet packet, params object[] args)
	{
	}

	/// <summary>
	/// Handles "lastCards". Each entry in args[0] has a cardNo list whose first two values are
	/// compared. Equal values give "Tie", a higher first value gives "D", and a higher second value
	/// gives "T". For example, [7,3] gives D, [2,9] gives T and [5,5] gives Tie. Each entry needs
	/// at least two values.
	/// </summary>
	void Lat_Card_Dragon(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("Lat_Card_Dragon = " + jsonData + "  Time = " + DateTime.Now);

		List<List<last_history>> cardNumbers = JsonConvert.DeserializeObject<List<List<last_history>>>(jsonData);

		Debug.Log("data count = " + cardNumbers[0].Count);
		if (cardNumbers[0].Count > 0)
		{
			foreach (last_history s in cardNumbers[0])
			{
				if (s.cardNo[0] == s.cardNo[1])
				{
					s.winningTypeText = "Tie";
					
				}
				else if (s.cardNo[0] > s.cardNo[1])
				{
				
					s.winningTypeText = "D";
				}
				else
				{
					s.winningTypeText = "T";
				}
			}
		}
	}
	   
	/// <summary>
	/// The first argument is the win type as a number; Convert.ToInt32 throws if its text is not an
	/// integer.
	/// </summary>
	void on_Updatewinnertype(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);

		Debug.Log("on_Updatewinnertype = " + jsonData + "  Time = " + DateTime.Now);

		int winType = Convert.ToInt32(JsonMapper.ToObject(jsonData)[0].ToString());
		Debug.LogError("winType = " + winType);
		carroulette_Gamemanager.instance.updatewintype(winType);
	}
	/// <summary>
	/// Reads userId and winAmt from the first argument. Convert.ToInt32 on text such as "12.5"
	/// throws FormatException, so both values must be whole numbers.
	/// </summary>
	void on_UpdateWinners(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);

		Debug.Log("on_UpdateWinners = " + jsonData + "  Time = " + DateTime.Now);
		JsonData matchingActivePlayerData = JsonMapper.ToObject(jsonData);

		int user_id = Convert.ToInt32(matchingActivePlayerData[0]["userId"].ToString());
		Debug.Log("userid = " + user_id);
		int amount = Convert.ToInt32(matchingActivePlayerData[0]["winAmt"].ToString());
		carroulette_Gamemanager.instance.onWinner_Update(user_id,amount);

	}

	/// <summary>
	/// This and the similar handlers below only log the payload and forward it as a typed
	/// SocketResponse. Types without a case in HandleSocketResponse stop there.
	/// </summary>
	private void JokerCardDetails(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("JokerCardDetails = " + jsonData + "  Time = " + DateTime.Now);

		SocketResponse response = new SocketResponse();

		response.eventType = SocketEvetns_andrbhr.JOKER_CARD_DETAILS;

		response.data = jsonData;
		HandleSocketResponse(response);
	}

	private void OnGotTableResult(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("OnGotTableResult = " + jsonData + "  Time = " + DateTime.Now);

		SocketResponse response = new SocketResponse();

		response.eventType = SocketEvetns_andrbhr.TABLE_RESULT;

		response.data = jsonData;
		HandleSocketResponse(response);
	}

	private void OnNextRoundTimerFound(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("OnNextRoundTimerFound = " + jsonData + "  Time = " + DateTime.Now);

		SocketResponse response = new SocketResponse();

		response.eventType = SocketEvetns_andrbhr.NEXT_ROUND_COUNT_DOWN;

		response.data = jsonData;
		HandleSocketResponse(response);
	}

	private void OnGameOverTimerFound(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("OnGameOverTimerFound = " + jsonData + "  Time = " + DateTime.Now);

		SocketResponse response = new SocketResponse();

		response.eventType = SocketEvetns_andrbhr.GAME_OVER_COUNT_DOWN;

		response.data = jsonData;
		HandleSocketResponse(response);
	}

	private void OnShowCardTimeFound(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("OnShowCardTimeChanged = " + jsonData + "  Time = " + DateTime.Now);

		SocketResponse response = new SocketResponse();

		response.eventType = SocketEvetns_andrbhr.SHOW_CARD_TIME;

		response.data = jsonData;
		HandleSocketResponse(response);
	}

	private void OnTurnChange(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("OnTurnChange = " + jsonData + "  Time = " + DateTime.Now);

		SocketResponse response = new SocketResponse();

		response.eventType = SocketEvetns_andrbhr.ON_TURN_CHANGE;

		response.data = jsonData;
		HandleSocketResponse(response);
	}

	/// <summary>
	/// Handles "waitingCountdown" directly. The first argument is the seconds left to place bets: a
	/// positive value keeps betting open (for example, 15 passes (15, true)), while zero or less
	/// passes false (0 passes (0, false)).
	/// </summary>
	private void MatchCountDown(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
        Debug.Log("MatchCountDown = " + jsonData + "  Time = " + DateTime.Now);

		int timmer = Convert.ToInt32(JsonMapper.ToObject(jsonData)[0].ToString());
		if (timmer > 0)
		{
			carroulette_Gamemanager.instance.update_place_bet_timmer((timmer), true);
		}
		else
		{
			carroulette_Gamemanager.instance.update_place_bet_timmer((timmer), false);
		}
		SocketResponse response = new SocketResponse();

		response.eventType = SocketEvetns_andrbhr.place_bet_timer;

		response.data = jsonData;
	}

	private void PlayerCountDown(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("PlayerCountDown = " + jsonData + "  Time = " + DateTime.Now);

		SocketResponse response = new SocketResponse();

		response.eventType = SocketEvetns_andrbhr.PLAYER_TURN_COUNT_DOWN;

		response.data = jsonData;
		HandleSocketResponse(response);
	}

	/// <summary>
	/// Handles "currentBet". userId, betAmt and type are read as integers, and onplacebet is run as
	/// a coroutine on this component, so it stops if this GameObject is deactivated.
	/// </summary>
	private void OnPlacebetresponcefound(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("OnPlacebetresponcefound = " + jsonData + "  Time = " + DateTime.Now);
		JsonData matchingActivePlayerData = JsonMapper.ToObject(jsonData);

		int user_id = Convert.ToInt32(matchingActivePlayerData[0]["userId"].ToString());
		Debug.Log("userid = " + user_id);
		int betamount = Convert.ToInt32(matchingActivePlayerData[0]["betAmt"].ToString());
		int betamount_type = Convert.ToInt32(matchingActivePlayerData[0]["type"].ToString());

		StartCoroutine(carroulette_Gamemanager.instance.onplacebet(user_id, betamount, betamount_type));


	}

	private void OnTossDataFound(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("OnTossDataFound = " + jsonData + "  Time = " + DateTime.Now);

		SocketResponse response = new SocketResponse();

		response.eventType = SocketEvetns_andrbhr.TOSS_DATA;

		response.data = jsonData;
		HandleSocketResponse(response);
	}

	/// <summary>
	/// Would forward a toss timer payload as TOSS_TIMER; no On call in ReConnect binds it.
	/// </summary>
	private void OnTossTimerFound(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("OnTossTimerFound = " + jsonData + "  Time = " + DateTime.Now);

		SocketResponse response = new SocketResponse();

		response.eventType = SocketEvetns_andrbhr.TOSS_TIMER;

		response.data = jsonData;
		HandleSocketResponse(response);
	}

	/// <summary>
	/// Only logs a rejoin payload.
	/// </summary>
	private void OnReJoinSoccess(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("OnReJoinSoccess = " + jsonData + "  Time = " + DateTime.Now);
	}

	private void OnPrivateRoomDetailsFound(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("OnPrivateRoomDetailsFound = " + jsonData + "  Time = " + DateTime.Now);

		SocketResponse response = new SocketResponse();

		response.eventType = SocketEvetns_andrbhr.ON_PRIVATE_ROOM_DETAILS_FOUND;

		response.data = jsonData;
		HandleSocketResponse(response);
	}

	private void OnRematchTimerFound(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("OnRematchTimerFound = " + jsonData + "  Time = " + DateTime.Now);

		SocketResponse response = new SocketResponse();

		response.eventType = SocketEvetns_andrbhr.ON_REMATCH_TIMER_FOUND;

		response.data = jsonData;
		HandleSocketResponse(response);
	}

	private void OnRematchDetailsFound(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("OnRematchDetailsFound = " + jsonData + "  Time = " + DateTime.Now);

		SocketResponse response = new SocketResponse();

		response.eventType = SocketEvetns_andrbhr.ON_REMATCH_DETAILS_FOUND;

		response.data = jsonData;
		HandleSocketResponse(response);
	}

	private void OnForceLeftResponseFound(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("OnForceLeftResponseFound = " + jsonData + "  Time = " + DateTime.Now);

		SocketResponse response = new SocketResponse();

		response.eventType = SocketEvetns_andrbhr.ON_FORCE_LEFT_RESPONSE_FOUND;

		response.data = jsonData;
		HandleSocketResponse(response);
	}


	/// <summary>
	/// Forwards an old-match result payload as ON_LAST_ROUND_RESULT_FOUND.
	/// </summary>
	private void OnLastRoundResultFound(Socket socket, Packet packet, params object[] args)
	{
		var jsonData = JsonMapper.ToJson(args);
		Debug.Log("OnForceLeftResponseFound = " + jsonData + "  Time = " + DateTime.Now);

		SocketResponse response = new SocketResponse();

		response.eventType = SocketEvetns_andrbhr.ON_LAST_ROUND_RESULT_FOUND;

		response.data = jsonData;
		HandleSocketResponse(response);
	}

	#endregion RECEIVING Socket EVENTS

	public int GetRoundNo()
	{
		return roundNo;
	}

	public string GetTableId()
	{
		return tableId;
	}

	public SocketState GetSocketState()
	{
		return socketState;
	}

	/// <summary>
	/// Stores only the id; the round number argument is not kept.
	/// </summary>
	public void SetTableId(string id, int roundNoToSet)
	{
		tableId = id;
	}

	public void SetSocketState(SocketState state)
	{
		socketState = state;
	}

    #region SENDING Socket EVENTS

    /// <summary>
    /// Sent on CONNECT while the state is ReConnecting, with the user and table ids, so the server
    /// can place this user back on the known table.
    /// </summary>
    private void RequestForMatchStatus()
    {
        string data = JsonMapper.ToJson(new ReconnectData
        {
            userId = GlobalGameManager.USER_ID + "",
            tableId = tableId
        });

        // Like every request builder here, the LitJson string is decoded into a BestHTTP object
        // graph for Emit; the string itself is kept only for logging.
        var jsonValue = Json.Decode(data);

        SocketRequest request = new SocketRequest();
        request.emitEvent = "userReconnect";

        request.plainDataToBeSend = null;
        request.jsonDataToBeSend = jsonValue;
        request.requestDataStructure = data;

        SendSocketRequest(request);
    }

	public void RequestForLastRoundResult()
	{
		string data = JsonMapper.ToJson(new GetRoundResults
		{
			userId = GlobalGameManager.USER_ID + "",
			tableId = tableId
		});

		var jsonValue = Json.Decode(data);

		SocketRequest request = new SocketRequest();
		request.emitEvent = "oldMatchResult";

		request.plainDataToBeSend = null;
		request.jsonDataToBeSend = jsonValue;
		request.requestDataStructure = data;

		SendSocketRequest(request);
	}

	/// <summary>
	/// Sent on the first CONNECT, and it carries only the user id because no table is known yet.
	/// </summary>
	public void SendGameJoinRequest()
	{
		string data = JsonMapper.ToJson(new JoiningRequestData
		{
			userId = GlobalGameManager.USER_ID + "",
		});


		var jsonValue = Json.Decode(data);
		Debug.Log("Sending Joining request");

		SocketRequest request = new SocketRequest();
		request.emitEvent = "joinRoom";

		request.plainDataToBeSend = null;
		request.jsonDataToBeSend = jsonValue;
		request.requestDataStructure = data;

		SendSocketRequest(request);
	}
	/// <summary>
	/// The bet amount and type are sent as strings together with the current tableId, which is
	/// empty until playerObject has arrived.
	/// </summary>
	public void Place_bet(string betamount, string type)
	{
		string data = JsonMapper.ToJson(new Place_bet_andar_bahar
		{
			userId = GlobalGameManager.USER_ID + "",
			betamt = betamount,
			bettype = type,
			tableId = tableId,
		});


		var jsonValue = Json.Decode(data);
		Debug.Log("Sending setting bet request");

		SocketRequest request = new SocketRequest();
		request.emitEvent = "placingBet";

		request.plainDataToBeSend = null;
		request.jsonDataToBeSend = jsonValue;
		request.requestDataStructure = data;

		SendSocketRequest(request);
	}

	public void SendTournamentJoinRequest()
	{
		TournamentJoinRequest requestData = new TournamentJoinRequest();
		RoomData room = GlobalGameManager.instance.GetRoomDetails();
		requestData.userId = GlobalGameManager.USER_ID + "";
		requestData.tournamentId = room.roomId;
		requestData.currentRound = room.currentRound + "";
		// A null remaining time is sent as an empty string rather than omitted.
		requestData.waitingTime = room.tournamentRemainingTime ?? "";

		string data = JsonMapper.ToJson(requestData);

		var jsonValue = Json.Decode(data);

		SocketRequest request = new SocketRequest();
		request.emitEvent = "joinTournament";

		request.plainDataToBeSend = null;
		request.jsonDataToBeSend = jsonValue;
		request.requestDataStructure = data;

		SendSocketRequest(request);
	}

	/// <summary>
	/// Refuses to start a second room request while one is still waiting for the socket.
	/// </summary>
	public void RequestForRoom(bool isJoiner, string roomCode)
	{
		if (isRunningSocketStateRoutine)
		{
			Debug.LogError("Cannot run same coroutine multiple times =  WaitAndCheckSocketState ");
			return;
		}
		StartCoroutine(WaitAndCheckSocketState(isJoiner, roomCode));
	}

	/// <summary>
	/// Checks the socket up to 30 times, 2 seconds apart (about 60 seconds). The counter is
	/// incremented before the modulo test, so the manager is rebuilt after the 10th, 20th and 30th
	/// failed checks. If the socket never opens, no room request is sent.
	/// </summary>
	IEnumerator WaitAndCheckSocketState(bool isJoiner, string roomCode)
	{
		isRunningSocketStateRoutine = true;
		bool isSocketOpen = false;
		for (int i = 0; i < 30; )
		{
			if (socketManager != null && socketManager.Socket.IsOpen)
			{
				isSocketOpen = true;
				break;
			}

			i++;
			if (i % 10 == 0)
			{
				ReConnect();
			}

			yield return new WaitForSeconds(2.0f);
		}

		if (isSocketOpen)
		{
			if (!isJoiner)
			{
				RoomCodeRequestData requestData = new RoomCodeRequestData();
				var roomData = GlobalGameManager.instance.GetRoomDetails();

				requestData.userId = GlobalGameManager.USER_ID + "";
				requestData.players = roomData.playersCount;
				requestData.roomId = roomData.roomId;
				requestData.value = roomData.values;

				// Only POINT, POOL and BEST_OF set valueType and gameType; any other game type
				// leaves both at their defaults.
				if (GlobalGameManager.instance.GetRoomDetails().gameType == GameType.POINT)
				{
					requestData.valueType = "Point";
					requestData.gameType = "Point";
				}
				if (GlobalGameManager.instance.GetRoomDetails().gameType == GameType.POOL)
				{
					requestData.valueType = "Pool";
					requestData.gameType = "Pool";
				}
				if (GlobalGameManager.instance.GetRoomDetails().gameType == GameType.BEST_OF)
				{
					requestData.valueType = "Bestof";
					requestData.gameType = "Bestof";
				}
				requestData.valueSubType = roomData.gameOrPoint + "";
				requestData.gameOrpoint = roomData.gameOrPoint;
				requestData.pointvalue = roomData.values;
				//messages that need to be sent with the request
				requestData.coins = GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0];
				requestData.ispractice = "0";       //0 for real, 1 for practice
				requestData.adminCommission = "10"; //in percentage

				requestData.userName = GlobalGameManager.instance.GetPlayerPersonalDetails().userName;

				//finally encode the above structure as string
				string data = JsonMapper.ToJson(requestData);

				//decode this string into a valid JSON object using this function ( Json is defined in namespace - BestHTTP.JSON)
				var jsonValue = Json.Decode(data);

				SocketRequest request = new SocketRequest();
				request.emitEvent = "createPrivateRoom";    //socket event name

				request.plainDataToBeSend = null;           //can be a string or byte[]. If not null then the method will try to send this data.
				request.jsonDataToBeSend = jsonValue;       //can be a simple structure, a string or byte[]
				request.requestDataStructure = data;        //structure which is encoded to jsonData

				SendSocketRequest(request);
			}
			else
			{
				//messages that need to be sent with the request
				string data = JsonMapper.ToJson(new JoinRoomCodeRequestData
				{
					tableId = roomCode,
					userId = GlobalGameManager.USER_ID + "",
					coins = GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0],
					userName = GlobalGameManager.instance.GetPlayerPersonalDetails().userName,
				});

				//decode this string into a valid JSON object using this function ( Json is defined in namespace - BestHTTP.JSON)
				var jsonValue = Json.Decode(data);

				SocketRequest request = new SocketRequest();
				request.emitEvent = "getPrivateRoomDetails";    //socket event name

				request.plainDataToBeSend = null;           //can be a string or byte[]. If not null then the method will try to send this data.
				request.jsonDataToBeSend = jsonValue;       //can be a simple structure, a string or byte[]
				request.requestDataStructure = data;        //structure which is encoded to jsonData

				SendSocketRequest(request);
			}
		}

		// Waits until the end of the frame before clearing the guard, so a RequestForRoom call in
		// the same frame is still refused.
		yield return new WaitForEndOfFrame();

		isRunningSocketStateRoutine = false;
	}


	/// <summary>
	/// cardThrow is set only for DiscardedCard ("openCard") and Card ("nextcard"); any other card
	/// type leaves it at its default.
	/// </summary>
	public void SendCardGetRequest(ServerCardObject cardObject, CardType cardType)
	{
		CardGetData request = new CardGetData();
		request.getcard = cardObject;
		request.userId = GlobalGameManager.USER_ID + "";
		request.tableId = tableId;

		if (cardType == CardType.DiscardedCard)
		{
			request.cardThrow = "openCard";    //type of card, could be openCard or nextcard
		}
		else if (cardType == CardType.Card)
		{
			request.cardThrow = "nextcard";
		}

		string data = JsonMapper.ToJson(request);

		var jsonValue = Json.Decode(data);

		SocketRequest socketRequest = new SocketRequest();
		socketRequest.emitEvent = "getCard";//Socket event name
		socketRequest.plainDataToBeSend = null;
		socketRequest.jsonDataToBeSend = jsonValue;
		socketRequest.requestDataStructure = data;
		SendSocketRequest(socketRequest);
	}

	/// <summary>
	/// Fills in the table and user on the caller's object. isCard is true when point is zero or
	/// less, and the flag picks the event: sendShowCards, or dropRound when dropping.
	/// </summary>
	public void SendAllCards(SendCardData sendCardRequest, bool isSendDropEvent)
	{
		sendCardRequest.tableId = tableId;
		sendCardRequest.userId = GlobalGameManager.USER_ID + "";

		if (sendCardRequest.point <= 0)
		{
			sendCardRequest.isCard = true;
		}
		else
		{
			sendCardRequest.isCard = false;
		}

		string data = JsonMapper.ToJson(sendCardRequest);

		var jsonValue = Json.Decode(data);

		SocketRequest socketRequest = new SocketRequest();
		if (!isSendDropEvent)
		{
			socketRequest.emitEvent = "sendShowCards";
		}
		else
		{
			socketRequest.emitEvent = "dropRound";
		}
		socketRequest.plainDataToBeSend = null;
		socketRequest.jsonDataToBeSend = jsonValue;
		socketRequest.requestDataStructure = data;
		SendSocketRequest(socketRequest);
	}

	/// <summary>
	/// Sends bot card points with the local user as senderId on the current table.
	/// </summary>
	public void SendBotCardPoints(BotsCardData sendCardRequest)
	{
		sendCardRequest.tableId = tableId;
		sendCardRequest.senderId = GlobalGameManager.USER_ID + "";
		string data = JsonMapper.ToJson(sendCardRequest);

		var jsonValue = Json.Decode(data);

		SocketRequest socketRequest = new SocketRequest();

		socketRequest.emitEvent = "getBotPoints";

		socketRequest.plainDataToBeSend = null;
		socketRequest.jsonDataToBeSend = jsonValue;
		socketRequest.requestDataStructure = data;
		SendSocketRequest(socketRequest);
	}

	/// <summary>
	/// Emits a split request containing only the user and table ids.
	/// </summary>
	public void SendSplitRequest()
	{
		string data = JsonMapper.ToJson(new ReconnectData
		{
			userId = GlobalGameManager.USER_ID + "",
			tableId = tableId
		});

		var jsonValue = Json.Decode(data);

		SocketRequest request = new SocketRequest();
		request.emitEvent = "splitRequest";

		request.plainDataToBeSend = null;
		request.jsonDataToBeSend = jsonValue;
		request.requestDataStructure = data;

		SendSocketRequest(request);
	}

	public void SendShowCardRequest()
	{
		string data = JsonMapper.ToJson(new ReconnectData
		{
			userId = GlobalGameManager.USER_ID + "",
			tableId = tableId
		});

		var jsonValue = Json.Decode(data);

		SocketRequest request = new SocketRequest();
		request.emitEvent = "showCards";

		request.plainDataToBeSend = null;
		request.jsonDataToBeSend = jsonValue;
		request.requestDataStructure = data;

		SendSocketRequest(request);
	}

	/// <summary>
	/// A point of zero or less is replaced by 2 on the caller's cardData itself before sending; for
	/// example, 0 becomes "2" in the payload and stays 2 on the object.
	/// </summary>
	public void SendCardDropRequest(ServerCardObject cardObject, SendCardData cardData)
	{
		if (cardData.point <= 0)
		{
			cardData.point = 2;
		}

		string data = JsonMapper.ToJson(new CardDropData
		{
			userId = GlobalGameManager.USER_ID + "",
			tableId = tableId,
			card = cardObject,
			cardPoint = cardData.point + "",
			userCards = cardData.cards,
			cardGroup = cardData.cardGroup
		});

		var jsonValue = Json.Decode(data);

		SocketRequest request = new SocketRequest();
		request.emitEvent = "dropCard";

		request.plainDataToBeSend = null;
		request.jsonDataToBeSend = jsonValue;
		request.requestDataStructure = data;

		SendSocketRequest(request);
	}

	public void SendDiscardedCardDataRequest()
	{
		string data = JsonMapper.ToJson(new ReconnectData
		{
			userId = GlobalGameManager.USER_ID + "",
			tableId = tableId
		});

		var jsonValue = Json.Decode(data);

		SocketRequest request = new SocketRequest();
		request.emitEvent = "getDiscardDetails";

		request.plainDataToBeSend = null;
		request.jsonDataToBeSend = jsonValue;
		request.requestDataStructure = data;

		SendSocketRequest(request);
	}

	/// <summary>
	/// Overload resolution prefers the three-parameter version below when only three arguments are
	/// given, so this one runs only when emojiIndex is passed.
	/// </summary>
	public void SendChatMessage(int receiverId, string title, string desc, string emojiIndex = "")
	{
		string data = JsonMapper.ToJson(new SendMessageData
		{
			from = GlobalGameManager.USER_ID + "",
			to = receiverId + "",
			title = title,
			desc = desc,
			tableId = tableId,
			emojiIndex = emojiIndex
		});

		var jsonValue = Json.Decode(data);

		SocketRequest request = new SocketRequest();
		request.emitEvent = "sendMessage";

		request.plainDataToBeSend = null;
		request.jsonDataToBeSend = jsonValue;
		request.requestDataStructure = data;

		SendSocketRequest(request);
	}

	/// <summary>
	/// Sends the message with emojiIndex left at its default value.
	/// </summary>
	public void SendChatMessage(int receiverId, string title, string desc)
	{
		string data = JsonMapper.ToJson(new SendMessageData
		{
			from = GlobalGameManager.USER_ID + "",
			to = receiverId + "",
			title = title,
			desc = desc,
			tableId = tableId
		});

		var jsonValue = Json.Decode(data);

		SocketRequest request = new SocketRequest();
		request.emitEvent = "sendMessage";

		request.plainDataToBeSend = null;
		request.jsonDataToBeSend = jsonValue;
		request.requestDataStructure = data;

		SendSocketRequest(request);
	}

	/// <summary>
	/// Sends the rejoin points as a string alongside the user and table ids.
	/// </summary>
	public void SendRejoinRequest(int point)
	{
		string data = JsonMapper.ToJson(new RejoinData
		{
			userId = GlobalGameManager.USER_ID + "",
			tableId = tableId,
			points = point + ""
		});

		var jsonValue = Json.Decode(data);

		SocketRequest request = new SocketRequest();
		request.emitEvent = "userReJoin";

		request.plainDataToBeSend = null;
		request.jsonDataToBeSend = jsonValue;
		request.requestDataStructure = data;

		SendSocketRequest(request);
	}

	/// <summary>
	/// The caller supplies the whole payload; no user or table id is added here.
	/// </summary>
	public void SendPrivateTableJoinRequest(JoinPrivateTableData data)
	{
		string requestData = JsonMapper.ToJson(data);

		var jsonValue = Json.Decode(requestData);

		SocketRequest request = new SocketRequest();
		request.emitEvent = "joinPrivateRoom";

		request.plainDataToBeSend = null;
		request.jsonDataToBeSend = jsonValue;
		request.requestDataStructure = requestData;

		SendSocketRequest(request);
	}

	public void SendReMatchRequest()
	{
		string data = JsonMapper.ToJson(new ReconnectData
		{
			userId = GlobalGameManager.USER_ID + "",
			tableId = tableId
		});

		var jsonValue = Json.Decode(data);

		SocketRequest request = new SocketRequest();
		request.emitEvent = "reMatch";

		request.plainDataToBeSend = null;
		request.jsonDataToBeSend = jsonValue;
		request.requestDataStructure = data;

		SendSocketRequest(request);
	}

	/// <summary>
	/// Tells the server this user is leaving the current table; the socket stays open.
	/// </summary>
	public void LeaveTable()
	{
		string data = JsonMapper.ToJson(new ReconnectData
		{
			userId = GlobalGameManager.USER_ID + "",
			tableId = tableId
		});

		var jsonValue = Json.Decode(data);

		SocketRequest request = new SocketRequest();
		request.emitEvent = "leftFromTable";

		request.plainDataToBeSend = null;
		request.jsonDataToBeSend = jsonValue;
		request.requestDataStructure = data;

		SendSocketRequest(request);
	}

	/// <summary>
	/// Plain data takes priority over JSON data. If both are null, nothing is emitted and nothing
	/// is logged. Emit is called without checking whether the socket is open.
	/// </summary>
	private void SendSocketRequest(SocketRequest item)
	{
		if (item.plainDataToBeSend != null)
		{
			socketManager.Socket.Emit(item.emitEvent, item.plainDataToBeSend);
			Debug.Log("sending Plain request " + item.requestDataStructure + "         event = " + item.emitEvent + "   Time = " + DateTime.Now);
		}
		else if (item.jsonDataToBeSend != null)
		{
			socketManager.Socket.Emit(item.emitEvent, item.jsonDataToBeSend);
			Debug.Log("sending Json request " + item.requestDataStructure + "          emitEvent   ==" + item.emitEvent + "  Time = " + DateTime.Now);
		}
	}

	/// <summary>
	/// Only CONNECT, PLAY_GAME and place_bet_timer act; every other event type, DISCONNECT
	/// included, passes through the switch with no effect.
	/// </summary>
	private void HandleSocketResponse(SocketResponse item)
	{
        switch (item.eventType)
        {
			case SocketEvetns_andrbhr.CONNECT:
				{
					// Connecting moves to WaitingForOpponent before the join request goes out, so
					// a later CONNECT in that state does nothing. ReConnecting asks for match
					// status instead, and any other state ignores the connect.
					if (GetSocketState() == SocketState.Connecting)
					{
						SetSocketState(SocketState.WaitingForOpponent);

						SendGameJoinRequest();
					}
					else if (GetSocketState() == SocketState.ReConnecting)
					{
						RequestForMatchStatus();
					}
				}
				break;

			case SocketEvetns_andrbhr.DISCONNECT:
				break;

			case SocketEvetns_andrbhr.PLAY_GAME:
				Debug.LogError("play game setting user data ");
				if (GetSocketState() == SocketState.ReConnecting)
				{
					SetSocketState(SocketState.Game_Running);
					InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage);
				}

				// Expects the same [[player, ...]] shape as the playerObject handler and needs at
				// least one player.
				JsonData matchingActivePlayerData = JsonMapper.ToObject(item.data);

				SetTableId(matchingActivePlayerData[0][0]["tableId"].ToString(), 0);

				lastServerResponse = item.data;

				break;

			case SocketEvetns_andrbhr.place_bet_timer:
                {

					// Same threshold as MatchCountDown: more than zero seconds keeps betting open,
					// zero or less closes it.
					int timmer = Convert.ToInt32(JsonMapper.ToObject(item.data)[0].ToString());
					if (timmer > 0)
					{
						carroulette_Gamemanager.instance.update_place_bet_timmer((timmer), true);
					}
					else
					{
						carroulette_Gamemanager.instance.update_place_bet_timmer((timmer), false);
					}
                    lastServerResponse = item.data;
                    break;
                }
		}
	}

	#endregion SENDING Socket EVENTS

	/// <summary>
	/// Pairs an event type with its raw JSON text; data stays null for CONNECT, DISCONNECT and
	/// RECONNECT_ATTEMPT.
	/// </summary>
	public class SocketResponse
	{
		public SocketEvetns_andrbhr eventType;
		public string data;
	}


	/// <summary>
	/// Newtonsoft fills these string fields by matching JSON property names.
	/// </summary>
	public class card_data_ab
	{
		public string cardIndexNo;
		public string cardNo;
	}
	/// <summary>
	/// cardNo holds the card values compared in Lat_Card_Dragon, and winningTypeText receives
	/// "Tie", "D" or "T" from that comparison.
	/// </summary>
	public class last_history
	{
		public List<float> cardNo;
		public string winningTypeText;
	}

	public class last_Trump_history
	{
		public card_data_ab lastTrump;
	}

	/// <summary>
	/// Used inside this class as the switch key for SocketResponse dispatch; its NULL member is
	/// separate from SocketState.NULL.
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
		NULL = 24,
	}

}
