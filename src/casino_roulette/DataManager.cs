/*
 * Holds the player's session and profile for the roulette games in one object that survives scene
 * loads, and turns socket events about who sits at the table into the table UI. Awake publishes
 * the instance, and Start fetches the profile from the server when a login flag is stored. Most
 * profile values live in PlayerPrefs behind properties, so each write is saved at once and shared
 * with any code reading the same keys. PlayButton_Click copies in the lobby player's details, then
 * picks a table type and opens the socket. OnJoinUser and OnDisconnectUser keep the playerdata
 * list in step with GameManager's rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SocketIO_tp;

namespace casino_roulette
{
    public class DataManager : MonoBehaviour
    {
        /// <summary>
        /// GameManager picks a sprite by avatarId - 1, so element 0 is avatar 1.
        /// </summary>
        public Sprite[] avtarSprite;
        public static DataManager Instance;
        public RegisterData registerData;
        /// <summary>
        /// Overwritten once per entry in OnJoinUser, so it ends up holding the last entry's room.
        /// </summary>
        public string roomId;
        public int roomPrice;
        public Image profileImg;
        [HideInInspector]
        internal int playerNo;
        /// <summary>
        /// Set by PlayButton_Click: choice 2 gives One_36 and choice 4 gives One_12.
        /// </summary>
        public game_type GameType;
        [Serializable]
        public enum game_type
        {
            One_12,
            One_36,
        }
        [Serializable]
        public class UserData
        {
            public string _id;
            public string name;
            public string email;
            public string mobile;
            public string password;
            public int avtarId;
            public string deviceId;
            public int totalGamesPlayed;
            public int won;
            public int loss;
            public int music;
            public int sound;
            public int vibration;
            public int amount;
            public int isLogin;
        }

        /// <summary>
        /// Rebuilt from scratch on every join event. Index i matches GameManager.AllUsers[i]
        /// because OnSetPlayerData builds rows in this order.
        /// </summary>
        public List<playerData> playerdata;
        [Serializable]
        public class playerData
        {
            public string name;
            public string userId;
            public int avatarId;
            public string roomId;
        }
        [HideInInspector]
        internal bool start_wheel_rotaion;
        internal Sprite coinbetsprite;
        /// <summary>
        /// Overwrites the saved profile with the lobby's details. The name comes from the lobby,
        /// userId from GlobalGameManager.USER_ID, the avatar is set to 1, stats are reset to zero,
        /// music and sound are on and vibration is off.
        /// </summary>
        public void onserver_responce_found()
        {
            // gamePoints must have at least one element, because index 0 is read below.
            PlayerPersonalDetails get_details = global_game_casino_switch.instance.playerpersonal_details;
            Instance.userName = global_game_casino_switch.instance.playerpersonal_details.userName;
            Instance.avtarId = 1;
            Instance.userId = GlobalGameManager.USER_ID.ToString();
            Instance.totalGamesPlayed = 0;
            Instance.won = 0;
            Instance.loss = 0;
            Instance.music = 1;
            Instance.sound = 1;
            Instance.vibration = 0;
            Debug.LogError(get_details.gamePoints[0]);
            // The points text is parsed as a float and rounded to the nearest int. For example
            // "12.7" gives 13, and "12.5" gives 12 because ties go to even. float.Parse throws on
            // text that is not a number.
            Instance.amount = Convert.ToInt32(float.Parse(get_details.gamePoints[0]));
        }
        /// <summary>
        /// i picks the action. 1 sets game_mode 1 when the silvercoin pref is at least 1. 2 and 4
        /// set the wheel type and open the socket when amount is at least 1. 3 sets game_mode 3.
        /// </summary>
        public void PlayButton_Click(int i)
        {
            MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true, true);
            global_game_casino_switch.instance.email = GlobalGameManager.instance.GetPlayerPersonalDetails().emailId;
            global_game_casino_switch.instance.password = GlobalGameManager.instance.GetPlayerPersonalDetails().password;
            global_game_casino_switch.instance.playerpersonal_details = GlobalGameManager.instance.GetPlayerPersonalDetails();
            // Must run before the checks below, because it sets the amount they test.
            onserver_responce_found();
            if (i == 1 && PlayerPrefs.GetInt("silvercoin") >= 1)
            {
                PlayerPrefs.SetInt("game_mode", 1);
            }
            if (i == 2)
            {
                Instance.GameType = game_type.One_36;
                if (Instance.amount >= 1)
                {
                    PlayerPrefs.SetInt("game_mode", 2);
                    SocketIOComponent _tSocket = SocketIOComponent.instance;
                    _tSocket.Connect(false);
                    Debug.LogError("join roulette = ");
                }
            }
            if (i == 4)
            {
                Instance.GameType = game_type.One_12;
                Debug.Log("casino amount = " + Instance.amount);
                if (Instance.amount >= 1)
                {
                    PlayerPrefs.SetInt("game_mode", 2);
                    SocketIOComponent _tSocket = SocketIOComponent.instance;
                    _tSocket.Connect(false);
                }
            }
            if (i == 3)
            {
                PlayerPrefs.SetInt("game_mode", 3);
            }
        }
        internal string phonepay;
        internal string bankholder;
        internal string branchname;
        internal string iffsc;
        internal string accountno;
        internal string upiid;
        internal string googlepay;
        internal string bankname;
        internal string lastfive;
        /// <summary>
        /// Waits 0.2 seconds, then instantiates entry 7 of global_all_scene_manager's list. It only
        /// runs when started with StartCoroutine.
        /// </summary>
        public IEnumerator sceneload_casino36()
        {
            yield return new WaitForSeconds(0.2f);
            Instantiate(global_all_scene_manager.instance.assetsbundlelistgameobject[7]);
        }
        /// <summary>
        /// Same as sceneload_casino36 but uses entry 8.
        /// </summary>
        public IEnumerator sceneload_casino12()
        {
            yield return new WaitForSeconds(0.2f);
            Instantiate(global_all_scene_manager.instance.assetsbundlelistgameobject[8]);
        }
        public void Awake()
        {
            // The last instance to wake becomes Instance. DontDestroyOnLoad keeps this object
            // alive across scene changes.
            Instance = this;
            DontDestroyOnLoad(this);
        }
        public void Start()
        {
            // GetUserData sends the stored token, so one must already be saved before this flag is
            // set to 1.
            if (PlayerPrefs.GetInt("isLogin") == 1)
            {
                StartCoroutine(GetUserData());
            }
        }
        //MARK:- Player Pref
        public string userName
        {
            // Each property below reads and writes PlayerPrefs directly, with no cached copy.
            // Missing keys give "" for strings, 0 for avtarId and the stats, and 1 for music,
            // sound, vibration and amount.
            get { return PlayerPrefs.GetString("userName", ""); }
            set { PlayerPrefs.SetString("userName", value); }
        }
        public string userId
        {
            get { return PlayerPrefs.GetString("userId", ""); }
            set { PlayerPrefs.SetString("userId", value); }
        }
        public string token
        {
            get { return PlayerPrefs.GetString("token", ""); }
            set { PlayerPrefs.SetString("token", value); }
        }
        public int avtarId
        {
            get { return PlayerPrefs.GetInt("avtarId", 0); }
            set { PlayerPrefs.SetInt("avtarId", value); }
        }
        public int totalGamesPlayed
        {
            get { return PlayerPrefs.GetInt("totalGamesPlayed", 0); }
            set { PlayerPrefs.SetInt("totalGamesPlayed", value); }
        }
        public int won
        {
            get { return PlayerPrefs.GetInt("won", 0); }
            set { PlayerPrefs.SetInt("won", value); }
        }
        public int loss
        {
            get { return PlayerPrefs.GetInt("loss", 0); }
            set { PlayerPrefs.SetInt("loss", value); }
        }
        public int music
        {
            get { return PlayerPrefs.GetInt("music", 1); }
            set { PlayerPrefs.SetInt("music", value); }
        }
        public int sound
        {
            get { return PlayerPrefs.GetInt("sound", 1); }
            set { PlayerPrefs.SetInt("sound", value); }
        }
        public int vibration
        {
            get { return PlayerPrefs.GetInt("vibration", 1); }
            set { PlayerPrefs.SetInt("vibration", value); }
        }
        public int amount
        {
            get { return PlayerPrefs.GetInt("amount", 1); }
            set { PlayerPrefs.SetInt("amount", value); }
        }
        /// <summary>
        /// Sends a GET to MyIP plus /api/auth/me with the stored bearer token. A transport error is
        /// only logged, and the saved profile stays as it was.
        /// </summary>
        public IEnumerator GetUserData()
        {
            UnityWebRequest www = UnityWebRequest.Get(TestSocketIO.instance.MyIP + "/api/auth/me");
            www.SetRequestHeader("Authorization", "Bearer " + token);
            yield return www.SendWebRequest();
            if (www.error != null)
            {
                Debug.Log("Erro: " + www.error);
            }
            else
            {
                RegisterData response = JsonUtility.FromJson<RegisterData>(www.downloadHandler.text);
                // On success every profile field is copied into PlayerPrefs. The token itself is
                // not changed here.
                if (response.success)
                {
                    registerData = response;
                    userName = registerData.data.name;
                    avtarId = registerData.data.avtarId;
                    userId =   registerData.data._id;
                    totalGamesPlayed = registerData.data.totalGamesPlayed;
                    won = registerData.data.won;
                    loss = registerData.data.loss;
                    music = registerData.data.music;
                    sound = registerData.data.sound;
                    vibration = registerData.data.vibration;
                    amount = registerData.data.amount;
                }
                else
                {
                    Debug.Log("Register Error:::::::::::::::");
                }
            }

        }
        /// <summary>
        /// The payload is an object keyed by userId, and each value carries roomId, avtarId and
        /// name.
        /// </summary>
        public void OnJoinUser(JSONObject data)
        {
            playerdata.Clear();
            Debug.Log("Dataaaaaa::::" + data.keys.Count);
            for (int i = 0; i < data.keys.Count; i++)
            {
                Debug.Log("11111111111111111111111111111111111");
                // JSON string values print with their quotes, hence the Trim.
                string key = data.keys[i].ToString().Trim('"');
                Debug.Log("222222222222222222222222222" + key);
                Debug.Log("name=====" + name);
                string roomId = data.GetField(key).GetField("roomId").ToString().Trim('"');
                Debug.LogError("room id sending . " + roomId);
                // Each pass replaces the field, so the room of the last player listed is kept.
                this.roomId = roomId;

                // The list was cleared above, so the new entry lands at index i.
                playerdata.Add(new playerData());
                // The avtarId value must print as a plain integer, or int.Parse throws.
                playerdata[i].avatarId = int.Parse(data.GetField(key).GetField("avtarId").ToString());
                playerdata[i].name = data.GetField(key).GetField("name").ToString().Trim('"');
                playerdata[i].userId = key;
                playerdata[i].roomId = this.roomId;
            }
            // The table is up (its scene, or the lobby's bundle copy).
            if (GameManager.Instance != null)
            {
                GameManager.Instance.OnSetPlayerData();
            }
        }
        /// <summary>
        /// The payload field "data" holds the userId of the player who left.
        /// </summary>
        public void OnDisconnectUser(JSONObject data)
        {
            Debug.Log("dissss called");
            string userId = data.GetField("data").ToString().Trim('"');
            Debug.Log("discooooo id==" + userId);
            for (int i = 0; i < playerdata.Count; i++)
            {
                if (playerdata[i].userId == userId)
                {
                    Debug.Log("discooooo id==" + userId);
                    // The table row is removed only when the row at the same index belongs to the
                    // same user.
                    if (GameManager.Instance.AllUsers[i].GetComponent<PlayerDataList>().userId == userId)
                    {
                        GameManager.Instance.AllUsers[i].SetActive(false);
                        GameManager.Instance.AllUsers.RemoveAt(i);
                        Debug.Log("discooooo id==" + userId);
                    }
                    // Both lists drop the row, so their indexes stay in step.
                    playerdata.RemoveAt(i);
                    // Stops after the first match, because RemoveAt shifts the later indexes.
                    break;
                }
            }
        }
    }
}
