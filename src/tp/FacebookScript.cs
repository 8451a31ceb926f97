/*
 * Sends a Facebook profile to the server and, on success, turns the reply into the signed-in
 * session; it also builds friend entries for an invite list. SendUserData posts the collected
 * fields to api/auth/facebook and copies the returned profile and token into DataManager. It then
 * swaps the login window for the home screen, asks the socket server for the friends list and
 * refreshes the home screen values. CreateFriend marks a friend online by looking up the friend's
 * id in the string last passed to SetActiveUsers.
 */
using System.Collections;
using UnityEngine;
using Firebase.Messaging;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static tp.DataManager;

namespace tp
{
public class FacebookScript : MonoBehaviour
{
    internal string userName;
    internal string email;
    internal string profilePic;
    internal string facebookId;
    public static FacebookScript Instance;
    public GameObject login_win, home_screen_win;
    /// <summary>
    /// Raw text passed to SetActiveUsers; it holds "0" until that method is called.
    /// </summary>
    private string activeUsers = "0";
    private void Awake()
    {


    }




    public void FacebookLogin()
    {
       
    }
    public void FacebookLogout()
    {
       
    }

    private void FetchFBProfile()
    {
      

    }
    public Image profileImageFb;
    public GameObject DialogProfilePic;



    public void FacebookShare()
    {
       
    }

    public void FacebookGameRequest()
    {
        
    }

    public void FacebookInvite()
    {
       

    }

    public void SetActiveUsers(string data)
    {
        activeUsers = data;
    }

    public void GetFriendsPlayingThisGame()
    {
       
    }

    public GameObject Friend;
    public GameObject ListContainer;
    PrivateTabel _privateTable;
    /// <summary>
    /// Fills the instantiated Friend prefab by child name. The prefab needs OnlineStatus/Green,
    /// ProfileName and Invite/Id children, otherwise a Find returns null and the next lookup
    /// throws.
    /// </summary>
    private void CreateFriend(string name, string id)
    {
        GameObject gameObject = Instantiate(Friend);
        Transform parent = ListContainer.transform;
        gameObject.transform.SetParent(parent);
        // A substring test on the raw string: any id found anywhere in it gets a green dot, and
        // every other id gets grey.
        if (activeUsers.Contains(id))
        {
            gameObject.transform.Find("OnlineStatus").Find("Green").GetComponentInChildren<Image>().color = new Color(0, 1, 0, 1);
        }
        else
        {
            gameObject.transform.Find("OnlineStatus").Find("Green").GetComponentInChildren<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1);
        }

        gameObject.transform.Find("ProfileName").GetComponentInChildren<Text>().text = name;
        // The delegate captures this call's id, so each Invite button passes its own friend's id
        // to OnInvitePress.
        gameObject.transform.Find("Invite").GetComponentInChildren<Button>().onClick.AddListener(delegate { _privateTable.OnInvitePress(id); });
        gameObject.transform.Find("Invite").Find("Id").GetComponentInChildren<Text>().text = id;

    }


    // SEND USER DATA
    IEnumerator SendUserData()
    {
        // The form is built from this instance's userName, email, facebookId and profilePic, so
        // those must be set before the coroutine starts.
        WWWForm form = new WWWForm();
        form.AddField("name", userName);
        form.AddField("email", email);
        form.AddField("facebookId", facebookId);
        form.AddField("profilePic", profilePic);
        form.AddField("deviceId", SystemInfo.deviceUniqueIdentifier);
        print("forrm data :::::::::::" + form);
        print("Name :::::::::::" + userName);
        print("eamil :::::::::::" + email);
        print("facebookId :::::::::::" + facebookId);
        print("profilePic :::::::::::" + profilePic);
        // The endpoint is plain string concatenation, so myIp must end with a path separator.
        UnityWebRequest www = UnityWebRequest.Post(TestSocketIO.myIp + "api/auth/facebook", form);

        yield return www.SendWebRequest();
        if (www.error != null)
        {
            Debug.Log("Erro: " + www.error);
        }
        else
        {
            Debug.Log("All OK" + form);
            Debug.Log("Text: " + www.downloadHandler.text);


            RegisterData registerData = JsonUtility.FromJson<RegisterData>(www.downloadHandler.text);
            // Set before success is checked, so a rejected Facebook login still stores isFblogin
            // as 1.
            PlayerPrefs.SetInt("isFblogin", 1);
            if (registerData.success)
            {
                // With isLogin at 1, DataManager.Start fetches the profile from api/auth/me on
                // later launches.
                PlayerPrefs.SetInt("isLogin", 1);
                DataManager.Instance.registerData = registerData;
                DataManager.Instance.token = DataManager.Instance.registerData.token;
                DataManager.Instance.userName = DataManager.Instance.registerData.data.name;
                DataManager.Instance.userId = DataManager.Instance.registerData.data._id;
                // Unlike DataManager.setdata, this path stores the token and fixes avtarId at 0
                // instead of the server value; contact is not written here.
                DataManager.Instance.avtarId = 0;
                DataManager.Instance.totalGamesPlayed = DataManager.Instance.registerData.data.totalGamesPlayed;
                DataManager.Instance.won = DataManager.Instance.registerData.data.won;
                DataManager.Instance.loss = DataManager.Instance.registerData.data.loss;
                DataManager.Instance.music = DataManager.Instance.registerData.data.music;
                DataManager.Instance.sound = DataManager.Instance.registerData.data.sound;
                DataManager.Instance.vibration = DataManager.Instance.registerData.data.vibration;
                DataManager.Instance.amount = DataManager.Instance.registerData.data.amount;

                login_win.SetActive(false);
                home_screen_win.SetActive(true);
                JSONObject request = new JSONObject();
                // The token goes in the request body with the "Bearer " prefix already attached.
                request.AddField("token", "Bearer " + DataManager.Instance.token);
                TestSocketIO.Instance.SendData("addFriendsList", request, "");

                HomeScreenManager.instance.setHomeScreenValues();


            }
            else
            {
                // On failure the server's error text is shown on the login screen; DataManager is
                // left unchanged.
                Login_Screen_Management.instance.ShowErrorMessage(registerData.error);
                print("Register Error:::::::::::::::");
            }
        }
        print("Foem data:::::::::::" + form);
    }
}
}
