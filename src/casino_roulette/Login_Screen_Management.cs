/*
 * Drives the login and sign-up screens: it checks the text fields, posts the credentials to a
 * server, and on success copies the returned profile into DataManager and switches to the
 * landscape home screen. Each button handler adds a message to a shared static error string for
 * every failed check. If any text was added, it is shown in Error_Win; otherwise the string is
 * cleared and a coroutine sends the form. Both replies are parsed with JsonUtility into
 * RegisterData. Back_Button moves between the panels by an integer code, and the PlayerPrefs flag
 * "signupbtn" decides where code 2 returns to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Mail;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace casino_roulette
{
    public class Login_Screen_Management : MonoBehaviour
    {

        /// <summary>
        /// Sub-panels of the login window, assigned in the Inspector; the handlers below switch
        /// between them with SetActive.
        /// </summary>
        public GameObject login_activity;
        public GameObject otp_activity;
        public GameObject signup_activity;


        public GameObject first_login_win;
        public GameObject login_win;
        public GameObject home_screen_win;

        /// <summary>
        /// Static, so it outlives this component. It is reset only by a fully valid submit or by
        /// ErrorMsgClose, and a failed login replaces it. Until then, messages from an earlier
        /// press stay in front of the new ones.
        /// </summary>
        public static string errrmsg = "";
        public GameObject Error_Win;

        public InputField name_txt;
        public InputField email_txt;
        public InputField mobile_txt;
        public InputField password_txt;
        public InputField confirm_txt;
        public InputField email_login_txt;
        public InputField password_login_txt;
        public InputField otp_txt;

        public Text ErrorMsg;

        public GameObject LoadingPanel;

        /// <summary>
        /// Set in Awake to the instance that woke most recently, so other scripts can reach this
        /// one without a scene lookup.
        /// </summary>
        public static Login_Screen_Management instance;

        void Awake()
        {
            // The forms run in portrait; a successful login or sign-up later switches the screen
            // to landscape.
            Screen.orientation = ScreenOrientation.Portrait;
            instance = this;
        }

        private void OnEnable()
        {
            // Clears every input each time the object is enabled, so reopening the screen never
            // shows text typed earlier.
            name_txt.text = email_txt.text = mobile_txt.text = password_txt.text = confirm_txt.text = email_login_txt.text = password_login_txt.text = otp_txt.text = "";
        }
        /// <summary>
        /// Counts as valid whenever the MailAddress constructor accepts the string. Any exception
        /// it throws, for a malformed or null value, is caught and becomes false.
        /// </summary>
        bool IsValidEmail(string email)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return true;
            }
            catch
            {
                return false;
            }
        }
        public void signIn_Btn_Click()
        {

            if (email_login_txt.text == "")
            {

                // The first message written into an empty buffer gets no leading newline; later
                // ones are separated by newlines.
                if (errrmsg != "")
                {
                    errrmsg += "\nEmail isn't empty";
                }
                else
                {
                    errrmsg += "Email isn't empty";
                }
            }
            else if (!IsValidEmail(email_login_txt.text))
            {
                errrmsg += "\nInvalid email";

            }

            if (password_login_txt.text == "")
            {
                if (errrmsg != "")
                {
                    errrmsg += "\nPassword isn't empty";
                }
                else
                {
                    errrmsg += "Password isn't empty";
                }
            }
            else if (password_login_txt.text.Length < 6)
            {
                errrmsg += "\nPassword must be 6 character";
            }

            if (errrmsg != "")
            {
                ErrorMsg.text = errrmsg;
                Error_Win.SetActive(true);
            }
            else
            {

                // Clears the buffer before the request, so a failed login shows only the reply
                // error text.
                ErrorMsg.text = "";
                errrmsg = "";
                Error_Win.SetActive(false);

                StartCoroutine(SignInCO());


            }
        }

        IEnumerator SignInCO()
        {
            LoadingPanel.SetActive(true);
            WWWForm wWWForm = new WWWForm();
            wWWForm.AddField("email", email_login_txt.text);
            wWWForm.AddField("password", password_login_txt.text);

            WWW www = new WWW(TestSocketIO.instance.MyIP + "/api/auth/login", wWWForm);
            yield return www;
            Debug.Log("login = ==== err = " + www.error);
            Debug.Log("login = = " + www.text);
            LoadingPanel.SetActive(false);
            RegisterData registerData = JsonUtility.FromJson<RegisterData>(www.text);
            if (registerData != null && registerData.success == true)
            {
                // Stores a login flag of 1 in PlayerPrefs, so it persists across sessions.
                PlayerPrefs.SetInt("isLogin", 1);
                // Copies the token and profile fields into the DataManager singleton for use after
                // this screen closes.
                DataManager.Instance.registerData = registerData;

                DataManager.Instance.token = DataManager.Instance.registerData.token;
                DataManager.Instance.userName = DataManager.Instance.registerData.data.name;
                DataManager.Instance.userId = DataManager.Instance.registerData.data._id;
                DataManager.Instance.avtarId = DataManager.Instance.registerData.data.avtarId;
                DataManager.Instance.totalGamesPlayed = DataManager.Instance.registerData.data.totalGamesPlayed;
                DataManager.Instance.won = DataManager.Instance.registerData.data.won;
                DataManager.Instance.loss = DataManager.Instance.registerData.data.loss;
                DataManager.Instance.music = DataManager.Instance.registerData.data.music;
                DataManager.Instance.sound = DataManager.Instance.registerData.data.sound;
                DataManager.Instance.vibration = DataManager.Instance.registerData.data.vibration;
                DataManager.Instance.amount = DataManager.Instance.registerData.data.amount;

                login_win.SetActive(false);
                // The orientation changes before the home screen is activated.
                Screen.orientation = ScreenOrientation.Landscape;
                home_screen_win.SetActive(true);


            }
            else
            {

                // Assigns instead of appending, so any earlier text in errrmsg is replaced by this
                // single message.
                errrmsg = "Invalid Data";
                ErrorMsg.text = errrmsg;
                Error_Win.SetActive(true);
            }
        }


        public void signUp_Link()
        {

            login_activity.SetActive(false);
            signup_activity.SetActive(true);
        }

        /// <summary>
        /// Runs every check without stopping at the first failure, so one press can report several
        /// problems at once.
        /// </summary>
        public void signUpButton_Click()
        {
            if (name_txt.text == "")
            {
                if (errrmsg != "")
                {
                    errrmsg += "\nName isn't empty";
                }
                else
                {
                    errrmsg += "Name isn't empty";
                }
            }

            if (email_txt.text == "")
            {

                if (errrmsg != "")
                {
                    errrmsg += "\nEmail isn't empty";
                }
                else
                {
                    errrmsg += "Email isn't empty";
                }
            }
            else if (!IsValidEmail(email_txt.text))
            {
                errrmsg += "\nInvalid email";

            }
            if (mobile_txt.text == "")
            {
                if (errrmsg != "")
                {
                    errrmsg += "\nMobile isn't empty";
                }
                else
                {
                    errrmsg += "Mobile isn't empty";
                }
            }
            else if (mobile_txt.text.Length != 10)
            {
                errrmsg += "\nMobile must be 10 character";
            }

            if (password_txt.text == "")
            {
                if (errrmsg != "")
                {
                    errrmsg += "\nPassword isn't empty";
                }
                else
                {
                    errrmsg += "Password isn't empty";
                }
            }
            else if (password_txt.text.Length < 6)
            {
                errrmsg += "\nPassword must be 6 character";
            }
            if (confirm_txt.text == "")
            {
                if (errrmsg != "")
                {
                    errrmsg += "\nConfirm password isn't empty";
                }
                else
                {
                    errrmsg += "Confirm password isn't empty";
                }
            }
            // Runs even when confirm is empty. An empty confirm next to a non-empty password
            // therefore adds both the empty message and the mismatch message, while two empty
            // fields add only the two empty messages.
            if (confirm_txt.text != password_txt.text)
            {
                if (errrmsg != "")
                {
                    errrmsg += "\nPassword and Confirm password don't match";
                }
                else
                {
                    errrmsg += "Password and Confirm password don't match";
                }
            }
            if (errrmsg != "")
            {
                ErrorMsg.text = errrmsg;
                Error_Win.SetActive(true);
            }
            else
            {
                
                ErrorMsg.text = "";
                errrmsg = "";
                Error_Win.SetActive(false);
              StartCoroutine(signUpData());
            }
        }

        /// <summary>
        /// Handler for closing the error window; it clears the shared string so the next validation
        /// starts fresh.
        /// </summary>
        public void ErrorMsgClose()
        {
            ErrorMsg.text = "";
            errrmsg = "";
            Error_Win.SetActive(false);
        }


        /// <summary>
        /// Sent as the deviceId field of the sign-up form.
        /// </summary>
        public static string GetDeviceID() 
        {
            return SystemInfo.deviceUniqueIdentifier.ToString();
        }

        IEnumerator signUpData()
        {
            LoadingPanel.SetActive(true);
            WWWForm form = new WWWForm();
            form.AddField("name", name_txt.text);
            form.AddField("email", email_txt.text);
            form.AddField("mobile", mobile_txt.text);
            form.AddField("password", password_txt.text);
            form.AddField("deviceId", GetDeviceID());

            // The base address comes from TestSocketIO.instance.MyIP, so that instance must exist
            // before either request starts.
            UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Post(TestSocketIO.instance.MyIP + "/api/auth", form);

            yield return www.SendWebRequest();
            LoadingPanel.SetActive(false);
            if (www.error != null)
            {
                ErrorMsg.text = www.error;
                Error_Win.SetActive(true);
            }
            else
            {

                RegisterData registerData = JsonUtility.FromJson<RegisterData>(www.downloadHandler.text);

                // On success it fills DataManager and switches screens exactly as login does; any
                // other parsed reply shows a generic message.
                if (registerData.success == true)
                {
                    PlayerPrefs.SetInt("isLogin", 1);
                    DataManager.Instance.registerData = registerData;
                    DataManager.Instance.token = DataManager.Instance.registerData.token;
                    DataManager.Instance.userName = DataManager.Instance.registerData.data.name;
                    DataManager.Instance.userId = DataManager.Instance.registerData.data._id;
                    DataManager.Instance.avtarId = DataManager.Instance.registerData.data.avtarId;
                    DataManager.Instance.totalGamesPlayed = DataManager.Instance.registerData.data.totalGamesPlayed;
                    DataManager.Instance.won = DataManager.Instance.registerData.data.won;
                    DataManager.Instance.loss = DataManager.Instance.registerData.data.loss;
                    DataManager.Instance.music = DataManager.Instance.registerData.data.music;
                    DataManager.Instance.sound = DataManager.Instance.registerData.data.sound;
                    DataManager.Instance.vibration = DataManager.Instance.registerData.data.vibration;
                    DataManager.Instance.amount = DataManager.Instance.registerData.data.amount;
                    login_win.SetActive(false);
                    Screen.orientation = ScreenOrientation.Landscape;
                    home_screen_win.SetActive(true);
                }
                else
                {
                    ErrorMsg.text = "Something Went Wrong";
                    Error_Win.SetActive(true);
                }
            }
            Debug.Log("Foem data:::::::::::" + form);
        }

        /// <summary>
        /// Code 1 goes from the login window back to the first window. Code 2 leaves sign-up,
        /// returning to the first window and resetting the flag when "signupbtn" is 1, and to the
        /// login panel otherwise. Code 3 goes from the OTP panel back to sign-up. Any other value
        /// does nothing.
        /// </summary>
        public void Back_Button(int k)
        {
            if (k == 1)
            {
                first_login_win.SetActive(true);
                login_win.SetActive(false);
            }
            if (k == 2)
            {
                // GetInt returns 0 for a key that was never set, so by default code 2 goes back to
                // the login panel.
                if (PlayerPrefs.GetInt("signupbtn") == 1)
                {
                    first_login_win.SetActive(true);
                    login_activity.SetActive(false);
                    signup_activity.SetActive(false);
                    PlayerPrefs.SetInt("signupbtn", 0);
                }
                else
                {
                    login_activity.SetActive(true);
                    signup_activity.SetActive(false);
                }
            }
            if (k == 3)
            {
                signup_activity.SetActive(true);
                otp_activity.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shape of the "data" object in the server reply. JsonUtility fills the public fields whose
    /// names match the JSON keys exactly; [Serializable] lets it fill this nested type; keys
    /// missing from the JSON leave their field at 0 or null.
    /// </summary>
    [Serializable]
    public class Data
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

        public string _id;

        public string name;
        public string email;
        public string mobile;
        public string password;
        public string deviceId;
    }

    /// <summary>
    /// Top-level reply for both login and sign-up: success picks the branch taken, token is copied
    /// into DataManager, and data holds the profile.
    /// </summary>
    [Serializable]
    public class RegisterData
    {
        public bool success;
        public string token;

        public Data data;

    }
}
