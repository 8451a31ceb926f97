/*
 * Drives a Unity sign-up screen. register() posts the name, mobile and email fields plus device
 * details to a sign-up endpoint, and LitJson parses the reply into a PlayerPersonalDetails record
 * that is handed to GlobalGameManager. On success the OTP panel is shown, and verify_otp() then
 * posts the same mobile field with the entered code to a verification endpoint. Both requests run
 * as coroutines, so each handler runs only after its response text arrives. Failure text from
 * either reply is written into the error Text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using LitJson;
using System.Linq;
using UnityEngine.SceneManagement;

namespace fruit_dagger
{
   
    public class register_manager : MonoBehaviour
    {
        /// <summary>
        /// Each coroutine reads these fields when it builds its form. Both requests use mobile, so
        /// it must still hold the registered number when verify_otp runs.
        /// </summary>
        [SerializeField] public InputField name,mobile, email,otp;
        [SerializeField]public Text error;

        /// <summary>
        /// This panel is enabled only when the sign-up reply reports success, and nothing in this
        /// class hides it again.
        /// </summary>
        [SerializeField] public GameObject OTP_register_pnl;

        void Start()
        {
            
        }



        //adding a new user

        public void register()
        {
            StartCoroutine(Register_c());
        }

        IEnumerator Register_c()
        {
            WWWForm form = new WWWForm();

            form.AddField("name", name.text);
            form.AddField("mobile", mobile.text);
            form.AddField("email", email.text);
            
            // The device details come from SystemInfo. systemMemorySize is an int in megabytes, so
            // it goes through the int overload of AddField.
            form.AddField("deviceId", SystemInfo.deviceUniqueIdentifier);
            form.AddField("deviceName", SystemInfo.deviceName);
            form.AddField("deviceOs", SystemInfo.operatingSystem);
            form.AddField("deviceRam", SystemInfo.systemMemorySize);
            form.AddField("deviceModel", SystemInfo.deviceModel);
            form.AddField("deviceProcessor", SystemInfo.processorType);
            
            
            
            
            UnityWebRequest Request = UnityWebRequest.Post("https://game-api.example:3001/signUp", form);

            // Suspends the coroutine until the request completes. The body text is then passed on
            // to the handler unchanged.
            yield return Request.SendWebRequest();

            Debug.Log("Register responce = " + Request.downloadHandler.text);

            registerresponce(Request.downloadHandler.text);
        }

       //verify otp

        public void verify_otp()
        {
            StartCoroutine(verify_OTP_c());
        }

        IEnumerator verify_OTP_c()
        {
            WWWForm form = new WWWForm();

            form.AddField("mobile", mobile.text);
            form.AddField("otp", otp.text);

            UnityWebRequest Request = UnityWebRequest.Post("https://game-api.example:3001/OtpVerify", form);

            yield return Request.SendWebRequest();

            Debug.Log("otp_verrify responce = " + Request.downloadHandler.text);

            otp_veruify_responce(Request.downloadHandler.text);
        }

        /// <summary>
        /// Only the message text is checked. Any message without the phrase "Otp Verified
        /// successfully" is shown in the error field, and a success message leaves the screen as it
        /// is.
        /// </summary>
        void otp_veruify_responce(string serverResponse)
        {
            JsonData responce = JsonMapper.ToObject(serverResponse);

            string message = responce["message"].ToString();

            if(!message.Contains("Otp Verified successfully"))
            {
                error.text = message;
            }
        }


        /// <summary>
        /// The "success" key is parsed as an integer. A value of 1 takes the profile path, and any
        /// other number takes the error path.
        /// </summary>
        public void registerresponce(string serverResponse )
        {
            JsonData responce = JsonMapper.ToObject(serverResponse);

            PlayerPersonalDetails playerDetails = new PlayerPersonalDetails();

            if (int.Parse(responce["success"].ToString()) == 1)
            {
                GlobalGameManager.instance.SetUserId(responce["result"]["userId"].ToString());
                playerDetails.userId = responce["result"]["userId"].ToString();
                

                // The record starts out marked as verified. The flag is cleared further down only
                // when the reply carries the exact OTP-sent message.
                playerDetails.isMobileVerified = true;

                // A kycStatus containing "Verified" sets approval to true, and any other present
                // value sets it to false. When the key is absent, the record's default stays.
                if(responce["result"]["kycStatus"]!=null)
                {
                    if(responce["result"]["kycStatus"].ToString().Contains("Verified"))
                    {
                        playerDetails.isKycApproved = true;
                    }
                    else
                    {
                        playerDetails.isKycApproved = false;
                    }

                }

                // Each optional string field is copied only when it is present and non-empty.
                // Otherwise the PlayerPersonalDetails default stays.
                if(responce["result"]["name"]!=null && responce["result"]["name"].ToString().Length>0)
                {
                    playerDetails.userName = responce["result"]["name"].ToString();
                }
               
                if(responce["result"]["emailId"]!=null && responce["result"]["emailId"].ToString().Length>0)
                {
                    playerDetails.emailId = responce["result"]["emailId"].ToString();
                }
                if(responce["result"]["socialId"]!=null && responce["result"]["socialId"].ToString().Length>0)
                {
                    playerDetails.socialId = responce["result"]["socialId"].ToString();
                }
                if(responce["result"]["mobile"] != null && responce["result"]["mobile"].ToString().Length > 0)
                {
                    playerDetails.mobileNo = responce["result"]["mobile"].ToString();
                }
                if(responce["result"]["referalCode"] != null && responce["result"]["referalCode"].ToString().Length > 0)
                {
                    playerDetails.referralCode = responce["result"]["referalCode"].ToString();
                }
                if(responce["result"]["mainWallet"] != null && responce["result"]["mainWallet"].ToString().Length > 0)
                {
                    playerDetails.mainWallet =  responce["result"]["mainWallet"].ToString();
                }
                else
                {
                    // A missing or empty wallet falls back to "000", so the float.Parse below
                    // always has digits to read.
                    playerDetails.mainWallet = "000";
                }

                if(responce["result"]["winWallet"] != null && responce["result"]["winWallet"].ToString().Length > 0)
                {
                    playerDetails.winWallet =  responce["result"]["winWallet"].ToString();
                }
                else
                {
                    playerDetails.winWallet = "000";
                }

                 // The coins value is the sum of both wallets, stored as text. For example,
                 // mainWallet "120.5" and winWallet "000" give 120.5 + 0, which is "120.5".
                 playerDetails.coins = (float.Parse(playerDetails.mainWallet) + float.Parse(playerDetails.winWallet)).ToString();
                

                //set otp screen active
                OTP_register_pnl.SetActive(true);

                //check for opt need

                if(responce["message"].ToString() == "OTP is sent on your mobile number, Please verify OTP")
                {
                    playerDetails.isMobileVerified = false;
                }
                // The record is stored only after the OTP message check, so isMobileVerified
                // already reflects that check.
                GlobalGameManager.instance.SetPlayerPersonalDetails(playerDetails);
               
                
            }
            else
            {
                string message = "";

                // check for type of response

                if(responce.Keys.Contains("response"))
                {
                    message = responce["response"].ToString();
                }
                else
                {
                    message = responce["message"].ToString();
                }


                    // Three known server phrases are replaced with prompts for the user. Any other
                    // text is shown as received.
                    if (message.Contains("User is blocked by admin"))
                    {
                        error.text = " Please contact us to unblock your account";
                    }
                    else if(message.Contains("Email already exist"))
                    {
                        error.text = "Email Id is already exist, Login to Continue";
                    }
                    else if(message.Contains("Mobile already exist"))
                    {
                        error.text = "Mobile number is already exist, Login to Continue";
                    }
                    else
                    {
                        error.text = message;
                    }            
              

            }
        }

 

      
        void Update()
        {
                
            
        }
    }
}
