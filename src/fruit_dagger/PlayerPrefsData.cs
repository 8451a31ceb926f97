/*
 * Wraps Unity PlayerPrefs with keys taken from the PrefsKey enum and rebuilds the player's
 * profile, progress and settings records from JSON strings stored under those keys. The save
 * methods flush to disk on every call. The getters start each record from fixed defaults and
 * overwrite only the fields the stored JSON supplies, using LitJson to parse it. When nothing is
 * stored, a getter returns its defaults alone.
 */
using UnityEngine;

namespace fruit_dagger
{
    public class PlayerPrefsData : MonoBehaviour
    {
        /// <summary>
        /// Keys are the enum member names, so renaming a PrefsKey member leaves data saved under
        /// the old name unreadable.
        /// </summary>
        public static void SaveData(PrefsKey prefsKey, string data)
        {
            Debug.Log("pref savedata = " + prefsKey);
            PlayerPrefs.SetString(prefsKey.ToString(), data);
            // Flushes immediately instead of waiting for the application to quit, at the cost of
            // one disk write per save.
            SaveAll();
        }
        public static void SaveData(PrefsKey prefsKey, int data)
        {
            Debug.Log("pref savedataint = " + data);
            PlayerPrefs.SetInt(prefsKey.ToString(), data);
            SaveAll();
        }
        /// <summary>
        /// A missing key returns deraultValue, which is empty by default, and the record getters
        /// treat an empty string as no saved data.
        /// </summary>
        public static string GetString(PrefsKey prefsKey, string deraultValue = "")
        {
            return PlayerPrefs.GetString(prefsKey.ToString(), deraultValue);
        }
        public static int GetInt(PrefsKey prefsKey, int deraultValue = 0)
        {
            return PlayerPrefs.GetInt(prefsKey.ToString(), deraultValue);
        }
        public static bool HasKey(PrefsKey prefsKey)
        {
            return PlayerPrefs.HasKey(prefsKey.ToString());
        }
        public static void SaveAll()
        {
            PlayerPrefs.Save();
        }

