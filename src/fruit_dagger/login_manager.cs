/*
 * Runs a phone-number login with OTP confirmation against a remote server and fills the global
 * player state from the reply. Calling register posts the entered number, and Loginresponce parses
 * the JSON reply. On success it starts coroutines that request an OTP and download the profile
 * image, stores a PlayerPersonalDetails record and spin timing in GlobalGameManager, and opens the
 * OTP panel. Calling verify_otp afterwards posts the number and the typed code, and a success
 * message swaps the main-menu screens through Mainmenucontroller. Failures are shown in the error
 * text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;

namespace fruit_dagger
{
    public class login_manager : MonoBehaviour
    {
        /// <summary>
        /// The mobile field's text is used both for the login request and for OTP verification, so
        /// it must still hold the same number when verify_otp is called.
        /// </summary>
        public InputField mobile, otp;
        public Text error;

        /// <summary>
        /// Hidden until a login reply reports success; it is activated at the end of Loginresponce.
        /// </summary>
        public GameObject OTP_register_pnl;
        void Start()
        {

        }
        /// <summary>
        /// Public entry point that only starts the login coroutine; all handling happens after the
        /// request completes.
        /// </summary>
        public void register()
        {
            StartCoroutine(Login_c());
        }
        IEnumerator Login_c()
        {
            WWWForm form = new WWWForm();
            Debug.Log(mobile.text);
            // The phone number goes under the "email" key, and LoginType tells the server it is a
            // phone login.
            form.AddField("email", mobile.text);
            form.AddField("LoginType", "phone");
            UnityWebRequest request = UnityWebRequest.Post("https://admin.game.example:3001/login", form);
            // Suspends the coroutine until the request finishes; the body text is then handed to
            // Loginresponce.
            yield return request.SendWebRequest();
            Debug.Log("Register responce = " + request.downloadHandler.text);
            Loginresponce(request.downloadHandler.text);
        }

        public void verify_otp()
        {
            StartCoroutine(verify_OTP_c());
        }
        /// <summary>
        /// Posts the number and code, then passes the reply body to otp_veruify_responce.
        /// </summary>
        IEnumerator verify_OTP_c()
        {
            WWWForm form = new WWWForm();
            Debug.Log(mobile.text);
            form.AddField("mobile", mobile.text);
            form.AddField("otp", otp.text);
            UnityWebRequest request = UnityWebRequest.Post("https://admin.game.example:3001/OtpVerify", form);
            yield return request.SendWebRequest();
            Debug.Log("otp_verrify responce = " + request.downloadHandler.text);
            otp_veruify_responce(request.downloadHandler.text);
        }
        void otp_veruify_responce(string serverResponse)
        {
            // The reply's "message" field decides the outcome by substring match, and any other
            // message is shown to the user unchanged.
            string status = JsonMapper.ToObject(serverResponse)["message"].ToString();
            if (status.Contains("Otp Verified successfully"))
            {
                // On success the main menu is shown and both the login and register screens are
                // hidden.
                Mainmenucontroller.instance.mainmenuscreen.SetActive(true);
                Mainmenucontroller.instance.Loginscreen.SetActive(false);
                Mainmenucontroller.instance.registerhscreen.SetActive(false);
            }
            else
            {
                error.text = status;
            }
        }

        /// <summary>
        /// Started from Loginresponce without waiting; it only posts the user id and number and
        /// logs the reply.
        /// </summary>
        IEnumerator sendotp(string v1, string v2)
        {
            WWWForm form = new WWWForm();
            form.AddField("userId", v1);
            form.AddField("mobile", v2);
            UnityWebRequest request = UnityWebRequest.Post("https://admin.game.example:3001/sendotp", form);
            yield return request.SendWebRequest();
            Debug.Log("OTP Reponec Login == " + request.downloadHandler.text);
        }
        IEnumerator download_profile_img(string v1)
        {
            WWWForm form = new WWWForm();
            Debug.Log(v1);
            // Fetches the image at the URL from the login reply as a texture.
            UnityWebRequest request = UnityWebRequestTexture.GetTexture(v1);
            yield return request.SendWebRequest();
            Texture2D tex = DownloadHandlerTexture.GetContent(request);
            // The sprite covers the whole texture with its pivot at the centre, and it is stored
            // globally rather than on this component.
            GlobalGameManager.userProfileSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }
        /// <summary>
        /// Parses a login reply; the success path requires a "result" object holding userId, mobile
        /// and userProfile.
        /// </summary>
        public void Loginresponce(string serverResponse)
        {
            JsonData jsonVale1 = JsonMapper.ToObject(serverResponse);
            PlayerPersonalDetails playerPersonalDetails = new PlayerPersonalDetails();
            Debug.Log("save prefb player details " + serverResponse);
            if (jsonVale1["status"].Equals(true))
            {
                // Both coroutines run alongside the rest of this method, so the profile sprite may
                // not be set yet when the panel opens.
                StartCoroutine(sendotp(jsonVale1["result"]["userId"].ToString(), jsonVale1["result"]["mobile"].ToString()));
                StartCoroutine(download_profile_img(jsonVale1["result"]["userProfile"].ToString()));
                GlobalGameManager.instance.SetUserId(jsonVale1["result"]["userId"].ToString());
                playerPersonalDetails.userId = jsonVale1["result"]["userId"].ToString();
                playerPersonalDetails.isMobileVerified = true;
                // When kycStatus is absent, isKycApproved keeps whatever default
                // PlayerPersonalDetails gives it.
                if (jsonVale1["result"]["kycStatus"] != null)
                {
                    if (jsonVale1["result"]["kycStatus"].ToString().Contains("Verified"))
                    {
                        playerPersonalDetails.isKycApproved = true;
                    }
                    else { playerPersonalDetails.isKycApproved = false; }
                }
                // Each optional field is copied only when present and non-empty, so absent fields
                // keep their defaults.
                if (jsonVale1["result"]["name"] != null && jsonVale1["result"]["name"].ToString().Length > 0)
                {
                    playerPersonalDetails.userName = jsonVale1["result"]["name"].ToString();
                }
                // A missing or empty wallet becomes "000", which keeps the float.Parse at the
                // coins step from failing and counts as 0.
                if (jsonVale1["result"]["mainWallet"] != null && jsonVale1["result"]["mainWallet"].ToString().Length > 0)
                {
                    playerPersonalDetails.mainWallet = jsonVale1["result"]["mainWallet"].ToString();
                }
                else { playerPersonalDetails.mainWallet = "000"; }
                if (jsonVale1["result"]["winWallet"] != null && jsonVale1["result"]["winWallet"].ToString().Length > 0)
                {
                    playerPersonalDetails.winWallet = jsonVale1["result"]["winWallet"].ToString();
                }
                else { playerPersonalDetails.winWallet = "000"; }

                if (jsonVale1["result"]["emailId"] != null && jsonVale1["result"]["emailId"].ToString().Length > 0)
                {
                    playerPersonalDetails.emailId = jsonVale1["result"]["emailId"].ToString();
                }
                if (jsonVale1["result"]["socialId"] != null && jsonVale1["result"]["socialId"].ToString().Length > 0)
                {
                    playerPersonalDetails.socialId = jsonVale1["result"]["socialId"].ToString();
                }
                if (jsonVale1["result"]["mobile"] != null && jsonVale1["result"]["mobile"].ToString().Length > 0)
                {
                    playerPersonalDetails.mobileNo = jsonVale1["result"]["mobile"].ToString();
                }
                if (jsonVale1["result"]["referalCode"] != null && jsonVale1["result"]["referalCode"].ToString().Length > 0)
                {
                    playerPersonalDetails.referralCode = jsonVale1["result"]["referalCode"].ToString();
                }

                if (jsonVale1["result"]["fbimgPath"] != null && jsonVale1["result"]["fbimgPath"].ToString().Length > 0)
                {
                    playerPersonalDetails.imageUrl = jsonVale1["result"]["fbimgPath"].ToString();
                }

                if (jsonVale1["result"]["lastSpinDate"] != null && jsonVale1["result"]["lastSpinDate"].ToString().Length > 0)
                {
                    Debug.LogError("last spin save  =" + jsonVale1["result"]["lastSpinDate"].ToString());
                    string lastspindate = jsonVale1["result"]["lastSpinDate"].ToString();
                    // A zero placeholder timestamp is replaced with a fixed fallback string so
                    // that Convert.ToDateTime can parse it.
                    if (lastspindate == "" || lastspindate == "0000-00-00 00:00:00")
                    {
                        lastspindate = "2019-05-13T14:45:26.074Z";
                        GlobalGameManager.instance.lastSpinDatatime = Convert.ToDateTime(lastspindate);
                    }
                    else
                    {
                        GlobalGameManager.instance.lastSpinDatatime = Convert.ToDateTime(lastspindate);
                    }
                    // The spin flags and current time are set only when the reply includes
                    // lastSpinDate.
                    GlobalGameManager.instance.spintimeset = true;
                    GlobalGameManager.instance.currentSpinDatatime = DateTime.Now;
                }
                // Coins is the sum of both wallets as a float turned into a string, for example
                // "000" and "25.5" give "25.5".
                playerPersonalDetails.coins = "" + (float.Parse(playerPersonalDetails.mainWallet) + float.Parse(playerPersonalDetails.winWallet));
                GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails);
                // The OTP panel opens only after the details have been stored globally.
                OTP_register_pnl.SetActive(true);
            }
            else
            {
                // A "response" field is shown in preference to "message" when the login reply
                // reports failure.
                if (jsonVale1.Keys.Contains("response"))
                {
                    error.text = jsonVale1["response"].ToString();
                }
                else
                {
                    error.text = jsonVale1["message"].ToString();
                }
            }
        }
        void Update()
        {

        }
    }
}
