/*
 * Runs the home screen of a roulette client. Start seeds local player prefs and then runs the
 * login flow: it shows the home canvas, posts the credentials held by global_game_casino_switch,
 * copies that object's player details into the DataManager singleton, and then joins a table by
 * calling PlayButton_Click with 4 or 2, depending on GlobalGameManager.isroullet12. Joining sends
 * a "join" socket event through TestSocketIO and loads the matching table scene. Most other public
 * methods only toggle panels from UI buttons. For withdrawals, PaymentModeSelectionBTN stores a
 * mode index in mode_selection, and sendRequestBTN later turns that index into the type string
 * sent with the request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Newtonsoft.Json;
using SocketIO_tp;


namespace casino_roulette
{
    public class HomeScreenManager : MonoBehaviour
    {

        /// <summary>
        /// Login_Screen_Management turns Home_screen_cavas on and the other two canvases off;
        /// FirstTimeLogin_Screen_BtnClick does the reverse.
        /// </summary>
        public GameObject First_Login_Canvas;
        public GameObject Manual_Login_canvas;
        public GameObject Home_screen_cavas;


        public GameObject profile_win;
        public GameObject setting_win;
        public GameObject withdrwal_option_win;
        public GameObject withdrwal_request_send_win;
        public GameObject withdrwal_request_send_bank_win;
        public GameObject buy_coin_shop_win;
        public GameObject select_bet_win;
        public GameObject select_bet_frd_win;
        public GameObject select_variation_win;

        public Text username_txt;
        public Text modetype_txt;
        public Text serverCoin_txt;
        public Text realMoney_txt;

        /// <summary>
        /// Stays 0 until PaymentModeSelectionBTN runs. The values 1 to 3 pick a typed withdrawal
        /// and 4 picks the bank window; 0 or any other value makes sendRequestBTN show a "select
        /// mode" toast.
        /// </summary>
        private int mode_selection = 0;
        public Text silverCoin;


        public static int main_button = 1;

        /// <summary>
        /// Set in Awake, so each new HomeScreenManager replaces the previous reference.
        /// </summary>
        public static HomeScreenManager instance;

        public Image profileImg;
        public Sprite[] profileSprites;

        public GameObject loadimg;

        public GameObject errorwin;
        public GameObject loadingpanel;

        public GameObject checkinternet;
        /// <summary>
        /// Shared by every "Not Enough Coins!" path in PlayButton_Click; closeErrorPanel clears it
        /// again.
        /// </summary>
        public Text errorMsg;

        private RegisterData registerData;
        [Header("WithDraw")]
        public InputField withdraw_mobile;
        public InputField withdraw_coin;
        public Text success_msg_with;
        public Text error_msg_with;


        /// <summary>
        /// Awake runs before any Start, so other scripts can use instance from their own Start.
        /// </summary>
        void Awake()
        {
            instance = this;
        }

        public void exit()
        {
            StartCoroutine(exitloadscene());
        }

        /// <summary>
        /// The socket is disconnected first, with a half-second wait before its objects are
        /// destroyed. Orientation is forced to portrait before scene 0 is loaded by build index,
        /// after a second half-second wait.
        /// </summary>
        IEnumerator exitloadscene()
        {
            SocketIOComponent.instance.socketManager.Socket.Disconnect();
            yield return new WaitForSeconds(0.5f);
            Destroy(TestSocketIO.instance.gameObject);
            Destroy(SocketIOComponent.instance.gameObject);
            Screen.orientation = ScreenOrientation.Portrait;
            Debug.LogError("screen oriantation = " + Screen.orientation);
            yield return new WaitForSeconds(0.5f);
            SceneManager.LoadScene(0);
        }

        IEnumerator getBetCoin()
        {
            WWW www = new WWW(TestSocketIO.instance.MyIP + "/api/minmax");
            yield return www;
            Debug.Log("minmax = " + www.text);
            if (www.error == null)
            {
                Debug.Log("minmax = " + www.text);
                JSONObject data = new JSONObject(www.text);
                DataManager.Instance.bankholder = data.GetField("HOLDER_NAME").ToString();
                DataManager.Instance.branchname = data.GetField("BRANCH_NAME").ToString();
                DataManager.Instance.bankname = data.GetField("BANK_NAME").ToString();
                DataManager.Instance.iffsc = data.GetField("IFSC").ToString();
                DataManager.Instance.accountno = data.GetField("ACC_NO").ToString();
                DataManager.Instance.upiid = data.GetField("UPI_ID").ToString();
                DataManager.Instance.googlepay = data.GetField("GPAY_NO").ToString();
                DataManager.Instance.phonepay = data.GetField("PHONEPAY_NO").ToString();


            }
        }
        /// <summary>
        /// The name and silvercoin lines read with a default and write the result back. This stores
        /// "Player" and 5000 on first run and leaves any existing values unchanged. signupbtn is
        /// reset to 0 on every start.
        /// </summary>
        void Start()
        {

            PlayerPrefs.SetInt("signupbtn", 0);
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            if (Application.isEditor)
            {
                Application.runInBackground = true;
            }

            PlayerPrefs.SetString("name",PlayerPrefs.GetString("name","Player"));
            PlayerPrefs.SetInt("silvercoin",PlayerPrefs.GetInt("silvercoin",5000));
            
            Login_Screen_Management();
            
        }

        /// <summary>
        /// Runs every frame. Escape quits the app only while no in-app browser is open, and the
        /// no-internet overlay tracks the current reachability on each frame.
        /// </summary>
        void Update()
        {

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (!InAppBrowser.IsInAppBrowserOpened())
                {
                    Application.Quit();
                }

            }

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                checkinternet.SetActive(true);
            }
            else
            {
                checkinternet.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the loading panel and posts email, password, device id and LoginType "Phone" as a
        /// form. The response body is only logged; DataManager is filled from
        /// global_game_casino_switch.playerpersonal_details by onserver_responce_found. The method
        /// always ends by joining a table.
        /// </summary>
        public IEnumerator GetUserData()
        {
            loadingpanel.SetActive(true);
            WWWForm wWWForm = new WWWForm();
            Debug.Log(global_game_casino_switch.instance.email);
            wWWForm.AddField("email", global_game_casino_switch.instance.email);
            wWWForm.AddField("password", global_game_casino_switch.instance.password);
            wWWForm.AddField("deviceId", SystemInfo.deviceUniqueIdentifier);
            wWWForm.AddField("LoginType", "Phone");
            UnityEngine.Networking.UnityWebRequest unityWebRequest = UnityEngine.Networking.UnityWebRequest.Post("https://game-admin.example:3001/login", wWWForm);
            
            yield return unityWebRequest.SendWebRequest();
            Debug.Log("login responce =  " + unityWebRequest.downloadHandler.text);

            onserver_responce_found();

            loadingpanel.SetActive(false);

            // A true isroullet12 selects mode 4 (the 12-type table scene); otherwise mode 2 (the
            // 36-type table).
            if (GlobalGameManager.instance.isroullet12)
            {
                PlayButton_Click(4);
            }
            else
            {
                PlayButton_Click(2);
            }
        }

        /// <summary>
        /// Resets the stats to zero, turns music and sound on and vibration off, and sets avatar 1.
        /// The balance comes from the first entry of gamePoints, so that array must hold at least
        /// one string.
        /// </summary>
        public void onserver_responce_found()
        {
            PlayerPersonalDetails ppd = global_game_casino_switch.instance.playerpersonal_details;

            DataManager.Instance.userName = global_game_casino_switch.instance.playerpersonal_details.userName;
            DataManager.Instance.avtarId = 1;
            DataManager.Instance.userId = GlobalGameManager.USER_ID.ToString();
            DataManager.Instance.totalGamesPlayed = 0;
            DataManager.Instance.won = 0;
            DataManager.Instance.loss = 0;
            DataManager.Instance.music = 1;
            DataManager.Instance.sound = 1;
            DataManager.Instance.vibration = 0;
            // The string is parsed as a float, and Convert.ToInt32 then rounds to the nearest
            // integer, sending halves to the even neighbour. For example, "99.7" becomes 100,
            // "12.5" becomes 12 and "13.5" becomes 14.
            DataManager.Instance.amount = Convert.ToInt32(float.Parse(ppd.gamePoints[0]));
        }

        /// <summary>
        /// Strips double quotes from the stored strings, so a stored "\"Player\"" shows as Player.
        /// The defaults are "Player" and "0000" when the keys are missing.
        /// </summary>
        public void setHomeScreenValues()
        {
            username_txt.text = PlayerPrefs.GetString("name", "Player").Replace("\"", "");
            serverCoin_txt.text = PlayerPrefs.GetString("amount", "0000").Replace("\"", "");
        }

        /// <summary>
        /// Clears the session fields and closes the profile window. Login_Screen_Management then
        /// starts GetUserData again with whatever credentials global_game_casino_switch still
        /// holds.
        /// </summary>
        public void logout_btn()
        {
            PlayerPrefs.SetInt("isLogin", 0);

            DataManager.Instance.token = "";
            DataManager.Instance.userName = "";
            DataManager.Instance.userId = "";
            DataManager.Instance.avtarId = 0;
            DataManager.Instance.totalGamesPlayed = 0;
            DataManager.Instance.won = 0;
            DataManager.Instance.loss = 0;
            DataManager.Instance.music = 0;
            DataManager.Instance.sound = 0;
            DataManager.Instance.vibration = 0;
            DataManager.Instance.amount = 0;

            profile_win.SetActive(false);

            Login_Screen_Management();
        }

        public void Login_Screen_Management()
        {
            Home_screen_cavas.SetActive(true);
            First_Login_Canvas.SetActive(false);
            Manual_Login_canvas.SetActive(false);
            // Runs as a coroutine, so this method returns before the login request finishes.
            StartCoroutine(GetUserData());
        }

        /// <summary>
        /// 1 opens the sign-up activity and 2 the login activity, and signupbtn records which one
        /// was chosen. Manual_Login_canvas is activated before FindObjectOfType is called because
        /// that search only finds active objects.
        /// </summary>
        public void FirstTimeLogin_Screen_BtnClick(int i)
        {
            if (i == 1)
            {
                PlayerPrefs.SetInt("signupbtn", 1);
                Manual_Login_canvas.SetActive(true);
                FindObjectOfType<Login_Screen_Management>().login_activity.SetActive(false);
                FindObjectOfType<Login_Screen_Management>().signup_activity.SetActive(true);
                FindObjectOfType<Login_Screen_Management>().otp_activity.SetActive(false);
                First_Login_Canvas.SetActive(false);
                Home_screen_cavas.SetActive(false);
            }
            if (i == 2)
            {
                PlayerPrefs.SetInt("signupbtn", 0);
                Manual_Login_canvas.SetActive(true);
                FindObjectOfType<Login_Screen_Management>().login_activity.SetActive(true);
                First_Login_Canvas.SetActive(false);
                Home_screen_cavas.SetActive(false);
            }


        }


        public void closeProfile()
        {
            profile_win.SetActive(false);
        }

        public void closeSetting()
        {
            setting_win.SetActive(false);
        }
        public void setting_Btn()
        {
            setting_win.SetActive(true);
        }
        public void Profile_Btn()
        {
            profile_win.SetActive(true);
        }
        /// <summary>
        /// 1 replaces the bet window with the variation window; 2 closes the variation window.
        /// </summary>
        public void After_Play_of_variation(int i)
        {
            if (i == 1)
            {
                select_variation_win.SetActive(true);
                select_bet_win.SetActive(false);
            }
            if (i == 2)
            {
                select_variation_win.SetActive(false);
            }
        }
        /// <summary>
        /// Mode 1 plays locally against the silvercoin pref. Modes 2 and 4 need a DataManager
        /// balance of at least 1 and join an online table, 36-type or 12-type respectively. Mode 3
        /// only opens the friend bet window. Any other value does nothing.
        /// </summary>
        public void PlayButton_Click(int i)
        {
            if (i == 1)
            {
                // GetInt without a default returns 0 when the key is missing; Start seeds 5000 on
                // first run.
                if (PlayerPrefs.GetInt("silvercoin") >= 1)
                {
                    PlayerPrefs.SetInt("game_mode", 1);
                    // The table scene the online modes load too, named as they name it.
                    SceneManager.LoadSceneAsync("Table_casino");
                }
                else {
                    errorMsg.text = "Not Enough Coins!";
                    errorwin.SetActive(true);   
                }
            }
            if (i == 2)
            {
                // GameType is set just above the check, so the branch below always sends gameType
                // 36 here.
                DataManager.Instance.GameType = DataManager.game_type.One_36;
                if (DataManager.Instance.amount >= 1)
                {
                    PlayerPrefs.SetInt("game_mode", 2);
                    loadingpanel.SetActive(true);
                    JSONObject JSON = new JSONObject();
                    // The user id is sent in the "token" field of the join payload.
                    JSON.AddField("token", DataManager.Instance.userId);
                    if (DataManager.Instance.GameType == DataManager.game_type.One_12)
                    {
                        JSON.AddField("gameType", 12);
                    }
                    else
                    {
                        JSON.AddField("gameType", 36);
                    }
                    TestSocketIO.instance.SendData("join", JSON);
                    SceneManager.LoadSceneAsync("Table_casino");
                }
                else
                {
                    errorMsg.text = "Not Enough Coins!";
                    errorwin.SetActive(true);
                }
            }

            if (i == 4)
            {
                // Setting One_12 here means the later branch always sends gameType 12, and the
                // 12-type table scene is loaded.
                DataManager.Instance.GameType = DataManager.game_type.One_12;
                Debug.Log("casino amount = " + DataManager.Instance.amount);
                if (DataManager.Instance.amount >= 1)
                {
                    PlayerPrefs.SetInt("game_mode", 2);
                    loadingpanel.SetActive(true);
                    JSONObject JSON = new JSONObject();
                    JSON.AddField("token", DataManager.Instance.userId);
                    if (DataManager.Instance.GameType == DataManager.game_type.One_12)
                    {
                        JSON.AddField("gameType", 12);
                    }
                    else
                    {
                        JSON.AddField("gameType", 36);
                    }
                    TestSocketIO.instance.SendData("join", JSON);
                    SceneManager.LoadSceneAsync("Table12_casino");
                }
                else
                {
                    errorMsg.text = "Not Enough Coins!";
                    errorwin.SetActive(true);
                }
            }

            // Stores mode 3 and opens the friend bet window; no scene is loaded from this branch.
            if (i == 3)
            {
                PlayerPrefs.SetInt("game_mode", 3);
                select_bet_frd_win.SetActive(true);
            }
        }

        public void closeErrorPanel()
        {
            // The text is cleared so that a later error never shows a stale message.
            errorMsg.text = "";
            errorwin.SetActive(false);
        }

        public void close_select_bet_win_BTN(int i)
        {
            if (i == 1)
            {
                select_bet_win.SetActive(false);
            }
            if (i == 2)
            {
                select_bet_frd_win.SetActive(false);
            }
        }
        public void Play_After_bet()
        {

        }
        public void Create_Or_enter_Code_Win(int i)
        {

        }

        public void Add_Coin_BTN()
        {
            buy_coin_shop_win.SetActive(true);
        }
        /// <summary>
        /// Reruns GetUserData to refresh the balance after the shop closes. That coroutine also
        /// ends by calling PlayButton_Click, which joins a table.
        /// </summary>
        public void Close_shop_BTN()
        {
            buy_coin_shop_win.SetActive(false);
            StartCoroutine(GetUserData());
        }

        /// <summary>
        /// 1 opens the option list and 2 closes it; 3 and 4 close the typed and bank request
        /// windows.
        /// </summary>
        public void withdrawalBtn(int i)
        {
            if (i == 1)
            {
                withdrwal_option_win.SetActive(true);
            }
            if (i == 2)
            {
                withdrwal_option_win.SetActive(false);
            }
            if (i == 3)
            {
                withdrwal_request_send_win.SetActive(false);
            }
            if (i == 4)
            {
                withdrwal_request_send_bank_win.SetActive(false);
            }
        }

        /// <summary>
        /// Modes 1 to 3 map to the type strings passed to Paytm_withdraw. Mode 4 sends nothing, and
        /// anything else shows a one-second toast at the bottom.
        /// </summary>
        public void sendRequestBTN()
        {
            switch (mode_selection)
            {
                case 1:
                    StartCoroutine(Paytm_withdraw("Paytm"));
                    break;
                case 2:
                    StartCoroutine(Paytm_withdraw("googlepay"));
                    break;
                case 3:
                    StartCoroutine(Paytm_withdraw("phonepay"));
                    break;
                case 4:

                    break;
                default:
                    SSTools.ShowMessage("Please select right mode", SSTools.Position.bottom, SSTools.Time.oneSecond);
                    break;
            }
        }
        /// <summary>
        /// Checks the balance first and the range second. The range is 500 to 20000 inclusive. With
        /// a balance of 1000, a request of 1500 shows "insufficient balance.", a request of 300
        /// shows the limit message, and 800 is posted. withdraw_coin must hold an integer, or
        /// Convert.ToInt32 throws before any message appears.
        /// </summary>
        IEnumerator Paytm_withdraw(string type)
        {

            if (DataManager.Instance.amount < Convert.ToInt32(withdraw_coin.text))
            {
                error_msg_with.text = "insufficient balance.";
                success_msg_with.gameObject.SetActive(false);
                error_msg_with.gameObject.SetActive(true);
            }
            else if (Convert.ToInt32(withdraw_coin.text) < 500 || Convert.ToInt32(withdraw_coin.text) > 20000)
            {
                error_msg_with.text = "Minimum Withdraw limit is 500z";
                success_msg_with.gameObject.SetActive(false);
                error_msg_with.gameObject.SetActive(true);
            }
            else {
                WWWForm wWWForm = new WWWForm();
                // The user id is sent as a nested JSON object, {"id": userId}, inside a single
                // form field.
                string userJson = JsonConvert.SerializeObject(new user() { id = DataManager.Instance.userId });
                wWWForm.AddField("mobile", withdraw_mobile.text);
                wWWForm.AddField("user", userJson);
                wWWForm.AddField("amount", withdraw_coin.text);
                wWWForm.AddField("withdrawType", type);
                UnityEngine.Networking.UnityWebRequest unityWebRequest = UnityEngine.Networking.UnityWebRequest.Post(TestSocketIO.instance.MyIP + "/api/withdraw", wWWForm);
                yield return unityWebRequest.SendWebRequest();
                Debug.Log("download withdraw = " + unityWebRequest.downloadHandler.text);
                JSONObject jSONObject = new JSONObject(unityWebRequest.downloadHandler.text);
                // Convert.ToBoolean accepts "true" or "false" in any case. The local balance and
                // its label are reduced only on success; any other reply leaves both messages as
                // they were.
                if (Convert.ToBoolean(jSONObject.GetField("success").ToString()))
                {
                    Debug.Log("success withdraws");
                    success_msg_with.gameObject.SetActive(true);
                    error_msg_with.gameObject.SetActive(false);
                    success_msg_with.text = "Request Submitted Successfully.";
                    // Keeps the displayed balance in step with the accepted amount without another
                    // server round trip.
                    DataManager.Instance.amount -= Convert.ToInt32(withdraw_coin.text);
                    serverCoin_txt.text = DataManager.Instance.amount.ToString();
                }
            }
        }

        public void whatsapp() {
            Application.OpenURL("https://wa.me/+910000000000/");
        }

        /// <summary>
        /// Modes 1 to 3 share one request window and differ only in the label and in the type
        /// string used later. Mode 4 opens the bank window instead.
        /// </summary>
        public void PaymentModeSelectionBTN(int i)
        {
            mode_selection = i;
            if (i == 1)
            {
                withdrwal_request_send_win.SetActive(true);
                modetype_txt.text = "Mode :- Paytm";
            }
            if (i == 2)
            {
                withdrwal_request_send_win.SetActive(true);
                modetype_txt.text = "Mode :- Google Pay";
            }
            if (i == 3)
            {
                withdrwal_request_send_win.SetActive(true);
                modetype_txt.text = "Mode :- Phone Pay";
            }
            if (i == 4)
            {
                withdrwal_request_send_bank_win.SetActive(true);
            }
        }

        /// <summary>
        /// Defines the shape serialized by Paytm_withdraw, so only id appears in the JSON.
        /// </summary>
        private class user
        {
            public string id;
        }
    }
}
