using UnityEngine;

namespace casino_roulette
{
    public class ImageRotaion : MonoBehaviour
    {
        public float speed = 50000f;
        public bool isSpin = true;
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            // A negative z angle turns clockwise. Speed is in degrees per second, whatever the
            // frame rate.
            this.transform.Rotate(0f, 0f, -speed * Time.deltaTime);
        }
    }
}
