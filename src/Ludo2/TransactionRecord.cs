/*
 * Fetches the signed-in player's transaction history, turns each record into a row in a list, and
 * opens a detail panel when a row is tapped. Start shows the list through ToggleHistoryPopUp,
 * which clears old rows, shows the fetching screen and starts the transaction_data coroutine. That
 * coroutine posts the user id, deserializes the reply with Newtonsoft.Json and hands the nested
 * lists to SpawnHistoryData_, which flattens them, sorts newest first and classifies each record.
 * A second path, OnServerResponseFound, takes a LitJson reply with a "result" array and fills rows
 * through SpawnHistoryData. Rows keep their display values in child objects, which onView reads
 * back when a row is tapped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using System;
using System.Linq;
using Newtonsoft.Json;
namespace Ludo2
{
    /// <summary>
    /// Row children are looked up by name with transform.Find, which returns null for a missing
    /// name. Renaming Amount, Header_, Header_small, status, Date or no in the prefabs therefore
    /// makes the following GetComponent calls throw.
    /// </summary>
    public class TransactionRecord : MonoBehaviour
    {
        public GameObject historyScreen;
        public GameObject historyElementPrefabs;
        public Transform historyContainer;
        /// <summary>
        /// Set to 0 on start and whenever a failure message is shown; nothing in this class
        /// increments it.
        /// </summary>
        private int currentHistoryPageIndex;

        public GameObject viewTransactionScreen;
        /// <summary>
        /// Shown again when the detail view is closed with "closeView", so the list reappears in
        /// place of the detail panel.
        /// </summary>
        public GameObject t_historyScreen;
        public Sprite view_red_sprite;
        public Sprite view_green_sprite;
        /// <summary>
        /// onView instantiates this prefab under transaction_profile_context once per sub-user of a
        /// game record, after emptying the context.
        /// </summary>
        public GameObject transaction_profile_win_loss;
        public Transform transaction_profile_context;


        /// <summary>
        /// Ignores taps while MainMenuController reports the button lock; otherwise it plays the
        /// click and sets the lock before acting. "back" returns to the main menu, "closeView"
        /// swaps the detail panel for the list, and any other name does nothing beyond the sound
        /// and the lock.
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

            if (eventName == "back")
            {
                MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
            }
            else if (eventName == "closeView")
            {
                t_historyScreen.SetActive(true);
                viewTransactionScreen.SetActive(false);
            }
        }
        /// <summary>
        /// The page index is reset and the detail panel hidden before the fetch starts, so the
        /// first thing visible is the list with the fetching screen over it.
        /// </summary>
        private void Start()
        {
            currentHistoryPageIndex = 0;
            viewTransactionScreen.SetActive(false);
            ToggleHistoryPopUp(true, currentHistoryPageIndex);
        }

        private void OnEnable()
        {

        }

        /// <summary>
        /// Both hiding and showing clear the old rows first. Unity's Destroy takes effect at the
        /// end of the frame, so childCount and the child indices stay stable while the loop walks
        /// them, and every old row is removed. With isShow true, the method also shows the
        /// FetchingData screen and starts transaction_data.
        /// </summary>
        public void ToggleHistoryPopUp(bool isShow, int historyIndex = 0)
        {
            historyScreen.SetActive(isShow);

            //Destroy/earase all the old data from history container
            for (int i = 0; i < historyContainer.childCount; i++)
            {
                Destroy(historyContainer.GetChild(i).gameObject);
            }
            if (isShow)
            {
                GetTransactionHistoryData historyData = new();
                historyData.userId = (GlobalGameManager.instance.GetPlayerPersonalDetails().userId == null) ? "" : GlobalGameManager.instance.GetPlayerPersonalDetails().userId;

                // Shown before the request goes out; SpawnHistoryData_ destroys it once the rows
                // are built.
                MainMenuController.instance.ShowScreen(MainMenuScreens.FetchingData);
                StartCoroutine(transaction_data());
            }
        }
        /// <summary>
        /// Coroutine that posts a form holding the player's userId to GameConstant.GAME_URLS[10]
        /// and resumes when the request finishes. A reply that is not valid JSON raises a
        /// JsonException, which is swallowed, leaving data null so that the "Server response not
        /// found." branch runs. That same branch handles any success value other than 1.
        /// </summary>
        public IEnumerator transaction_data()
        {
            Debug.Log("transaction data api call satrt");
            WWWForm form = new WWWForm();
            form.AddField("userId", GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
            UnityEngine.Networking.UnityWebRequest requist = UnityEngine.Networking.UnityWebRequest.Post(GameConstant.GAME_URLS[10], form);
            yield return requist.SendWebRequest();
            Debug.Log("transaction responce = " + requist.downloadHandler.text);
            Transaction_data data = null;
            try
            {
                data = Newtonsoft.Json.JsonConvert.DeserializeObject<Transaction_data>(requist.downloadHandler.text);
            }
            catch (Newtonsoft.Json.JsonException) { }
            // A reply counts as successful only when success equals 1. Its data is an outer list
            // of inner record lists.
            if ((data != null && data.success == 1))
            {
                if (data.data.Count > 0)
                {
                    foreach (var item in data.data)
                    {
                        // Each inner list is reversed in place before flattening. The later LINQ
                        // orderby is a stable sort, so this reversal only changes the relative
                        // order of records whose created_ values are equal.
                        item.Reverse();
                    }
                    SpawnHistoryData_(data.data);
                }
                else
                {
                    // An empty outer list shows "No record found", and pressing OK goes to
                    // PayoutManagement. ToggleHistoryPopUp(false) runs straight away, without
                    // waiting for OK, to hide the list and clear its rows.
                    MainMenuController.instance.ShowMessage("No record found", () =>
                    {
                        MainMenuController.instance.ShowScreen(MainMenuScreens.PayoutManagement);
                    }, "OK");
                    ToggleHistoryPopUp(false, 0);
                }

            }
            else
            {
                currentHistoryPageIndex = 0;
                MainMenuController.instance.ShowMessage("Server response not found.", () =>
                {
                    MainMenuController.instance.ShowScreen(MainMenuScreens.PayoutManagement);
                }, "OK");
            }
        }
        /// <summary>
        /// Builds one row per entry of the LitJson "result" array. Each row gets its position (i +
        /// 1), the parsed transactionDate, a signed transactionAmount and a two-way status.
        /// </summary>
        private void SpawnHistoryData(JsonData data)
        {
            for (int i = 0; i < data["result"].Count; i++)
            {
                GameObject spawnedHistory = Instantiate(historyElementPrefabs, historyContainer);
                DateTime date = Convert.ToDateTime(data["result"][i]["transactionDate"].ToString());

                string amount = "+" + data["result"][i]["mainWallet"];
                string type = data["result"][i]["transactionMode"].ToString();
                int coin = (int.Parse(data["result"][i]["balance"].ToString()) - int.Parse(data["result"][i]["mainWallet"].ToString()));
                if (coin <= 0) coin = 0;
                string finalAmount = coin + "";
                spawnedHistory.transform.Find("no").GetComponent<Text>().text = (i + 1) + "";
                // The date is built from raw components without zero padding, so hour 9, minute 5
                // and second 3 appear as "9:5:3".
                spawnedHistory.transform.Find("Date").GetComponent<Text>().text = (date.Day) + "/" + (date.Month) + "/" + (date.Year) + "   " + date.Hour + ":" + date.Minute + ":" + date.Second;
                string amount__ = "";
                // Only the exact string "Deposit" gets a plus sign and green text; every other
                // transactionType gets a minus sign and red text.
                if (data["result"][i]["transactionType"].ToString() == "Deposit")
                {
                    amount__ = "+" + data["result"][i]["transactionAmount"];
                    spawnedHistory.transform.Find("Amount").GetComponent<Text>().text = amount__;
                    spawnedHistory.transform.Find("Amount").GetComponent<Text>().color = Color.green;
                }
                else
                {
                    amount__ = "-" + data["result"][i]["transactionAmount"];
                    spawnedHistory.transform.Find("Amount").GetComponent<Text>().text = amount__;
                    spawnedHistory.transform.Find("Amount").GetComponent<Text>().color = Color.red;
                }
                string tStatus = data["result"][i]["transactionStatus"].ToString();
                // Any status containing "Success" anywhere shows "Success"; every other status,
                // including an empty one, shows "Failed".
                if (tStatus.Contains("Success"))
                {
                    spawnedHistory.transform.Find("Status").GetComponent<Text>().text = "Success";
                }
                else
                {
                    spawnedHistory.transform.Find("Status").GetComponent<Text>().text = "Failed";
                    string message = data["result"][i]["transactionStatus"].ToString();
                }
            }
        }
        /// <summary>
        /// Flattens the inner lists, skipping empty ones, sorts by created_ newest first, removes
        /// the fetching screen and creates one row per record. Each record is classified by checks
        /// in a fixed order: non-null isWin, category "levelincome", non-null fromUserId, non-null
        /// paymentType, and otherwise a withdrawal. The first match decides, so a record carrying
        /// both isWin and paymentType is treated as a game result. Rows for filtered-out records
        /// are created and then destroyed rather than skipped.
        /// </summary>
        private void SpawnHistoryData_(List<List<transaction>> _data)
        {
            Debug.Log("transaction lenth  =  " + _data.Count);
            List<transaction> dataFilterNull = new();
            foreach (var item in _data)
            {
                if (item.Count > 0)
                    dataFilterNull.AddRange(item);
            }
            // Sorting by created_ gives the same order as sorting by created, since every value is
            // shifted by the same five and a half hours.
            var results = from t in dataFilterNull
                          orderby t.created_ descending
                          select t;
            var list = results.ToList();
            MainMenuController.instance.DestroyScreen(MainMenuScreens.FetchingData);
            Debug.Log("all data count  = " + list.Count);

            for (int i = 0; i < list.Count; i++)
            {
                // Declared inside the loop so that each row's click handler captures its own list.
                // It stays null for every kind except game wins and losses, so onView shows no
                // sub-user rows for those kinds.
                List<subuser> subusers = null;
                var data = list[i];
                GameObject spawnedHistory = Instantiate(historyElementPrefabs, historyContainer);
                Debug.LogError($"data.category= {data.category}");
                if (data.isWin != null)
                {
                    Debug.Log("Win datat = " + JsonConvert.SerializeObject(data));
                    // A game record whose betvalue is 0 is removed from the list.
                    if (data.betvalue != 0)
                    {
                        Debug.Log("Win datat = " + JsonConvert.SerializeObject(data));

                        // A loss shows the bet as a debit, e.g. betvalue 20 gives "-20" in red. An
                        // isWin value other than "Loss" or "Win" leaves the row as the prefab
                        // created it.
                        if (data.isWin == "Loss")
                        {
                            subusers = new List<subuser>();
                            spawnedHistory.transform.Find("Amount").GetComponent<Text>().text = "-" + data.betvalue;
                            spawnedHistory.transform.Find("Amount").GetComponent<Text>().color = Color.red;
                            spawnedHistory.transform.Find("Header_").GetComponent<Text>().text = "Lost from ";
                            spawnedHistory.transform.Find("Header_small").GetComponent<Text>().text = "Game Lost";
                            spawnedHistory.transform.Find("status").GetComponent<Image>().sprite = Resources.Load<Sprite>("lost");
                            var date = data.created_;
                            spawnedHistory.transform.Find("Date").GetComponent<Text>().text = data.created_.ToString("MM/dd/yyyy HH:mm");
                            subusers = data.subusers;
                        }
                        else if (data.isWin == "Win")
                        {
                            // A win shows coins plus the bet as the total received, e.g. coins 40
                            // and betvalue 20 give "+60". A win with coins 0 is removed.
                            if (data.coins != 0)
                            {
                                spawnedHistory.transform.Find("Amount").GetComponent<Text>().text = "+" + (data.coins + data.betvalue);
                                spawnedHistory.transform.Find("Amount").GetComponent<Text>().color = Color.green;
                                spawnedHistory.transform.Find("Header_").GetComponent<Text>().text = "Received from ";
                                spawnedHistory.transform.Find("Header_small").GetComponent<Text>().text = "Game Win";
                                spawnedHistory.transform.Find("status").GetComponent<Image>().sprite = Resources.Load<Sprite>("win");

                                if (data.created_ != default(DateTime))
                                {
                                    spawnedHistory.transform.Find("Date").GetComponent<Text>().text = data.created_.ToString("MM/dd/yyyy HH:mm");
                                }
                                subusers = data.subusers;
                            }
                            else
                            {
                                Destroy(spawnedHistory);
                            }
                        }
                    }
                    else
                    {
                        Destroy(spawnedHistory);
                    }
                }
                else if (data.category == "levelincome")
                {
                    // Only level income entries that are neither Pending nor Failed are listed.
                    if (data.status != "Pending" && data.status != "Failed")
                    {
                        // Level income is always shown as a green credit of amount, using the
                        // "win" sprite.
                        spawnedHistory.transform.Find("Amount").GetComponent<Text>().text = "+" + data.amount;
                        spawnedHistory.transform.Find("Amount").GetComponent<Text>().color = Color.green;
                        spawnedHistory.transform.Find("Header_").GetComponent<Text>().text = "Received from ";
                        spawnedHistory.transform.Find("Header_small").GetComponent<Text>().text = "Referral Level Income";
                        spawnedHistory.transform.Find("status").GetComponent<Image>().sprite = Resources.Load<Sprite>("win");
                        spawnedHistory.transform.Find("Date").GetComponent<Text>().text = data.created_.ToString("MM/dd/yyyy HH:mm");
                    }
                    else
                    {
                        Destroy(spawnedHistory);
                    }
                }
                else if (data.fromUserId != null)
                {
                    // Referral-style records are labelled by referalAmountBy. "SpinWheel" is a
                    // green credit, "SpinWheel_bet" is a red debit, "Signup" is a welcome bonus,
                    // and any other value, including null, is shown as "Refer and earn". The two
                    // spin wheel kinds are dropped when referalAmount is 0, while Signup and the
                    // fallback are shown even at 0.
                    if (data.referalAmountBy == "SpinWheel")
                    {
                        if (data.referalAmount != 0)
                        {
                            spawnedHistory.transform.Find("Amount").GetComponent<Text>().text = "+" + data.referalAmount;
                            spawnedHistory.transform.Find("Amount").GetComponent<Text>().color = Color.green;
                            spawnedHistory.transform.Find("Header_").GetComponent<Text>().text = "Received from ";
                            spawnedHistory.transform.Find("Header_small").GetComponent<Text>().text = "Spin Wheel";
                            spawnedHistory.transform.Find("status").GetComponent<Image>().sprite = Resources.Load<Sprite>("win");
                            if (data.created_ != default(DateTime))
                            {
                                spawnedHistory.transform.Find("Date").GetComponent<Text>().text = data.created_.ToString("MM/dd/yyyy HH:mm");
                            }
                            else
                            {
                                spawnedHistory.transform.Find("Date").GetComponent<Text>().text = "";
                            }
                        }
                        else
                        {
                            Destroy(spawnedHistory);
                        }
                    }
                    else if (data.referalAmountBy == "SpinWheel_bet")
                    {
                        if (data.referalAmount != 0)
                        {
                            spawnedHistory.transform.Find("Amount").GetComponent<Text>().text = "-" + data.referalAmount;
                            spawnedHistory.transform.Find("Amount").GetComponent<Text>().color = Color.red;
                            spawnedHistory.transform.Find("Header_").GetComponent<Text>().text = "Lost from ";
                            spawnedHistory.transform.Find("Header_small").GetComponent<Text>().text = "Spin Wheel";
                            spawnedHistory.transform.Find("status").GetComponent<Image>().sprite = Resources.Load<Sprite>("lost");
                            if (data.created_ != default(DateTime))
                            {
                                spawnedHistory.transform.Find("Date").GetComponent<Text>().text = data.created_.ToString("MM/dd/yyyy HH:mm");
                            }
                            else
                            {
                                spawnedHistory.transform.Find("Date").GetComponent<Text>().text = "";
                            }
                        }
                        else
                        {
                            Destroy(spawnedHistory);
                        }

                    }
                    else if (data.referalAmountBy == "Signup")
                    {
                        spawnedHistory.transform.Find("Amount").GetComponent<Text>().text = "+" + data.referalAmount;
                        spawnedHistory.transform.Find("Amount").GetComponent<Text>().color = Color.green;
                        spawnedHistory.transform.Find("Header_").GetComponent<Text>().text = "Received from ";
                        spawnedHistory.transform.Find("Header_small").GetComponent<Text>().text = "Welcome bonus";
                        spawnedHistory.transform.Find("status").GetComponent<Image>().sprite = Resources.Load<Sprite>("win");
                        if (data.created_ != default(DateTime))
                        {
                            spawnedHistory.transform.Find("Date").GetComponent<Text>().text = data.created_.ToString("MM/dd/yyyy HH:mm");
                        }
                        else
                        {
                            spawnedHistory.transform.Find("Date").GetComponent<Text>().text = "";
                        }
                    }
                    else
                    {
                        Debug.LogError($"data.referalAmount = {data.referalAmount}");
                        spawnedHistory.transform.Find("Amount").GetComponent<Text>().text = "+" + data.referalAmount;
                        spawnedHistory.transform.Find("Amount").GetComponent<Text>().color = Color.green;
                        spawnedHistory.transform.Find("Header_").GetComponent<Text>().text = "Received from ";
                        spawnedHistory.transform.Find("Header_small").GetComponent<Text>().text = "Refer and earn";
                        spawnedHistory.transform.Find("status").GetComponent<Image>().sprite = Resources.Load<Sprite>("win");
                        if (data.created_ != default(DateTime))
                        {
                            spawnedHistory.transform.Find("Date").GetComponent<Text>().text = data.created_.ToString("MM/dd/yyyy HH:mm");
                        }
                        else
                        {
                            spawnedHistory.transform.Find("Date").GetComponent<Text>().text = "";
                        }
                    }

                }
                else if (data.paymentType != null)
                {
                    // Online payments use the same filter as level income: Pending and Failed
                    // entries are removed, and any other status is shown as a credit.
                    if (data.status != "Pending" && data.status != "Failed")
                    {
                        spawnedHistory.transform.Find("Amount").GetComponent<Text>().text = "+" + data.amount;
                        spawnedHistory.transform.Find("Amount").GetComponent<Text>().color = Color.green;
                        spawnedHistory.transform.Find("Header_").GetComponent<Text>().text = "Received from ";
                        spawnedHistory.transform.Find("Header_small").GetComponent<Text>().text = "Added by online payment";
                        spawnedHistory.transform.Find("status").GetComponent<Image>().sprite = Resources.Load<Sprite>("win");
                        spawnedHistory.transform.Find("Date").GetComponent<Text>().text = data.created_.ToString("MM/dd/yyyy HH:mm");
                    }
                    else
                    {
                        Destroy(spawnedHistory);
                    }
                }
                else
                {
                    // A record matching none of the checks above is shown as a "Game Withdrawal"
                    // debit of amount, whatever its status.
                    spawnedHistory.transform.Find("Amount").GetComponent<Text>().text = "-" + data.amount;
                    spawnedHistory.transform.Find("Amount").GetComponent<Text>().color = Color.red;
                    spawnedHistory.transform.Find("Header_").GetComponent<Text>().text = "Lost from ";
                    spawnedHistory.transform.Find("Header_small").GetComponent<Text>().text = "Game Withdrawal";
                    spawnedHistory.transform.Find("status").GetComponent<Image>().sprite = Resources.Load<Sprite>("lost");
                    spawnedHistory.transform.Find("Date").GetComponent<Text>().text = data.created_.ToString("MM/dd/yyyy HH:mm");
                }
                // The handler reads the texts, color and sprite back from the row's children at
                // click time, so the detail view shows exactly what the row displayed.
                spawnedHistory.GetComponent<Button>().onClick.AddListener(() =>
                {
                    onView(
                  spawnedHistory.transform.Find("Amount").GetComponent<Text>().text,
                   spawnedHistory.transform.Find("Amount").GetComponent<Text>().color,
                  spawnedHistory.transform.Find("Header_").GetComponent<Text>().text,
                  spawnedHistory.transform.Find("Header_small").GetComponent<Text>().text,
                  spawnedHistory.transform.Find("status").GetComponent<Image>().sprite,
                  spawnedHistory.transform.Find("Date").GetComponent<Text>().text,
                  subusers
                  );
                });
            }
        }

        /// <summary>
        /// Fills the detail panel from one row's values. The background uses view_red_sprite only
        /// when the color equals Color.red, which is the color debits were given; any other color
        /// gets view_green_sprite. The profile section takes the player's own sprite and name from
        /// GlobalGameManager, and sub-user rows are rebuilt on every call.
        /// </summary>
        private void onView(string amount, Color color_, string Header, string header_small, Sprite coin_sprite, string date, List<subuser> subusers)
        {
            viewTransactionScreen.SetActive(true);
            viewTransactionScreen.transform.Find("RechargeHistoryElement/Date").GetComponent<Text>().text = date ?? "";
            if (color_ == Color.red)
            {
                viewTransactionScreen.transform.Find("RechargeHistoryElement/Image").GetComponent<Image>().sprite = view_red_sprite;
            }
            else
            {
                viewTransactionScreen.transform.Find("RechargeHistoryElement/Image").GetComponent<Image>().sprite = view_green_sprite;
            }
            viewTransactionScreen.transform.Find("RechargeHistoryElement/Image/Amount").GetComponent<Text>().text = amount;
            viewTransactionScreen.transform.Find("RechargeHistoryElement/Header_").GetComponent<Text>().text = Header;
            viewTransactionScreen.transform.Find("RechargeHistoryElement/Header_small").GetComponent<Text>().text = header_small;
            viewTransactionScreen.transform.Find("RechargeHistoryElement_profile/Header_small").GetComponent<Text>().text = header_small;
            viewTransactionScreen.transform.Find("RechargeHistoryElement/status").GetComponent<Image>().sprite = coin_sprite;
            viewTransactionScreen.transform.Find("RechargeHistoryElement_profile/status/profile").GetComponent<Image>().sprite = GlobalGameManager.userProfileSprite;
            viewTransactionScreen.transform.Find("RechargeHistoryElement_profile/Header_").GetComponent<Text>().text = GlobalGameManager.instance.GetPlayerPersonalDetails().userName;
            // Destroy is deferred, so enumerating the context's children while destroying them
            // visits every child.
            foreach (Transform item in transaction_profile_context)
            {
                Destroy(item.gameObject);
            }
            if (subusers != null && subusers.Count > 0)
            {
                foreach (var item in subusers)
                {
                    var playerSection = Instantiate(transaction_profile_win_loss, transaction_profile_context);
                    // The header text is chosen by the sub-user's isWin: "Win" gives "Lost From"
                    // plus the name, any other value gives "Win From", and the raw isWin appears
                    // below it.
                    if (item.isWin == "Win")
                    {
                        playerSection.transform.Find("Header_").GetComponent<Text>().text = "Lost From " + item.user_name;
                        playerSection.transform.Find("Header_small").GetComponent<Text>().text = item.isWin;
                    }
                    else
                    {
                        playerSection.transform.Find("Header_").GetComponent<Text>().text = "Win From " + item.user_name;
                        playerSection.transform.Find("Header_small").GetComponent<Text>().text = item.isWin;
                    }
                }
            }
        }

        #region My Wallet Coin Part.
        /// <summary>
        /// Callback for LitJson-based requests, which removes the loading screen first. Only
        /// GetTransactionHistoryData is handled; other types log an error. When isShowErrorMessage
        /// is set, a non-empty errorMessage is shown and ends processing, and an empty
        /// serverResponse shows "Server response not found.". Otherwise the reply is parsed even
        /// though the flag is set.
        /// </summary>
        public void OnServerResponseFound(RequestType requestType, string serverResponse, bool isShowErrorMessage, string errorMessage)
        {
            MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
            if (requestType == RequestType.GetTransactionHistoryData)
            {
                if (isShowErrorMessage)
                {
                    if (errorMessage.Length > 0)
                    {
                        currentHistoryPageIndex = 0;
                        MainMenuController.instance.ShowMessage(errorMessage, () =>
                        {
                            MainMenuController.instance.ShowScreen(MainMenuScreens.PayoutManagement);
                        }, "OK");
                        return;
                    }
                    else
                    {
                        if (serverResponse.Length <= 0)
                        {
                            currentHistoryPageIndex = 0;
                            MainMenuController.instance.ShowMessage("Server response not found.", () =>
                            {
                                MainMenuController.instance.ShowScreen(MainMenuScreens.PayoutManagement);
                            }, "OK");
                            return;
                        }
                    }

                }
                JsonData data = JsonMapper.ToObject(serverResponse);
                // A success value other than 1 falls through with no message and no rows.
                if (int.Parse(data["success"].ToString()) == 1)
                {
                    if (data["result"].Count > 0)
                    {
                        SpawnHistoryData(data); return;
                    }
                    else
                    {
                        MainMenuController.instance.ShowMessage("No record found", () =>
                        {
                            MainMenuController.instance.ShowScreen(MainMenuScreens.PayoutManagement);
                        }, "OK");
                        ToggleHistoryPopUp(false, 0);
                        return;
                    }

                }
            }
            else
            {
                Debug.LogError($"Unahdled server response found in wallet manager = {requestType}");
            }
        }
        #endregion My Wallet Coin Part.
    }

    /// <summary>
    /// Shape of the reply read by transaction_data. data is a public field, which Newtonsoft.Json
    /// fills the same way it fills properties. Its inner lists may be empty, and SpawnHistoryData_
    /// skips those.
    /// </summary>
    internal class Transaction_data
    {
        public int success { get; set; }
        public string message { get; set; }
        public bool status { get; set; }
        public List<List<transaction>> data;
    }

    /// <summary>
    /// One history record. The nullable fields stay null when their keys are absent, and
    /// SpawnHistoryData_ decides the record's kind from which of them are non-null.
    /// </summary>
    public class transaction
    {
        public int? fromUserId { get; set; }
        public int? toUserId { get; set; }
        public int? userId { get; set; }
        public int? referalAmount { get; set; }
        public int? tableId { get; set; }
        public int? betvalue { get; set; }
        public float? netamt { get; set; }
        public int? user_detail_id { get; set; }
        public float? amount { get; set; }
        public string referalAmountBy { get; set; }
        public string type { get; set; }
        public string isWin { get; set; }
        public string paymentType { get; set; }
        public string status { get; set; }
        public int? winWallet;
        /// <summary>
        /// Holds the timestamp as deserialized; created_ exposes it shifted forward.
        /// </summary>
        public DateTime created;
        /// <summary>
        /// The getter adds five and a half hours, e.g. a stored 10:00 reads as 15:30. The setter
        /// stores its value unshifted, so reading created_ right after setting it returns the value
        /// plus 5.5 hours.
        /// </summary>
        public DateTime created_
        {
            get
            {
                return created.AddHours(5.5f);
            }
            set
            {
                created = value;
            }
        }

        public List<subuser> subusers{get;set;}

        public float ? coins{get;set;}
        public string category{get;set;}
    }
    /// <summary>
    /// Participant entry attached to a game record; onView reads only user_name and isWin from it.
    /// </summary>
    public class subuser
    {
        public string tableId;
        public string userId;
        public string isWin;
        public string profile_img;
        public string user_name;
    }
}
