using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;
using LitJson;

public class FortuneWheelScript : MonoBehaviour
{
    public Transform wheel;
    public Text remainingTimeText;
    const int TOTAL_COLUMNS_IN_WHEEL = 15;

    Quaternion inititalWheelRotation;
    int columnIndex;
    const float duration = 5f;
    const int numberOfRounds = 5;
    bool isSpinning;
    const string PREFS_KEY = "spinRemainingTime";

    TimeSpan oneSecond = new TimeSpan(0, 0, 1);
    TimeSpan remainigTime = new TimeSpan(0, 0, 20);
    bool isSpinAvailable;

    public List<int> prizes;
    int prizeCoins;

    void OnDestroy()
    {
        PlayerPrefs.SetString(PREFS_KEY, remainigTime.ToString());
    }

    private void AddRewardCoins(string coins)
    {
        Debug.Log("Adding Reward of " + coins);
        prizeCoins = int.Parse(coins);
        AddRewardData addRewardData = new AddRewardData
        {
            userId = "" + GlobalGameManager.USER_ID,
            coins = coins
        };
        string str = JsonMapper.ToJson(addRewardData);
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true);
        WebServices.instance.SendRequest(RequestType.AddRewardCoins, str, true, true, OnServerResponseFound);
    }

    private int GetElderSiblingIndex(int difference, int fromSilblingIndex, Transform originalSibling)
    {
        int siblingIndex = fromSilblingIndex;
        siblingIndex -= 3;
        if (siblingIndex < 0)
        {
            siblingIndex = originalSibling.parent.childCount + siblingIndex;
        }
        return siblingIndex;
    }

    private void GetSpinPrizes()
    {
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true);
        WebServices.instance.SendRequest(RequestType.GetSpinWheelPrizes, "{}", true, true, OnServerResponseFound);
    }

    private void GetServerTime()
    {
        PlayerPersonalDetails playerPersonalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
        LoginData loginData = new LoginData();
        LoginType loginType = GlobalGameManager.instance.GetLoginType();

        loginData.email = loginType == LoginType.MOBILE ? playerPersonalDetails.mobileNo : playerPersonalDetails.socialId;
        loginData.password = loginType == LoginType.MOBILE ? playerPersonalDetails.password : playerPersonalDetails.socialId;
        loginData.LoginType = loginType == LoginType.MOBILE ? "phone" : GameConstants.FACEBOOK_LOGIN_TYPE;
        loginData.deviceId = GlobalGameManager.instance.GetDeviceId();

        string jsonFormData = JsonMapper.ToJson(loginData);
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true);
        WebServices.instance.SendRequest(RequestType.Login, jsonFormData, true, true, OnServerResponseFound);
    }

    #region Unity Functions

    void Start()
    {
        remainingTimeText.text = "";
        inititalWheelRotation = wheel.transform.rotation;
        GetSpinPrizes();
    }

    private void UpdatePrizes()
    {
        if(prizes.Count == 0) return;

        for (var i = 0; i < wheel.childCount; i++)
        {
            string prizeValue = "";
            prizeValue = (i <= prizes.Count - 1) ? "" + prizes[i] : "" + prizes[UnityEngine.Random.Range(0, prizes.Count)];
            Text wheelValue = wheel.GetChild(i).Find("Text").GetComponent<Text>();
            wheelValue.text = prizeValue;
        }

        GetServerTime();
    }
    void Update()
    {
#if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.A))
        {
            Debug.LogError(remainigTime);
            remainigTime = new TimeSpan(0, 0, 2);
            isSpinning = false;
            ToggleCountDown(true);
            PlayerPrefs.SetString(PREFS_KEY, remainigTime.ToString());
        }
#endif
    }

    #endregion

    #region My Functions
    
    public void OnClickOnButton(string eventName)
    {
        switch (eventName)
        {
            case "spin":
                Spin();
                break;

            case "close":
                MainMenuController.instance.DestroyOldScreens(ScreenType.FORTUNE_WHEEL, true, false);
                break;

            default:
                Debug.LogError("Unhandled event found " + eventName);
                break;
        }
    }

    void Spin()
    {
        if (isSpinning || !isSpinAvailable) return;
        isSpinning = true;
        isSpinAvailable = false;
        columnIndex = UnityEngine.Random.Range(0, TOTAL_COLUMNS_IN_WHEEL);
        string wheelValue = wheel.GetChild(columnIndex).Find("Text").GetComponent<Text>().text;
        wheel.rotation = inititalWheelRotation;
        float totalRotation = 24 * columnIndex + 360 * numberOfRounds;
        wheel.DORotate(Vector3.forward * totalRotation, duration, RotateMode.LocalAxisAdd).OnComplete(() =>
        {
            isSpinning = false;
            remainigTime = new TimeSpan(0, 30, 0);
            ToggleCountDown(true);
            AddRewardCoins(wheelValue);
        });
    }

    void SetTimer(string serverTimer)
    {
        if(serverTimer == "" || serverTimer == "0000-00-00 00:00:00")
        {
            remainigTime = new TimeSpan(0, 0, 0);
        }
        else
        {
            remainigTime = new TimeSpan(24, 0, 0) - (System.DateTime.Now - System.DateTime.Parse(serverTimer));
        }
        if(remainigTime.TotalSeconds <= 1)
        {
            ToggleSpinAvailable(true);
        }
        else
        {
            ToggleSpinAvailable(false);
            ToggleCountDown(true);
        }
    }

    void UpdateTime()
    {
        remainigTime = remainigTime.Subtract(oneSecond);
        remainingTimeText.text = "Please come back after " + remainigTime.Hours + ":" + remainigTime.Minutes + ":" + remainigTime.Seconds;
        if (remainigTime.TotalSeconds <= 1)
        {
            ToggleCountDown(false);
            ToggleSpinAvailable(true);
        }
    }

    void ToggleCountDown(bool isStart)
    {
        if (isStart)
        {
            if (!IsInvoking("UpdateTime"))
                InvokeRepeating("UpdateTime", 1, 1);
        }
        else
        {
            if (IsInvoking("UpdateTime"))
                CancelInvoke("UpdateTime");
        }
    }

    void ToggleSpinAvailable(bool isShow)
    {
        isSpinAvailable = isShow;
        if (isShow)
        {
            remainingTimeText.text = "Spin is Available";
        }
    }

    #endregion

    #region Server Response

    public void OnServerResponseFound(RequestType requestCode, string serverResponse, bool isShowErrorMessage, string errorMessage)
    {
        Debug.Log("Enter in method OnServerResponseFound serverResponse = " + serverResponse + " requestCode = " + requestCode);
        // if any error message found then handle that error message first
        if (!string.IsNullOrEmpty(errorMessage))
        {
            if (isShowErrorMessage)
            {
                if (string.IsNullOrEmpty(errorMessage))
                {
                    errorMessage = "Server response not found.";
                }
                // show error message to user over here
                MainMenuController.instance.ShowMessage(errorMessage);
            }
            // destroy loader from game screen
            MainMenuController.instance.DestroyOldScreens(ScreenType.LOADING);
            return;
        }
        else
        {
            if (string.IsNullOrEmpty(serverResponse))
            {
                MainMenuController.instance.DestroyOldScreens(ScreenType.LOADING);
                MainMenuController.instance.ShowMessage("Server response not found.");
                return;
            }
            switch (requestCode)
            {
                case RequestType.Login:

                    MainMenuController.instance.DestroyOldScreens(ScreenType.LOADING);
                    Debug.Log(serverResponse);
                    JsonData jsonData = JsonMapper.ToObject(serverResponse);
                    if (jsonData["status"].Equals(true))
                    {
                        SetTimer(jsonData["result"]["lastSpinDate"].ToString());
                    }
                    else
                    {
                        // check if response contain any error message
                        string errorMsg = "";
                        if (serverResponse.Contains("response"))
                        {
                            errorMsg = jsonData["response"].ToString();
                        }
                        else
                        {
                            errorMsg = jsonData["message"].ToString();
                        }
                        // check if user is not verified response received
                        if (errorMsg.Contains("User Not Verified"))
                        {
                            string userEmail = jsonData["result"][0]["emailId"].ToString();
                        }
                        // if user is blocked by admin then show message with redirection to website
                        else if(errorMsg.Contains("User is blocked by admin"))
                        {
                            MainMenuController.instance.ShowMessage(errorMsg + " get in touch with us to unblock your record",
                                () =>
                                {
                                    Application.OpenURL(GlobalGameManager.instance.GetPortalURL());
                                },
                                () =>
                                {

                                }, "Contact Us", "Cancel");
                        }
                        else if (!errorMsg.Contains("Device Id not matched") && isShowErrorMessage && errorMsg.Length > 0)
                        {
                            MainMenuController.instance.ShowMessage(errorMsg);
                        }
                    }

                    break;

                case RequestType.AddRewardCoins:

                    MainMenuController.instance.DestroyOldScreens(ScreenType.LOADING);
                    JsonData jsonData1 = JsonMapper.ToObject(serverResponse);
                    if (!serverResponse.Contains("message"))
                    {
                        MainMenuController.instance.ShowMessage("Something went wrong.",
                             () =>
                             {
                                 OnClickOnButton("close");
                                 MainMenuController.instance.FetchUserRecords(false, false);
                             }, "OK");
                    }
                    else
                    {
                        string msg = "";
                        if (prizeCoins == 0)
                        {
                            msg = "Better luck next time!";
                        }
                        else
                        {
                            msg = jsonData1["message"].ToString();
                        }
                        MainMenuController.instance.ShowMessage(msg,
                             () =>
                             {
                                 OnClickOnButton("close");
                                 MainMenuController.instance.FetchUserRecords(false, false);
                             }, "OK");
                    }
                    break;

                case RequestType.GetSpinWheelPrizes:

                    MainMenuController.instance.DestroyOldScreens(ScreenType.LOADING);
                    Debug.Log(serverResponse);
                    JsonData jsonData2 = JsonMapper.ToObject(serverResponse);
                    if (!jsonData2["status"].Equals(true))
                    {
                        MainMenuController.instance.ShowMessage(jsonData2["message"].ToString(), () =>
                         {
                             MainMenuController.instance.ToggleScreen(ScreenType.FORTUNE_WHEEL, false);
                         });
                    }
                    else
                    {
                        prizes = new List<int>();
                        // retrieving prizes list
                        int prizeCount = jsonData2["result"].Count;
                        for(int i = 0;i < (prizeCount < TOTAL_COLUMNS_IN_WHEEL ? prizeCount : TOTAL_COLUMNS_IN_WHEEL); i++)
                        {
                            string value = jsonData2["result"][i]["value"].ToString();
                            prizes.Add(int.Parse(value));
                        }
                        UpdatePrizes();
                    }
                    break;
                default:
                    Debug.LogError("Unhandled Server response " + requestCode);
                    break;
            }
        }
    }

    #endregion
}
