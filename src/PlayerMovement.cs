/*
 * Spins the wheel at a random speed and, after five seconds, hands the ball to
 * PlayerInnerMovement. From then on the wheel slows by one unit per frame until it stops.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    /// <summary>
    /// Degrees per second. It is zero until ResetNdStart runs, so the wheel stays still before
    /// then.
    /// </summary>
    float speed;
    public bool isInnerActive;
    public static PlayerMovement instance;
    public bool isSpin = true;


    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

    } 
    public void ResetNdStart()
    {
        // The ball objects are reparented to the wheel so they turn with it until they are
        // released.
        PlayerInnerMovement.instance.setParent_for_start();
        Debug.Log("parent my = " + FindObjectOfType<TableScreenManager>().ball.transform.parent.name);

        FindObjectOfType<TableScreenManager>().ball.transform.SetParent(transform);
        Debug.Log("parent my = " + FindObjectOfType<TableScreenManager>().ball.transform.parent.name);

        FindObjectOfType<PlayerInnerMovement>().gameObject.transform.SetParent(transform);
        Debug.Log("parent my = " + FindObjectOfType<PlayerInnerMovement>().gameObject.transform.parent.name);

        // Example: speed 120 drops by 1 each frame after setIsSpin, so the wheel stops 120 frames
        // later.
        speed = Random.Range(100f, 150f);
        isSpin = true;
        Invoke("setIsSpin", 5f);
    }

    public void setIsSpin()
    {
        FindObjectOfType<PlayerInnerMovement>().STARTOFINNER();

        // isInnerActive lets PlayerInnerMovement.Update move the ball; clearing isSpin starts the
        // slowdown in Update.
        isInnerActive = true;
        isSpin = false;
    }

    public void StopWheel()
    {
        speed--;
        if (speed <= 0f)
        {
            speed = 0f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A negative angle about z; the wheel turns every frame, including at zero speed, which
        // leaves it still.
        float rotateAngle = - speed * Time.deltaTime;
        transform.Rotate(0, 0, rotateAngle);
        if (!isSpin)
        {
            if (speed > 0f)
            {
                StopWheel();
            }
        }
    }
}
