using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class destroy_after_time : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(destroy());
    }
    /// <summary>
    /// Quits the whole application three seconds after Start; no object is destroyed.
    /// </summary>
    public IEnumerator destroy()
    {
        yield return new WaitForSeconds(3f);
        Application.Quit();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
