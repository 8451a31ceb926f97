/*
 * Fills a payment-details panel with the account, UPI and wallet strings held by DataManager, then
 * handles an uploaded payment image. A file picker passes its selected paths to
 * upload_filecallback, which keeps the first path. It then starts a coroutine that loads that file
 * as a texture, re-encodes it as JPEG and posts it with the user id to the server's payment
 * request endpoint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace casino_roulette
{
    public class buy_coin_pnl : MonoBehaviour
    {
        [SerializeField] public Text upi_id, accounno, iffsc, bankname, branchname, holdername, googlepay, phonepay;

        string path;

        void Start()
        {
            upi_id.text = DataManager.Instance.upiid;

            upi_id.text = DataManager.Instance.upiid;
            upi_id.text = DataManager.Instance.upiid;
            accounno.text = DataManager.Instance.accountno;


            holdername.text = DataManager.Instance.bankholder;
            bankname.text = DataManager.Instance.bankname;
            branchname.text = DataManager.Instance.branchname;
            iffsc.text = DataManager.Instance.iffsc;
            googlepay.text = DataManager.Instance.googlepay;
            phonepay.text = DataManager.Instance.phonepay;
        }


        public void upload_filecallback(string[] pathh)
        {

            Debug.LogError("fucking pathh = " + pathh[0]);
            // Only the first selected path is kept; an empty array throws here before the
            // coroutine starts.
            path = pathh[0];
            StartCoroutine(gettexture());
        }

        void Update()
        {

        }

        IEnumerator gettexture()
        {
            // The local file is read through a file URL so that UnityWebRequestTexture can decode
            // it into a Texture2D.
            UnityWebRequest www = UnityWebRequestTexture.GetTexture("file:///" + path);
            yield return www.SendWebRequest();

            if (!www.isNetworkError && !www.isHttpError)
            {

                Texture2D myTexture = ((DownloadHandlerTexture)www.downloadHandler).texture;
                WWWForm form = new WWWForm();

                form.AddField("userid", DataManager.Instance.userId);

                // The image is always re-encoded as JPEG, whatever the format of the picked file.
                form.AddBinaryData("imageuploaded", myTexture.EncodeToJPG());

                UnityWebRequest Request = UnityWebRequest.Post(TestSocketIO.instance.MyIP + "/api/auth/paymentrequest", form);

                yield return Request.SendWebRequest();


                // Only network errors are logged as failures; any other reply body, including an
                // HTTP error page, is logged as the response.
                if (Request.isNetworkError)
                {
                    Debug.Log(Request.error);
                }
                else
                {
                    Debug.Log("responce fk = " + Request.downloadHandler.text);
                }
            }
        }
    }
}
