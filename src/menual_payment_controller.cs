/*
 * Drives a manual UPI payment panel. It shows the UPI id and barcode image held on
 * GlobalGameManager, lets the player copy the id, and submits proof of payment. The proof flow
 * runs uploadscreenshot, then the native gallery picker, then OnImageLoadedFromGallary, then the
 * upload coroutine. That coroutine posts the user id, selected amount, entered transaction id and
 * a Base64 PNG screenshot, then reports the server reply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Networking;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class menual_payment_controller : MonoBehaviour
{
    public Text upigateway;
    public Image barcode;
    public InputField transaction_id;


    /// <summary>
    /// Shape of the server's JSON reply. A success value of 1 is the only one treated as accepted.
    /// </summary>
    public class responce_paymentrequest
    {
        public int success;
        public string message;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnEnable()
    {
        // These are refreshed on every enable, so changes on GlobalGameManager appear the next
        // time the panel opens.
        upigateway.text = GlobalGameManager.instance.paymentgateway_menualupi;
        barcode.sprite = GlobalGameManager.instance.barcodeImageMenual;
    }

    public void uploadscreenshot()
    {
        // An empty transaction id stops the flow before the gallery opens; any non-empty text
        // passes.
        if(transaction_id.text.Length == 0)
        {
           
            MainMenuController.instance.ShowMessage("Please Enter Valid Transaction Id!");
            return;
        }

        var uiAction = "profileImage";
        NativeFunctionalityIntegration.SharedInstance.LoadImageFromGallary(OnImageLoadedFromGallary, uiAction);
    }

    private void OnImageLoadedFromGallary(Sprite image)
    {
        // EncodeToPNG needs a readable texture, and image.texture is the sprite's whole source
        // texture, not just its rectangle.
        Texture2D screenshot = image.texture;
        StartCoroutine(upload_screenshot(screenshot.EncodeToPNG()));
    }
    public void copy_upi_ID()
    {
        CopyText(GlobalGameManager.instance.paymentgateway_menualupi);
    }
    void CopyText(string textToCopy)
    {
        // An IMGUI TextEditor is used only to place the string on the system clipboard.
        TextEditor textEditor = new TextEditor();
        textEditor.text = textToCopy;
        textEditor.SelectAll();
        textEditor.Copy();
       NativeFunctionalityIntegration._instance.showToastMessage("Upi Id Copied");
    }
    public IEnumerator upload_screenshot(byte[] image)
    {
        MainMenuController.instance.ToggleScreen(ScreenType.LOADING, true);
        WWWForm form = new WWWForm();
        form.AddField("userId", GlobalGameManager.USER_ID.ToString());
        form.AddField("amount", GlobalGameManager.instance.selected_upiamount);
        form.AddField("remark", transaction_id.text);
        form.AddField("image", System.Convert.ToBase64String(image)); 
       

        using (UnityWebRequest request = UnityWebRequest.Post(ServicesUrl.paymentrequest, form))
        {
            yield return request.SendWebRequest();
            // The loading screen is hidden once the request finishes, whatever the outcome.
            MainMenuController.instance.ToggleScreen(ScreenType.LOADING, false);
            Debug.LogError("payment request respionce = " + request.downloadHandler.text);
            responce_paymentrequest responce = Newtonsoft.Json.JsonConvert.DeserializeObject<responce_paymentrequest>(request.downloadHandler.text);
            if (responce == null)
            {
                MainMenuController.instance.ShowMessage("Payment request failed. Please try again!");
                yield break;
            }
            if(responce.success == 1)
            {
                // The panel closes only after the player dismisses the success message.
                MainMenuController.instance.ShowMessage("Payment request send successfully!",()=> {
                    gameObject.SetActive(false);
                });
            }else
            {
                Debug.LogError("success message = " +responce.success + "   message = "+ responce.message.Contains("ER_DUP_ENTRY"));
                // Only a duplicate-key failure is reported to the player; other replies with
                // success not equal to 1 show no message.
                if (responce.message.Contains("ER_DUP_ENTRY"))
                {
                    MainMenuController.instance.ShowMessage("Please enter your Valid Transaction Id. This Transaction id already exists!", null, "OK");
                }
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
