/*
 * Runs the wallet panel. Its screens GameObjects are indexed by WalletScreens values, so the array
 * order must match the enum. When the panel is enabled it hides every screen and picks the first
 * one from GlobalGameManager and PayoutManagementScript flags, with withdrawal gated on KYC
 * approval. It then re-sends the login request to refresh the balances. UI buttons route through
 * OnClickOnButton by event name. Every server reply (login refresh, bank withdrawal, coupon) comes
 * back through OnServerResponseFound. That method removes the loading screen, writes the new
 * values into the shared player details and redraws whichever screen is active.
 */
using LitJson;
using System;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.UI;

namespace Ludo2 {
  public class WalletManager : MonoBehaviour {
    public static WalletManager instance;
    const int MIN_AMOUNT_TO_WITHDRAW = 100;
    const int MIN_AMOUNT_TO_DEPOSIT = 30;
    public GameObject[] screens;
    public Text mainWallet;
    public Text winWallet;
    public Text bonus;
    public Text virtualCoins;
    public InputField addMoneyInputField;
    public InputField withdrawMoneyInputField;
    public InputField mobilenumberInputField;
    public Toggle banktoggle;
    public Toggle paytmtoggle;
    public int discountAmount = 0;
    public string coupanCode;
    public bool isCoupan = false;

    private void Awake () {
      instance = this;
    }

    private void OnDestroy () {
      instance = null;
    }

    /// <summary>
    /// Hiding every screen first means that if Init returns early on the KYC prompt, no wallet
    /// screen stays visible from a previous opening.
    /// </summary>
    void OnEnable () {
      for (int i = 0; i < screens.Length; i++) {
        screens[i].SetActive(false);
      }

      Init();
    }

    void Init () {
      // Direct_wallet is consumed here, so the next enable falls through to the isWithdrawCash or
      // add-money paths.
      if (GlobalGameManager.instance.Direct_wallet) {
        GlobalGameManager.instance.Direct_wallet = false;
        if (!GlobalGameManager.instance.isopenaddmoney) {
          GlobalGameManager.instance.isopenaddmoney = false;
          if (GlobalGameManager.instance.GetPlayerPersonalDetails().isKycApproved) {
            ShowScreen(WalletScreens.WithdrawMoney);
          } else {
            MainMenuController.instance.ShowMessage("Your KYC is not approved yet, please make sure your KYC details are filled", () => {
              MainMenuController.instance.ShowScreen(MainMenuScreens.KYC);
            }, () => {
              PayoutManagementScript.instance.ShowWallet(false);
            }, "KYC", "Cancel");
            // Returning here skips the balance refresh below, because the wallet will be either
            // left for KYC or closed.
            return;
          }
        } else {
          ShowScreen(WalletScreens.AddMoney);
        }
      } else if (PayoutManagementScript.instance.isWithdrawCash) {
        if (GlobalGameManager.instance.GetPlayerPersonalDetails().isKycApproved) {
          ShowScreen(WalletScreens.WithdrawMoney);
        } else {
          MainMenuController.instance.ShowMessage("Your KYC is not approved yet, please make sure your KYC details are filled", () => {
            MainMenuController.instance.ShowScreen(MainMenuScreens.KYC);
          }, () => {
            PayoutManagementScript.instance.ShowWallet(false);
          }, "KYC", "Cancel");
          return;
        }
      } else {
        ShowScreen(WalletScreens.AddMoney);
      }

      LoginData loginData = new LoginData();
      PlayerPersonalDetails data = GlobalGameManager.instance.GetPlayerPersonalDetails();
      if (data.loginType == LoginType.Phone) {
        // For phone logins the mobile number is sent in the email field; for other logins the
        // socialId is sent.
        loginData.email = data.mobileNo;
      } else {
        loginData.email = data.socialId;
      }
      // The mobile number field is hidden by scaling it to zero; the paytm toggle scales it back
      // to one.
      mobilenumberInputField.transform.localScale = Vector3.zero;
      loginData.password = data.password;
      loginData.deviceId = SystemInfo.deviceUniqueIdentifier;
      loginData.LoginType = "phone";
      string serverReq = JsonMapper.ToJson(loginData);
      // The reply arrives in OnServerResponseFound, which removes the loading screen shown next
      // and redraws the active screen with the fresh balances.
      WebServices.instance.SendRequest(RequestType.Login, serverReq, true, true, OnServerResponseFound, null);
      MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
    }

