/*
 * Runs the sign-up and sign-in screens of a Unity menu. It spawns screen prefabs under its own
 * transform and routes every wired button through one string-keyed click dispatcher, which checks
 * form input and sends JSON requests through WebServices, with OnServerResponseFound as the shared
 * reply handler. That handler parses each reply with LitJson, copies account fields into the
 * cached PlayerPersonalDetails and chains further requests: login after OTP verification,
 * device-id update, referral credit and OTP resend. A stored mobile-number action lets the OTP and
 * social sign-up flows pause on EnterMobileScreen and resume once a number is submitted. Awake
 * needs MainMenuController.instance to exist already.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

namespace Ludo2
{
	public class RegistrationManager : MonoBehaviour {
        /// <summary>
        /// Static handle other scripts use to reach this manager; Awake assigns it, so the last
        /// instance to wake is the one stored.
        /// </summary>
        public static RegistrationManager instance;
		/// <summary>
		/// Prefabs indexed by casting a RegistrationScreens value to int in SpawnScreen, so element
		/// order must follow the enum's numeric values; if OTP_Verification were 2, screens[2]
		/// would have to be the OTP prefab.
		/// </summary>
		public GameObject[] screens;

		/// <summary>
		/// Parent of every spawned registration screen except webterms. CheckPreviousScreenStatus
		/// and GetScreen read a ScreenScript from each child and use it without a null test, so any
		/// child lacking that component throws there.
		/// </summary>
		private Transform layer;

        /// <summary>
        /// Parent for the webterms screen only; since it is not the same transform as layer,
        /// webterms copies are neither found by the screen scans nor switched off by
        /// CheckPreviousScreenStatus.
        /// </summary>
        private Transform layer2;

        /// <summary>
        /// Registration terms flag checked before a registration request, including the automatic
        /// one in the Login reply. The "acceptTerms" case flips it: true while the "ti" image is
        /// hidden and false while it shows. Because it starts true, the prefab's "ti" must start
        /// hidden for the two to agree.
        /// </summary>
        private bool isTerms = true;
        /// <summary>
        /// Login-screen counterpart of isTerms, flipped by "acceptTermsl" against the
        /// "or/Termsl/ti" image and checked before a phone login request.
        /// </summary>
        private bool isTermsl = true;
        /// <summary>
        /// Cached player record that most handlers mutate. It is fetched in Start or lazily in
        /// ShowScreen. Only some paths push it back with SetPlayerPersonalDetails, so edits made on
        /// other paths live only in this field until a later save.
        /// </summary>
        private PlayerPersonalDetails playerPersonalDetails;
        public GameObject EnterMobileScreen;
        /// <summary>
        /// Single pending action run when EnterMobileScreen's submit passes validation.
        /// SetMobileNumberCallBackMethod overwrites it, and nothing clears it after use, so a later
        /// submit on that screen reruns the last stored action.
        /// </summary>
        private Action<string> OnMobileNumberSubmitCallBackMethod;
        /// <summary>
        /// Referral credit read from "referredAmt" in the Login and UpdateDeviceId replies and
        /// added to the wallet in the UpdateReferBalance reply. It keeps its last value when a
        /// later reply omits the key, so the &gt; 0 test then reuses the earlier amount.
        /// </summary>
        private float refferAmount;
        /// <summary>
        /// Text of the registration screen's referral field, captured when the "fb" button is
        /// pressed so it survives the social-login round trip; it is public for other scripts to
        /// read.
        /// </summary>
        public string referalData;
        /// <summary>
        /// Social-provider flag stored by OnSocialLoginCompleted and RegisterOrLoginWithSocialId,
        /// and carried into the recursive re-entry after a mobile number is collected.
        /// </summary>
        private bool isFB;
		/// <summary>
		/// Sets the singleton and both parents. layer2 is taken from MainMenuController's
		/// screenLayers[1], so that controller's instance and an array of at least two layers must
		/// exist before this Awake runs, or it throws.
		/// </summary>
		private void Awake()
		{
			instance = this;
            layer = this.transform;
			layer2 = MainMenuController.instance.screenLayers[1];
		}

		/// <summary>
		/// Caches the player record once GlobalGameManager has had its own Awake. ShowScreen
		/// repeats the fetch when the field is still null, which covers a ShowScreen call that
		/// arrives before Start.
		/// </summary>
		private void Start () {
            playerPersonalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
            
        }

        /// <summary>
        /// Submits an OTP handed in from outside, for example one read automatically, using the
        /// same request as the manual submit. It acts only while an OTP_Verification screen is a
        /// child of layer; otherwise the call is silently dropped.
        /// </summary>
        public void onclick_otp_submit_automatic(string otp)
        {
            if (GetScreen(RegistrationScreens.OTP_Verification) != null)
            {

                OTPData loginData = new OTPData();
                loginData.mobile = playerPersonalDetails.mobileNo;
                loginData.otp = otp;
                // An empty code stops here with a message, before the loading screen appears, so
                // no request is sent.
                if (loginData.otp.Length <= 0)
                {
                    MainMenuController.instance.ShowMessage("Please enter valid OTP", null);
                    return;
                }
                MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
                // The reply comes back to OnServerResponseFound under RequestType.OtpVerification,
                // and on success that handler chains a Login request.
                WebServices.instance.SendRequest(RequestType.OtpVerification, JsonMapper.ToJson(loginData), true, true, OnServerResponseFound);
            }

        }

        /// <summary>
        /// Defers a screen change until a later frame so that screens switched off by
        /// CheckPreviousScreenStatus can go away first. ShowScreen runs the check again, so this
        /// repeats each frame until layer is empty or already holds the requested screen.
        /// </summary>
        IEnumerator WaitAndShowScreen(RegistrationScreens screenName)
        {
            yield return new WaitForSeconds(0f);
            ShowScreen(screenName);
        }

		/// <summary>
		/// Entry point for changing registration screens. The steps run in order: fetch the player
		/// record if missing, detour to the mobile-number screen when OTP is requested without a
		/// number, then let CheckPreviousScreenStatus decide between doing nothing, retrying next
		/// frame or spawning now.
		/// </summary>
		public void ShowScreen(RegistrationScreens screenName)
		{

            if (playerPersonalDetails == null)
            {
                playerPersonalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
            }

            // Only an exactly empty mobileNo triggers the detour; a null value passes this test.
            // The stored action saves the entered number globally and then re-requests the OTP
            // screen, which now passes this check.
            if (screenName == RegistrationScreens.OTP_Verification && playerPersonalDetails.mobileNo == "")
            {
                
                SetMobileNumberCallBackMethod((mobileNo) => {

                    playerPersonalDetails.mobileNo = mobileNo;
                    GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails);
                    // Recursive call made after a number has been stored, so it skips the detour
                    // and goes on to the status check and spawn.
                    ShowScreen(RegistrationScreens.OTP_Verification);
                });

                ShowScreen(RegistrationScreens.EnterMobileScreen);
                return;
            }
			// Status codes: 0 means layer had no children and the screen spawns now; 1 means other
			// screens were being switched off and the request is retried next frame; 2 means the
			// requested screen already exists and nothing more happens.
			int checkStatus = CheckPreviousScreenStatus(screenName);
            if (checkStatus == 2)
            {
                return;
            }
            
            else if (checkStatus == 1)
            {
                StartCoroutine(WaitAndShowScreen(screenName));
                return;
            }

            SpawnScreen(screenName);
		}

		/// <summary>
		/// Instantiates a screen prefab. webterms goes under layer2 with no toggle and no
		/// listeners; every other type goes under layer, is switched on through its ScreenScript
		/// and gets its buttons wired. The "tpr"-style cases call this directly, bypassing
		/// ShowScreen, so each press adds another copy.
		/// </summary>
		private void SpawnScreen(RegistrationScreens screenName)
		{
            GameObject go;
            if (screenName == RegistrationScreens.webterms)
            {
                go = (GameObject)Instantiate(screens[(int)screenName], layer2);
            }
            else
            {

                go = (GameObject)Instantiate(screens[(int)screenName], layer);
                // ToggleScreen(true) is what shows the new screen; CheckPreviousScreenStatus later
                // hides it with ToggleScreen(false) when a different screen is requested.
                go.GetComponent<ScreenScript>().ToggleScreen(true);


                // Listener wiring happens once, right after creation, which is why an existing
                // screen is reused rather than respawned: a second instance would need its own
                // wiring.
                AssignButtonListners(screenName, go);
            }
			
		}

        /// <summary>
        /// Switches off every child of layer whose type differs from the request and reports the
        /// result. Example: layer holds Login and Registration and Login is requested; Registration
        /// is toggled off, Login is found, and 2 is returned, so nothing new spawns. With only
        /// Login present and OTP_Verification requested, Login is toggled off and 1 is returned.
        /// </summary>
        private int CheckPreviousScreenStatus(RegistrationScreens screenName)
        {
            int shouldWaitForPreviousScreenToSwitchOff = 0;
            bool isScreenAlreadyExits = false;

            for (int i = 0; i < layer.childCount; i++)
            {
                ScreenScript screenScript = layer.GetChild(i).gameObject.GetComponent<ScreenScript>();
                if ((RegistrationScreens)screenScript.GetScreenType() != screenName)
                {
                    screenScript.ToggleScreen(false);
                }
                else
                {
                    isScreenAlreadyExits = true;
                }
                // Set for each child, matching or not, so any non-empty layer yields at least 1;
                // only an empty layer yields 0.
                shouldWaitForPreviousScreenToSwitchOff = 1;
            }

            if (isScreenAlreadyExits)
            {
                return 2;
            }

            return shouldWaitForPreviousScreenToSwitchOff;

        }

        /// <summary>
        /// Returns the type of the first child of layer that has a ScreenScript, read from its
        /// registrationScreens field. It does not check whether that child is visible, and it falls
        /// back to Registration when none is found.
        /// </summary>
        RegistrationScreens getActiveScreen()
        {
            for (int i = 0; i < layer.childCount; i++)
            {

                ScreenScript screenScript = layer.GetChild(i).gameObject.GetComponent<ScreenScript>();
                if (screenScript != null)
                {
                    return screenScript.registrationScreens;
                }
            }
            // The Registration fallback makes the back handler do nothing when no screen is
            // present, since "back" ignores Registration.
            return RegistrationScreens.Registration;

        }


        /// <summary>
        /// Public back-button entry for callers outside the spawned screens; it reports whichever
        /// screen getActiveScreen finds first.
        /// </summary>
        public void OnClickOnBackButtonForRegistrationScreens()
        {
            OnClickOnButton("back", getActiveScreen());
        }

        /// <summary>
        /// Central dispatcher for every button wired in AssignButtonListners. eventType picks the
        /// action and screenName says which screen sent it. The click sound plays before the lock
        /// test, so even a press that is turned away is heard.
        /// </summary>
        public void OnClickOnButton(string eventType, RegistrationScreens screenName)
		{
            Debug.Log("event type = " + eventType + "    screen name = " + screenName.ToString());

			SoundManager.instance.PlaySound(Sounds.Click);
            // While MainMenuController reports the button lock as set, the press is dropped after
            // the sound. This method only sets the lock; nothing here clears it.
            if (MainMenuController.instance.ISButtonLock())
            {
                return;
            }
            MainMenuController.instance.ToggleButtonLock(true);
			switch(eventType)
			{
			    case "back":
				{
					// Back from Registration or Login does nothing. OTP_Verification,
					// EnterMobileScreen, ForgotPassword and ChangeMobile all return to Login, and
					// any other type falls through to the outer break.
					if(screenName == RegistrationScreens.Registration || screenName == RegistrationScreens.Login)
					{
                    }
                    else if (screenName == RegistrationScreens.OTP_Verification|| screenName == RegistrationScreens.EnterMobileScreen)
                    {
                        ShowScreen(RegistrationScreens.Login);
                        break;
                    }
                    else if (screenName == RegistrationScreens.ForgotPassword)
                    {
                        ShowScreen(RegistrationScreens.Login);
                        break;
                    }
                    else if (screenName == RegistrationScreens.ChangeMobile)
                    {
                        ShowScreen(RegistrationScreens.Login);
                        break;
                    }
				}
				break;
			    case "tc":
                    NativeFunctionalityIntegration.SharedInstance.OpenWebView("https://payment.game.example/index.php/register/payupi////false");
                    break;
			    case "submit":
				{
                    switch (screenName)
                    {
                        // Registration submit reads the name, mobile and referral fields under
                        // "Bg" and adds device details. Checks run in order (terms, name, mobile)
                        // and the first failure shows its message and stops before any request.
                        case RegistrationScreens.Registration:
                            {
                                GameObject go1 = GetScreen(screenName);
                                if (go1 != null)
                                {
                                    RegistrationData newUser = new RegistrationData();
                                    newUser.name = go1.transform.Find("Bg/Name").GetComponent<InputField>().text;
                                    newUser.mobile = go1.transform.Find("Bg/Mobile").GetComponent<InputField>().text;
                                    newUser.referalCode = go1.transform.Find("Bg/Refferal").GetComponent<InputField>().text;
                                    newUser.deviceId = SystemInfo.deviceUniqueIdentifier;
                                    // Apostrophes in the device name become spaces; deviceModel is
                                    // filled from the same device name, not from a model property.
                                    newUser.deviceName = SystemInfo.deviceName.Replace("'", " ");
                                    newUser.deviceOs = SystemInfo.operatingSystem;
                                    // Concatenating with an empty string turns the integer memory
                                    // size, in megabytes, into a string.
                                    newUser.deviceRam = "" + SystemInfo.systemMemorySize;
                                    newUser.deviceModel = SystemInfo.deviceName.Replace("'", " ");
                                    newUser.deviceProcessor = SystemInfo.processorType;
                                        if (!isTerms)
                                        {
                                            MainMenuController.instance.ShowMessage("Please accept Terms and Conditions", null);
                                            return;
                                        }
                                    if (!Utility.IsValidUserName(newUser.name))
                                    {
                                        MainMenuController.instance.ShowMessage("Please enter user name", null);
                                        return;
                                    }
                                    if (!Utility.IsValidMobileNo(newUser.mobile))
                                    {
                                        MainMenuController.instance.ShowMessage("Mobile no should be atleast of 10 numbers", null);
                                        return;
                                    }

                                    // The cached record is updated before the request, so the
                                    // reply handler and a later OTP screen use the entered number.
                                    playerPersonalDetails.userName = newUser.name;
                                    playerPersonalDetails.mobileNo = newUser.mobile;
                                    playerPersonalDetails.referralCode = go1.transform.Find("Bg/Mobile").GetComponent<InputField>().text;
                                    playerPersonalDetails.loginType = LoginType.phone;
                                    MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
                                    WebServices.instance.SendRequest(RequestType.Registration, JsonMapper.ToJson(newUser), true, true, OnServerResponseFound);
                                }
                                break;
                            }
                            
                        // Phone login: the mobile number travels in LoginData's email field with
                        // LoginType "phone", plus the device id. Terms are checked before the
                        // number is validated.
                        case RegistrationScreens.Login:
                            {
                                GameObject go2 = GetScreen(screenName);
                                if (go2 != null)
                                {
                                        LoginData loginData = new LoginData();
                                        loginData.email = go2.transform.Find("Bg/Mobile").GetComponent<InputField>().text;
                                        loginData.LoginType = "phone";
                                        loginData.deviceId = SystemInfo.deviceUniqueIdentifier;

                                        if (!isTermsl)
                                        {
                                            MainMenuController.instance.ShowMessage("Please accept Terms and Conditions", null);
                                            return;
                                        }
                                        if (!Utility.IsValidMobileNo(loginData.email))
                                        {
                                            MainMenuController.instance.ShowMessage("Please enter correct mobile no", null);
                                            return;
                                        }
                                        Debug.Log("res");
                                            playerPersonalDetails.mobileNo = loginData.email;
                                    playerPersonalDetails.password = loginData.password;
                                        playerPersonalDetails.loginType = LoginType.phone;
                                        MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
                                    // Marks this as a manual login. The Login reply then posts to
                                    // the OTP endpoint and shows the OTP screen instead of the
                                    // main menu, and clears the flag.
                                    GlobalGameManager.instance.loginviaclick=true;
                                        WebServices.instance.SendRequest(RequestType.Login, JsonMapper.ToJson(loginData), true, true, OnServerResponseFound);
                                    
                                }
                                break;
                            }
                        // Manual OTP submit, the same as onclick_otp_submit_automatic except that
                        // the code is read from the screen's "Otp" field. The mobile number is
                        // taken from the cached record, not from the screen.
                        case RegistrationScreens.OTP_Verification:
                            {
                                GameObject go3 = GetScreen(screenName);
                                if (go3 != null)
                                {
                                    OTPData loginData = new OTPData();
                                    loginData.mobile = playerPersonalDetails.mobileNo;
                                    loginData.otp = go3.transform.Find("Otp").GetComponent<InputField>().text;
                                    if (loginData.otp.Length <= 0)
                                    {
                                        MainMenuController.instance.ShowMessage("Please enter valid OTP", null);
                                        return;
                                    }
                                    MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
                                    WebServices.instance.SendRequest(RequestType.OtpVerification, JsonMapper.ToJson(loginData), true, true, OnServerResponseFound);
                                }
                                break;
                            }
                        // Changes the account's mobile number. The new number is validated, stored
                        // locally and saved globally before the UpdateProfile request, because
                        // that reply sends the OTP resend to whatever number is cached by then.
                        case RegistrationScreens.ChangeMobile:
                            {
                                    GameObject go4 = GetScreen(screenName);
                                    if (go4 != null)
                                    {
                                        UpdateProfileData updateProfile = new UpdateProfileData();
                                        updateProfile.mobile = go4.transform.Find("Mobile").GetComponent<InputField>().text;

                                        if (!Utility.IsValidMobileNo(updateProfile.mobile))
                                        {
                                            MainMenuController.instance.ShowMessage("Please enter correct mobile number.", null);
                                            return;
                                        }
                                        // userId comes from GlobalGameManager's copy of the
                                        // details, not the cached field, since SetUserId after
                                        // login updates the global side.
                                        updateProfile.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
                                        updateProfile.email = playerPersonalDetails.emailId;
                                        updateProfile.country_name = "India";

                                        updateProfile.name = playerPersonalDetails.userName;
                                        playerPersonalDetails.userName = updateProfile.name;
                                        playerPersonalDetails.emailId = updateProfile.email;
                                        playerPersonalDetails.mobileNo = updateProfile.mobile;
                                        GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails);

                                        MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
                                        WebServices.instance.SendRequest(RequestType.UpdateProfile, JsonMapper.ToJson(updateProfile), true, true, OnServerResponseFound);
                                    }
                                    break;
                            }
                        // Despite the "Emailid" child name, the field is validated as a mobile
                        // number and passed on as the mobile value of the forgot-password request.
                        case RegistrationScreens.ForgotPassword:
                            {
                                    GameObject go5 = GetScreen(screenName);
                                    if (go5 != null)
                                    {
                                        string email = go5.transform.Find("Emailid").GetComponent<InputField>().text;
                                        if (!Utility.IsValidMobileNo(email))
                                        {
                                            MainMenuController.instance.ShowMessage("Please enter correct mobile number.", null);
                                            return;
                                        }

                                        OnClickOnForgotPassword(email);
                                    }
                                    break;
                                }

                        // After the mobile-number screen's field is validated, the number is
                        // handed to the pending action. Example: ShowScreen(OTP_Verification) with
                        // an empty number stores an action; submitting a valid number here saves
                        // it, saves the record globally and reopens the OTP screen. With no action
                        // stored, a valid number does nothing further.
                        case RegistrationScreens.EnterMobileScreen:
                            {
                                GameObject go5 = GetScreen(screenName);
                                if (go5 != null)
                                {
                                    string mobileNumber = go5.transform.Find("Mobile").GetComponent<InputField>().text;
                                    if (!Utility.IsValidMobileNo(mobileNumber))
                                    {
                                        MainMenuController.instance.ShowMessage("Please enter correct mobile number.", null);
                                        return;
                                    }
                                    if (OnMobileNumberSubmitCallBackMethod != null)
                                    {
                                        OnMobileNumberSubmitCallBackMethod(mobileNumber);
                                    }

                                }
                                break;
                            }
                    }
                    
                    break;
				}
			    case "login":
                    {
                    ShowScreen(RegistrationScreens.Login);
                    break;
				}

			    // The terms and policy buttons each spawn a webterms copy under layer2 and then
			    // open a native web view at a fixed page; the login-screen variants differ only in
			    // their event names.
			    case "tpr":
                    {
                    SpawnScreen(RegistrationScreens.webterms);
                    NativeFunctionalityIntegration.SharedInstance.OpenWebView("https://game.example/termsconditions");
                    break;
                }

                case "tpl":
                    {
                        Debug.Log("tpl calling url");
                    SpawnScreen(RegistrationScreens.webterms);
                    NativeFunctionalityIntegration.SharedInstance.OpenWebView("https://game.example/termsconditions");
                    break;
                }

                case "uar":
                    {
                    SpawnScreen(RegistrationScreens.webterms);
                    NativeFunctionalityIntegration.SharedInstance.OpenWebView("https://game.example/termsconditions");
                    break;
                }

                case "ual":
                    {
                    SpawnScreen(RegistrationScreens.webterms);
                    NativeFunctionalityIntegration.SharedInstance.OpenWebView("https://game.example/");
                    break;
                }

                case "pl":
                    {
                        SpawnScreen(RegistrationScreens.webterms);
                        NativeFunctionalityIntegration.SharedInstance.OpenWebView("https://game.example/");
                        break;
                    }

                case "p":
                    {
                        SpawnScreen(RegistrationScreens.webterms);
                        NativeFunctionalityIntegration.SharedInstance.OpenWebView("https://game.example/");
                        break;
                    }

                case "register":
                {
                    ShowScreen(RegistrationScreens.Registration);
                    break;
				}
				case "change_mail":
				{
                    ShowScreen(RegistrationScreens.ChangeMobile);
					break;
				}
				// Shows the loading screen first; resend_otp_api removes it once its web request
				// completes, whatever the reply.
				case "resend":
                    {
                        MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
                        ReSendOtp(playerPersonalDetails.mobileNo);
                        break;
				}
                case "forgot":
                    {
                    ShowScreen(RegistrationScreens.ForgotPassword);
                    break;
				}
                // Flips the registration terms tick and isTerms in opposite directions. Starting
                // with isTerms true and "ti" hidden, the first press shows "ti" and sets false,
                // and the second hides it and sets true. With no Registration screen present,
                // nothing changes.
                case "acceptTerms":
                    {
                        GameObject go = GetScreen(RegistrationScreens.Registration);
                        Debug.Log("assept terms isTerms = "+ isTerms);
                        if (go != null)
                        {
                            Debug.Log("assept terms isTerms image = " + go.transform.Find("or/Terms/ti").gameObject.active);
                            if (go.transform.Find("or/Terms/ti").gameObject.active)
                            {
                                go.transform.Find("or/Terms/ti").gameObject.SetActive(false);
                                Debug.Log("assept terms isTerms = " + isTerms);
                                isTerms = true;

                            }
                            else { 
                                go.transform.Find("or/Terms/ti").gameObject.SetActive(true);
                                isTerms = false;
                            }
                        }
                        break;
				}
                // Same toggle as "acceptTerms" for the login screen's "or/Termsl/ti" image and
                // isTermsl.
                case "acceptTermsl":
                    {
                        GameObject go = GetScreen(RegistrationScreens.Login);
                        if (go != null)
                        {
                            
                                if (go.transform.Find("or/Termsl/ti").gameObject.active)
                                {
                                    go.transform.Find("or/Termsl/ti").gameObject.SetActive(false);
                                    isTermsl = true;
                                }
                                else
                                {
                                    go.transform.Find("or/Termsl/ti").gameObject.SetActive(true);
                                    isTermsl = false;
                                }
                            
                        }
                        break;
                    }
                // Hides the registration screen's "Terms/Active" child without touching isTerms,
                // so the visible state and the flag can diverge after this.
                case "deSelectTerms":
				{
                    GameObject go = GetScreen(RegistrationScreens.Registration);
                    if (go != null)
                    {
                        go.transform.Find("Terms/Active").gameObject.SetActive(false);
                    }
                    break;
				}
                // Starts social sign-in. Any referral text typed on the registration screen is
                // kept in referalData, and the mobile number is cleared so a later social
                // registration asks for a fresh number. An earlier social session is logged out
                // before the new login, and loginType becomes facebook.
                case "fb":
				{
                    GameObject go = GetScreen(RegistrationScreens.Registration);
                    if (go != null)
                    {
                        referalData = go.transform.Find("Bg/Refferal").GetComponent<InputField>().text;
                    }
                    playerPersonalDetails.mobileNo = "";
                    if(FacebookHandller.instance != null)
                    {
                        FacebookHandller.instance.LogOut();
                    }
                    playerPersonalDetails.loginType = LoginType.facebook;

                    FacebookHandller.instance.Login();
				}
				break;
				// The "google" event is accepted but performs no action.
				case "google":
				break;
				default:
				break;
			}
		}

        /// <summary>
        /// Registers (isLogin false) or logs in (isLogin true) with the social data stored by
        /// OnSocialLoginCompleted. Registration first needs a mobile number: when it is null or
        /// empty, an action is stored that saves the submitted number and re-enters this method,
        /// and EnterMobileScreen is shown.
        /// </summary>
        public void RegisterOrLoginWithSocialId(bool isLogin,bool _isFB)
        {
            isFB = _isFB;
            LoginType loginType = isFB?LoginType.facebook:LoginType.facebook;
            if(isLogin == false)
            {
                if (string.IsNullOrEmpty(playerPersonalDetails.mobileNo))
                {
                    // The stored action saves the number only on the cached record; the re-entry
                    // passes the emptiness check and its SetPlayerPersonalDetails call stores the
                    // number globally.
                    SetMobileNumberCallBackMethod((mobileNo) => {

                        playerPersonalDetails.mobileNo = mobileNo;
                        RegisterOrLoginWithSocialId(false,isFB);
                    });

                    ShowScreen(RegistrationScreens.EnterMobileScreen);
                    return;
                }
                // Social registration sends the profile name and collected mobile with the same
                // device details as the form registration, but no referral code.
                RegistrationData newUser = new RegistrationData();
                newUser.name = playerPersonalDetails.userName;
                newUser.mobile = playerPersonalDetails.mobileNo;
              
                newUser.deviceId = SystemInfo.deviceUniqueIdentifier;
                newUser.deviceName = SystemInfo.deviceName.Replace("'", " ");
                newUser.deviceOs = SystemInfo.operatingSystem;
                newUser.deviceRam = "" + SystemInfo.systemMemorySize;
                newUser.deviceModel = SystemInfo.deviceName.Replace("'", " ");
                newUser.deviceProcessor = SystemInfo.processorType;

                playerPersonalDetails.mobileNo = newUser.mobile;
                playerPersonalDetails.loginType = loginType;
                GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails);
                MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
                WebServices.instance.SendRequest(RequestType.Registration, JsonMapper.ToJson(newUser), true, true, OnServerResponseFound);
            }
            else
            {
                // Social login puts socialId in the email field with LoginType "phone". The Login
                // reply's facebook branch turns an "Incorrect email or password" error into an
                // offer to register.
                playerPersonalDetails.loginType = LoginType.facebook;
                
                LoginData loginData = new LoginData();
                loginData.email = playerPersonalDetails.socialId;
                loginData.LoginType = "phone";
                loginData.deviceId = SystemInfo.deviceUniqueIdentifier;
                playerPersonalDetails.password = loginData.password;
               GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails);
                MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
                WebServices.instance.SendRequest(RequestType.Login, JsonMapper.ToJson(loginData), true, true, OnServerResponseFound);

            }
        }

        /// <summary>
        /// Stores one pending mobile-number action, replacing any earlier one, so at most one flow
        /// can be waiting on EnterMobileScreen at a time.
        /// </summary>
        private void SetMobileNumberCallBackMethod(Action<string> callBaclkMethod)
        {
            OnMobileNumberSubmitCallBackMethod = callBaclkMethod;
        }

        /// <summary>
        /// Copies the social profile (id, email, name, picture) into the cached record and tries a
        /// login first. The Login reply handles "Data not found" by auto-registering and handles a
        /// facebook credential error by offering registration.
        /// </summary>
        public void OnSocialLoginCompleted(SocialRegistrationDTO dto)
        {
            isFB = dto._isFB;
            playerPersonalDetails.socialId = dto.userId;
            playerPersonalDetails.emailId = dto.email;
            playerPersonalDetails.userName = dto.name;
            playerPersonalDetails.imageUrl = dto.profileurl;
            RegisterOrLoginWithSocialId(true,isFB);
        }
        

        /// <summary>
        /// Wires a spawned screen's buttons to OnClickOnButton. Each lambda captures screenName, so
        /// a click reports the screen it belongs to. Find throws on the chained GetComponent when a
        /// named child is absent, so each prefab needs a "Back" child and the children listed for
        /// its type.
        /// </summary>
        public void AssignButtonListners(RegistrationScreens screenName, GameObject gm)
		{
			gm.transform.Find("Back").GetComponent<Button>().onClick.AddListener(() => OnClickOnButton("back", screenName));
			switch(screenName)
			{
			   case RegistrationScreens.Registration:
				{
					gm.transform.Find("Facebook").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("fb",screenName));
					gm.transform.Find("Google").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("google",screenName));
					gm.transform.Find("Submit").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("submit",screenName));
                    Debug.Log("louda mera");
                    gm.transform.Find("Login").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("login",screenName));
					gm.transform.Find("or/Terms").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("acceptTerms",screenName));
					gm.transform.Find("or/tp").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("tpr",screenName));
					gm.transform.Find("or/ua").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("uar",screenName));
					gm.transform.Find("or/p").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("p",screenName));
					}
				break;
			    case RegistrationScreens.Login:
				{
					gm.transform.Find("Facebook").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("fb",screenName));
					gm.transform.Find("Google").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("google",screenName));
					gm.transform.Find("Submit").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("submit",screenName));
					gm.transform.Find("or/Termsl").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("acceptTermsl",screenName));
					gm.transform.Find("ForgotPassword").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("forgot",screenName));
					gm.transform.Find("Register").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("register",screenName));
					gm.transform.Find("or/tp").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("tpl",screenName));
					gm.transform.Find("or/ua").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("ual",screenName));
					gm.transform.Find("or/p").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("pl",screenName));
				}
				break;
			   case RegistrationScreens.OTP_Verification:
				{
					gm.transform.Find("Resend").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("resend",screenName));
					gm.transform.Find("Submit").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("submit",screenName));
					gm.transform.Find("ChangeEmailId").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("change_mail",screenName));
					gm.transform.Find("Login").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("login",screenName));
                    gm.transform.Find("Back").GetComponent<Button>().onClick.AddListener(() => OnClickOnButton("back", screenName));

                }
				break;
			   case RegistrationScreens.ChangeMobile:
				{
					gm.transform.Find("Submit").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("submit",screenName));
				}
				break;
			   case RegistrationScreens.ForgotPassword:
				{
					gm.transform.Find("Submit").GetComponent<Button>().onClick.AddListener(()=>OnClickOnButton("submit",screenName));
				}
					break;
                case RegistrationScreens.EnterMobileScreen:
                    {
                        gm.transform.Find("Submit").GetComponent<Button>().onClick.AddListener(() => OnClickOnButton("submit", screenName));
                        gm.transform.Find("Back").GetComponent<Button>().onClick.AddListener(() => OnClickOnButton("back", screenName));


                    }
                    break;

                // Screen types without a case get only the Back listener added above; webterms
                // never reaches here because SpawnScreen does not wire it.
                default:
				{
				   
				
				}
				break;
			}
		}
        
		/// <summary>
		/// Returns the first child of layer whose ScreenScript type matches, or null. Callers treat
		/// null as "screen not open" and quietly skip their action.
		/// </summary>
		GameObject GetScreen(RegistrationScreens screenName)
		{
			for(int i = 0; i < layer.childCount; i++)
			{
                ScreenScript screenScript = layer.GetChild(i).gameObject.GetComponent<ScreenScript>();
				if((RegistrationScreens)screenScript.GetScreenType() == screenName)
				{
                    return layer.GetChild(i).gameObject;
				}
			}
            return null;
		}

        /// <summary>
        /// Public wrapper that starts the OTP resend coroutine for the given number.
        /// </summary>
        public void ReSendOtp(string mobile)
        {
            StartCoroutine(resend_otp_api(mobile));
        }



        /// <summary>
        /// Resends the OTP with a direct UnityWebRequest form post instead of WebServices, then
        /// handles the reply the same way as the ResendOtp case of OnServerResponseFound. The
        /// loading screen is removed as soon as the request completes, before the reply is parsed.
        /// </summary>
        IEnumerator resend_otp_api(string mobile)
        {
            Debug.Log("resnde otp call start");
            WWWForm form = new WWWForm();
            form.AddField("mobile", mobile);
          

                UnityWebRequest request = UnityWebRequest.Post("https://admin.example:3001/resendOtp", form);
                yield return request.SendWebRequest();
                Debug.Log("resend otp Api responce "  + request.downloadHandler.text);
                MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);


                JsonData serverResponse = JsonMapper.ToObject(request.downloadHandler.text);

                string message = serverResponse["message"].ToString();

                // Success needs both success equal to 1 and this exact, case-sensitive message; a
                // success with any other wording falls to the last branch and only shows the
                // message.
                if (int.Parse(serverResponse["success"].ToString()) == 1 && message == ("OTP is sent on your mobile number, Please verify OTP"))
                {
                    ShowScreen(RegistrationScreens.OTP_Verification);
                    MainMenuController.instance.ShowMessage(message, null);
                }
                else if (message == ("Invalid User"))
                {
                    MainMenuController.instance.ShowMessage("Invalid user.", null);
                }
                else
                {
                    MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                    MainMenuController.instance.ShowMessage(serverResponse["message"].ToString(), null);
                }
                
                
            
        
    }
    

        /// <summary>
        /// Stores a mobile number before starting social login, so a social registration that
        /// follows finds a non-empty number and skips the mobile-number screen. The number is set
        /// only on the cached record here.
        /// </summary>
        public void OnClickOnFbMobile(string number)
        {
            playerPersonalDetails.mobileNo = number;
            FacebookHandller.instance.Login();
        }

        /// <summary>
        /// Sends a forgot-password request whose JSON body is built by string concatenation with a
        /// single "mobile" key; the reply comes back under RequestType.ForgotPassword.
        /// </summary>
        public void OnClickOnForgotPassword(string mobile)
        {
            MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
            string dataForForgotPassword = "{\"mobile\":\"" + mobile + "\"}";
            WebServices.instance.SendRequest(RequestType.ForgotPassword, dataForForgotPassword, true, true, OnServerResponseFound);
        }


        /// <summary>
        /// Shared callback for every WebServices request in this class, dispatched by requestType.
        /// It parses the reply JSON, updates the cached player record and decides the next screen
        /// or follow-up request. When isShowErrorMessage is false, the transport-error and
        /// empty-reply checks below are skipped and parsing starts at once.
        /// </summary>
        public void OnServerResponseFound(RequestType requestType,string serverResponse,bool isShowErrorMessage,string errorMessage)
        {
            
            
            Debug.Log("requestType = "+requestType.ToString() +"  server responce = "+ serverResponse +"  erroe masg = " + errorMessage);


           

            if (isShowErrorMessage)
            {
            // A non-empty transport error wins over any reply text: the loading screen is removed,
            // the error is shown and the method stops.
            if (errorMessage.Length > 0)
                {
                    MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                    MainMenuController.instance.ShowMessage(errorMessage, null);
                    return;
                }


                if (serverResponse.Length <= 0)
                {

                    MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                    MainMenuController.instance.ShowMessage("Something went wrong", null);
                    return;

                }
            }

            

            

            switch (requestType)
            {
                // Successful registration stores the userId, marks the mobile verified and copies
                // each non-empty profile field. An empty or missing picture or wallet value
                // becomes "000". If the message says an OTP was sent, verification is reset and
                // the OTP screen opens; otherwise the message is shown when errors are enabled.
                case RequestType.Registration:
                    {
                        MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                        JsonData json = JsonMapper.ToObject(serverResponse);

                        if (int.Parse(json["success"].ToString()) == 1)
                        {
                            GlobalGameManager.instance.SetUserId(json["result"]["userId"].ToString());
                            playerPersonalDetails.isMobileVerified = true;

                            if (json["result"]["kycStatus"] != null)
                            {
                                if (json["result"]["kycStatus"].ToString().Contains("Verified"))
                                {
                                    playerPersonalDetails.isKycApproved = true;
                                }
                                else
                                {
                                    playerPersonalDetails.isKycApproved = false;
                                }
                            }


                            if (json["result"]["name"] != null && json["result"]["name"].ToString().Length > 0)
                            {
                                playerPersonalDetails.userName = json["result"]["name"].ToString();
                            }
                            if (json["result"]["emailId"] != null && json["result"]["emailId"].ToString().Length > 0)
                            {
                                playerPersonalDetails.emailId = json["result"]["emailId"].ToString();
                            }
                            if (json["result"]["socialId"] != null && json["result"]["socialId"].ToString().Length > 0)
                            {
                                playerPersonalDetails.socialId = json["result"]["socialId"].ToString();
                            }
                            if (json["result"]["mobile"] != null && json["result"]["mobile"].ToString().Length > 0)
                            {
                                playerPersonalDetails.mobileNo = json["result"]["mobile"].ToString();
                            }
                            if (json["result"]["referalCode"] != null && json["result"]["referalCode"].ToString().Length > 0)
                            {
                                playerPersonalDetails.referralCode = json["result"]["referalCode"].ToString();
                            }


                            if (json["result"]["userProfile"] != null && json["result"]["userProfile"].ToString().Length > 0)
                            {
                                playerPersonalDetails.imageUrl = json["result"]["userProfile"].ToString();
                            }
                            else
                            {
                                playerPersonalDetails.imageUrl = "000";
                            }
                            if (json["result"]["mainWallet"] != null && json["result"]["mainWallet"].ToString().Length > 0)
                            {
                                playerPersonalDetails.mainWallet = json["result"]["mainWallet"].ToString();
                            }
                            else
                            {
                                playerPersonalDetails.mainWallet = "000";
                            }
                            if (json["result"]["winWallet"] != null && json["result"]["winWallet"].ToString().Length > 0)
                            {
                                playerPersonalDetails.winWallet = json["result"]["winWallet"].ToString();
                            }
                            else
                            {
                                playerPersonalDetails.winWallet = "000";
                            }
                            // coins is the sum of both wallets, written back as text. Example:
                            // mainWallet "150.5" and winWallet absent, so "000", gives 150.5 + 0 =
                            // "150.5".
                            playerPersonalDetails.coins = "" + (float.Parse(playerPersonalDetails.mainWallet) + float.Parse(playerPersonalDetails.winWallet));
                            // The OTP step is chosen by an exact match on the message text, so a
                            // reworded server message skips the OTP screen.
                            if (json["message"].ToString() == ("OTP is sent on your mobile number, Please verify OTP"))
                            {
                                playerPersonalDetails.isMobileVerified = false;
                                ShowScreen(RegistrationScreens.OTP_Verification);

                            }
                            else if (isShowErrorMessage)
                            {
                                MainMenuController.instance.ShowMessage(json["message"].ToString(), null);
                            }

                        }
                        else
                        {
                            // Error text comes from "response" when that key exists, otherwise
                            // from "message"; checking Keys first avoids indexing a key the reply
                            // may not contain.
                            string errorMsg = "";
                            if (json.Keys.Contains("response"))
                            {
                                errorMsg = json["response"].ToString();
                            }
                            else
                            {
                                errorMsg = json["message"].ToString();
                            }


                            // Error texts are matched by substring in this order and the first hit
                            // wins. Account-exists errors show a toast and move to Login, a
                            // blocked user gets a dialog whose button opens a support page, and
                            // anything else is shown with a callback that reopens Registration.
                            if (errorMsg.Contains("User is blocked by admin"))
                            {
                                MainMenuController.instance.ShowMessage(errorMsg + " Please contact us to unblock your account",
                                () =>
                                {
                                    Application.OpenURL("https://game.example/");
                                }, "Contact Us");

                            }
                            else if (errorMsg.Contains("Email already exist"))
                            {
                                NativeFunctionalityIntegration.SharedInstance.showToastMessage("Email Id is already exist, Login to Continue");

                                ShowScreen(RegistrationScreens.Login);

                            }
                            else if (errorMsg.Contains("Mobile already exist"))
                            {
                                NativeFunctionalityIntegration.SharedInstance.showToastMessage("Mobile number is already exist, Login to Continue");

                                ShowScreen(RegistrationScreens.Login);

                            }
                            else if (errorMsg.Contains("Socialid already exits"))
                            {
                                NativeFunctionalityIntegration.SharedInstance.showToastMessage("Account already exist, Login to Continue");

                                ShowScreen(RegistrationScreens.Login);

                            }
                            else if (isShowErrorMessage && errorMsg.Length > 0)
                            {
                                MainMenuController.instance.ShowMessage(errorMsg, () =>
                    {
                        ShowScreen(RegistrationScreens.Registration);

                    });
                            }
                        }
                        // The profile picture download runs after both success and failure.
                        MainMenuController.instance.DownloadUserProfilePicture();

                    }
                    break;
                // Login success is read from a boolean "status" field, unlike Registration's
                // integer "success". A manual login (loginviaclick) posts to the OTP endpoint and
                // later shows the OTP screen; otherwise the registration menu screen is destroyed
                // and the main menu shown.
                case RequestType.Login:
                    {
                        
                        JsonData json = JsonMapper.ToObject(serverResponse);
                        Debug.Log("save prefb player details " + serverResponse);
                        if (json["status"].Equals(true))
                        {
                            MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                            if (GlobalGameManager.instance.loginviaclick)
                            {
                                // Runs before the account fields are copied; the coroutine only
                                // posts the userId and mobile from this reply and logs the answer.
                                StartCoroutine(sendotp(json["result"]["userId"].ToString(), json["result"]["mobile"].ToString()));
                            }

                            else
                            {
                                MainMenuController.instance.DestroyScreen(MainMenuScreens.Registration);
                            }

                            GlobalGameManager.instance.SetUserId(json["result"]["userId"].ToString());
                            playerPersonalDetails.isMobileVerified = true;


                           


                            if (json["result"]["kycStatus"] != null)
                            {
                                if (json["result"]["kycStatus"].ToString().Contains("Verified"))
                                {
                                    playerPersonalDetails.isKycApproved = true;
                                }
                                else
                                {
                                    playerPersonalDetails.isKycApproved = false;
                                }
                            }
                            if (json["result"]["name"] != null && json["result"]["name"].ToString().Length > 0)
                            {
                                playerPersonalDetails.userName = json["result"]["name"].ToString();
                            }
                            if (json["result"]["mainWallet"] != null && json["result"]["mainWallet"].ToString().Length > 0)
                            {
                                playerPersonalDetails.mainWallet = json["result"]["mainWallet"].ToString();
                            }
                            else
                            {
                                playerPersonalDetails.mainWallet = "000";
                            }
                            if (json["result"]["winWallet"] != null && json["result"]["winWallet"].ToString().Length > 0)
                            {
                                playerPersonalDetails.winWallet = json["result"]["winWallet"].ToString();
                            }
                            else
                            {
                                playerPersonalDetails.winWallet = "000";
                            }
                            if (json["result"]["emailId"] != null && json["result"]["emailId"].ToString().Length > 0)
                            {
                                playerPersonalDetails.emailId = json["result"]["emailId"].ToString();
                            }
                            if (json["result"]["socialId"] != null && json["result"]["socialId"].ToString().Length > 0)
                            {
                                playerPersonalDetails.socialId = json["result"]["socialId"].ToString();
                            }
                            if (json["result"]["mobile"] != null && json["result"]["mobile"].ToString().Length > 0)
                            {
                                playerPersonalDetails.mobileNo = json["result"]["mobile"].ToString();
                            }
                            if (json["result"]["referalCode"] != null && json["result"]["referalCode"].ToString().Length > 0)
                            {
                                playerPersonalDetails.referralCode = json["result"]["referalCode"].ToString();
                            }
                            // When both keys are present, userProfile is applied after fbimgPath
                            // and so takes precedence.
                            if (json["result"]["fbimgPath"] != null && json["result"]["fbimgPath"].ToString().Length > 0)
                            {
                                playerPersonalDetails.imageUrl = json["result"]["fbimgPath"].ToString();
                            }
                            if (json["result"]["userProfile"] != null && json["result"]["userProfile"].ToString().Length > 0)
                            {
                                playerPersonalDetails.imageUrl = json["result"]["userProfile"].ToString();
                            }
                            else
                            {
                                playerPersonalDetails.imageUrl = "000";
                            }

                            // The last spin time is parsed from the text before the first '.',
                            // which drops fractional seconds. An all-zero date string is replaced
                            // by a fixed earlier timestamp. Either way spintimeset is raised and
                            // the current local time recorded for the spin timer.
                            if (json["result"]["lastSpinDate"] != null && json["result"]["lastSpinDate"].ToString().Length > 0)
                            {
                                Debug.LogError("last spin save  =" + json["result"]["lastSpinDate"].ToString());
                                string dtt = json["result"]["lastSpinDate"].ToString();
                                if (dtt == "" || dtt == "0000-00-00 00:00:00")
                                {
                                    dtt = "2019-05-13T14:45:26.074Z";
                                    GlobalGameManager.instance.lastSpinDatatime = Convert.ToDateTime(dtt);


                                }
                                else
                                {
                                    GlobalGameManager.instance.lastSpinDatatime = Convert.ToDateTime(dtt.Split('.')[0]);
                                }

                                GlobalGameManager.instance.spintimeset = true;
                                GlobalGameManager.instance.currentSpinDatatime = System.DateTime.Now;
                            }

                            

                            // A referral amount above zero triggers an UpdateReferBalance request
                            // for the current user id, or an empty id when none is stored; its
                            // reply adds the amount to the wallets.
                            if(json["result"]["referredAmt"] != null&&json["result"]["referredAmt"].ToString().Length>0)
                            {
                                refferAmount = float.Parse(json["result"]["referredAmt"].ToString());
                            }
                            playerPersonalDetails.coins = "" + (float.Parse(playerPersonalDetails.mainWallet) + float.Parse(playerPersonalDetails.winWallet));
                            if(refferAmount>0)
                            {
                                UserIdData userData = new UserIdData();
                                userData.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId??"";

                                WebServices.instance.SendRequest(RequestType.UpdateReferBalance, JsonMapper.ToJson(userData), true, true, OnServerResponseFound);
                            }
                            // Clearing loginviaclick here means that the Login sent after OTP
                            // verification goes to the main menu instead of repeating the OTP
                            // step.
                            if (GlobalGameManager.instance.loginviaclick)
                            {
                                ShowScreen(RegistrationScreens.OTP_Verification);

                                GlobalGameManager.instance.loginviaclick = false;

                            }
                            else
                            {
                                MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
                            }



                            


                            // The record is saved only after every field above is set, so other
                            // readers see the complete update.
                            GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails);
                            MainMenuController.instance.DownloadUserProfilePicture();
                        }
                        else
                        {
                            string errorMsg = "";
                            if (json.Keys.Contains("response"))
                            {
                                errorMsg = json["response"].ToString();
                            }
                            else
                            {
                                errorMsg = json["message"].ToString();
                            }
                            // When the account is bound to another device, a Yes/No dialog
                            // appears. Yes sends UpdateDeviceId with the mobile number (phone) or
                            // socialId (other types) as the identifier, plus device details; No
                            // closes the dialog without action.
                            if (errorMsg.Contains("Device Id not matched"))
                            {
                                MainMenuController.instance.ShowMessage("This account is already used on another device do you want to close other device session and continue with this device?", () =>
                                {
                                    UpdateDeviceIdData updateDeviceId = new UpdateDeviceIdData();
                                    if (playerPersonalDetails.loginType == LoginType.phone)
                                    {
                                        updateDeviceId.email = playerPersonalDetails.mobileNo;
                                    }
                                    else
                                    {
                                        updateDeviceId.email = playerPersonalDetails.socialId;
                                    }
                                    updateDeviceId.LoginType = "" + playerPersonalDetails.loginType;
                                    updateDeviceId.password = playerPersonalDetails.password;
                                    updateDeviceId.deviceId = SystemInfo.deviceUniqueIdentifier;
                                    updateDeviceId.deviceName = SystemInfo.deviceName.Replace("'", " ");
                                    updateDeviceId.deviceOs = SystemInfo.operatingSystem;
                                    updateDeviceId.deviceRam = "" + SystemInfo.systemMemorySize;
                                    updateDeviceId.deviceModel = SystemInfo.deviceName.Replace("'", " ");
                                    updateDeviceId.deviceProcessor = SystemInfo.processorType;

                                    MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
                                    WebServices.instance.SendRequest(RequestType.UpdateDeviceId, JsonMapper.ToJson(updateDeviceId), true, true, OnServerResponseFound);

                                }, () =>
                                {


                                }, "Yes", "No");
                            }
                            else if (errorMsg.Contains("User Not Verified"))
                            {
                                playerPersonalDetails.isMobileVerified = false;
                                ShowScreen(RegistrationScreens.OTP_Verification);
                            }
                            else if (errorMsg.Contains("User is blocked by admin"))
                            {
                                MainMenuController.instance.ShowMessage(errorMsg + " Please contact us to unblock your account",
                                () =>
                                {
                                    Application.OpenURL("https://game.example/");
                                }, "Contact Us");

                            }
                            else if (errorMsg.Contains("Data not found"))
                            {
                                RegistrationData newUser = new RegistrationData();
                                newUser.name = "USER_12" + (UnityEngine.Random.Range(1000, 90000));
                                newUser.mobile = playerPersonalDetails.mobileNo;
                                newUser.referalCode = "";
                                newUser.deviceId = SystemInfo.deviceUniqueIdentifier;
                                newUser.deviceName = SystemInfo.deviceName.Replace("'", " ");
                                newUser.deviceOs = SystemInfo.operatingSystem;
                                newUser.deviceRam = "" + SystemInfo.systemMemorySize;
                                newUser.deviceModel = SystemInfo.deviceName.Replace("'", " ");
                                newUser.deviceProcessor = SystemInfo.processorType;
                                if (!isTerms)
                                {
                                    MainMenuController.instance.ShowMessage("Please accept Terms and Conditions", null);
                                    return;
                                }
                                playerPersonalDetails.userName = newUser.name;
                                playerPersonalDetails.mobileNo = newUser.mobile;
                                playerPersonalDetails.loginType = LoginType.phone;
                                MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
                                WebServices.instance.SendRequest(RequestType.Registration, JsonMapper.ToJson(newUser), true, true, OnServerResponseFound);


                            }
                            else if (isShowErrorMessage && errorMsg.Length > 0)
                            {
                                // A facebook login rejected as "Incorrect email or password"
                                // clears the mobile number, logs out of the social session and
                                // offers registration; other errors are shown as they are.
                                if (playerPersonalDetails.loginType == LoginType.facebook && errorMsg.Contains("Incorrect email or password"))
                                {
                                    playerPersonalDetails.mobileNo = "";
                                    FacebookHandller.instance.LogOut();

                                    MainMenuController.instance.ShowMessage("Account not exist with this facebook account, Register with facebook?", () =>
                                    {
                                        ShowScreen(RegistrationScreens.Registration);
                                    }, () =>
                                    {

                                    }, "Yes", "No");
                                }
                                else
                                {
                                    MainMenuController.instance.ShowMessage(errorMsg, null);
                                }
                            }
                        }
                        MainMenuController.instance.DownloadUserProfilePicture();

                    }
                    break;
                // Success is read from a message substring. It posts to the OTP endpoint, copies
                // the returned account fields and wallets, handles the referral credit the same
                // way as Login, opens the OTP screen and clears loginviaclick before saving the
                // record.
                case RequestType.UpdateDeviceId:
                    {
                        MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);

                        JsonData json = JsonMapper.ToObject(serverResponse);
                        string message = json["message"].ToString();
                        if (message.Contains("Device Id updated successfully"))
                        {

                            StartCoroutine(sendotp(json["result"]["userId"].ToString(), json["result"]["mobile"].ToString()));

                            GlobalGameManager.instance.SetUserId(json["result"]["userId"].ToString());
                            if (json["result"]["name"] != null && json["result"]["name"].ToString().Length > 0)
                            {
                                playerPersonalDetails.userName = json["result"]["name"].ToString();
                            }
                            if (json["result"]["emailId"] != null && json["result"]["emailId"].ToString().Length > 0)
                            {
                                playerPersonalDetails.emailId = json["result"]["emailId"].ToString();
                            }
                            if (json["result"]["socialId"] != null && json["result"]["socialId"].ToString().Length > 0)
                            {
                                playerPersonalDetails.socialId = json["result"]["socialId"].ToString();
                            }
                            if (json["result"]["mobile"] != null && json["result"]["mobile"].ToString().Length > 0)
                            {
                                playerPersonalDetails.mobileNo = json["result"]["mobile"].ToString();
                            }
                            if (json["result"]["referalCode"] != null && json["result"]["referalCode"].ToString().Length > 0)
                            {
                                playerPersonalDetails.referralCode = json["result"]["referalCode"].ToString();
                            }
                            if (json["result"]["mainWallet"] != null && json["result"]["mainWallet"].ToString().Length > 0)
                            {
                                playerPersonalDetails.mainWallet = json["result"]["mainWallet"].ToString();
                            }
                            else
                            {
                                playerPersonalDetails.mainWallet = "000";
                            }
                            if (json["result"]["winWallet"] != null && json["result"]["winWallet"].ToString().Length > 0)
                            {
                                playerPersonalDetails.winWallet = json["result"]["winWallet"].ToString();
                            }
                            else
                            {
                                playerPersonalDetails.winWallet = "000";
                            }
                            playerPersonalDetails.coins = "" + (float.Parse(playerPersonalDetails.mainWallet) + float.Parse(playerPersonalDetails.winWallet));
                            if (json["result"]["userProfile"] != null && json["result"]["userProfile"].ToString().Length > 0)
                            {
                                playerPersonalDetails.imageUrl = json["result"]["userProfile"].ToString();
                            }
                            else
                            {
                                playerPersonalDetails.imageUrl = "000";
                            }


                            if (json["result"]["referredAmt"] != null && json["result"]["referredAmt"].ToString().Length > 0)
                            {
                                refferAmount = float.Parse(json["result"]["referredAmt"].ToString());
                            }

                            if (refferAmount > 0)
                            {
                                UserIdData userData = new UserIdData();
                                userData.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId??"";

                                WebServices.instance.SendRequest(RequestType.UpdateReferBalance, JsonMapper.ToJson(userData), true, true, OnServerResponseFound);
                            }
                            ShowScreen(RegistrationScreens.OTP_Verification);
                            GlobalGameManager.instance.loginviaclick = false;
                            GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails);
                        }
                        else if(message.Length>0)
                        {
                            MainMenuController.instance.ShowMessage(message, null);
                        }
                        else
                        {
                            MainMenuController.instance.ShowMessage("Something went wrong on server", null);
                        }
                        MainMenuController.instance.DownloadUserProfilePicture();

                    }
                    break;
                // On success the stored referral amount is added to both coins and mainWallet, and
                // every display text is refreshed. Example: coins "200", mainWallet "150", amount
                // 25 gives "225" and "175". This reply does not touch the loading screen.
                case RequestType.UpdateReferBalance:
                    {
                        JsonData json = JsonMapper.ToObject(serverResponse);
                        if(int.Parse(json["success"].ToString())==1)
                        {
                            playerPersonalDetails.coins = "" + (refferAmount + float.Parse(playerPersonalDetails.coins));
                            playerPersonalDetails.mainWallet = "" + (refferAmount + float.Parse(playerPersonalDetails.mainWallet));
                            GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails);
                            MainMenuController.instance.UpdateAllTexts();
                        }
                        else
                        {
                            Debug.LogError("Unable to update refer balance");
                        }
                    }
                    break;
                // Success is tested by looking for "1" in the text of the success field; success
                // returns to Login with a notice, otherwise the server message is shown.
                case RequestType.ForgotPassword:
                    {
                        MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);

                        JsonData json = JsonMapper.ToObject(serverResponse);
                        if(json["success"].ToString().Contains("1"))
                        {
                            ShowScreen(RegistrationScreens.Login);
                            MainMenuController.instance.ShowMessage("Password is sent on your mobile number.", null);
                        }
                        else
                        {
                            MainMenuController.instance.ShowMessage(json["message"].ToString(), null);
                        }
                    }
                    
                    break;
                // After a verified OTP, a Login request is rebuilt from GlobalGameManager's
                // record, using the mobile number for phone accounts and socialId for others.
                // Whether that Login reply ends on the main menu or on the OTP step depends on
                // loginviaclick at the time.
                case RequestType.OtpVerification:
                    {
                        MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                        JsonData json = JsonMapper.ToObject(serverResponse);
                        string message = json["message"].ToString();
                        
                        if(message.Contains("Otp Verified successfully"))
                        {
                           PlayerPersonalDetails playerperdetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
                           LoginData loginData = new LoginData();
                            
                            if (playerperdetails.loginType == LoginType.phone)
                            {
                                loginData.email = playerperdetails.mobileNo;
                                
                            }
                            else
                            {
                                loginData.email = playerperdetails.socialId;
                            }
                              loginData.deviceId = SystemInfo.deviceUniqueIdentifier;
                              loginData.LoginType = "phone";
                            string logj = JsonMapper.ToJson(loginData);
                            Debug.Log(logj);
                              WebServices.instance.SendRequest(RequestType.Login, logj, true, true, OnServerResponseFound);
                            GlobalGameManager.instance.SetPlayerPersonalDetails(playerperdetails);
                            MainMenuController.instance.DownloadUserProfilePicture();
                        }
                        else
                        {
                            MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                            MainMenuController.instance.ShowMessage(message, null);
                        }
                    }
                    break;
                // After a successful profile update, an OTP is requested for the mobile number
                // cached by the ChangeMobile submit. The request goes through WebServices as
                // ResendOtp, so its reply lands in the case below.
                case RequestType.UpdateProfile:
                    {
                        MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                        JsonData json = JsonMapper.ToObject(serverResponse);
                        string message = json["message"].ToString();
                        if (int.Parse(json["success"].ToString()) == 1)
                        {
                            MainMenuController.instance.ShowMessage("OTP is sent on your mobile number, Please verify OTP", null);
                            string mobile = playerPersonalDetails.mobileNo;
                            string sendOtpData = "{\"mobile\":\""+mobile+"\"}";
                            WebServices.instance.SendRequest(RequestType.ResendOtp, sendOtpData, true, true, OnServerResponseFound);
                        }
                        else
                        {
                            MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                            MainMenuController.instance.ShowMessage(json["message"].ToString(), null);
                        }
                    }
                    break;
                // Same decision as resend_otp_api: the OTP screen and message open only when
                // success is 1 and the message matches exactly; "Invalid User" gets a fixed
                // message and anything else shows the server text.
                case RequestType.ResendOtp:
                    {

                        MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                        JsonData json = JsonMapper.ToObject(serverResponse);
                        string message = json["message"].ToString();

                        if (int.Parse(json["success"].ToString()) == 1 && message == ("OTP is sent on your mobile number, Please verify OTP"))
                        {
                            ShowScreen(RegistrationScreens.OTP_Verification);
                            MainMenuController.instance.ShowMessage(message, null);
                        }
                        else if (message == ("Invalid User"))
                        {
                            MainMenuController.instance.ShowMessage("Invalid user.", null);
                        }
                        else
                        {
                            MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                            MainMenuController.instance.ShowMessage(json["message"].ToString(), null);
                        }
                        
                    }
                    break;
            }
        }

        /// <summary>
        /// Posts the user id (v1) and mobile number (v2) as form fields to the OTP-sending
        /// endpoint. The reply is only logged; the callers open the OTP screen themselves.
        /// </summary>
        IEnumerator sendotp(string v1, string v2)
        {
            WWWForm form = new WWWForm();
            form.AddField("userId", v1);
            form.AddField("mobile", v2);
            UnityWebRequest request = UnityWebRequest.Post("https://admin.example:3001/sendotp", form);
            yield return request.SendWebRequest();
            Debug.Log("OTP Reponec Login == " + request.downloadHandler.text);
        }
    }
}
