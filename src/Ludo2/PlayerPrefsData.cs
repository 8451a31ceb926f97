/*
 * Stores and loads the app's local data through Unity PlayerPrefs, keyed by the name of each
 * PrefsKey member. The save methods flush to disk after every write. The Get* readers each fill an
 * object with defaults first, then overwrite only the fields found in a JSON string stored under
 * one key. Because keys come from enum names, renaming a PrefsKey member makes its earlier saved
 * value unreachable.
 */
using UnityEngine;
using LitJson;
namespace Ludo2
{
    public class PlayerPrefsData : MonoBehaviour
    {
        public static void  SaveData(PrefsKey prefsKey, string data)
        {
            Debug.Log("pref savedata = " + prefsKey);
            // The enum member's name, not its numeric value, is the storage key.
            PlayerPrefs.SetString(prefsKey.ToString(), data);
            // Flushing here means each single write is persisted right away, without waiting for
            // application quit.
            SaveAll();
        }

        public static void SaveData(PrefsKey prefsKey, int data)
        {
            Debug.Log("pref savedataint = " + data);
            PlayerPrefs.SetInt(prefsKey.ToString(), data);
            SaveAll();
        }

        public static string GetString(PrefsKey prefsKey, string deraultValue = "")
        {
            // The default is returned when the key has never been saved, so readers can test the
            // result's length for "nothing stored".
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
            // Every field gets a default first, so an empty or missing record still yields a
            // usable guest profile.
            PlayerPersonalDetails personalDetails = new PlayerPersonalDetails();
            string jsonData = GetString(PrefsKey.PersonalDetails);
            Debug.Log("pref data length = " + jsonData.Length);
            personalDetails.userId = "";
            personalDetails.userName = "Guest";
            personalDetails.emailId = "";
            personalDetails.mobileNo = "";
            personalDetails.password = "";
            personalDetails.referralCode = "";
            personalDetails.socialId = "";
            personalDetails.coins = "000";
            personalDetails.bonus = "000";
            personalDetails.winWallet = "000";
            personalDetails.mainWallet = "000";
            personalDetails.isKycApproved = personalDetails.isMobileVerified = false;
            personalDetails.loginType = LoginType.phone;

            // An empty string means nothing was stored, and the defaults above are returned
            // unchanged.
            if (jsonData.Length > 0)
            {
                JsonData data = JsonMapper.ToObject(jsonData);
					// The stored userId is replaced by the global USER_ID before it is read, so
					// the result's userId comes from that global rather than from saved data.
					data["userId"] = global::GlobalGameManager.USER_ID;
                // Each null check skips a key whose stored value is JSON null, which leaves that
                // field at its default.
                if (data["userId"] != null)
                    personalDetails.userId = data["userId"].ToString();

                if (data["userName"] != null)
                    personalDetails.userName = data["userName"].ToString();

                if (data["emailId"] != null)
                    personalDetails.emailId = data["emailId"].ToString();

                if (data["mobileNo"] != null)
                    personalDetails.mobileNo = data["mobileNo"].ToString();

                if (data["password"] != null)
                    personalDetails.password = data["password"].ToString();

                if (data["referralCode"] != null)
                    personalDetails.referralCode = data["referralCode"].ToString();

                if (data["socialId"] != null)
                    personalDetails.socialId = data["socialId"].ToString();

                if (data["winWallet"] != null)
                    personalDetails.winWallet = data["winWallet"].ToString();

                if (data["mainWallet"] != null)
                    personalDetails.mainWallet = data["mainWallet"].ToString();


                // The login type is set to phone whether or not anything was stored.
                personalDetails.loginType = LoginType.phone;
            }

            return personalDetails;
        }
        public static MatchDetails GetMatchDetails()
        {
            // Defaults describe an offline two-player match with blue as the chosen colour.
            MatchDetails matchDetails = new MatchDetails();
            matchDetails.roomId = "";
            matchDetails.tableId = "";
            matchDetails.entryAmount = "0";
            matchDetails.winnigAmount = "0";
            matchDetails.numberOfPlayers =2;
            matchDetails.isQuickMode = false;
            matchDetails.isRoomCreator = false;
            matchDetails.gameMode = GameMode.OFFLINE;
            matchDetails.userChoosenColor = BoardColors.BLUE;

            string jsonData = GetString(PrefsKey.MatchDetails);
            if (jsonData.Length > 0)
            {
                JsonData data = JsonMapper.ToObject(jsonData);

                if (data["roomId"] != null)
                    matchDetails.roomId = data["roomId"].ToString();

                if (data["tableId"] != null)
                    matchDetails.tableId = data["tableId"].ToString();

                if (data["numberOfPlayers"] != null)
                    matchDetails.numberOfPlayers = int.Parse(data["numberOfPlayers"].ToString());


                if (data["isQuickMode"] != null)
                    matchDetails.isQuickMode = data["isQuickMode"].Equals(true);

                if (data["isRoomCreator"] != null)
                    matchDetails.isRoomCreator = data["isRoomCreator"].Equals(true);

                // Enums are stored as integer text, so "2" becomes (GameMode)2. Empty text is
                // skipped. The cast does not check range, so an unknown number still produces an
                // enum value.
                if (data["gameMode"] != null && data["gameMode"].ToString().Length > 0)
                    matchDetails.gameMode = (GameMode)(int.Parse(data["gameMode"].ToString()));

                if (data["userChoosenColor"] != null && data["userChoosenColor"].ToString().Length > 0)
                    matchDetails.userChoosenColor = (BoardColors)(int.Parse(data["userChoosenColor"].ToString()));
            }

            return matchDetails;
        }
        public static PlayerProgressData GetPlayerProgressData( string jsonData = "")
        {
            PlayerProgressData playerProgressData = new PlayerProgressData();
            // The grid has one row per GameMode member and four columns.
            int gameModeTotalCount = System.Enum.GetNames(typeof(GameMode)).Length;
            playerProgressData.winMatches = new int[gameModeTotalCount, 4];
            playerProgressData.socialId = "";
            playerProgressData.profilePicture = "user";
            playerProgressData.winMatches = new int[gameModeTotalCount, 4];
            for (int i = 0; i < gameModeTotalCount; i++)
            {
                for (int j = 0; j < 4; j++)
                    playerProgressData.winMatches[i, j] = 0;
            }

            // A caller-supplied JSON string takes precedence. Only an empty argument falls back to
            // the saved progress record.
            if (jsonData.Length <= 0)
                jsonData = GetString(PrefsKey.PlayerProgressData, "");
            if (jsonData.Length > 0)
            {
                JsonData data = JsonMapper.ToObject(jsonData);

                if (data["profilePicture"] != null)
                    playerProgressData.profilePicture = data["profilePicture"].ToString();
                else
                    playerProgressData.profilePicture ="user";

                if (data["socialId"] != null)
                    playerProgressData.socialId = data["socialId"].ToString();
                else
                    playerProgressData.socialId = "";

                if (data["winMatches"] != null)
                {
                    int count = 0;
                    // winMatches is stored as a flat JSON array in row-major order, so count
                    // equals i*4+j. With three game modes, cell [1,2] reads element 6. The array
                    // therefore needs at least gameModeTotalCount*4 entries.
                    for (int i = 0; i < gameModeTotalCount; i++)
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            playerProgressData.winMatches[i, j] = int.Parse(data["winMatches"][count].ToString());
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
            string jsonData = GetString(PrefsKey.SettingsData, "");
            // Music and sound effects default to on. The other flags keep whatever a new
            // SettingsData gives them unless they are stored.
            settingsData.isMusicOn = settingsData.isSfxOn = true;
            if (jsonData.Length > 0)
            {
                JsonData data = JsonMapper.ToObject(jsonData);

                if (data["isMusicOn"] != null)
                    settingsData.isMusicOn = data["isMusicOn"].Equals(true);

                if (data["isSfxOn"] != null)
                    settingsData.isSfxOn = data["isSfxOn"].Equals(true);

                if (data["notification"] != null)
                    settingsData.notification = data["notification"].Equals(true);

                if (data["vibration"] != null)
                    settingsData.vibration = data["vibration"].Equals(true);

                if (data["gameChat"] != null)
                    settingsData.gameChat = data["gameChat"].Equals(true);

                if (data["FriendsNotification"] != null)
                    settingsData.FriendsNotification = data["FriendsNotification"].Equals(true);

                if (data["BuddyRequest"] != null)
                    settingsData.BuddyRequest = data["BuddyRequest"].Equals(true);
                if (data["OnlineStatus"] != null)
                    settingsData.OnlineStatus = data["OnlineStatus"].Equals(true);
            }

            return settingsData;
        }
    }
}
