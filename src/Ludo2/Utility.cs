/*
 * Static helpers for form validation, number and time formatting, player level calculation, a
 * reversible numeric text encoding, texture copying and order id generation. The validators check
 * only length and character classes, and a null argument throws at the first Length access.
 * GetUserLevel, GetTotalWinMatches and GetTotalLoseMatches all read the same two-dimensional match
 * table, indexed by row and column. GetOrderId builds on the current player's id and pads it with
 * random characters through GetCharacterAtIndex.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

namespace Ludo2
{
    public class Utility : MonoBehaviour
    {
        // Aadhaar Number Validation
        public static bool IsValidAdharNo(string enteredText)
        {
            // Only exactly 12 characters pass, and each must satisfy char.IsDigit, which also
            // accepts non-ASCII decimal digits.
            if (enteredText.Length < 12 || enteredText.Length > 12)
            {
                return false;
            }
            for (int i = 0; i < enteredText.Length; i++)
            {
                if (!char.IsDigit(enteredText[i]))
                {
                    return false;
                }
            }
            return true;
        }
        // Aadhaar Name Validation
        public static bool IsValidAadhaarName(string enteredText)
        {
            // Only the count is checked: any six characters pass, spaces included.
            if (enteredText.Length < 6)
            {
                return false;
            }
            return true;
        }

        // Pan Name Validation
        public static bool IsValidPanName(string enteredText)
        {
            if (enteredText.Length < 6)
            {
                return false;
            }
            return true;
        }
        // PancardNo Validation
        public static bool IsValidPanNo(string enteredText)
        {
            // The patterns are not anchored, so each only has to occur somewhere in the text.
            // Together with the exact length of 10 checked below, "ABCDE1234F" passes, and so does
            // any 10-character text that contains five letters in a row and four digits in a row.
            Regex regex = new Regex("[a-zA-Z]{5}");
            Regex regex2 = new Regex("[0-9]{4}");
            Regex regex3 = new Regex("[a-zA-Z]{1}");

            if (!regex.IsMatch(enteredText))
            {
                return false;
            }
            else if (!regex2.IsMatch(enteredText))
            {
                return false;
            }
            else if (!regex3.IsMatch(enteredText))
            {
                return false;
            }

            // This runs after the pattern tests, so a longer text that contains the patterns still
            // fails here.
            if (enteredText.Length < 10 || enteredText.Length > 10)
            {
                return false;
            }
            return true;
        }
        // Account No Validation
        public static bool IsValidAccountNo(string enteredText)
        {
            // Needs six or more characters, all digits, with no upper bound.
            if (enteredText.Length < 6)
            {
                return false;
            }
            for (int i = 0; i < enteredText.Length; i++)
            {
                if (!char.IsDigit(enteredText[i]))
                {
                    return false;
                }
            }
            return true;
        }
        //Account Holder Name Validation
        public static bool IsValidAccountHolderName(string enteredText)
        {
            if (enteredText.Length < 6)
            {
                return false;
            }
            return true;
        }

        // IFSC Validation
        public static bool IsValidIFSC(string enteredText)
        {
            // Only the length is checked, from 6 to 11 characters; the content can be anything.
            if (enteredText.Length < 6 || enteredText.Length > 11)
            {
                return false;
            }
            return true;
        }

        // BankName Validation
        public static bool IsValidBannkName(string enteredText)
        {
            if (enteredText.Length < 1)
            {
                return false;
            }
            return true;
        }
        // BankAddress Validation
        public static bool IsValidbankAddress(string enteredText)
        {
            if (enteredText.Length < 5)
            {
                return false;
            }
            return true;
        }
        // Field Validation
        public static bool IsValidPassword(string enteredText)
        {
            if (enteredText.Length < 3)
            {
                return false;
            }
            return true;
        }
        // Field Validation
        public static bool IsValidUserName(string enteredText)
        {
            // Rejects only the empty string.
            if (enteredText.Length <= 0)
            {
                return false;
            }
            return true;
        }
        // Mobile No Validation
        public static bool IsValidMobileNo(string enteredText)
        {
            // Needs exactly ten digits, so a leading "+", spaces or a country code fail.
            if (enteredText.Length < 10 || enteredText.Length > 10)
            {
                return false;
            }
            for (int i = 0; i < enteredText.Length; i++)
            {
                if (!char.IsDigit(enteredText[i]))
                {
                    return false;
                }
            }
            return true;
        }
        //// Email Id validation
        public static bool IsValidEmailId(string enteredText)
        {
            // Splitting on '@' must give exactly two parts, so a text with no '@' or with several
            // fails.
            string[] email = enteredText.Split('@');
            if (email.Length != 2)
            {
                return false;
            }
            if (email[0].Length == 0)
            {
                return false;
            }
            if (email[1].Length < 6)
            {
                return false;
            }
            if (!email[1].Contains("."))
            {
                return false;
            }
            if (!(char.IsLetter(email[0][0])))
            {
                return false;
            }
            string str = enteredText;
            // Every character, '@' included, must be a letter, a digit, '_' or '.'. char.IsLetter
            // and char.IsNumber accept any Unicode letter or number, not only ASCII.
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if (!(char.IsLetter(c) || char.IsNumber(c) || c == '_' || c == '.' || c == '@'))
                {
                    return false;
                }
            }
            if (enteredText.Contains("..") || enteredText.Contains(".@") || enteredText.Contains("@.") || enteredText.Contains("._."))
            {
                return false;
            }
            if (enteredText.EndsWith("."))
            {
                return false;
            }
            return true;
        }
          /// <summary>
        /// Parse float value into string to convert into two numeric point
        /// </summary>
        /// <param name="valueToParse"></param>
        /// <returns></returns>
        public static string ParseFloatIntoString(float valueToParse)
        {
            // "0.00" rounds to two places and pads with zeros, so 3.456 gives "3.46" and 5 gives
            // "5.00". The decimal separator follows the current culture.
            return valueToParse.ToString("0.00");
        }

        public static string ParseFloatIntoString(double valueToParse)
        {
            return valueToParse.ToString("0.00");
        }

        /// <summary>
        /// Get userLevel By win and lose combination
        /// output = 0 index will be user level and 1 index will be progressBarFill
        /// </summary>
        public static float[] GetUserLevel(PlayerProgressData playerProgressData)
        {
            //25 win match is equal to one level
            float totalMatchesToLevelUp = 25.0f;
            // Compute player wins
            float playerWins = playerProgressData.winMatches[1, 0] * 5 + playerProgressData.winMatches[1, 1] * 4 + playerProgressData.winMatches[1, 2] * 3 + playerProgressData.winMatches[1, 3] * 3;
            // Rows 1 and 2 of winMatches are weighted 5/4/3/3 across columns 0 to 3, and row 4 is
            // weighted 8/7/5/5. Rows 0 and 3 only add halves and quarters. For example, one entry
            // in [4,0] and two in [1,1] give 8 + 8 = 16 points.
            playerWins += playerProgressData.winMatches[4, 0] * 8 + playerProgressData.winMatches[4, 1] * 7 + playerProgressData.winMatches[4, 2] * 5 + playerProgressData.winMatches[4, 3] * 5;
            playerWins += playerProgressData.winMatches[2, 0] * 5 + playerProgressData.winMatches[2, 1] * 4 + playerProgressData.winMatches[2, 2] * 3 + playerProgressData.winMatches[2, 3] * 3;
            playerWins += playerProgressData.winMatches[0, 0] / 2 + playerProgressData.winMatches[0, 1] / 2 + playerProgressData.winMatches[0, 2] / 4 + playerProgressData.winMatches[0, 3] / 4;
            playerWins += playerProgressData.winMatches[3, 0] / 2 + playerProgressData.winMatches[3, 1] / 2 + playerProgressData.winMatches[3, 2] / 4 + playerProgressData.winMatches[3, 3] / 4;

            bool isLoopComplete = false;
            //0 level is igonre
            int levelCount = 1;
            float[] userLevelInfo = new float[2];
            int safeInLoopBreaker = 0;
            int safeInLoopBreakerMax = 100;
            // Each pass removes 25 points and adds a level. With 60 points the level goes 1 to 2
            // (35 left), then to 3 (10 left), then stops, returning {3, 0.4}.
            while (!isLoopComplete)
            {
                ///check player wins is grater than the totalMatchesToLevelUp or not
                if (playerWins >= totalMatchesToLevelUp)
                {
                    //Level up and reduce the match count
                    levelCount++;
                    playerWins -= totalMatchesToLevelUp;
                }
                else
                {
                    //Level up process completed
                    isLoopComplete = true;
                }
                // After 100 passes the loop ends even if 25 or more points remain, so the fill
                // value can then be above 1.
                safeInLoopBreaker++;
                if(safeInLoopBreaker >= safeInLoopBreakerMax)
                {
                    Debug.LogError("Loop going in infinite loop GetUserLevel.while ");
                    isLoopComplete = true;
                    break;
                }
            }

            // The level starts at 1, so fewer than 25 points gives level 1 with a fill between 0
            // and 1.
            userLevelInfo[0] = levelCount;
            //give the angle to the image to fill the progressbar
            userLevelInfo[1] = playerWins / totalMatchesToLevelUp;

            return userLevelInfo;
        }

        public static DateTime ParseTime(string dateInString,string timeInString)
        {
            // DateTime.Parse reads the date with the current culture and throws on text it cannot
            // parse.
            DateTime tempDate = System.DateTime.Parse(dateInString);
            string[] integerValueOfTime = timeInString.Split(':');

            // "10:30:15" adds 10 h 30 min 15 s to the date. Parts past the third are ignored, and
            // a non-numeric part makes int.Parse throw.
            if(integerValueOfTime.Length >= 3)
            {
                TimeSpan tempTimeWithSecondsAndMinutes = new TimeSpan(int.Parse(integerValueOfTime[0]), int.Parse(integerValueOfTime[1]), int.Parse(integerValueOfTime[2]));
                return tempDate.Add(tempTimeWithSecondsAndMinutes);
            }
            
            Debug.Log("Format exception found time is in not in correct format = " + timeInString );
            // With fewer than three time parts, the parsed date is returned without any time
            // added.
            return tempDate;
        }

        //get the total win with all type
        public static int GetTotalWinMatches(int[,] winMatches)
        {
            int totalWinMatch = 0;
            // Wins are columns 0 and 1 of rows 1, 2 and 4 only, with no weighting, unlike
            // GetUserLevel.
            totalWinMatch += winMatches[1, 0];
            totalWinMatch += winMatches[2, 0];
            totalWinMatch += winMatches[4, 0];
            totalWinMatch += winMatches[1, 1];
            totalWinMatch += winMatches[2, 1];
            totalWinMatch += winMatches[4, 1];

            return totalWinMatch;
        }

        //get the total lose with all type
        public static int GetTotalLoseMatches(int[,] winMatches)
        {
             int totalLoseMatch = 0;
            // Losses are columns 2 and 3 of the same rows 1, 2 and 4; rows 0 and 3 are in neither
            // total.
            totalLoseMatch += winMatches[1, 2];
            totalLoseMatch += winMatches[2, 2];
            totalLoseMatch += winMatches[4, 2];
            totalLoseMatch += winMatches[1, 3];
            totalLoseMatch += winMatches[2, 3];
            totalLoseMatch += winMatches[4, 3];

            return totalLoseMatch;
        }

        #region ENCODING_DECODING_METHODS

        //Encode the data with encoding key
        public static string EncodeData(string dataToEncode, int encodingKey)
        {
            if (dataToEncode.Length < 0)
                return "";
            
            string tempEncodedString = "";
            // Each character becomes its code plus the key, followed by '_'. "AB" with key 3 gives
            // "68_69_", so the output always ends with '_'.
            for (int i = 0; i < dataToEncode.Length; i++)
            {
                int asciiValue = Convert.ToInt32(dataToEncode[i]);
                asciiValue += encodingKey;
                tempEncodedString = tempEncodedString + asciiValue + "_";
            }
            return tempEncodedString;
        }

        //Decode the data with decoding key
        public static string DecodeData(string dataToDecode, int decodingKey)
        {
            if (dataToDecode.Length < 0)
                return "";
            
            // The trailing '_' from EncodeData leaves an empty last part, which the length check
            // skips. Decoding with the same key restores the text, and any non-numeric part makes
            // int.Parse throw.
            string[] encodedArray = dataToDecode.Split('_');
            string tempDecodedString = "";
            for (int i = 0; i < encodedArray.Length; i++)
            {
                if (encodedArray[i].Length > 0)
                {
                    int asciiValue = int.Parse(encodedArray[i]);
                    asciiValue -= decodingKey;
                    tempDecodedString = tempDecodedString + ((char)asciiValue).ToString();
                }
            }
            
            return tempDecodedString;
        }
        #endregion

        /// <summary>
        /// make the duplicate texture
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static Texture2D DuplicateTexture(Texture2D source)
        {
            // A temporary render texture is requested at the source size, with linear read-write
            // so that no color conversion is applied while copying.
            RenderTexture renderTex = RenderTexture.GetTemporary(
                        source.width,
                        source.height,
                        0,
                        RenderTextureFormat.Default,
                        RenderTextureReadWrite.Linear);

            Graphics.Blit(source, renderTex);
            RenderTexture previous = RenderTexture.active;
            // ReadPixels copies from the active render texture, so the blitted copy is made active
            // first. The previous target is restored afterwards, and the temporary texture is
            // released back to the pool.
            RenderTexture.active = renderTex;
            Texture2D readableTexture = new Texture2D(source.width, source.height);
            // The result is a new CPU-side copy that can be read, whatever the source's own read
            // settings are.
            readableTexture.ReadPixels(new Rect(0, 0, renderTex.width, renderTex.height), 0, 0);
            readableTexture.Apply();
            RenderTexture.active = previous;
            RenderTexture.ReleaseTemporary(renderTex);
            return readableTexture;
        }

        /// <summary>
        /// Generate order id with char limit
        /// </summary>
        /// <returns></returns>
        public static string GetOrderId(string prefixName, int charLimit = -1)
        {
            string orderCode = "";
            // GlobalGameManager and the player's details must exist before this runs, since the
            // prefix is joined directly to the user id.
            orderCode = prefixName + GlobalGameManager.instance.GetPlayerPersonalDetails().userId;

            // With the default limit of -1, this count is negative, no branch adds anything, and
            // the result is just prefix plus user id.
            int charCountToAdd = charLimit - orderCode.Length;
            //Check if orderId length is exceeding the char limit

            if (charLimit >= 0 && charCountToAdd < -1 && orderCode.Length >= 7)
            {
                // Keeps the six characters that end one before the last one. "ORD12345678" with
                // limit 8 becomes "234567", which then gets two random letters. A code only one
                // character over the limit is left as it is.
                orderCode = orderCode.Substring(orderCode.Length - 7, 6);
                charCountToAdd = charLimit - orderCode.Length;
            }
            //Reduce 2 for numeric part
            int charsToBeAddWithoutNumeric = charCountToAdd - 2;
            // With room for more than two extra characters, two random digits come first and then
            // letters. "ORD42" with limit 12 gets 2 digits and 5 letters, reaching 12 characters.
            if (charsToBeAddWithoutNumeric > 0)
            {
                for (int i = 0; i < 2; i++)
                {
                    orderCode = orderCode + UnityEngine.Random.Range(0, 10);
                }
                for (int i = 0; i < charsToBeAddWithoutNumeric; i++)
                {
                    orderCode = orderCode + GetCharacterAtIndex(UnityEngine.Random.Range(0, 26)); ;
                }
            }
            else//Numeric filler is not included so will add only characters
            {
                // When only one or two characters fit, they are all letters and no digits are
                // added; a zero or negative count adds nothing.
                for (int i = 0; i < charCountToAdd; i++)
                {
                    orderCode = orderCode + GetCharacterAtIndex(UnityEngine.Random.Range(0, 26)); ;
                }
            }
            return orderCode;
        }

        /// <summary>
        /// Callers here pass 0 to 25. Any index not listed among the cases, including negative
        /// ones, returns 'z'.
        /// </summary>
        private static char GetCharacterAtIndex(int index)
        {
            switch (index)
            {
                case 0:
                    return 'a';
                case 1:
                    return 'b';
                case 2:
                    return 'c';
                case 3:
                    return 'd';
                case 4:
                    return 'e';
                case 5:
                    return 'f';
                case 6:
                    return 'g';
                case 7:
                    return 'h';
                case 8:
                    return 'i';
                case 9:
                    return 'j';
                case 10:
                    return 'k';
                case 11:
                    return 'l';
                case 12:
                    return 'm';
                case 13:
                    return 'n';
                case 14:
                    return 'o';
                case 15:
                    return 'p';
                case 16:
                    return 'q';
                case 17:
                    return 'r';
                case 18:
                    return 's';
                case 19:
                    return 't';
                case 20:
                    return 'u';
                case 21:
                    return 'v';
                case 22:
                    return 'x';
                case 23:
                    return 'y';
                default:
                    return 'z';
            }
        }
    }
}
