/*
 * Relays multiplayer game traffic between the socket connection and the scene's singleton
 * managers. Awake publishes the component as Instance and keeps it alive across scene loads, so
 * other scripts can reach it through TestSocketIO.Instance. Outbound messages go through SendData,
 * which re-decodes a JSONObject and emits it on the static SocketIOComponent's socket.
 * getbootslist separately posts an HTTP form to the base address in myIp. Inbound messages arrive
 * at GetData, which unwraps an envelope into an event name and a payload and passes the payload to
 * GameManage, DataManager, HomeScreenManager and other managers according to the event name.
 */
using UnityEngine;
using UnityEngine.UI;
using SocketIO_tp;
using BestHTTP;
using BestHTTP.JSON;
using UnityEngine.Networking;
using Newtonsoft.Json;
using System;
using System.Collections;
using UnityEngine.SceneManagement;

namespace tp
{
    public class TestSocketIO : MonoBehaviour
    {

        private SocketIOComponent socket;
        /// <summary>
        /// This is the base server address shared by every instance. Request paths are appended to
        /// it directly, so it must end with a slash; getBoots, for example, is joined straight onto
        /// it.
        /// </summary>
        public static string myIp = "http://game-server.example:3001/";

        /// <summary>
        /// Holds the component whose Awake ran most recently; VariationToggaleManager sends through
        /// this reference.
        /// </summary>
        public static TestSocketIO Instance;
       

        JSONObject data;
        /// <summary>
        /// Reads and writes the static myIp, so a change made through any instance affects all
        /// requests.
        /// </summary>
        public string getMyIp { get { return myIp; } set { myIp = value; } }
        /// <summary>
        /// Both TestOpen and TestError set this to true; TestClose leaves it unchanged.
        /// </summary>
        public bool IsSocketOpen = false;
        /// <summary>
        /// Gates potLimitOver handling; waitforNext clears it for two seconds and then sets it
        /// again.
        /// </summary>
        bool notwait = true;

        void Awake()
        {

            Instance = this;
            // Keeps this component's game object alive through scene loads, so Instance stays
            // valid after SceneManager loads another scene.
            DontDestroyOnLoad(this);
        }

        /// <summary>
        /// This is a coroutine, so it does nothing unless it is run through StartCoroutine. It
        /// posts club_id 2 and gametype 2 as form fields. When the request finishes, it stores the
        /// raw response text in DataManager.Instance.boolresponce_ without parsing it, so any
        /// reader has to wait until the coroutine has completed.
        /// </summary>
        public IEnumerator getbootslist()
        {
            WWWForm form = new WWWForm();
            form.AddField("club_id", "2");
            form.AddField("gametype", "2");
            Debug.Log("boot URL = "+ myIp + "getBoots");
            var req = UnityWebRequest.Post(myIp + "getBoots", form);
            // Suspends the coroutine until the request completes; the download text is read only
            // after this point.
            yield return req.SendWebRequest();
            Debug.LogError("responce boot list = " + req.downloadHandler.text);

            DataManager.Instance.boolresponce_ = req.downloadHandler.text;


        }

        public void Start()
        {
        }

        /// <summary>
        /// Removes the previous scene's screen through GlobalGameManager if one is recorded, and
        /// silences the background music. It then instantiates entry 1 of the asset bundle object
        /// list, marks the socket as open, and emits the event name and JSON stored in the
        /// teenpatti match details.
        /// </summary>
        public void TestOpen()
        {
            if (GlobalGameManager.instance.previousScene != null)
            {
                GlobalGameManager.instance.WaitAndDestroyOldScreen(GlobalGameManager.instance.previousScene);
            }
            SoundManager.instance.ToggleBgMusic(false);
            GameObject GamePlay = Instantiate(global_all_scene_manager.instance.assetsbundlelistgameobject[1]);
            
            IsSocketOpen = true;
            Debug.Log("[SocketIO] Open received: ");

            SendData(GlobalGameManager.instance.teenpatti_match_details.eventname, GlobalGameManager.instance.teenpatti_match_details.jsonobject);        
        }

        /// <summary>
        /// Logs the error and sets IsSocketOpen to true, as TestOpen does.
        /// </summary>
        public void TestError()
        {
            IsSocketOpen = true;
            Debug.Log("[SocketIO] Error received: ");
        }

        public void TestClose()
        {
            Debug.Log("[SocketIO] Close received: ");

        }

