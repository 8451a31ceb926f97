/*
 * Runs the withdrawal screen. Start clears the amount texts, shows the loading screen and asks the
 * web service for the withdrawable amount. OnServerResponseFound removes the loading screen and
 * routes each reply by request type to OnWithdrawableAmountFound or OnRedeemResponseFound,
 * returning to the main menu when the amount cannot be loaded. The amount reply must pass success,
 * KYC and block checks before it fills the texts and the stored limit that OnClickOnWithdraw
 * checks and sends.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class ReedemManager : MonoBehaviour
{
    public InputField inputField;
    public Text availableAmountText;
    public Text withdrawableAmountText;


    //_______________________________________ all the on Click events are defined in this function, UI events have separate function  _________________________________

    public void OnClickOnBack()
    {
        MainMenuController.instance.ToggleScreen(ScreenType.MAIN_MENU, true, true, "", false);
    }

    public void OnClickOnWithdraw()
    {
        // The stored limit starts at 0 and changes only after a good amount reply, so a press
        // before then, or with a limit under 5, only shows a message.
        if (withdrawableAmount < 5)
        {
            MainMenuController.instance.ShowMessage("You cannot withdraw less than " + 5 + " Play more to increase your withdrawable amount");
            return;
        }

        // withdrawAmountLimit sends back the limit text exactly as the server returned it.
        RedeemRequestData requestData = new RedeemRequestData
        {
            userId = $"{GlobalGameManager.USER_ID}",
            redeemAmount = inputField.text ?? "",
            withdrawAmountLimit = withdrawbleAmountinString,
        };

        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true, true, "", false);
        WebServices.instance.SendRequest(RequestType.SendRedeemRequest, JsonMapper.ToJson(requestData), true, true, OnServerResponseFound);
    }

    private void OnRedeemResponseFound(string serverResponse)
    {
        JsonData jsonData = JsonMapper.ToObject(serverResponse);
        MainMenuController.instance.ShowMessage(jsonData["message"].ToString());

        // The server's message is shown either way; only a success of '1' closes the screen.
        if (jsonData["success"].ToString() == "1")
        {
            MainMenuController.instance.ToggleScreen(ScreenType.MAIN_MENU, true, true, "", false);
        }
    }


    public void OnServerResponseFound(RequestType requestType, string serverResponse, bool isShowErrorMessage, string errorMessage)
    {
        MainMenuController.instance.DestroyOldScreens(ScreenType.LOADING, true, false);

        // When the amount fetch fails, the screen returns to the main menu because it has nothing
        // to show; a failed redeem keeps the screen open and shows the message.
        if (isShowErrorMessage && errorMessage.Length > 0)
        {
            if (requestType == RequestType.GetWithdrawableAmount)
            {
                MainMenuController.instance.ToggleScreen(ScreenType.MAIN_MENU, true, true, "", false);
            }
            MainMenuController.instance.ShowMessage(errorMessage);
            return;
        }

        // An empty response with no error message falls through to the generic not-responding
        // message below.
        if (serverResponse.Length > 0)
        {
            if (requestType == RequestType.GetWithdrawableAmount)
            {
                OnWithdrawableAmountFound(serverResponse);
                return;
            }

            if (requestType == RequestType.SendRedeemRequest)
            {
                OnRedeemResponseFound(serverResponse);
                return;
            }

            Debug.LogError("Unhandled request type found = " + requestType);
            return;
        }

        if(requestType == RequestType.GetWithdrawableAmount)
        {
            MainMenuController.instance.ToggleScreen(ScreenType.MAIN_MENU, true, true, "", false);

        }
    

        MainMenuController.instance.ShowMessage("Server is not responding please try again later.");

    }

    private void OnWithdrawableAmountFound(string serverResponse)
    {
        JsonData jsonData = JsonMapper.ToObject(serverResponse);

        // Any success value other than '1' leaves the screen.
        if (jsonData["success"].ToString() != "1")
        {
            MainMenuController.instance.ToggleScreen(ScreenType.MAIN_MENU, true, true, "", false);
            MainMenuController.instance.ShowMessage("Error while getting server response");
            return;
        }

        // kycApproved must contain 'Yes' to continue; otherwise both dialog buttons return to the
        // main menu, the first after opening the portal URL.
        if (!jsonData["kycApproved"].ToString().Contains("Yes"))
        {
            MainMenuController.instance.ShowMessage("Your KYC is not updated please visit " + GlobalGameManager.instance.GetPortalURL() + " to update your kyc",
                () =>
                {
                    Application.OpenURL(GlobalGameManager.instance.GetPortalURL());
                    MainMenuController.instance.ToggleScreen(ScreenType.MAIN_MENU, true, true, "", false);
                }
                ,
                () =>
                {
                    MainMenuController.instance.ToggleScreen(ScreenType.MAIN_MENU, true, true, "", false);

                },
                "Update KYC", "Cancel");

            return;
        }

        // blockuser must contain 'No' to continue.
        if (!jsonData["blockuser"].ToString().Contains("No"))
        {
            MainMenuController.instance.ShowMessage("Your Account is blocked. Please contact us to unblock your account" + GlobalGameManager.instance.GetPortalURL(),
                () =>
                {
                    Application.OpenURL(GlobalGameManager.instance.GetPortalURL());
                    MainMenuController.instance.ToggleScreen(ScreenType.MAIN_MENU, true, true, "", false);
                }
                ,
                () =>
                {
                    MainMenuController.instance.ToggleScreen(ScreenType.MAIN_MENU, true, true, "", false);

                },
                "Update KYC", "Cancel");

            return;
        }

        // The available amount is the second gamePoints entry from the player profile, not a value
        // from this reply.
        availableAmountText.text = GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[1];
        Debug.LogError("\tavailableAmountText.text " + availableAmountText.text);
        withdrawableAmountText.text = jsonData["withdrawAmountLimit"].ToString();
        Debug.LogError("withrdawable amount " + withdrawableAmountText.text);

        withdrawbleAmountinString = jsonData["withdrawAmountLimit"].ToString();
        withdrawableAmount = float.Parse(withdrawbleAmountinString);
        // Limits below 1 are raised to 1, so '0.3' becomes 1, which still fails the minimum of 5
        // in OnClickOnWithdraw.
        if (withdrawableAmount < 1)
        {
            withdrawableAmount = 1;
            return;
        }
    }

    public string withdrawbleAmountinString = "";
    float withdrawableAmount = 0;
    private void Start()
    {
        withdrawableAmountText.text = "";
        availableAmountText.text = "";

        // The request body is a one-field JSON object holding userId, built by string
        // concatenation.
        string jsonData = "{\"userId\":\"" + GlobalGameManager.USER_ID + "\"}";
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true, true, "", false);
        WebServices.instance.SendRequest(RequestType.GetWithdrawableAmount, jsonData, true, true, OnServerResponseFound);
    }
}
