/*
 * Fills a list with leaderboard rows fetched from the server for a day, week or month period.
 * Start and the three period buttons show the FetchingData overlay and mark the chosen button with
 * the y_btn sprite and the others with w_btn. They then start one coroutine, picked by
 * GlobalGameManager.is_referalleaderboard: the level-income list or the winner list. Each
 * coroutine sends a web request, parses the JSON with Newtonsoft and passes the rows to a matching
 * Spawn method. The Spawn method clears the container, instantiates playerPrefab per row, fills
 * its Amount, no and Header_ texts and removes the overlay. The serializable classes at the end
 * give the response shapes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Ludo2
{
    public class LeaderBoard : MonoBehaviour
    {
        /// <summary>
        /// Row template. Each spawn method looks up children named Amount, no and Header_ and reads
        /// their Text component, so the prefab must keep those names.
        /// </summary>
        public GameObject playerPrefab;
        /// <summary>
        /// Parent of all rows; the spawn methods clear its children before adding new ones.
        /// </summary>
        public Transform leadreBoardContainer;
        /// <summary>
        /// The three period buttons swap their sprite between y_btn for the selected period and
        /// w_btn for the others, both loaded from Resources.
        /// </summary>
        public Image day_btn;
        public Image month_btn;
        public Image week_btn;

        public Text header_txt;

        /// <summary>
        /// Requests referral totals for the given period, sent as a duration query string, and
        /// lists them through SpawnHistoryData__income_refer.
        /// </summary>
        public IEnumerator LeaderBoard_data_referral(string duration)
        {
            header_txt.text = "Refer LeaderBoard";
            Debug.Log("leaderbairad data api call satrt   =   " + GameConstant.GAME_URLS[20] + "      " + duration);
            WWWForm form = new WWWForm();
            form.AddField("userId", GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
            var request = UnityWebRequest.Get("http://admin.ludo-app.example:3001/leaderboardreferal?duration=" + duration);
            // The coroutine waits here until the request completes or fails.
            yield return request.SendWebRequest();
            Debug.Log("transaction responce = " + request.downloadHandler.text);
            // A failed request, or an empty or non-JSON body, removes the overlay and shows a
            // message instead of reading the data.
            LeaderBoardData_income_refer playerTransaction = null;
            try
            {
                playerTransaction = Newtonsoft.Json.JsonConvert.DeserializeObject<LeaderBoardData_income_refer>(request.downloadHandler.text);
            }
            catch (Newtonsoft.Json.JsonException) { }
            if (!string.IsNullOrEmpty(request.error) || playerTransaction == null || playerTransaction.data == null)
            {
                MainMenuController.instance.DestroyScreen(MainMenuScreens.FetchingData);
                MainMenuController.instance.ShowMessage("Server response not found.", () =>
                {
                    MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
                });
                yield break;
            }
            Debug.Log("success 1 " + playerTransaction.success);
            Debug.Log("datacount  1 " + playerTransaction.data.Count);
            // success must equal 1. Any other value shows the message but, unlike the branch
            // above, does not destroy the FetchingData overlay.
            if (playerTransaction.success == 1)
            {
                if (playerTransaction.data.Count > 0)
                {
                    SpawnHistoryData__income_refer(playerTransaction.data);
                }
                else
                {
                    // An empty list removes the overlay and adds no rows, leaving the container as
                    // it was.
                    MainMenuController.instance.DestroyScreen(MainMenuScreens.FetchingData);
                }
            }
            else
            {
                MainMenuController.instance.ShowMessage("Server response not found.", () =>
                {
                    MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
                });
            }
        }
        /// <summary>
        /// Posts the user id as the form field userid and lists the per-level income rows. The
        /// duration argument is not part of this request.
        /// </summary>
        public IEnumerator LeaderBoard_data_level_income(string duration)
        {
            WWWForm form = new WWWForm();
            header_txt.text = "Refer LeaderBoard";
            form.AddField("userid", GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
            var request = UnityWebRequest.Post("http://admin.ludo-app.example:3001/getlevelincomeall", form);
            yield return request.SendWebRequest();
            Debug.Log("transaction responce = " + request.downloadHandler.text);
            LeaderBoardData_income_level playerTransaction = Newtonsoft.Json.JsonConvert.DeserializeObject<LeaderBoardData_income_level>(request.downloadHandler.text);
            // A JSON null body, or a reply with no result list, removes the overlay and offers a
            // way back to the main menu.
            if (playerTransaction == null || playerTransaction.result == null)
            {
                MainMenuController.instance.DestroyScreen(MainMenuScreens.FetchingData);
                MainMenuController.instance.ShowMessage("No record found.", () =>
                {
                    MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
                });
                yield break;
            }

           
            // This endpoint is judged by status, not by success.
            if (playerTransaction.status)
            {
               

                if (playerTransaction.result.Count > 0)
                {
                    SpawnHistoryData__income_level(playerTransaction.result);
                }
                else
                {
                    MainMenuController.instance.DestroyScreen(MainMenuScreens.FetchingData);
                }
            }
            else
            {
                MainMenuController.instance.ShowMessage("No record found.", () =>
                {
                    MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
                });
            }
        }
        /// <summary>
        /// Rows keep server order, and the no column shows each row's level. Rows with a null or
        /// empty name are skipped and logged.
        /// </summary>
        private void SpawnHistoryData__income_level(List<LeaderBoardDetails_income_level> _data)
        {
            // Destroy is deferred to the end of the frame, so the old children still exist while
            // the new rows are added in the same frame.
            foreach (Transform child in leadreBoardContainer)
            {
                Destroy(child.gameObject);
            }

            foreach (Transform child in leadreBoardContainer)
            {
                Destroy(child.gameObject);
            }
            Debug.Log("data level incom count = " + _data.Count);
            float totla_affiliat_level = 0;
            for (int i = 0; i < _data.Count; i++)
            {
                LeaderBoardDetails_income_level _info = _data[i];
                if (_info.name != null && _info.name != "")
                {
                    var Temp = Instantiate(playerPrefab, leadreBoardContainer);
                    Temp.transform.Find("Amount").GetComponent<Text>().text =  (_info.amount).ToString();
                    Temp.transform.Find("no").GetComponent<Text>().text = (_info.level).ToString();
                      // amount arrives as a string. It is shown as it is and also parsed into a
                      // running total that is only logged. For example, amounts "10.5" and "4"
                      // give 14.5. A non-numeric amount makes float.Parse throw here.
                      totla_affiliat_level = totla_affiliat_level + float.Parse(_info.amount);
                    Temp.transform.Find("Header_").GetComponent<Text>().text = (_info.name).ToString();
                }
                else
                {
                    Debug.LogError("data null name = " + _info.name);
                }
            }
            Debug.LogError("total earning = " + totla_affiliat_level);
            MainMenuController.instance.DestroyScreen(MainMenuScreens.FetchingData);
        }

        /// <summary>
        /// Merges rows that share a name into one row per name. It sums their amounts, keeps the
        /// first row's level, sorts by total in descending order and numbers the rows 1, 2, 3 in
        /// that order.
        /// </summary>
        private void SpawnHistoryData__income_refer(List<LeaderBoardDetails_income_refer> _data)
        {
            foreach (Transform child in leadreBoardContainer)
            {
                Destroy(child.gameObject);
            }

            foreach (Transform child in leadreBoardContainer)
            {
                Destroy(child.gameObject);
            }
            header_txt.text = "Refer Leaderbaord";
            
            List<LeaderBoardDetails_income_refer> tempdat1 = new List<LeaderBoardDetails_income_refer> ();
            // For example, rows (A,5), (B,3), (A,4) become A=9 and B=3. After sorting, A is shown
            // as 1 and B as 2.
            var result = _data.GroupBy(x => x.name);
            foreach (var data in result)
            {
                LeaderBoardDetails_income_refer added_d = new LeaderBoardDetails_income_refer();
                Debug.Log(data.Key);
                List<LeaderBoardDetails_income_refer> temp__ = data.ToList();
                added_d.level = temp__[0].level;
                added_d.name = temp__[0].name;
                float  total = 0;
                foreach (var _temp in temp__)
                {
                    total = total + _temp.amount;
                }
                added_d.amount = total;
                tempdat1.Add(added_d);
            }


         
            tempdat1=tempdat1.OrderByDescending(x=> x.amount).ToList();


            foreach (Transform child in leadreBoardContainer)
            {
                Destroy(child.gameObject);
            }

            foreach (Transform child in leadreBoardContainer)
            {
                Destroy(child.gameObject);
            }

            for (int i = 0; i < tempdat1.Count; i++)
            {
                LeaderBoardDetails_income_refer _info = tempdat1[i];
                // Null and empty names are still merged and sorted but never drawn. Because the
                // rank is i+1 over the sorted list, a skipped entry leaves a gap in the numbering.
                if (_info.name != null && _info.name != "")
                {
                    var Temp = Instantiate(playerPrefab, leadreBoardContainer);
                    Temp.transform.Find("Amount").GetComponent<Text>().text = (_info.amount).ToString();
                    Temp.transform.Find("no").GetComponent<Text>().text = (i + 1).ToString();
                    Temp.transform.Find("Header_").GetComponent<Text>().text = (_info.name).ToString();
                }
            }
            MainMenuController.instance.DestroyScreen(MainMenuScreens.FetchingData);
        }

        /// <summary>
        /// Opens on the day period with the same steps as day_button_click.
        /// </summary>
        private void Start()
        {
            MainMenuController.instance.ShowScreen(MainMenuScreens.FetchingData);
            month_btn.sprite = Resources.Load<Sprite>("w_btn");
            week_btn.sprite = Resources.Load<Sprite>("w_btn");
            day_btn.sprite = Resources.Load<Sprite>("y_btn");

            if (GlobalGameManager.instance.is_referalleaderboard)
            {
                StartCoroutine(LeaderBoard_data_level_income("day"));
            }
            else
            {
                StartCoroutine(LeaderBoard_data("day"));
            }
        }

        /// <summary>
        /// Each period button repeats Start's steps with its own period string and highlight. The
        /// chosen coroutine fills the container when the reply arrives.
        /// </summary>
        public void day_button_click()
        {
            MainMenuController.instance.ShowScreen(MainMenuScreens.FetchingData);
            month_btn.sprite = Resources.Load<Sprite>("w_btn");
            week_btn.sprite = Resources.Load<Sprite>("w_btn");
            day_btn.sprite = Resources.Load<Sprite>("y_btn");
            if (GlobalGameManager.instance.is_referalleaderboard)
            {
                StartCoroutine(LeaderBoard_data_level_income("day"));
            }
            else
            {
                StartCoroutine(LeaderBoard_data("day"));
            }
        }
        public void week_button_click()
        {
            MainMenuController.instance.ShowScreen(MainMenuScreens.FetchingData);
            month_btn.sprite = Resources.Load<Sprite>("w_btn");
            week_btn.sprite = Resources.Load<Sprite>("y_btn");
            day_btn.sprite = Resources.Load<Sprite>("w_btn");
            if (GlobalGameManager.instance.is_referalleaderboard)
            {
                StartCoroutine(LeaderBoard_data_level_income("week"));
            }
            else
            {
                StartCoroutine(LeaderBoard_data("week"));
            }
        }
        public void month_button_click()
        {
            MainMenuController.instance.ShowScreen(MainMenuScreens.FetchingData);
            month_btn.sprite = Resources.Load<Sprite>("y_btn");
            week_btn.sprite = Resources.Load<Sprite>("w_btn");
            day_btn.sprite = Resources.Load<Sprite>("w_btn");
            if (GlobalGameManager.instance.is_referalleaderboard)
            {
                StartCoroutine(LeaderBoard_data_level_income("month"));
            }
            else
            {
                StartCoroutine(LeaderBoard_data("month"));
            }
        }
        /// <summary>
        /// Winner list. It clears the container before sending, then GETs
        /// GameConstant.GAME_URLS[20] with the period appended, so day gives "?duration=day" on
        /// that address.
        /// </summary>
        public IEnumerator LeaderBoard_data(string duration)
        {
            header_txt.text = "Winner LeaderBoard";
            Debug.Log("leaderbairad data api call satrt   =   " + GameConstant.GAME_URLS[20] + "      " + duration);
            WWWForm form = new WWWForm();
            foreach (Transform child in leadreBoardContainer)
            {
                Destroy(child.gameObject);
            }
            form.AddField("userId", GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
            var request = UnityWebRequest.Get( GameConstant.GAME_URLS[20] +"?duration="+duration);
            yield return request.SendWebRequest();
            Debug.Log("transaction responce = " + request.downloadHandler.text);
            LeaderBoardData playerTransaction = Newtonsoft.Json.JsonConvert.DeserializeObject<LeaderBoardData>(request.downloadHandler.text);
            if (playerTransaction == null || playerTransaction.data == null)
            {
                MainMenuController.instance.DestroyScreen(MainMenuScreens.FetchingData);
                MainMenuController.instance.ShowMessage("Server response not found.", () =>
                {
                    MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
                });
                yield break;
            }
            // As in the referral fetch, a success other than 1 shows the message without
            // destroying the overlay.
            if (playerTransaction.success == 1)
            {
                if (playerTransaction.data.Count > 0)
                {
                    SpawnHistoryData_(playerTransaction.data);
                }
                else
                {
                    MainMenuController.instance.DestroyScreen(MainMenuScreens.FetchingData);
                }
            }
            else
            {
                MainMenuController.instance.ShowMessage("Server response not found.", () =>
                {
                    MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
                });
            }

        }
        /// <summary>
        /// Keeps the first row for each userId in server order and drops the rest. It then draws
        /// only rows whose name is set and whose winWallet is above zero. no is the position i+1 in
        /// the deduplicated list, so skipped rows still use up a number.
        /// </summary>
        private void SpawnHistoryData_(List<LeaderBoardDetails> _data)
        {
            // For example, userIds 7, 9, 7 with winWallet 50, 0, 20 keep 7 (50) and 9 (0); only 7
            // is drawn, as 1.
            _data = _data.GroupBy(x => x.userId)
                 .Select(g => g.First())
                 .ToList();
            foreach (Transform child in leadreBoardContainer)
            {
                Destroy(child.gameObject);
            }

            for (int i = 0; i < _data.Count; i++)
            {
                LeaderBoardDetails _info = _data[i];
                if (_info.user_name != null && _info.winWallet >0 && _info.user_name != "")
                {
                    var Temp = Instantiate(playerPrefab, leadreBoardContainer);
                    Temp.transform.Find("Amount").GetComponent<Text>().text = (_info.winWallet).ToString();
                    Temp.transform.Find("no").GetComponent<Text>().text = (i+1).ToString();
                    Temp.transform.Find("Header_").GetComponent<Text>().text = (_info.user_name).ToString();
                }
            }
            MainMenuController.instance.DestroyScreen(MainMenuScreens.FetchingData);
        }

        /// <summary>
        /// Plays the click sound when a SoundManager exists, then does nothing while
        /// MainMenuController reports the button lock. Otherwise it sets the lock before acting.
        /// Only "back" leads anywhere; any other name is logged as an error.
        /// </summary>
        public void OnClickOnButton(string eventName)
        {
            if (SoundManager.instance != null)
            {
                SoundManager.instance.PlaySound(Sounds.Click);
            }

            if (MainMenuController.instance.ISButtonLock())
            {
                Debug.Log("Button is lock");
                return;
            }

            MainMenuController.instance.ToggleButtonLock(true);

            if (eventName == "back")
            {
                MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
            }
            else
            {
                Debug.LogError("UnHandlled Event found in MainHandller = " + eventName);
            }
        }
    }
    /// <summary>
    /// Response shape for the winner list; only success equal to 1 is treated as usable data.
    /// </summary>
    [Serializable]
    public class LeaderBoardData
    {
        public string message;
        public int success;
        public bool status;
        public List<LeaderBoardDetails> data;
    }

    [Serializable]
    public class LeaderBoardDetails
    {
        public string user_name;
        public int userId;
        public float winWallet;
    }


    [Serializable]
    public class LeaderBoardData_income_refer
    {
        public string message;
        public int success;
        public bool status;
        public List<LeaderBoardDetails_income_refer> data;
    }

    /// <summary>
    /// When rows are merged by name, level comes from the first row in each group and amount
    /// becomes the group total.
    /// </summary>
    [Serializable]
    public class LeaderBoardDetails_income_refer
    {
        public string name;
        public int level;
        public string percent;
        public float amount;
    }

    /// <summary>
    /// Level-income response. Its rows sit under result instead of data, and it is checked by
    /// status rather than success.
    /// </summary>
    [Serializable]
    public class LeaderBoardData_income_level
    {

        
        public string message;
        public int success;
        public bool status;
        public List<LeaderBoardDetails_income_level> result;

    }

    [Serializable]
    public class LeaderBoardDetails_income_level
    {
        public string name;
        public int level;
        public string percent;
        /// <summary>
        /// Kept as a string, so the spawn method must parse it to add it to the total.
        /// </summary>
        public string amount;
    }


}
