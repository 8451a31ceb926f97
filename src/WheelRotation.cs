/*
 * Spins a wheel to a chosen sector: ReStartWheel sets a target five full turns past that sector's
 * angle, and Update eases the z rotation there over four seconds on a smootherstep curve, with a
 * four-second Invoke as a backstop. When the spin ends it shows the result number, clears the
 * shared rotation flag and stops the sound. After that, Update keeps showing the number while
 * StopWheel lowers speed from 60 by 2 per frame until it reaches 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WheelRotation : MonoBehaviour
{
    private float _currentLerpRotationTime;
    private float _currentLerpRotationTime_second;
    public float speed;
    public bool isSpin;
    float spd;
    public static WheelRotation instance;
    GameObject Circle;
    public Text text_anim, text_msg;

    public GameObject inner_wheel_for_16_luck_card;
    public Sprite spade, heard, dimond, club;
    public Image img_msg_random;
    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        Circle = this.gameObject;
    }

    private float[] _sectorsAngles;
    private float[] second_angles;
    private float _finalAngle;
    private float _finalAngle_second;
    private float third_second;
    private float _startAngle;
    private float _startAngle_second;
    public int rno;
    public int second_no;
    public int third_no;
    

    public Text winner_text;
    public void ReStartWheel(int no)
    {
        Debug.Log("reastrt wheel calling ");
        spin_gamemanager_all.Instance.start_rotation_sound();
        speed = 60f;
        spin_gamemanager_all.Instance.start_wheel_rotaion = true;
        text_msg.gameObject.SetActive(true);
         rno = no;
        // Example: no = 0 picks -144, so _finalAngle = -(1800 - 144) = -1656; when the spin ends,
        // _startAngle becomes -1656 % 360 = -216, which is where the next spin starts.
        _sectorsAngles = new float[] { -144f, -36f, -108f, -180f, -252f, -360f, -72f, -324f, -216f, -288f };
        int fullcircles = 5;
        float finalAngle = _sectorsAngles[no];
        _finalAngle = -(fullcircles * 360 + finalAngle);
      



        isSpin = true;
        _currentLerpRotationTime = 0f;
        // Cancelling first keeps a backstop left over from an earlier spin from ending this one
        // early.
        CancelInvoke("setIsSpin");
        Invoke("setIsSpin", 4f);
    }

    public void setIsSpin()
    {
        // Pushes the spin to its end so the next Update runs the normal finish.
        _currentLerpRotationTime = 4f;
    }
    void Update()
    {
        if (isSpin)
        {
            float totalTime = 4f;
            _currentLerpRotationTime += Time.deltaTime;
            if (_currentLerpRotationTime > totalTime || Circle.transform.eulerAngles.z == _finalAngle)
            {
                spin_gamemanager_all.Instance.start_rotation_sound();
                // Clamping to totalTime makes t equal 1 below, so this same frame still sets the
                // rotation exactly to _finalAngle.
                _currentLerpRotationTime = totalTime;
                isSpin = false;
                _startAngle = _finalAngle % 360;

                text_anim.gameObject.SetActive(true);
                text_anim.text = rno.ToString();
                StartCoroutine(hide_number_animation());
                text_msg.gameObject.SetActive(false);
                spin_gamemanager_all.Instance.start_wheel_rotaion = false;

                stop_wheel_and_bets();
            }
            float t = _currentLerpRotationTime / totalTime;
            // This is 6t^5 - 15t^4 + 10t^3, which starts and ends at zero speed; for example t =
            // 0.5 gives 0.5.
            t = t * t * t * (t * (6f * t - 15f) + 10f);
            float angle = Mathf.Lerp(_startAngle ,  _finalAngle, t);
            Circle.transform.eulerAngles = new Vector3(0, 0, angle);
        }
        if (!isSpin)
        {
            // Runs on each frame after a spin: starting from speed 60 it lasts 30 frames, and each
            // frame re-shows the text and starts a new three-second hide coroutine.
            if (speed > 0)
            {
                text_anim.gameObject.SetActive(true);
                text_anim.text = rno.ToString();
                StartCoroutine(hide_number_animation());
                StopWheel();
            }
        }

    }

    IEnumerator hide_number_animation()
    {
        yield return new WaitForSeconds(3);
        text_anim.gameObject.SetActive(false);
    }

    void stop_wheel_and_bets()
    {
        spin_gamemanager_all.Instance.stop_rotation_sound();
        StartCoroutine(loadrefresh_scene());
    }
    IEnumerator loadrefresh_scene()
    {
        yield return new WaitForSeconds(0);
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
