/*
 * Drives the profile screen: it fills labels and the avatar image from DataManager, switches
 * between the avatar and change-password panels, and sends two authenticated PUT requests to the
 * server. Password changes go through UpdateData, which builds an error text in err and starts
 * OnchangePassword only while that text is still empty; closeErrorPanel is the one place that
 * clears err again. Avatar picks go through ChnageAvtarButtons, which updates the images and
 * DataManager at once and then starts OnAvtarChange, whose successful reply overwrites the cached
 * profile fields in DataManager. Awake sets the static instance so other scripts can reach this
 * screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NativeGalleryNamespace;
using NativeShareNamespace;
using Newtonsoft.Json;

namespace casino_roulette
{
    public class ProfileUpdate : MonoBehaviour
    {
        public Text username;
        public Text totalAmount;
        public Text lostAmount;
        public Text winAmount;
        public Text totalgame;
        public Text wingame;
        public Text lostgame;

        public InputField oldpass_txt;
        public InputField newpass_txt;
        public InputField confirm_txt;

        public GameObject avtarPanel;
        public GameObject changepassPanel;
        public GameObject EditPanel;
        public GameObject historyPanel;
        public Image profileImg;
        /// <summary>
        /// Avatar sprites indexed by avtarId minus one, so id 1 maps to element 0.
        /// </summary>
        public Sprite[] profileSprites;
        /// <summary>
        /// Collects validation messages joined by newlines; only closeErrorPanel resets it, so
        /// messages from an earlier UpdateData call stay here until the error panel is closed.
        /// </summary>
        public string err = "";
        public static ProfileUpdate instance;

        public GameObject ErrorMsg;
        public Text errorMsg;

        /// <summary>
        /// Refreshes the labels every time the screen is shown and puts it back on the avatar
        /// panel, the same panel state Awake sets on first load.
        /// </summary>
        private void OnEnable()
        {
            ProfileSetData();
            avtarPanel.SetActive(true);
            changepassPanel.SetActive(false);
        }
        private void Awake()
        {
            instance = this;
            avtarPanel.SetActive(true);
            changepassPanel.SetActive(false);
        }
        public void ProfileSetData()
        {
            totalAmount.text = DataManager.Instance.amount.ToString();
            lostAmount.text = DataManager.Instance.loss.ToString();
            winAmount.text = DataManager.Instance.won.ToString();

            totalgame.text = DataManager.Instance.totalGamesPlayed.ToString();
            wingame.text = DataManager.Instance.won.ToString();
            lostgame.text = DataManager.Instance.loss.ToString();
            username.text = DataManager.Instance.userName.ToString();

            // avtarId is 1-based and must lie between 1 and profileSprites.Length, or the index
            // falls outside the array.
            profileImg.sprite = profileSprites[DataManager.Instance.avtarId - 1];

        }

        /// <summary>
        /// 1 shows the history panel, 2 hides it, and any other value does nothing.
        /// </summary>
        public void HistoryPanelClick(int i)
        {
            switch (i)
            {
                case 1:
                    historyPanel.SetActive(true);
                    break;
                case 2:
                    historyPanel.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Same convention as HistoryPanelClick, 1 shows and 2 hides, applied to the edit panel.
        /// </summary>
        public void EditPanelChange(int i)
        {
            switch (i)
            {
                case 1:
                    EditPanel.SetActive(true);
                    break;
                case 2:
                    EditPanel.SetActive(false);
                    break;
            }

        }

        /// <summary>
        /// Checks the three password fields in order and appends one message per problem, putting a
        /// newline before each message after the first. Example: old "abc" with new and confirm
        /// both empty yields three lines: the old-password length message, then the two
        /// missing-field messages; the match check adds nothing because two empty strings are
        /// equal.
        /// </summary>
        public void UpdateData()
        {
            // An empty field is reported as missing; the six-character check runs only when
            // something was typed.
            if (oldpass_txt.text == "")
            {
                if (err != "")
                {
                    err += "\nEnter your old password";
                }
                else
                {
                    err += "Enter your old password";
                }
            }
            else if (oldpass_txt.text.Length < 6)
            {
                if (err != "")
                {
                    err += "\nOld password must be 6 character";
                }
                else
                {
                    err += "Old password must be 6 character";
                }
            }
            if (newpass_txt.text == "")
            {
                if (err != "")
                {
                    err += "\nEnter your New password";
                }
                else
                {
                    err += "Enter your New password";
                }
            }
            else if (newpass_txt.text.Length < 6)
            {
                if (err != "")
                {
                    err += "\nNew password must be 6 character";
                }
                else
                {
                    err += "New password must be 6 character";
                }
            }
            if (confirm_txt.text == "")
            {
                if (err != "")
                {
                    err += "\nEnter your confirm password";
                }
                else
                {
                    err += "Enter your confirm password";
                }
            }
            else if (confirm_txt.text.Length < 6)
            {
                if (err != "")
                {
                    err += "\nConfirm password must be 6 character";
                }
                else
                {
                    err += "Confirm password must be 6 character";
                }
            }
            // Runs even when a field already failed above, so a mismatch message can follow a
            // length message.
            if (newpass_txt.text != confirm_txt.text)
            {
                if (err != "")
                {
                    err += "\nPassword and Confirm password must be same";
                }
                else
                {
                    err += "Password and Confirm password must be same";
                }
            }
            // The request starts only when err is empty, which also requires the error panel to
            // have been closed after any earlier failure.
            if (err == "")
            {
                StartCoroutine(OnchangePassword());
            }
            else
            {
                ErrorMsg.SetActive(true);
                errorMsg.text = err;
            }
        }
        /// <summary>
        /// Clearing err here lets the next UpdateData call start from an empty message list.
        /// </summary>
        public void closeErrorPanel()
        {
            err = "";
            errorMsg.text = "";
            ErrorMsg.SetActive(false);
        }
        public IEnumerator OnchangePassword()
        {
            // Sends the old and new password as form fields, authorised with the stored bearer
            // token.
            WWWForm form = new WWWForm();
            form.AddField("currentPassword", oldpass_txt.text);
            form.AddField("newPassword", newpass_txt.text);
            UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Post(TestSocketIO.instance.MyIP + "/api/auth/updatepassword", form);
            www.SetRequestHeader("Authorization", "Bearer " + DataManager.Instance.token);
            // UnityWebRequest.Post builds the form body; changing the method afterwards sends that
            // same body with the PUT verb.
            www.method = "PUT";
            yield return www.SendWebRequest();
            // A network or HTTP error shows the error panel with Unity's error text; otherwise the
            // edit panel closes and the reply is only logged, not parsed.
            if (www.error != null)
            {
                errorMsg.text = www.error;
                ErrorMsg.SetActive(true);
            }
            else
            {
                EditPanel.SetActive(false);
                Debug.Log("Text: " + www.downloadHandler.text);
            }
        }
        /// <summary>
        /// Sends the whole cached profile (name, audio and vibration settings, avtarId), so the
        /// server stores the avatar picked in ChnageAvtarButtons.
        /// </summary>
        public IEnumerator OnAvtarChange()
        {
            Debug.Log("Avatr change:::::::::");
            WWWForm form = new WWWForm();
            form.AddField("name", DataManager.Instance.userName);
            form.AddField("music", DataManager.Instance.music);
            form.AddField("sound", DataManager.Instance.sound);
            form.AddField("avtarId", DataManager.Instance.avtarId);
            form.AddField("vibration", DataManager.Instance.vibration);
            UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Post(TestSocketIO.instance.MyIP + "/api/auth/updatedetails", form);
            www.SetRequestHeader("Authorization", "Bearer " + DataManager.Instance.token);
            www.method = "PUT";
            Debug.Log("999999999999999" + www.uri + "   " + form.data.ToString() + ":::::::::::::" + www.error);
            yield return www.SendWebRequest();
            Debug.Log("Request Send:::::::::::::");
            if (www.error != null)
            {
                Debug.Log("Erro1111111: " + www.error);
            }
            else
            {
                Debug.Log("All OK" + form);

                Debug.Log("Text: " + www.downloadHandler.text);
                // The reply is parsed into RegisterData; on success its data block overwrites
                // every cached profile field in DataManager, including avtarId and amount, while
                // the labels on this screen keep what ProfileSetData last wrote.
                RegisterData registerData = JsonUtility.FromJson<RegisterData>(www.downloadHandler.text);

                if (registerData.success)
                {
                    DataManager.Instance.registerData = registerData;
                    DataManager.Instance.userName = DataManager.Instance.registerData.data.name;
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
        }
        /// <summary>
        /// i is the 1-based avatar id from the button; both images change before the request so the
        /// choice shows at once, and avtarId is set first because OnAvtarChange reads it into the
        /// form.
        /// </summary>
        public void ChnageAvtarButtons(int i)
        {
            profileImg.sprite = profileSprites[i - 1];
            HomeScreenManager.instance.profileImg.sprite = profileSprites[i - 1];
            DataManager.Instance.avtarId = i;
            EditPanel.SetActive(false);
            StartCoroutine(OnAvtarChange());
        }


        /// <summary>
        /// 1 shows the avatar panel and 2 the change-password panel, and each case hides the other,
        /// so only one is visible.
        /// </summary>
        public void ChangePanel(int i)
        {
            switch (i)
            {
                case 1:
                    avtarPanel.SetActive(true);
                    changepassPanel.SetActive(false);
                    break;
                case 2:
                    avtarPanel.SetActive(false);
                    changepassPanel.SetActive(true);
                    break;

            }
        }
    }
}
