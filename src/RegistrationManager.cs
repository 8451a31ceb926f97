/*
 * Each player action in registration ends in one server request, and every reply returns to
 * OnServerResponseFound, which chains the next step. Sign-up leads to the OTP screen. A verified
 * OTP or a device change leads to a fresh login with the stored mobile number and password. A
 * login refused as unverified leads back to the OTP screen with a new OTP sent. Player details are
 * read from GlobalGameManager before they are edited and written back with
 * SetPlayerPersonalDetails after a success. A loading screen is shown before each request and
 * removed first thing in the reply handler.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the lobby's REGISTRATION screen. It shows one sub-screen at a time (sign-up, login, OTP
/// verification, change password), spawned from screens under this object, and sends what the
/// player enters through WebServices. A login that succeeds marks the player verified, closes the
/// REGISTRATION screen and lets the lobby fetch the player's records.
/// </summary>
public class RegistrationManager : MonoBehaviour
{
    /// <summary>
    /// Set by Awake, so the most recently woken instance is the one other code reaches; nothing
    /// here clears it.
    /// </summary>
    public static RegistrationManager instance;

    // One prefab per RegistrationScreens value, in the enum's order.
    public GameObject[] screens;

    /// <summary>
    /// Re-read from GlobalGameManager in ShowScreen, OnSubmit and SendOtp. The submit and response
    /// code edits it, and the reply handler hands it back on success.
    /// </summary>
    private PlayerPersonalDetails playerPersonalDetails;
    // The password sent with ChangePassword, kept once the server accepts it.
    private string newPassword = "";

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// messageToShow is the number of the sub-screen to show, as the lobby passes
    /// ((int)ScreenState.LOGIN_SCREEN).ToString().
    /// </summary>
    public void ShowScreen(string messageToShow)
    {
        // A string that is not a number falls back to the login screen; "3", for example, shows
        // screens[3].
        int screenIndex;
        if (!int.TryParse(messageToShow, out screenIndex))
        {
            screenIndex = (int)RegistrationScreens.LOGIN_SCREEN;
        }
        ShowScreen((RegistrationScreens)screenIndex);
    }

    public void ShowScreen(RegistrationScreens screenName)
    {
        // Old sub-screens are only told to hide here, so for a moment the new one can share the
        // parent with one that is still going.
        DestroyAllScreen();
        GameObject newScreen = Instantiate(screens[(int)screenName], transform);
        newScreen.GetComponent<ScreenScript>().ToggleScreen(true, false);

        // Read on every show, so the OTP screen below shows the mobile number stored at sign-up or
        // login.
        playerPersonalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
        if (screenName == RegistrationScreens.REGISTRATION_SCREEN_1)
        {
            // The clubs come from GlobalGameManager's getclubs request; the chosen one is sent as
            // club_id.
            Dropdown clubDropdown = newScreen.transform.Find("Club").GetComponent<Dropdown>();
            // Clearing first stops a reopened sign-up screen from listing the clubs twice. The
            // options keep club_list's order, which OnSubmit relies on to turn the picked index
            // back into a club id.
            clubDropdown.ClearOptions();
            List<string> clubNames = new List<string>();
            if (GlobalGameManager.club_list != null)
            {
                foreach (Club_responce_data club in GlobalGameManager.club_list)
                {
                    clubNames.Add(club.name);
                }
            }
            clubDropdown.AddOptions(clubNames);
        }
        else if (screenName == RegistrationScreens.REGISTRATION_SCREEN_2)
        {
            // The OTP screen shows the number that SendOtp and the verification request use,
            // because the OTP screen has no mobile field of its own.
            newScreen.transform.Find("Mobile").GetComponent<Text>().text = playerPersonalDetails.mobileNo;
        }
    }

    /// <summary>
    /// Hides every sub-screen that is not already hiding. True when one was found, so the caller
    /// waits for it to go before hiding the REGISTRATION screen itself.
    /// </summary>
    public bool DestroyAllScreen()
    {
        // Screens that are already hiding are skipped, so the result is true only when this call
        // started a hide. With three children, one of them hiding, two are toggled and true comes
        // back.
        bool isScreenFound = false;
        for (int i = 0; i < transform.childCount; i++)
        {
            ScreenScript screenScript = transform.GetChild(i).GetComponent<ScreenScript>();
            if (screenScript != null && !screenScript.IsHiding())
            {
                screenScript.ToggleScreen(false, false);
                isScreenFound = true;
            }
        }
        return isScreenFound;
    }

    public void HandleEvents(RegistrationButtonEvents eventType, RegistrationScreens screenName)
    {
        // The click sound plays for every event, including ones the switch does not handle.
        SoundManager.instance.PlayClickSound();
        switch (eventType)
        {
            case RegistrationButtonEvents.SUBMIT:
                OnSubmit(screenName);
                break;

            case RegistrationButtonEvents.RESEND_OTP:
                SendOtp();
                break;

            case RegistrationButtonEvents.SHOW_SCREEN:
                ShowScreen(screenName);
                break;

            case RegistrationButtonEvents.BACK:
                // From the login or change-password screen, back leaves registration altogether;
                // from any other sub-screen it returns to login.
                if (screenName == RegistrationScreens.LOGIN_SCREEN || screenName == RegistrationScreens.CHANGE_PASSWORD)
                {
                    CloseRegistration();
                }
                else
                {
                    ShowScreen(RegistrationScreens.LOGIN_SCREEN);
                }
                break;

            default:
                Debug.LogError("Unhandled Registration Event Found = " + eventType);
                break;
        }
    }

    void OnSubmit(RegistrationScreens screenName)
    {
        // Null when no visible screen of that type is under this object, for example when the
        // screen has already started hiding; then nothing is sent.
        GameObject screen = GetScreen(screenName);
        if (screen == null)
        {
            Debug.LogError("Registration screen not found = " + screenName);
            return;
        }
        playerPersonalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();

        switch (screenName)
        {
            case RegistrationScreens.REGISTRATION_SCREEN_1:
                {
                    RegistrationData newUser = new RegistrationData();
                    // The name doubles as the user name. Email and social id are left empty, and
                    // the country is fixed, because sign-up here is by phone only.
                    newUser.name = screen.transform.Find("Name").GetComponent<InputField>().text;
                    newUser.userName = newUser.name;
                    newUser.email = "";
                    newUser.mobile = screen.transform.Find("Mobile").GetComponent<InputField>().text;
                    newUser.countryName = "India";
                    newUser.password = screen.transform.Find("Password").GetComponent<InputField>().text;
                    newUser.registrationType = "phone";
                    newUser.deviceId = GlobalGameManager.instance.GetDeviceId();
                    newUser.socialId = "";
                    newUser.referalCode = screen.transform.Find("ReferralCode").GetComponent<InputField>().text;
                    newUser.deviceName = SystemInfo.deviceName;
                    newUser.deviceOs = SystemInfo.operatingSystem;
                    newUser.deviceRam = SystemInfo.systemMemorySize.ToString();
                    newUser.deviceModel = SystemInfo.deviceModel;
                    newUser.deviceProcessor = SystemInfo.processorType;
                    // The dropdown index picks the club id from club_list. When there is no list
                    // or the index is past its end, the id is empty; an empty dropdown reports 0
                    // against a count of 0 and so sends "".
                    int clubIndex = screen.transform.Find("Club").GetComponent<Dropdown>().value;
                    newUser.club_id = (GlobalGameManager.club_list != null && clubIndex < GlobalGameManager.club_list.Count) ? GlobalGameManager.club_list[clubIndex].id : "";

                    // The checks run in order and the first one that fails shows its message and
                    // sends nothing. Player details are changed only after all checks pass.
                    if (newUser.name.Length <= 0)
                    {
                        MainMenuController.instance.ShowMessage("Please enter user name");
                        return;
                    }
                    if (!IsValidMobileNo(newUser.mobile))
                    {
                        MainMenuController.instance.ShowMessage("Please enter valid 10 digit mobile number");
                        return;
                    }
                    if (!Utility.IsValidPassword(newUser.password))
                    {
                        MainMenuController.instance.ShowMessage("Password must contain at least 6 characters");
                        return;
                    }

                    // The mobile number and password are stored before the request, because
                    // verifying the OTP later logs in with them through SendLogin.
                    playerPersonalDetails.userName = newUser.name;
                    playerPersonalDetails.mobileNo = newUser.mobile;
                    playerPersonalDetails.password = newUser.password;
                    playerPersonalDetails.clubid = newUser.club_id;
                    // The loading screen opened here is removed by OnServerResponseFound when the
                    // reply arrives.
                    MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true);
                    WebServices.instance.SendRequest(RequestType.Registration, JsonMapper.ToJson(newUser), true, true, OnServerResponseFound);
                }
                break;

            case RegistrationScreens.LOGIN_SCREEN:
                {
                    string mobile = screen.transform.Find("Mobile").GetComponent<InputField>().text;
                    string password = screen.transform.Find("Password").GetComponent<InputField>().text;
                    if (!IsValidMobileNo(mobile))
                    {
                        MainMenuController.instance.ShowMessage("Please enter valid 10 digit mobile number");
                        return;
                    }
                    if (password.Length <= 0)
                    {
                        MainMenuController.instance.ShowMessage("Please enter password");
                        return;
                    }
                    // Stored so that SendLogin, which reads only the player details, sends these
                    // values, and so that a later OTP or device step can log in again with them.
                    playerPersonalDetails.mobileNo = mobile;
                    playerPersonalDetails.password = password;
                    SendLogin();
                }
                break;

            case RegistrationScreens.REGISTRATION_SCREEN_2:
                {
                    OTPVerification otpData = new OTPVerification();
                    // The OTP is checked against the stored mobile number; this screen has no
                    // mobile field to read.
                    otpData.mobile = playerPersonalDetails.mobileNo;
                    otpData.otp = screen.transform.Find("Otp").GetComponent<InputField>().text;
                    if (otpData.otp.Length <= 0)
                    {
                        MainMenuController.instance.ShowMessage("Please enter valid OTP");
                        return;
                    }
                    MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true);
                    WebServices.instance.SendRequest(RequestType.OtpVerification, JsonMapper.ToJson(otpData), true, true, OnServerResponseFound);
                }
                break;

            case RegistrationScreens.CHANGE_PASSWORD:
                {
                    ChangePasswordData passwordData = new ChangePasswordData();
                    // The user id is sent as a string.
                    passwordData.userId = "" + GlobalGameManager.USER_ID;
                    passwordData.oldPassword = screen.transform.Find("OldPassword").GetComponent<InputField>().text;
                    passwordData.newPassword = screen.transform.Find("NewPassword").GetComponent<InputField>().text;
                    passwordData.confirmPassword = screen.transform.Find("ConfirmPassword").GetComponent<InputField>().text;
                    // Only the new password is checked for length; the old one is sent as typed
                    // for the server to check.
                    if (!Utility.IsValidPassword(passwordData.newPassword))
                    {
                        MainMenuController.instance.ShowMessage("Password must contain at least 6 characters");
                        return;
                    }
                    if (passwordData.newPassword != passwordData.confirmPassword)
                    {
                        MainMenuController.instance.ShowMessage("New password and confirm password do not match");
                        return;
                    }
                    // Held here because the reply does not carry the password; it goes into the
                    // player details only when the server reports success.
                    newPassword = passwordData.newPassword;
                    MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true);
                    WebServices.instance.SendRequest(RequestType.ChangePassword, JsonMapper.ToJson(passwordData), true, true, OnServerResponseFound);
                }
                break;
        }
    }

    /// <summary>
    /// Logs in with the mobile number and password kept in the player's details.
    /// </summary>
    void SendLogin()
    {
        LoginData loginData = new LoginData();
        // The mobile number is sent in the email field, with the login type set to phone.
        loginData.email = playerPersonalDetails.mobileNo;
        loginData.password = playerPersonalDetails.password;
        loginData.LoginType = "phone";
        loginData.deviceId = GlobalGameManager.instance.GetDeviceId();
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true);
        WebServices.instance.SendRequest(RequestType.Login, JsonMapper.ToJson(loginData), true, true, OnServerResponseFound);
    }

    /// <summary>
    /// Asks the server to send a new OTP to the mobile number kept in the player's details.
    /// </summary>
    void SendOtp()
    {
        playerPersonalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
        // The JSON is built by hand, with the stored number placed between the quotes as it is.
        string sendOtpData = "{\"mobile\":\"" + playerPersonalDetails.mobileNo + "\"}";
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true);
        WebServices.instance.SendRequest(RequestType.ResendOtp, sendOtpData, true, true, OnServerResponseFound);
    }

    void OnServerResponseFound(RequestType requestType, string serverResponse, bool isShowErrorMessage, string errorMessage)
    {
        // The loading screen is removed for every reply, including failed ones, before anything
        // else happens.
        MainMenuController.instance.DestroyOldScreens(ScreenType.LOADING, false);
        // A transport error or an empty body ends here. The error text is shown if there is one,
        // otherwise a generic message.
        if (errorMessage.Length > 0 || serverResponse.Length <= 0)
        {
            MainMenuController.instance.ShowMessage(errorMessage.Length > 0 ? errorMessage : "Server is not responding please try again later.");
            return;
        }

        // Every reply is read for "success" and "message"; only a success value of "1" counts as
        // success.
        JsonData json = JsonMapper.ToObject(serverResponse);
        bool isSuccess = json["success"].ToString() == "1";
        string message = json["message"].ToString();
        switch (requestType)
        {
            case RequestType.Registration:
                if (isSuccess)
                {
                    playerPersonalDetails.IsOtpVerified = false;
                    GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails);
                    ShowScreen(RegistrationScreens.REGISTRATION_SCREEN_2);
                    MainMenuController.instance.ShowMessage(message);
                }
                else
                {
                    MainMenuController.instance.ShowMessage(message);
                }
                break;

            case RequestType.Login:
                if (isSuccess)
                {
                    // The server's user id becomes the session's id and is saved to PlayerPrefs
                    // under UserId.
                    GlobalGameManager.USER_ID = int.Parse(json["result"]["userId"].ToString());
                    PlayerPrefsData.SaveData(PrefsKey.UserId, GlobalGameManager.USER_ID);
                    playerPersonalDetails.IsOtpVerified = true;
                    GlobalGameManager.instance.SetLoginType(LoginType.MOBILE);
                    GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails);
                    // Registration closes before the lobby loads the player's records.
                    CloseRegistration();
                    MainMenuController.instance.FetchUserRecords();
                }
                else if (message.Contains("User Not Verified"))
                {
                    // Showing the OTP screen first means the resend's loading screen and message
                    // appear over it. A successful verification then logs in again on its own.
                    ShowScreen(RegistrationScreens.REGISTRATION_SCREEN_2);
                    SendOtp();
                }
                else if (message.Contains("Device Id not matched"))
                {
                    // Yes moves the session to this device and logs in again; No stays on the login screen.
                    MainMenuController.instance.ShowMessage("This account is already used on a different device. Do you want to close another session of your device and start with this app?", () =>
                    {
                        // The reply to this request returns to this method as UpdateDeviceId, and
                        // a success there logs in again.
                        UpdateDeviceIdData data = new UpdateDeviceIdData();
                        data.email = playerPersonalDetails.mobileNo;
                        data.password = playerPersonalDetails.password;
                        data.LoginType = "phone";
                        data.deviceId = GlobalGameManager.instance.GetDeviceId();
                        data.deviceName = SystemInfo.deviceName;
                        data.deviceOs = SystemInfo.operatingSystem;
                        data.deviceRam = SystemInfo.systemMemorySize.ToString();
                        data.deviceModel = SystemInfo.deviceModel;
                        data.deviceProcessor = SystemInfo.processorType;
                        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true);
                        WebServices.instance.SendRequest(RequestType.UpdateDeviceId, JsonMapper.ToJson(data), true, true, OnServerResponseFound);
                    }, () => { }, "Yes", "No");
                }
                else
                {
                    MainMenuController.instance.ShowMessage(message);
                }
                break;

            case RequestType.OtpVerification:
            // Both a verified OTP and an accepted device change lead to a fresh login with the
            // stored mobile number and password, and that login's reply comes back here as Login.
            case RequestType.UpdateDeviceId:
                if (isSuccess)
                {
                    SendLogin();
                }
                else
                {
                    MainMenuController.instance.ShowMessage(message);
                }
                break;

            case RequestType.ResendOtp:
                // The server's message is shown whether or not the resend succeeded.
                MainMenuController.instance.ShowMessage(message);
                break;

            case RequestType.ChangePassword:
                if (isSuccess)
                {
                    // The password is replaced only on success; on failure the registration screen
                    // stays open and only the message is shown.
                    playerPersonalDetails.password = newPassword;
                    GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails);
                    MainMenuController.instance.ToggleScreen(ScreenType.REGISTRATION, false);
                }
                MainMenuController.instance.ShowMessage(message);
                break;
        }
    }

    /// <summary>
    /// Closes the REGISTRATION screen and shows the main menu under it.
    /// </summary>
    void CloseRegistration()
    {
        // Registration is closed before the main menu is shown.
        MainMenuController.instance.ToggleScreen(ScreenType.REGISTRATION, false);
        MainMenuController.instance.ToggleScreen(ScreenType.MAIN_MENU, true);
    }

    GameObject GetScreen(RegistrationScreens screenName)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            ScreenScript screenScript = transform.GetChild(i).GetComponent<ScreenScript>();
            // Returns the first child of the given type that is not hiding, so a screen that is
            // still fading out is never picked for input.
            if (screenScript != null && !screenScript.IsHiding() && screenScript.GetScreenType() == (int)screenName)
            {
                return screenScript.gameObject;
            }
        }
        return null;
    }

    bool IsValidMobileNo(string mobileNo)
    {
        // Exactly ten characters, all digits: "9876543210" passes, while "98765 4321" fails at the
        // space and a nine-digit number fails on length.
        if (mobileNo.Length != 10)
        {
            return false;
        }
        foreach (char c in mobileNo)
        {
            if (!char.IsDigit(c))
            {
                return false;
            }
        }
        return true;
    }
}
