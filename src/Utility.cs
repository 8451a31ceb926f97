/*
 * Stateless static helpers: amount padding and formatting, a reversible number encoding of text, a
 * readable texture copy, room and order identifiers, a player level from match history, and checks
 * on form input. GetHeading and GetRoomId read the global game manager's current room and mode,
 * and the socket controller's round number, at call time, so they need a room to be set first.
 */
using System;
using UnityEngine;
using System.Text.RegularExpressions;

public class Utility : MonoBehaviour {

    const int MINIMUM_COIN_TEXT_LENGTH = 3;

    /// <summary>
    /// Left-pads with zeros up to MINIMUM_COIN_TEXT_LENGTH: "5" gives "005", and "1234" is returned
    /// unchanged.
    /// </summary>
    public static string ConvertAmountText(string enteredText) {
        string resultText = "";
        if (enteredText.Length < MINIMUM_COIN_TEXT_LENGTH) {
            for (int i = 0; i < (MINIMUM_COIN_TEXT_LENGTH - enteredText.Length); i++) {
                resultText += "0";
            }
        }
        return resultText + enteredText;
    }

    /// <summary>
    /// Reverses EncodeData when given the same key: "70_71_" with key 5 gives 65 and 66, so "AB".
    /// The empty piece after the trailing '_' is skipped by the length check, and a non-numeric
    /// piece makes int.Parse throw.
    /// </summary>
    public static string DecodeData(string dataToDecode, int decodingKey) {
        if (dataToDecode.Length < 0) {
            return "";
        }

        String[] elements = dataToDecode.Split(new char[] { '_' });
        string result = "";

        for (int j = 0; j < elements.Length; j++) {
            if (elements[j].Length > 0) {
                char intToCharacterValue = (char)(int.Parse(elements[j])-decodingKey);
                result += intToCharacterValue.ToString();
            }
        }
        return result;
    }

    /// <summary>
    /// Rounds to two fixed decimals rather than cutting them: "3.14159" gives "3.14" and "2" gives
    /// "2.00". Parsing uses the current culture.
    /// </summary>
    public static string DeleteDecimals(string num) {
        return float.Parse(num).ToString("0.00");
    }

    /// <summary>
    /// Gives a CPU-readable copy, even of a non-readable texture, by blitting it to a temporary
    /// render texture and reading the pixels back.
    /// </summary>
    public static Texture2D DuplicateTexture(Texture2D source) {
        RenderTexture renderTex = RenderTexture.GetTemporary(
                    source.width,
                    source.height,
                    0,
                    RenderTextureFormat.ARGBHalf,
                    RenderTextureReadWrite.sRGB);

        Graphics.Blit(source, renderTex);
        RenderTexture previous = RenderTexture.active;
        // ReadPixels reads from the active render texture, so the previous one must be restored
        // before the temporary is released.
        RenderTexture.active = renderTex;

        Texture2D readableText = new Texture2D(source.width, source.height);
        readableText.ReadPixels(new Rect(0, 0, renderTex.width, renderTex.height), 0, 0);
        readableText.Apply();

        RenderTexture.active = previous;
        RenderTexture.ReleaseTemporary(renderTex);
        return readableText;
    }

    /// <summary>
    /// Writes each character's code plus the key, then '_': "AB" with key 1 gives "66_67_".
    /// </summary>
    public static string EncodeData(string dataToEncode, int encodingKey) {
        if (dataToEncode.Length < 0) {
            return "";
        }

        string s = "";
        for (int i = 0; i < dataToEncode.Length; i++) {
            int charToNumberValue = Convert.ToInt32(dataToEncode[i]);
            charToNumberValue += encodingKey;
            s = s + charToNumberValue + "_";
        }
        return s;
    }

    /// <summary>
    /// Unknown game types are logged and fall back to "Points".
    /// </summary>
    public static string GetHeading() {
        switch (GlobalGameManager.instance.GetRoomDetails().gameType) {
            case GameType.POINT: return "Points";
            case GameType.BEST_OF: return "BestOf" + "-" + GlobalGameManager.instance.GetRoomDetails().gameOrPoint;
            case GameType.POOL: return "Pool" + "-" + GlobalGameManager.instance.GetRoomDetails().gameOrPoint;
            default: Debug.LogError("Unhadled event name found while getting headning in Utility = " + GlobalGameManager.instance.GetRoomDetails().gameType);
                return "Points";
        }
    }

    /// <summary>
    /// The date parts are not zero-padded, so the length of the result varies. Random.Range with
    /// ints excludes its maximum, which gives 1 to 9999.
    /// </summary>
    public static string GetOrderId() {
        return "" + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second + GlobalGameManager.USER_ID+UnityEngine.Random.Range(1,10000);
    }

