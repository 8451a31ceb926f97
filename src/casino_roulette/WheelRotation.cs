/*
 * Spins the wheel about z at speed degrees per second. ReStartWheel picks a speed from 130 to 191,
 * and once isSpin is false each frame takes 2 off until 0; a speed of 160 stops after about 80
 * frames.
 */
using UnityEngine;
namespace casino_roulette
{
    public class WheelRotation : MonoBehaviour
    {
        public float speed;
        public bool isSpin = true;

        float spd;

        // Start is called before the first frame update
        void Start()
        {

        }
        public void ReStartWheel()
        {
            speed = Random.Range(130f, 191f);
            isSpin = true;
            Invoke("setIsSpin", 8f);
        }
        public void setIsSpin()
        {

        }

        // Update is called once per frame
        void Update()
        {
            transform.Rotate(0, 0, speed * Time.deltaTime);
            if (!isSpin && speed > 0)
            {
                StopWheel();
            }
        }
        public void StopWheel()
        {
            speed -= 2f;
            if (speed <= 0)
            {
                speed = 0;
            }
        }
    }
}
