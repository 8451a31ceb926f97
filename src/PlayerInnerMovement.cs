using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerInnerMovement : MonoBehaviour
{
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
    private void Awake()
    {
        lasttarnsform = transform;
        instance = this;
    }


    public void STARTOFINNER()
    {
        if (PlayerPrefs.GetInt("game_mode") == 1)
        {

            // The upper bound is exclusive, giving slots 0 to 37, so target needs 38 entries. With
            // no stored game_mode the default here is 0, and rano keeps its earlier value.
            rano = UnityEngine.Random.Range(0, 38);

        }
        PlayerPrefs.SetInt("casinoNo", rano);
      
        Invoke("setParent", 0.2f);
     
    }

    public void setParent()
    {
        StartCoroutine(ballAnim(this.gameObject, target[rano].transform.position, 10f));
        // Parenting to the slot makes the ball turn with the wheel once it lands.
        transform.SetParent(target[rano].transform);
        Debug.Log("my parent " + transform.parent);
    }

    public void setParent_for_start()
    {
        transform.SetParent(PlayerMovement.instance.transform);

        Debug.Log("transform parent ball =  " + transform.parent.name);
        transform.position = lasttarnsform.position;
    }

    // Update is called once per frame
    void Update()
    {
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
        while (i < 1.0f)
        {
            i += rate * Time.deltaTime;
            // Lerping from the current position by a growing factor eases the ball in; with sec 10
            // the factor reaches 1 after about ten seconds.
            GO.transform.position = Vector3.Lerp(GO.transform.position, target[rano].transform.position, i);
            yield return 0;
        }
    }
}
