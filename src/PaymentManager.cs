/*
 * Runs the coin-purchase screen. On Start it loads the payment-gateway setting and the
 * coin-package list, using JSON cached in GlobalGameManager when present and web requests
 * otherwise, and builds one button per package. A click reaches ShowWebView, which either opens an
 * external payment URL or shows the manual-payment panel. When payment is left, DestroyWebView
 * sends a login request to refresh the wallet. OnServerResponseFound stores the new balance, and
 * CheckIfAmountAdded compares it with previousAmount to decide whether to post a bonus request;
 * every server reply comes back to OnServerResponseFound, keyed by RequestType.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class PaymentManager : MonoBehaviour
{
    /// <summary>
    /// Free-form amount text; oninputfield_value_change and OnClickOnPurchase both parse it on each
    /// call.
    /// </summary>
    public InputField amountField;
    /// <summary>
    /// DestroyWebView treats 0 as "no purchase made", and CheckIfAmountAdded sends this value as
    /// the bonus amount.
    /// </summary>
    public float amountToAdd = 0;
    /// <summary>
    /// Baseline balance: a bonus is requested only when the refreshed wallet value is strictly
    /// above this.
    /// </summary>
    public float previousAmount;
    public Text Bonus_txt;
    public Text total_get_txt;
    public GameObject menualpaymentgateway_pnl;
    /// <summary>
    /// Parent for the package buttons; coin_package_add destroys its children before rebuilding.
    /// </summary>
    public Transform coinpackage_context;
    /// <summary>
    /// The prefab is searched by child name, so it needs "offer", "offer/Text", "coin", "amount"
    /// and "Image" children plus a Button component.
    /// </summary>
    public GameObject Prefab_coinpacjage;

    /// <summary>
    /// Indexed 0 to 4 by package price tier, so it needs at least five sprites.
    /// </summary>
    public Sprite[] coin_huze_sprite;
    public void oninputamount()
    {

    }

    /// <summary>
    /// Shape of the coin-package JSON that Newtonsoft deserializes in Start and coin_package_add;
    /// when status is false, result is ignored.
    /// </summary>
    public class coinresponce
    {
        public bool status;
        public List<coin_packages> result;
    }
    /// <summary>
    /// All values arrive as strings; CP_AMOUNT and CP_COINS go through Convert.ToInt32 wherever
    /// they are compared, which turns null into 0 and throws on non-numeric text.
    /// </summary>
    public class coin_packages
    {
        public string CP_ID;
        public string CP_NAME;
        public string CP_COINS;
        public string CP_AMOUNT;
    }

    /// <summary>
    /// Called from the login reply with the parsed wallet value. It posts amountToAdd, not the
    /// difference between balances, and its reply goes to the AddBonus case; an equal or lower
    /// balance does nothing.
    /// </summary>
    public void CheckIfAmountAdded(float newAmount)
    {
        if (previousAmount < newAmount)
        {
            // Both values are sent as strings, built by concatenating with an empty string.
            AddBonus bonusData = new AddBonus
            {
                userId = "" + GlobalGameManager.USER_ID,
                amount = "" + amountToAdd
            };
            string jsonData = LitJson.JsonMapper.ToJson(bonusData);
            MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true, true, "");
            WebServices.instance.SendRequest(RequestType.AddBonus, jsonData, true, true, OnServerResponseFound);
        }
    }

    /// <summary>
    /// With no amount recorded it returns to the main menu. Otherwise it rebuilds the login payload
    /// from the stored player details, so the Login reply brings back the current wallet and
    /// continues into CheckIfAmountAdded.
    /// </summary>
    public void DestroyWebView()
    {
        if (amountToAdd == 0)
        {
            MainMenuController.instance.ToggleScreen(ScreenType.MAIN_MENU, true, true, "");
            MainMenuController.instance.FetchUserRecords(false);
        }
        else
        {
            PlayerPersonalDetails personalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();

            LoginData loginData = new LoginData();
            LoginType loginType = GlobalGameManager.instance.GetLoginType();
            // A NORMAL login sends the mobile number and password; any other login type puts
            // socialId in both the email and password fields.
            loginData.email = loginType == LoginType.NORMAL ? personalDetails.mobileNo : personalDetails.socialId;
            loginData.password = loginType == LoginType.NORMAL ? personalDetails.password : personalDetails.socialId;
            loginData.LoginType = loginType == LoginType.NORMAL ? "phone" : "Facebook";
            loginData.deviceId = GlobalGameManager.instance.GetDeviceId();
            string jsonData = LitJson.JsonMapper.ToJson(loginData);
            MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true, true, "");
            WebServices.instance.SendRequest(RequestType.Login, jsonData, true, true, OnServerResponseFound);
        }
    }

    public void OnClickOnCancelPurchase()
    {
        MainMenuController.instance.ToggleScreen(ScreenType.MAIN_MENU, true, true, "");
    }

    /// <summary>
    /// Previews the bonus as the amount changes: 500 to 10000 gives 5%, and 30000 and above gives
    /// 8%. For example, 1000 shows Bonus 50 and TotalGet 1050, and 30000 shows 2400 and 32400.
    /// Empty or non-numeric text makes float.Parse throw.
    /// </summary>
    public void oninputfield_value_change()
    {
        if (float.Parse(amountField.text) >= 500 && float.Parse(amountField.text) <= 10000)
        {
            Bonus_txt.text = "Bonus\n" + (float.Parse(amountField.text) / 100 * 5).ToString();
            total_get_txt.text = "TotalGet\n" + (float.Parse(amountField.text) + (float.Parse(amountField.text) / 100 * 5)).ToString();
        }
        else if (float.Parse(amountField.text) >= 30000)
        {
            Bonus_txt.text = "Bonus\n" + (float.Parse(amountField.text) / 100 * 8).ToString();
            total_get_txt.text = "TotalGet\n" + (float.Parse(amountField.text) + (float.Parse(amountField.text) / 100 * 8)).ToString();
        }
        else
        {
            // Reached below 500 and strictly between 10000 and 30000. For example, 20000 shows
            // Bonus 0, and the total echoes the typed text unchanged.
            Bonus_txt.text = "Bonus\n" + 0;
            total_get_txt.text = "TotalGet\n" + amountField.text;
        }

    }

    /// <summary>
    /// Accepts only non-empty whole numbers of at least 10. int.Parse is used, so text like "12.5"
    /// throws instead of reaching the message. Valid amounts go to the fixed-URL ShowWebView with
    /// gateway id 0.
    /// </summary>
    public void OnClickOnPurchase()
    {
        if (string.IsNullOrEmpty(amountField.text))
        {
            MainMenuController.instance.ShowMessage("Please enter valid amount", null, "OK");
            return;
        }
        else
        {
            if (int.Parse(amountField.text) >= 10)
            {
                ShowWebView(amountField.text);
            }
            else
            {
                MainMenuController.instance.ShowMessage("The amount should be at least 10", null, "OK");
                return;
            }
        }
    }
    public void OnClickOnPurchase(int amount)
    {

    }

    /// <summary>
    /// Click target of each package button; amount and id are the values captured when the button
    /// was built.
    /// </summary>
    public void OnClickOnPurchase_auto(string amount, string id)
    {
        ShowWebView(amount, id);
    }

    /// <summary>
    /// Checks run in order: a non-empty errorMessage wins, then an empty response, then dispatch by
    /// requestCode. Each branch removes the loading screen before showing anything.
    /// </summary>
    public void OnServerResponseFound(RequestType requestCode, string serverResponse, bool isShowErrorMessage, string errorMessage)
    {
        Debug.Log("Enter in method OnServerResponseFound serverResponse = " + serverResponse + " requestCode = " + requestCode);
        if (!string.IsNullOrEmpty(errorMessage))
        {
            if (isShowErrorMessage)
            {
                if (string.IsNullOrEmpty(errorMessage))
                {
                    errorMessage = "Server response not found.";
                }

                MainMenuController.instance.ShowMessage(errorMessage);
            }
            MainMenuController.instance.DestroyOldScreens(ScreenType.LOADING);
        }
        else if (string.IsNullOrEmpty(serverResponse))
        {
            MainMenuController.instance.DestroyOldScreens(ScreenType.LOADING);
            MainMenuController.instance.ShowMessage("Server response not found.");
        }
        else
        {
            switch (requestCode)
            {
                case RequestType.Login:
                    {
                        MainMenuController.instance.DestroyOldScreens(ScreenType.LOADING);
                        Debug.Log(serverResponse);
                        JsonData jsonData = LitJson.JsonMapper.ToObject(serverResponse);
                        PlayerPersonalDetails personalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
                        if (jsonData["status"].Equals(true))
                        {
                            // A missing or empty mainWallet stores "000". That parses to 0, so no
                            // bonus follows unless previousAmount is negative.
                            if (jsonData["result"]["mainWallet"] != null && jsonData["result"]["mainWallet"].ToString().Length > 0)
                            {
                                personalDetails.gamePoints[0] = Utility.DeleteDecimals(jsonData["result"]["mainWallet"].ToString());
                            }
                            else
                            {
                                personalDetails.gamePoints[0] = "000";
                            }

                            // The updated details are written back before the comparison, so the
                            // new balance is saved whether or not a bonus is sent.
                            GlobalGameManager.instance.SetPlayerPersonalDetails(personalDetails);

                            CheckIfAmountAdded(float.Parse(personalDetails.gamePoints[0]));
                        }
                        else
                        {
                            string errorMessageString = "";
                            // Tests the raw response text, not the JSON keys, to choose whether
                            // the message is read from "response" or from "message".
                            if (serverResponse.Contains("response"))
                            {
                                errorMessageString = "" + jsonData["response"].ToString();
                            }
                            else
                            {
                                errorMessageString = jsonData["message"].ToString();
                            }

                            if (errorMessageString.Contains("User Not Verified"))
                            {
                                string parameters = jsonData["result"][0]["emailId"].ToString();
                            }
                            else if (errorMessageString.Contains("User is blocked by admin"))
                            {
                                // The blocked-user dialog's "Contact Us" opens the portal URL from
                                // GlobalGameManager, and "Cancel" runs an empty callback.
                                MainMenuController.instance.ShowMessage(errorMessageString + " get in touch with us to unblock your record", () =>
                                {
                                    Application.OpenURL(GlobalGameManager.instance.GetPortalURL());
                                }, () =>
                                {
                                }, "Contact Us", "Cancel");
                            }
                            else if (!errorMessageString.Contains("Device Id not matched") && isShowErrorMessage && errorMessageString.Length > 0)
                            {
                                // Device-id mismatch messages are never shown, and other messages
                                // appear only when isShowErrorMessage is true and the text is
                                // non-empty.
                                MainMenuController.instance.ShowMessage(errorMessageString, null, "OK");
                            }
                        }

                        break;
                    }
                // Returns to the main menu and refreshes records without reading the response
                // body, so any non-error reply counts as done.
                case RequestType.AddBonus:
                    {
                        MainMenuController.instance.DestroyOldScreens(ScreenType.LOADING);
                        Debug.Log(serverResponse);
                        MainMenuController.instance.ToggleScreen(ScreenType.MAIN_MENU, true, true, "");
                        MainMenuController.instance.FetchUserRecords(false);

                        break;
                    }
                default:
                    {
                        Debug.LogError("Unhandled Server response " + requestCode);
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Builds "Ord&lt;random&gt;/&lt;user id&gt;/0/&lt;amount&gt;" on a fixed base. Random.Range
    /// with ints excludes 9999999, so the order number runs from 10000 to 9999998.
    /// </summary>
    public void ShowWebView(string amount)
    {
        Application.OpenURL("https://pay.example/register/paycashfree/Ord" + UnityEngine.Random.Range(10000, 9999999) + "/" + GlobalGameManager.USER_ID + "/0/" + amount);

    }
    /// <summary>
    /// The base comes from paymentgateway_url, which Getpaymentgateways fills. The sentinel
    /// "manual" skips opening the URL; it stores the amount in selected_upiamount and shows the
    /// manual panel instead.
    /// </summary>
    public void ShowWebView(string amount, string id)
    {
        string url = GlobalGameManager.instance.paymentgateway_url + "Ord" + UnityEngine.Random.Range(10000, 9999999) + "/" + GlobalGameManager.USER_ID + "/" + id + "/" + amount;
        if (GlobalGameManager.instance.paymentgateway_url != "manual")
        {
            Debug.LogError("URl = " + url);
            Application.OpenURL(url);
        }
        else
        {
            GlobalGameManager.instance.selected_upiamount = amount;
            menualpaymentgateway_pnl.SetActive(true);
        }

    }
    // Start is called before the first frame update
    void Start()
    {
        Debug.LogError("start calling from payment manager");
        // The gateway list is fetched only when nothing is stored yet. That coroutine runs
        // alongside the package building and does not block it.
        if (string.IsNullOrEmpty(GlobalGameManager.instance.paymentgateway_url))
            StartCoroutine(Getpaymentgateways());
        // Cached package JSON is reused without a request. Only when it is empty does
        // coin_package_add fetch and build, and that path does not write the cache.
        if (string.IsNullOrEmpty(GlobalGameManager.instance.coinpackangeresponce))
            StartCoroutine(coin_package_add());
        else
        {
            coinresponce coinrespo = JsonConvert.DeserializeObject<coinresponce>(GlobalGameManager.instance.coinpackangeresponce);
            if (coinrespo.status)
            {
                foreach (coin_packages coinpacks in coinrespo.result)
                {
                    GameObject coinpackges = Instantiate(Prefab_coinpacjage, coinpackage_context);
                    // The offer badge appears when the coins exceed ten times the price. For
                    // example, amount 100 and coins 1200 give 1000 < 1200, then 12000 / 100 - 100
                    // = 20, shown as "+20%"; integer division drops any fraction.
                    if ((Convert.ToInt32(coinpacks.CP_AMOUNT) * 10) < Convert.ToInt32(coinpacks.CP_COINS))
                    {
                        coinpackges.transform.Find("offer").gameObject.SetActive(true);
                        coinpackges.transform.Find("offer/Text").GetComponent<Text>().text = "+" + (((Convert.ToInt32(coinpacks.CP_COINS) * 10) / Convert.ToInt32(coinpacks.CP_AMOUNT)) - 100).ToString() + "%";
                    }
                    else
                    {
                        coinpackges.transform.Find("offer").gameObject.SetActive(false);
                    }
                    coinpackges.transform.Find("coin").GetComponent<Text>().text = coinpacks.CP_COINS;
                    coinpackges.transform.Find("amount").GetComponent<Text>().text = coinpacks.CP_AMOUNT == null ? "" : coinpacks.CP_AMOUNT;
                    // Sprite tier by price: below 100 uses 0, below 10000 uses 1, below 30000 uses
                    // 2, below 50000 uses 3, and anything else uses 4.
                    if (Convert.ToInt32(coinpacks.CP_AMOUNT) < 100)
                    {
                        coinpackges.transform.Find("Image").GetComponent<Image>().sprite = coin_huze_sprite[0];

                    }
                    else if (Convert.ToInt32(coinpacks.CP_AMOUNT) < 10000)
                    {
                        coinpackges.transform.Find("Image").GetComponent<Image>().sprite = coin_huze_sprite[1];
                    }
                    else if (Convert.ToInt32(coinpacks.CP_AMOUNT) < 30000)
                    {
                        coinpackges.transform.Find("Image").GetComponent<Image>().sprite = coin_huze_sprite[2];
                    }
                    else if (Convert.ToInt32(coinpacks.CP_AMOUNT) < 50000)
                    {
                        coinpackges.transform.Find("Image").GetComponent<Image>().sprite = coin_huze_sprite[3];
                    }
                    else
                    {
                        coinpackges.transform.Find("Image").GetComponent<Image>().sprite = coin_huze_sprite[4];
                    }
                    // Copied into locals so that each button's listener keeps this package's own
                    // amount and id.
                    string amount = coinpacks.CP_AMOUNT;
                    string ID = coinpacks.CP_ID;
                    coinpackges.GetComponent<Button>().onClick.AddListener(() => OnClickOnPurchase_auto(amount, ID));

                }
            }
        }
    }

    /// <summary>
    /// Posts an empty form and walks every gateway whose status and client_status are both "1".
    /// Each match overwrites paymentgateway_url, so the last enabled entry decides the mode.
    /// </summary>
    public IEnumerator Getpaymentgateways()
    {
        UnityWebRequest request;

        request = UnityWebRequest.Post("https://admin.example:3001" + "/getpaymentGatewayes", new WWWForm());

        yield return request.SendWebRequest();
        Debug.Log("paymentgateways URLs = " + request.downloadHandler.text);
        paymentgatewayes_responce data = JsonConvert.DeserializeObject<paymentgatewayes_responce>(request.downloadHandler.text);
        if (data.status)
        {
            foreach (paymentgatewayes_data gateways in data.result)
            {
                if (gateways.status == "1" && gateways.client_status == "1")
                {

                    if (gateways.unique_slug == "manual")
                    {
                        GlobalGameManager.instance.paymentgateway_url = "manual";
                        menualpaymentresponce_data extra_data = new menualpaymentresponce_data();
                        // extra_data is a JSON string holding a list; entry 0 supplies the id
                        // value and entry 1 the barcode URL, so it needs at least two entries.
                        List<menualpaymentresponce_> data_ = JsonConvert.DeserializeObject<List<menualpaymentresponce_>>(gateways.extra_data);
                        extra_data.upi_id = data_[0].value;
                        extra_data.BarCodeUrl = data_[1].value;
                        GlobalGameManager.instance.paymentgateway_menualupi = extra_data.upi_id;
                        GlobalGameManager.instance.paymentgateway_barcodeurl = extra_data.BarCodeUrl;
                        // The barcode sprite arrives later through the callback, so
                        // barcodeImageMenual stays unset until the download finishes.
                        WebServices.instance.DownloadImage_banner(extra_data.BarCodeUrl, "barcode" + gateways.id, delegate (Sprite downloadedSprite, string imageName)
                        {
                            GlobalGameManager.instance.barcodeImageMenual = downloadedSprite;
                        });
                    }
                    else
                    {
                        GlobalGameManager.instance.paymentgateway_url = gateways.api_url;
                    }

                }
            }
        }
    }

    /// <summary>
    /// Shows the loading screen, clears the old buttons, then GETs the package list. Buttons are
    /// built only when there is no network error and the parsed reply has status true.
    /// </summary>
    public IEnumerator coin_package_add()
    {
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true, true, "");
        // Clearing first keeps repeated calls from stacking duplicate buttons. Unity's Destroy
        // takes effect at the end of the frame, not immediately.
        foreach (Transform transform in coinpackage_context)
        {
            Destroy(transform.gameObject);
        }
        UnityWebRequest request;

        request = UnityWebRequest.Get("http://admin.example:3001" + "/getcoinpackages");


        yield return request.SendWebRequest();
        // Loading is hidden as soon as the request finishes, whatever its outcome, so a failed
        // fetch does not leave it on screen.
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, false, true, "");
        Debug.Log(request.downloadHandler.text);

        coinresponce data = JsonConvert.DeserializeObject<coinresponce>(request.downloadHandler.text);
        // data is checked for null because deserializing an empty body gives no object.
        if (!request.isNetworkError && data != null && data.status)
        {
            foreach (coin_packages coinpacks in data.result)
            {
                GameObject coinpackges = Instantiate(Prefab_coinpacjage, coinpackage_context);
                // Same offer, label, sprite and listener logic as the cached path in Start.
                if ((Convert.ToInt32(coinpacks.CP_AMOUNT) * 10) < Convert.ToInt32(coinpacks.CP_COINS))
                {
                    coinpackges.transform.Find("offer").gameObject.SetActive(true);
                    coinpackges.transform.Find("offer/Text").GetComponent<Text>().text = "+" + (((Convert.ToInt32(coinpacks.CP_COINS) * 10) / Convert.ToInt32(coinpacks.CP_AMOUNT)) - 100).ToString() + "%";
                }
                else
                {
                    coinpackges.transform.Find("offer").gameObject.SetActive(false);
                }
                coinpackges.transform.Find("coin").GetComponent<Text>().text = coinpacks.CP_COINS;
                coinpackges.transform.Find("amount").GetComponent<Text>().text = coinpacks.CP_AMOUNT == null ? "" : coinpacks.CP_AMOUNT;
                if (Convert.ToInt32(coinpacks.CP_AMOUNT) < 100)
                {
                    coinpackges.transform.Find("Image").GetComponent<Image>().sprite = coin_huze_sprite[0];

                }
                else if (Convert.ToInt32(coinpacks.CP_AMOUNT) < 10000)
                {
                    coinpackges.transform.Find("Image").GetComponent<Image>().sprite = coin_huze_sprite[1];
                }
                else if (Convert.ToInt32(coinpacks.CP_AMOUNT) < 30000)
                {
                    coinpackges.transform.Find("Image").GetComponent<Image>().sprite = coin_huze_sprite[2];
                }
                else if (Convert.ToInt32(coinpacks.CP_AMOUNT) < 50000)
                {
                    coinpackges.transform.Find("Image").GetComponent<Image>().sprite = coin_huze_sprite[3];
                }
                else
                {
                    coinpackges.transform.Find("Image").GetComponent<Image>().sprite = coin_huze_sprite[4];
                }
                string amount = coinpacks.CP_AMOUNT;
                string ID = coinpacks.CP_ID;
                coinpackges.GetComponent<Button>().onClick.AddListener(() => OnClickOnPurchase_auto(amount, ID));

            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}

/// <summary>
/// Shape of the gateway-list reply read by Getpaymentgateways.
/// </summary>
public class paymentgatewayes_responce
{
    public bool status;
    public List<paymentgatewayes_data> result;
}
/// <summary>
/// All values are strings: status and client_status are compared with "1", unique_slug "manual"
/// selects manual mode, and extra_data holds nested JSON that is parsed a second time.
/// </summary>
public class paymentgatewayes_data
{
    public string id;
    public string status;
    public string client_status;
    public string api_url;
    public string unique_slug;
    public string extra_data;
}
