/*
 * Lists the users who signed up with the current player's referral code and lets the player send
 * wallet money to one of them. Start clears the row container and runs a coroutine that posts the
 * player's id, deserializes the reply into user_details_refered records and adds one prefab row
 * per record, each with a view button. Pressing view fills the detail panel and stores the chosen
 * id in user_id_. submit_button checks the typed amount against the main wallet before a second
 * coroutine posts the transfer. A separate LitJson path, entered through OnServerResponseFound,
 * builds transaction-history rows from a "result" array.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

using LitJson;

using Newtonsoft.Json;

using NativeShareNamespace;
using Newtonsoft.Json.Linq;

namespace Ludo2
{
    public class Refered_Users_ : MonoBehaviour
    {
        public GameObject historyScreen, historyElementPrefabs;
        public Transform historyContainer;
        private int currentHistoryPageIndex;
        public GameObject viewTransactionScreen;
        public GameObject t_historyScreen;

       /// <summary>
       /// Id of the user picked with a row's view button; onView must set it before submit_button,
       /// because startButtonclick sends it as the receiver.
       /// </summary>
       public string user_id_;
       public Text user_id_txt, name_txt;
       public InputField amount_send_users;

        /// <summary>
        /// Resets the page index and hides the detail panel before the first load, so the list is
        /// what shows first.
        /// </summary>
        void Start()
        {
            currentHistoryPageIndex = 0;

            viewTransactionScreen.SetActive(false);

            ToggleHistoryPopUp(true, currentHistoryPageIndex);
        }

        private void OnEnable()
        {
        }

        /// <summary>
        /// Every button plays the click sound and locks buttons; names other than "back" and
        /// "closeView" do nothing more.
        /// </summary>
        public void OnClickOnButton(string eventName)
        {
            SoundManager.instance.PlaySound(Sounds.Click);
            MainMenuController.instance.ToggleButtonLock(true);

            switch (eventName)
            {
                case "back":
                    MainMenuController.instance.ShowScreen(MainMenuScreens.PayoutManagement);
                    break;

                case "closeView":
                    // Closing the detail panel reactivates the history screen so the list is
                    // visible again.
                    t_historyScreen.SetActive(true);
                    viewTransactionScreen.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Refreshes the player's data before going to the main menu, so that screen shows current
        /// values.
        /// </summary>
        public void OnClickOnButton()
        {
            Debug.Log("Button is back");
            SoundManager.instance.PlaySound(Sounds.Click);
            MainMenuController.instance.ToggleButtonLock(true);
            MainMenuController.instance.FetchUserData();
            MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
        }

        /// <summary>
        /// Always clears existing rows first; with isShow false this only empties the list, which
        /// the "No record found" paths use.
        /// </summary>
        public void ToggleHistoryPopUp(bool isShow, int historyIndex = 0)
        {
            // Destroy takes effect at the end of the frame, so childCount and the indices stay
            // stable while this loop runs.
            for (int i = 0; i < historyContainer.childCount; i++)
                Destroy(historyContainer.GetChild(i).gameObject);

            if (isShow)
            {
                MainMenuController.instance.ShowScreen(MainMenuScreens.FetchingData);
                StartCoroutine(transaction_data());
            }
        }

        /// <summary>
        /// Posts the player's id, waits for the reply, then either builds rows or shows "No record
        /// found" and returns to payout management.
        /// </summary>
        public IEnumerator transaction_data()
        {
            Debug.Log("transaction data api call satrt");
            
            WWWForm wWWForm = new WWWForm();
            wWWForm.AddField("userId",GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
                         
                        UnityWebRequest requist = UnityWebRequest.Post("http://game-admin.example:3001/getMyReferalcodeUsers", wWWForm);
            
                        yield return requist.SendWebRequest();

            Debug.Log("transaction responce = " + requist.downloadHandler.text);

            List<user_details_refered> user_details_referedData = null;
            // A body that isn't a JSON list of records throws here; the exception is logged and
            // the list stays null, which leads to the "No record found" branch below.
            try
            {
                user_details_referedData = JsonConvert.DeserializeObject<List<user_details_refered>>(requist.downloadHandler.text);
            }
            catch (Newtonsoft.Json.JsonException e)
            {
                Debug.LogError("transaction responce parse error = " + e.Message);
            }


            // The loading screen is removed in both branches, whether or not records arrived.
            MainMenuController.instance.DestroyScreen(MainMenuScreens.FetchingData);

            if (user_details_referedData != null && user_details_referedData.Count > 0)
            {
                SpawnHistoryData_(user_details_referedData);
            }

            else
            {
                MainMenuController.instance.ShowMessage("No record found", () =>
                {
                    MainMenuController.instance.ShowScreen(MainMenuScreens.PayoutManagement);
                });
                ToggleHistoryPopUp(false);
            }                      
        }

        /// <summary>
        /// Builds one history row per entry in data["result"], reading transactionDate,
        /// transactionAmount, transactionType and transactionStatus from each entry.
        /// </summary>
        void SpawnHistoryData(LitJson.JsonData data)
        {
            for (int i = 0; i < data["result"].Count; i++)
            {
                GameObject temp = Instantiate(historyElementPrefabs, historyContainer);
                System.DateTime transactionDate = System.Convert.ToDateTime(data["result"][i]["transactionDate"].ToString());

                string mainWalletAmount = "+" + data["result"][i]["mainWallet"];
                string transactionMode = data["result"][i]["transactionMode"].ToString();
                // Chips equal balance minus mainWallet, floored at zero: balance 500 and
                // mainWallet 300 give 200, while balance 100 and mainWallet 300 give 0.
                int amountOfchips = int.Parse(data["result"][i]["balance"].ToString()) - int.Parse(data["result"][i]["mainWallet"].ToString());
                if (amountOfchips < 0)
                    amountOfchips = 0;
                string chipsAmount = amountOfchips.ToString();

                temp.transform.Find("no").GetComponent<Text>().text = (i+1).ToString();
                // Fields are joined without zero padding, so single-digit hours, minutes and
                // seconds show as one digit.
                temp.transform.Find("Date").GetComponent<Text>().text = transactionDate.Day + "/" + transactionDate.Month + "/" + transactionDate.Year + "   " + transactionDate.Hour + ":" + transactionDate.Minute + ":" + transactionDate.Second;

                string AmountText = "";
                // Only the exact type "Deposit" gets a green "+" amount; every other type gets a
                // red "-".
                if (data["result"][i]["transactionType"].ToString() == "Deposit")
                {
                    AmountText = "+" + data["result"][i]["transactionAmount"];
                    temp.transform.Find("Amount").GetComponent<Text>().text = AmountText;
                    temp.transform.Find("Amount").GetComponent<Text>().color = Color.green;
                }
                else
                {
                    AmountText = "-" + data["result"][i]["transactionAmount"];
                    temp.transform.Find("Amount").GetComponent<Text>().text = AmountText;
                    temp.transform.Find("Amount").GetComponent<Text>().color = Color.red;
                }
                // Any status containing "Success" shows as Success; every other status shows as
                // Failed.
                if (data["result"][i]["transactionStatus"].ToString().Contains("Success"))
                {
                    temp.transform.Find("Status").GetComponent<Text>().text = "Success";
                }
                else
                {
                    temp.transform.Find("Status").GetComponent<Text>().text = "Failed";
                }
            }
        }
        void SpawnHistoryData_(List<user_details_refered>  _data)
        {
            Debug.Log("transaction lenth  =  " + _data.Count);
            MainMenuController.instance.DestroyScreen(MainMenuScreens.FetchingData);
            for (int i = 0; i < _data.Count; i++)
            {
                // Copying the element into a loop-local variable gives each button's lambda its
                // own record, so each view button opens the user of its own row.
                user_details_refered _data_ = _data[i];
                GameObject temp = Instantiate(historyElementPrefabs, historyContainer);

                temp.transform.Find("Header_").GetComponent<Text>().text = _data_.name;

                // DateTime.ToString uses the current culture's default date and time format.
                string transactionDate = _data_.signup_date.ToString();
                temp.transform.Find("Date").GetComponent<Text>().text = transactionDate.ToString();

                temp.transform.Find("view").GetComponent<Button>().onClick.AddListener(() => onView(_data_.user_id, _data_.name));
            }
        }

        /// <summary>
        /// Fills the detail panel and remembers the id for the transfer; the shown id is offset by
        /// 100000, so user_id "25" displays as "User Id : 100025".
        /// </summary>
        void onView(string user_id , string name)
        {
            // Convert.ToInt32 throws on an id that isn't a whole number, in which case the panel
            // isn't opened.
            user_id_txt.text = "User Id : "+(System.Convert.ToInt32(user_id) + 100000);
            name_txt.text = "Name : "+name;
            user_id_ = user_id;
            viewTransactionScreen.SetActive(true);
        }

        /// <summary>
        /// Starts the transfer only when an amount is entered, isn't "0" and is strictly below the
        /// main wallet; an amount equal to the wallet gets "Insufficient Balance".
        /// </summary>
        public void submit_button()
        {
            if (amount_send_users.text.Length > 0 && amount_send_users.text != "0")
            {
                // Both the typed text and mainWallet go through Convert.ToInt32, so either must
                // parse as an integer or this throws before any request starts.
                if (System.Convert.ToInt32(amount_send_users.text) < System.Convert.ToInt32(GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet))
                {
                    StartCoroutine(startButtonclick());
                }
                else
                {
                    MainMenuController.instance.ShowMessage("Insufficient Balance", () => { });
                }
            }
            else
            {
                MainMenuController.instance.ShowMessage("Please Enter Amount", () => { });
            }
        }


        /// <summary>
        /// Sends sender id, the receiver stored by onView and the typed amount as form fields.
        /// </summary>
        private IEnumerator startButtonclick()
        {
            Debug.Log("transaction data api call satrt");

            WWWForm wWWForm = new WWWForm();
            wWWForm.AddField("senderId",GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
            wWWForm.AddField("recieverId", user_id_);
            wWWForm.AddField("amount", amount_send_users.text);

            UnityWebRequest requist = UnityWebRequest.Post("https://game-admin.example:3001/transferAmountBitweenUsers", wWWForm);

            yield return requist.SendWebRequest();

            Debug.Log("transaction responce = " + requist.downloadHandler.text);


            // The raw response text is shown as the message; closing it refreshes the player's
            // data so the wallet reflects the transfer, then returns to payout management.
            MainMenuController.instance.ShowMessage(requist.downloadHandler.text, () =>
            {
                MainMenuController.instance.FetchUserData();
                MainMenuController.instance.ShowScreen(MainMenuScreens.PayoutManagement);
            });
        }

        /// <summary>
        /// Handles only GetTransactionHistoryData; any other request type is just logged.
        /// </summary>
        public void OnServerResponseFound(RequestType requestType, string serverResponse, bool isShowErrorMessage, string errorMessage)
        {
            // The loading screen is removed before any branch, so it goes away even on error.
            MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);

            switch (requestType)
            {
                case RequestType.GetTransactionHistoryData:

                    // The error message takes precedence over an empty response; each case resets
                    // the page index and returns without parsing.
                    if (isShowErrorMessage)
                    {
                        if (errorMessage.Length > 0)
                        {
                            currentHistoryPageIndex = 0;
                            MainMenuController.instance.ShowMessage(errorMessage, () =>
                            {
                                MainMenuController.instance.ShowScreen(MainMenuScreens.PayoutManagement);
                            });
                            return;
                        }
                        else if (serverResponse.Length <= 0)
                        {
                            currentHistoryPageIndex = 0;
                            MainMenuController.instance.ShowMessage("Server response not found.", () =>
                            {
                                MainMenuController.instance.ShowScreen(MainMenuScreens.PayoutManagement);
                            });
                            return;
                        }
                    }

                    JsonData temp = JsonMapper.ToObject(serverResponse);

                    // "success" must parse as the integer 1; any other value builds no rows and
                    // shows no message.
                    if (int.Parse(temp["success"].ToString()) == 1)
                    {
                        if (temp["result"].Count > 0)
                        {
                            SpawnHistoryData(temp);
                        }
                        else
                        {
                            MainMenuController.instance.ShowMessage("No record found", () =>
                            {
                                MainMenuController.instance.ShowScreen(MainMenuScreens.PayoutManagement);
                            });
                            ToggleHistoryPopUp(false, 0);
                        }
                    }
                    break;

                default:
                    Debug.LogError("Unahdled server response found in wallet manager = " + requestType);
                    break;
            }
        }
    }
    /// <summary>
    /// Deserialization target for one referred user; Json.NET fills these properties from the reply
    /// by name.
    /// </summary>
    public class user_details_refered
    {
        public string user_id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// Parsed as a DateTime during deserialization, so a date string it can't parse makes the
        /// whole list fail to load.
        /// </summary>
        public System.DateTime signup_date { get; set; }
    }

}
