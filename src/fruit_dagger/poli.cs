using UnityEngine;

namespace fruit_dagger
{
public class poli : MonoBehaviour
{
    public string url = "";
    public void PolUrl()
    {
            // Opens the url set on this component with the platform's default handler.
            Application.OpenURL(url);
         
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
}
