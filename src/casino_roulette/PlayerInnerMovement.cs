/*
 * Moves the roulette ball from the spinning wheel to its result slot and shows the result label.
 * setRandomNumber, or in game_mode 1 STARTOFINNER, fixes rano, the index into target that picks
 * the slot, and rnoa, the number shown and saved as casinoNo. After 0.2 s setParent sends the ball
 * to target[rano] and reparents it there, while Update also steps it toward the slot whenever
 * PlayerMovement.isInnerActive is set. Once the ball sits on the slot and
 * TableScreenManager.isShowed is true, the coloured label appears and scroll-up starts once.
 * setParent_for_start returns the ball to the wheel.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace casino_roulette
{
    public class PlayerInnerMovement : MonoBehaviour
    {
        public float speed = 10f;
        /// <summary>
        /// Result slots indexed by rano; the local draw can pick 37, so at least 38 entries are
        /// needed.
        /// </summary>
        public GameObject[] target;
        Vector2 newpos, position;
        /// <summary>
        /// rano indexes target and picks the colour in One_36 games; rnoa is displayed, saved to
        /// casinoNo and picks the colour in One_12 games. The two can differ only in One_12 games.
        /// </summary>
        public int rano = 0, rnoa = 0;
        public bool isone = true;
        public static PlayerInnerMovement instance;
        /// <summary>
        /// Green, red and blue result labels, each with a child named Text that receives the
        /// number.
        /// </summary>
        public GameObject numberGreenTXT, numberRedTXT, numberBlueTXT;
        public Transform lasttarnsform;
        private int k;
        void Awake()
        {
            lasttarnsform = this.transform;
            instance = this;
        }
        /// <summary>
        /// Non-One_12 games use the received number as both slot index and label. One_12 games keep
        /// it as the label and map it to a slot index through a fixed table, e.g. rno 5 gives rano
        /// 34 and rnoa 5. A value outside the table leaves rano at whatever it held before.
        /// </summary>
        public void setRandomNumber(int rno)
        {
            Debug.Log("Responce nooo = " + rno);
            if (DataManager.Instance.GameType != DataManager.game_type.One_12)
            {
                rano = rno;
                rnoa = rno;
            }
            else
            {
                rnoa = rno;
                if (rno == 5)
                {
                    rano = 34;
                }
                else if (rno == 0)
                {
                    rano = 17;
                }
                else if (rno == 4)
                {
                    rano = 7;
                }
                else if (rno == 11)
                {
                    rano = 26;
                }
                else if (rno == 6)
                {
                    rano = 0;
                }
                else if (rno == 7)
                {
                    rano = 35;
                }
                else if (rno == 2)
                {
                    rano = 16;
                }
                else if (rno == 9)
                {
                    rano = 6;
                }
                else if (rno == 8)
                {
                    rano = 19;
                }
                else if (rno == 1)
                {
                    rano = 29;
                }
                else if (rno == 10)
                {
                    rano = 10;
                }
                else if (rno == 3)
                {
                    rano = 1;
                }
                else if (rno == 12)
                {
                    rano = 24;
                }
            }
        }

        /// <summary>
        /// Called from PlayerMovement.setIsSpin once the wheel starts slowing.
        /// </summary>
        public void STARTOFINNER()
        {

            // In game_mode 1 the slot is drawn locally from 0 to 37, since the int max is
            // exclusive, and the number shown and checked is that slot's.
            if (PlayerPrefs.GetInt("game_mode") == 1)
            {
                rano = Random.Range(0, 38);
                rnoa = rano;
            }
            // The game_mode read above has no default, so a missing key counts as 0 and the values
            // from setRandomNumber are kept. Either way rnoa is saved as casinoNo before the ball
            // moves.
            PlayerPrefs.SetInt("casinoNo", rnoa);
             
            // setParent is invoked by name, so renaming it silently stops the ball move.
            Invoke("setParent", 0.2f);
        }

        /// <summary>
        /// Starts the lerp toward target[rano] and, in the same frame, reparents the ball to that
        /// slot while keeping its world position, so it then turns with the slot.
        /// </summary>
        public void setParent()
        {
            StartCoroutine(ballAnim(this.gameObject, target[rano].transform.position, 10));

            this.transform.SetParent(target[rano].transform);
            Debug.Log("my parent " + this.transform.parent);

        }
        /// <summary>
        /// Makes the ball a child of PlayerMovement's transform again and places it at ballposition
        /// with a zero-duration DOTween move.
        /// </summary>
        public void setParent_for_start()
        {
            this.transform.SetParent(PlayerMovement.instance.transform);
            this.transform.DOMove(PlayerMovement.instance.ballposition.position, 0);
            Debug.Log("transform parent ball =  " + transform.parent.name);

        }



        void Update()
        {
            if (FindObjectOfType<PlayerMovement>().isInnerActive == true)
            {
                // Uses the fixed timestep rather than frame time, so each rendered frame moves the
                // same distance: speed 10 with the default 0.02 s gives 0.2 units per frame at any
                // frame rate.
                float step = speed * Time.fixedDeltaTime;
                newpos = target[rano].transform.position;
                transform.position = Vector2.MoveTowards(transform.position, newpos, step);
                // MoveTowards lands exactly on the target once it is within one step, so exact
                // equality is reached. The label is set again each frame while this holds.
                if (transform.position.x == newpos.x && (transform.position.y == newpos.y) && FindObjectOfType<TableScreenManager>().isShowed)
                {
                    // One_36 games pick the colour by slot index rano: 0 and 37 are green with 37
                    // shown as 00, the listed indices are red, and every other value is blue.
                    if (DataManager.Instance.GameType == DataManager.game_type.One_36)
                    {
                        switch (rano)
                        {
                            case 0:
                            case 37:
                                numberGreenTXT.SetActive(true);
                                if (rano == 37)
                                {
                                    numberGreenTXT.transform.Find("Text").GetComponent<Text>().text = "00";
                                }
                                else
                                {
                                    numberGreenTXT.transform.Find("Text").GetComponent<Text>().text = rnoa.ToString();
                                }
                                break;
                            case 1:
                            case 3:
                            case 5:
                            case 7:
                            case 9:
                            case 12:
                            case 14:
                            case 16:
                            case 18:
                            case 19:
                            case 21:
                            case 23:
                            case 25:
                            case 27:
                            case 30:
                            case 32:
                            case 34:
                            case 36:
                                numberRedTXT.SetActive(true);
                                numberRedTXT.transform.Find("Text").GetComponent<Text>().text = rnoa.ToString();
                                break;
                            case 2:
                            case 4:
                            case 6:
                            case 8:
                            case 10:
                            case 11:
                            case 13:
                            case 15:
                            case 17:
                            case 20:
                            case 22:
                            case 24:
                            case 26:
                            case 28:
                            case 29:
                            case 31:
                            case 33:
                            case 35:
                                numberBlueTXT.SetActive(true);
                                numberBlueTXT.transform.Find("Text").GetComponent<Text>().text = rnoa.ToString();
                                break;
                            default:
                                numberBlueTXT.SetActive(true);
                                numberBlueTXT.transform.Find("Text").GetComponent<Text>().text = rnoa.ToString();
                                break;
                        }
                    }
                    // One_12 games pick the colour by the displayed number rnoa: 0 and 37 are
                    // green, odd 1 to 11 are red, and everything else is blue.
                    if (DataManager.Instance.GameType == DataManager.game_type.One_12)
                    {
                        Debug.Log("case calling start" + rnoa);
                        switch (rnoa)
                        {
                            case 0:
                            case 37:
                                numberGreenTXT.SetActive(true);
                                if(rano == 37)
                                {
                                    numberGreenTXT.transform.Find("Text").GetComponent<Text>().text = "00";
                                }
                                else
                                {
                                    numberGreenTXT.transform.Find("Text").GetComponent<Text>().text = rnoa.ToString();
                                }
                                break;
                            case 1:
                            case 3:
                            case 5:
                            case 7:
                            case 9:
                            case 11:
                                Debug.Log("case calling red");
                                numberRedTXT.SetActive(true);
                                numberRedTXT.transform.Find("Text").GetComponent<Text>().text = rnoa.ToString();
                                break;
                            case 2:
                            case 4:
                            case 6:
                            case 8:
                            case 10:
                            default:
                                Debug.Log("case calling balck" + rano);
                                numberBlueTXT.SetActive(true);
                                numberBlueTXT.transform.Find("Text").GetComponent<Text>().text = rnoa.ToString();
                                break;
                        }
                    }
                    // isScrollUp is set before InvokeingScrollUp, so later frames with the ball
                    // still on the slot do not start scroll-up again.
                    if (!FindObjectOfType<TableScreenManager>().isScrollUp)
                    {
                            FindObjectOfType<TableScreenManager>().isScrollUp = true;
                        FindObjectOfType<TableScreenManager>().InvokeingScrollUp();
                    }
                }
            }
        }
        /// <summary>
        /// Reads target[rano]'s position each frame, so the ball follows the slot as the wheel
        /// turns. i rises by deltaTime / sec, so with sec 10 the loop lasts about 10 s. Each frame
        /// covers a growing share of the remaining gap until i reaches 1 and the ball lands.
        /// </summary>
        IEnumerator ballAnim(GameObject GO, Vector3 pos, float sec)
        {
            float i = 0.0f;
            float rate = 1.0f / sec;
            while (i < 1.0f)
            {
                i += rate * Time.deltaTime;
                GO.transform.position = Vector3.Lerp(GO.transform.position, target[rano].transform.position, i);
                yield return 0;
            }
        }
    }
}
