using UnityEngine;
using SocketIO_tp;
using BestHTTP.JSON;

namespace casino_roulette
{
    /// <summary>
    /// Socket.IO bridge for the roulette table. It routes incoming events by their "en" name to the
    /// table's handlers and emits outgoing events. MyIP is the base of the game's REST routes.
    /// </summary>
    public class TestSocketIO : MonoBehaviour
    {
        public static TestSocketIO instance;
        /// <summary>
        /// Routes are appended with their leading slash, so this base has no slash at the end.
        /// </summary>
        public string MyIP = "http://game-api.example:5000";
        public bool IsSocketOpen = false;
        /// <summary>
        /// Set when SendData opens the connection itself: the home screen's join goes out on it.
        /// </summary>
        bool openedBySend;

        void Awake()
        {
            // The object outlives scene loads, like DataManager; the copy a reloaded scene 0 brings
            // goes again.
            if (instance != null && instance != this)
            {
                Destroy(gameObject);
                return;
            }
            instance = this;
            DontDestroyOnLoad(this);
        }

        /// <summary>
        /// Entered from the lobby, DataManager.PlayButton_Click connects the socket. Once it is open
        /// the table of the chosen type is built and the player joins a room of that type. The
        /// casino's own home screen joins and loads its table scene itself: its join opened the
        /// socket, which opens after the home is gone.
        /// </summary>
        public void TestOpen()
        {
            IsSocketOpen = true;
            Debug.Log("[SocketIO] Open received: ");
            if (openedBySend)
            {
                return;
            }

            JSONObject JSON = new JSONObject();
            JSON.AddField("token", DataManager.Instance.userId);
            if (DataManager.Instance.GameType == DataManager.game_type.One_12)
            {
                StartCoroutine(DataManager.Instance.sceneload_casino12());
                JSON.AddField("gameType", 12);
            }
            else
            {
                StartCoroutine(DataManager.Instance.sceneload_casino36());
                JSON.AddField("gameType", 36);
            }
            SendData("join", JSON);
        }

        public void TestError()
        {
            Debug.Log("[SocketIO] Error received: ");
        }

        public void TestClose()
        {
            IsSocketOpen = false;
            Debug.Log("[SocketIO] Close received: ");
        }

        /// <summary>
        /// The payload arrives as an array and only element 0 is read: {en, data}, where data
        /// carries JSON as a string. The disconnect and chip handlers read "data" from that element
        /// themselves.
        /// </summary>
        public void GetData(JSONObject data)
        {
            data = data[0];
            // ToString keeps JSON quotes, so the name is trimmed before comparing.
            string eventName = data.GetField("en").ToString().Trim('"');
            Debug.Log("Event Recieved : ========" + eventName);

            if (eventName == "join")
            {
                // {users: {userId: {roomId}}}
                JSONObject jdata = new JSONObject(data.GetField("data").ToString().Trim('"'));
                DataManager.Instance.OnJoinUser(jdata.GetField("users"));
            }

            if (eventName == "disconnect")
            {
                // data is the user id that left.
                DataManager.Instance.OnDisconnectUser(data);
            }

            if (eventName == "placeBet")
            {
                // Another player's chip: data is {position}.
                MakeBet.instance.SetCoinToOthers(data);
            }

            if (eventName == "removeBet")
            {
                MakeBet.instance.RemoveCoinsFromOther(data);
            }

            if (eventName == "lastfive")
            {
                // data is the comma-separated list of results, newest last. It is kept for the
                // table's Start and shown at once when the table is up.
                string lastfive = data.GetField("data").ToString().Trim('"');
                DataManager.Instance.lastfive = lastfive;
                if (TableScreenManager.instance != null)
                {
                    TableScreenManager.instance.setlf(lastfive);
                }
            }

            if (eventName == "result")
            {
                // data is the winning number; the wheel spins to it.
                int rno = int.Parse(data.GetField("data").ToString().Trim('"'));
                TableScreenManager.instance.WheelPlayOnline(rno);
            }

            if (eventName == "totalamount")
            {
                int amount = int.Parse(data.GetField("data").ToString().Trim('"'));
                TableScreenManager.instance.totalamount_(amount);
            }

            if (eventName == "updatewallet")
            {
                // data is the player's balance as the server holds it.
                DataManager.Instance.amount = int.Parse(data.GetField("data").ToString().Trim('"'));
                MakeBet.instance.updatewallet();
            }
        }

        public void SendData(string eventName, JSONObject obj)
        {
            Debug.Log("sending data... " + eventName + " " + obj.ToString());
            // The home screen sends without a connection of its own: it opens one (emits wait for it).
            if (SocketIOComponent.instance.socketManager == null)
            {
                openedBySend = true;
                SocketIOComponent.instance.Connect(false);
            }
            // The JSONObject is re-encoded into plain objects, so Emit serializes the JSON value
            // rather than the wrapper.
            SocketIOComponent.instance.socketManager.Socket.Emit(eventName, Json.Decode(obj.ToString()));
        }
    }
}
