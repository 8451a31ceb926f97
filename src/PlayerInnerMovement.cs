/*
 * Moves the roulette ball from the spinning wheel into its result slot and shows the result.
 * STARTOFINNER picks or keeps the slot index and saves it. Shortly after, the ball is reparented
 * to that slot so it turns with the wheel, while a coroutine and Update pull it in. Once it
 * arrives, Update lights a green, red or blue number label and tells the table, one time only, to
 * scroll up. setParent_for_start puts the ball back on the wheel at the position it had at load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerInnerMovement : MonoBehaviour
{
    /// <summary>
    /// Indexed by rano, so it needs entries for 0 through 37.
    /// </summary>
    public GameObject[] target;
    public float speed = 10f;
    private Vector2 newpos;
    private Vector2 position;
    public int rano;
    public int rnoa;
    int k;
    public static PlayerInnerMovement instance;
    public GameObject numberGreenTXT;
    public GameObject numberRedTXT;
    public GameObject numberBlueTXT;
    public bool isone = true;

    public Transform lasttarnsform;
    /// <summary>
    /// Captured in Awake and restored by setParent_for_start.
    /// </summary>
    private Vector3 startPosition;
    private void Awake()
    {
        lasttarnsform = transform;
        startPosition = transform.position;
        instance = this;
    }


    public void STARTOFINNER()
    {
        if (PlayerPrefs.GetInt("game_mode") == 1)
        {

            // Random.Range with int bounds excludes the upper bound, so rano is 0..37. Outside
            // mode 1, rano keeps whatever value was assigned to it earlier.
            rano = UnityEngine.Random.Range(0, 38);

        }
        PlayerPrefs.SetInt("casinoNo", rano);
      
        // Invoke calls setParent by name after 0.2 seconds, so renaming that method breaks this
        // call.
        Invoke("setParent", 0.2f);
     
    }

    public void setParent()
    {
        StartCoroutine(ballAnim(this.gameObject, target[rano].transform.position, 10f));
        // Parenting to the slot makes the ball rotate with the wheel while it moves in.
        transform.SetParent(target[rano].transform);
        Debug.Log("my parent " + transform.parent);
    }

    public void setParent_for_start()
    {
        transform.SetParent(PlayerMovement.instance.transform);

        Debug.Log("transform parent ball =  " + transform.parent.name);
        transform.position = startPosition;
    }

    // Once the wheel lets the ball go it runs to its slot; there it shows the number and, once a spin,
    // starts the table's scroll-up, which settles the round.
    void Update()
    {
        if (FindObjectOfType<PlayerMovement>().isInnerActive)
        {
            // fixedDeltaTime is used inside Update, so each frame moves the same distance whatever
            // the frame rate: speed 10 with the default 0.02 gives 0.2 units per frame.
            transform.position = Vector2.MoveTowards(transform.position, target[rano].transform.position, speed * Time.fixedDeltaTime);
            // Exact equality holds because MoveTowards lands exactly on the target once it is
            // within one step.
            if ((Vector2)transform.position == (Vector2)target[rano].transform.position && FindObjectOfType<TableScreenManager>().isShowed)
            {
                // Examples: 0 and 37 pick the green label, 12 is in the array and picks red, and 2
                // falls through to blue.
                GameObject label = rano == 0 || rano == 37 ? numberGreenTXT : System.Array.IndexOf(new[] { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 }, rano) >= 0 ? numberRedTXT : numberBlueTXT;
                label.SetActive(true);
                // Slot 37 is displayed as "00".
                label.transform.Find("Text").GetComponent<Text>().text = rano == 37 ? "00" : rano.ToString();
                // Update keeps running at the slot every frame; the flag makes the scroll-up start
                // only once.
                if (!FindObjectOfType<TableScreenManager>().isScrollUp)
                {
                    FindObjectOfType<TableScreenManager>().isScrollUp = true;
                    FindObjectOfType<TableScreenManager>().InvokeingScrollUp();
                }
            }
        }
    }


    IEnumerator disable_all_message()
    {
        yield return new WaitForSeconds(3f);
        Debug.Log("end disable all messgae");
        numberGreenTXT.SetActive(false);
        numberRedTXT.SetActive(false);
        numberBlueTXT.SetActive(false);
    }

    IEnumerator ballAnim(GameObject GO, Vector3 pos, float sec)
    {
        float i = 0.0f;
        float rate = 1.0f / sec;
        // i grows by deltaTime / sec each frame, so with sec 10 the loop lasts about ten seconds.
        // Lerping from the current position by a growing fraction makes the ball ease into the
        // slot.
        while (i < 1.0f)
        {
            i += rate * Time.deltaTime;
            GO.transform.position = Vector3.Lerp(GO.transform.position, target[rano].transform.position, i);
            yield return 0;
        }
    }
}
