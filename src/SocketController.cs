/*
 * Runs the rummy table's socket.io connection: it opens the socket, turns server events into
 * InGameManager and UI calls, and sends the player's moves with the current table id. Connect
 * resets any old socket, sets the state first and then builds a new SocketManager, because the
 * connect handler reads that state to choose between joining a room and asking to rejoin. Every
 * incoming event is turned back into JSON text and parsed with LitJson, so each handler reads its
 * payload as jsonData[0]. The table id and round number come from the playerObject event and go
 * out with every later request. Two coroutines retry dropped connections, and two flags stop
 * either one from running twice at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP.SocketIO;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The rummy table's socket.io connection (GameConstants.Rummy_socket_url). Online it joins a room
/// on connect; with friends PlayWithFriendsModeManager asks for a private room. Server events drive
/// InGameManager. Events read, each as the first argument:
/// playerObject [{tableId, userId, userName, privateAvatarIndex, isDealer, cards[]}] (cards only in
/// the user's entry), jocker {card}, remainingCardsAndTurn {userId, openCard}, getCard {userId,
/// cardThrow, getcard}, dropCard {userId, card}, cardDropTimeCount {userId, time},
/// waitingCountdown time, tableResults / oldMatchResult [{userId, points, isWinner}],
/// getDiscardDetails [{userId, disCards[{cardType, cardTitle}]}], getPrivateRoomDetails {success,
/// message, data[{tableId}], value, players, Id}, forceLeft, userReconnectMsg. A card is {cardId,
/// cardIndex, cardTitle, cardType, cardValue}.
/// </summary>
public class SocketController : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake; the most recent Awake wins, so only one controller is expected
    /// per scene.
    /// </summary>
    public static SocketController instance;
    /// <summary>
    /// Replaced by every ReConnect, so anything that holds the old manager keeps a closed socket.
    /// </summary>
    public SocketManager socketManager;
    /// <summary>
    /// Read by the connect and disconnect handlers: Connecting leads to a join, ReConnecting leads
    /// to userReconnect, and only Game_Running lets a disconnect start an automatic reconnect.
    /// </summary>
    [SerializeField] private SocketState socketState;

    /// <summary>
    /// Goes up by one on each playerObject deal, through SetTableId(..., roundNo + 1).
    /// </summary>
    private int roundNo;
    /// <summary>
    /// Empty until the first playerObject arrives; every request sends it, and userReconnect uses
    /// it to find the table again.
    /// </summary>
    private string tableId = "";
    /// <summary>
    /// Set while WaitAndCheckSocketState runs, so RequestForRoom refuses to start a second copy.
    /// </summary>
    private bool isRunningSocketStateRoutine;
    /// <summary>
    /// Set while WaitForReconnect runs, so a disconnect that arrives during its own closes and
    /// reopens starts no second reconnect loop.
    /// </summary>
    private bool isProcedureRunning;

    /// <summary>
    /// Internal event kinds; ReConnect maps each server event name to one of these, and
    /// tableResults and oldMatchResult both map to TABLE_RESULT.
    /// </summary>
    public enum SocketEvetns
    {
        CONNECT,
        DISCONNECT,
        PLAY_GAME,
        JOKER_CARD_DETAILS,
        ON_TURN_CHANGE,
        ON_CARD_TAKEN,
        ON_CARD_DROPPED,
        PLAYER_TURN_COUNT_DOWN,
        MATCH_COUNT_DOWN,
        TABLE_RESULT,
        DISCARDED_CARD_DATA,
        ON_PRIVATE_ROOM_DETAILS_FOUND,
        ON_FORCE_LEFT_RESPONSE_FOUND,
        OnReconnected
    }

    private void Awake()
    {
        instance = this;
        SetSocketState(SocketState.NULL);
    }

    /// <summary>
    /// Order matters: the reset closes the old socket while the state is NULL when not
    /// reconnecting, and the new state is set before the socket opens so the CONNECT handler reads
    /// it.
    /// </summary>
    public void Connect(bool isReconnecting = false)
    {
        ResetConnection(isReconnecting);
        SetSocketState(isReconnecting ? SocketState.ReConnecting : SocketState.Connecting);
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

    private void HandleSocketResponse(SocketEvetns eventType, string data)
    {
        // data is the JSON array of the event's arguments, so jsonData[0] is the first argument;
        // CONNECT and DISCONNECT pass null and never index it.
        JsonData jsonData = data == null ? null : JsonMapper.ToObject(data);
        switch (eventType)
        {
            case SocketEvetns.CONNECT:
                // In ONLINE mode the join is sent here; in other modes this branch sends nothing
                // and WaitAndCheckSocketState asks for the room instead.
                if (socketState == SocketState.Connecting)
                {
                    SetSocketState(SocketState.WaitingForOpponent);
                    if (GlobalGameManager.instance.GetGameMode() == GameMode.ONLINE)
                    {
                        SendGameJoinRequest();
                    }
                }
                else if (socketState == SocketState.ReConnecting)
                {
                    // The state stays ReConnecting until userReconnectMsg arrives and sets
                    // Game_Running.
                    SendSocketRequest("userReconnect", new ReconnectData { userId = "" + GlobalGameManager.USER_ID, tableId = tableId });
                }
                break;

            case SocketEvetns.DISCONNECT:
                // A drop while waiting for opponents or while connecting starts no reconnect; only
                // a running game does.
                if (socketState == SocketState.Game_Running && !isProcedureRunning)
                {
                    StartCoroutine(WaitForReconnect());
                }
                break;

            case SocketEvetns.PLAY_GAME:
                {
                    SetSocketState(SocketState.Game_Running);
                    InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage);
                    // The table id is taken from the first player entry. The round number counts
                    // deals, so 0 becomes 1 on the first playerObject and 2 on the next.
                    SetTableId(jsonData[0][0]["tableId"].ToString(), roundNo + 1);

                    List<PlayerData> playersData = new List<PlayerData>();
                    List<CardData> myCards = new List<CardData>();
                    // Stays -1 if no entry has isDealer set to true.
                    int dealerUserId = -1;
                    for (int i = 0; i < jsonData[0].Count; i++)
                    {
                        PlayerData playerData = new PlayerData
                        {
                            userId = Convert.ToInt32(jsonData[0][i]["userId"].ToString()),
                            userName = jsonData[0][i]["userName"].ToString(),
                            privateAvtarIndex = Convert.ToInt32(jsonData[0][i]["privateAvatarIndex"].ToString())
                        };
                        playersData.Add(playerData);
                        if ((bool)jsonData[0][i]["isDealer"])
                        {
                            dealerUserId = playerData.userId;
                        }
                        // Only the user's own entry carries a cards array, so other entries are
                        // never asked for cards.
                        if (playerData.userId == GlobalGameManager.USER_ID)
                        {
                            for (int j = 0; j < jsonData[0][i]["cards"].Count; j++)
                            {
                                myCards.Add(ReadCard(jsonData[0][i]["cards"][j]));
                            }
                        }
                    }
                    InGameManager.instance.OnPlayersFound(playersData, myCards, dealerUserId);
                    // The prize shown beside the table id counts the seated players.
                    InGameUiManager.instance.ShowTableId(tableId);
                    break;
                }

            case SocketEvetns.JOKER_CARD_DETAILS:
                InGameManager.instance.OnJokerCardFound(ReadCard(jsonData[0]));
                break;

            case SocketEvetns.ON_TURN_CHANGE:
                // ReadCard gives null when openCard is null, so OnTurnChanged can receive no open
                // card.
                InGameManager.instance.OnTurnChanged(Convert.ToInt32(jsonData[0]["userId"].ToString()), ReadCard(jsonData[0]["openCard"]));
                break;

            case SocketEvetns.ON_CARD_TAKEN:
                // An "openCard" throw means the card came from the discard pile; any other value
                // is treated as the closed stack. The true flag marks the card as taken.
                InGameManager.instance.OnPlayerCardMoved(Convert.ToInt32(jsonData[0]["userId"].ToString()),
                    jsonData[0]["cardThrow"].ToString() == "openCard" ? CardType.DiscardedCard : CardType.Stack,
                    ReadCard(jsonData[0]["getcard"]), true);
                break;

            case SocketEvetns.ON_CARD_DROPPED:
                // A dropped card always goes to the discard pile; the false flag marks it as put
                // down rather than taken.
                InGameManager.instance.OnPlayerCardMoved(Convert.ToInt32(jsonData[0]["userId"].ToString()), CardType.DiscardedCard, ReadCard(jsonData[0]["card"]), false);
                break;

            case SocketEvetns.PLAYER_TURN_COUNT_DOWN:
                InGameManager.instance.OnTurnTimeFound(Convert.ToInt32(jsonData[0]["userId"].ToString()), Convert.ToInt32(jsonData[0]["time"].ToString()));
                break;

            case SocketEvetns.MATCH_COUNT_DOWN:
                {
                    // A time of 5 shows "Game starts in 5s"; zero or a negative value clears the
                    // message.
                    int time = Convert.ToInt32(jsonData[0].ToString());
                    InGameUiManager.instance.ShowTableMessage(time > 0 ? "Game starts in " + time + "s" : "");
                    break;
                }

            case SocketEvetns.TABLE_RESULT:
                // OnRoundResult is called once per player entry, for live results and for the
                // requested old results alike.
                for (int i = 0; i < jsonData[0].Count; i++)
                {
                    InGameManager.instance.OnRoundResult(Convert.ToInt32(jsonData[0][i]["userId"].ToString()),
                        Convert.ToInt32(jsonData[0][i]["points"].ToString()), (bool)jsonData[0][i]["isWinner"]);
                }
                break;

            case SocketEvetns.DISCARDED_CARD_DATA:
                // These managers exist only while their screens are open, so a response that
                // arrives without one is dropped; they get the raw JSON text and parse it
                // themselves.
                if (OpenCardHistoryUIManager.instance != null)
                {
                    OpenCardHistoryUIManager.instance.OnServerResponseFound(data);
                }
                break;

            case SocketEvetns.ON_PRIVATE_ROOM_DETAILS_FOUND:
                if (PlayWithFriendsModeManager.instance != null)
                {
                    PlayWithFriendsModeManager.instance.OnSocketResponseFound(data);
                }
                break;

            case SocketEvetns.ON_FORCE_LEFT_RESPONSE_FOUND:
                InGameUiManager.instance.GoToMainMenu(false);
                break;

            case SocketEvetns.OnReconnected:
                SetSocketState(SocketState.Game_Running);
                InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage);
                break;
        }
    }

    /// <summary>
    /// Uses the same userId/tableId shape as userReconnect.
    /// </summary>
    public void LeaveTable()
    {
        SendSocketRequest("leftFromTable", new ReconnectData { userId = "" + GlobalGameManager.USER_ID, tableId = tableId });
    }

    /// <summary>
    /// A card from the server; its numbers come through the socket as doubles, read as whole numbers.
    /// </summary>
    private CardData ReadCard(JsonData card)
    {
        // Lets events whose card field is null pass a null CardData on instead of failing.
        if (card == null)
        {
            return null;
        }
        return CardsManager.GetCardData(new ServerCardObject
        {
            cardId = Convert.ToInt32(card["cardId"].ToString()),
            cardIndex = Convert.ToInt32(card["cardIndex"].ToString()),
            cardTitle = card["cardTitle"].ToString(),
            cardType = card["cardType"].ToString(),
            cardValue = Convert.ToInt32(card["cardValue"].ToString())
        });
    }

    private void ReConnect()
    {
        // The previous manager is closed before a new one is built, so only one socket is live at
        // a time.
        socketManager?.Close();
        socketManager = null;

        string hostURL = GameConstants.Rummy_socket_url + "/socket.io/";
        SocketOptions options = new SocketOptions();
        // A 4-second timeout. The library's own reconnection is off because the coroutines below
        // do the retrying, and AutoConnect is off so every handler is registered before Open.
        options.Timeout = new TimeSpan(0, 0, 4);
        options.Reconnection = false;
        options.AutoConnect = false;

        socketManager = new SocketManager(new Uri(hostURL), options);
        socketManager.Socket.On(SocketIOEventTypes.Connect, (socket, packet, args) => HandleSocketResponse(SocketEvetns.CONNECT, null));
        socketManager.Socket.On(SocketIOEventTypes.Disconnect, (socket, packet, args) => HandleSocketResponse(SocketEvetns.DISCONNECT, null));
        // Socket errors are only logged; recovery depends on the disconnect handler.
        socketManager.Socket.On(SocketIOEventTypes.Error, (socket, packet, args) => Debug.LogError("Socket error = " + JsonConvert.SerializeObject(args)));
        AddListener("playerObject", SocketEvetns.PLAY_GAME);
        AddListener("jocker", SocketEvetns.JOKER_CARD_DETAILS);
        AddListener("remainingCardsAndTurn", SocketEvetns.ON_TURN_CHANGE);
        AddListener("getCard", SocketEvetns.ON_CARD_TAKEN);
        AddListener("dropCard", SocketEvetns.ON_CARD_DROPPED);
        AddListener("cardDropTimeCount", SocketEvetns.PLAYER_TURN_COUNT_DOWN);
        AddListener("waitingCountdown", SocketEvetns.MATCH_COUNT_DOWN);
        AddListener("tableResults", SocketEvetns.TABLE_RESULT);
        AddListener("oldMatchResult", SocketEvetns.TABLE_RESULT);
        AddListener("getDiscardDetails", SocketEvetns.DISCARDED_CARD_DATA);
        AddListener("getPrivateRoomDetails", SocketEvetns.ON_PRIVATE_ROOM_DETAILS_FOUND);
        AddListener("forceLeft", SocketEvetns.ON_FORCE_LEFT_RESPONSE_FOUND);
        AddListener("userReconnectMsg", SocketEvetns.OnReconnected);
        socketManager.Open();
    }

    private void AddListener(string eventName, SocketEvetns eventType)
    {
        // The arguments are turned back into JSON text so every handler parses the same way; the
        // log line prints each incoming payload.
        socketManager.Socket.On(eventName, (socket, packet, args) =>
        {
            string data = JsonMapper.ToJson(args);
            Debug.Log(eventName + " = " + data + "  Time = " + DateTime.Now);
            HandleSocketResponse(eventType, data);
        });
    }

    /// <summary>
    /// The answer comes back as oldMatchResult and is handled like tableResults.
    /// </summary>
    public void RequestForLastRoundResult()
    {
        SendSocketRequest("oldMatchResult", new GetRoundResults { userId = "" + GlobalGameManager.USER_ID, tableId = tableId });
    }

    public void RequestForRoom(bool isJoiner, string roomCode)
    {
        // A second call made while the routine still runs is dropped with a log; its room code is
        // not queued.
        if (isRunningSocketStateRoutine)
        {
            Debug.LogError("Cannot run same coroutine multiple times =  WaitAndCheckSocketState ");
            return;
        }

        StartCoroutine(WaitAndCheckSocketState(isJoiner, roomCode));
    }

    public void ResetConnection(bool isReconnecting = false)
    {
        // NULL before the close, so the disconnect it raises starts no reconnect.
        if (!isReconnecting)
        {
            SetSocketState(SocketState.NULL);
        }

        // Closes only an open socket, so calling this twice, or before any connect, does nothing.
        if (socketManager != null && socketManager.Socket.IsOpen)
        {
            socketManager.Close();
        }
    }

    /// <summary>
    /// A show (sendShowCards) or a drop (dropRound) with the whole hand; isCard tells the hand has
    /// no points left.
    /// </summary>
    public void SendAllCards(SendCardData sendCardRequest, bool isSendDropEvent)
    {
        sendCardRequest.tableId = tableId;
        sendCardRequest.userId = "" + GlobalGameManager.USER_ID;
        // A hand whose point total is 0 or less is flagged as having no points left; for example 0
        // gives true and 12 gives false.
        sendCardRequest.isCard = sendCardRequest.point <= 0;
        SendSocketRequest(isSendDropEvent ? "dropRound" : "sendShowCards", sendCardRequest);
    }

    public void SendCardDropRequest(ServerCardObject cardObject, SendCardData cardData)
    {
        // cardPoint goes out as text while SendAllCards sends the same total as a number.
        SendSocketRequest("dropCard", new CardDropData
        {
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId,
            card = cardObject,
            cardPoint = "" + cardData.point,
            userCards = cardData.cards,
            cardGroup = cardData.cardGroup,
        });
    }

    public void SendCardGetRequest(ServerCardObject cardObject, CardType cardType)
    {
        // This mirrors the ON_CARD_TAKEN reading: DiscardedCard becomes "openCard" and any other
        // CardType becomes "nextcard".
        SendSocketRequest("getCard", new CardGetData
        {
            getcard = cardObject,
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId,
            cardThrow = cardType == CardType.DiscardedCard ? "openCard" : "nextcard"
        });
    }

    public void SendDiscardedCardDataRequest()
    {
        SendSocketRequest("getDiscardDetails", new ReconnectData { userId = "" + GlobalGameManager.USER_ID, tableId = tableId });
    }

    public void SendGameJoinRequest()
    {
        SendSocketRequest("joinRoom", GetRoomRequestData());
    }

    public void SendPrivateTableJoinRequest(JoinPrivateTableData data)
    {
        SendSocketRequest("joinPrivateRoom", data);
    }

    private void SendSocketRequest(string emitEvent, object requestData)
    {
        // A request made while the socket is closed is only logged; nothing queues it for later.
        if (socketManager == null || !socketManager.Socket.IsOpen)
        {
            Debug.LogError("Socket is not connected, cannot send " + emitEvent);
            return;
        }

        string allData = JsonMapper.ToJson(requestData);
        // The LitJson text is decoded into BestHTTP JSON objects so Emit sends a structured object
        // rather than a quoted string.
        socketManager.Socket.Emit(emitEvent, BestHTTP.JSON.Json.Decode(allData));
        Debug.Log("sending Json request " + allData + "          emitEvent   ==" + emitEvent + "  Time = " + DateTime.Now);
    }

    /// <summary>
    /// The room the user picked in the lobby, as joinRoom and createPrivateRoom send it.
    /// </summary>
    private JoiningRequestData GetRoomRequestData()
    {
        RoomData roomData = GlobalGameManager.instance.GetRoomDetails();
        // POOL maps to "Pool" and BEST_OF to "Bestof"; every other type maps to "Point". The same
        // string fills valueType and gameType, and values fills both value and pointvalue.
        string gameType = roomData.gameType == GameType.POOL ? "Pool" : (roomData.gameType == GameType.BEST_OF ? "Bestof" : "Point");
        return new JoiningRequestData
        {
            userId = "" + GlobalGameManager.USER_ID,
            roomId = roomData.roomId,
            players = roomData.playersCount,
            value = roomData.values,
            pointvalue = roomData.values,
            valueType = gameType,
            gameType = gameType,
            valueSubType = "" + roomData.gameOrPoint,
            gameOrpoint = roomData.gameOrPoint,
            coins = GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0],
            ispractice = "0",
            adminCommission = roomData.commission,
            userName = GlobalGameManager.instance.GetPlayerPersonalDetails().userName
        };
    }

    public void SetSocketState(SocketState state)
    {
        socketState = state;
    }

    public void SetTableId(string id, int roundNoToSet)
    {
        tableId = id;
        roundNo = roundNoToSet;
    }

    /// <summary>
    /// The table's connection ends with the table.
    /// </summary>
    private void OnDestroy()
    {
        // Uses the default, non-reconnecting reset, so the state is NULL before the close and the
        // closing socket's disconnect starts no reconnect.
        ResetConnection();
    }

    private void Start()
    {
        // Offline games never open a socket, and the send methods then only log.
        if (GlobalGameManager.instance.GetGameMode() != GameMode.OFFLINE)
        {
            Connect();
        }
    }

    /// <summary>
    /// Waits for the connection (reconnecting every 20 s, giving up after 60 s), then asks for a
    /// new private room, or for the room behind roomCode.
    /// </summary>
    private IEnumerator WaitAndCheckSocketState(bool isJoiner, string roomCode)
    {
        isRunningSocketStateRoutine = true;

        // There are 30 checks, 2 s apart, for 60 s in all; the socket is rebuilt at checks 9, 19
        // and 29, which fall at 18 s, 38 s and 58 s.
        for (int i = 0; i < 30; i++)
        {
            if (socketManager != null && socketManager.Socket.IsOpen)
            {
                // A host asks for a new private room from the lobby's room choice; a joiner asks
                // for the details of the room behind the code, and the answer arrives as
                // getPrivateRoomDetails.
                if (!isJoiner)
                {
                    SendSocketRequest("createPrivateRoom", GetRoomRequestData());
                }
                else
                {
                    SendSocketRequest("getPrivateRoomDetails", new JoinPrivateTableData
                    {
                        tableId = roomCode,
                        userId = "" + GlobalGameManager.USER_ID,
                        privateName = GlobalGameManager.instance.privateUserName,
                        privateAvatarIndex = GlobalGameManager.instance.privateAvtarIndex
                    });
                }
                break;
            }

            if ((i % 10) == 9)
            {
                ReConnect();
            }
            yield return new WaitForSeconds(2);
        }

        // Also reached when the socket never opens; then nothing is sent and the caller is not
        // told.
        isRunningSocketStateRoutine = false;
    }

    /// <summary>
    /// Tries to reconnect every 5 s for 30 s; then the user may retry or leave.
    /// </summary>
    private IEnumerator WaitForReconnect()
    {
        isProcedureRunning = true;
        if (InGameUiManager.instance != null)
            InGameUiManager.instance.ShowSocketMessage("ReConnecting");
        // Connect(true) keeps the table id and sets ReConnecting, so a successful connect sends
        // userReconnect.
        Connect(true);

        // Checks once a second for up to 30 s and stops as soon as the socket is open; it rebuilds
        // the socket after 5, 10, 15, 20, 25 and 30 s while still closed.
        for (int i = 0; i < 30 && !socketManager.Socket.IsOpen; i++)
        {
            yield return new WaitForSeconds(1);
            if ((i % 5) == 4 && !socketManager.Socket.IsOpen)
            {
                ReConnect();
            }
        }

        if (!socketManager.Socket.IsOpen && InGameUiManager.instance != null)
        {
            InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage);
            // Retry starts a new copy of this routine; Cancel leaves for the main menu.
            InGameUiManager.instance.ShowMessage("ReConnect Attempt failed, please check your network connection", () =>
            {
                StartCoroutine(WaitForReconnect());
            }, () =>
            {
                InGameUiManager.instance.GoToMainMenu(false);
            }, "Retry", "Cancel");
        }

        // Cleared before the user answers the message, so the Retry copy can set it again.
        isProcedureRunning = false;
    }
}