        /// <summary>
        /// The shape of a roomchat payload. JsonConvert maps the JSON properties onto userId and
        /// Message by name.
        /// </summary>
        public class chat_responce
        {
            public int userId;
            public string Message;
        }

        /// <summary>
        /// Expects an array and uses only element 0, an envelope with the event name in "en" and an
        /// optional "data" payload. For example, [{"en":"turn","data":"{...}"}] gives the event
        /// name turn and a payload parsed from the inner string. The handlers below are separate if
        /// statements rather than else-if, so every comparison runs, but the event names differ and
        /// at most one branch matches.
        /// </summary>
        public void GetData(JSONObject data)
        {
            // This reassigns the parameter, which hides the field of the same name; the field is
            // not touched.
            data = data[0];
            print("Recive data............." + data);
            // ToString on a JSON string value includes its quotes, so Trim('"') turns "\"join\""
            // into join before the comparisons.
            string eventName = data.GetField("en").ToString().Trim('"');
            Debug.Log("Event Recieved : ========" + eventName);

            // The payload can arrive as JSON encoded inside a string. Trimming the outer quotes
            // and parsing again turns it into an object. Without a data field, the handlers
            // receive the whole envelope.
            if (data.HasField("data"))
            {
                data = new JSONObject(data.GetField("data").ToString().Trim('"'));
            }

            if (eventName == "join")
            {
                PlayerPrefs.SetString("DisconnectUserPending", "");
                print("Join data===" + data.ToString());
                // The users field is re-parsed into a fresh JSONObject before it is handed to
                // DataManager.
                JSONObject tempdata = new JSONObject(data.GetField("users").ToString());
                DataManager.Instance.OnJoinUser(tempdata);
            }

            if (eventName == "roomchat")
            {
                print("chat data===" + data.ToString());

                chat_responce abc = JsonConvert.DeserializeObject<chat_responce>(data.ToString());

                int userId = abc.userId;
                string jsonData = abc.Message;

                Debug.Log(userId + "    " + jsonData);
                GameManage.Instance.OnUserchat(userId, jsonData);
            }


            if (eventName == "disconnect")
            {
                DataManager.Instance.OnDisconnectUser(data);
            }

            // GameManager.SetBlind is a different singleton from GameManage. In game modes 1 and 4
            // the dealer marker is placed here. All other modes update the variation label
            // instead.
            if (eventName == "startGame")
            {
                GameManager.Instance.SetBlind();
                print("mode==" + PlayerPrefs.GetInt("game_mode"));
                GameManage.Instance.start_game_begun();
                GameManage.Instance.waitforcard.SetActive(false);
                if (PlayerPrefs.GetInt("game_mode") == 1 || PlayerPrefs.GetInt("game_mode") == 4)
                {
                    print("start game data=" + data.ToString());
                    Debug.LogError("card reset start");
                    GameManage.Instance.ResetData();
                    // The dealer is the seat before the turn seat, wrapping around at zero. With 5
                    // users, turn 0 gives seat 4 and turn 3 gives seat 2. Seat numbers are
                    // compared against 0 to Count-1, so seats must be numbered from 0 upward with
                    // no gaps for a match.
                    int tempstartIndex = int.Parse(data.GetField("turn").ToString());
                    int lastsetindex = tempstartIndex;
                    print(tempstartIndex);
                    if (tempstartIndex == 0)
                    {
                        lastsetindex = GameManage.Instance.AllUsers.Count - 1;
                    }
                    else
                    {
                        lastsetindex = lastsetindex - 1;
                    }

                    // Only the matching seat shows DImg and every other seat hides it; if no seat
                    // matches, all of them are hidden.
                    for (int i = 0; i < GameManage.Instance.AllUsers.Count; i++)
                    {
                        if (GameManage.Instance.AllUsers[i].GetComponent<PlayerDataList>().seatNo == lastsetindex)
                        {
                            GameManage.Instance.AllUsers[i].GetComponent<PlayerDataList>().DImg.SetActive(true);
                        }
                        else
                        {
                            GameManage.Instance.AllUsers[i].GetComponent<PlayerDataList>().DImg.SetActive(false);
                        }
                    }
                    print("myd out");
                }
                else
                {
                    GameManage.Instance.ResetData();
                    Debug.LogError("start gamne reciv");
                    // Game mode 3 skips the variation label entirely.
                    if (PlayerPrefs.GetInt("game_mode") != 3)
                    {
                        string vartype = data.GetField("variationType").ToString().Trim('"');
                        // The server value lower is shown as LOWEST JOKER; any other value is
                        // shown upper-cased as it arrives, so 4xboot becomes 4XBOOT.
                        if (vartype == "lower")
                        {
                            vartype = "Lowest Joker";
                        }
                        VariationManager.Instance.variationType.transform.GetChild(0).GetComponent<Text>().text = vartype.ToUpper();
                        // When AllUsers is empty, the body never runs and both canvases stay as
                        // they were.
                        for (int i = 0; i < GameManage.Instance.AllUsers.Count; i++)
                        {
                            VariationManager.Instance.VariationCanvas.SetActive(false);
                            VariationManager.Instance.waitforselection.SetActive(false);
                        }

                    }
                }

                Debug.Log("my turn data " + data);
                // This runs for every startGame, whatever the game mode, after the mode-specific
                // steps.
                GameManage.Instance.ShuffelCardViaServer(data);
            }

            // Places the dealer marker the same way startGame does. It then opens the variation
            // picker only when the local user, matched through DataManager.userId, sits in the
            // dealer seat.
            if (eventName == "selectVariation")
            {
                GameManage.Instance.waitforcard.SetActive(false);
                print("start game Variation data=" + data.ToString());
                GameManage.Instance.ResetData();
                int tempstartIndex = int.Parse(data.GetField("turn").ToString());
                int lastsetindex = tempstartIndex;
                if (tempstartIndex == 0)
                {
                    lastsetindex = GameManage.Instance.AllUsers.Count - 1;
                }
                else
                {
                    lastsetindex = lastsetindex - 1;
                }

                for (int i = 0; i < GameManage.Instance.AllUsers.Count; i++)
                {
                    if (GameManage.Instance.AllUsers[i].GetComponent<PlayerDataList>().seatNo == lastsetindex)
                    {
                        GameManage.Instance.AllUsers[i].GetComponent<PlayerDataList>().DImg.SetActive(true);
                    }
                    else
                    {
                        GameManage.Instance.AllUsers[i].GetComponent<PlayerDataList>().DImg.SetActive(false);
                    }
                }


                // Resets VariationManager's counters before the picker can be shown again.
                VariationManager.Instance.cnt = 0;
                VariationManager.Instance.k = 0;
                for (int i = 0; i < GameManage.Instance.AllUsers.Count; i++)
                {

                    if (GameManage.Instance.AllUsers[i].GetComponent<PlayerDataList>().userId == DataManager.Instance.userId && GameManage.Instance.AllUsers[i].GetComponent<PlayerDataList>().seatNo == lastsetindex)
                    {
                        print("is popup on ");
                        VariationManager.Instance.VariationCanvas.SetActive(true);
                        VariationManager.Instance.waitforselection.SetActive(false);


                    }
                }
                print("is oned" + VariationManager.Instance.VariationCanvas.active);

            }

            if (eventName == "isBlocked")
            {
                HomeScreenManager.instance.UserBlocked();
            }

            if (eventName == "invitePrivateTable")
            {
                string roomId = data.GetField("roomId").ToString().Trim('"');
                // The name field is passed in the argument position that the local variable calls
                // userId.
                string userId = data.GetField("name").ToString().Trim('"');
                string roomPrice = data.GetField("roomPrice").ToString().Trim('"');
                HomeScreenManager.instance.DisplayInviteMessage(roomId, userId, roomPrice);
            }

            if (eventName == "friendsList")
            {
                // This is left as raw JSON text without trimming, so SetActiveUsers receives the
                // whole facebookUsers value.
                string fbusers = data.GetField("facebookUsers").ToString();
                FacebookScript.Instance.SetActiveUsers(fbusers);
                Debug.Log(fbusers);

            }
            if (eventName == "friendOnline")
            {
                // Requests a fresh friends list and then shows the online notice using only the
                // name.
                SendDataWithoutObject("friendsList");
                string name = data.GetField("name").ToString().Trim('"');
                string id = data.GetField("facebookId").ToString().Trim('"');
                HomeScreenManager.instance.DisplayOnline(name);
            }


            if (eventName == "seen")
            {
                // For this event the entire payload is the user id string.
                string UserId = data.ToString().Trim('"');
                GameManage.Instance.OnUserCardSeen(UserId);
            }

            if (eventName == "move")
            {
                GameManage.Instance.OnPlayerChal(data);
            }

            if (eventName == "switchTable")
            {
                string res = data.ToString().Trim('"');
                Debug.LogError("data recived = " + res);
                // Only the reply NO triggers the error message; any other reply is only logged.
                if (res == "NO")
                {
                    TableScreenManager.Instance.showErrorMessage();
                }
            }

            if (eventName == "switchTableVariation")
            {
                string res = data.ToString().Trim('"');
                Debug.LogError("data recived = " + res);
                if (res == "NO")
                {
                    TableScreenManager.Instance.showErrorMessage();
                }
            }

            if (eventName == "turn")
            {
                print("turn data==" + data);
                // The timer restarts before the payload is parsed. nextNo becomes the next seat as
                // an int and nextChalAmount becomes the stake as a float.
                UpdatePlayerTimer.Instance.restartTimer();
                int next_userights = int.Parse(data.GetField("nextNo").ToString().Trim('"'));
                float mychalAmount1 = float.Parse(data.GetField("nextChalAmount").ToString().Trim('"'));
                print("turn nooo=" + next_userights);
                print("turn amount==" + mychalAmount1);
                // The stake is also saved in PlayerPrefs under mychalAmount, where other code can
                // read it outside this event.
                PlayerPrefs.SetFloat("mychalAmount", mychalAmount1);
                GameManage.Instance.OnTurnBaseSetFrame(next_userights, mychalAmount1);
            }

            if (eventName == "tip")
            {
                string tiprecuserId = data.GetField("userId").ToString().Trim('"');
                string tipAmount = data.GetField("amount").ToString().Trim('"');
                string TableChane = data.GetField("tableChange").ToString().Trim('"');
                GameManage.Instance.CollectTipAmount(tiprecuserId, tipAmount, TableChane);
            }

            // StartCoroutine runs waitforNext up to its first yield straight away, so notwait is
            // false before PotLimitOverFun runs. Any repeat of this event in the next two seconds
            // is then dropped.
            if (eventName == "potLimitOver" && notwait)
            {
                StartCoroutine(waitforNext());
                print("pot limit data=" + data);
                GameManage.Instance.PotLimitOverFun(data);
            }

            if (eventName == "forSideShow")
            {
                GameManage.Instance.OnSideShowForAllUser(data);
            }

            if (eventName == "sideShow")
            {
                print("side show data=" + data);
                GameManage.Instance.OnSideShowOpenPanel(data);
            }

            if (eventName == "acceptSideShow")
            {
                print("accept sideshow=" + data);
                GameManage.Instance.OnSideShowAccept(data);
            }

            if (eventName == "declineSideShow")
            {
                print("accept sideshow=" + data);
                GameManage.Instance.OnSideShowDecline(data);
            }

            if (eventName == "loser")
            {
                string LoserUserId = data.GetField("userId").ToString().Trim('"');
                GameManage.Instance.SetLoserPack(LoserUserId);
            }

            if (eventName == "checkUser")
            {
                // lastChalTime is parsed as a float and passed to the player timer, and
                // TableScreenManager's isres flag is set.
                float count = float.Parse(data.GetField("lastChalTime").ToString().Trim('"'));
                UpdatePlayerTimer.Instance.ResetValueFromserver(count);
                TableScreenManager.Instance.isres = true;

            }

            if (eventName == "inviteFriend")
            {
                print("invite data==" + data);
                PrivateTabel.Instance.OnPrivateRoomCreate(data);
            }

            if (eventName == "joinFriend")
            {
                // A joinFriend payload without msg is ignored here.
                if (data.HasField("msg"))
                {
                    PrivateTabel.Instance.showErr(data.GetField("msg").ToString().Trim('"'));
                }
            }
        }

        /// <summary>
        /// Closes the potLimitOver gate for two seconds of scaled game time.
        /// </summary>
        IEnumerator waitforNext()
        {
            notwait = false;
            yield return new WaitForSeconds(2);
            notwait = true;
        }

        /// <summary>
        /// Round-trips the JSONObject through its string form and Json.Decode so that Emit receives
        /// decoded plain objects. The message always goes out on the static
        /// SocketIOComponent.instance's socket.
        /// </summary>
        public void SendData(string eventName, JSONObject obj, string test = "")
        {
            print("sending data...");
            SocketIOComponent.instance.socketManager.Socket.Emit(eventName, Json.Decode(obj.ToString()));
            print(11111111111111111 + obj.ToString());
        }

        public void SendDataWithoutObject(string eventName)
        {
        }
    }
}
