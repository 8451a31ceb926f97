/*
 * Spins the wheel about its z axis by speed degrees per second each frame. ResetNdStart reparents
 * the table's ball and the inner ball to the wheel and picks a speed from 100 to 150. After 5 s
 * setIsSpin starts the inner ball phase and clears isSpin. From then on Update calls StopWheel,
 * which takes 1 off speed each frame and clamps it at 0.
 */
using casino_roulette;
using UnityEngine;

namespace casino_roulette
{
    public class PlayerMovement : MonoBehaviour
    {
        float speed;
        public bool isSpin = true, isInnerActive;
        public Transform ballposition;
        public static PlayerMovement instance;
        void Awake()
        {
            instance = this;
        }
        void Start()
        {

        }

        public void ResetNdStart()
        {
            PlayerInnerMovement.instance.setParent_for_start();

            Debug.Log("parent my = " + FindObjectOfType<TableScreenManager>().ball.transform.parent.name);
            FindObjectOfType<TableScreenManager>().ball.transform.SetParent(this.transform);
            Debug.Log("parent my = " + FindObjectOfType<TableScreenManager>().ball.transform.parent.name);
            FindObjectOfType<PlayerInnerMovement>().transform.SetParent(this.transform);
            Debug.Log("parent my = " + FindObjectOfType<PlayerInnerMovement>().transform.parent.name);




            speed = Random.Range(100f, 150f);
            isSpin = true;
            Invoke("setIsSpin", 5f);
        }

        public void setIsSpin()
        {
            FindObjectOfType<PlayerInnerMovement>().STARTOFINNER();
            isInnerActive = true;
            isSpin = false;
        }


        // Update is called once per frame
        void Update()
        {
            float step = (-speed) * Time.deltaTime;

            transform.Rotate(0, 0, step);

            if (isSpin == false && speed > 0)
            {
                StopWheel();
            }
        }

        public void StopWheel()
        {
            // The slowdown is per frame, not per second: a speed of 120 stops after 120 frames,
            // about 2 s at 60 fps.
            speed--;
            if (speed <= 0)
            {
                speed = 0;
            }
        }




    }
}
