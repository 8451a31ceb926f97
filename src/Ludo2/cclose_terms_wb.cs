using Ludo2;
using UnityEngine;

namespace Ludo2
{
public class cclose_terms_wb : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// The native web view is closed first, then this overlay is hidden.
    /// </summary>
    public void closewebview()
    {
        NativeFunctionalityIntegration.SharedInstance.CloseWebView();
        gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
}