    void ShowScreen (WalletScreens screenName) {
      for (int i = 0; i < screens.Length; i++) {
        screens[i].SetActive(false);
      }

      // The enum value is used as the array index, so screens must have an entry for each
      // WalletScreens value that is shown.
      screens[(int)screenName].SetActive(true);
      UpdateScreenGraphics(screenName);
    }

    GameObject GetScreen (WalletScreens screenName) {
      return screens[(int)screenName];
    }

    /// <summary>
    /// Returns the first screen active in the hierarchy, as its index cast to the enum. It falls
    /// back to Menu when none is active, for example after a successful withdrawal hides them all.
    /// </summary>
    WalletScreens GetActiveScreen () {
      for (int i = 0; i < screens.Length; i++) {
        if (screens[i].activeInHierarchy) {
          return (WalletScreens)i;
        }
      }

      return WalletScreens.Menu;
    }

    /// <summary>
    /// The bank and paytm toggles exclude each other. Turning one on clears the other, and the
    /// callback for that cleared toggle receives false and does nothing.
    /// </summary>
    public void banktoffle (bool isOn) {
      if (isOn == true) {
        paytmtoggle.isOn = false;
        mobilenumberInputField.transform.localScale = Vector3.zero;
      }
    }

    public void paytmtoggle1 (bool isOn) {
      if (isOn == true) {
        banktoggle.isOn = false;
        mobilenumberInputField.transform.localScale = Vector3.one;
      }
    }

    void UpdateScreenGraphics (WalletScreens screenName) {
      switch (screenName) {
        case WalletScreens.Menu:
          // A null bonus is shown as an empty label, and the virtual coins label is always set to
          // "000".
          bonus.text = GlobalGameManager.instance.GetPlayerPersonalDetails().bonus ?? "";
          virtualCoins.text = "000";
          break;
        case WalletScreens.AddMoney:
          Debug.Log("main wallet = " + GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet);
          mainWallet.text = GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet ?? "";
          GetScreen(screenName).transform.Find("Desc").GetComponent<Text>().text = "Minimum amount to deposit is " + MIN_AMOUNT_TO_DEPOSIT;
          addMoneyInputField.text = "";
          break;
        case WalletScreens.WithdrawMoney:
          GameObject source = GetScreen(screenName);
          // The win wallet string is parsed as a float and truncated. For example, "150.75"
          // becomes 150, which meets the minimum of 100, so the range shown is 100 to 150. "99.9"
          // becomes 99, which shows the insufficient-balance message.
          int amount = (int)float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().winWallet);
          source.transform.Find("CurrentBalance").GetComponent<Text>().text = "Withdrawable Amount : " + amount;
          if (amount >= MIN_AMOUNT_TO_WITHDRAW) {
            source.transform.Find("Desc").GetComponent<Text>().text = "You can withdraw minimum of " + MIN_AMOUNT_TO_WITHDRAW + " and maximum " + amount;
          } else {
            source.transform.Find("Desc").GetComponent<Text>().text = "Minimum withdrawable amount is " + MIN_AMOUNT_TO_WITHDRAW + ", you dont have sufficient balance to withdraw";
          }

          // Both input fields are cleared on each redraw, which is why the login reply saves and
          // restores them.
          withdrawMoneyInputField.text = "";
          break;
        case WalletScreens.WebView:
          break;
        default:
          break;
      }
    }

