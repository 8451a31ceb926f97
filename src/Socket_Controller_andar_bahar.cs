/*
 * Runs the Socket.IO client for an Andar Bahar table and links server events to the game manager
 * and UI. ReConnect builds a new BestHTTP SocketManager, registers a handler for each server event
 * and opens the connection. Some handlers serialize their args with LitJson and pass them through
 * HandleSocketResponse, which acts on socketState; others parse the payload and call
 * gamemanager_andebhr directly. Outgoing actions go through SendSocketRequest as JSON emits, and
 * most of them carry the tableId taken from the latest playerObject event. Start calls Connect,
 * the Connect event then sends joinRoom or userReconnect depending on socketState, and a
 * disconnect starts the WaitForReconnect retry loop.
 */
using UnityEngine;
using System.Collections.Generic;
using BestHTTP.SocketIO;
using System;
using Newtonsoft.Json;
using static WebServices;
using LitJson;
using static Socket_Controller_andar_bahar;
using System.Collections;

/// <summary>
/// One instance per scene is expected, because Awake publishes this component through the static
/// instance field and other scripts reach the socket that way.
/// </summary>
public class Socket_Controller_andar_bahar : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so if two of these components exist, the one whose Awake runs last is the
    /// one other scripts see.
    /// </summary>
    public static Socket_Controller_andar_bahar instance;
    /// <summary>
    /// Replaced by a new manager on every ReConnect and null until the first one runs.
    /// SendSocketRequest dereferences it directly, so requests must come after Start has called
    /// Connect.
    /// </summary>
    public SocketManager socketManager;
    /// <summary>
    /// Decides what the Connect event does and whether a disconnect starts reconnecting. NULL means
    /// no reconnect, Connecting leads to joinRoom, ReConnecting leads to userReconnect.
    /// </summary>
    [SerializeField] private SocketState socketState;
    private const float RESPONSE_READ_DELAY = 0.2f;
    private const float REQUEST_SEND_DELAY = 0.2f;

    private string lastSereverRequest;
    private int roundNo;
    /// <summary>
    /// Starts empty and is filled from the first player record of a playerObject payload. Requests
    /// sent before that carry the empty value.
    /// </summary>
    private string tableId = "";
    /// <summary>
    /// Set while WaitAndCheckSocketState runs, so RequestForRoom cannot start a second copy that
    /// would send a duplicate room request.
    /// </summary>
    private bool isRunningSocketStateRoutine;
    /// <summary>
    /// Holds the raw JSON of the last PLAY_GAME or place_bet_timer payload handled by
    /// HandleSocketResponse.
    /// </summary>
    private string lastServerResponse = "";
    /// <summary>
    /// Set while WaitForReconnect runs, so repeated disconnect events during a retry window do not
    /// start overlapping retry loops.
    /// </summary>
    private bool isProcedureRunning;
    /// <summary>
    /// Number of opponent profile slots filled by the latest PlayGame call. Slots from j up to 5
    /// are then hidden.
    /// </summary>
    int j = 0;

    /// <summary>
    /// Tears down any open socket, records why the connection is being made and builds a fresh
    /// manager. The state must be set before ReConnect because the later Connect event branches on
    /// it.
    /// </summary>
    public void Connect(bool isReconnecting = false)
    {
        // With isReconnecting false this first resets the state to NULL, and the branch below then
        // overwrites it with Connecting.
        ResetConnection(isReconnecting);

        if (isReconnecting)
        {
            SetSocketState(SocketState.ReConnecting);
        }
        else
        {
            SetSocketState(SocketState.Connecting);
        }

        // Opening is asynchronous. The follow-up request goes out only when OnServerConnect fires
        // and finds the state set just above.
        ReConnect();
    }

    /// <summary>
    /// Envelope that pairs an event kind with the LitJson serialization of the handler's args
    /// array. data stays null for events that carry no payload, such as CONNECT, DISCONNECT and
    /// RECONNECT_ATTEMPT.
    /// </summary>
    public class SocketResponse
    {
        public SocketEvetns_andrbhr eventType;
        public string data;
    }

    /// <summary>
    /// Kinds used to tag SocketResponse. HandleSocketResponse acts only on CONNECT, DISCONNECT,
    /// PLAY_GAME and place_bet_timer; every other kind reaches an empty case or the empty default.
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
    /// Sets the state to NULL before Start runs Connect, so a disconnect reported before any
    /// connection attempt does not trigger the reconnect loop.
    /// </summary>
    private void Awake()
    {
        instance = this;
        SetSocketState(SocketState.NULL);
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
    /// Central dispatcher for wrapped events. Its behaviour depends on socketState as well as on
    /// the event kind, so the order in which state changes and events arrive matters.
    /// </summary>
    private void HandleSocketResponse(SocketResponse item)
    {
        switch (item.eventType)
        {
            case SocketEvetns_andrbhr.CONNECT:
                // A Connect event is read by why the socket was opened. A fresh connect moves to
                // WaitingForOpponent and sends joinRoom; a reconnect asks for match status using
                // the stored tableId. In any other state a connect sends nothing.
                switch (socketState)
                {
                    case SocketState.Connecting:
                        SetSocketState(SocketState.WaitingForOpponent);
                        SendGameJoinRequest();
                        break;
                    case SocketState.ReConnecting:
                        RequestForMatchStatus();
                        break;
                    default:
                        break;
                }
                break;

            case SocketEvetns_andrbhr.DISCONNECT:
                // NULL marks a connection closed on purpose through ResetConnection, so only
                // unexpected disconnects start WaitForReconnect. StartReconnectProcedure ignores
                // the call if a retry loop is already running.
                if (socketState != SocketState.NULL) StartReconnectProcedure();
                break;
            case SocketEvetns_andrbhr.PLAY_GAME:
                // Receiving the player list while reconnecting counts as having rejoined the game,
                // so the state returns to Game_Running and the reconnecting message is removed.
                if (GetSocketState() == SocketState.ReConnecting)
                {
                    SetSocketState(SocketState.Game_Running);
                    InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage);                    
                }
                // item.data is the JSON of the handler's args array, so index 0 is the first
                // argument, the list of player records.
                JsonData myresult1 = JsonMapper.ToObject(item.data);

                // The table id is read from the first player record only. An empty player list
                // would make this index fail.
                SetTableId((myresult1[0][0]["tableId"].ToString()), 0);
                // l counts the opponent slots filled so far; the local user's record is skipped
                // and takes no slot.
                int l = 0;
                for (int i = 0; i < myresult1[0].Count; i++)
                {
                    int UserId = int.Parse(myresult1[0][i]["userId"].ToString());

                    // Opponents fill slots in payload order up to six. For example, a payload of
                    // [local user, A, B] puts A in slot 0 with index 0 and B in slot 1 with index
                    // 1.
                    if (GlobalGameManager.USER_ID != UserId && l < 6)
                    {
                        gamemanager_andebhr.instance.players_opppent_profile[l].set_player_data(myresult1[0][i]["profilePic"].ToString(), myresult1[0][i]["userName"].ToString(), myresult1[0][i]["userId"].ToString(),l);
                        l++;
                    }
                    else if (GlobalGameManager.USER_ID != UserId)
                    {
                        int index = 1 + UnityEngine.Random.Range(0, 5);
                    }
                }
                // Hides the slots left without an opponent. For example, with two opponents l is
                // 2, so slots 2 to 5 are deactivated.
                if (l < 6)
                {
                    for (int i = l; i < 6; i++)
                    {
                        gamemanager_andebhr.instance.players_opppent_profile[i].gameObject.SetActive(false);
                    }
                }

                lastServerResponse = item.data;
                break;
            case SocketEvetns_andrbhr.place_bet_timer:
                // The first argument is the remaining bet time in seconds. A positive value passes
                // true and zero or less passes false, so 5 gives (5, true) and 0 gives (0, false).
                JsonData matchTimeResponseJson = JsonMapper.ToObject(item.data);

                // The value is converted from its text form, so a non-integer such as "4.5" makes
                // Convert.ToInt32 throw a FormatException.
                int time = System.Convert.ToInt32(matchTimeResponseJson[0].ToString());
                if (time > 0)
                {
                    gamemanager_andebhr.instance.update_place_bet_timmer(time,true);
                }
                else
                {
                    gamemanager_andebhr.instance.update_place_bet_timmer(time, false);
                }
                lastServerResponse = item.data;
                break;
            case SocketEvetns_andrbhr.RECONNECT_ATTEMPT:
                break;
            case SocketEvetns_andrbhr.ON_TURN_CHANGE:
                break;
            default:

                break;
        }
    }

    /// <summary>
    /// Serializes the raw args array with LitJson so the payload keeps the same [arg0, arg1, ...]
    /// shape as the other wrapped events before it is dispatched.
    /// </summary>
    private void JokerCardDetails(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);
        SocketResponse socketResponse = new SocketResponse
        {
            eventType = SocketEvetns_andrbhr.JOKER_CARD_DETAILS,
            data = oldResponseStructure
        };

        HandleSocketResponse(socketResponse);
    }

    /// <summary>
    /// Sends leftFromTable with the local user id and the stored tableId. It needs an existing
    /// socketManager, because SendSocketRequest dereferences it.
    /// </summary>
    public void LeaveTable()
    {
        ReconnectData userData = new ReconnectData
        {
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId
        };

        string allData = JsonMapper.ToJson(userData);
        // The LitJson string is decoded into BestHTTP's object form so Emit receives an object
        // graph instead of a quoted string. The string itself is kept only for the log line in
        // SendSocketRequest.
        var result1 = BestHTTP.JSON.Json.Decode(allData);

        SocketRequest socketRequest = new SocketRequest
        {
            emitEvent = "leftFromTable",
            plainDataToBeSend = null,
            jsonDataToBeSend = result1,
            requestDataStructure = allData,
        };
        SendSocketRequest(socketRequest);
    }

    /// <summary>
    /// The waitingCountdown event updates the bet timer here directly, using the same rule as
    /// place_bet_timer: positive seconds pass true, zero or less pass false.
    /// </summary>
    private void MatchCountDown(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);

        int time = System.Convert.ToInt32(JsonMapper.ToObject(oldResponseStructure)[0].ToString());
        if (time > 0)
        {
            gamemanager_andebhr.instance.update_place_bet_timmer(time, true);
        }
        else
        {
            gamemanager_andebhr.instance.update_place_bet_timmer(time, false);
        }
        SocketResponse socketResponse = new SocketResponse
        {
            eventType = SocketEvetns_andrbhr.place_bet_timer,
            data = oldResponseStructure,
        };
    }

    /// <summary>
    /// Logs every socket error. An Internal error whose serialized text contains "Connection timed
    /// out" also rebuilds the connection at once; User and other error codes are only logged.
    /// </summary>
    private void OnError(Socket socket, Packet packet, params object[] args)
    {
        string rawData = Newtonsoft.Json.JsonConvert.SerializeObject(args);
        Debug.LogError("Disconnect error message = " + rawData);
        SocketIOErrors errCode = (args[0] as Error).Code;

        if (errCode == SocketIOErrors.Internal)
        {
            Debug.LogError("Internal error! Time = " + System.DateTime.Now);
            if (rawData.Contains("Connection timed out"))
            {
                // ReConnect leaves socketState unchanged, so the next Connect event acts on
                // whatever state was current when the timeout happened.
                ReConnect();
            }
        }
        else if (errCode == SocketIOErrors.User)
        {
            Debug.LogError("Exception in an event handler! Time = " + System.DateTime.Now);
        }
        else
        {
            Debug.LogError("server error! Time = " + System.DateTime.Now);
        }
    }

    /// <summary>
    /// Wraps the forceLeft payload as ON_FORCE_LEFT_RESPONSE_FOUND and logs it before dispatching.
    /// </summary>
    private void OnForceLeftResponseFound(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);

        Debug.Log("OnForceLeftResponseFound = " + oldResponseStructure + "  Time = " + System.DateTime.Now);

        SocketResponse socketResponse = new SocketResponse
        {
            eventType = SocketEvetns_andrbhr.ON_FORCE_LEFT_RESPONSE_FOUND,
            data = oldResponseStructure,
        };

        HandleSocketResponse(socketResponse);
    }

    /// <summary>
    /// Wraps the gameOverTime payload as GAME_OVER_COUNT_DOWN and logs it before dispatching.
    /// </summary>
    private void OnGameOverTimerFound(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);

        Debug.Log("OnGameOverTimerFound = " + oldResponseStructure + "  Time = " + System.DateTime.Now);

        SocketResponse socketResponse = new SocketResponse
        {
            eventType = SocketEvetns_andrbhr.GAME_OVER_COUNT_DOWN,
            data = oldResponseStructure,
        };

        HandleSocketResponse(socketResponse);
    }

    /// <summary>
    /// Wraps the tableResults payload as TABLE_RESULT and logs it before dispatching.
    /// </summary>
    private void OnGotTableResult(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);
        Debug.Log("OnGotTableResult = " + oldResponseStructure + "  Time = " + System.DateTime.Now);
        SocketResponse socketResponse = new SocketResponse
        {
            eventType = SocketEvetns_andrbhr.TABLE_RESULT,
            data = oldResponseStructure,
        };
        HandleSocketResponse(socketResponse);
    }

    /// <summary>
    /// Handles the oldMatchResult event, which is the reply channel for RequestForLastRoundResult,
    /// and wraps it as ON_LAST_ROUND_RESULT_FOUND.
    /// </summary>
    private void OnLastRoundResultFound(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);

        Debug.Log("OnForceLeftResponseFound = " + oldResponseStructure + "  Time = " + System.DateTime.Now);

        SocketResponse socketResponse = new SocketResponse
        {
            eventType = SocketEvetns_andrbhr.ON_LAST_ROUND_RESULT_FOUND,
            data = oldResponseStructure,
        };
        HandleSocketResponse(socketResponse);
    }

    /// <summary>
    /// Wraps the nextRoundTime payload as NEXT_ROUND_COUNT_DOWN and logs it before dispatching.
    /// </summary>
    private void OnNextRoundTimerFound(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);

        Debug.Log("OnNextRoundTimerFound = " + oldResponseStructure + "  Time = " + System.DateTime.Now);

        SocketResponse socketResponse = new SocketResponse
        {
            eventType = SocketEvetns_andrbhr.NEXT_ROUND_COUNT_DOWN,
            data = oldResponseStructure,
        };

        HandleSocketResponse(socketResponse);
    }

    /// <summary>
    /// Handles getPrivateRoomDetails, the same event name that WaitAndCheckSocketState emits for a
    /// joiner, and wraps the reply as ON_PRIVATE_ROOM_DETAILS_FOUND.
    /// </summary>
    private void OnPrivateRoomDetailsFound(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);

        Debug.Log("OnPrivateRoomDetailsFound = " + oldResponseStructure + "  Time = " + System.DateTime.Now);

        SocketResponse socketResponse = new SocketResponse
        {
            eventType = SocketEvetns_andrbhr.ON_PRIVATE_ROOM_DETAILS_FOUND,
            data = oldResponseStructure,
        };
        HandleSocketResponse(socketResponse);
    }
    /// <summary>
    /// The first argument of currentBet holds userId, betAmt and type. Each value is converted from
    /// its text form, so it must be integral: 100 or "100" works, 100.5 throws.
    /// </summary>
    private void OnPlacebetresponcefound(Socket socket, Packet packet, params object[] args)
    {
        JsonData placedBet = JsonMapper.ToObject(JsonMapper.ToJson(args));
        int userid = System.Convert.ToInt32(placedBet[0]["userId"].ToString());
        Debug.Log("userid = " + userid);
        int betamount = System.Convert.ToInt32(placedBet[0]["betAmt"].ToString());
        int bettype = System.Convert.ToInt32(placedBet[0]["type"].ToString());
        // The bet coroutine runs on this component, so it stops if this GameObject is deactivated
        // or destroyed.
        StartCoroutine(gamemanager_andebhr.instance.onplacebet(userid, betamount, bettype));
        
    }

    /// <summary>
    /// The first argument is the list of andar cards dealt so far, and only the last card is passed
    /// on to be shown. An empty list does nothing.
    /// </summary>
    private void onandar_card_recive(Socket socket, Packet packet, params object[] args)
    {        
        string oldResponseStructure = JsonMapper.ToJson(args);
        JsonData myResult = JsonMapper.ToObject(oldResponseStructure);
        
        var CardsHistory = JsonConvert.DeserializeObject<List<List<card_data_ab>>>(oldResponseStructure);

        if (CardsHistory[0].Count > 0)
        {
            // The card fields are text that may have a fractional part, and Split('.') keeps the
            // whole-number part. For example, "12.0" gives 12 and "7" gives 7.
            Debug.Log("andar card count = " + System.Convert.ToInt32( CardsHistory[0][CardsHistory[0].Count-1].cardIndexNo.Split('.')[0]));
            int cardIndex =System.Convert.ToInt32( CardsHistory[0][CardsHistory[0].Count- 1].cardIndexNo.Split('.')[0]);
            int cardNo = System.Convert.ToInt32(CardsHistory[0][CardsHistory[0].Count - 1].cardNo.Split('.')[0]);

            StartCoroutine(gamemanager_andebhr.instance.add_andar_card(cardIndex, cardNo));            
        }
    }

    /// <summary>
    /// Mirrors the andar handler for bahar cards: only the last entry of the first argument's list
    /// is shown, and an empty list does nothing.
    /// </summary>
    private void onbahar_card_recive(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);
        var CardsHistory = JsonConvert.DeserializeObject<List<List<card_data_ab>>>(oldResponseStructure);

        if (CardsHistory[0].Count > 0)
        {
            Debug.Log("bahar card count = " + System.Convert.ToInt32(CardsHistory[0][CardsHistory[0].Count - 1].cardIndexNo.Split('.')[0]));
            int cardIndex = System.Convert.ToInt32(CardsHistory[0][CardsHistory[0].Count - 1].cardIndexNo.Split('.')[0]);
            int cardNo = System.Convert.ToInt32(CardsHistory[0][CardsHistory[0].Count - 1].cardNo.Split('.')[0]);

            StartCoroutine(gamemanager_andebhr.instance.add_bahat_card(cardIndex, cardNo));
        }
    }

    private void OnReconnect(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Reconnected Time = " + System.DateTime.Now);
    }

    /// <summary>
    /// The reconnect_attempt event has no payload, so the wrapped response carries only the event
    /// kind.
    /// </summary>
    private void OnReconnectAttempt(Socket socket, Packet packet, params object[] args)
    {
        SocketResponse socketResponse = new SocketResponse
        {
            eventType = SocketEvetns_andrbhr.RECONNECT_ATTEMPT,
        };
        HandleSocketResponse(socketResponse);
    }

    /// <summary>
    /// Handles userReconnectMsg, the event name registered for the reply to a userReconnect
    /// request, and forwards it tagged as OnReconnected.
    /// </summary>
    private void OnReconnected(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);

        SocketResponse socketResponse = new SocketResponse
        {
            eventType = SocketEvetns_andrbhr.OnReconnected,
            data = oldResponseStructure
        };
        HandleSocketResponse(socketResponse);
    }

    private void OnReconnectFailed(Socket socket, Packet packet, params object[] args)
    {
    }

    private void OnReconnecting(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Reconnecting Time = " + System.DateTime.Now);
    }
    
    /// <summary>
    /// Only logs the payload; it builds no SocketResponse.
    /// </summary>
    private void OnReJoinSoccess(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);

        Debug.Log("OnReJoinSoccess = " + oldResponseStructure + "  Time = " + System.DateTime.Now);
    }

    private void OnRematchDetailsFound(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);

        Debug.Log("OnRematchDetailsFound = " + oldResponseStructure + "  Time = " + System.DateTime.Now);

        SocketResponse socketResponse = new SocketResponse
        {
            eventType = SocketEvetns_andrbhr.ON_REMATCH_DETAILS_FOUND,
            data = oldResponseStructure,
        };
        HandleSocketResponse(socketResponse);
    }

    private void OnRematchTimerFound(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);

        Debug.Log("OnRematchTimerFound = " + oldResponseStructure + "  Time = " + System.DateTime.Now);

        SocketResponse socketResponse = new SocketResponse
        {
            eventType = SocketEvetns_andrbhr.ON_REMATCH_TIMER_FOUND,
            data = oldResponseStructure,
        };

        HandleSocketResponse(socketResponse);
    }
    

    /// <summary>
    /// Fires once the socket opens. Whether joinRoom or userReconnect is sent next depends on
    /// socketState; see HandleSocketResponse.
    /// </summary>
    private void OnServerConnect(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Enter in OnServerConnect Time = " + System.DateTime.Now);
        SocketResponse socketResponse = new SocketResponse
        {
            eventType = SocketEvetns_andrbhr.CONNECT,
        };
        HandleSocketResponse(socketResponse);
    }

    /// <summary>
    /// Every disconnect goes through HandleSocketResponse, which starts the retry loop unless the
    /// state is NULL.
    /// </summary>
    private void OnServerDisconnect(Socket socket, Packet packet, params object[] args)
    {
        string rawData = Newtonsoft.Json.JsonConvert.SerializeObject(args);
        Debug.Log("Enter in OnServerDisconnect " + rawData + "  Time = " + System.DateTime.Now);

        SocketResponse socketResponse = new SocketResponse
        {
            eventType = SocketEvetns_andrbhr.DISCONNECT,
        };
        HandleSocketResponse(socketResponse);
    }

    private void OnShowCardTimeFound(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);

        Debug.Log("OnShowCardTimeChanged = " + oldResponseStructure + "  Time = " + System.DateTime.Now);

        SocketResponse socketResponse = new SocketResponse
        {
            eventType = SocketEvetns_andrbhr.SHOW_CARD_TIME,
            data = oldResponseStructure,
        };

        HandleSocketResponse(socketResponse);
    }

    private void OnTossDataFound(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);

        Debug.Log("OnTossDataFound = " + oldResponseStructure + "  Time = " + System.DateTime.Now);

        SocketResponse socketResponse = new SocketResponse
        {
            eventType = SocketEvetns_andrbhr.TOSS_DATA,
            data = oldResponseStructure,
        };

        HandleSocketResponse(socketResponse);
    }

    private void OnTossTimerFound(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);

        Debug.Log("OnTossTimerFound = " + oldResponseStructure + "  Time = " + System.DateTime.Now);

        SocketResponse socketResponse = new SocketResponse
        {
            eventType = SocketEvetns_andrbhr.TOSS_TIMER,
            data = oldResponseStructure,
        };
        HandleSocketResponse(socketResponse);
    }

    private void OnTurnChange(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);

        Debug.Log("OnTurnChange = " + oldResponseStructure + "  Time = " + System.DateTime.Now);

        SocketResponse socketResponse = new SocketResponse
        {
            eventType = SocketEvetns_andrbhr.ON_TURN_CHANGE,
            data = oldResponseStructure,
        };

        HandleSocketResponse(socketResponse);
    }

    private void PlayerCountDown(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);

        Debug.Log("PlayerCountDown = " + oldResponseStructure + "  Time = " + System.DateTime.Now);

        SocketResponse socketResponse = new SocketResponse
        {
            eventType = SocketEvetns_andrbhr.PLAYER_TURN_COUNT_DOWN,
            data = oldResponseStructure,
        };

        HandleSocketResponse(socketResponse);
    }

    /// <summary>
    /// The live handler for playerObject. It sets the table id, fills the opponent slots and
    /// refreshes the local user's wallet from the same player list.
    /// </summary>
    private void PlayGame(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);

        Debug.Log("PlayGame = " + oldResponseStructure + "  Time = " + System.DateTime.Now);

        SocketResponse socketResponse = new SocketResponse
        {
            eventType = SocketEvetns_andrbhr.PLAY_GAME,
            data = oldResponseStructure
        };

        // Same reconnect completion as in HandleSocketResponse, but here the UI manager is
        // null-checked, so the state still switches if no in-game UI exists.
        if (GetSocketState() == SocketState.ReConnecting)
        {
            SetSocketState(SocketState.Game_Running);
            if (InGameUiManager.instance != null) InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage);
        }

        JsonData myresult1 = JsonMapper.ToObject(socketResponse.data);

        // The table id comes from the first player record, so a playerObject with an empty list
        // would fail at this index.
        SetTableId((myresult1[0][0]["tableId"].ToString()), 0);
        // Reset on every playerObject so a repeated player list refills the slots from 0 instead
        // of continuing after the previous count.
        j = 0;
        
        for (int i = 0; i < myresult1[0].Count; i++)
        {
            // Once six opponents are placed, later records skip this block. The local user's
            // wallet is still read by the check further down.
            if (j < 6)
            {
                int UserId = int.Parse(myresult1[0][i]["userId"].ToString());

                if (GlobalGameManager.USER_ID != UserId && j < 6)
                {
                    gamemanager_andebhr.instance.players_opppent_profile[j].set_player_data(myresult1[0][i]["profilePic"].ToString(), myresult1[0][i]["userName"].ToString(), myresult1[0][i]["userId"].ToString(), j);
                    j++;
                }
                else if (GlobalGameManager.USER_ID != UserId)
                {
                    int index = 1 + UnityEngine.Random.Range(0, 5);
                }

                else if (GlobalGameManager.USER_ID == UserId)
                {
                    // For the local user's record, the wallet strings are copied and gamePoints[0]
                    // becomes their sum as text. For example, mainWallet "150" and winWallet
                    // "25.5" give "175.5". bonus2 is also parsed into bonusCoins.
                    PlayerPersonalDetails playerPersonalDetails1 = GlobalGameManager.instance.GetPlayerPersonalDetails();

                    playerPersonalDetails1.mainWallet = myresult1[0][i]["mainWallet"].ToString();
                    playerPersonalDetails1.winWallet = myresult1[0][i]["winWallet"].ToString();
                    playerPersonalDetails1.bonusCoins = float.Parse(myresult1[0][i]["bonus2"].ToString());
                    playerPersonalDetails1.gamePoints[0] = ((float.Parse(playerPersonalDetails1.mainWallet) + float.Parse(playerPersonalDetails1.winWallet))).ToString();

                    GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails1);

                    gamemanager_andebhr.instance.onupdate_wallet_amount(float.Parse(playerPersonalDetails1.gamePoints[0]));

                }
            }
            // This check runs for every record whatever j is, so the local user's wallet is
            // refreshed even after the six opponent slots are full. It does not update bonusCoins.
            int UserId1 = int.Parse(myresult1[0][i]["userId"].ToString());
            if(GlobalGameManager.USER_ID == UserId1)
            {

                PlayerPersonalDetails playerPersonalDetails1 = GlobalGameManager.instance.GetPlayerPersonalDetails();

                playerPersonalDetails1.mainWallet = myresult1[0][i]["mainWallet"].ToString();
                playerPersonalDetails1.winWallet = myresult1[0][i]["winWallet"].ToString();
            
                playerPersonalDetails1.gamePoints[0] = ((float.Parse(playerPersonalDetails1.mainWallet) + float.Parse(playerPersonalDetails1.winWallet))).ToString();

                GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails1);

                gamemanager_andebhr.instance.onupdate_wallet_amount(float.Parse(playerPersonalDetails1.gamePoints[0]));

            }
           
        }
        // Hides the opponent slots that no player filled. For example, j equal to 3 deactivates
        // slots 3, 4 and 5.
        if (j < 6)
        {
            for (int i = j; i < 6; i++)
            {
                gamemanager_andebhr.instance.players_opppent_profile[i].gameObject.SetActive(false);
            }
        }
    }

    public void PrintTotalSocketResponse()
    {
        Debug.Log("Response count = ");
    }

    /// <summary>
    /// Builds a new connection every time it is called. The old manager is closed first, the
    /// library's own reconnection and auto-connect are turned off, and every event handler is bound
    /// to the new socket before Open. The retry loops and the timeout branch of OnError call this
    /// method to reconnect.
    /// </summary>
    private void ReConnect()
    {
        socketManager?.Close();

        string hostURL = "https://game-server.example:3006/socket.io/";
        SocketOptions options = new SocketOptions();
        // A 4-second timeout bounds each connection attempt, which sets the pace of the 1-second
        // and 2-second polling loops that wait for IsOpen.
        options.Timeout = new TimeSpan(0, 0, 4);
        options.Reconnection = false;
        options.AutoConnect = false;
        options.ReconnectionDelayMax = new TimeSpan(0, 0, 0, 4);

        this.socketManager = new SocketManager(new Uri(hostURL), options);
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
        socketManager.Socket.On("oldMatchResult", OnLastRoundResultFound);
        socketManager.Socket.On("andarCard", onandar_card_recive);
        socketManager.Socket.On("baharCard", onbahar_card_recive);
        socketManager.Socket.On("TrumpCard", onupdateTrumpCard);
        socketManager.Socket.On("resetData", onResetData);
        // updateWinning gets two callbacks, this empty one and on_UpdateWinners registered below,
        // so the winning update is handled in on_UpdateWinners.
        socketManager.Socket.On("updateWinning", onupdateWinning);
        socketManager.Socket.On("lastTrumpCards", onlastTrumpCards);
        socketManager.Socket.On("lastWinnings", onlastWinnings);
        socketManager.Socket.On("leaveUser", onleaveUser);
        socketManager.Socket.On("updateWinning", on_UpdateWinners);
        // Because AutoConnect is false, the connection starts only here, and the result is
        // reported through the Connect or Error handlers registered above.
        socketManager.Open();
    }

    /// <summary>
    /// Newtonsoft target for card payloads. The fields are kept as text and cut to their
    /// whole-number part by the handlers, so "9.0" becomes 9.
    /// </summary>
    public class card_data_ab
    {
        public string cardIndexNo;
        public string cardNo;
    }

    /// <summary>
    /// One entry of the lastWinnings history. isAndar is passed through as text without being
    /// interpreted here.
    /// </summary>
    public class last_history
    {
        public string isAndar;
    }

    /// <summary>
    /// One entry of the lastTrumpCards history, wrapping a single card under lastTrump.
    /// </summary>
    public class last_Trump_history
    {
        public card_data_ab lastTrump;
    }

    /// <summary>
    /// The first argument holds userId and winAmt, both converted from text, so fractional amounts
    /// such as "12.5" make Convert.ToInt32 throw.
    /// </summary>
    private void on_UpdateWinners(Socket socket, Packet packet, params object[] args)
    {
        JsonData oldResponseStructure = JsonMapper.ToObject(JsonMapper.ToJson(args));
        int userid = System.Convert.ToInt32(oldResponseStructure[0]["userId"].ToString());
        Debug.Log("userid = " + userid);
        int winAmt = System.Convert.ToInt32(oldResponseStructure[0]["winAmt"].ToString());
        Debug.LogError("win amount = " + winAmt);
        gamemanager_andebhr.instance.onWinner_Update(userid, winAmt);
    }

    /// <summary>
    /// Only logs the leaveUser payload; the opponent slots are not changed here.
    /// </summary>
    private void onleaveUser(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);
        Debug.Log("onleaveUser = " + oldResponseStructure + "  Time = " + System.DateTime.Now);
    }

    private void onupdateWinning(Socket socket, Packet packet, params object[] args)
    {
    }
       
    /// <summary>
    /// args is read as a list of card objects and its first element is the trump card. For example,
    /// cardIndexNo "3" and cardNo "12.0" give settrumpcard(3, 12).
    /// </summary>
    private void onupdateTrumpCard(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);
        Debug.Log("onupdateTrumpCard = " + oldResponseStructure + "  Time = " + System.DateTime.Now);

        var result_test = JsonConvert.DeserializeObject<List<card_data_ab>>(oldResponseStructure);        
        gamemanager_andebhr.instance.settrumpcard(System.Convert.ToInt32(result_test[0].cardIndexNo.Split('.')[0]), System.Convert.ToInt32(result_test[0].cardNo.Split('.')[0]));
    }    
    /// <summary>
    /// The payload is ignored; any resetData event clears the game manager's round state.
    /// </summary>
    private void onResetData(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);
        gamemanager_andebhr.instance.ResetData();
    }
    
    /// <summary>
    /// The first argument is the list of past results, and it is handed over as-is. An empty list
    /// leaves the shown history unchanged.
    /// </summary>
    private void onlastWinnings(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);

        var CardsHistory = JsonConvert.DeserializeObject<List<List<last_history>>>(oldResponseStructure);
        Debug.Log("data count = " + CardsHistory[0].Count);
        if (CardsHistory[0].Count > 0)
        {
            gamemanager_andebhr.instance.set_history(CardsHistory[0]);
        }
    }
        
    /// <summary>
    /// Collects the whole-number text of each past trump card's cardNo, keeping the payload order.
    /// For example, "5.0" and "11" give ["5", "11"]. The values stay strings.
    /// </summary>
    private void onlastTrumpCards(Socket socket, Packet packet, params object[] args)
    {
        string oldResponseStructure = JsonMapper.ToJson(args);

        Debug.Log("OnlastTrumpCards = " + oldResponseStructure + "  Time = " + System.DateTime.Now);

        var CardsHistory = JsonConvert.DeserializeObject<List<List<last_Trump_history>>>(oldResponseStructure);
        if (CardsHistory[0].Count > 0)
        {
            List<string> myList = new List<string>();
            foreach(last_Trump_history h in CardsHistory[0])
            {
                myList.Add(h.lastTrump.cardNo.Split('.')[0]);
            }

            gamemanager_andebhr.instance.set_10_History_trump_texts(myList);
        }
    }
   
    /// <summary>
    /// Sends oldMatchResult with the local user and stored table. The reply arrives on the
    /// oldMatchResult handler.
    /// </summary>
    public void RequestForLastRoundResult()
    {
        GetRoundResults userData = new GetRoundResults
        {
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId
        };

        string allData = JsonMapper.ToJson(userData);
        var result1 = BestHTTP.JSON.Json.Decode(allData);

        SocketRequest socketRequest = new SocketRequest
        {
            emitEvent = "oldMatchResult",
            plainDataToBeSend = null,
            jsonDataToBeSend = result1,
            requestDataStructure = allData,
        };
        SendSocketRequest(socketRequest);
    }
    /// <summary>
    /// Sent on a Connect event while ReConnecting. The state stays ReConnecting until a
    /// playerObject event arrives and PlayGame switches it to Game_Running.
    /// </summary>
    private void RequestForMatchStatus()
    {
        ReconnectData userData = new ReconnectData
        {
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId
        };

        string allData = JsonMapper.ToJson(userData);
        var result1 = BestHTTP.JSON.Json.Decode(allData);

        SocketRequest socketRequest = new SocketRequest
        {
            emitEvent = "userReconnect",
            plainDataToBeSend = null,
            jsonDataToBeSend = result1,
            requestDataStructure = allData,
        };
        SendSocketRequest(socketRequest);
    }

    /// <summary>
    /// Creates a private room when isJoiner is false, or asks for details of roomCode when it is
    /// true, once the socket is open. A call made while a previous wait is still running is logged
    /// and dropped.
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
    /// Closes the socket only if it is open. The state is cleared to NULL only for a
    /// non-reconnecting reset, which is what keeps the later disconnect from starting the retry
    /// loop.
    /// </summary>
    public void ResetConnection(bool isReconnecting = false)
    {
        if (socketManager != null && socketManager.Socket.IsOpen)
        {
            socketManager.Close();
        }

        if (!isReconnecting)
        {
            SetSocketState(SocketState.NULL);
        }
    }

    /// <summary>
    /// Fills in the table and user, then sets isCard from point: zero or less gives true, so point
    /// 0 gives isCard true and point 15 gives false. isSendDropEvent chooses dropRound over
    /// sendShowCards.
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
        string allData = JsonMapper.ToJson(sendCardRequest);
        var result1 = BestHTTP.JSON.Json.Decode(allData);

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
        socketRequest.jsonDataToBeSend = result1;
        socketRequest.requestDataStructure = allData;

        SendSocketRequest(socketRequest);
    }
    /// <summary>
    /// Stamps the stored table and the local user as senderId on the caller's bot data before
    /// emitting getBotPoints.
    /// </summary>
    public void SendBotCardPoints(BotsCardData sendCardRequest)
    {
        sendCardRequest.tableId = tableId;
        sendCardRequest.senderId = "" + GlobalGameManager.USER_ID;

        string allData = JsonMapper.ToJson(sendCardRequest);
        var result1 = BestHTTP.JSON.Json.Decode(allData);

        SocketRequest socketRequest = new SocketRequest
        {
            emitEvent = "getBotPoints",
            plainDataToBeSend = null,
            jsonDataToBeSend = result1,
            requestDataStructure = allData,
        };

        SendSocketRequest(socketRequest);
    }

    /// <summary>
    /// A point of zero or less is sent as 2, so 0 becomes "2" and 25 stays "25". The drop carries
    /// the card along with the player's remaining cards and groups.
    /// </summary>
    public void SendCardDropRequest(ServerCardObject cardObject, SendCardData cardData)
    {
        if (cardData.point <= 0)
        {
            cardData.point = 2;
        }

        CardDropData cardDropData = new CardDropData
        {
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId,
            card = cardObject,
            cardPoint = "" + cardData.point,
            userCards = cardData.cards,
            cardGroup = cardData.cardGroup,
        };
        string allData = JsonMapper.ToJson(cardDropData);
        var result1 = BestHTTP.JSON.Json.Decode(allData);

        SocketRequest socketRequest = new SocketRequest
        {
            emitEvent = "dropCard",
            plainDataToBeSend = null,
            jsonDataToBeSend = result1,
            requestDataStructure = allData,
        };
        SendSocketRequest(socketRequest);
    }

    /// <summary>
    /// A discarded card is requested as "openCard" and a normal card as "nextcard". Any other
    /// CardType leaves cardThrow at its default.
    /// </summary>
    public void SendCardGetRequest(ServerCardObject cardObject, CardType cardType)
    {
        CardGetData cardGetData = new CardGetData
        {
            getcard = cardObject,
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId
        };

        if (cardType == CardType.DiscardedCard)
        {
            cardGetData.cardThrow = "openCard";
        }
        else if (cardType == CardType.NormalCard)
        {
            cardGetData.cardThrow = "nextcard";
        }

        string allData = JsonMapper.ToJson(cardGetData);
        var result1 = BestHTTP.JSON.Json.Decode(allData);

        SocketRequest socketRequest = new SocketRequest
        {
            emitEvent = "getCard",
            plainDataToBeSend = null,
            jsonDataToBeSend = result1,
            requestDataStructure = allData,
        };

        SendSocketRequest(socketRequest);
    }

    /// <summary>
    /// Sends an emoji index with the chat message. A call with only three arguments binds to the
    /// overload without the optional parameter, so it never reaches this method.
    /// </summary>
    public void SendChatMessage(int receiverId, string title, string desc, string emojiIndex = "")
    {
        SendMessageData sendMessageData = new SendMessageData
        {
            from = "" + GlobalGameManager.USER_ID,
            to = "" + receiverId,
            title = title,
            desc = desc,
            tableId = tableId,
            emojiIndex = emojiIndex
        };

        string allData = JsonMapper.ToJson(sendMessageData);
        var result1 = BestHTTP.JSON.Json.Decode(allData);

        SocketRequest socketRequest = new SocketRequest
        {
            emitEvent = "sendMessage",
            plainDataToBeSend = null,
            jsonDataToBeSend = result1,
            requestDataStructure = allData,
        };
        SendSocketRequest(socketRequest);
    }

    /// <summary>
    /// The overload chosen for three-argument calls. It sends no emojiIndex field value.
    /// </summary>
    public void SendChatMessage(int receiverId, string title, string desc)
    {
        SendMessageData sendMessageData = new SendMessageData
        {
            from = "" + GlobalGameManager.USER_ID,
            to = "" + receiverId,
            title = title,
            desc = desc,
            tableId = tableId
        };

        string allData = JsonMapper.ToJson(sendMessageData);
        var result1 = BestHTTP.JSON.Json.Decode(allData);

        SocketRequest socketRequest = new SocketRequest
        {
            emitEvent = "sendMessage",
            plainDataToBeSend = null,
            jsonDataToBeSend = result1,
            requestDataStructure = allData,
        };
        SendSocketRequest(socketRequest);
    }

    /// <summary>
    /// Asks for the discard details of the stored table with getDiscardDetails.
    /// </summary>
    public void SendDiscardedCardDataRequest()
    {
        ReconnectData userData = new ReconnectData
        {
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId
        };

        string allData = JsonMapper.ToJson(userData);
        var result1 = BestHTTP.JSON.Json.Decode(allData);

        SocketRequest socketRequest = new SocketRequest
        {
            emitEvent = "getDiscardDetails",
            plainDataToBeSend = null,
            jsonDataToBeSend = result1,
            requestDataStructure = allData,
        };
        SendSocketRequest(socketRequest);
    }

    /// <summary>
    /// Sent on a fresh Connect event. It carries only the user id, because no table is known yet;
    /// the table id arrives later with playerObject.
    /// </summary>
    public void SendGameJoinRequest()
    {
        JoiningRequestData joiningRequestData = new JoiningRequestData
        {
            userId = "" + GlobalGameManager.USER_ID
        };

        string allData = JsonMapper.ToJson(joiningRequestData);
        var result1 = BestHTTP.JSON.Json.Decode(allData);

        Debug.Log("Sending Joining request");

        SocketRequest socketRequest = new SocketRequest
        {
            emitEvent = "joinRoom",
            plainDataToBeSend = null,
            jsonDataToBeSend = result1,
            requestDataStructure = allData,
        };

        SendSocketRequest(socketRequest);
    }
    /// <summary>
    /// Amount and type are sent as text together with the stored table id under the placingBet
    /// event.
    /// </summary>
    public void Place_bet(string betamount,string type)
    {
        Place_bet_andar_bahar joiningRequestData = new Place_bet_andar_bahar
        {
            userId = "" + GlobalGameManager.USER_ID,
            betamt = betamount,
            bettype = type,
            tableId = tableId
        };

        string allData = JsonMapper.ToJson(joiningRequestData);
        var result1 = BestHTTP.JSON.Json.Decode(allData);

        Debug.Log("Sending setting bet request");

        SocketRequest socketRequest = new SocketRequest
        {
            emitEvent = "placingBet",
            plainDataToBeSend = null,
            jsonDataToBeSend = result1,
            requestDataStructure = allData,
        };

        SendSocketRequest(socketRequest);
    }

    /// <summary>
    /// Sends the caller's data unchanged; neither the stored tableId nor the user id is added here.
    /// </summary>
    public void SendPrivateTableJoinRequest(JoinPrivateTableData data)
    {
        string allData = JsonMapper.ToJson(data);
        var result1 = BestHTTP.JSON.Json.Decode(allData);

        SocketRequest socketRequest = new SocketRequest
        {
            emitEvent = "joinPrivateRoom",
            plainDataToBeSend = null,
            jsonDataToBeSend = result1,
            requestDataStructure = allData,
        };

        SendSocketRequest(socketRequest);
    }

    /// <summary>
    /// The point value is sent as text along with the user and stored table under userReJoin.
    /// </summary>
    public void SendRejoinRequest(int point)
    {
        RejoinData sendMessageData = new RejoinData
        {
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId,
            points = "" + point
        };

        string allData = JsonMapper.ToJson(sendMessageData);
        var result1 = BestHTTP.JSON.Json.Decode(allData);

        SocketRequest socketRequest = new SocketRequest
        {
            emitEvent = "userReJoin",
            plainDataToBeSend = null,
            jsonDataToBeSend = result1,
            requestDataStructure = allData,
        };
        SendSocketRequest(socketRequest);
    }

    /// <summary>
    /// Asks for a rematch on the stored table with reMatch.
    /// </summary>
    public void SendReMatchRequest()
    {
        ReconnectData userData = new ReconnectData
        {
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId
        };

        string allData = JsonMapper.ToJson(userData);
        var result1 = BestHTTP.JSON.Json.Decode(allData);

        SocketRequest socketRequest = new SocketRequest
        {
            emitEvent = "reMatch",
            plainDataToBeSend = null,
            jsonDataToBeSend = result1,
            requestDataStructure = allData,
        };
        SendSocketRequest(socketRequest);
    }

    /// <summary>
    /// Sends showCards for the stored table with only the user and table ids.
    /// </summary>
    public void SendShowCardRequest()
    {
        ReconnectData userData = new ReconnectData
        {
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId
        };

        string allData = JsonMapper.ToJson(userData);
        var result1 = BestHTTP.JSON.Json.Decode(allData);

        SocketRequest socketRequest = new SocketRequest
        {
            emitEvent = "showCards",
            plainDataToBeSend = null,
            jsonDataToBeSend = result1,
            requestDataStructure = allData,
        };
        SendSocketRequest(socketRequest);
    }

    /// <summary>
    /// Plain data takes priority over JSON data; if both are null, nothing is emitted or logged.
    /// requestDataStructure is used only in the log lines. Every caller in this class sets
    /// plainDataToBeSend to null, so the JSON branch is the one that runs.
    /// </summary>
    private void SendSocketRequest(SocketRequest item)
    {
        if (item.plainDataToBeSend != null)
        {
            socketManager.Socket.Emit(item.emitEvent, item.plainDataToBeSend);
            Debug.Log("sending Plain request " + item.requestDataStructure + "         event = " + item.emitEvent + "   Time = " + System.DateTime.Now);
            return;
        }

        if (item.jsonDataToBeSend != null)
        {
            socketManager.Socket.Emit(item.emitEvent, item.jsonDataToBeSend);
            Debug.Log("sending Json request " + item.requestDataStructure + "          emitEvent   ==" + item.emitEvent + "  Time = " + System.DateTime.Now);
        }
    }

    /// <summary>
    /// Sends splitRequest for the stored table with the same user and table payload as the other
    /// table requests.
    /// </summary>
    public void SendSplitRequest()
    {
        ReconnectData userData = new ReconnectData
        {
            userId = "" + GlobalGameManager.USER_ID,
            tableId = tableId
        };

        string allData = JsonMapper.ToJson(userData);
        var result1 = BestHTTP.JSON.Json.Decode(allData);

        SocketRequest socketRequest = new SocketRequest
        {
            emitEvent = "splitRequest",
            plainDataToBeSend = null,
            jsonDataToBeSend = result1,
            requestDataStructure = allData,
        };
        SendSocketRequest(socketRequest);
    }

    /// <summary>
    /// Built from the room details held by GlobalGameManager. A null remaining time is sent as an
    /// empty string, and the current round is sent as text.
    /// </summary>
    public void SendTournamentJoinRequest()
    {
        TournamentJoinRequest tournamentJoinRequest = new TournamentJoinRequest();
        RoomData roomData = GlobalGameManager.instance.GetRoomDetails();
        tournamentJoinRequest.userId = "" + GlobalGameManager.USER_ID;
        tournamentJoinRequest.tournamentId = roomData.roomId;
        tournamentJoinRequest.currentRound = "" + roomData.currentRound;
        tournamentJoinRequest.waitingTime = roomData.tournamentRemainingTime == null ? "" : roomData.tournamentRemainingTime;

        string allData = JsonMapper.ToJson(tournamentJoinRequest);
        var result1 = BestHTTP.JSON.Json.Decode(allData);

        SocketRequest socketRequest = new SocketRequest
        {
            emitEvent = "joinTournament",
            plainDataToBeSend = null,
            jsonDataToBeSend = result1,
            requestDataStructure = allData,
        };
        SendSocketRequest(socketRequest);
    }

    public void SetSocketState(SocketState state)
    {
        socketState = state;
    }

    /// <summary>
    /// Stores the id used by later table requests. The round argument is not stored here.
    /// </summary>
    public void SetTableId(string id, int roundNoToSet)
    {
        tableId = id;
    }

    /// <summary>
    /// Opens the first connection and starts the internet watchdog, which runs for as long as this
    /// component does.
    /// </summary>
    private void Start()
    {
        Connect();
        StartCoroutine(WaitAndCheckInternetConnection());
    }

    private void StartReconnectProcedure()
    {
        if (!isProcedureRunning)
        {
            StartCoroutine(WaitForReconnect());
        }
    }

    /// <summary>
    /// Pressing J sends a last-round-result request once for each press.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.J))
        {
            RequestForLastRoundResult();
        }
    }

    /// <summary>
    /// Checks every 3 seconds but acts only in Game_Running, where it closes the socket if
    /// WebServices reports no internet. Lost connectivity in other states is not handled by this
    /// loop.
    /// </summary>
    private IEnumerator WaitAndCheckInternetConnection()
    {
        while (true)
        {
            yield return new WaitForSeconds(3);

            if (GetSocketState() == SocketState.Game_Running)
            {
                bool isInternet = WebServices.instance.IsInternetAvailable();

                if (!isInternet)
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
    /// Waits for an open socket before sending the room request. The counter rises only on failed
    /// checks, 2 seconds apart, so at most 30 checks (about 60 seconds) are made. At 10, 20 and 30
    /// failures the connection is rebuilt; the last rebuild is followed by one final wait and then
    /// the loop ends without sending.
    /// </summary>
    private IEnumerator WaitAndCheckSocketState(bool isJoiner, string roomCode)
    {
        isRunningSocketStateRoutine = true;

        for (int i = 0; i < 30;)
        {
            if (socketManager == null || !socketManager.Socket.IsOpen)
            {
                ++i;
                if ((i % 10) == 0)
                {
                   ReConnect();
                }

                yield return new WaitForSeconds(2);
            }
            else
            {
                // Runs once, on the first open check, and ends the loop with the break below: a
                // host sends createPrivateRoom and a joiner sends getPrivateRoomDetails.
                if (!isJoiner)
                {
                    RoomCodeRequestData roomRequestData = new RoomCodeRequestData();
                    RoomData roomData = GlobalGameManager.instance.GetRoomDetails();
                    roomRequestData.userId = "" + GlobalGameManager.USER_ID;
                    roomRequestData.players = roomData.playersCount;
                    roomRequestData.roomId = roomData.roomId;
                    roomRequestData.value = roomData.values;
                    roomRequestData.pointvalue = roomData.values;
                    // POINT, POOL and BEST_OF set both valueType and gameType to the matching
                    // label. Any other game type leaves both unset.
                    if (GlobalGameManager.instance.GetRoomDetails().gameType == GameType.POINT)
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
                    roomRequestData.valueSubType = System.Convert.ToString(roomData.gameOrPoint);
                    roomRequestData.gameOrpoint = roomData.gameOrPoint;
                    roomRequestData.coins = GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0];
                    roomRequestData.ispractice = "0";
                    roomRequestData.adminCommission = "10";
                    roomRequestData.userName = GlobalGameManager.instance.GetPlayerPersonalDetails().userName;
                    string allData = JsonMapper.ToJson(roomRequestData);
                    var result1 = BestHTTP.JSON.Json.Decode(allData);

                    SocketRequest requestItem = new SocketRequest
                    {
                        emitEvent = "createPrivateRoom",
                        plainDataToBeSend = null,
                        jsonDataToBeSend = result1,
                        requestDataStructure = allData
                    };
                    SendSocketRequest(requestItem);
                }
                else
                {
                    JoinRoomCodeRequestData roomRequestData = new JoinRoomCodeRequestData();
                    // For a joiner, the room code is sent as the table id.
                    roomRequestData.tableId = roomCode;
                    roomRequestData.userId = "" + GlobalGameManager.USER_ID;
                    roomRequestData.coins = GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0];
                    roomRequestData.userName = GlobalGameManager.instance.GetPlayerPersonalDetails().userName;

                    string allData = JsonMapper.ToJson(roomRequestData);
                    var result1 = BestHTTP.JSON.Json.Decode(allData);

                    SocketRequest requestItem = new SocketRequest
                    {
                        emitEvent = "getPrivateRoomDetails",
                        plainDataToBeSend = null,
                        jsonDataToBeSend = result1,
                        requestDataStructure = allData
                    };
                    SendSocketRequest(requestItem);
                }
                break;
            }
        }

        // The guard is cleared one frame after the request is sent or the wait has ended,
        // whichever happened.
        yield return new WaitForEndOfFrame();
        isRunningSocketStateRoutine = false;
    }

    /// <summary>
    /// Shows the reconnect messages, marks the state ReConnecting and rebuilds the connection, then
    /// polls once a second for up to 30 seconds. Because the state stays ReConnecting, a successful
    /// Connect event sends userReconnect.
    /// </summary>
    private IEnumerator WaitForReconnect()
    {
        isProcedureRunning = true;
        if (InGameUiManager.instance != null)
        {
            InGameUiManager.instance.ShowMessage("Poor Network connection, Please check your internet connection", null, "OK");
            InGameUiManager.instance.ShowSocketMessage("ReConnecting");
        }

        SetSocketState(SocketState.ReConnecting);

        ReConnect();
        int maxLimit = 30;
        int reduceConnect = 5;

        // The rebuild condition checks i after each 1-second wait, so while closed the connection
        // is rebuilt at i = 0, 5, 10, 15, 20 and 25, that is, roughly 1, 6, 11, 16, 21 and 26
        // seconds in.
        for (int i = 0; i < maxLimit; ++i)
        {
            yield return new WaitForSeconds(1);
            // Setting i to maxLimit ends the loop at the next check as soon as the socket reports
            // open.
            if (socketManager.Socket.IsOpen) { i = maxLimit; }
            else if ((i % reduceConnect) == 0)
            {
                ReConnect();
            }
        }

        // Failure is reported only when the in-game UI exists. Retry starts a new run of this loop
        // and Cancel returns to the main menu; without the UI, the loop ends quietly with the
        // state still ReConnecting.
        if (!socketManager.Socket.IsOpen && InGameUiManager.instance != null)
        {
            InGameUiManager.instance.DestroyOldScreen(InGameScreens.SocketMessage);
            InGameUiManager.instance.ShowMessage("ReConnect Attempt failed, please check your network connection", () =>
            {
                 StartCoroutine(WaitForReconnect());
            }
            , () =>
            {
                InGameUiManager.instance.GoToMainMenu(false);
            }, "Retry", "Cancel"); ;
        }

        // Cleared only after the wait and any failure dialog, so disconnects during the 30-second
        // window start no second loop, while a later Retry tap can start a new one.
        isProcedureRunning = false;
    }

}
