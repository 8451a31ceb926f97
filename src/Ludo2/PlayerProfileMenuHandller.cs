/*
 * Runs the player profile menu. Button event strings open related screens, show a change-password
 * popup for accounts with loginType 0, validate and submit a password change, or confirm logout. A
 * submission shows the loading screen and sends a ChangePassword request through WebServices with
 * OnServerResponseFound as callback, which removes the loading screen, reports errors, and on
 * success stores the new password and closes the popup. Back closes the popup when it is open and
 * otherwise returns to the main menu.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

namespace Ludo2
{
    public class PlayerProfileMenuHandller : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so it is null once this handler is destroyed.
        /// </summary>
        public static PlayerProfileMenuHandller instance;

        public GameObject changePasswordPopUp;
        public InputField oldPassowordField, newPassordField, confirmPasswordField;

        private void Awake()
        {
            instance = this;
        }

        void OnDestroy()
        {
            instance = null;
        }

        /// <summary>
        /// The password popup starts hidden.
        /// </summary>
        void Start()
        {
            ToggleChangePassowordPopUp(false);
        }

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
                    OnClickOnBackKey();
                    break;

                case "profile":
                    Debug.Log("showing profile");
                    MainMenuController.instance.ShowScreen(MainMenuScreens.Profile);
                    break;

                case "referRecord":
                    MainMenuController.instance.ShowScreen(MainMenuScreens.RefferRecord);
                    break;

                case "transactions":
                    MainMenuController.instance.ShowScreen(MainMenuScreens.TransactionHistory);
                    break;

                case "kyc":
                    MainMenuController.instance.ShowScreen(MainMenuScreens.KYC);
                    break;

                case "support":
                    MainMenuController.instance.ShowScreen(MainMenuScreens.Support);
                    break;

                case "changePassword":

                    // Only loginType 0 gets the popup; any other value shows a message instead.
                    if (GlobalGameManager.instance.GetPlayerPersonalDetails().loginType == 0)
                    {
                        ToggleChangePassowordPopUp(true);
                    } 
                    else
                    {
                        MainMenuController.instance.ShowMessage("You have login with social platform you cannot change your password",null);
                    }
                    break;

                // Checks run in order: the old password, then the new password (both through
                // Utility.IsValidPassword), then whether new and confirm match. The first failure
                // shows a toast and returns before anything is sent.
                case "submitChangePassword":
                    ChangePasswordData passwordData = new ChangePasswordData();
                    passwordData.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
                    passwordData.oldPassword = oldPassowordField.text;
                    passwordData.newPassword = newPassordField.text;
                    passwordData.confirmPassword = confirmPasswordField.text;
                    if (!Utility.IsValidPassword(passwordData.oldPassword))
                    {
                        NativeFunctionalityIntegration.SharedInstance.showToastMessage("Old password must contains atleast 3 characters");
                        return;
                    }

                    if (!Utility.IsValidPassword(passwordData.newPassword))
                    {
                        NativeFunctionalityIntegration.SharedInstance.showToastMessage("New password must contains atleast 3 characters");
                        return;
                    }
                    if (passwordData.newPassword != passwordData.confirmPassword)
                    {
                        NativeFunctionalityIntegration.SharedInstance.showToastMessage("Old and new password does not matched.");
                        return;
                    }
					
                    MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);

                    // The reply goes to OnServerResponseFound, which removes the loading screen
                    // shown just before.
                    WebServices.instance.SendRequest(RequestType.ChangePassword,
                        JsonMapper.ToJson(passwordData),
                        true,
                        true,
                        new System.Action<RequestType, string, bool, string>(OnServerResponseFound), null);

                    break;

                case "changePasswordBack":
                    OnClickOnBackKey();
                    break;

                case "logout":
                    // The first callback, for "Yes", logs out and returns to the main menu; the
                    // "No" callback does nothing.
                    MainMenuController.instance.ShowMessage("Are you sure you want to logout?", () =>
                    {
                        GlobalGameManager.instance.LogOut();
                        MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
                
                    }, () => {		
                    }, "Yes", "No");
					
                    break;
                default:
                    Debug.LogError("UnHandlled Event found in PlayerProfileMenuHandller = " + eventName);
                    break;
            }
        }

        private void ToggleChangePassowordPopUp(bool isShow)
        {
            changePasswordPopUp.SetActive(isShow);
        }


        /// <summary>
        /// When isShowErrorMessage is set, a non-empty errorMessage is shown first, or else an
        /// empty response gets a generic message; either case stops here. Otherwise a
        /// ChangePassword reply is read as JSON and its "success" field parsed as an integer: 1
        /// stores the new password and closes the popup, and any value shows the server "message".
        /// </summary>
        public void OnServerResponseFound(RequestType requestType, string serverResponse, bool isShowErrorMessage, string errorMessage)
        {
            MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);

            if (isShowErrorMessage)
            {
                if (errorMessage.Length > 0)
                {
                    MainMenuController.instance.ShowMessage(errorMessage, null);
                    return;
                }

                if (serverResponse.Length <= 0)
                {
                    MainMenuController.instance.ShowMessage("Server response not found.", null);
                    return;
                }
            }

            if (requestType == RequestType.ChangePassword)
            {
                JsonData json = JsonMapper.ToObject(serverResponse);
                int success = int.Parse(json["success"].ToString());
                if (success == 1)
                {
                    MainMenuController.instance.ShowMessage(json["message"].ToString(), null);
                    // Reads newPassordField when the reply arrives, so it stores whatever the
                    // field holds at that moment.
                    GlobalGameManager.instance.GetPlayerPersonalDetails().password = newPassordField.text;
                    ToggleChangePassowordPopUp(false);
                }
                else
                {
                    MainMenuController.instance.ShowMessage(json["message"].ToString(), null);
                }
            }
            else
            {
                Debug.LogError("unhandled server response found = " + requestType);
            }
        }
        /// <summary>
        /// Used by both the "back" and "changePasswordBack" events.
        /// </summary>
        public void OnClickOnBackKey()
        {
            if (changePasswordPopUp.activeInHierarchy)
            {
                ToggleChangePassowordPopUp(false);
            }
            else
            {
                MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
            }
        }
    }
}