    public void OnClickOnButton (string eventName) {
      // While the menu's button lock is set, clicks are ignored. The lock is set before dispatch
      // so that a second tap cannot start the same action twice.
      if (MainMenuController.instance.ISButtonLock()) {
        return;
      }

      SoundManager.instance.PlaySound(Sounds.Click);
      MainMenuController.instance.ToggleButtonLock(true);
      switch (eventName) {
        case "back":
          OnClickOnBack();
          break;
        case "addMoney":
          ShowScreen(WalletScreens.AddMoney);
          break;
        case "withdrawMoney":
          if (GlobalGameManager.instance.GetPlayerPersonalDetails().isKycApproved) {
            ShowScreen(WalletScreens.WithdrawMoney);
          } else {
            MainMenuController.instance.ShowMessage("Your KYC is not approved yet, please make sure your KYC details are filled", () => {
              MainMenuController.instance.ShowScreen(MainMenuScreens.KYC);
            }, () => {
            }, "KYC", "Cancel");
          }

          break;
        case "submitAddMoney":
          // Checks run in order: empty first, then below the minimum. For example, "20" gives the
          // minimum-deposit toast, and "30" opens the web view screen.
          if (addMoneyInputField.text == "") {
            NativeFunctionalityIntegration.SharedInstance.showToastMessage("Please enter amount to deposit");
          } else if (int.Parse(addMoneyInputField.text) < MIN_AMOUNT_TO_DEPOSIT) {
            NativeFunctionalityIntegration.SharedInstance.showToastMessage("Minimum amount to deposit is " + MIN_AMOUNT_TO_DEPOSIT);
          } else {
            ShowScreen(WalletScreens.WebView);
          }

          break;
        case "submitWithdrawMoney":
          // Withdrawal checks run in order: empty amount, below 100, then paytm chosen with no
          // mobile number. Only when all three pass is the request built.
          if (withdrawMoneyInputField.text == "") {
            NativeFunctionalityIntegration.SharedInstance.showToastMessage("Please enter amount to withdraw");
          } else if (int.Parse(withdrawMoneyInputField.text) < MIN_AMOUNT_TO_WITHDRAW) {
            NativeFunctionalityIntegration.SharedInstance.showToastMessage("Minimum amount to withdraw is " + MIN_AMOUNT_TO_WITHDRAW);
          } else if (paytmtoggle.isOn == true && mobilenumberInputField.text == "") {
            NativeFunctionalityIntegration.SharedInstance.showToastMessage("Please enter valid mobile number");
          } else {
            Withdraw data = new Withdraw();
            data.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId ?? "";
            data.withdrawAmount = withdrawMoneyInputField.text;
            if (paytmtoggle.isOn == true) {
              data.paymentType = "paytm";
              data.userMobileNo = mobilenumberInputField.text;
            } else {
              data.paymentType = "bank";
              data.userMobileNo = GlobalGameManager.instance.GetPlayerPersonalDetails().mobileNo;
            }

            // Withdrawal order ids come from Utility.GetOrderId with "B", while add-money packages
            // use "A".
            data.orderId = Utility.GetOrderId("B", 14);
            MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
            WebServices.instance.SendRequest(RequestType.WithdrawBank, JsonMapper.ToJson(data), true, true, OnServerResponseFound, null);
          }

          break;
      }
    }

    public void submitDefaultAmount (int amount) {
      ShowScreen(WalletScreens.WebView);
    }

    public void ShowWebView (string orderId, string customerId, string amount, string cpid) {
      // The path segments are ordered orderId, customerId, cpid, amount, so cpid comes before
      // amount, unlike the parameter order. The page opens through Application.OpenURL.
      Application.OpenURL("https://payment.example/index.php/register/payupi/" + orderId + "/" + customerId + "/" + cpid + "/" + amount);
    }

    public void add_money_package (string amt, string cpid) {
      ShowWebView(Utility.GetOrderId("A", 14), GlobalGameManager.instance.GetPlayerPersonalDetails().userId, amt, cpid);
    }