        public static PlayerPersonalDetails GetPlayerPersonalDetails()
        {
            PlayerPersonalDetails playerPersonalDetails = new PlayerPersonalDetails();
            string data = GetString(PrefsKey.PlayerPersonalDetails);
            Debug.Log("pref data length = " + data.Length);
            // The defaults describe a Guest on phone login, with every balance held as the string
            // "000".
            playerPersonalDetails.userId = "";
            playerPersonalDetails.userName ="Guest";
            playerPersonalDetails.emailId = "";
            playerPersonalDetails.mobileNo = "";
            playerPersonalDetails.password = "";
            playerPersonalDetails.referralCode = "";
            playerPersonalDetails.socialId = "";
            playerPersonalDetails.coins =  "000";
            playerPersonalDetails.bonus = "000";
            playerPersonalDetails.winWallet ="000";
            playerPersonalDetails.mainWallet = "000";
            playerPersonalDetails.isKycApproved=playerPersonalDetails.isMobileVerified = false;
            playerPersonalDetails.loginType = LoginType.phone;
            // An empty string skips parsing entirely; otherwise each field replaces its default
            // only when its lookup returns non-null.
            if (data.Length > 0)
            {
                LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(data);
                if (jsonData["userId"] != null)
                {
                    playerPersonalDetails.userId = jsonData["userId"].ToString();
                }
                if (jsonData["userName"] != null)
                {
                    playerPersonalDetails.userName = jsonData["userName"].ToString();
                }
                if (jsonData["emailId"] != null)
                {
                    playerPersonalDetails.emailId = jsonData["emailId"].ToString();
                }
                if (jsonData["mobileNo"] != null)
                {
                    playerPersonalDetails.mobileNo = jsonData["mobileNo"].ToString();
                }
                if (jsonData["password"] != null)
                {
                    playerPersonalDetails.password = jsonData["password"].ToString();
                }
                if (jsonData["referralCode"] != null)
                {
                    playerPersonalDetails.referralCode = jsonData["referralCode"].ToString();
                }
                if (jsonData["socialId"] != null)
                {
                    playerPersonalDetails.socialId = jsonData["socialId"].ToString();
                }
                if (jsonData["coins"] != null)
                {
                    playerPersonalDetails.coins = jsonData["coins"].ToString();
                }
                if (jsonData["bonus"] != null)
                {
                    playerPersonalDetails.bonus = jsonData["bonus"].ToString();
                }
                if (jsonData["winWallet"] != null)
                {
                    playerPersonalDetails.winWallet = jsonData["winWallet"].ToString();
                }
                if (jsonData["mainWallet"] != null)
                {
                    playerPersonalDetails.mainWallet = jsonData["mainWallet"].ToString();
                }
                if (jsonData["isKycApproved"] != null)
                {
                    // Becomes true only when the stored value equals true, and any other present
                    // value sets it to false.
                    playerPersonalDetails.isKycApproved = jsonData["isKycApproved"].Equals(true);
                }
                if (jsonData["isMobileVerified"] != null)
                {
                    playerPersonalDetails.isMobileVerified = jsonData["isMobileVerified"].Equals(true);
                }                
                // loginType is stored as a number in text form, so "2" becomes (LoginType)2. An
                // empty string keeps phone, while non-numeric text makes int.Parse throw.
                if (jsonData["loginType"] != null && jsonData["loginType"].ToString().Length>0)
                {
                    playerPersonalDetails.loginType = (LoginType)int.Parse(jsonData["loginType"].ToString());
                }
            }
            return playerPersonalDetails;
        }
        public static PlayerProgressData GetPlayerProgressData(string jsonData = "")
        {
            PlayerProgressData playerProgressData = new PlayerProgressData();
            // The table has one row per GameMode member with four counters each, and its size
            // comes from the enum, so adding a mode adds a row.
            int modesCount = System.Enum.GetNames(typeof(GameMode)).Length;
            playerProgressData.winMatches = new int[modesCount, 4];

            playerProgressData.socialId = "";
            playerProgressData.profilePicture = "user";
            playerProgressData.winMatches = new int[modesCount, 4];
            for (int i = 0; i < modesCount; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    playerProgressData.winMatches[i, j] = 0;
                }
            }
            // A non-empty argument is parsed as given, and an empty one falls back to the copy
            // stored in PlayerPrefs.
            if (jsonData.Length <= 0)
            {
                jsonData = GetString(PrefsKey.PlayerProgressData);
            }
            if (jsonData.Length > 0)
            {
                LitJson.JsonData newJsonData = LitJson.JsonMapper.ToObject(jsonData);
                if (newJsonData["profilePicture"] != null)
                {
                    playerProgressData.profilePicture = newJsonData["profilePicture"].ToString();
                }
                else
                {
                    // Absent fields restore the same defaults set above, so a partial JSON record
                    // still yields a complete object.
                    playerProgressData.profilePicture = "user";
                }
                if (newJsonData["socialId"] != null)
                {
                    playerProgressData.socialId = newJsonData["socialId"].ToString();
                }
                else
                {
                    playerProgressData.socialId = "";
                }
                if (newJsonData["winMatches"] != null)
                {
                    // winMatches is a flat JSON array read row by row, with winMatches[i, j]
                    // taking element i*4 + j; for example, [1, 2] comes from element 6. The array
                    // needs at least modesCount*4 entries, and each one must parse as an integer.
                    int count = 0;
                    for (int i = 0; i < modesCount; i++)
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            playerProgressData.winMatches[i, j] = int.Parse(newJsonData["winMatches"][count].ToString());
                            count++;
                        }
                    }
                }
            }
            return playerProgressData;
        }
        public static SettingsData GetSettingsData()
        {
            SettingsData settingsData = new SettingsData();
            string data = GetString(PrefsKey.SettingsData);
            // Music and sound effects default to on, and the other flags keep SettingsData's
            // initial values unless the JSON sets them.
            settingsData.isMusicOn = settingsData.isSfxOn = true;
            if (data.Length > 0)
            {
                LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(data);
                if (jsonData["isMusicOn"] != null)
                {
                    settingsData.isMusicOn = jsonData["isMusicOn"].Equals(true);
                }
                if (jsonData["isSfxOn"] != null)
                {
                    settingsData.isSfxOn = jsonData["isSfxOn"].Equals(true);
                }
                if (jsonData["notification"] != null)
                {
                    settingsData.notification = jsonData["notification"].Equals(true);
                }
                if (jsonData["vibration"] != null)
                {
                    settingsData.vibration = jsonData["vibration"].Equals(true);
                }
                if (jsonData["gameChat"] != null)
                {
                    settingsData.gameChat = jsonData["gameChat"].Equals(true);
                }
                
                if (jsonData["FriendsNotification"] != null)
                {
                    settingsData.FriendsNotification = jsonData["FriendsNotification"].Equals(true);
                }
                if (jsonData["BuddyRequest"] != null)
                {
                    settingsData.BuddyRequest = jsonData["BuddyRequest"].Equals(true);
                }
                if (jsonData["OnlineStatus"] != null)
                {
                    settingsData.OnlineStatus = jsonData["OnlineStatus"].Equals(true);
                }
            }
            return settingsData;
        }
    }
}
