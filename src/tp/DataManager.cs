/*
 * Holds the signed-in player's profile and settings as a singleton that survives scene loads, with
 * each value read and written straight through PlayerPrefs so it also survives restarts. Server
 * profile replies enter through setdata or the GetUserData request. Start sends that request only
 * when the isLogin flag is 1. Both paths copy the same fields into the PlayerPrefs-backed
 * properties. Socket events drive the table roster: OnJoinUser rebuilds playerdata from a join
 * payload and then asks GameManage to place players. The two disconnect handlers reset the leaving
 * player's seat objects, remove them from GameManage.AllUsers and rebuild GameManage.target to
 * match.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using static tp.DataManager;
using static tp.TestSocketIO;

namespace tp
{
    public class DataManager : MonoBehaviour
    {
        public Sprite[] avtarSprite;
        /// <summary>
        /// Marked serializable so Unity's JsonUtility and the Inspector can read and write its
        /// public fields; JSON keys map to these field names exactly as spelled, including avtarId
        /// and _id.
        /// </summary>
        [System.Serializable]
        public class UserData
        {
            public int avtarId;
            public int totalGamesPlayed;
            public int won;
            public int loss;
            public int music;
            public int sound;
            public int vibration;
            public int amount;
            public int isLogin;
            public int isFacebookLogin;
            public string _id;
            public string name;
            public string email;
            public string mobile;
            public string password;
            public string deviceId;

        }

        /// <summary>
        /// Assigned in Awake, so the most recently awoken DataManager wins; DontDestroyOnLoad keeps
        /// this one alive across scene changes.
        /// </summary>
        public static DataManager Instance;
        public RegisterData registerData;
        /// <summary>
        /// OnJoinUser overwrites this once per player, so after a join it holds the roomId of the
        /// last entry in the payload.
        /// </summary>
        public string roomId;
        public int roomPrice;
        internal string boolresponce_;



        public UnityEngine.UI.Image profileImg;
        /// <summary>
        /// Cleared and refilled on every join event; entries are appended in the payload's key
        /// order.
        /// </summary>
        public List<playerData> playerdata;
        public void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        /// <summary>
        /// The isLogin flag is set to 1 by the Facebook login path after a successful reply, so
        /// later launches refresh the stored profile from the server.
        /// </summary>
        public void Start()
        {
            if (PlayerPrefs.GetInt("isLogin") == 1)
            {
                StartCoroutine(GetUserData());
            }
        }

        /// <summary>
        /// Each property below has no backing field: every get and set goes to PlayerPrefs, so
        /// values persist between sessions. Missing keys read as "" for strings, 0 for avtarId and
        /// stats, 1 for music, sound and vibration, and 1.0 for amount.
        /// </summary>
        public string userName
        {
            set
            {
                PlayerPrefs.SetString("userName", value);
            }
            get
            {
                return PlayerPrefs.GetString("userName", "");
            }
        }
        public string userId
        {
            set
            {
                PlayerPrefs.SetString("userId", value);
            }
            get
            {
                return PlayerPrefs.GetString("userId", "");
            }
        }
        public string token
        {
            set
            {
                PlayerPrefs.SetString("token", value);
            }
            get
            {
                return PlayerPrefs.GetString("token", "");
            }
        }
        public int avtarId
        {
            set
            {
                PlayerPrefs.SetInt("avtarId", value);
            }
            get
            {
                return PlayerPrefs.GetInt("avtarId", 0);
            }
        }
        public int totalGamesPlayed
        {
            set
            {
                PlayerPrefs.SetInt("totalGamesPlayed", value);
            }
            get
            {
                return PlayerPrefs.GetInt("totalGamesPlayed", 0);
            }
        }
        public int won
        {
            set
            {
                PlayerPrefs.SetInt("won", value);
            }
            get
            {
                return PlayerPrefs.GetInt("won", 0);
            }
        }
        public int loss
        {
            set
            {
                PlayerPrefs.SetInt("loss", value);
            }
            get
            {
                return PlayerPrefs.GetInt("loss", 0);
            }
        }
        public int music
        {
            set
            {
                PlayerPrefs.SetInt("music", value);
            }
            get
            {
                return PlayerPrefs.GetInt("music", 1);
            }
        }
        public int sound
        {
            set
            {
                PlayerPrefs.SetInt("sound", value);
            }
            get
            {
                return PlayerPrefs.GetInt("sound", 1);
            }
        }
        public int vibration
        {
            set
            {
                PlayerPrefs.SetInt("vibration", value);
            }
            get
            {
                return PlayerPrefs.GetInt("vibration", 1);
            }
        }
        /// <summary>
        /// Stored as a float in PlayerPrefs; when the key has never been written the balance reads
        /// as 1.
        /// </summary>
        public float amount
        {
            set
            {
                PlayerPrefs.SetFloat("amount", value);
            }
            get
            {
                return PlayerPrefs.GetFloat("amount", 1);
            }
        }
        /// <summary>
        /// GetString without a default returns an empty string when the key is missing.
        /// </summary>
        public string contact
        {
            set
            {
                PlayerPrefs.SetString("contact", value);
            }
            get
            {
                return PlayerPrefs.GetString("contact");
            }
        }
        public string email
        {

            set
            {
                PlayerPrefs.SetString("email", value);
            }
            get
            {
                return PlayerPrefs.GetString("email");
            }

        }
        /// <summary>
        /// Keeps the whole response object and copies its profile fields into PlayerPrefs. It
        /// writes the same set of fields as GetUserData's success branch, but not token or email.
        /// </summary>
        public void setdata(RegisterData register)
        {
            this.registerData = register;

            userName = registerData.data.name;
            avtarId = registerData.data.avtarId;
            userId = registerData.data._id;
            totalGamesPlayed = registerData.data.totalGamesPlayed;
            won = registerData.data.won;
            loss = registerData.data.loss;
            music = registerData.data.music;
            sound = registerData.data.sound;
            vibration = registerData.data.vibration;
            amount = registerData.data.amount;
            contact = registerData.data.mobile;

            Debug.Log("Second Data From Server for Amount is : " + registerData.data.amount);
        }

        /// <summary>
        /// Requests the current profile with a GET to myIp plus "api/auth/me", so myIp must end
        /// with a path separator. The bearer header carries GlobalGameManager.USER_ID.
        /// </summary>
        public IEnumerator GetUserData()
        {
            UnityWebRequest www = UnityWebRequest.Get(TestSocketIO.myIp + "api/auth/me");
            www.SetRequestHeader("Authorization", "Bearer " + GlobalGameManager.USER_ID);

            yield return www.SendWebRequest();
            // On a request error the coroutine only logs, and every stored value stays as it was.
            if (www.error != null)
            {
                Debug.Log("Erro: " + www.error);
            }
            else
            {
                // This local shadows the registerData field, which is why the success branch
                // assigns through this.
                RegisterData registerData = JsonUtility.FromJson<RegisterData>(www.downloadHandler.text);
                // When success is false nothing is stored and only a log line is printed.
                if (registerData.success)
                {
                    this.registerData = registerData;
                    userName = registerData.data.name;
                    avtarId = registerData.data.avtarId;
                    userId = registerData.data._id;
                    totalGamesPlayed = registerData.data.totalGamesPlayed;
                    won = registerData.data.won;
                    loss = registerData.data.loss;
                    music = registerData.data.music;
                    sound = registerData.data.sound;
                    vibration = registerData.data.vibration;
                    amount = registerData.data.amount;
                    contact = registerData.data.mobile;

                    Debug.Log("Second Data From Server for Amount is : " + registerData.data.amount);
                }
                else
                {
                    print("Register Error:::::::::::::::");

                }
            }
        }



        [System.Serializable]
        public class playerData
        {
            public string name;
            public string userId;
            public string avatarId;
            public string roomId;
            public int seatNo;
            public bool isHaveCard;
        }
        internal int playerNo;
        /// <summary>
        /// Expects an object keyed by user id, each value holding name, avtarId, roomId, seatNo and
        /// an optional cards field. Index i addresses both data.keys and playerdata. That lines up
        /// because the list is cleared first and each pass adds exactly one entry.
        /// </summary>
        public void OnJoinUser(JSONObject data)
        {
            playerdata.Clear();
            for (int i = 0; i < data.keys.Count; i++)
            {
                // JSONObject.ToString on a string value keeps its quotes, so trimming '"' turns
                // "\"abc\"" into abc; the same trim is applied to every field.
                string userid = data.keys[i].ToString().Trim(new char[] { '\"' });
                string name = data.GetField(userid).GetField("name").ToString().Trim(new char[] { '\"' });
                string avatarId = data.GetField(userid).GetField("avtarId").ToString().Trim(new char[] { '\"' });

                string roomId = data.GetField(userid).GetField("roomId").ToString().Trim(new char[] { '\"' });
                this.roomId = roomId;
                // Parsed after trimming, so both 3 and "3" give 3. A non-numeric seatNo throws
                // FormatException, which leaves playerdata partly filled and skips
                // OnSetPlayerData.
                int seatNo = int.Parse(data.GetField(userid).GetField("seatNo").ToString().Trim(new char[] { '\"' }));
                playerdata.Add(new playerData());
                playerdata[i].avatarId = avatarId;
                playerdata[i].name = name;
                playerdata[i].userId = userid;
                playerdata[i].roomId = roomId;
                playerdata[i].seatNo = seatNo;

                // The JSONObject converts to true when the entry has a cards field, which marks
                // that player as already holding cards.
                if (data.GetField(userid).GetField("cards"))
                {
                    print("cards field");
                    playerdata[i].isHaveCard = true;


                }
                else
                {
                    playerdata[i].isHaveCard = false;
                }


                Debug.Log("first data");
            }
            Debug.Log("calling on seated call start");
            // Called only after the loop, so GameManage sees the complete roster.
            GameManage.Instance.OnSetPlayerData();




        }

        /// <summary>
        /// Takes the user id as a plain string and clears the DisconnectUserPending key, but only
        /// when that id is present in playerdata. playerdata itself is left unchanged here.
        /// </summary>
        public void OnDisconnectUserAgain(string data)
        {
            string finalData = data;
            for (int i = 0; i < playerdata.Count; i++)
            {
                if (playerdata[i].userId == finalData)
                {
                    Debug.Log("[[[[[[[[[[[[[[[[[[[[[[[[[[[ Player Prefab Cleared");
                    PlayerPrefs.SetString("DisconnectUserPending", "");
                    // Walks AllUsers from the end because matching seats are removed with
                    // RemoveAt; going forwards would skip the element that shifts into the removed
                    // slot.
                    for (int a = GameManage.Instance.AllUsers.Count - 1; a >= 0; a--)
                    {
                        if (GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().userId == finalData)
                        {
                            GameManage.Instance.AllUsers[a].SetActive(false);
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().userId = "";
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().playerName = "";
                               GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().avtarId = "";
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().roomId = "";
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().no = -1;
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().seatNo =-1; 
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().score =-1;
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().isInGame = false;
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().playerNameText.text = "";
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().seeblindtxt.text = "";
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().animationImg.SetActive(false);

                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().pack.SetActive(false);
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().frame.SetActive(false);

                            for (int b = 0; b < GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().myCards.Length; b++)
                            {
                                GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().myCards[b].SetActive(false);
                            }
                            for (int b = 0; b < GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().myExtraCards.Length; b++)
                            {
                                GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().myExtraCards[b].SetActive(false);
                            }
                            for (int b = 0; b < GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().my2PattiCards.Length; b++)
                            {
                                GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().my2PattiCards[b].SetActive(false);
                            }
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().myCardNo.Clear();
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().myExtraCardNo.Clear();
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().myCard2PattiNo.Clear();
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().myExtra2PattiNo.Clear();

                            // The seat object is hidden and reset, not destroyed; it only leaves
                            // the AllUsers list.
                            GameManage.Instance.AllUsers.RemoveAt(a);

                        }
                    }

                }
            }
            // Rebuilds target from each remaining seat's toTarget, parallel to AllUsers.
            GameManage.Instance.target.Clear();
            for (int i = 0; i < GameManage.Instance.AllUsers.Count; i++)
            {
                GameObject gm = GameManage.Instance.AllUsers[i];
                GameManage.Instance.target.Add(gm.GetComponent<PlayerDataList>().toTarget);
            }
        }
        public void OnDisconnectUser(JSONObject data)
        {

            // Same quote trimming as in OnJoinUser. TestSocketIO.GetData has already unwrapped
            // "data", so the payload is the user id itself.
            string finalData = data.ToString().Trim(new char[] { '\"' });
            // Records the leaving id before the seat is cleared. A later OnDisconnectUserAgain
            // call with the same id sets this key back to an empty string.
            PlayerPrefs.SetString("DisconnectUserPending", finalData);

            Debug.Log("[[[[[[[[[[[[[[[[[[[[[[[[[[[ Player Prefab Added" + PlayerPrefs.GetString("DisconnectUserPending"));
            // Seats are only reset when the id is in playerdata. A duplicate roster entry runs the
            // inner loop again, but the seat has already been removed, so nothing further changes.
            for (int i = 0; i < playerdata.Count; i++)
            {
                if (playerdata[i].userId == finalData)
                {
                    for (int a = GameManage.Instance.AllUsers.Count - 1; a >= 0; a--)
                    {
                        if (GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().userId == finalData)
                        {
                            GameManage.Instance.AllUsers[a].SetActive(false);
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().userId = "";
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().playerName = "";
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().avtarId = "";
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().roomId = "";
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().no = -1;
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().seatNo =-1; 
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().score = -1;
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().isInGame = false;
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().playerNameText.text = "";
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().seeblindtxt.text = "";
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().animationImg.SetActive(false);

                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().pack.SetActive(false);
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().frame.SetActive(false);

                            for (int b = 0; b < GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().myCards.Length; b++)
                            {
                                GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().myCards[b].SetActive(false);
                            }
                            for (int b = 0; b < GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().myExtraCards.Length; b++)
                            {
                                GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().myExtraCards[b].SetActive(false);
                            }
                            for (int b = 0; b < GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().my2PattiCards.Length; b++)
                            {
                                GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().my2PattiCards[b].SetActive(false);
                            }
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().myCardNo.Clear();
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().myExtraCardNo.Clear();
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().myCard2PattiNo.Clear();
                            GameManage.Instance.AllUsers[a].GetComponent<PlayerDataList>().myExtra2PattiNo.Clear();

                            GameManage.Instance.AllUsers.RemoveAt(a);

                        }
                    }

                }
            }
            // Rebuilt after removal so target stays index-aligned with AllUsers: with seats A, B,
            // C and B leaving, target becomes A.toTarget, C.toTarget.
            GameManage.Instance.target.Clear();
            for (int i = 0; i < GameManage.Instance.AllUsers.Count; i++)
            {
                GameObject gm = GameManage.Instance.AllUsers[i];
                GameManage.Instance.target.Add(gm.GetComponent<PlayerDataList>().toTarget);
            }
        }
    }
}
