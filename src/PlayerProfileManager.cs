/*
 * Runs a Unity profile and wallet panel. It steps through an array of sub-screens, fetches the
 * data each screen needs, and fills labels and scroll containers with the results. Most web calls
 * go through WebServices.SendRequest with OnServerResponseFound as the callback, which switches on
 * RequestType to parse the JSON and update the UI, kycStatus and the cached PlayerPersonalDetails.
 * Withdrawals and the profile upload run as coroutines over UnityWebRequest instead. Shared state
 * lives in GlobalGameManager (user id, personal details, cached textures) and in kycStatus.
 * GetKycDetails fills kycStatus and the withdraw coroutines read it. UpdateData refreshes KYC and
 * wallet data together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DG.Tweening;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;

public class PlayerProfileManager : MonoBehaviour
{
    public Text UserIDText;
    /// <summary>
    /// Hidden until UpdateKYCUI finds a stored account number longer than five characters. It then
    /// shows the bank name, cut to six characters when longer, followed by "@" and the account
    /// number.
    /// </summary>
    public Text Bank_acount_details_txt_redeem;
    public Text Bank_acount_msg_redeem;
    /// <summary>
    /// Holds the enabled panel. OnEnable sets it and OnDisable sets it back to null, so other code
    /// reading it while the panel is disabled gets null.
    /// </summary>
    [HideInInspector]
    public static PlayerProfileManager instance;
    [Space]
    public GameObject[] subScreens;
    /// <summary>
    /// Filled from the GetKycDetails response and rendered by UpdateKYCUI. Both withdraw coroutines
    /// send the bank account number, IFSC and holder name from here, so they post whatever the
    /// object holds when they run.
    /// </summary>
    public KYCStatus kycStatus;
    [Space]
    public Image profileImage;
    [Header("Account Details.....")]
    public Text userNameText;
    /// <summary>
    /// After a Login response, label i shows playerPersonalDetails.gamePoints[i]. The loop that
    /// fills them also copies index 0 into the three coin labels.
    /// </summary>
    public Text[] gamePointsText;
    public Text coinsText;
    public Text coinsText_profile;
    public Text coinTextInRedeemScreen;

    /// <summary>
    /// Holds the raw winWallet text from the Login response. OnClickRedeemAmount parses it with
    /// float.Parse, so it must contain a number before a withdraw is attempted, or a
    /// FormatException is thrown.
    /// </summary>
    public Text winningCoinText;
    public Text withdrawable_Coin_Text;
    /// <summary>
    /// Shows winWallet divided by 10 with a rupee sign, or "0₹" when winWallet is empty.
    /// </summary>
    public Text withdrawable_Amount_Text;
    public Text totalReward;
    public Text totalCoinSpentText;
    public Text refferalCodeText;
    public Text Club_name;
    public Text headerText;
    [Space]
    public GameObject loadingScreen;
    public GameObject playerDetailsPanel;
    public InputField userNameInputField;
    public InputField emailIdInputField;
    public InputField mobileNoInputField;
    public InputField adhaarCardInputField;
    public InputField panCardInputField;
    public InputField feedBackField;
    public InputField redeemInputField;
    public InputField referalEmailAddressInputField;
    [Space]
    public Dropdown countrySelectionDropDown;
    public Image progressBarImage;
    /// <summary>
    /// Chooses which slot the string overload of OnImageLoadedFromGallary fills. The values it
    /// handles are "front", "back", "face" and "profileImage"; any other value is logged and the
    /// picked image is dropped.
    /// </summary>
    public string imageName = "";
    /// <summary>
    /// A reference taken from GlobalGameManager in Start, UpdateData and onclicktransactions. The
    /// Login handler and the profile upload write into it and then hand it back through
    /// SetPlayerPersonalDetails.
    /// </summary>
    private PlayerPersonalDetails playerPersonalDetails;
    [Space]
    public int currentScreenIndex;
    [Header("Screen Objects...")]
    public GameObject referalPointObj;
    public Transform referalPointContainer;
    public GameObject gameHistoryObj;
    public Transform gameHistoryContainer;
    public GameObject transactionDataObj;
    public Transform transactionDataContainer;
    public GameObject enterPaytmNumber;
    [Header("Temporary...")]
    public List<int> dummyDataIndices;
    public GameObject adhaarFrontImageObject;
    public GameObject adhaarBackImageObject;
    public GameObject PanImageObject;
    public bool isEditingAdhaar = true;
    /// <summary>
    /// Set by EnterPaytmNumber(true, amount) when the UPI option is chosen and read by
    /// OnSubmitPaytmMobile. It already holds the amount multiplied by 10 in OnClickRedeemAmount.
    /// </summary>
    private float paytmRedeemAmount;

    public Sprite active_tick;
    public Sprite inactive_tick;
    /// <summary>
    /// Each button needs a child named "active" with an Image. select_withdraw_amount resets every
    /// one of them to inactive_tick before marking the clicked button.
    /// </summary>
    public List<Button> all_withdraw_amount_button;
    public GameObject add_bank_account_btn_redeem;
    public Text withdrawableText_profile;
    public Text BonusText_profile;
    /// <summary>
    /// The amount picked with the withdraw buttons, 100 until one is clicked. OnClickRedeemAmount
    /// checks it against a tenth of the winning balance.
    /// </summary>
    public int selected_withdraw_amount = 100;

    /// <summary>
    /// Shape of the withdraw endpoint's JSON as read by Newtonsoft. Only a success value of 1
    /// counts as accepted; any other value shows message to the user.
    /// </summary>
    public class withdraw
    {
        public int success;
        public string message;
    }
    /// <summary>
    /// Response of the GetTransaction request. Only success and data are read. data holds several
    /// lists of rows, which SpawnHistoryData_ merges into one list.
    /// </summary>
    class Transaction_data
    {
        public List<List<transaction>> data;
        public int success { get; set; }
        public string message { get; set; }
        public bool status { get; set; }
    }

    /// <summary>
    /// One history row, holding the fields of every kind of record. Which fields are filled depends
    /// on the record, so SpawnHistoryData_ chooses the type, amount, id and status by testing game,
    /// gameName, gameType, category and type. The numeric fields are nullable so that absent or
    /// null JSON values can still be deserialized.
    /// </summary>
    public class transaction
    {
        /// <summary>
        /// Overwritten in SpawnHistoryData_ with betvalue + coins. Nullable addition yields null
        /// when either operand is null, for example betvalue 20 with coins null.
        /// </summary>
        public Nullable<int> winWallet;
        public string orderId;
        public string game;
        public string gameType;
        public string winnigAmount;
        public string gameName;
        public Nullable<int> fromUserId { get; set; }
        public Nullable<int> toUserId { get; set; }
        public Nullable<int> userId { get; set; }
        public Nullable<int> referalAmount { get; set; }
        public string tableId { get; set; }
        public Nullable<int> coins { get; set; }
        public Nullable<int> betvalue { get; set; }
        public Nullable<int> user_detail_id { get; set; }
        public Nullable<float> amount { get; set; }
        public string referalAmountBy { get; set; }
        public string type { get; set; }
        public string Iswin { get; set; }
        public string category;
        public string paymentType { get; set; }
        public string status { get; set; }
        public DateTime created { get; set; }
        public List<subuser> subusers { get; set; }
    }

    /// <summary>
    /// One entry of a transaction's subusers list. Every field is kept as a string as received.
    /// </summary>
    public class subuser
    {
        public string tableId;
        public string userId;
        public string isWin;
        public string profile_img;
        public string user_name;
    }

    /// <summary>
    /// Turns off every sub-screen and then turns on the current one, so currentScreenIndex must
    /// already be in range. Screens 9, 6 and 5 then start the referral, game-history and
    /// transaction fetches. Each fetch clears its container first, so coming back to a screen
    /// reloads it instead of adding rows twice.
    /// </summary>
    private void ActivateOnlyOneScreen()
    {
        for (var i = 0; i < subScreens.Length; i++)
        {
            subScreens[i].SetActive(false);
        }
        subScreens[currentScreenIndex].SetActive(true);


        if (currentScreenIndex == 9)//// referal point
        {
            LoadReferalHistory();
        }
        else if (currentScreenIndex == 6)// game history
        {
            LoadGameHistory();
        }
        else if (currentScreenIndex == 5)
        {
            GetTransactionData();
        }
    }

    public void ClearEmailField()
    {
        referalEmailAddressInputField.text = "";
    }

    /// <summary>
    /// Hiding the panel with isShow false leaves the stored amount as it was. Only showing it
    /// overwrites paytmRedeemAmount.
    /// </summary>
    public void EnterPaytmNumber(bool isShow, float amount = 0)
    {
        if (isShow) paytmRedeemAmount = amount;
        enterPaytmNumber.SetActive(isShow);
    }

    /// <summary>
    /// Destroy is deferred until the end of the frame. childCount and GetChild indices therefore
    /// stay fixed during the loop, and every child present at the call is removed.
    /// </summary>
    private void EmptyContainer(Transform parent)
    {
        for (var i = 0; i < parent.childCount; i++)
        {
            Destroy(parent.GetChild(i).gameObject);
        }
    }


    /// <summary>
    /// Sends the user id both as a JSON string and as a form field. The reply is handled by the
    /// GetKycDetails case, which rebuilds kycStatus and calls UpdateKYCUI. UpdateData calls this,
    /// and so does the OK button of the SetKycDetails reply, so the status shown follows each
    /// submit.
    /// </summary>
    private void GetKYCStatus()
    {
        string data = "{\"userId\":\"" + GlobalGameManager.USER_ID + "\"}";
        WWWForm form = new WWWForm();
        form.AddField("userId", GlobalGameManager.USER_ID);
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true, true, "", false, true);
        WebServices.instance.SendRequest(RequestType.GetKycDetails, data, true, true, OnServerResponseFound, null, form);
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, false, true, "", false, true);
    }

    /// <summary>
    /// The comparison is exact and case-sensitive. "verified", an empty string or any other text
    /// gives white.
    /// </summary>
    private Color GetKycStatusColor(string status)
    {
        if (status == "Pending") return Color.yellow;
        if (status == "Verified") return Color.green;
        if (status == "Rejected") return Color.red;
        return Color.white;
    }

    /// <summary>
    /// Clears the transaction rows before the request, so an earlier fetch leaves no rows behind.
    /// The reply is handled by the GetTransaction case, which hides the loading screen.
    /// </summary>
    private void GetTransactionData()
    {
        var transaction = new GetTransactionData()
        {
            userId = "" + GlobalGameManager.USER_ID
        };

        string data = JsonMapper.ToJson(transaction);
        EmptyContainer(transactionDataContainer);
        WebServices.instance.SendRequest(RequestType.GetTransaction, data, true, true, OnServerResponseFound, null);
    }

    public void IsEditingAdhaar(bool value)
    {
        isEditingAdhaar = value;
    }

    private void KycImageLoadAtStart()
    {
        if (GlobalGameManager.AdhaarFront != null)
        {
            adhaarFrontImageObject.GetComponent<RawImage>().texture = GlobalGameManager.AdhaarFront;
        }
        if (GlobalGameManager.AdhaarBack != null)
        {
            adhaarBackImageObject.GetComponent<RawImage>().texture = GlobalGameManager.AdhaarBack;
        }
        if (GlobalGameManager.Pan != null)
        {
            PanImageObject.GetComponent<RawImage>().texture = GlobalGameManager.Pan;
        }
    }

    /// <summary>
    /// Shows the loading screen and clears the old rows. The GetGameHistory case hides the loading
    /// screen again once the reply arrives, on success or failure.
    /// </summary>
    private void LoadGameHistory()
    {
        string data = "{\"userId\":\"" + GlobalGameManager.USER_ID + "\"}";
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true, true, "", false, true);
        EmptyContainer(gameHistoryContainer);
        WebServices.instance.SendRequest(RequestType.GetGameHistory, data, true, true, OnServerResponseFound, null);
    }

    /// <summary>
    /// Same order as LoadGameHistory: loading screen on, container cleared, request sent. The
    /// GetReferalHistory case turns the loading screen off.
    /// </summary>
    private void LoadReferalHistory()
    {
        string data = "{\"userId\":\"" + GlobalGameManager.USER_ID + "\"}";
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true, true, "", false, true);
        EmptyContainer(referalPointContainer);
        WebServices.instance.SendRequest(RequestType.GetReferalHistory, data, true, true, OnServerResponseFound, null);
    }
    /// <summary>
    /// Reads the clicked button from EventSystem.current.currentSelectedGameObject, so it has to be
    /// called from that button's onClick while it is still the selected object. Every button is set
    /// to inactive first, which leaves exactly the clicked one with active_tick.
    /// </summary>
    public void select_withdraw_amount(int amount)
    {
        selected_withdraw_amount = amount;
        foreach (var item in all_withdraw_amount_button)
        {
            item.transform.Find("active").GetComponent<Image>().sprite = inactive_tick;
        }
        EventSystem.current.currentSelectedGameObject.gameObject.transform.Find("active").GetComponent<Image>().sprite = active_tick;
    }

    /// <summary>
    /// Reads the four bank inputs by child name under subScreens[3] and fills both a JSON body and
    /// a form with them. It then runs the Utility checks in a fixed order and stops at the first
    /// failure with its own message. The SetKycDetails case handles the reply.
    /// </summary>
    public void OnBankDetailsSubmit()
    {
        var kyc = new UpdateKYCData
        {
            userId = "" + GlobalGameManager.USER_ID,
            mobile = GlobalGameManager.instance.GetPlayerPersonalDetails().mobileNo
        };

        var bankDetails = subScreens[3].transform;
        kyc.accno = bankDetails.Find("Number").GetComponent<InputField>().text;
        kyc.accHolderName = bankDetails.Find("Name").GetComponent<InputField>().text;
        kyc.ifsc = bankDetails.Find("IFSC").GetComponent<InputField>().text;
        kyc.bankName = bankDetails.Find("BankName").GetComponent<InputField>().text;
        // The city is always "India" here. The City input under subScreens[3], which UpdateKYCUI
        // fills from the server, is not read.
        kyc.bankCity = "India";


        // The form is built before validation. When any check below fails, the method returns and
        // both the form and the JSON object are dropped unsent.
        WWWForm form = new WWWForm();

        form.AddField("userId", GlobalGameManager.USER_ID);
        form.AddField("mobile", GlobalGameManager.instance.GetPlayerPersonalDetails().mobileNo);
        form.AddField("accno", bankDetails.Find("Number").GetComponent<InputField>().text);
        form.AddField("accHolderName", bankDetails.Find("Name").GetComponent<InputField>().text);
        form.AddField("ifsc", bankDetails.Find("IFSC").GetComponent<InputField>().text);
        form.AddField("bankName", bankDetails.Find("BankName").GetComponent<InputField>().text);
        form.AddField("bankCity","India");

        // The checks run in order: account number, holder name, IFSC, bank name, city. The user
        // sees only the message for the first field that fails.
        if (!Utility.IsValidAccountNo(kyc.accno))
        {
            MainMenuController.instance.ShowMessage("Please enter valid account number.");
            return;
        }
        if (!Utility.IsValidAccountHolderName(kyc.accHolderName))
        {
            MainMenuController.instance.ShowMessage("Please enter valid account holder name.");
            return;
        }
        if (!Utility.IsValidIFSC(kyc.ifsc))
        {
            MainMenuController.instance.ShowMessage("Please enter valid IFSC code.");
            return;
        }
        if (!Utility.IsValidBannkName(kyc.bankName))
        {
            MainMenuController.instance.ShowMessage("Please enter valid bank name.");
            return;
        }
        if (!Utility.IsValidbankCity(kyc.bankCity))
        {
            MainMenuController.instance.ShowMessage("Please enter valid bank city.");
            return;
        }
        string data = JsonMapper.ToJson(kyc);

        // The loading screen is shown only once every check has passed. The SetKycDetails case
        // removes it with DestroyOldScreens.
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true, true, "", false, true);
        Debug.Log(GameConstants.GAME_URLS[19]);
        WebServices.instance.SendRequest(RequestType.SetKycDetails, data, true, true, OnServerResponseFound, null, form);
    }

    public void OnClickOnAddMoney()
    {
        MainMenuController.instance.ToggleScreen(ScreenType.PAYMENT, true, true, "", false, true, null, null, null, "", "");
    }

    /// <summary>
    /// Moves one screen right or left and wraps at both ends. With 10 screens, going right from 9
    /// gives 0 and going left from 0 gives 9. If the new index is listed in dummyDataIndices, the
    /// method calls itself in the same direction, so it keeps stepping until it reaches an unlisted
    /// index. At least one index must stay unlisted for this to stop. The header reads "Profile
    /// Details" on screen 1 and "Account Details" everywhere else.
    /// </summary>
    public void OnClickOnArrowButtons(bool isClickOnLeftArrow)
    {
        if (loadingScreen.activeInHierarchy)
        {
            Debug.LogError("loading screen is active cannot change screen");
            return;
        }

        if (!isClickOnLeftArrow)
        {
            currentScreenIndex++;
            if (currentScreenIndex > subScreens.Length - 1)
            {
                currentScreenIndex = 0;
            }
        }
        else
        {
            currentScreenIndex--;
            if (currentScreenIndex < 0)
            {
                currentScreenIndex = subScreens.Length - 1;
            }
        }
        // After the wrap above, the index is out of range only when subScreens is empty: the wrap
        // then yields 0, which fails this test and is only logged.
        if (currentScreenIndex < 0 || currentScreenIndex > subScreens.Length - 1)
        {
            Debug.LogError("Index out of range exception found currentScreenIndex is not valid = " + currentScreenIndex);
        }
        else
        {
            ActivateOnlyOneScreen();
        }

        // ActivateOnlyOneScreen has already shown the listed screen, and any fetch it started has
        // already been sent. The recursive call then moves on and activates the next screen.
        if (dummyDataIndices.Contains(currentScreenIndex))
        {
            Debug.Log("Dummy Data found    " + currentScreenIndex);
            OnClickOnArrowButtons(isClickOnLeftArrow);
            return;
        }

        switch (currentScreenIndex)
        {
            case 1:
                headerText.text = "Profile Details";
                break;

            default:
                headerText.text = "Account Details";
                break;
        }
    }

    public void OnClickOnChangePassword()
    {
        SoundManager.instance.PlayClickSound();
        // The registration screen gets its sub-screen as the string form of the CHANGE_PASSWORD
        // enum's integer value.
        MainMenuController.instance.ToggleScreen(ScreenType.REGISTRATION, true, true, "" + (int)RegistrationScreens.CHANGE_PASSWORD, false, true);
    }

    public void OnClickOnLogOut()
    {
        SoundManager.instance.PlayClickSound();
        // Nothing is done until the user confirms. OnLogoutConfirmed runs only on "Yes", and "No"
        // has no callback.
        MainMenuController.instance.ShowMessage("Are you sure you want to logout?", OnLogoutConfirmed, null, "Yes", "No");
    }

    public void OnClickOnProfile()
    {
        // imageName has to be set before the picker opens, because the string-path callback routes
        // the chosen image by this value.
        imageName = "profileImage";
        NativeFunctionalityIntegration.SharedInstance.LoadImageFromGallary(OnImageLoadedFromGallary,imageName);
    }
  

    /// <summary>
    /// Requires internet, a non-negative user id and a non-empty email that passes both
    /// Utility.IsValidEmailId and the regex below. Each failure shows its own message and returns.
    /// Once every check passes, it composes a text from the referral code and the portal URL.
    /// </summary>
    public void OnClickOnShareReferralCode()
    {
        if (!WebServices.instance.IsInternetAvailable())
        {
            MainMenuController.instance.ShowMessage("Please make sure your internet connection is working fine");
            return;
        }

        if (GlobalGameManager.USER_ID >= 0)
        {
            if (referalEmailAddressInputField.text.Length <= 0)
            {
                MainMenuController.instance.ShowMessage("Please fill Email field");
                Debug.LogError("empty email");
                return;
            }
            if (!Utility.IsValidEmailId(referalEmailAddressInputField.text))
            {
                MainMenuController.instance.ShowMessage("Please enter valid email id");
                Debug.LogError("invalid Email");
                return;
            }
            var isEmail = Regex.IsMatch(referalEmailAddressInputField.text,
                @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z",
                RegexOptions.IgnoreCase);
            if (!isEmail)
            {
                Debug.LogError("regex validated = " + isEmail);
                MainMenuController.instance.ShowMessage("email address is not valid.");
                return;
            }

            var body =
                "referal code:" + playerPersonalDetails.referralCode +
                "\nDownload the Thunder Rummy from  " + GlobalGameManager.instance.GetPortalURL();
        }
    }

    /// <summary>
    /// Requires name and mobile to be non-empty. A blank email is replaced with a generated default
    /// address. An email that fails Utility.IsValidEmailId returns with no message. The mobile must
    /// be exactly 10 characters; only the length is checked. The multipart form is posted by
    /// WaitForFormData_image, which also hides the loading screen.
    /// </summary>
    public void OnClickOnUpdateProfile()
    {
        if (!WebServices.instance.IsInternetAvailable())
        {
            MainMenuController.instance.ShowMessage("Please make sure your internet connection is working fine");
            return;
        }
        Debug.LogError("Yet to manage update profile");

        if (GlobalGameManager.USER_ID >= 0)
        {
            if (userNameInputField.text.Length <= 0  || mobileNoInputField.text.Length <= 0)
            {
                MainMenuController.instance.ShowMessage("Please fill all the field");
                return;
            }
            if (emailIdInputField.text.Length <= 0)
            {
                // The integer overload of Random.Range excludes its upper bound, so the number
                // lies between 111111 and 9999998. The generated address is written into the input
                // field, so it is also what is sent and later saved.
                emailIdInputField.text = "default" + UnityEngine.Random.Range(111111, 9999999) + "@gmail.com";
            }
            if (!Utility.IsValidEmailId(emailIdInputField.text))
            {
                return;
            }
            if (mobileNoInputField.text.Length != 10)
            {
                MainMenuController.instance.ShowMessage("Mobile number not valid.");
                return;
            }
            WWWForm form = new WWWForm();

            form.AddField("userId", "" + GlobalGameManager.USER_ID);
            form.AddField("name", userNameInputField.text);
            form.AddField("email", emailIdInputField.text);
            form.AddField("mobile", mobileNoInputField.text);
            form.AddField("country_name", countrySelectionDropDown.captionText.text);
            // The picture is attached only when a profile texture is cached. The PNG bytes come
            // from the copy returned by Utility.DuplicateTexture, not from the cached texture
            // itself.
            if (GlobalGameManager.playerProfileImage != null)
            {
                byte[] image = Utility.DuplicateTexture(GlobalGameManager.playerProfileImage).EncodeToPNG();
                if(image ==null)
                {
                    Debug.LogError("image is null ");
                }
                Debug.LogError("image byte code "+ image);
                Debug.LogError("URL " + GameConstants.GAME_URLS[9]);
                form.AddBinaryData("profileImage", image);
            }
            Debug.LogError("form data "+ form.data);

            MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true, true, "", false, true); ;
            StartCoroutine(WaitForFormData_image(form, RequestType.UpdateUserProfile));
        }
    }

    public void OnClickOnVisitSite()
    {
        Application.OpenURL(GlobalGameManager.instance.GetPortalURL());
    }


    /// <summary>
    /// Checks that the picked amount fits the winning balance, multiplies it by 10, and asks the
    /// user to choose between UPI and bank transfer. Nothing is sent from here: UPI waits for the
    /// UPI id panel, and bank transfer starts its coroutine at once.
    /// </summary>
    public void OnClickRedeemAmount()
    {
        if (!WebServices.instance.IsInternetAvailable())
        {
            MainMenuController.instance.ShowMessage("Please make sure your internet connection is working fine");
            return;
        }

        if (GlobalGameManager.USER_ID >= 0)
        {


            float redeemAmountInt = selected_withdraw_amount;
            Debug.LogError("redeemAmountInt = " + redeemAmountInt);

            // A tenth of the winning balance is the limit. Example: winningCoinText "1500" gives a
            // limit of 150, so a picked 100 passes and 200 is refused.
            if (redeemAmountInt > (float.Parse(winningCoinText.text) / 10)  )/// if entered coins is lass than available
            {
                MainMenuController.instance.ShowMessage("You do not have enough redeemable balance.");
                return;
            }

            // The value passed on is ten times the picked amount: 100 becomes 1000, for both the
            // UPI and the bank path.
            redeemAmountInt = redeemAmountInt * 10;
            // The first delegate belongs to the "UPI Transfer" button: it stores the amount and
            // opens the UPI id panel. The second belongs to "Bank Transfer": it starts the bank
            // coroutine and shows the loading screen, which the coroutine hides once the reply
            // arrives.
            MainMenuController.instance.ShowMessage("Please choose your withdraw method.", delegate ()
            {
                EnterPaytmNumber(true, redeemAmountInt);

            },
            delegate
            {
                Debug.LogError("bankdetails account no = " + kycStatus.bankAcNumber);
                StartCoroutine(send_withdraw_request_bank(redeemAmountInt.ToString()));
                MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true, true, "", false, true);
            }, "UPI Transfer", "Bank Transfer");

        }
    }

    /// <summary>
    /// Clears the redeem input, then posts a form with type "bank", the user id, the amount and the
    /// bank fields stored in kycStatus. A success value of 1 calls UpdateData so that the balances
    /// are fetched again. Any other value shows the server's message.
    /// </summary>
    public IEnumerator send_withdraw_request_bank(string amount)
    {
        redeemInputField.text = "";

        Debug.Log("transaction data api call satrt");
        WWWForm form = new WWWForm();
        form.AddField("user_id", GlobalGameManager.USER_ID);
        form.AddField("type", "bank");
        form.AddField("bank_account_no", kycStatus.bankAcNumber);
        form.AddField("bank_ifsc_code", kycStatus.bankIfsc);
        form.AddField("bank_account_name", kycStatus.bankAcName);
        form.AddField("amount", amount);


        var uri = "http://payments.example:3001/withdraw";
        UnityWebRequest request = UnityWebRequest.Post(uri, form);

        // The coroutine waits for the reply without blocking the frame. The loading screen is
        // hidden before the body is read, so it goes away whatever the outcome.
        yield return request.SendWebRequest();
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, false, true, "", false, true);

        Debug.Log("transaction responce = " + request.downloadHandler.text);
        // Newtonsoft maps the body onto withdraw. Missing fields keep their defaults, so a body
        // without success leaves it at 0 and the message branch runs.
        var result2 = JsonConvert.DeserializeObject<withdraw>(request.downloadHandler.text);

        if (result2.success == 1)
        {
            UpdateData();
            MainMenuController.instance.ShowMessage("WithDraw Request is send Successfully.");
        }
        else
        {
            MainMenuController.instance.ShowMessage(result2.message);
        }
    }



    /// <summary>
    /// Checks only internet, the user id and a non-empty feedback field. Nothing is sent or stored.
    /// </summary>
    public void OnClickSubmitFeddBack()
    {
        if (!WebServices.instance.IsInternetAvailable())
        {
            MainMenuController.instance.ShowMessage("Please make sure your internet connection is working fine");
            return;
        }

        if (GlobalGameManager.USER_ID >= 0)
        {
            if (feedBackField.text.Length <= 0)
            {
                MainMenuController.instance.ShowMessage("Please fill  the field");
                return;
            }
        }
    }

    /// <summary>
    /// kyc selects the check set: "adhaar" or "pan"; any other value passes through with no effect.
    /// Aadhaar needs exactly 12 characters and both card images loaded, with their objects active.
    /// PAN needs 10 characters matching five letters, four digits and one letter, plus its image.
    /// "ABCDE1234F" matches and "ABCD12345F" does not. Nothing is sent after the checks.
    /// </summary>
    public void OnClickUpdateKYC(string kyc)
    {
        if (!WebServices.instance.IsInternetAvailable())
        {
            MainMenuController.instance.ShowMessage("Please make sure your internet connection is working fine");
            return;
        }

        if (GlobalGameManager.USER_ID >= 0)
        {
            if (kyc == "adhaar")
            {
                if (adhaarCardInputField.text.Length <= 0)
                {
                    MainMenuController.instance.ShowMessage("Please fill Adhaar Number");
                    return;
                }

                if (adhaarCardInputField.text.Length != 12)
                {
                    MainMenuController.instance.ShowMessage("Adhaar number is not valid.");
                    return;
                }

                // The image must be both cached in GlobalGameManager and shown. A texture cached
                // while its object is inactive still fails this check.
                if (GlobalGameManager.AdhaarFront == null || !adhaarFrontImageObject.activeSelf)
                {
                    MainMenuController.instance.ShowMessage("Please select Adhaar card front image");
                    return;
                }
                if (GlobalGameManager.AdhaarBack == null || !adhaarBackImageObject.activeSelf)
                {
                    MainMenuController.instance.ShowMessage("Please select Adhaar card back image");
                    return;
                }
            }
            else if (kyc == "pan")
            {
                if (panCardInputField.text.Length <= 0)
                {
                    MainMenuController.instance.ShowMessage("Please fill the Pan Number");
                    return;
                }

                if (panCardInputField.text.Length != 10)
                {
                    MainMenuController.instance.ShowMessage("pan number is not valid.");
                    return;
                }
                var isPan = new Regex("^[a-zA-Z]{5}[0-9]{4}[a-zA-Z]{1}$").Match(panCardInputField.text).Success;
                if (!isPan)
                {
                    MainMenuController.instance.ShowMessage("pan  number is not valid.");
                    return; 
                }
                Debug.LogError("success");

                if (GlobalGameManager.Pan == null || !PanImageObject.activeSelf)
                {
                    MainMenuController.instance.ShowMessage("Please select Pan card image");
                    return;
                }
            }
        }
    }

    private void OnDisable()
    {
        instance = null;
    }

    private void OnEnable()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the picked sprite's texture in the small profile photo and caches it in
    /// GlobalGameManager. The player-details photo is not changed by this overload.
    /// </summary>
    private void OnImageLoadedFromGallary(Sprite image)
    {
        Texture2D texture = image.texture;
        profileImage.transform.Find("Mask/Photo").GetComponent<RawImage>().texture = texture;
        GlobalGameManager.playerProfileImage = texture;
    }

#region GetImageFromPhotoLibrary
/// <summary>
/// Reads the file bytes at imagePath into a 2×2 texture; LoadImage resizes it to the image's real
/// size. A missing or unreadable path makes File.ReadAllBytes throw before anything is shown. The
/// sprite covers the whole texture with a centred pivot. imageName then picks which object and
/// which GlobalGameManager cache receive it.
/// </summary>
public void OnImageLoadedFromGallary(string imagePath)
    {
        Debug.LogError("0");
        Sprite image = null;
        Texture2D loadedTexture = new Texture2D(2, 2);
        loadedTexture.LoadImage(System.IO.File.ReadAllBytes(imagePath));
        image = Sprite.Create(loadedTexture, new Rect(0, 0, loadedTexture.width, loadedTexture.height), new Vector2(0.5f, 0.5f));

        Debug.LogError("1");
        switch (imageName)
        {
            case "front":
                Debug.LogError("2");
                adhaarFrontImageObject.GetComponent<RawImage>().texture = image.texture;
                GlobalGameManager.AdhaarFront = image.texture;
                adhaarFrontImageObject.SetActive(true);
                Debug.LogError("3");
                break;
            case "back":
                Debug.LogError("2");
                adhaarBackImageObject.GetComponent<RawImage>().texture = image.texture;
                GlobalGameManager.AdhaarBack = image.texture;
                adhaarBackImageObject.SetActive(true);
                Debug.LogError("3");
                break;
            // "face" fills the PAN image slot and the GlobalGameManager.Pan cache that
            // OnClickUpdateKYC checks.
            case "face":
                Debug.LogError("4");
                PanImageObject.GetComponent<RawImage>().texture = image.texture;
                GlobalGameManager.Pan = image.texture;
                PanImageObject.SetActive(true);
                Debug.LogError("5");
                break;
                
            // The profile case updates both photo slots, the small profile image and the
            // player-details panel, and caches the texture for the upload in
            // OnClickOnUpdateProfile.
            case "profileImage":
                Debug.LogError("6");
                profileImage.transform.Find("Mask/Photo").GetComponent<RawImage>().texture = image.texture;
                playerDetailsPanel.transform.Find("PlayerProfile/Mask/Photo").GetComponent<RawImage>().texture = image.texture;
                GlobalGameManager.playerProfileImage = image.texture;
                Debug.LogError("7");
                break;

            default:
                Debug.LogError("Un hnadled image name   --->  " + imageName);
                break;
        }
    }
    #endregion

    /// <summary>
    /// GlobalGameManager.LogOut runs first, so UpdateAllText then redraws from the logged-out
    /// state. Registration opens with "1" as its sub-screen argument.
    /// </summary>
    public void OnLogoutConfirmed()
    {
        GlobalGameManager.instance.LogOut();
        MainMenuController.instance.UpdateAllText();
        MainMenuController.instance.ToggleScreen(ScreenType.REGISTRATION, true, false, "" + 1, false, true);
    }

    /// <summary>
    /// Copies the cached profile texture into both photo slots and hides the "Loading" child under
    /// profileImage. Start calls it when a texture is already cached, and it can also be called
    /// once a download finishes.
    /// </summary>
    public void OnProfileDownloaded()
    {
        Debug.Log("Applying Profile photo");
        profileImage.transform.Find("Mask/Photo").GetComponent<RawImage>().texture = GlobalGameManager.playerProfileImage;
        playerDetailsPanel.transform.Find("PlayerProfile/Mask/Photo").GetComponent<RawImage>().texture = GlobalGameManager.playerProfileImage;
        profileImage.transform.Find("Loading").gameObject.SetActive(false);
    }

    /// <summary>
    /// Tweens the bar towards the reported progress in steps of 0.1. At progress 0.8 or more it
    /// animates to progress + 0.1, so 0.9 goes to 1.0. Below that it adds 0.1 to the current fill
    /// only while the fill is at most 0.8: a fill of 0.3 goes to 0.4, and a fill of 0.85 is left
    /// alone.
    /// </summary>
    public void OnProgressBarUpdated(float progress, RequestType requestType)
    {
        if (progressBarImage != null)
        {
            if (progress >= 0.8f)
            {
                DOTweenModuleUI.DOFillAmount(progressBarImage, progress + 0.1f, 0.1f);
                return;
            }
            float val = progressBarImage.fillAmount;
            if (val <= 0.8f)
            {
                DOTweenModuleUI.DOFillAmount(progressBarImage, val + 0.1f, 0.1f);
            }
        }
    }

    /// <summary>
    /// 0 shows every row. Any other value shows only rows whose GameObject name equals its string
    /// form. SpawnHistoryData_ names rows by kind: "0" referral, "1" Dragon Tiger, "2" ANDARBAHAR,
    /// "3" 7UPDOWN, "4" rummy, "5" Teenpatti, "6" Ludo, "7" Aviator, "8" CarRoulette, "9" ROULETTE,
    /// "10" FRUITCUTTER, "11" DreamCatcher, "12" Deposit, "13" Withdraw. Because 0 means all,
    /// referral rows have no filter of their own.
    /// </summary>
    public void Transaction_Filter(int i)
    {
        foreach (Transform t in transactionDataContainer)
        {
            if (i == 0)
            {
                t.gameObject.SetActive(true);
            }
            else if (i.ToString() == t.gameObject.name)
            {
                t.gameObject.SetActive(true);
            }
            else
            {
                t.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Merges the inner lists into one list, sorts it newest first by created, and instantiates one
    /// row per entry. Each row needs children named srno, type, amount, orderId, status and time.
    /// The srno label numbers rows from 1 in the sorted order.
    /// </summary>
    private void SpawnHistoryData_(List<List<transaction>> _data)
    {
        Debug.Log("transaction lenth  =  " + _data.Count);

        List<transaction> AllData = new List<transaction>();

        foreach (List<transaction> list in _data)
        {
            if (list.Count > 0)
            {
                AllData.AddRange(list);
            }
        }

        // OrderByDescending is a stable sort, so rows with the same created value keep the order
        // in which the lists were merged.
        AllData = AllData.OrderByDescending(x => x.created).ToList();

        Debug.Log("all data count  = " + AllData.Count);

        for (var i = 0; i < AllData.Count; i++)
        {
            var data = AllData[i];

            // Example: betvalue 20 and coins 5 give 25. If either value is null, the sum is null.
            data.winWallet = data.betvalue + data.coins;
            var dailyBonusObj = Instantiate(transactionDataObj, transactionDataContainer);
            // These start empty. A row that matches no branch below shows empty type, amount, id
            // and status, and keeps the instantiated name ending in "(Clone)", so only filter 0
            // shows it.
            var Type = "";
            var amount = "";
            var orderId = "";
            var status = "";

            // The ludo, withdraw, FRUITCUTTER and ROULETTE tests are separate ifs, and the chain
            // from DreamCatcher to carroulette comes after them. A later match overwrites an
            // earlier one: a row with game "ludo" and gameType "Point" ends up as "Point Rummy"
            // under name "4".
            if (data.game == "ludo")
            {
                dailyBonusObj.name = "6";
                amount = data.coins.ToString();
                Type = "Ludo";
                orderId = data.tableId.ToString();
                // Ludo and FRUITCUTTER count a loss only when Iswin is exactly "Loss". Rummy rows
                // use Iswin "0", and the table games use type "1". Every other value shows "Win".
                if (data.Iswin == "Loss")
                {
                    status = "Loss";
                }
                else
                {
                    status = "Win";
                }
            }

            if (data.category == "withdraw")
            {
                dailyBonusObj.name = "13";
                amount = data.amount.ToString();
                Type = "Withdraw";
                // Withdraw, referral and deposit rows get a random id from 1000 to 999998, drawn
                // again every time the list is rendered, so these ids change between visits.
                orderId = UnityEngine.Random.Range(1000, 999999).ToString();
                status = data.status;
            }


            if (data.gameName == "FRUITCUTTER")
            {
                dailyBonusObj.name = "10";
                amount = data.coins.ToString();
                Type = "FRUITCUTTER" ;
                orderId = data.tableId.ToString();
                if (data.Iswin == "Loss")
                {
                    status = "Loss";
                }
                else
                {
                    status = "Win";
                }
            }

            if (data.gameName == "ROULETTE")
            {
                dailyBonusObj.name = "9";
                amount = data.coins.ToString();
                Type = "ROULETTE";
                orderId = data.tableId.ToString();
                if (data.type == "1")
                {
                    status = "Loss";
                }
                else
                {
                    status = "Win";
                }
            }

            if (data.gameName == "DreamCatcher")
            {
                dailyBonusObj.name = "11";
                amount = data.amount.ToString();
                Type = "DREAMCATCHER";
                orderId = data.tableId.ToString();
                if (data.type == "1")
                {
                    status = "Loss";
                }
                else
                {
                    status = "Win";
                }
            }
            else if (data.category == "referal_log")
            {
                dailyBonusObj.name = "0";
                amount = data.referalAmount.ToString();
                // The checks are case-sensitive substring tests, tried in order: "Signup" gives
                // "SignUp Bonus", "Register" gives "Refer Bonus", and anything else shows the raw
                // text. A null referalAmountBy throws NullReferenceException here.
                if (data.referalAmountBy.Contains("Signup"))
                { Type = "SignUp Bonus"; }
                else if (data.referalAmountBy.Contains("Register"))
                    Type = "Refer Bonus";
                else Type = data.referalAmountBy;

                orderId = UnityEngine.Random.Range(1000, 999999).ToString();
                status = "Bonus Created";
            }
            else if (data.type == "Deposit")
            {
                dailyBonusObj.name = "12";
                amount = data.amount.ToString();
                Type = "Deposit";
                orderId = UnityEngine.Random.Range(1000, 999999).ToString();
                status = data.status;
            }
            else if (data.gameType == "Point")
            {
                dailyBonusObj.name = "4";
                amount = data.winnigAmount.ToString();
                Type = "Point Rummy";
                orderId = data.tableId.ToString();
                if (data.Iswin == "0")
                {
                    status = "Loss";
                }
                else
                {
                    status = "Win";
                }
            }
            else if (data.gameType == "Pool")
            {
                dailyBonusObj.name = "4";
                amount = data.winnigAmount.ToString();

                Type = "Pool Rummy";
                orderId = data.tableId.ToString();
                if (data.Iswin == "0")
                {
                    status = "Loss";
                }
                else
                {
                    status = "Win";
                }
            }
            else if (data.gameName == "7UPDOWN")
            {
                dailyBonusObj.name = "3";
                amount = data.amount.ToString();
                orderId = data.tableId.ToString();
                Type = "7UPDOWN";


                if (data.type == "1")
                {
                    status = "Loss";
                }
                else
                {
                    status = "Win";
                }
            }
            else if (data.gameName == "DVST")
            {
                dailyBonusObj.name = "1";
                amount = data.amount.ToString();
                orderId = data.tableId.ToString();
                Type = "Dragon Tiger";


                if (data.type == "1")
                {
                    status = "Loss";
                }
                else
                {
                    status = "Win";
                }
            }
            else if (data.gameName == "Aviator")
            {
                dailyBonusObj.name = "7";
                amount = data.amount.ToString();
                orderId = data.tableId.ToString();
                Type = "Aviator";


                if (data.type == "1")
                {
                    status = "Loss";
                }
                else
                {
                    status = "Win";
                }
            }
            else if (data.gameName == "ANDARBAHAR")
            {
                dailyBonusObj.name = "2";
                amount = data.amount.ToString();
                orderId = data.tableId.ToString();
                Type = "ANDARBAHAR";


                if (data.type == "1")
                {
                    status = "Loss";
                }
                else
                {
                    status = "Win";
                }
            }
            else if (data.gameName == "TEENPATTI")
            {
                dailyBonusObj.name = "5";
                amount = data.amount.ToString();
                orderId = data.tableId.ToString();
                Type = "Teenpatti";


                if (data.type == "1")
                {
                    status = "Loss";
                }
                else
                {
                    status = "Win";
                }
            }
            else if (data.gameType == "Bestof")
            {
                dailyBonusObj.name = "4";
                amount = data.winnigAmount.ToString();

                Type = "Deal Rummy";
                orderId = data.tableId.ToString();
                if (data.Iswin == "0")
                {
                    status = "Loss";
                }
                else
                {
                    status = "Win";
                }
            }
            else if (data.gameName == "carroulette")
            {
                dailyBonusObj.name = "8";
                amount = data.amount.ToString();
                Type = "CarRoulette";
                orderId = data.tableId.ToString();
                if (data.type == "1")
                {
                    status = "Loss";
                }
                else
                {
                    status = "Win";
                }
            }
            Debug.LogError("Adding Data = "+ (i+1)+ "  type= " + Type + "  amount = " + amount + "   orderid= " + orderId + "   stutus = " + status);
            dailyBonusObj.transform.Find("srno").GetComponent<Text>().text = "" + (i + 1);
            dailyBonusObj.transform.Find("type").GetComponent<Text>().text = Type;
            dailyBonusObj.transform.Find("amount").GetComponent<Text>().text = amount;
            dailyBonusObj.transform.Find("orderId").GetComponent<Text>().text = orderId;
            dailyBonusObj.transform.Find("status").GetComponent<Text>().text = (status);
            var date = data.created;
            Debug.Log(date);
            dailyBonusObj.transform.Find("time").GetComponent<Text>().text = date.Date + ":" + date.Month + ":" + date.Year;

            // This second assignment wins, so the time label shows the created DateTime in its
            // default string form for the current culture.
            dailyBonusObj.transform.Find("time").GetComponent<Text>().text = "" + date;
        }
    }

    /// <summary>
    /// Shared callback for every SendRequest made here. An error flag with a non-empty message, or
    /// an empty response, hides the loading screen, shows a message and returns to the main menu
    /// before any parsing. Otherwise it switches on requestType, and a type with no case is only
    /// logged.
    /// </summary>
    public void OnServerResponseFound(RequestType requestType, string serverResponse, bool isShowErrorMessage, string errorMessage)
    {
        if (isShowErrorMessage && errorMessage.Length > 0)
        {
            MainMenuController.instance.ToggleScreen(ScreenType.LOADING, false, true, "", false, true);
            MainMenuController.instance.ShowMessage(errorMessage);
            MainMenuController.instance.ToggleScreen(ScreenType.MAIN_MENU, true, true, "", false, true);
            return;
        }

        if (serverResponse.Length <= 0)
        {
            MainMenuController.instance.ToggleScreen(ScreenType.LOADING, false, true, "", false, true);
            MainMenuController.instance.ShowMessage("Server is not responding please try again later.");
            MainMenuController.instance.ToggleScreen(ScreenType.MAIN_MENU, true, true, "", false, true);
            return;
        }

        switch (requestType)
        {

            // The loading screen is removed with DestroyOldScreens. A message containing the
            // server's "kyc added succesfully" text is shown in friendlier words. Pressing OK
            // calls GetKYCStatus, so the summary screen reloads with the new bank status.
            case RequestType.SetKycDetails:
                {
                    MainMenuController.instance.DestroyOldScreens(ScreenType.LOADING, false);
                    var result = JsonMapper.ToObject(serverResponse);
                    var message = result["message"].ToString();
                    if  ( message.Contains("kyc added succesfully"))
                    {
                        message = "Bank details submitted successfully";
                    }
                    MainMenuController.instance.ShowMessage(message,()=> {
                        GetKYCStatus();
                    },"OK");
                }
                break;
            // Counts as success when the text of success contains "1". Otherwise kycStatus and the
            // UI stay as they were, and only the loading screen is hidden.
            case RequestType.GetKycDetails:
                {
                    var result = JsonMapper.ToObject(serverResponse);
                    MainMenuController.instance.ToggleScreen(ScreenType.LOADING, false, true, "", false, true);
                    if (result["success"].ToString().Contains("1"))
                    {
                        kycStatus = new KYCStatus
                        {
                            adharNumber = result["data"]["adharCard_no"].ToString(),
                            adharStatus = result["data"]["is_aadharVerified"].ToString(),
                            panNumber = result["data"]["panCard_no"].ToString(),
                            panStatus = result["data"]["is_panVerified"].ToString()
                        };
                        var accno = result["data"]["accno"];
                        var accHolderName = result["data"]["acc_holderName"];
                        var ifsc = result["data"]["ifsc"];
                        var bankName = result["data"]["bank_name"];
                        var bankCity = result["data"]["bank_city"];
                        var isBankVerified = result["data"]["is_bankVerified"];
                        var isKycVerified = result["data"]["kyc_status"];
                        // Bank fields that are null in the reply become empty strings. That keeps
                        // the length tests and string.IsNullOrEmpty checks in UpdateKYCUI working
                        // on rows with no bank data.
                        kycStatus.bankAcNumber = (accno == null) ? "" : accno.ToString();
                        kycStatus.bankAcName = (accHolderName == null) ? "" : accHolderName.ToString();
                        kycStatus.bankIfsc = (ifsc == null) ? "" : ifsc.ToString();
                        kycStatus.bankName = (bankName == null) ? "" : bankName.ToString();
                        kycStatus.bankCity = (bankCity == null) ? "" : bankCity.ToString();
                        kycStatus.isBankVerified = (isBankVerified == null) ? "" : isBankVerified.ToString();
                        kycStatus.isKycVerified = (isKycVerified == null) ? "" : isKycVerified.ToString();
                        UpdateKYCUI();
                    }
                }
                break;
            // Adds one row per entry of result with a 1-based number, the referred user, the
            // signup amount and a parsed date. A success value whose text lacks "1" shows the
            // server's message and adds nothing.
            case RequestType.GetReferalHistory:
                {
                    JsonData referalPointList = JsonMapper.ToObject(serverResponse);
                    MainMenuController.instance.ToggleScreen(ScreenType.LOADING, false, true, "", false, true);

                    if (!referalPointList["success"].ToString().Contains("1"))
                    {
                        MainMenuController.instance.ShowMessage(referalPointList["message"].ToString());
                    }
                    else
                    {
                        for (int i = 0; i < referalPointList["result"].Count; i++)
                        {
                            GameObject g = Instantiate(referalPointObj, referalPointContainer);
                            g.transform.Find("sr").GetComponent<Text>().text = "" + (i + 1);
                            g.transform.Find("username").GetComponent<Text>().text = referalPointList["result"][i]["referralUser"].ToString();
                            g.transform.Find("rewardPoint").GetComponent<Text>().text = referalPointList["result"][i]["singupAmt"].ToString();
                            var date = DateTime.Parse(referalPointList["result"][i]["date"].ToString());
                            Debug.Log(date);

                            // date.Date is a DateTime at midnight, so the label gets its full
                            // string form followed by ":" and the month and year numbers.
                            g.transform.Find("date").GetComponent<Text>().text = date.Date + ":" + date.Month + ":" + date.Year;
                        }
                    }
                }
                break;
            case RequestType.GetGameHistory:
                {
                    JsonData gameHistoryList = JsonMapper.ToObject(serverResponse);
                    MainMenuController.instance.ToggleScreen(ScreenType.LOADING, false, true, "", false, true);

                    if (!gameHistoryList["success"].ToString().Contains("1"))
                    {
                        MainMenuController.instance.ShowMessage(gameHistoryList["message"].ToString());
                    }
                    else
                    {
                        for (int i = 0; i < gameHistoryList["result"].Count; i++)
                        {
                            GameObject g = Instantiate(gameHistoryObj, gameHistoryContainer);
                            g.transform.Find("sr").GetComponent<Text>().text = "" + (i + 1);
                            g.transform.Find("tableid").GetComponent<Text>().text = gameHistoryList["result"][i]["tableId"].ToString();
                            g.transform.Find("gametype").GetComponent<Text>().text = gameHistoryList["result"][i]["gameType"].ToString();
                            g.transform.Find("betvalue").GetComponent<Text>().text = gameHistoryList["result"][i]["betValue"].ToString();
                            // The sign is "+" only when isWin is exactly "Win" and "-" for
                            // anything else. isWin "Win" with 50 shows "Win\n(+50)"; "Loss" with
                            // 50 shows "Loss\n(-50)".
                            g.transform.Find("winloss").GetComponent<Text>().text = gameHistoryList["result"][i]["isWin"].ToString() + "\n(" + (gameHistoryList["result"][i]["isWin"].ToString() == "Win" ? "+" : "-") + gameHistoryList["result"][i]["winOrLossAmount"].ToString() + ")";
                            var date = DateTime.Parse(gameHistoryList["result"][i]["dateAndTime"].ToString());
                            Debug.Log(date);

                            g.transform.Find("date").GetComponent<Text>().text = date.Date + ":" + date.Month + ":" + date.Year;
                        }
                    }
                }
                break;

            // Success needs status to be the JSON boolean true. With status true, only a message
            // containing "Withdraw amount successfully" shows the success dialog, whose OK calls
            // UpdateData. Any other message with status true shows nothing.
            case RequestType.WithdrawAmount:
                {
                    MainMenuController.instance.DestroyOldScreens(ScreenType.LOADING, false);

                    var result = JsonMapper.ToObject(serverResponse);
                    var message = result["msg"].ToString();

                    if (!result["status"].Equals(true))
                    {
                        MainMenuController.instance.ShowMessage(message);
                    }
                    else
                    {
                        if (message.Contains("Withdraw amount successfully"))
                        {
                            MainMenuController.instance.ShowMessage("Withdraw request submitted successfully.", () =>
                            {
                                UpdateData();
                            });
                        }
                    }

                    break;
                }

            // Reverses each inner list in place before merging. SpawnHistoryData_ then sorts by
            // created with a stable sort, so the reversal only decides the order of rows with
            // equal timestamps. The loading screen is hidden on every path through this case.
            case RequestType.GetTransaction:
                {
                    var result = JsonConvert.DeserializeObject<Transaction_data>(serverResponse);
                    if (result.success == 1)
                    {
                        if (result.data.Count > 0)
                        {
                            foreach (List<transaction>  list  in result.data)
                            {
                                list.Reverse();
                            }
                            SpawnHistoryData_(result.data);
                        }
                        else
                        {
                            MainMenuController.instance.ShowMessage("No record found");
                        }
                    }
                    else
                    {
                        MainMenuController.instance.ShowMessage("Server response not found.");
                    }
                    MainMenuController.instance.ToggleScreen(ScreenType.LOADING, false, true, "", false, true);

                    break;
                }

            // Builds the same login payload as UpdateData and sends a Login request with the
            // progress callback, so the wallet figures are read again through the Login case.
            case RequestType.UpdateReferredAmount:
                {
                    var result = JsonMapper.ToObject(serverResponse);
                    LoginData socialLoginData = new LoginData();
                    LoginType loginType = GlobalGameManager.instance.GetLoginType();
                    socialLoginData.email = (loginType == LoginType.TYPE_WEBSITE) ? playerPersonalDetails.mobileNo : playerPersonalDetails.socialId;
                    socialLoginData.password = (loginType == LoginType.TYPE_WEBSITE) ? playerPersonalDetails.password : playerPersonalDetails.socialId; ;
                    socialLoginData.LoginType = (loginType == LoginType.TYPE_WEBSITE) ? "phone" : "Facebook";
                    socialLoginData.deviceId = GlobalGameManager.instance.GetDeviceId();
                    string data = JsonMapper.ToJson(socialLoginData);
                    WebServices.instance.SendRequest(RequestType.Login, data, true, true, OnServerResponseFound, OnProgressBarUpdated);
                }
                break;
            // Handles both UpdateData's refresh and the re-login above. Only a status of boolean
            // true updates the profile. A failed reply whose raw text contains the blocked-user
            // phrase opens a contact dialog, and any other failure is ignored.
            case RequestType.Login:
                if (serverResponse.Length > 0)
                {
                    JsonData result = JsonMapper.ToObject(serverResponse);
                    if (result["status"].Equals(true))
                    {
                        playerPersonalDetails.userName = result["result"]["userName"].ToString();
                        playerPersonalDetails.emailId = result["result"]["emailId"].ToString();
                        playerPersonalDetails.mobileNo = result["result"]["mobile"].ToString();
                        playerPersonalDetails.countryName = result["result"]["countryName"].ToString();
                        playerPersonalDetails.socialId = result["result"]["socialId"].ToString();
                        // The image URL is taken from userProfile when that is non-empty.
                        // Otherwise, if socialId is non-empty, the URL is set to userProfile's
                        // text or "". When both are empty, the old URL is kept.
                        if (result["result"]["userProfile"] != null && result["result"]["userProfile"].ToString().Length > 0)
                        {
                            playerPersonalDetails.userProfileImageUrl = result["result"]["userProfile"].ToString();
                        }
                        else if (result["result"]["socialId"] != null && result["result"]["socialId"].ToString().Length > 0)
                        {
                            playerPersonalDetails.userProfileImageUrl = result["result"]["userProfile"] == null ? "" : result["result"]["userProfile"].ToString();
                        }
                        // An empty or missing referral code in the reply leaves the stored code
                        // unchanged.
                        if (result["result"]["referalCode"] != null && result["result"]["referalCode"].ToString().Length > 0)
                        {
                            playerPersonalDetails.referralCode = result["result"]["referalCode"].ToString();
                        }

                        // gamePoints 1, 0, 3 and 5 are first filled from mainWallet, then index 0
                        // and 5 are set again further down. Example with mainWallet 250 and
                        // winWallet 40, both whole numbers: index 0 ends as "290" (the float sum),
                        // index 1 and 3 as the processed mainWallet, and index 5 as the processed
                        // winWallet.
                        if (result["result"]["mainWallet"] == null || result["result"]["mainWallet"].ToString().Length <= 0)
                        {
                            playerPersonalDetails.gamePoints[1] = "000";
                        }
                        else
                        {
                            playerPersonalDetails.gamePoints[1] = Utility.DeleteDecimals(result["result"]["mainWallet"].ToString());
                        }


                        if (result["result"]["mainWallet"] == null || result["result"]["mainWallet"].ToString().Length <= 0)
                        {
                            playerPersonalDetails.gamePoints[0] = "000";
                        }
                        else
                        {

                            playerPersonalDetails.gamePoints[0] = Utility.DeleteDecimals(result["result"]["mainWallet"].ToString());
                        }

                        playerPersonalDetails.clubid = result["result"]["club_id"].ToString();


                        Debug.LogError("bonus coins = ");
                        // bonus2 is read only when the raw response text contains "bonus2". An
                        // empty value shows "0". Otherwise it is parsed into bonusCoins on the
                        // GlobalGameManager details and shown after Utility.DeleteDecimals.
                        if (serverResponse.Contains("bonus2"))
                        {
                            Debug.LogError(result["result"]["bonus2"] == null ? "" : result["result"]["bonus2"].ToString());
                            if (result["result"]["bonus2"] == null || result["result"]["bonus2"].ToString().Length <= 0)
                            {
                                BonusText_profile.text = "0";
                            }
                            else
                            {
                                GlobalGameManager.instance.GetPlayerPersonalDetails().bonusCoins = float.Parse(result["result"]["bonus2"].ToString());
                                BonusText_profile.text = Utility.DeleteDecimals(result["result"]["bonus2"].ToString());
                            }
                        }
                        // Fills every withdrawable and winning label with winWallet's raw text.
                        // The rupee label shows a tenth of it: "450" gives "45₹". winningCoinText
                        // set here is the balance OnClickRedeemAmount checks against.
                        if (serverResponse.Contains("winWallet"))
                        {
                            
                        if (result["result"]["winWallet"] == null || result["result"]["winWallet"].ToString().Length <= 0)
                            {
                                var value = "0";
                                withdrawable_Coin_Text.text = value;
                                winningCoinText.text = value;
                                withdrawable_Coin_Text.text = value;
                                withdrawableText_profile.text = value;
                                withdrawable_Amount_Text.text = "0₹";
                            }
                            else
                            {
                                var value = result["result"]["winWallet"].ToString();
                                withdrawable_Coin_Text.text = value;
                                winningCoinText.text = value;
                                withdrawable_Coin_Text.text = value;
                                withdrawable_Amount_Text.text = "" + (float.Parse(value) / 10) + "₹";

                                withdrawableText_profile.text = value;
                            }
                        } 

                        if (result["result"]["mainWallet"] == null || result["result"]["mainWallet"].ToString().Length <= 0)
                        {
                            playerPersonalDetails.gamePoints[3] = "0";
                        }
                        else
                        {
                            playerPersonalDetails.gamePoints[3] = Utility.DeleteDecimals(result["result"]["mainWallet"].ToString());
                        }
                        if (result["result"]["mainWallet"] == null || result["result"]["mainWallet"].ToString().Length <= 0)
                        {
                            playerPersonalDetails.gamePoints[3] = "0";
                        }
                        else
                        {
                            playerPersonalDetails.gamePoints[5] = Utility.DeleteDecimals((result["result"]["mainWallet"].ToString()));
                        }

                        if (result["result"]["mainWallet"] == null || result["result"]["mainWallet"].ToString().Length <= 0)
                        {
                            playerPersonalDetails.mainWallet = "0";
                        }
                        else
                        {
                            playerPersonalDetails.mainWallet = Utility.DeleteDecimals(result["result"]["mainWallet"].ToString());
                        }
                        if (result["result"]["winWallet"] == null || result["result"]["winWallet"].ToString().Length <= 0)
                        {
                            playerPersonalDetails.winWallet = "0";
                        }
                        else
                        {
                            playerPersonalDetails.winWallet = Utility.DeleteDecimals(result["result"]["winWallet"].ToString());
                        }
                        
                        // float.Parse needs both wallet strings to be numeric. The "0" defaults
                        // above make sure that holds when the server sends nothing.
                        playerPersonalDetails.gamePoints[0] = (float.Parse(playerPersonalDetails.mainWallet) + float.Parse(playerPersonalDetails.winWallet)).ToString();
                        playerPersonalDetails.gamePoints[5] = playerPersonalDetails.winWallet;

                        // gamePointsText[i] reads gamePoints[i], so gamePoints must have at least
                        // as many entries as there are labels. Index 0 also feeds the main,
                        // profile and redeem coin labels.
                        for (int i = 0; i < gamePointsText.Length; i++)
                        {
                            if (i == 0)
                            {
                                string coins_text = Utility.ConvertAmountText("" + playerPersonalDetails.gamePoints[i]);
                                coinsText.text = coins_text;
                                coinsText_profile.text = Utility.ConvertAmountText("" + playerPersonalDetails.gamePoints[0]);
                                coinTextInRedeemScreen.text = coins_text;
                            }
                            gamePointsText[i].text = Utility.ConvertAmountText("" + playerPersonalDetails.gamePoints[i]);
                        }
                        // totalReward shows mainWallet's raw text, not the processed value.
                        totalReward.text = result["result"]["mainWallet"].ToString();
                        refferalCodeText.text = playerPersonalDetails.referralCode;
                        userNameInputField.text = userNameText.text = playerPersonalDetails.userName;
                        emailIdInputField.text = playerPersonalDetails.emailId;
                        mobileNoInputField.text = playerPersonalDetails.mobileNo;
                        countrySelectionDropDown.captionText.text = playerPersonalDetails.countryName;
                        totalCoinSpentText.text = playerPersonalDetails.gamePoints[5];

                        // The updated details are handed back to GlobalGameManager before
                        // UpdateAllText, so other screens redraw from them. The profile picture is
                        // then downloaded, and MainMenuController.OnUserProfileDownloaded handles
                        // the result.
                        GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails);
                        MainMenuController.instance.UpdateAllText();
                        Debug.LogError("user profile image url  = " + playerPersonalDetails.userProfileImageUrl);
                        WebServices.instance.DownloadImage(playerPersonalDetails.userProfileImageUrl, "userProfile", MainMenuController.instance.OnUserProfileDownloaded);
                    }
                    else if (serverResponse.Contains("User is blocked by admin"))
                    {
                        // "Contact Us" opens the portal URL, and "Cancel" only closes the dialog.
                        MainMenuController.instance.ShowMessage("Your record is obstructed by administrator please reach us to unblock your account.", () =>
                        {
                            Application.OpenURL(GlobalGameManager.instance.GetPortalURL());
                        }, () =>
                        {

                        }, "Contact Us", "Cancel");


                    }
                }
                break;

            default:
                Debug.LogError("Unexpected Request type found = " + requestType + "  expecting login ... ");
                break;
        }
        Debug.Log("Enter in PlayerProfileManager data");
    }
    /// <summary>
    /// Does the same as the bank coroutine but with type "upi" and the given UPI id. The stored
    /// kycStatus bank fields are posted as well. The redeem input is cleared by the caller,
    /// OnSubmitPaytmMobile, not here.
    /// </summary>
    public IEnumerator send_withdraw_request_Payupi(string amount ,string upiid)
    {
        Debug.Log("transaction data api call satrt");
        WWWForm form = new WWWForm();
        form.AddField("user_id", GlobalGameManager.USER_ID);
        form.AddField("type", "upi");
        form.AddField("bank_account_no", kycStatus.bankAcNumber);
        form.AddField("bank_ifsc_code", kycStatus.bankIfsc);
        form.AddField("bank_account_name", kycStatus.bankAcName);
        form.AddField("upi_id", upiid);
        form.AddField("amount", amount);



        var uri = "http://payments.example:3001/withdraw";
        UnityWebRequest request = UnityWebRequest.Post(uri, form);

        yield return request.SendWebRequest();
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, false, true, "", false, true);

        Debug.Log("transaction responce = " + request.downloadHandler.text);
        var result2 = JsonConvert.DeserializeObject<withdraw>(request.downloadHandler.text);

        if (result2.success == 1)
        {
            UpdateData();
            MainMenuController.instance.ShowMessage("WithDraw Request is send Successfully.");
        }
        else
        {
            MainMenuController.instance.ShowMessage(result2.message);
        }
    }

    /// <summary>
    /// The only format check is for an "@", so "name@bank" passes and anything without it is
    /// refused. The amount comes from paytmRedeemAmount, stored when the UPI option was picked. The
    /// loading screen shown here is hidden by the coroutine once the reply arrives.
    /// </summary>
    public void OnSubmitPaytmMobile(InputField field)
    {
        if (!field.text.Contains("@"))
        {
            MainMenuController.instance.ShowMessage("Please enter valid UPI ID");
            return;
        }
        StartCoroutine(send_withdraw_request_Payupi(paytmRedeemAmount.ToString(), field.text));
        redeemInputField.text = "";
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true, true, "", false, true);
        EnterPaytmNumber(false);
    }


    /// <summary>
    /// OnClickOnArrowButtons(false) steps once before showing, so setting 4 opens screen 5, whose
    /// activation starts the transaction fetch. The wallet refresh is skipped when the menu's
    /// profile type is support.
    /// </summary>
    public void onclicktransactions()
    {
        playerPersonalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
        currentScreenIndex = -1;
        MainMenuController.instance.isSupportProfile = false;
        currentScreenIndex = 4;
        OnClickOnArrowButtons(false);
        if ( MainMenuController.instance.profile_screen_type != profile_screens_enums.support)
        {
            UpdateData();
        }
    }
    /// <summary>
    /// Picks a start index from MainMenuController.profile_screen_type and steps once to the right.
    /// The screen shown is therefore one past the value set: -1 opens 0, kyc's 1 opens 2,
    /// withdraw's 3 opens 4, and transaction's 4 opens 5. Support's 9 opens 10, or 0 when there are
    /// only ten screens.
    /// </summary>
    private void Start()
    {
        UserIDText.text = "ID : " + GlobalGameManager.USER_ID;
        playerPersonalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
        currentScreenIndex = -1;
        if (MainMenuController.instance.profile_screen_type == profile_screens_enums.support)
        {
            MainMenuController.instance.isSupportProfile = false;
            currentScreenIndex = 9;
        }

        else if (MainMenuController.instance.profile_screen_type == profile_screens_enums.withdraw)
        {
            MainMenuController.instance.isSupportProfile = false;
            currentScreenIndex = 3;
        }

        else if (MainMenuController.instance.profile_screen_type == profile_screens_enums.transaction)
        {
            MainMenuController.instance.isSupportProfile = false;
            currentScreenIndex = 4;
        }
        else if (MainMenuController.instance.profile_screen_type == profile_screens_enums.kyc)
        {
            MainMenuController.instance.isSupportProfile = false;
            currentScreenIndex = 1;
        }
        OnClickOnArrowButtons(false);

        // Support is the one profile type that skips the KYC and wallet refresh on start.
        if(MainMenuController.instance.profile_screen_type != profile_screens_enums.support)
        {
            UpdateData();
        }

        // A picture cached by an earlier download or pick is shown at once, without waiting for a
        // new download.
        if (GlobalGameManager.playerProfileImage != null)
        {
            OnProfileDownloaded();
        }
    }

    /// <summary>
    /// Shows the loading screen and resets the progress bar. It then sends GetKYCStatus and a Login
    /// request built from the stored credentials. Website logins send mobile and password with type
    /// "phone"; other logins send socialId for both fields with type "Facebook". Both replies come
    /// back through OnServerResponseFound, in whatever order the server answers.
    /// </summary>
    private void UpdateData()
    {
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true, true, "", false, true); ;
        playerPersonalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
        LoginData socialLoginData = new LoginData();
        LoginType loginType = GlobalGameManager.instance.GetLoginType();
        socialLoginData.email = (loginType == LoginType.TYPE_WEBSITE) ? playerPersonalDetails.mobileNo : playerPersonalDetails.socialId;
        socialLoginData.password = (loginType == LoginType.TYPE_WEBSITE) ? playerPersonalDetails.password : playerPersonalDetails.socialId; ;
        socialLoginData.LoginType = (loginType == LoginType.TYPE_WEBSITE) ? "phone" : "Facebook";
        socialLoginData.deviceId = GlobalGameManager.instance.GetDeviceId();
        if (progressBarImage != null)
            progressBarImage.fillAmount = 0;
        string data = JsonMapper.ToJson(socialLoginData);
        GetKYCStatus();
        WebServices.instance.SendRequest(RequestType.Login, data, true, true, OnServerResponseFound, OnProgressBarUpdated);
    }

    /// <summary>
    /// Writes kycStatus into the summary children of subScreens[2] and the bank inputs of
    /// subScreens[3], found by child name. A button label turns to "Update" when its number is
    /// non-empty. It is not set back to its default text when the value later becomes empty.
    /// </summary>
    private void UpdateKYCUI()
    {
        var kycObj = subScreens[2].transform;
        kycObj.Find("Adhar/Text").GetComponent<Text>().text = kycStatus.adharNumber;
        kycObj.Find("Pan/Text").GetComponent<Text>().text = kycStatus.panNumber;
        kycObj.Find("Adhar/Status").GetComponent<Text>().text = kycStatus.adharStatus;
        kycObj.Find("Pan/Status").GetComponent<Text>().text = kycStatus.panStatus;
        kycObj.Find("Adhar/Status").GetComponent<Text>().color = GetKycStatusColor(kycStatus.adharStatus);
        kycObj.Find("Pan/Status").GetComponent<Text>().color = GetKycStatusColor(kycStatus.panStatus);
        kycObj.Find("BankDetails/Text").GetComponent<Text>().text = kycStatus.bankAcNumber;
        kycObj.Find("BankDetails/Status").GetComponent<Text>().text = kycStatus.isBankVerified;
        kycObj.Find("BankDetails/Status").GetComponent<Text>().color = GetKycStatusColor(kycStatus.isBankVerified);

        if (!string.IsNullOrEmpty(kycObj.Find("BankDetails/Text").GetComponent<Text>().text))
        {
        kycObj.Find("BankDetails/btn/Text").GetComponent<Text>().text = "Update";
        }
        if (!string.IsNullOrEmpty(kycObj.Find("Pan/Text").GetComponent<Text>().text))
        {
            kycObj.Find("Pan/btn/Text").GetComponent<Text>().text = "Update";
        }
        if (!string.IsNullOrEmpty(kycObj.Find("Adhar/Text").GetComponent<Text>().text))
        {
            kycObj.Find("Adhar/btn/Text").GetComponent<Text>().text = "Update";
        }

        var bankDetails = subScreens[3].transform;
            bankDetails.Find("Number").GetComponent<InputField>().text = kycStatus.bankAcNumber;
        bankDetails.Find("Name").GetComponent<InputField>().text = kycStatus.bankAcName;
        bankDetails.Find("IFSC").GetComponent<InputField>().text = kycStatus.bankIfsc;
        bankDetails.Find("BankName").GetComponent<InputField>().text = kycStatus.bankName;

        // Only an account number longer than five characters shows the redeem-screen bank line and
        // hides the add-account button. Bank name "Example Bank" with account "12345678" shows
        // "Exampl@12345678". An empty bank name leaves the line's old text.
        if (kycStatus.bankAcNumber.Length > 5)
        {
            Bank_acount_details_txt_redeem.gameObject.SetActive(true);
            Bank_acount_msg_redeem.text = "Bank & UPI";
            add_bank_account_btn_redeem.gameObject.SetActive(false);
            Debug.LogError("bank_details = " + kycStatus.bankName);
            if (kycStatus.bankName.Length > 6)
            {
                Bank_acount_details_txt_redeem.text = kycStatus.bankName.Substring(0, 6) + "@" + kycStatus.bankAcNumber;
            }
            else
            {
                if (kycStatus.bankName.Length > 0)
                {
                    Bank_acount_details_txt_redeem.text = kycStatus.bankName + "@" + kycStatus.bankAcNumber;
                }
            }
          
        }


        bankDetails.Find("City").GetComponent<InputField>().text = kycStatus.bankCity;
        // "Update" appears only when isBankVerified is exactly "Verified"; any other status shows
        // "Submit".
        bankDetails.Find("Submit/Text").GetComponent<Text>().text = (kycStatus.isBankVerified == "Verified") ? "Update" : "Submit";
    }

    private void UpdateUserReferrAmount()
    {
        Debug.Log("Updating Referal Amount");
        string data = "{\"userId\":\"" + GlobalGameManager.USER_ID + "\"}";
        WebServices.instance.SendRequest(RequestType.UpdateReferredAmount, data, true, true, OnServerResponseFound);
    }

    private IEnumerator WaitForFormData(WWW www, RequestType request)
    {
        if (progressBarImage != null)
        {
            progressBarImage.fillAmount = 0;
        }
        int count = 0;
        int timeOutValueInSeconds = 120;
        while (www.progress < 1 && count < timeOutValueInSeconds)
        {
            OnProgressBarUpdated(www.progress, request);
            yield return new WaitForSeconds(.1f);
            count++;
        }
        yield return new WaitUntil(() => www.isDone);

        OnProgressBarUpdated(www.progress, request);

        Debug.Log("update profile response found = " + www.text);
        JsonData result = JsonMapper.ToObject(www.text);
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, false, true, "", false, true); ;
        MainMenuController.instance.ShowMessage(result["message"].ToString());

        if (!result["message"].ToString().Contains("Profile updated successfully"))
        {
            Debug.LogError("Cannot update profile");
        }
        else
        {
            playerPersonalDetails.userName = userNameInputField.text;
            playerPersonalDetails.emailId = emailIdInputField.text;
            playerPersonalDetails.mobileNo = mobileNoInputField.text;
            playerPersonalDetails.countryName = countrySelectionDropDown.captionText.text;
            GlobalGameManager.playerProfileImage = (Texture2D)profileImage.transform.Find("Mask/Photo").GetComponent<RawImage>().texture;
            GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails);
            MainMenuController.instance.UpdateUserProfile();
            MainMenuController.instance.UpdateAllText();
        }
    }

    /// <summary>
    /// Posts the multipart form to GAME_URLS[9] and waits for the reply. The progress bar is reset,
    /// the loading screen hidden, and the server's message shown as is. Success is detected by the
    /// "Profile updated successfully" text. On success, the current field values and the shown
    /// photo are copied into the cached details and the GlobalGameManager image, and the menu is
    /// redrawn.
    /// </summary>
    private IEnumerator WaitForFormData_image(WWWForm www_form, RequestType request)
    { 
        UnityWebRequest www = UnityWebRequest.Post(GameConstants.GAME_URLS[9], www_form);

        yield return www.SendWebRequest();
        if (progressBarImage != null)
        {
            progressBarImage.fillAmount = 0;
        }

        Debug.Log("update profile response found = " + www.downloadHandler.text);
        JsonData result = JsonMapper.ToObject(www.downloadHandler.text);
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, false, true, "", false, true); ;
        MainMenuController.instance.ShowMessage(result["message"].ToString());

        if (!result["message"].ToString().Contains("Profile updated successfully"))
        {
            Debug.LogError("Cannot update profile");
        }
        else
        {
            playerPersonalDetails.userName = userNameInputField.text;
            playerPersonalDetails.emailId = emailIdInputField.text;
            playerPersonalDetails.mobileNo = mobileNoInputField.text;
            playerPersonalDetails.countryName = countrySelectionDropDown.captionText.text;
            
            // The cast assumes the photo slot holds a Texture2D, which is what the gallery and
            // download paths put there.
            GlobalGameManager.playerProfileImage = (Texture2D)profileImage.transform.Find("Mask/Photo").GetComponent<RawImage>().texture;
            GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails);
            MainMenuController.instance.UpdateUserProfile();
            MainMenuController.instance.UpdateAllText();
        }
    }
}
