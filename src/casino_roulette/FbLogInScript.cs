/*
 * Gathers a social-login profile and sends it to the server as a form post. On a successful reply
 * it stores the returned token and profile in DataManager's PlayerPrefs-backed properties, the
 * same way GetUserData fills them. FbLogin starts the flow: it calls ConnectWithFacebook, then
 * schedules CallFBLogIn half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;


namespace casino_roulette
{
    public class FbLogInScript : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so the last instance to wake is the one reachable here.
        /// </summary>
        public static FbLogInScript Instance;
        /// <summary>
        /// These four values are sent as form fields by SendUserData.
        /// </summary>
        internal string userName;
        internal string email;
        internal string profilePic;
        internal string facebookId;
        void Awake()
        {
            Instance = this;
        }

        // Start is called before the first frame update

        void Start()
        {

        }

        public void ConnectWithFacebook()
        {

        }


        public void OnInitCompleted()
        {
        }
        public void OnHideUnity(bool isGameShown)
        {
            Debug.Log("Is Game Showing? " + isGameShown.ToString());
        }

        public void FbLogin()
        {
            ConnectWithFacebook();
            // Invoke finds the method by its name string, so renaming CallFBLogIn would silently
            // stop this call.
            Invoke("CallFBLogIn", 0.5f);
        }

        public void CallFBLogIn()
        {
        }
        public void CallFbLogout()
        {
        }

        private IEnumerator SendUserData()
        {
            WWWForm form = new WWWForm();
            form.AddField("name", userName);
            form.AddField("email", email);
            form.AddField("facebookId", facebookId);
            form.AddField("profilePic", profilePic);
            // Also sends the device's unique identifier from SystemInfo.deviceUniqueIdentifier.
            form.AddField("deviceId", SystemInfo.deviceUniqueIdentifier);

            Debug.Log("forrm data :::::::::::" + form);
            Debug.Log("Name :::::::::::" + userName);
            Debug.Log("eamil :::::::::::" + email);
            Debug.Log("facebookId :::::::::::" + facebookId);
            Debug.Log("profilePic :::::::::::" + profilePic);

            UnityWebRequest www = UnityWebRequest.Post("http://game-api.example:5000/api/auth/facebook", form);
            yield return www.SendWebRequest();
            // On a transport error only a log is written, and DataManager keeps its earlier
            // values.
            if (www.error != null)
            {
                Debug.Log("Erro: " + www.error);
            }
            else
            {
                Debug.Log("All OK" + form);
                Debug.Log("Text: " + www.downloadHandler.text);
                RegisterData response = JsonUtility.FromJson<RegisterData>(www.downloadHandler.text);
                if (response.success)
                {
                    DataManager.Instance.registerData = response;
                    // Stores the token that GetUserData and HistoryManager later send as the
                    // bearer header.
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

                }
                else
                {
                    Debug.Log("Register Error:::::::::::::::");
                }
            }

            Debug.Log("Foem data:::::::::::" + form);
        }
    }


}
