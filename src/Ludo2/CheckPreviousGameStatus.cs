/*
 * Checks at menu startup whether the player left a match unfinished, and reports online player
 * counts. Start reads the stored table id: if it is non-empty, it remembers that match's entry
 * amount and allows a reconnect attempt. Connect opens a Socket.IO connection. On connect, the
 * handler sends a reconnect request when allowed and always asks for the player count. The count
 * reply is written into GlobalGameManager. A "Reconnect Success" reply deducts the entry amount
 * and asks the user to resume or leave. Any other reply clears the table id and destroys this
 * object. The static instance is set in Awake and cleared in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using BestHTTP.SocketIO;
using UnityEngine;

namespace Ludo2
{
    public class CheckPreviousGameStatus : MonoBehaviour
    {
        /// <summary>
        /// Empty means there is no previous table to reconnect to.
        /// </summary>
        string tableId = "";
        public static CheckPreviousGameStatus instance;
        SocketManager socketManager;
        bool isIgnorePreviousGame = false;
        float lastMatchCoins;

        void Awake()
        {
            instance = this;
        }
        void Start()
        {
            tableId = GlobalGameManager.instance.GetMatchDetails().tableId;
            if (tableId.Length > 0)
            {
                isIgnorePreviousGame = false;
                // The entry amount is parsed here so it can be deducted later if the reconnect
                // succeeds; float.Parse throws if the string is not numeric.
                lastMatchCoins = float.Parse(GlobalGameManager.instance.GetMatchDetails().entryAmount);

            }
            else isIgnorePreviousGame = true;
            Connect();
        }
        void OnDestroy()
        {
            instance = null;
            if (socketManager != null)
            {
                socketManager.Close();
            }
        }
        void Connect()
        {
            // Handlers are registered before Open, so the Connect event and early server messages
            // have a listener in place.
            socketManager = null;
            socketManager = new SocketManager(new System.Uri("http://game-server.example:3002/socket.io/"));
            socketManager.Socket.On(SocketIOEventTypes.Connect, OnServerConnect);
            socketManager.Socket.On("userReconnectMsg", OnReconnected);
            socketManager.Socket.On("onlinePlayerCount", OnPlayerCount);
            socketManager.Open();

        }
        void OnServerConnect(Socket socket, Packet packet, params object[] args)
        {
            // A reconnect is attempted only when a table id was found and the user id is
            // non-empty; the player-count request below is sent in every case.
            if (!isIgnorePreviousGame && GlobalGameManager.instance.GetPlayerPersonalDetails().userId != "")
            {
                ReconnectData reconnectData = new ReconnectData()
                {
                    userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId ?? "",
                    tableId = tableId,
                    playerType = "Real"
                    
                };
                // Serializes the request with LitJson and decodes it into BestHTTP's object form,
                // so Emit sends a JSON object and not a quoted string.
                object emitData = BestHTTP.JSON.Json.Decode(LitJson.JsonMapper.ToJson(reconnectData));
                socketManager.Socket.Emit("userReconnect", emitData);
            }
            socketManager.Socket.Emit("onlinePlayerCount", "");
        }
        void OnPlayerCount(Socket socket, Packet packet, params object[] args)
        {
            // Re-serializes the event args as a JSON array; the first element must carry numeric
            // "online" and "private" fields, or the parse throws.
            LitJson.JsonData onlinePlayerList = LitJson.JsonMapper.ToObject(LitJson.JsonMapper.ToJson(args));
            GlobalGameManager.instance.ONLINE_PLAYERS = int.Parse(onlinePlayerList[0]["online"].ToString());
            GlobalGameManager.instance.PRIVATE_TABLE_ONLINE_PLAYERS = int.Parse(onlinePlayerList[0]["private"].ToString());
            
        }
        void OnReconnected(Socket socket, Packet packet, params object[] args)
        {
            // Success is detected by a substring match on the serialized reply, not by a parsed
            // field.
            if (LitJson.JsonMapper.ToJson(args).Contains("Reconnect Success"))
            {
                OnPreviousMatchDataFound();
            }
            else if (this != null)
            {
                GlobalGameManager.instance.GetMatchDetails().tableId = "";
                DistroyObject();
            }
        }
        public void OnPreviousMatchDataFound()
        {
            if (MainMenuController.instance != null)
            {
                // Deducts the unfinished match's entry amount from the shown coins; e.g. coins
                // "500" and entry "50" give "450". The (int) cast drops any fraction.
                float coins = float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().coins);
                coins -= lastMatchCoins;
                GlobalGameManager.instance.GetPlayerPersonalDetails().coins = "" + (int)coins;
                MainMenuController.instance.UpdateAllTexts();

                // Yes loads the game scene to resume; No tells the server the player left and then
                // tears this object down.
                MainMenuController.instance.ShowMessage("Previous match is not ended yet, do you wants to continue from last match?", () =>
                {
                    StartPreviousGame();
                }, () =>
                {
                    StartCoroutine(WaitAndLeaveTable());
                }, "Yes", "No");
            }
        }
        void StartPreviousGame()
        {
            // The static flag is set before the scene load starts.
            GlobalGameManager.isPreviousMatchTableFound = true;
            MainMenuController.instance.LoadInGameScene();
        }
        /// <summary>
        /// Resets the previous-match flag and table id, closes the socket, and destroys the
        /// GameObject after a 1-second delay.
        /// </summary>
        void DistroyObject()
        {
            GlobalGameManager.isPreviousMatchTableFound = false;
            GlobalGameManager.instance.GetMatchDetails().tableId = "";
            if (socketManager != null)
            {
                socketManager.Close();
            }
            Destroy(gameObject, 1f);
        }
        /// <summary>
        /// Emits the leave event, then waits one second before closing the socket in DistroyObject.
        /// </summary>
        IEnumerator WaitAndLeaveTable()
        {
            socketManager.Socket.Emit("leftFromTable", "");
            yield return new WaitForSeconds(1f);
            DistroyObject();
        }

    }
}
