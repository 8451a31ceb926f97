/*
 * Shows the main wallet balance and the latest transactions on the payout screen, and routes its
 * buttons to other screens. On Start it subscribes to the balance event, asks for fresh user data,
 * requests the transaction history and shows the stored main wallet. The history reply is read
 * twice: LitJson reads the success flag, and Newtonsoft fills TransactionDetailsDTO, whose entries
 * become date and amount strings placed into the texts slots. Button clicks share
 * MainMenuController's button lock with the rest of the menu.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace Ludo2
{
    public class PayoutManagementScript : MonoBehaviour
    {
        /// <summary>
        /// Each history reply appends its rows here, and nothing in this class empties the list, so
        /// the slots read from the start of the list.
        /// </summary>
        [SerializeField] private List<TransactionDTO> transactions = new List<TransactionDTO>();
        /// <summary>
        /// Set in Awake, so the most recently awakened component is the one reached through this
        /// field.
        /// </summary>
        public static PayoutManagementScript instance;

        public GameObject walletScreen;
        /// <summary>
        /// The addMoney button sets this false and the withdrawMoney button sets it true, just
        /// before the wallet panel is shown.
        /// </summary>
        public bool isWithdrawCash;
        public Text TotalBalance;
        /// <summary>
        /// Display slots filled in list order by the history reply; the array length caps how many
        /// rows appear.
        /// </summary>
        public TransactionTexts[] texts;

        private void Awake()
        {
            instance = this;
        }

        // Use this for initialization

        private void Start()
        {
            // OnDestroy removes this handler, so the static event keeps no reference to a
            // destroyed component.
            MainMenuController.UpdateBalanceEvent += UpdateBalance;
            MainMenuController.instance.FetchUserData(false, null);
            GetTransaction();
            // Shows the cached wallet value until UpdateBalance replaces it with the value the
            // event brings.
            TotalBalance.text = " " + GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet;
        }

        private void OnDestroy()
        {
            MainMenuController.UpdateBalanceEvent -= UpdateBalance;
        }

        private void UpdateBalance(string coins)
        {
            TotalBalance.text = " " + coins;
        }

        private void GetTransaction()
        {
            // The userId falls back to an empty string when the cached details have none; the
            // reply comes back through OnServerResponseFound.
            WebServices.instance.SendRequest(RequestType.GetTransactionHistoryData, JsonMapper.ToJson(new GetTransactionHistoryData
            {
                userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId ?? ""
            }), true, true, OnServerResponseFound);
            MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen, null);
            MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
        }


        public void ShowWallet(bool isShow)
        {
            walletScreen.SetActive(isShow);
        }

        public void OnClickOnButton(string eventName)
        {
            // A click is ignored while the shared lock is set; otherwise the lock is taken before
            // any screen change.
            if (MainMenuController.instance.ISButtonLock()) return;

            SoundManager.instance.PlaySound(Sounds.Click);
            MainMenuController.instance.ToggleButtonLock(true);
            if (eventName == "back")
                MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu, null);
            else if (eventName == "addMoney")
            {
                isWithdrawCash = false;
                ShowWallet(true);
            }
            else if (eventName == "withdrawMoney")
            {
                isWithdrawCash = true;
                ShowWallet(true);
            }
            else if (eventName == "transactions")
            {
                MainMenuController.instance.ShowScreen(MainMenuScreens.TransactionHistory, null);
            }
            else if (eventName == "kyc")
            {
                MainMenuController.instance.ShowScreen(MainMenuScreens.KYC, null);
            }
        }

        public void OnServerResponseFound(RequestType requestType, string serverResponse, bool isShowErrorMessage,
            string errorMessage)
        {
            MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
            Debug.LogError(serverResponse);
            if (requestType == RequestType.GetTransactionHistoryData)
            {
                JsonData serverJsonObj = JsonMapper.ToObject(serverResponse);

                var res =
                    JsonConvert
                        .DeserializeObject<TransactionDetailsDTO>(
                            serverResponse);
                var transactionData = res.result;
                // The success field is parsed as an integer and only 1 leads to filling the slots;
                // for example "0" leaves the display unchanged.
                if (int.Parse(serverJsonObj["success"].ToString()) == 1)
                {
                    if (transactionData.Count > 0)
                    {
                        for (int i = 0; i < transactionData.Count; i++)
                        {
                            var data = transactionData[i];
                            var value = $"{data.transactionAmount}";
                            var transactionData1 = new TransactionDTO
                            {
                                Date = data.transactionDate.ToString("dd-MMM", CultureInfo.InvariantCulture),
                                amount = value
                            };
                            transactions.Add(transactionData1);
                        }

                        // With two or fewer rows only that many slots are written, which avoids
                        // reading past the list.
                        if (transactions.Count <= 2)
                        {
                            for (int i = 0; i < transactions.Count; i++)
                            {
                                texts[i].amount.text = " " + transactions[i].amount;
                                texts[i].Date.text = transactions[i].Date;
                            }
                            return;
                        }

                        // With more rows than slots, only the first texts.Length rows show; for
                        // example, five rows and three slots display rows 0 to 2.
                        for (int i = 0; i < texts.Length; i++)
                        {
                            texts[i].amount.text = " " + transactions[i].amount;
                            texts[i].Date.text = transactions[i].Date;
                        }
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
    /// Holds one row's display strings: the formatted date and the amount as text.
    /// </summary>
    public class TransactionDTO
    {
        public string Date;
        public string amount;
    }

    [Serializable]
    public class TransactionTexts
    {
        public Text amount;
        public Text Date;
    }

    /// <summary>
    /// Property names match the JSON fields of each history entry, so Newtonsoft maps them by name.
    /// </summary>
    public class TransactionData
    {
        public string orderId { get; set; }
        public string transactionId { get; set; }
        public string transactionType { get; set; }
        public int mainWallet { get; set; }
        public int transactionAmount { get; set; }
        public int balance { get; set; }
        public string transactionMode { get; set; }
        public string transactionStatus { get; set; }
        public DateTime transactionDate { get; set; }
    }

    /// <summary>
    /// Adds the result array to the shared status, success and message fields.
    /// </summary>
    public class TransactionDetailsDTO : RootResponse
    {
        public List<TransactionData> result { get; set; }
    }

    public class RootResponse
    {
        public bool status { get; set; }
        public string success { get; set; }
        public string message { get; set; }
    }
}
