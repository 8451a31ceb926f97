/*
 * Loads the player's game records from the server and fills a scrollable list with one prefab row
 * per record. Start hides the transaction detail panel and calls ToggleHistoryPopUp, which clears
 * old rows, shows the loading screen and sends a GetGameRecord request whose reply arrives in
 * OnServerResponseFound. That callback removes the loading screen and answers error or empty
 * replies with a message box. When the success flag is 1 and the result is non-empty, it passes
 * the raw JSON to SpawnHistoryData. GameRecord and GameRecordSuccess are the shapes that JSON is
 * deserialized into.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Ludo2;

namespace Ludo2
{
    public class GameHistory : MonoBehaviour
    {
        public GameObject historyScreen;
        public GameObject historyElementPrefabs;
        public Transform historyContainer;
        /// <summary>
        /// Reset to 0 in Start and on error replies; Start passes it to ToggleHistoryPopUp as
        /// historyIndex.
        /// </summary>
        int currentHistoryPageIndex;

        /// <summary>
        /// viewTransactionScreen holds one transaction's details and t_historyScreen holds the
        /// list; onView and the closeView button swap which of the two is active.
        /// </summary>
        public GameObject viewTransactionScreen, t_historyScreen;
        void Start()
        {
            currentHistoryPageIndex = 0;
            viewTransactionScreen.SetActive(false);
            ToggleHistoryPopUp(true, currentHistoryPageIndex);
        }

        void OnEnable()
        {

        }

        /// <summary>
        /// A click is ignored while the shared button lock is set. Otherwise it plays the click
        /// sound and sets the lock before acting, and this method never clears it. Names other than
        /// back and closeView do nothing.
        /// </summary>
        public void OnClickOnButton(string eventName)
        {
            if (MainMenuController.instance.ISButtonLock())
            {
                Debug.Log("Button is lock");
                return;
            }
            SoundManager.instance.PlaySound(Sounds.Click);
            MainMenuController.instance.ToggleButtonLock(true);
            switch (eventName)
            {
                case "back":
                    MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
                    break;
                case "closeView":
                    t_historyScreen.SetActive(true);
                    viewTransactionScreen.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Existing rows are always cleared first, so reopening the panel never leaves duplicates
        /// behind the new request's rows.
        /// </summary>
        public void ToggleHistoryPopUp(bool isShow, int historyIndex = 0)
        {
            historyScreen.SetActive(isShow);
            // Destroy only takes effect at the end of the frame, so the children stay in place and
            // counting up by index reaches every one.
            for (int i = 0; i < historyContainer.childCount; i++)
            {
                Destroy(historyContainer.GetChild(i).gameObject);
            }

            if (isShow)
            {
                GetTransactionHistoryData transactionHistoryData = new GetTransactionHistoryData();
                // A null userId is sent as an empty string.
                transactionHistoryData.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId ?? "";

                MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
                // The reply comes back through OnServerResponseFound, which is also what removes
                // the loading screen shown above.
                WebServices.instance.SendRequest(RequestType.GetGameRecord, JsonMapper.ToJson(transactionHistoryData),
                    true, true, OnServerResponseFound);
            }
        }

        void SpawnHistoryData(string data)
        {
            // Reparses the same JSON that OnServerResponseFound already checked, this time into
            // typed GameRecord objects.
            GameRecordSuccess gameRecord = JsonConvert.DeserializeObject<GameRecordSuccess>(data);

            for (int i = 0; i < gameRecord.result.Count; i++)
            {
                GameRecord record = gameRecord.result[i];

                GameObject recordPrefab = Instantiate(historyElementPrefabs, historyContainer);

                DateTime time = Convert.ToDateTime(record.dateAndTime);
                // An isWin of "Loss" gives "-" and any other value gives "+", so a loss of 50
                // shows "-50".
                string amount = GetSign(record.isWin) + record.winOrLossAmount;
                // Parts are not zero-padded, so a time of 09:07:05 displays as "9:7:5".
                recordPrefab.transform.Find("Date").GetComponent<Text>().text = time.Day + "/" + time.Month + "/" + time.Year + "   " + time.Hour + ":" + time.Minute + ":" + time.Second;
                // Only the exact string "Win" turns green, and any other isWin value is shown red.
                if (record.isWin == "Win")
                {
                    recordPrefab.transform.Find("Amount").GetComponent<Text>().text = amount + "";
                    recordPrefab.transform.Find("Amount").GetComponent<Text>().color = Color.green;
                }
                else
                {

                    recordPrefab.transform.Find("Amount").GetComponent<Text>().text = amount + "";
                    recordPrefab.transform.Find("Amount").GetComponent<Text>().color = Color.red;
                }

                recordPrefab.transform.Find("gameType").GetComponent<Text>().text = record.gameType;
                recordPrefab.transform.Find("betValue").GetComponent<Text>().text = record.betValue+"";
                recordPrefab.transform.Find("tableId").GetComponent<Text>().text = record.tableId+"";





            }
        }

        /// <summary>
        /// Fills the detail panel and hides the list, and a null type shows as blank. The amount
        /// turns red when transactionAmount contains a minus sign anywhere, as with "-20", and
        /// green otherwise.
        /// </summary>
        void onView(string type, string status, string amount, string transactionAmount, string winAmount)
        {
            viewTransactionScreen.SetActive(true);
            t_historyScreen.SetActive(false);
            viewTransactionScreen.transform.Find("details/type").GetComponent<Text>().text = type == null ? "" : type;
            viewTransactionScreen.transform.Find("details/status").GetComponent<Text>().text = status;
            viewTransactionScreen.transform.Find("details/mainWallet").GetComponent<Text>().text = amount;
            viewTransactionScreen.transform.Find("details/winWallet").GetComponent<Text>().text = winAmount;
            viewTransactionScreen.transform.Find("details/amount").GetComponent<Text>().text = transactionAmount;
            if (transactionAmount.Contains("-"))
            {
                viewTransactionScreen.transform.Find("details/amount").GetComponent<Text>().color = Color.red;
            }
            else
            {
                viewTransactionScreen.transform.Find("details/amount").GetComponent<Text>().color = Color.green;
            }
        }

        string GetSign(string value)
        {
            if (value == "Loss")
                return "-";
            return "+";
        }

        public void OnServerResponseFound(RequestType requestType, string serverResponse, bool isShowErrorMessage, string errorMessage)
        {
            MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);

            if (requestType == RequestType.GetGameRecord)
            {
                // With the error flag set, a non-empty message returns to the main menu, while an
                // empty body sends the player to PayoutManagement. If neither holds, parsing
                // continues below.
                if (isShowErrorMessage)
                {
                    if (errorMessage.Length > 0)
                    {
                        currentHistoryPageIndex = 0;
                        MainMenuController.instance.ShowMessage(errorMessage,
                        () => { MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu); }, "OK");
                        return;
                    }

                    if (serverResponse.Length <= 0)
                    {
                        currentHistoryPageIndex = 0;
                        MainMenuController.instance.ShowMessage("Server response not found.",
                        () => { MainMenuController.instance.ShowScreen(MainMenuScreens.PayoutManagement); }, "OK");
                        return;
                    }
                }

                JsonData data = JsonMapper.ToObject(serverResponse);

                // success is read through LitJson and parsed as an int. Any value other than 1
                // leaves the list empty with no message.
                if (int.Parse(data["success"].ToString()) == 1)
                {
                    if (data["result"].Count > 0)
                    {

                        SpawnHistoryData(serverResponse);
                    }
                    else
                    {
                        MainMenuController.instance.ShowMessage("No record found",
                         () => { MainMenuController.instance.ShowScreen(MainMenuScreens.PayoutManagement); }, "OK");
                        // Hides the panel and clears rows; with isShow false no new request is
                        // sent.
                        ToggleHistoryPopUp(false);
                    }
                }
            }
            else
            {
                Debug.LogError("Unahdled server response found in wallet manager = " + requestType);
            }
        }
    }
    /// <summary>
    /// One row of the reply; property names must match the server's JSON keys for Newtonsoft to
    /// fill them.
    /// </summary>
    public class GameRecord
    {
        public double userId { get; set; }
        public double tableId { get; set; }
        public string gameType { get; set; }
        public double betValue { get; set; }
        public double winOrLossAmount { get; set; }
        public string isWin { get; set; }
        public double adminCommition { get; set; }
        public double adminAmount { get; set; }
        public DateTime dateAndTime { get; set; }
    }

    /// <summary>
    /// Top-level reply shape; only result is read when building rows.
    /// </summary>
    public class GameRecordSuccess
    {
        public bool status { get; set; }
        public string success { get; set; }
        public string message { get; set; }
        public List<GameRecord> result { get; set; }
    }
}
