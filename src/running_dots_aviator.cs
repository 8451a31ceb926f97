using UnityEngine;

/// <summary>
/// Both callbacks are empty, so attaching this adds no behaviour.
/// </summary>
public class running_dots_aviator : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
