using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using Newtonsoft.Json;
namespace Ludo2
{
    [Serializable]
    public class SubmitFeedBackData
    {
        //after login
        public string userId;
        public string title;
        public string message;
    }
    /// <summary>
    /// the main API request module to mange the request 
    /// </summary>
    [Serializable]
    public class APIRequests
    {
        /// <summary>
        /// The public fields of these records are serialized by name, so renaming one changes the
        /// key the server receives.
        /// </summary>
        public byte[] pdata;
        public string url; // url to send the request to the server
        public bool isShowErrorMessage; // to show the error message if getting failed from server
        public RequestType requestCode; // request code to validate the request on the endpoint level
        public IEnumerator requestMethod; // method to send the request to server as well as recieved the data from the server
        public IEnumerator timerMethod; // timeout method to mange the downward requests
        /// <summary>
        /// Counts attempts made for this request, so that repeated calls can be stopped.
        /// </summary>
        public int retryCount; // to store the retry count if API fails due ot some reason to stop the auto call
        public Action<RequestType, string, bool, string> callbackMethod; // method to handle the responce from the server
    }
    [Serializable]
    public class RegistrationData
    {
        //after login
        public string name;
        public string mobile;
        public string referalCode;
        //device details => start
        public string deviceId;
        public string deviceName;
        public string deviceOs;
        public string deviceRam;
        public string deviceModel;
        public string deviceProcessor;
    }

    [Serializable]
    public class LoginData
    {
        //after login
        public string email;
        public string password;
        /// <summary>
        /// LoginType starts with a capital letter and is sent with that exact casing.
        /// </summary>
        public string LoginType;
        public string deviceId;
    }

    [Serializable]
    public class Withdraw
    {
        public string userId;
        /// <summary>
        /// Amounts are strings here, so they are sent as text, not as numbers.
        /// </summary>
        public string withdrawAmount;
        public string paymentType;
        public string userMobileNo;
        public string orderId;
    }
    [Serializable]
    public class WithdrawPaytm
    {
        /// <summary>
        /// Unlike Withdraw, this record has no paymentType or orderId.
        /// </summary>
        public string userId;
        public string withdrawAmount;
        public string userMobileNo;
    }

    [Serializable]
    public class OTPData
    {
        //after login
        public string mobile;
        public string otp;
    }

    [Serializable]
    public class UpdateDeviceIdData
    {
        public string email;
        public string password;
        public string LoginType;
        public string deviceId;
        public string deviceName;
        public string deviceOs;
        public string deviceRam;
        public string deviceModel;
        public string deviceProcessor;
    }

    [Serializable]
    public class UpdateProfileData
    {
        public string userId;
        public string name;
        public string email;
        public string mobile;
        public string country_name;
    }

    [Serializable]
    public class ChangePasswordData
    {
        public string userId;
        public string oldPassword;
        public string newPassword;
        public string confirmPassword;
    }

    [Serializable]
    public class UserIdData
    {
        //after login
        public string userId;
    }

    [Serializable]
    public class GetRefferHistoryData
    {
        public string userId;
        public string type;
    }

    [Serializable]
    public class UpdateSpinData
    {
        public string userId;
        public string userName;
        public string coins;
    }
    [Serializable]
    public class AddKycData
    {
        public string userId;
        public string mobile;
        public string aadharUserName;
        public string panUserName;
        public string aadharNo;
        public string panNo;
        /// <summary>
        /// Images travel as string fields inside the body, so they must already be converted to
        /// text.
        /// </summary>
        public string aadharFrontImg;
        public string aadharBackImg;
        public string panImg;
        public string accno;
        public string accHolderName;
        public string ifsc;
        public string bankName;
        public string bankCity;
    }

    [Serializable]
    public class GetTransactionHistoryData
    {
        public string userId;
    }
    [Serializable]
    public class CoinDeductData
    {
        public string email;
        public string password;
        public string LoginType;
        public string deviceId;
        /// <summary>
        /// This deduction record carries the login credentials and device id alongside the amount.
        /// </summary>
        public string amountToDeduct; //it will be either entry fee or tb fee
    }

    [Serializable]
    public class ProgressData
    {
        public string userId;
        /// <summary>
        /// A string, so structured progress is sent as text embedded in the body rather than as a
        /// nested object.
        /// </summary>
        public string playerProgress;
    }

    [Serializable]
    public class CoupanData
    {
        public string userId;
        public string couponCode;
    }
}
