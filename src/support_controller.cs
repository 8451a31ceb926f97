using UnityEngine;
using UnityEngine.UI;

public class support_controller : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void onclickonwhatsaap()
    {
        // Contact links come from GlobalGameManager.social_link_.
        if (GlobalGameManager.social_link_ == null) return;
        Application.OpenURL(GlobalGameManager.social_link_.whatsaap_url);
    }
    public void onclickmail()
    {
        // A mailto link opens the device's default mail app.
        Application.OpenURL("mailto:" + "support@cardhelpdesk.example");
    }
    public void onclickonYoutube()
    {
        if (GlobalGameManager.social_link_ == null) return;
        Application.OpenURL(GlobalGameManager.social_link_.youtube_url);
    }
    public void onclickTelegram()
    {
        if (GlobalGameManager.social_link_ == null) return;
        Application.OpenURL(GlobalGameManager.social_link_.telegram_url);
    }

    public void copy_txt()
    {
        CopyText("support@cardhelpdesk.example");
    }
    /// <summary>
    /// TextEditor.Copy writes the selected text to the system clipboard.
    /// </summary>
    void CopyText(string textToCopy) // use it like this: CopyText("the text that you want to copy to clipboard");
    {
        TextEditor textEditor = new TextEditor();
        textEditor.text = textToCopy;
        textEditor.SelectAll();
        textEditor.Copy();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
