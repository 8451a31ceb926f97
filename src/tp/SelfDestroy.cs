/*
 * Makes the object's 2D physics body kinematic on start, then destroys the object 1.8 seconds
 * later if it is still active.
 */
using UnityEngine;

namespace tp
{
    public class SelfDestroy : MonoBehaviour
    {
        private Rigidbody2D rb;
        // Start is called before the first frame update
        void Start()
        {
            rb = GetComponent<Rigidbody2D>();
            rb.isKinematic = true;
            Invoke("Self_Destroy", 1.8f);
        }
        public void Self_Destroy()
        {
            if (this.gameObject.active == true)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
