/*
 * Hides its own GameObject 1.5 seconds after being shown. Update sets isOn while the object is
 * active, and the coroutine clears the flag, waits, then deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace casino_roulette
{
    public class HideImageItSelf : MonoBehaviour
    {
        // Update is called once per frame
        public bool isOn;
        void Update()
        {
            if (transform.gameObject.active)
            {
                isOn = true;
            }

            if (isOn)
            {
                StartCoroutine(myCo());
            }
        }
        IEnumerator myCo()
        {
            isOn = false;
            yield return new WaitForSeconds(1.5f);
            this.transform.gameObject.SetActive(false);
        }
    }
}
