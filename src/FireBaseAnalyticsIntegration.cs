/*
 * Listens for Firebase Cloud Messaging events, forwards the device registration token to the game
 * server, and holds the event name constants used for analytics. Start hooks the static messaging
 * events. Each new token starts a coroutine that waits five seconds, then either posts the token
 * for the logged-in user or leaves it on GlobalGameManager. Incoming messages are only logged.
 * Other scripts reach the component through SharedInstance, which finds it in the scene on first
 * use.
 */
using System.Collections;
using System.Collections.Generic;
using Firebase;
using Firebase.Messaging;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Networking;


public class FireBaseAnalyticsIntegration : MonoBehaviour
{
    public static string TOKEN = "";
    #region Events
    /// <summary>
    /// These are the event names sent to analytics. Some constants differ from their string values:
    /// for example, Comp_play_start is sent as PlayPracticeMode.
    /// </summary>
    public const string gameLaunch = "gameLaunch";
    public const string Login = "Login";
    public const string Register = "Register";
    public const string Main_Menu = "Main_Menu";
    public const string Comp_play_start = "PlayPracticeMode";
    public const string Comp_play_End = "PracticeModeEnd";
    public const string Online_Multiplayer_Start = "OnlineMultiplayer_Start";
    public const string Online_Multiplayer_End = "OnlineMultiplayer_End";
    public const string Share = "Share";
    public const string With_Friends_Start = "PlayWithFriends_Start";
    public const string With_Friends_End = "PlayWithFriends_End";
    public const string Privacy_Policy = "Privacy_Policy";
    public const string TC = "Terms&Conditions";
    public const string FB_Login = "FB_Login";
    public const string Settings = "Settings";
    public const string Leaderboard = "Leaderboard";
    public const string Store = "Store";
    public const string Play_With_Friends = "Play_With_Friends";
    public const string Online_Multiplayer = "Online_Multiplayer";
    public const string PracticeMode = "PracticeMode";
    public const string Profile = "PlayerProfile";
    #endregion
    // Start is called before the first frame update
    void Start()
    {
        // Both events are static members of FirebaseMessaging, so these handlers receive tokens
        // and messages for the whole app rather than for one object.
        FirebaseMessaging.TokenReceived += FirebaseMessaging_TokenReceived; ;
        FirebaseMessaging.MessageReceived += FirebaseMessaging_MessageReceived; ;   
    }

    private void FirebaseMessaging_MessageReceived(object sender, MessageReceivedEventArgs e)
    {
        Debug.Log("firebse message recived =="+e.Message);

    }

    private void FirebaseMessaging_TokenReceived(object sender, TokenReceivedEventArgs e)
    {
        Debug.Log("firebse Token recived ==" + e.Token);
        StartCoroutine(savetocken(e.Token));
    }


    IEnumerator savetocken(string tocken)
    {
        // USER_ID is read only after this five-second wait, so a login that finishes within it
        // still gets the token posted.
        yield return new WaitForSeconds(5f);
        if (GlobalGameManager.USER_ID != 0)
        {
            // The flag is set before the request is sent, and the reply is never read, so it marks
            // an attempt rather than a confirmed save.
            GlobalGameManager.instance.isfirebasetoken_submit = true;
            WWWForm form = new WWWForm();
            form.AddField("user_id", GlobalGameManager.USER_ID);
            form.AddField("device_token", tocken);
           

            using (UnityWebRequest request = UnityWebRequest.Post(ServicesUrl.updateDeviceToken, form))
            {
                yield return request.SendWebRequest();
            }
        }
        else
        {
           
            // With no user yet (USER_ID is 0), the token is stored with the submitted flag set to
            // false.
            GlobalGameManager.instance.firebasetoken = tocken;
            GlobalGameManager.instance.isfirebasetoken_submit = false;
        }
    }
    private void InitializeFirebase()
    {

    }

    private string topic = "TestTopic";

    private static FireBaseAnalyticsIntegration _instance = null;
    public static FireBaseAnalyticsIntegration SharedInstance
    {
        get
        {
            if (_instance == null)
            {
                // FindObjectOfType returns null when no such component exists, and in that case
                // the lookup runs again on the next access.
                _instance = FindObjectOfType(typeof(FireBaseAnalyticsIntegration)) as FireBaseAnalyticsIntegration;
            }
            return _instance;
        }
    }
    private bool isReady = false;
}