    public static string GetRoomId(string serverGivenId,bool isGetGameMode = false) {
        string roomIdText = serverGivenId;
        int maxLength = 4;
        // Outside friends mode, "1" plus zeros plus the id make four characters: "7" gives "1007"
        // and "42" gives "1042". In friends mode, "7" gives "PVT-7". Ids of four or more
        // characters are kept as given.
        if (serverGivenId.Length < maxLength) {
            if (GlobalGameManager.instance.GetGameMode() != GameMode.PLAY_WITH_FRIENDS) {
                roomIdText = "1";
                for (int i = 0; i < (maxLength - serverGivenId.Length)-1; i++) {
                    roomIdText += "0";
                }
                roomIdText += serverGivenId;
            }
            else {
                roomIdText = "PVT-" + serverGivenId;
            }
        }

        // Point rooms get no round suffix. A pool room outside friends mode with gameOrPoint 101,
        // id "42" and round 3 gives "Pool-101   1042-3".
        if (isGetGameMode) {
            if (GlobalGameManager.instance.GetRoomDetails().gameType == GameType.POINT) {
                return GetHeading() + "   " + roomIdText;
            }
            return GetHeading() + "   " + roomIdText + "-" + SocketController.instance.GetRoundNo();
        }
        else {
            if (GlobalGameManager.instance.GetRoomDetails().gameType == GameType.POINT) {
                return roomIdText;
            }
            return roomIdText + "-" + SocketController.instance.GetRoundNo();
        }
    }

    /// <summary>
    /// Progress is 2 × wins + matches for each entry, and totalMatches needs at least as many
    /// entries as winMatches.
    /// </summary>
    public static int[] GetUserLevel(PlayerProgressData playerProgressData) {
        int totalProgress = 0;
        for (int i = 0; i < playerProgressData.winMatches.Length; i++) {
            totalProgress += playerProgressData.winMatches[i] * 2 + playerProgressData.totalMatches[i];
        }

        bool levelFound = false;
        int startNumber = 10;
        int levelIndex = 1;
        // Thresholds double from 10: progress 25 passes 10 and 20 but not 40, so the result is {3,
        // 25, 40}. The last value is the next level's threshold.
        while (!levelFound) {
            if (totalProgress < startNumber) {
                levelFound = true;
            }
            else {
                levelIndex++;
                startNumber = startNumber * 2;
            }
        }
        return new int[] { levelIndex, totalProgress, startNumber };
    }

    public static bool IsValidAccountHolderName(string enteredText) {
        if (enteredText.Length < 6) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Char.IsDigit also accepts non-ASCII Unicode decimal digits.
    /// </summary>
    public static bool IsValidAccountNo(string enteredText) {
        if (enteredText.Length < 6) {
            return false;
        }
        for (int i = 0; i < enteredText.Length; i++) {
            if (!Char.IsDigit(enteredText[i])) {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Needs exactly 12 characters, all of them digits.
    /// </summary>
    public static bool IsValidAdharNo(string enteredText)
    {
        if (enteredText.Length < 12 || enteredText.Length>12)
        {
            return false;
        }
        for (int i = 0; i < enteredText.Length; i++)
        {
            if (!Char.IsDigit(enteredText[i]))
            {
                return false;
            }
        }

        return true;
    }
    public static bool IsValidbankAddress(string enteredText)
    {
        if (enteredText.Length < 5)
        {
            return false;
        }
        return true;
    }
    public static bool IsValidbankCity(string enteredText)
    {
        if (enteredText.Length < 3)
        {
            return false;
        }
        return true;
    }
    public static bool IsValidBannkName(string enteredText)
    {
        if (enteredText.Length < 1)
        {
            return false;
        }
        return true;
    }
    public static bool IsValidEmailId(string enteredText) {
        if (enteredText.Length < 3) {
            return false;
        }
        if (!enteredText.Contains("@")) {
            return false;
        }
        string[] splittedEntry = enteredText.Split(new char[] { '@' });
        if (splittedEntry.Length != 2) {
            return false;
        }
        if (splittedEntry[0].Length < 1) {
            return false;
        }
        if (splittedEntry[1].Length < 1) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Length 6 to 11 inclusive is the only check.
    /// </summary>
    public static bool IsValidIFSC(string enteredText)
    {
        if (enteredText.Length >= 6 && enteredText.Length <= 11)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The patterns are unanchored, so each run may appear anywhere in the text. With exactly ten
    /// characters, "ABCDE1234F" passes.
    /// </summary>
    public static bool IsValidPanNo(string enteredText) {
        Regex pattern_1 = new Regex(@"[a-zA-Z]{5}");
        Regex pattern_2 = new Regex(@"[0-9]{4}");
        Regex pattern_3 = new Regex(@"[a-zA-Z]{1}");

        if (!pattern_1.IsMatch(enteredText)) {
            return false;
        }
        if (!pattern_2.IsMatch(enteredText)) {
            return false;
        }
        if (!pattern_3.IsMatch(enteredText)) {
            return false;
        }
        if (enteredText.Length >= 10 && enteredText.Length <= 10) {
            return true;
        }
        return false;
    }

    public static bool IsValidPassword(string password) {
        if (password.Length < 6) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// A time with fewer than three colon parts, such as "14:05", leaves the parsed date unchanged.
    /// TimeSpan carries overflow, so "25:00:00" lands on the next day.
    /// </summary>
    public static DateTime ParseTime(string dateInString, string timeInString) {
        DateTime date = DateTime.Parse(dateInString);
        string[] times = timeInString.Split(new char[] { ':' });
        if (times.Length < 3) {
            Debug.Log("Format exception found time is in not in correct format = " + timeInString);
            return date;
        }

        TimeSpan ts = new TimeSpan(int.Parse(times[0]), int.Parse(times[1]), int.Parse(times[2]));
        return date.Add(ts);
    }
}