    public void OnClickOnBack () {
      Debug.LogError(GetActiveScreen());
      // From add money the wallet closes without a refresh. From the web view the user data is
      // refetched, the native web view closes and the main menu returns. Any other screen
      // refetches the data and closes the wallet.
      if (GetActiveScreen() == WalletScreens.AddMoney) {
        PayoutManagementScript.instance.ShowWallet(false);
      } else if (GetActiveScreen() == WalletScreens.WebView) {
        MainMenuController.instance.FetchUserData(true);
        NativeFunctionalityIntegration.SharedInstance.CloseWebView();
        MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
      } else {
        MainMenuController.instance.FetchUserData(true);
        PayoutManagementScript.instance.ShowWallet(false);
      }
    }

    /// <summary>
    /// Sends the same login request as Init to reload balances and KYC status, but shows the
    /// loading screen before sending. The reply is handled in the Login branch of
    /// OnServerResponseFound.
    /// </summary>
    public void FetchUserData () {
      PlayerPersonalDetails playerDetail = GlobalGameManager.instance.GetPlayerPersonalDetails();
      LoginData loginData = new LoginData();
      if (playerDetail.loginType == LoginType.Phone) {
        loginData.email = playerDetail.mobileNo;
      } else {
        loginData.email = playerDetail.socialId;
      }

      loginData.password = playerDetail.password;
      loginData.deviceId = SystemInfo.deviceUniqueIdentifier;
      loginData.LoginType = "phone";
      string serverReq = JsonMapper.ToJson(loginData);
      MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
      WebServices.instance.SendRequest(RequestType.Login, serverReq, true, true, OnServerResponseFound, null);
    }

    public void checkCoupan (GameObject gm) {
      // The coupon code is read from a Text child named "code" on the object passed in from the
      // UI.
      string coupan = gm.transform.Find("code").GetComponent<Text>().text;
      CoupanData data = new CoupanData();
      data.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId ?? "";
      data.couponCode = coupan ?? "";
      MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
      WebServices.instance.SendRequest(RequestType.GetCoupan, JsonMapper.ToJson(data), true, true, OnServerResponseFound, null);
    }

