using UnityEngine;

public class setcamerafor_scene_ : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Needs a Canvas on this object and a camera tagged MainCamera, otherwise worldCamera is
        // left null.
        Canvas canvas = GetComponent<Canvas>();
        canvas.worldCamera = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
