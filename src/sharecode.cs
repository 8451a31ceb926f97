/*
 * Button handlers for sharing a referral message built from the global social link's share text
 * plus the player's referral code. They can open a web sharer URL, copy the message or the bare
 * code to the clipboard, send the text through NativeShare to one app package, or open an Android
 * share chooser. isProcessing and isFocus together keep a second chooser from opening: the chooser
 * coroutine sets isProcessing and clears it only after OnApplicationFocus reports focus again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;
using NativeShareNamespace;

public class sharecode : MonoBehaviour
{
    public Button shareBtn;
    bool isFocus = false;
    bool isProcessing = false;
    string shareMessage;

    private void Awake()
    {
        Application.runInBackground = true;
    }
    // Start is called before the first frame update
    void Start()
    {
       
        
    }

    public void copy_txt()
    {
    }
    /// <summary>
    /// The IMGUI TextEditor's SelectAll and Copy put the text on the system clipboard.
    /// </summary>
    void CopyText(string textToCopy) // use it like this: CopyText("the text that you want to copy to clipboard");
    {
        TextEditor textEditor = new TextEditor();
        textEditor.text = textToCopy;
        textEditor.SelectAll();
        textEditor.Copy();
    }

    public void sharefacebook_msg()
    {
        // Handlers that read social_link_ return silently when it is null.
        if (GlobalGameManager.social_link_ == null) return;
        shareMessage= GlobalGameManager.social_link_.shareText + GlobalGameManager.instance.GetPlayerPersonalDetails().referralCode;
       // The website goes in the u parameter and the escaped message in quote.
       Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + GlobalGameManager.social_link_.website + "&quote=" + Uri.EscapeUriString(shareMessage));
}

    public void copy_referral_msg_msg() {
        if (GlobalGameManager.social_link_ == null) return;

        shareMessage = GlobalGameManager.social_link_.shareText + GlobalGameManager.instance.GetPlayerPersonalDetails().referralCode;
       CopyText(shareMessage);
    }

    public void sharemessage_to_whatsapp()
    {
        if (GlobalGameManager.social_link_ == null) return;
        
        StartCoroutine(TakeScreenshotAndShare_whatsaap());
    }

    public IEnumerator TakeScreenshotAndShare_whatsaap()
    {
        // Waits for the end of the frame so ReadPixels reads the finished screen.
        yield return new WaitForEndOfFrame();
        Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        ss.Apply();
        shareMessage = GlobalGameManager.social_link_.shareText + GlobalGameManager.instance.GetPlayerPersonalDetails().referralCode;
        Destroy(ss); 
        // AddTarget limits the share to the app with that package name.
        new NativeShare().SetText(shareMessage).AddTarget("com.whatsapp").Share();
    }

    public void CopyText_referral_code()
    {
        TextEditor textEditor = new TextEditor();
        textEditor.text =GlobalGameManager.instance.GetPlayerPersonalDetails().referralCode;
        textEditor.SelectAll();
        textEditor.Copy();
    }
    void OnApplicationFocus(bool focus)
    {
        isFocus = focus;
    }

    public void TakeSSAndShare()
    {
        if (GlobalGameManager.social_link_ == null) return;
        shareMessage = GlobalGameManager.social_link_.shareText +GlobalGameManager.instance.GetPlayerPersonalDetails().referralCode;
        Debug.Log("refferal Code = "+shareMessage);
        // Skipped while a previous chooser is still waiting for focus.
        if (!isProcessing)
        StartCoroutine(adf());

       
    }
    
    /// <summary>
    /// Outside the editor, builds an ACTION_SEND text/plain intent with subject and text extras and
    /// starts it through a chooser from the Unity player's current activity. In the editor, only
    /// the focus wait runs.
    /// </summary>
    IEnumerator adf() {
        string shareSubject = "Invite Friends";
        isProcessing = true;
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), shareSubject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareMessage);

            AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share your referal code");
            currentActivity.Call("startActivity", chooser);
        }
        yield return new WaitUntil(() => isFocus);
        isProcessing = false;

    }
}