    public void OnServerResponseFound (RequestType requestType, string serverResponse, bool isShowErrorMessage, string errorMessage) {
      // The loading screen is removed before any check, so it goes away on errors too.
      MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
      // A transport error takes precedence over an empty body. Only after both checks pass is the
      // reply parsed according to its request type.
      if (errorMessage.Length > 0) {
        if (isShowErrorMessage == true) {
          MainMenuController.instance.ShowMessage(errorMessage, () => {
            MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
          }, "OK");
        }
      } else if (serverResponse.Length <= 0) {
        if (isShowErrorMessage == true) {
          MainMenuController.instance.ShowMessage("Server response not found", () => {
            MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
          }, "OK");
        }
      } else {
        if (requestType == RequestType.Login) {
          JsonData serverData = JsonMapper.ToObject(serverResponse);
          if (serverData["status"].Equals(true)) {
            PlayerPersonalDetails playerData = GlobalGameManager.instance.GetPlayerPersonalDetails();
            playerData.isMobileVerified = true;
            // The KYC flag is changed only when kycStatus is present. Any status containing
            // "Verified" approves it, and any other status revokes it.
            if (serverData["result"]["kycStatus"] != null) {
              if (serverData["result"]["kycStatus"].ToString().Contains("Verified")) {
                playerData.isKycApproved = true;
              } else {
                playerData.isKycApproved = false;
              }
            }

            // Profile fields are overwritten only when the server sends a non-empty value. The
            // wallets instead default to "000" and coins to "0", so the withdraw screen's
            // float.Parse always gets a number.
            if (serverData["result"]["name"] != null && serverData["result"]["name"].ToString().Length > 0) {
              playerData.userName = serverData["result"]["name"].ToString();
            }

            if (serverData["result"]["mainWallet"] != null && serverData["result"]["mainWallet"].ToString().Length > 0) {
              playerData.mainWallet = serverData["result"]["mainWallet"].ToString();
            } else {
              playerData.mainWallet = "000";
            }

            if (serverData["result"]["winWallet"] != null && serverData["result"]["winWallet"].ToString().Length > 0) {
              playerData.winWallet = serverData["result"]["winWallet"].ToString();
            } else {
              playerData.winWallet = "000";
            }

            if (serverData["result"]["emailId"] != null && serverData["result"]["emailId"].ToString().Length > 0) {
              playerData.emailId = serverData["result"]["emailId"].ToString();
            }

            if (serverData["result"]["socialId"] != null && serverData["result"]["socialId"].ToString().Length > 0) {
              playerData.socialId = serverData["result"]["socialId"].ToString();
            }

            if (serverData["result"]["mobile"] != null && serverData["result"]["mobile"].ToString().Length > 0) {
              playerData.mobileNo = serverData["result"]["mobile"].ToString();
            }

            if (serverData["result"]["referalCode"] != null && serverData["result"]["referalCode"].ToString().Length > 0) {
              playerData.referralCode = serverData["result"]["referalCode"].ToString();
            }

            if (serverData["result"]["availableBalance"] != null && serverData["result"]["availableBalance"].ToString().Length > 0) {
              playerData.coins = serverData["result"]["availableBalance"].ToString();
            } else {
              playerData.coins = "0";
            }

            GlobalGameManager.instance.SetPlayerPersonalDetails(playerData);
            // The balances are redrawn; what the user has typed stays.
            string addMoneyText = addMoneyInputField.text, withdrawMoneyText = withdrawMoneyInputField.text;
            // UpdateScreenGraphics empties both input fields, so their text is read beforehand and
            // written back afterwards.
            UpdateScreenGraphics(GetActiveScreen());
            addMoneyInputField.text = addMoneyText;
            withdrawMoneyInputField.text = withdrawMoneyText;
          }
        } else if (requestType == RequestType.WithdrawBank) {
          JsonData serverData = JsonMapper.ToObject(serverResponse);
          if (serverData["status"].Equals(true)) {
            // Both status and a success value of 1 are needed. Any other case shows the server's
            // msg text.
            if (int.Parse(serverData["success"].ToString()) == 1) {
              MainMenuController.instance.ShowMessage("Withdraw request is sent, amount will be credited to your account within 2 or 3 working days", null, "OK");
              // All screens are hidden after the refresh request is sent. When the refresh reply
              // arrives, GetActiveScreen therefore returns Menu and the Menu labels are the ones
              // redrawn.
              FetchUserData();
              for (int i = 0; i < screens.Length; i++) {
                screens[i].SetActive(false);
              }

              PayoutManagementScript.instance.ShowWallet(false);
            } else {
              MainMenuController.instance.ShowMessage(serverData["msg"].ToString(), null, "OK");
            }
          } else {
            MainMenuController.instance.ShowMessage(serverData["msg"].ToString(), null, "OK");
          }
        } else if (requestType == RequestType.GetCoupan) {
          JsonData serverData = JsonMapper.ToObject(serverResponse);
          if (serverData["status"].Equals(true)) {
            // The discount is parsed as a whole number. For example, "50" gives the message "You
            // got 50 rupees coupon". The refresh that follows loads the main wallet balance that
            // now includes it.
            discountAmount = int.Parse(serverData["discount"].ToString());
            isCoupan = true;
            MainMenuController.instance.ShowMessage("You got " + discountAmount + " rupees coupon. Check your main wallet.", null, "OK");
            FetchUserData();
          } else {
            MainMenuController.instance.ShowMessage("Plz Enter Valid Coupon Code", null, "OK");
          }
        }
      }
    }
  }
}
