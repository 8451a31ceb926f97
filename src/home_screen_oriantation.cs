using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every Unity callback here is empty, so attaching it changes nothing.
/// </summary>
public class home_screen_oriantation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    private void OnEnable()
    {
    }

    void Update()
    {
        
    }
}
