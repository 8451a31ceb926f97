/*
 * Spins a UI wheel to a preset result sector and then shows that result. ReStartWheel takes a
 * 1-based result number, turns it into an index into the sector angle table, the label colors and
 * the bet transforms, and arms a four-second eased spin that Update drives frame by frame. When
 * the spin ends, Update shows the multiplier label, hides it after three seconds and clears the
 * manager's rotation flag. speed then works as a countdown: while it stays above zero, each frame
 * spawns a win effect on the chosen bet slot and lowers speed by two.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Dream_Catcher_wheel_rotation : MonoBehaviour
{
    public float speed;
    public bool isSpin;
    private float _currentLerpRotationTime = 0;
    private float _currentLerpRotationTime_second = 0;
    private float spd;
    /// <summary>
    /// Assigned in Awake so other scripts can reach the wheel.
    /// </summary>
    public static Dream_Catcher_wheel_rotation instance;
    /// <summary>
    /// Set in Start to this object, so ReStartWheel must not run before Start.
    /// </summary>
    private GameObject Circle;
    public GameObject text_anim;
    public Text text_msg;
    public GameObject inner_wheel_for_16_luck_card;  
    public Sprite spade;
    public Sprite heard;
    public Sprite dimond;
    public Sprite club;
    public Image img_msg_random;
    /// <summary>
    /// Indexed by rno, so it needs an entry for each of the six sectors.
    /// </summary>
    public Color[] colors;
    float[] _sectorsAngles;
    float[] second_angles;
    float _finalAngle;
    float _finalAngle_second;
    float third_second;
    float _startAngle;
    float _startAngle_second;
    public int rno;
    public int second_no;
    public int third_no;
    public Text winner_text;

    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        Circle = this.gameObject;
    }
    public void ReStartWheel(int no)
    {
        Debug.Log("reastrt wheel calling ");
        Dreamcatcher_gamemanager.Instance.start_rotation_sound();
        // speed is the frame countdown for the result block in Update: 60 lowered by 2 per frame
        // gives 30 frames.
        speed = 60;
        Dreamcatcher_gamemanager.Instance.start_wheel_rotaion = true;
        text_msg.gameObject.SetActive(true);
        // no is 1-based, so valid inputs are 1 to 6, matching the six angles below; for example,
        // no = 4 gives rno 3.
        rno = no - 1;
        Debug.LogError("winning number = " + rno);
        _sectorsAngles = new float[] { 0,6.42f, 19.84f,99,165.7f, 226.5f };
        int fullCircles = 4;
       
        var sectorAngle = _sectorsAngles[rno];
        Debug.LogError("finded level = " + sectorAngle);
        Circle.transform.DORotate(new Vector3(0f, 0f, 0), 0, RotateMode.Fast);
        // Four extra turns before landing: for rno 3, 4 * 360 + 99 = 1539 degrees.
        _finalAngle = fullCircles * 360 + sectorAngle;
        isSpin = true;
        _currentLerpRotationTime = 0;
        // Backup stop after four seconds, the same length as LerpRotationTime in Update. If this
        // runs before Update sees the timer pass four seconds, Update's completion branch is
        // skipped and only the speed-driven block shows the result.
        Invoke("setIsSpin", 4);
        Debug.LogError("final engle to mpve= " + _finalAngle);
    }
    public void setIsSpin()
    {
        isSpin = false;
    }
    void Update()
    {

        if (isSpin)
        {
            float LerpRotationTime = 4;
            _currentLerpRotationTime += Time.deltaTime;
            if (_currentLerpRotationTime > LerpRotationTime || Circle.transform.eulerAngles.z == _finalAngle)
            {
                Dreamcatcher_gamemanager.Instance.start_rotation_sound();
                // Clamping the timer makes t equal 1 below, so this frame puts the wheel exactly
                // at _finalAngle.
                _currentLerpRotationTime = LerpRotationTime;
                isSpin = false;
                // The next spin's lerp starts from the landed sector angle, for example 1539 % 360
                // = 99.
                _startAngle = _finalAngle % 360;

                text_anim.GetComponent<Image>().color = colors[rno];
                text_anim.gameObject.SetActive(true);
                // Maps the sector index to its multiplier label: indexes 0 to 5 show 1, 2, 5, 10,
                // 20 and 40.
                if (rno == 0)
                {
                    text_anim.transform.Find("Text").GetComponent<Text>().text = "1";
                }
                else if (rno == 1)
                {
                    text_anim.transform.Find("Text").GetComponent<Text>().text = "2";
                }
                else if (rno == 2)
                {
                    text_anim.transform.Find("Text").GetComponent<Text>().text = "5";
                }
                else if (rno == 3)
                {
                    text_anim.transform.Find("Text").GetComponent<Text>().text = "10";
                }
                
                else if (rno == 4)
                {
                    text_anim.transform.Find("Text").GetComponent<Text>().text = "20";
                }
                else if (rno == 5)
                {
                    text_anim.transform.Find("Text").GetComponent<Text>().text = "40";
                }               
                
                
                StartCoroutine(hide_number_animation());
                text_msg.gameObject.SetActive(false);
                Dreamcatcher_gamemanager.Instance.start_wheel_rotaion = false;
                stop_wheel_and_bets();
            }
            var t = _currentLerpRotationTime / LerpRotationTime;
            // Smootherstep 6t^5 - 15t^4 + 10t^3 eases in and out: t = 0.5 stays 0.5, and t = 0.25
            // becomes about 0.10.
            t = t * t * t * (t * (6f * t - 15f) + 10f);
            var angle = Mathf.Lerp(_startAngle, _finalAngle, t);
            Circle.transform.eulerAngles = new Vector3(0, 0, angle);
        }
        // Runs on the frame isSpin turns false and on each later frame until StopWheel has drained
        // speed to zero.
        if (!isSpin && speed > 0)
        {           

            text_anim.gameObject.SetActive(true);
            text_anim.GetComponent<Image>().color = colors[rno];
            text_anim.gameObject.SetActive(true);
            if (rno == 0)
            {
                text_anim.transform.Find("Text").GetComponent<Text>().text = "1";
            }
            else if (rno == 1)
            {

                text_anim.transform.Find("Text").GetComponent<Text>().text = "2";
            }
            else if (rno == 2)
            {

                text_anim.transform.Find("Text").GetComponent<Text>().text = "5";
            }
            else if (rno == 3)
            {

                text_anim.transform.Find("Text").GetComponent<Text>().text = "10";
            }
            
            else if (rno == 4)
            {

                text_anim.transform.Find("Text").GetComponent<Text>().text = "20";
            }
             else if (rno == 5)
            {

                text_anim.transform.Find("Text").GetComponent<Text>().text = "40";
            }
            // One win effect per countdown frame, each parented to the bet transform for rno and
            // destroyed after three seconds.
            GameObject win = Instantiate(Dreamcatcher_gamemanager.instance.Win_Gameobject, Dreamcatcher_gamemanager.instance.type_bets_transform[rno]);
            win.GetComponent<AnimatableObject>().Animate(true);
            Destroy(win, 3);
            StartCoroutine(hide_number_animation());
            StopWheel();
        }       
    }
    
    /// <summary>
    /// Each call hides the shared label three seconds after it starts, even if a newer result has
    /// been shown since.
    /// </summary>
    IEnumerator hide_number_animation()
    {
        yield return new WaitForSeconds(3);
        text_anim.gameObject.SetActive(false);
    }
    private void stop_wheel_and_bets()
    {
        // Silences the spin sound once the wheel has landed.
        Dreamcatcher_gamemanager.Instance.stop_rotation_sound();
        StartCoroutine(loadrefresh_scene());
    }
    IEnumerator loadrefresh_scene()
    {
        yield return new WaitForSeconds(0);
    }
    public void StopWheel()
    {
        // Called once per result frame. The clamp stops speed at zero, which ends the result block
        // in Update.
        speed = speed - 2;
        if (speed <= 0)
        {
            speed = 0;
        }
    }
}
