/*
 * Reads extras from the Android launch intent on Start and copies them into GlobalGameManager.
 * This lets later code tell whether the app was opened from a notification. If both the table ID
 * and sender name extras are non-empty, from_FCM is set along with the table ID, name and socket
 * ID; otherwise from_FCM is cleared.
 */
using Ludo2;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Ludo2
{
public class firebase_notiification_controller : MonoBehaviour
{
    public static firebase_notiification_controller _instance;

    private void Awake()
    {
        _instance = this;
    }
    private void Start()
    {
        loadscenefromfcm();
    }
    void loadscenefromfcm()
    {
        // These calls go through Unity's Android Java bridge to the current activity's intent.
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject intent = activity.Call<AndroidJavaObject>("getIntent");
        string tableID = intent.Call<string>("getStringExtra", "tbl_Id");
        string usernamme = intent.Call<string>("getStringExtra", "sendeUserName");
        string sendersocketid = intent.Call<string>("getStringExtra", "socketid");
        // The socket ID is stored whenever the other two extras are present, even if it is empty.
        if (!string.IsNullOrEmpty(tableID) && (!String.IsNullOrEmpty(usernamme)))
        {
            GlobalGameManager.instance.FCM_sendersocketid = sendersocketid;

            GlobalGameManager.instance.FCM_table_id = tableID;
            GlobalGameManager.instance.FCM_username = usernamme;

            GlobalGameManager.instance.from_FCM = true;
        }
        else
        {
            GlobalGameManager.instance.from_FCM = false;
        }
    }
    void Update()
    {

    }
}
}
