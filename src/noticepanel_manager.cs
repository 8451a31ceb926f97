using UnityEngine;
using UnityEngine.UI;

public class noticepanel_manager : MonoBehaviour
{
    public Text notice_txt;
    // Start is called before the first frame update
    void Start()
    {
        
       
        Debug.LogError("globalgamemanager notice = "+ GlobalGameManager.instance.notice_text);
        // A null or empty notice leaves whatever text the label already holds.
        if (!string.IsNullOrEmpty(GlobalGameManager.instance.notice_text))
        {
            notice_txt.text = GlobalGameManager.instance.notice_text;
            
        }
            
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
