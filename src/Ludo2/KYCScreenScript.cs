/*
 * Runs the in-game KYC flow. It loads the player's KYC record from the server, caches it in
 * kycDetails, and shows one panel at a time from kycScreens, using a KYCScreens value cast to an
 * index. Button clicks arrive as string event names in OnClickOnButton. Each click either switches
 * panels, edits a bank field locally through a shared input pop-up, or shows the loading screen
 * and sends a WebServices request. Every request is answered by OnServerResponseFound, which
 * closes the loading screen, parses the JSON with LitJson and moves to the next panel. The click
 * handlers and the response handler share the record, the player details and changedMobileNumber,
 * so a typed mobile number becomes the player's number only after the server accepts it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Ludo2
{
    /// <summary>
    /// Screen component with a static handle. Awake publishes it through instance. Each OnEnable
    /// reloads the player details and decides whether the cached record can be shown as is or must
    /// be fetched again.
    /// </summary>
    public class KYCScreenScript : MonoBehaviour
    {
        /// <summary>
        /// Set to this component in Awake, so other scripts can reach the screen without holding a
        /// reference. If several copies wake, the last one to wake is the one held.
        /// </summary>
        public static KYCScreenScript instance=null;

        /// <summary>
        /// Panels are addressed by (int)KYCScreens, so the array order in the scene must follow the
        /// enum order. The kyc_submit_mobile and submit_otp cases also read children through the
        /// literal indices 2 and 3. Those slots must hold the panels with the Mobile and OTP input
        /// fields.
        /// </summary>
        public GameObject[] kycScreens;

        [Header("...Field Pop Up...")]
        public GameObject fieldPopUp;
        public InputField fieldPopUpInputField;
        public Text fieldPopUpDesc;
        public Text headingText;
        /// <summary>
        /// Validator for the field currently in the pop-up, run by the submit_field event. Hiding
        /// the pop-up does not clear it. It is replaced only when ToggleFieldPopUp shows the pop-up
        /// again.
        /// </summary>
        Action onClickOnSubmitFeild;
        /// <summary>
        /// Coroutines that DestroyAllRunningCoroutines stops together when the component is
        /// destroyed.
        /// </summary>
        List<IEnumerator> listOfImageDownloadCorotines = new List<IEnumerator>();
        /// <summary>
        /// Read again from GlobalGameManager in every Init. Changes made here reach the global
        /// store only through SetPlayerPersonalDetails. The panels and the mobile, OTP and bank
        /// requests all read mobileNo, emailId and userName from this field.
        /// </summary>
        PlayerPersonalDetails playerPersonalDetails;
        /// <summary>
        /// The number typed for a mobile change, held here until the server accepts it. Read when
        /// ChangeMobile succeeds and when SetKycDetails answers with an OTP request.
        /// </summary>
        public string changedMobileNumber ="";

        /// <summary>
        /// Cached KYC record. Init treats null, or a userId of zero or below, as not yet fetched. A
        /// successful GetKycDetails response replaces it with a new object carrying the player's
        /// id, so later enables show it without a request. Bank field edits from the pop-up are
        /// written here before they are ever sent.
        /// </summary>
        [SerializeField]
        KycDetails kycDetails;

        /// <summary>
        /// 512000 is 500 × 1024, the same 500kb limit that the Aadhaar and PAN upload labels name.
        /// </summary>
        const float MAX_FILE_SIZE = 512000f;

        /// <summary>
        /// Sprites from the most recent image downloads. The GetKycDetails download callbacks set
        /// them together with the matching kycDetails images.
        /// </summary>
        public Sprite downloadedAadharFront, downloadedAadharBack, downloadedPan;

        #region DEFAULT_METHODS

        /// <summary>
        /// Publishing in Awake, which runs before OnEnable, means instance is already set when Init
        /// runs for the first time.
        /// </summary>
        private void Awake()
        {
            instance = this;
        }

        // Start is called before the first frame update
        void Start()
        {
          
        }

       

        /// <summary>
        /// Runs Init each time the screen object is activated. Reopening the screen therefore
        /// refreshes it from the cache or from the server.
        /// </summary>
        void OnEnable()
        {
            Init();
        }


        /// <summary>
        /// Stops every non-null coroutine in the tracked list when the component is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            DestroyAllRunningCoroutines();
        }

        #endregion

        #region PRIVATE_METHODS

        /// <summary>
        /// Chooses how the screen opens. A request for BankDetails always refetches the record and
        /// returns early, leaving defaultKycScreen unchanged. An empty or unfetched cache also
        /// triggers a fetch. Otherwise Details is shown straight from the cache. Both fetch paths
        /// end in OnServerResponseFound, whose GetKycDetails branch opens Details. Only the last
        /// two paths reset defaultKycScreen to Details.
        /// </summary>
        void Init()
        {
            playerPersonalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
            if (MainMenuController.instance.defaultKycScreen == KYCScreens.BankDetails)
            {
                UserIdData userIdData = new UserIdData();
                userIdData.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
                MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
                // The loading screen shown just above is removed by OnServerResponseFound when the
                // GetKycDetails answer or its error arrives.
                WebServices.instance.SendRequest(RequestType.GetKycDetails, LitJson.JsonMapper.ToJson(userIdData), true, true, OnServerResponseFound);
                return;
            }
            else if (kycDetails == null || kycDetails.userId <= 0)
            {
                // Nothing is cached yet, so the record is fetched. A null user id is sent as an
                // empty string in this branch.
                UserIdData userIdData = new UserIdData();
                userIdData.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId ?? "";
                MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
                WebServices.instance.SendRequest(RequestType.GetKycDetails, LitJson.JsonMapper.ToJson(userIdData), true, true, OnServerResponseFound);

            }
            else
            {
                // A fetched record is cached, so Details is filled from kycDetails with no
                // request.
                ShowKYCScreen(KYCScreens.Details);
            }
            // Later enables take the ordinary path until defaultKycScreen is set to BankDetails
            // again.
            MainMenuController.instance.defaultKycScreen = KYCScreens.Details;
        }

        #endregion

        #region PUBLIC REGION

        /// <summary>
        /// Single entry point for the screen's buttons, keyed by the event string each button
        /// passes. A click sound plays before every event, including unknown ones, which are only
        /// logged. Cases that send a request show the loading screen first. A failed check shows a
        /// message and returns without sending anything.
        /// </summary>
        public void OnClickOnButton(string eventName)
        {
            SoundManager.instance.PlaySound(Sounds.Click);
            switch (eventName)
            {
                case "close":
                    // Leaves the KYC screen and goes to payout management.
                    MainMenuController.instance.ShowScreen(MainMenuScreens.PayoutManagement);

                    break;
                case "edit_mobile":
                    ShowKYCScreen(KYCScreens.MobileChangeOrVerify);
                    break;

                // -----------------------------------------------------------
                // Kyc Details Screen
                // -----------------------------------------------------------
                #region KYC_DETAILS_SCREEN
                case "kyc_details":
                    // Acts as the back action from a sub-panel. When the flow started from a
                    // redeem it returns to the wallet; otherwise it shows the Details panel.
                    if (MainMenuController.instance.isComeFromRedeem == true)
                    {
                        MainMenuController.instance.ShowScreen(MainMenuScreens.Wallet);
                    }
                    else
                    {
                        ShowKYCScreen(KYCScreens.Details);
                    }
                    break;
                case "kyc_bank":
                    ShowKYCScreen(KYCScreens.BankDetails);
                    break;

                case "edit_aadhar":
                    // selectId tells the edit panel which document is being edited: 0 for Aadhaar
                    // and 1 for PAN. It is set before the panel is opened.
                    GlobalGameManager.instance.selectId = 0;
                    showEditAadharPanScreen(true);
                    break;
                
                case "edit_pan":
                    GlobalGameManager.instance.selectId = 1;
                    showEditAadharPanScreen(true);
                    break;
                

                // Opens the panel for typing a new mobile number. Nothing is sent until
                // kyc_submit_mobile.
                case "kyc_add_mobile":                    
                    ShowKYCScreen(KYCScreens.EnterMobile);
                    break;
                case "show_verify_mobile":
                    // Verification needs a saved number that is not yet verified. The OTP is
                    // requested and the OTP panel opens at once. The ResendOtp answer later opens
                    // the same panel again and shows the server's message.
                    if (playerPersonalDetails.mobileNo.Length > 0)
                    {
                        if (kycDetails.isMobileVerified == false)
                        {
                            ReSendOtp(playerPersonalDetails.mobileNo);
                            ShowKYCScreen(KYCScreens.MobileOtpVerification);
                        }
                        else
                        {
                            MainMenuController.instance.ShowMessage("Your mobile number already verified.");
                        }
                    }
                    else
                    {
                        MainMenuController.instance.ShowMessage("Please add mobile number to verify it.");
                    }
                    break;
                // Returns to the Details panel.
                case "kyc_email":
                    ShowKYCScreen(KYCScreens.Details);
                    break;
                case "kyc_submit_mobile":
                    // Sends the number typed in the Mobile field of panel index 2, together with
                    // the player's current email, name and the fixed country "India". An invalid
                    // number stops here with a message. A null userId is sent as an empty string.
                    UpdateProfileData updateProfileData = new UpdateProfileData();
                    updateProfileData.mobile = kycScreens[2].transform.Find("Mobile").GetComponent<InputField>().text;
                    if (Utility.IsValidMobileNo(updateProfileData.mobile) == false)
                    {
                        MainMenuController.instance.ShowMessage("Please enter valid mobile number.");
                        return;
                    }
                    Debug.LogError("User Id "+ GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
                    updateProfileData.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId ?? "";
                    updateProfileData.email = playerPersonalDetails.emailId;
                    updateProfileData.country_name = "India";
                    updateProfileData.name = playerPersonalDetails.userName;
                    playerPersonalDetails.userName = updateProfileData.name;
                    playerPersonalDetails.emailId = updateProfileData.email;
                    // The ChangeMobile success handler reads the number back from
                    // changedMobileNumber to request the OTP, so it must be stored here before
                    // the request goes out. It reaches playerPersonalDetails and GlobalGameManager
                    // only once the server reports success.
                    changedMobileNumber = updateProfileData.mobile;
                    MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
                    WebServices.instance.SendRequest(RequestType.ChangeMobile, LitJson.JsonMapper.ToJson(updateProfileData), true, true, OnServerResponseFound);
                    break;
                case "submit_otp":
                    // Verifies the code against playerPersonalDetails.mobileNo. After a successful
                    // ChangeMobile this field already holds the new number. Only an empty code is
                    // rejected here; any other text is left for the server to judge.
                    OTPData otpData = new OTPData();
                    otpData.mobile = playerPersonalDetails.mobileNo;
                    otpData.otp = kycScreens[3].transform.Find("OTP").GetComponent<InputField>().text;
                    if (otpData.otp.Length <=0)
                    {
                        MainMenuController.instance.ShowMessage("Please enter valid OTP");
                        return;
                    }
                    // The OtpVerification branch of OnServerResponseFound closes this loading
                    // screen and decides which panel follows.
                    MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
                    WebServices.instance.SendRequest(RequestType.OtpVerification, LitJson.JsonMapper.ToJson(otpData), true, true, OnServerResponseFound);
                    break;
                case "resend_otp":
                    // Requests a fresh OTP for the saved number. No loading screen is shown for
                    // this request.
                    ReSendOtp(playerPersonalDetails.mobileNo);
                    break;
                case "kyc_adhar":
                    // Aadhaar is checked first, so when both documents are verified the user is
                    // asked to confirm an update. Yes opens the Aadhaar panel and No does nothing.
                    // An unverified Aadhaar with a verified PAN is refused, because only one
                    // document may be uploaded.
                    if (kycDetails.isAdharVerified == true)
                    {
                        MainMenuController.instance.ShowMessage("Your aadhaar is already verified are you sure you wants to update your aadhaar details?", () => { ShowKYCScreen(KYCScreens.Adhar); }, () => { }, "Yes", "No");
                    }
                    else if (kycDetails.isPanVerified)
                    {
                        MainMenuController.instance.ShowMessage("You have already submited your pan details you cannot upload multiple documents");
                    }
                    else
                    {
                        ShowKYCScreen(KYCScreens.Adhar);
                    }
                    break;
                case "edit_account_holder_name":
                    // All five edit_ cases follow one pattern. The pop-up opens with a prompt and
                    // a validator. On submit_field, a valid value closes the pop-up, is stored in
                    // kycDetails and is copied into the matching label on the BankDetails panel.
                    // An invalid value keeps the pop-up open and shows a message. Nothing reaches
                    // the server until submit_bank_details.
                    ToggleFieldPopUp(true, "Enter account holder name.", "account holder name", "Bank Details", InputField.ContentType.Standard,()=> {
                        if (Utility.IsValidAccountHolderName(fieldPopUpInputField.text))
                        {
                            ToggleFieldPopUp(false);
                            kycDetails.accountHolderName = fieldPopUpInputField.text;
                            kycScreens[(int)KYCScreens.BankDetails].transform.Find("AccountHolderName/Text").GetComponent<Text>().text = kycDetails.accountHolderName;                            
                        }
                        else
                        {
                            MainMenuController.instance.ShowMessage("Please enter valid Account holder name");
                        }
                    });
                    break;
                case "edit_account_no":
                    // IntegerNumber limits the pop-up field to digits before IsValidAccountNo
                    // checks the value.
                    ToggleFieldPopUp(true, "Enter your bank account no.", "Enter Account No", "Bank Details", InputField.ContentType.IntegerNumber, () => {
                        if (Utility.IsValidAccountNo(fieldPopUpInputField.text))
                        {
                            ToggleFieldPopUp(false);
                            kycDetails.accountNo = fieldPopUpInputField.text;
                            kycScreens[(int)KYCScreens.BankDetails].transform.Find("AccountNo/Text").GetComponent<Text>().text = kycDetails.accountNo;
                        }
                        else
                        {
                            MainMenuController.instance.ShowMessage("Please enter valid Bank Account no.");
                        }
                    });                    
                    break;
                case "edit_ifsc":
                    // Alphanumeric keeps symbols out of the IFSC field. The format itself is
                    // checked by IsValidIFSC.
                    ToggleFieldPopUp(true, "Enter bank IFSC code.", "IFSC code", "Bank Details", InputField.ContentType.Alphanumeric, () => {
                        if (Utility.IsValidIFSC(fieldPopUpInputField.text))
                        {
                            ToggleFieldPopUp(false);
                            kycDetails.ifscCode = fieldPopUpInputField.text;
                            kycScreens[(int)KYCScreens.BankDetails].transform.Find("IFSC/Text").GetComponent<Text>().text = kycDetails.ifscCode;
                        }
                        else
                        {
                            MainMenuController.instance.ShowMessage("Please enter valid IFSC code.");
                        }
                    });
                    break;
                    
                case "edit_bank_name":
                    // The Name content type capitalises each word as it is typed.
                    ToggleFieldPopUp(true, "Enter bank name", "Bank Name", "Bank Details", InputField.ContentType.Name, () => {
                        if (Utility.IsValidBannkName(fieldPopUpInputField.text))
                        {
                            ToggleFieldPopUp(false);
                            kycDetails.bankName = fieldPopUpInputField.text;
                            kycScreens[(int)KYCScreens.BankDetails].transform.Find("BankName/Text").GetComponent<Text>().text = kycDetails.bankName;
                        }
                        else
                        {
                            MainMenuController.instance.ShowMessage("Please enter valid Bank Name.");
                        }
                    });
                    break;

                case "edit_bank_address":
                    // The address only updates kycDetails and its label. submit_bank_details
                    // neither checks nor sends it.
                    ToggleFieldPopUp(true, "Enter bank address", "Bank Address", "Bank Details", InputField.ContentType.Standard, () => {
                        if (Utility.IsValidbankAddress(fieldPopUpInputField.text))
                        {
                            ToggleFieldPopUp(false);
                            kycDetails.bankAddress = fieldPopUpInputField.text;
                            kycScreens[(int)KYCScreens.BankDetails].transform.Find("Bank_Address/Text").GetComponent<Text>().text = kycDetails.bankAddress;
                        }
                        else
                        {
                            MainMenuController.instance.ShowMessage("Please enter valid Bank Address.");
                        }
                    });
                    break;

                case "submit_bank_details":
                    // The checks run in a fixed order and stop at the first failure: verified
                    // mobile, holder name format, holder name against the document names, account
                    // number, IFSC, then bank name.
                    if (kycDetails.isMobileVerified == false)
                    {
                        MainMenuController.instance.ShowMessage("Please verify your mobile number.");
                        return;
                    }
                    if (Utility.IsValidAccountHolderName(kycDetails.accountHolderName) == false)
                    {
                        MainMenuController.instance.ShowMessage("Please enter valid account holder name.");
                        return;
                    }
                    // The name match applies only when at least one document name is known. In
                    // that case the holder name must equal the Aadhaar or PAN name exactly. With
                    // aadharUserName "ABC DEF" and an empty panUserName, "ABC DEF" passes but "abc
                    // def" or "ABC  DEF" fails.
                    if(!string.IsNullOrEmpty(kycDetails.aadharUserName) || !string.IsNullOrEmpty(kycDetails.panUserName))
                    if (kycDetails.accountHolderName != kycDetails.aadharUserName && kycDetails.accountHolderName != kycDetails.panUserName)
                    {
                        MainMenuController.instance.ShowMessage("Your account name is not matching with aadhar name or pan name");
                        return;
                    }
                    if (Utility.IsValidAccountNo(kycDetails.accountNo) == false)
                    {
                        MainMenuController.instance.ShowMessage("Please enter valid account no.");
                        return;
                    }
                    if (Utility.IsValidIFSC(kycDetails.ifscCode) == false)
                    {
                        MainMenuController.instance.ShowMessage("Please enter valid IFSC code.");
                        return;
                    }
                    if (Utility.IsValidBannkName(kycDetails.bankName) == false)
                    {
                        MainMenuController.instance.ShowMessage("Please enter valid bank name.");
                        return;
                    }
                    // Document fields are sent as empty strings and bankCity as the fixed "None".
                    // This request therefore carries only the user id, the mobile number and the
                    // four checked bank fields.
                    AddKycData kycData = new AddKycData();
                    kycData.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId ?? "";
                    kycData.mobile = playerPersonalDetails.mobileNo;
                    kycData.panNo = "";
                    kycData.panImg = "";
                    kycData.aadharNo = "";
                    kycData.aadharFrontImg = "";
                    kycData.aadharBackImg = "";
                    kycData.accHolderName = kycDetails.accountHolderName;
                    kycData.accno = kycDetails.accountNo;
                    kycData.ifsc = kycDetails.ifscCode;
                    kycData.bankName = kycDetails.bankName;
                    kycData.bankCity = "None";
                    MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
                    // The SetKycDetails branch of OnServerResponseFound handles the answer. On
                    // success code 1 it goes back to Details, or to payout management after a
                    // redeem.
                    WebServices.instance.SendRequest(RequestType.SetKycDetails, LitJson.JsonMapper.ToJson(kycData), true, true, OnServerResponseFound);

                    break;
                case "submit_field":
                    // Runs the validator stored by the last ToggleFieldPopUp call. If none was
                    // stored, the click does nothing.
                    if (onClickOnSubmitFeild != null)
                    {
                        onClickOnSubmitFeild.Invoke();
                    }
                    break;
                case "close_field":
                    // Hides the pop-up without saving. kycDetails keeps its last accepted value,
                    // and the typed text is cleared the next time the pop-up is shown.
                    fieldPopUp.SetActive(false);
                    break;
                #endregion

                default:
                    // Any event name not matched above is only logged.
                    Debug.LogError("Unhandled event name found = " + eventName);
                    break;
            }

        }

        /// <summary>
        /// A separate panel for editing Aadhaar or PAN. It lives outside kycScreens and is toggled
        /// by showEditAadharPanScreen.
        /// </summary>
        public GameObject verifyAadharPanScreen ;
    
            /// <summary>
            /// Shows or hides the document edit panel. Hiding it refetches the KYC record. Changes
            /// made on that panel then appear when the GetKycDetails answer rebuilds kycDetails and
            /// opens Details.
            /// </summary>
            public void showEditAadharPanScreen(bool isShow)
        {
            verifyAadharPanScreen.SetActive(isShow);
            if (!isShow)
            {

                UserIdData userIdData = new UserIdData();
                userIdData.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
                MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
                WebServices.instance.SendRequest(RequestType.GetKycDetails, LitJson.JsonMapper.ToJson(userIdData), true, true, OnServerResponseFound);
            }

        }

        /// <summary>
        /// Builds the request body {"mobile":"…"} by string concatenation and sends it. The
        /// ResendOtp answer opens the OTP panel and shows the server's message.
        /// </summary>
        public void ReSendOtp(string mobile)
        {
            string toJSON = "{\"mobile\":\"" + mobile + "\"}";
            WebServices.instance.SendRequest(RequestType.ResendOtp, toJSON, true, true, OnServerResponseFound);
        }

        /// <summary>
        /// Copies kycDetails and playerPersonalDetails into the children of one panel. Each child
        /// is found by a fixed hierarchy path, so renaming a child in the scene breaks its lookup.
        /// Details is the default panel. The three mobile panels hold only input fields and are
        /// left as they are.
        /// </summary>
        void UpdateScreenData(KYCScreens kycScreenName= KYCScreens.Details)
        {
            switch (kycScreenName)
            {
                case KYCScreens.Details:
                    // Status colours follow one rule: green when verified, red when the status
                    // text contains "Rejected", yellow otherwise. The mobile status uses only
                    // green and yellow.
                    kycScreens[(int)KYCScreens.Details].transform.Find("MobileNo/TextBg/Text").GetComponent<Text>().text = playerPersonalDetails.mobileNo;
                    kycScreens[(int)KYCScreens.Details].transform.Find("Document/Adhar/TextBg/Text").GetComponent<Text>().text = kycDetails.adharNo;
                    kycScreens[(int)KYCScreens.Details].transform.Find("Document/Pan/TextBg/Text").GetComponent<Text>().text = kycDetails.panNo;
                    kycScreens[(int)KYCScreens.Details].transform.Find("BankDetails/TextBg/Text").GetComponent<Text>().text = kycDetails.bankName;

                    kycScreens[(int)KYCScreens.Details].transform.Find("MobileNo/Status").GetComponent<Text>().text = kycDetails.mobileStatus;
                    if (kycDetails.isMobileVerified == true)
                    {
                        kycScreens[(int)KYCScreens.Details].transform.Find("MobileNo/Status").GetComponent<Text>().color = Color.green;
                    }
                    else
                    {
                        kycScreens[(int)KYCScreens.Details].transform.Find("MobileNo/Status").GetComponent<Text>().color = Color.yellow;
                    }

                    // Aadhaar and PAN turn green from their booleans, while the bank status below
                    // is matched on its text. For example, an Aadhaar status "Rejected" with
                    // isAdharVerified false shows red, and "Pending" shows yellow.
                    if (kycDetails.isAdharVerified == true)
                    {
                        kycScreens[(int)KYCScreens.Details].transform.Find("Document/Status").GetComponent<Text>().text = kycDetails.adharStatus;
                        kycScreens[(int)KYCScreens.Details].transform.Find("Document/Status").GetComponent<Text>().color = Color.green;
                    }
                    else if (kycDetails.adharStatus.Contains("Rejected"))
                    {
                        kycScreens[(int)KYCScreens.Details].transform.Find("Document/Status").GetComponent<Text>().text = kycDetails.adharStatus;
                        kycScreens[(int)KYCScreens.Details].transform.Find("Document/Status").GetComponent<Text>().color = Color.red;
                    }
                    else
                    {
                        kycScreens[(int)KYCScreens.Details].transform.Find("Document/Status").GetComponent<Text>().text = kycDetails.adharStatus;
                        kycScreens[(int)KYCScreens.Details].transform.Find("Document/Status").GetComponent<Text>().color = Color.yellow;
                    }
                    if (kycDetails.isPanVerified == true)
                    {
                        kycScreens[(int)KYCScreens.Details].transform.Find("Document/StatusPan").GetComponent<Text>().text = kycDetails.panStatus;
                        kycScreens[(int)KYCScreens.Details].transform.Find("Document/StatusPan").GetComponent<Text>().color = Color.green;
                    }
                    else if (kycDetails.panStatus.Contains("Rejected"))
                    {
                        kycScreens[(int)KYCScreens.Details].transform.Find("Document/StatusPan").GetComponent<Text>().text = kycDetails.panStatus;
                        kycScreens[(int)KYCScreens.Details].transform.Find("Document/StatusPan").GetComponent<Text>().color = Color.red;
                    }
                    else
                    {
                        kycScreens[(int)KYCScreens.Details].transform.Find("Document/StatusPan").GetComponent<Text>().text = kycDetails.panStatus;
                        kycScreens[(int)KYCScreens.Details].transform.Find("Document/StatusPan").GetComponent<Text>().color = Color.yellow;
                    }
                    kycScreens[(int)KYCScreens.Details].transform.Find("BankDetails/Status").GetComponent<Text>().text = kycDetails.bankStatus;

                    if (kycDetails.bankStatus.Contains("Verified"))
                    {
                        kycScreens[(int)KYCScreens.Details].transform.Find("BankDetails/Status").GetComponent<Text>().color = Color.green;
                    }
                    else if (kycDetails.bankStatus.Contains("Rejected"))
                    {
                        kycScreens[(int)KYCScreens.Details].transform.Find("BankDetails/Status").GetComponent<Text>().color = Color.red;
                    }
                    else
                    {
                        kycScreens[(int)KYCScreens.Details].transform.Find("BankDetails/Status").GetComponent<Text>().color = Color.yellow;
                    }
                    // The bank status text and colour are filled in first, and then the status
                    // object is deactivated.
                    kycScreens[(int)KYCScreens.Details].transform.Find("BankDetails/Status").gameObject.SetActive(false);

                    break;
                case KYCScreens.Adhar:
                    // Desc shows the status and, on the next line, the rejection message. The
                    // message is empty unless the server sent one.
                    kycScreens[(int)KYCScreens.Adhar].transform.Find("AdharNo/TextBg/Text").GetComponent<Text>().text = kycDetails.adharNo;
                    kycScreens[(int)KYCScreens.Adhar].transform.Find("AdharName/TextBg/Text").GetComponent<Text>().text = kycDetails.aadharUserName;
                    kycScreens[(int)KYCScreens.Adhar].transform.Find("AdharFront/Label").GetComponent<Text>().text = "Aadhaar Front (max size 500kb)";
                    kycScreens[(int)KYCScreens.Adhar].transform.Find("AdharBack/Label").GetComponent<Text>().text = "Aadhaar Back (max size 500kb)";
                    kycScreens[(int)KYCScreens.Adhar].transform.Find("Desc").GetComponent<Text>().text = "Status : " + kycDetails.adharStatus + "\n" + kycDetails.adharRejectionMessage;

                    // A sprite in kycDetails is shown directly. With only a URL the loading
                    // indicator is turned on, and with neither the indicator is hidden. The
                    // kycDetails sprites are set by the image downloads after a fetch and after a
                    // successful SetKycDetails.
                    if (kycDetails.adharFrontImage != null)
                    {
                        kycScreens[(int)KYCScreens.Adhar].transform.Find("AdharFront/Mask/Photo").GetComponent<Image>().sprite = kycDetails.adharFrontImage;
                        kycScreens[(int)KYCScreens.Adhar].transform.Find("AdharFront/Mask/Loading").gameObject.SetActive(false);
                    }
                    else if (kycDetails.adharFrontImageURL.Length > 0)
                    {
                        kycScreens[(int)KYCScreens.Adhar].transform.Find("AdharFront/Mask/Loading").gameObject.SetActive(true);
                    }
                    else
                    {
                        kycScreens[(int)KYCScreens.Adhar].transform.Find("AdharFront/Mask/Loading").gameObject.SetActive(false);
                    }

                    if (kycDetails.adharBackImage != null)
                    {
                        kycScreens[(int)KYCScreens.Adhar].transform.Find("AdharBack/Mask/Photo").GetComponent<Image>().sprite = kycDetails.adharBackImage;
                        kycScreens[(int)KYCScreens.Adhar].transform.Find("AdharBack/Mask/Loading").gameObject.SetActive(false);
                    }
                    else if (kycDetails.adharBackImageURL.Length > 0)
                    {
                        kycScreens[(int)KYCScreens.Adhar].transform.Find("AdharBack/Mask/Loading").gameObject.SetActive(true);
                    }
                    else
                    {
                        kycScreens[(int)KYCScreens.Adhar].transform.Find("AdharBack/Mask/Loading").gameObject.SetActive(false);
                    }
                    break;
                case KYCScreens.Pan:
                    kycScreens[(int)KYCScreens.Pan].transform.Find("PanNo/TextBg/Text").GetComponent<Text>().text = kycDetails.panNo;
                    kycScreens[(int)KYCScreens.Pan].transform.Find("PanName/TextBg/Text").GetComponent<Text>().text = kycDetails.panUserName;
                    kycScreens[(int)KYCScreens.Pan].transform.Find("PanFront/Label").GetComponent<Text>().text = "Pan Front (max size 500kb)";
                    kycScreens[(int)KYCScreens.Pan].transform.Find("Desc").GetComponent<Text>().text = "Status : " + kycDetails.panStatus + "\n" + kycDetails.panRejectionMessage;

                    // The PAN image uses the same three-way rule as the Aadhaar front and back
                    // images above.
                    if (kycDetails.panImage != null)
                    {
                        kycScreens[(int)KYCScreens.Pan].transform.Find("PanFront/Mask/Photo").GetComponent<Image>().sprite = kycDetails.panImage;
                        kycScreens[(int)KYCScreens.Pan].transform.Find("PanFront/Mask/Loading").gameObject.SetActive(false);
                    }
                    else if (kycDetails.panImageURL.Length > 0)
                    {
                        kycScreens[(int)KYCScreens.Pan].transform.Find("PanFront/Mask/Loading").gameObject.SetActive(true);
                    }
                    else
                    {
                        kycScreens[(int)KYCScreens.Pan].transform.Find("PanFront/Mask/Loading").gameObject.SetActive(false);
                    }
                    break;
                case KYCScreens.BankDetails:

                         Debug.LogError("kycDetails.bankRejectionMessage    "+  kycDetails.bankRejectionMessage);
                    // Shows the bank fields as held in kycDetails. These may include pop-up edits
                    // that have not been sent yet.
                    kycScreens[(int)KYCScreens.BankDetails].transform.Find("Desc").GetComponent<Text>().text = "Status : " + kycDetails.bankStatus + "\n" + kycDetails.bankRejectionMessage;
                    kycScreens[(int)KYCScreens.BankDetails].transform.Find("AccountHolderName/Text").GetComponent<Text>().text = kycDetails.accountHolderName;
                    kycScreens[(int)KYCScreens.BankDetails].transform.Find("AccountNo/Text").GetComponent<Text>().text = kycDetails.accountNo;
                    kycScreens[(int)KYCScreens.BankDetails].transform.Find("IFSC/Text").GetComponent<Text>().text = kycDetails.ifscCode;
                    kycScreens[(int)KYCScreens.BankDetails].transform.Find("BankName/Text").GetComponent<Text>().text = kycDetails.bankName;
                    kycScreens[(int)KYCScreens.BankDetails].transform.Find("Bank_Address/Text").GetComponent<Text>().text = kycDetails.bankAddress;

                    break;
                // These panels have no data to fill.
                case KYCScreens.MobileChangeOrVerify:
                case KYCScreens.EnterMobile:
                case KYCScreens.MobileOtpVerification:
                    break;
                default:
                    // Reached only for a KYCScreens value that has no case above.
                    Debug.LogError("Kyc screen not found to update = " + kycScreenName);
                    break;
            }
        }

        /// <summary>
        /// Deactivates every panel, activates the one at the enum's index and refills it, so
        /// exactly one panel is visible afterwards. The enum value must be a valid index into
        /// kycScreens.
        /// </summary>
        public void ShowKYCScreen(KYCScreens kycScreen)
        {
            for (int i = 0; i < kycScreens.Length; i++)
            {
                kycScreens[i].SetActive(false);
            }
            kycScreens[(int)kycScreen].SetActive(true);
            UpdateScreenData(kycScreen);
        }

        /// <summary>
        /// Stops each non-null coroutine in the list. The list itself keeps its entries.
        /// </summary>
        void DestroyAllRunningCoroutines()
        {
            for (int i = 0; i < listOfImageDownloadCorotines.Count; i++)
            {
                if (listOfImageDownloadCorotines[i] != null)
                {
                    StopCoroutine(listOfImageDownloadCorotines[i]);
                }
            }
        }

        /// <summary>
        /// Showing the pop-up resets the field, applies the content type, placeholder, header and
        /// description, and stores the submit action. Hiding it only deactivates the pop-up and
        /// leaves the stored action in place. The placeholder object must carry a Text component.
        /// </summary>
        void ToggleFieldPopUp(bool isShow,string desc="", string placeholder="",string heading = "", InputField.ContentType contentType= InputField.ContentType.Alphanumeric, Action callBackMethod=null)
        {
            fieldPopUp.SetActive(isShow);
            if (isShow == true)
            {
                // Clearing the text first stops the previous field's value from appearing in the
                // next field edited.
                fieldPopUpInputField.text = "";
                fieldPopUpInputField.contentType = contentType;
                fieldPopUpInputField.placeholder.GetComponent<Text>().text = placeholder;
                fieldPopUp.transform.Find("Header/Text").GetComponent<Text>().text = heading;
                fieldPopUpDesc.text = desc;
                onClickOnSubmitFeild = callBackMethod;
            }
        }
        #endregion

        

        #region SERVER_RESPONSE
        /// <summary>
        /// Shared callback for every request this screen sends. When isShowErrorMessage is true, a
        /// non-empty error message or an empty response closes the loading screen, shows a message
        /// and stops. When it is false, both checks are skipped and the response goes straight to
        /// parsing by request type.
        /// </summary>
        public void OnServerResponseFound(RequestType requestType, string serverResponse, bool isShowErrorMessage, string errorMessage)
        {
            if (isShowErrorMessage == true)
            {
                if (errorMessage.Length > 0)
                {
                    MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                    MainMenuController.instance.ShowMessage(errorMessage);
                    return;
                }
                else if (serverResponse.Length <= 0)
                {
                    MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                    MainMenuController.instance.ShowMessage("Server response not found.");
                    return;
                }
            }

            switch (requestType)
            {
                // A success code of 1 accepts the number. Any other code shows the server's
                // message and keeps the player's saved number.
                case RequestType.ChangeMobile:
                    MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                    LitJson.JsonData changeMobileResponse = LitJson.JsonMapper.ToObject(serverResponse);
                    string message = changeMobileResponse["message"].ToString();
                    // On success the OTP is requested at once, and that response opens the OTP
                    // panel. The new number is committed globally before that request is sent. A
                    // refused number is dropped and the held one stays.
                    if (int.Parse(changeMobileResponse["success"].ToString()) == 1)
                    {
                        MainMenuController.instance.ShowMessage("OTP is sent on your mobile number, Please verify OTP");

                        playerPersonalDetails.mobileNo = changedMobileNumber;
                        string mobile = playerPersonalDetails.mobileNo;
                        string toJSON = "{\"mobile\":\"" + mobile + "\"}";
                        GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails);
                        WebServices.instance.SendRequest(RequestType.ResendOtp, toJSON, true, true, OnServerResponseFound);
                    }
                    else
                    {
                        MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                        MainMenuController.instance.ShowMessage(changeMobileResponse["message"].ToString());
                        changedMobileNumber = playerPersonalDetails.mobileNo;
                        // Clears the Mobile field on the EnterMobile panel, so the next attempt
                        // starts empty.
                        kycScreens[(int)KYCScreens.EnterMobile].transform.Find("Mobile").GetComponent<InputField>().text = "";
                    }
                    break;
                // Success marks the mobile as verified only in the cached record, without a
                // refetch, and returns to Details. Failure keeps the OTP panel open and shows the
                // server's message.
                case RequestType.OtpVerification:
                    MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                    LitJson.JsonData otpVerificationResponse = LitJson.JsonMapper.ToObject(serverResponse);
                    if (int.Parse(otpVerificationResponse["success"].ToString()) == 1)
                    {
                        kycDetails.isMobileVerified = true;
                        ShowKYCScreen(KYCScreens.Details);
                    }
                    else
                    {
                        MainMenuController.instance.ShowMessage(otpVerificationResponse["message"].ToString());
                    }
                    break;
                // Opens the OTP panel and shows the server's message whatever the result, so a
                // failed resend also lands on the OTP panel.
                case RequestType.ResendOtp:
                    MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                    LitJson.JsonData reSendOtpResponse = LitJson.JsonMapper.ToObject(serverResponse);
                    ShowKYCScreen(KYCScreens.MobileOtpVerification);
                    MainMenuController.instance.ShowMessage(reSendOtpResponse["message"].ToString());
                    break;
                // A true status with success code 4 and a message containing "otp send" opens the
                // OTP panel and makes the held number the player's number. Code 1 means the
                // details were saved. A false status with code 6 shows the server's message and
                // clears the Mobile field. Any other false result shows a generic message. A true
                // status with any other code only closes the loading screen.
                case RequestType.SetKycDetails:
                    MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                    LitJson.JsonData setKycResponse = LitJson.JsonMapper.ToObject(serverResponse);
                    if (setKycResponse["status"].Equals(true))
                    {
                        if (int.Parse(setKycResponse["success"].ToString()) == 4)
                        {
                            if (setKycResponse["message"].ToString().Contains("otp send"))
                            {
                                MainMenuController.instance.ShowMessage("Please enter OTP sent to your mail id.");
                                ShowKYCScreen(KYCScreens.MobileOtpVerification);
                                playerPersonalDetails.mobileNo = changedMobileNumber;
                                GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails);
                                kycScreens[(int)KYCScreens.EnterMobile].transform.Find("Mobile").GetComponent<InputField>().text = "";
                            }
                        }
                        else if (int.Parse(setKycResponse["success"].ToString()) == 1)
                        {
                            // Keeps the sprites currently shown on the Aadhaar and PAN panels as
                            // the cached images, so those panels show them again without a
                            // download.
                            kycDetails.adharFrontImage = kycScreens[(int)KYCScreens.Adhar].transform.Find("AdharFront/Mask/Photo").GetComponent<Image>().sprite;
                            kycDetails.adharBackImage = kycScreens[(int)KYCScreens.Adhar].transform.Find("AdharBack/Mask/Photo").GetComponent<Image>().sprite;
                            kycDetails.panImage = kycScreens[(int)KYCScreens.Pan].transform.Find("PanFront/Mask/Photo").GetComponent<Image>().sprite;
                            // A flow started from a redeem goes back to payout management;
                            // otherwise Details opens.
                            if (MainMenuController.instance.isComeFromRedeem)
                            {
                                MainMenuController.instance.ShowScreen(MainMenuScreens.PayoutManagement);
                            }
                            else
                            {
                                ShowKYCScreen(KYCScreens.Details);
                            }
                        }                        
                    }
                    else
                    {
                        if (int.Parse(setKycResponse["success"].ToString()) == 6)
                        {
                            MainMenuController.instance.ShowMessage(setKycResponse["message"].ToString());
                            kycScreens[(int)KYCScreens.EnterMobile].transform.Find("Mobile").GetComponent<InputField>().text = "";
                        }
                        else
                        {
                            MainMenuController.instance.ShowMessage("Something went wrong.");
                        }
                    }
                    break;
                // Rebuilds kycDetails from the data object. Each text field falls back to an empty
                // string when its value is null, and each status gets a matching verified flag. An
                // overall kyc_status containing "Verified" sets isKycApproved. A failure code
                // shows the msg key rather than message, and leaves the cache unchanged.
                case RequestType.GetKycDetails:
                    MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                    LitJson.JsonData getKycDetailsResponse = LitJson.JsonMapper.ToObject(serverResponse);
                    Debug.Log("Enter in ky details = "+ serverResponse); 
                    if (int.Parse(getKycDetailsResponse["success"].ToString()) == 1)
                    {
                        // A fresh object drops any unsent bank edits and any earlier cached
                        // sprites. The downloads below refill the images once they finish.
                        kycDetails = new KycDetails();
                        // Storing the player's numeric id marks the cache as fetched, which lets
                        // Init skip the request on the next enable. int.Parse throws if the id is
                        // not a whole number.
                        kycDetails.userId = int.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
                        if (getKycDetailsResponse["data"]["kyc_status"].ToString().Contains("Verified"))
                        {
                            playerPersonalDetails.isKycApproved = true;
                        }
                        else
                        {
                            playerPersonalDetails.isKycApproved = false;
                        }
                        if (getKycDetailsResponse["data"]["adharCard_no"] != null)
                        {
                            kycDetails.adharNo = getKycDetailsResponse["data"]["adharCard_no"].ToString();
                        }
                        else
                        {
                            kycDetails.adharNo = "";
                        }
                        if (getKycDetailsResponse["data"]["adharUserName"] != null)
                        {
                            kycDetails.aadharUserName = getKycDetailsResponse["data"]["adharUserName"].ToString();
                        }
                        else
                        {
                            kycDetails.aadharUserName = "";
                        }
                        if (getKycDetailsResponse["data"]["panCard_no"] != null)
                        {
                            kycDetails.panNo = getKycDetailsResponse["data"]["panCard_no"].ToString();
                        }
                        else
                        {
                            kycDetails.panNo = "";
                        }
                        if (getKycDetailsResponse["data"]["panUserName"] != null)
                        {
                            kycDetails.panUserName = getKycDetailsResponse["data"]["panUserName"].ToString();
                        }
                        else
                        {
                            kycDetails.panUserName = "";
                        }
                        if (getKycDetailsResponse["data"]["adharFron_img"] != null)
                        {
                            kycDetails.adharFrontImageURL = getKycDetailsResponse["data"]["adharFron_img"].ToString();
                        }
                        else
                        {
                            kycDetails.adharFrontImageURL = "";
                        }
                        if (getKycDetailsResponse["data"]["adharBack_img"] != null)
                        {
                            kycDetails.adharBackImageURL = getKycDetailsResponse["data"]["adharBack_img"].ToString();
                        }
                        else
                        {
                            kycDetails.adharBackImageURL = "";
                        }
                        if (getKycDetailsResponse["data"]["pan_img"] != null)
                        {
                            kycDetails.panImageURL = getKycDetailsResponse["data"]["pan_img"].ToString();
                        }
                        else
                        {
                            kycDetails.panImageURL = "";
                        }
                        if (getKycDetailsResponse["data"]["bank_name"] != null)
                        {
                            kycDetails.bankName = getKycDetailsResponse["data"]["bank_name"].ToString();
                        }
                        else
                        {
                            kycDetails.bankName = "";
                        }
                        if (getKycDetailsResponse["data"]["accno"] != null)
                        {
                            kycDetails.accountNo = getKycDetailsResponse["data"]["accno"].ToString();
                        }
                        else
                        {
                            kycDetails.accountNo = "";
                        }
                        if (getKycDetailsResponse["data"]["ifsc"] != null)
                        {
                            kycDetails.ifscCode = getKycDetailsResponse["data"]["ifsc"].ToString();
                        }
                        else
                        {
                            kycDetails.ifscCode = "";
                        }
                        if (getKycDetailsResponse["data"]["bank_city"] != null)
                        {
                            // The server's bank_city value is kept as bankAddress and shown on the
                            // Bank_Address label.
                            kycDetails.bankAddress = getKycDetailsResponse["data"]["bank_city"].ToString();
                        }
                        else
                        {
                            kycDetails.bankAddress = "";
                        }
                        if (getKycDetailsResponse["data"]["acc_holderName"] != null)
                        {
                            kycDetails.accountHolderName = getKycDetailsResponse["data"]["acc_holderName"].ToString();
                        }
                        else
                        {
                            kycDetails.accountHolderName = "";
                        }
                        // The mobile counts as verified only when the value contains "Yes". A null
                        // or any other value gives Pending.
                        if (getKycDetailsResponse["data"]["is_mobileVerified"] != null && getKycDetailsResponse["data"]["is_mobileVerified"].ToString().Contains("Yes"))
                        {
                            kycDetails.mobileStatus = "Verified";
                            kycDetails.isMobileVerified = true;
                        }
                        else
                        {
                            kycDetails.mobileStatus = "Pending";
                            kycDetails.isMobileVerified = false;
                        }
                        // An Aadhaar status that is neither Verified nor Rejected keeps the
                        // server's text. PAN and bank statuses in that case are replaced with
                        // "Pending". For example, "In review" stays as it is for Aadhaar but
                        // becomes "Pending" for PAN.
                        if (getKycDetailsResponse["data"]["is_aadharVerified"] != null)
                        {
                            kycDetails.adharStatus = getKycDetailsResponse["data"]["is_aadharVerified"].ToString() ?? "";
                            if (kycDetails.adharStatus.Contains("Verified"))
                            {
                                kycDetails.isAdharVerified = true;
                            }
                            else if (kycDetails.adharStatus.Contains("Rejected"))
                            {
                                kycDetails.isAdharVerified = false;
                            }
                            else
                            {
                                kycDetails.isAdharVerified = false;
                            }
                        }
                        else
                        {
                            kycDetails.adharStatus = "Pending";
                            kycDetails.isAdharVerified = false;
                        }
                        if (getKycDetailsResponse["data"]["is_panVerified"] != null)
                        {
                            kycDetails.panStatus = getKycDetailsResponse["data"]["is_panVerified"].ToString() ?? "";
                            if (kycDetails.panStatus.Contains("Verified"))
                            {
                                kycDetails.isPanVerified = true;
                            }
                            else if (kycDetails.panStatus.Contains("Rejected"))
                            {
                                kycDetails.isPanVerified = false;
                            }
                            else
                            {
                                kycDetails.isPanVerified = false;
                                kycDetails.panStatus = "Pending";
                            }
                        }
                        else
                        {
                            kycDetails.panStatus = "Pending";
                            kycDetails.isPanVerified = false;
                        }
                        if (getKycDetailsResponse["data"]["is_bankVerified"] != null)
                        {
                            kycDetails.bankStatus = getKycDetailsResponse["data"]["is_bankVerified"].ToString() ?? "";
                            if (kycDetails.bankStatus.Contains("Verified"))
                            {
                                kycDetails.isBankVerified = true;
                            }
                            else if (kycDetails.bankStatus.Contains("Rejected"))
                            {
                                kycDetails.isBankVerified = false;
                            }
                            else
                            {
                                kycDetails.isBankVerified = false;
                                kycDetails.bankStatus = "Pending";
                            }
                        }
                        else
                        {
                            kycDetails.bankStatus = "Pending";
                            kycDetails.isBankVerified = false;
                        }
                        // Rejection reasons appear under the status line on the Aadhaar, PAN and
                        // bank panels. A null becomes an empty string, so no stray text is shown.
                        if (getKycDetailsResponse["data"]["aadharRejectionReason"] != null)
                        {
                            kycDetails.adharRejectionMessage = getKycDetailsResponse["data"]["aadharRejectionReason"].ToString();
                        }
                        else
                        {
                            kycDetails.adharRejectionMessage = "";
                        }
                        if (getKycDetailsResponse["data"]["panRejectionReason"] != null)
                        {
                            kycDetails.panRejectionMessage = getKycDetailsResponse["data"]["panRejectionReason"].ToString();
                        }
                        else
                        {
                            kycDetails.panRejectionMessage = "";
                        }
                        if (getKycDetailsResponse["data"]["bankRejectionReason"] != null)
                        {
                            kycDetails.bankRejectionMessage = getKycDetailsResponse["data"]["bankRejectionReason"].ToString();
                        }
                        else
                        {
                            kycDetails.bankRejectionMessage = "";
                        }
                        // A download starts only for a non-empty URL. Each callback stores the
                        // sprite in a downloaded* field and in the matching kycDetails image, which
                        // the Adhar or Pan panel shows when next opened; it refreshes no panel.
                        if (kycDetails.adharFrontImageURL.Length > 0)
                        {
                            Debug.Log("Sending imae download request = "+ kycDetails.adharFrontImageURL);
                            WebServices.instance.DownloadImage_banner(kycDetails.adharFrontImageURL, "aadhar_front", (Sprite downloadedSprite, string imageName) => { downloadedAadharFront = kycDetails.adharFrontImage = downloadedSprite; });
                        }
                        if (kycDetails.adharBackImageURL.Length > 0)
                        {
                            Debug.Log("Sending imae download request = " + kycDetails.adharBackImageURL);
                            WebServices.instance.DownloadImage_banner(kycDetails.adharBackImageURL, "aadhar_back", (Sprite downloadedSprite, string imageName) => { downloadedAadharBack = kycDetails.adharBackImage = downloadedSprite; });
                        }
                        if (kycDetails.panImageURL.Length > 0)
                        {
                            WebServices.instance.DownloadImage_banner(kycDetails.panImageURL, "panImageURL", (Sprite downloadedSprite, string imageName) => { downloadedPan= kycDetails.panImage = downloadedSprite; });
                        }
                        // Pushes the updated isKycApproved back to the global store before Details
                        // opens from the new record.
                        GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails);
                        ShowKYCScreen(KYCScreens.Details);
                    }
                    else
                    {
                        MainMenuController.instance.ShowMessage(getKycDetailsResponse["msg"].ToString());
                    }
                    break;
                default:
                    Debug.LogError("Unhandled Event in KYC Screen = " + requestType);
                    break;
            }

        }
        #endregion
    }
}
