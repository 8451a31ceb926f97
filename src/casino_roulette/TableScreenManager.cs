/*
 * Drives the roulette table scene: it sets bet totals and the coin window for the current
 * game_mode, shows the last five results, and runs each spin as a timed sequence. A spin starts
 * through spinWinButton or WheelPlayOnline, which reset the ball and wheel and repeat ScrollGODown
 * every 0.04 seconds to enlarge the wheel. InvokeingScrollUp later waits 2 seconds and repeats
 * ScrollGOUP to shrink it, and the last shrink tick settles the round through WinnerWinManager and
 * slows the wheel. isScrollUp is false while a spin runs, which blocks Escape handling in Update,
 * and other panels are switched by handlers that take a small integer code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SocketIO_tp;


namespace casino_roulette
{
    public class TableScreenManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake so other scripts and this class's own coroutines can reach the active
        /// table; the most recently awakened instance wins.
        /// </summary>
        public static TableScreenManager instance;
        /// <summary>
        /// Added to or subtracted from the wheel's local scale once per ScrollGODown or ScrollGOUP
        /// tick; z is zero, so only x and y change, y slightly less than x.
        /// </summary>
        public Vector3 wheel_scale = new Vector3(0.01f, 0.009f);
        public bool isReachedDown;

        public GameObject[] CoinWindows;

        public GameObject spinButton;
        public GameObject secondButton;
        public GameObject LoadingPanel;
        public GameObject checkinternet;

        /// <summary>
        /// coinTxt shows the chosen chip value and TotalBetAmtTxt the running sum kept under the
        /// totalbetamount PlayerPrefs key.
        /// </summary>
        public Text coinTxt, TotalBetAmtTxt, secondTxt;
        public GameObject CoinLoseMoveTarget;
        public GameObject WinCoinTarget;
        public InputField BetCoinInptTXT;
        public GameObject losscoinGenrateTarget;
        public ScrollRect scrollbar;
        /// <summary>
        /// True while no spin is running; Update reacts to Escape only when it is true.
        /// </summary>
        public bool isScrollUp = true;

        //wheel object
        public GameObject Wheel_object;

        //Ball Setting
        public GameObject ball;
        /// <summary>
        /// The ball's resting parent; setBallAt1stPosition puts the ball back under it.
        /// </summary>
        public GameObject oldParent;

        public GameObject selectBetAMTWin;

        //Permanent Canvas
        public GameObject MainCanvas;
        public GameObject spinCanvas;
        public GameObject fisrstPosition;

        public GameObject closemainActivity;
        public GameObject settingCanvas, confirmationCanvas;
        public GameObject spinMainWin, spinExitConfirmationWin;

        public GameObject buycoinWin;

        public Image wheel_inner_image;
        public Sprite one_12;
        public Sprite one_36;
        public GameObject userCarret;

        /// <summary>
        /// Labels for the last five results, lf1 the newest and lf5 the oldest, filled by setlf.
        /// </summary>
        public Text lf1, lf2, lf3, lf4, lf5;
        public GameObject gb;

        /// <summary>
        /// Set true when a spin starts and false when CloseNumberTXT hides the result labels.
        /// </summary>
        public bool isShowed;
        private void Awake()
        {
            instance = this;
            isScrollUp = true;

            // Cleared before any Start runs; ScrollGODown sets it true again at the next spin.
            DataManager.Instance.start_wheel_rotaion = false;
        }

        /// <summary>
        /// Shows the last five entries of a comma separated result history, newest in lf1. Each
        /// entry is parsed and colored first and texts are assigned only afterwards, so a list
        /// shorter than five or an entry that is not an integer throws into the empty catch,
        /// leaving any colors already set and every text unchanged. Example: "3,0,17,32,8,12" gives
        /// lf1 12 red, lf2 8 white, lf3 32 red, lf4 17 white, lf5 0 green.
        /// </summary>
        public void setlf(string lf)
        {
            try
            {
                Debug.Log("caling xxx");
                string[] a = lf.Split(',');
                int one1 = System.Convert.ToInt32(a[a.Length - 1]);
                sett_data(one1, lf1);


                int two1 = System.Convert.ToInt32(a[a.Length - 2]);
                sett_data(two1, lf2);


                int three1 = System.Convert.ToInt32(a[a.Length - 3]);
                sett_data(three1, lf3);


                int four1 = System.Convert.ToInt32(a[a.Length - 4]);
                sett_data(four1, lf4);


                int five1 = System.Convert.ToInt32(a[a.Length - 5]);
                sett_data(five1, lf5);


                lf1.text = a[a.Length - 1];

                lf2.text = a[a.Length - 2];

                lf3.text = a[a.Length - 3];

                lf4.text = a[a.Length - 4];

                lf5.text = a[a.Length - 5];


            }
            catch { }
        }
        /// <summary>
        /// The listed numbers are the red pockets of a standard roulette wheel and 0 is green; any
        /// other value, including numbers outside 0 to 36, is white.
        /// </summary>
        public void sett_data(int one1, Text txt)
        {
            switch (one1)
            {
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
                    txt.color = Color.red;
                    break;
                case 0:
                    txt.color = Color.green;
                    break;
                default:
                    txt.color = Color.white;
                    break;
            }
        }
        // Start is called before the first frame update
        void Start()
        {
            // One_12 gets its own inner wheel sprite and every other game type gets the one_36
            // sprite.
            if (DataManager.Instance.GameType == DataManager.game_type.One_12)
            {
                wheel_inner_image.sprite = one_12;
            }
            else
            {
                wheel_inner_image.sprite = one_36;
            }
            // The chip value is reset to 100 and the running total to 0 on every table load, so
            // the GetInt defaults on the next two lines never apply.
            PlayerPrefs.SetInt("mybetamount", 100);
            PlayerPrefs.SetInt("totalbetamount", 0);
            coinTxt.text = PlayerPrefs.GetInt("mybetamount", 1).ToString();
            TotalBetAmtTxt.text = PlayerPrefs.GetInt("totalbetamount", 0).ToString();
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            // game_mode 1, also the default when the key is missing, shows the spin button and the
            // first coin window with the silvercoin balance (5000 if unset); other modes hide the
            // spin button and show the second coin window.
            if (PlayerPrefs.GetInt("game_mode", 1) == 1)
            {
                userCarret.SetActive(false);
                spinButton.SetActive(true);
                secondButton.SetActive(false);
                CoinWindows[0].SetActive(true);
                CoinWindows[1].SetActive(false);
                CoinWindows[0].transform.Find("Text").GetComponent<Text>().text = PlayerPrefs.GetInt("silvercoin", 5000).ToString();
            }
            else
            {
                spinButton.SetActive(false);
                CoinWindows[0].SetActive(false);
                CoinWindows[1].SetActive(true);
            }

            DataManager.Instance.start_wheel_rotaion = false;

            // Destroys chip objects still listed in MakeBet; the list itself is not emptied here.
            foreach (var item in MakeBet.instance.Addedlist)
            {
                GameObject.Destroy(item);
            }
            // Flashes the Startbetting panel for 2 seconds.
            StartCoroutine(start_betting_stop_betting_destroy(Startbetting));

            // Fills the history labels from the results DataManager holds.
            setlf(DataManager.Instance.lastfive);
        }

        /// <summary>
        /// Stored in PlayerPrefs under TotalBet, so the value survives scene loads and app
        /// restarts.
        /// </summary>
        public int TotalBet
        {
            get
            {
                return PlayerPrefs.GetInt("TotalBet", 0);
            }
            set
            {
                PlayerPrefs.SetInt("TotalBet", value);
            }
        }

        /// <summary>
        /// Stored the same way under the TotalWinAmu key.
        /// </summary>
        public int TotalWinAmu
        {
            get
            {
                return PlayerPrefs.GetInt("TotalWinAmu", 0);
            }
            set
            {
                PlayerPrefs.SetInt("TotalWinAmu", value);
            }
        }

        /// <summary>
        /// Reparents the ball only when something else has become its parent. Position is set
        /// first, and assigning transform.parent keeps world position, so the ball ends at
        /// fisrstPosition.
        /// </summary>
        public void setBallAt1stPosition()
        {
            if (ball.transform.parent != oldParent.transform)
            {
                ball.transform.position = fisrstPosition.transform.position;
                ball.transform.parent = oldParent.transform;
            }
        }

        void Update()
        {
            // With the spin window hidden, Escape toggles closemainActivity; with it shown, Escape
            // opens the exit confirmation instead.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (isScrollUp)
                {
                    if (!closemainActivity.active && !spinMainWin.active)
                    {
                        closemainActivity.SetActive(true);
                    }
                    else if (!spinMainWin.active)
                    {
                        closemainActivity.SetActive(false);
                    }
                    if (spinMainWin.active)
                    {
                        spinExitConfirmationWin.SetActive(true);
                    }
                }
            }


            // Checked every frame, so the no-internet panel follows connectivity changes.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                checkinternet.SetActive(true);
            }
            else
            {
                checkinternet.SetActive(false);
            }

        }

        /// <summary>
        /// Code 1 opens the buy coin window, 2 closes it, any other code does nothing.
        /// </summary>
        public void buyCoinWinButton(int i)
        {
            if (i == 1)
            {
                buycoinWin.SetActive(true);
            }
            if (i == 2)
            {
                buycoinWin.SetActive(false);
            }
        }
        /// <summary>
        /// Codes 1 and 2 open and close the bet amount window; other codes do nothing.
        /// </summary>
        public void BetSelectionWinClick(int i)
        {
            switch (i)
            {

                case 1:
                    selectBetAMTWin.SetActive(true);
                    break;
                case 2:
                    selectBetAMTWin.SetActive(false);
                    break;
                case 3:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Starts the shrink phase: after 2 seconds the result labels are cleared and ScrollGOUP
        /// begins repeating every 0.04 seconds.
        /// </summary>
        public void InvokeingScrollUp()
        {
            Invoke("CloseNumberTXT", 2f);
            InvokeRepeating("ScrollGOUP", 2f, 0.04f);
        }
        /// <summary>
        /// Hides and empties whichever of PlayerInnerMovement's blue, green and red number labels
        /// are showing.
        /// </summary>
        public void CloseNumberTXT()
        {
            isShowed = false;
            if (FindObjectOfType<PlayerInnerMovement>().numberBlueTXT.active)
            {
                FindObjectOfType<PlayerInnerMovement>().numberBlueTXT.SetActive(false);
                FindObjectOfType<PlayerInnerMovement>().numberBlueTXT.transform.Find("Text").GetComponent<Text>().text = "";
            }
            if (FindObjectOfType<PlayerInnerMovement>().numberGreenTXT.active)
            {
                FindObjectOfType<PlayerInnerMovement>().numberGreenTXT.SetActive(false);
                FindObjectOfType<PlayerInnerMovement>().numberGreenTXT.transform.Find("Text").GetComponent<Text>().text = "";
            }
            if (FindObjectOfType<PlayerInnerMovement>().numberRedTXT.active)
            {
                FindObjectOfType<PlayerInnerMovement>().numberRedTXT.SetActive(false);
                FindObjectOfType<PlayerInnerMovement>().numberRedTXT.transform.Find("Text").GetComponent<Text>().text = "";
            }
        }

        /// <summary>
        /// Stores the new running total and shows it.
        /// </summary>
        public void totalamount_(int amount)
        {
            PlayerPrefs.SetInt("totalbetamount", amount);
            TotalBetAmtTxt.text = amount.ToString();
        }
        /// <summary>
        /// MakeBet.Addedlist and amountlist are used as parallel lists whose last entries belong to
        /// the same chip, so the chip object is destroyed, its amount taken off totalbetamount and
        /// both entries removed. Example: a total of 300 with a last chip of 100 becomes 200.
        /// amountlist must hold at least one entry whenever Addedlist does.
        /// </summary>
        public void UndoButton()
        {
            if (FindObjectOfType<MakeBet>().Addedlist.Count >= 1)
            {
                var obje = FindObjectOfType<MakeBet>().Addedlist[FindObjectOfType<MakeBet>().Addedlist.Count - 1];

                FindObjectOfType<MakeBet>().Addedlist.RemoveAt(FindObjectOfType<MakeBet>().Addedlist.Count - 1);

                Destroy(obje);

                var old_amount = FindObjectOfType<MakeBet>().amountlist[FindObjectOfType<MakeBet>().amountlist.Count - 1];
                var tool_chipsum = PlayerPrefs.GetInt("totalbetamount");

                PlayerPrefs.SetInt("totalbetamount", tool_chipsum - old_amount);

                FindObjectOfType<MakeBet>().amountlist.RemoveAt(FindObjectOfType<MakeBet>().amountlist.Count - 1);
                TotalBetAmtTxt.text = PlayerPrefs.GetInt("totalbetamount").ToString();
            }
        }

        /// <summary>
        /// Banners shown briefly through start_betting_stop_betting_destroy; Startbetting is
        /// flashed at load and after each round.
        /// </summary>
        public GameObject Startbetting, Stopbetting;
        /// <summary>
        /// Readies the next round: marks the wheel as not rotating, flashes Startbetting and
        /// destroys the placed chip objects.
        /// </summary>
        IEnumerator loadrefresh_scene()
        {
            DataManager.Instance.start_wheel_rotaion = false;
            StartCoroutine(instance.start_betting_stop_betting_destroy(instance.Startbetting));
            foreach (var item in MakeBet.instance.Addedlist)
            {
                GameObject.Destroy(item);
            }

            yield return new WaitForSeconds(4f);
        }
        /// <summary>
        /// While x scale is at least 1 each tick subtracts wheel_scale; below 1 it stops repeating
        /// and ends the round in order: table reset, the 20 second counter restarted outside
        /// game_mode 1, the winner check for the game type, and WheelRotation.isSpin set false so
        /// its Update slows the wheel to a stop. Example: from about 1.51 it takes about 52 ticks,
        /// roughly 2 seconds.
        /// </summary>
        public void ScrollGOUP()
        {
            if (Wheel_object.transform.localScale.x >= 1f)
            {
                Wheel_object.transform.localScale -= wheel_scale;
            }
            else
            {
                CancelInvoke("ScrollGOUP");
                StartCoroutine(loadrefresh_scene());
                if (PlayerPrefs.GetInt("game_mode") != 1)
                {
                    SecondManager.Instance.s = 20;
                    SecondManager.Instance.GetSeconds();
                }
                Debug.LogError("start wheel rotation");
                if (DataManager.Instance.GameType == DataManager.game_type.One_36)
                {
                    FindObjectOfType<WinnerWinManager>().WinCheck();
                }
                else
                {
                    FindObjectOfType<WinnerWinManager>().winnumber_12();
                }

                FindObjectOfType<WheelRotation>().StopWheel();
                FindObjectOfType<WheelRotation>().isSpin = false;
            }
        }
        /// <summary>
        /// Starts the panel's AnimatableObject animation when it has one, then shows the panel for
        /// 2 seconds.
        /// </summary>
        public IEnumerator start_betting_stop_betting_destroy(GameObject pnl)
        {
            if (pnl.GetComponent<AnimatableObject>() != null)
            {
                pnl.GetComponent<AnimatableObject>().Animate(true);
            }
            pnl.SetActive(true);
            yield return new WaitForSeconds(2f);
            pnl.SetActive(false);
        }
        /// <summary>
        /// Each tick flags the wheel as rotating and adds wheel_scale while x scale is at most 1.5;
        /// the first tick past 1.5 stops the seconds counter in modes other than 1 and cancels the
        /// repetition. Example: from x scale 1.0 growth takes about 51 ticks, roughly 2 seconds.
        /// </summary>
        public void ScrollGODown()
        {
            Debug.Log("ScrollGODown");
            DataManager.Instance.start_wheel_rotaion = true;
            if (Wheel_object.transform.localScale.x <= 1.5f)
            {
                Wheel_object.transform.localScale += wheel_scale;
            }
            else
            {
                if (PlayerPrefs.GetInt("game_mode") != 1)
                {
                    SecondManager.Instance.s = 20;
                    SecondManager.Instance.CancelSecondInvoke();
                }

                CancelInvoke("ScrollGODown");
            }
        }


        /// <summary>
        /// Moves the scroll view down by a tenth of its normalized range.
        /// </summary>
        IEnumerator ScrollBarMove()
        {

            var i = scrollbar.verticalNormalizedPosition;
            scrollbar.verticalNormalizedPosition -= 0.1f;

            while (i == -1)
            {

                yield return 0;
            }
        }
        /// <summary>
        /// Starts a spin whose result rno comes from the caller: the same steps as spinWinButton
        /// code 1, plus handing rno to PlayerInnerMovement before the wheel restarts.
        /// </summary>
        public void WheelPlayOnline(int rno)
        {
            Debug.Log("debug log random no  == " + rno);
            isScrollUp = false;
            InvokeRepeating("ScrollGODown", 0f, 0.04f);
            isShowed = true;
            FindObjectOfType<PlayerMovement>().isInnerActive = false;
            setBallAt1stPosition();
            PlayerInnerMovement.instance.setRandomNumber(rno);
            FindObjectOfType<WheelRotation>().ReStartWheel();
            FindObjectOfType<PlayerMovement>().ResetNdStart();

        }
        /// <summary>
        /// Code 1 starts a spin only in game_mode 1; 2 returns from the spin canvas to the main
        /// canvas; 3 dismisses the exit confirmation; 4 closes both the confirmation and the spin
        /// window.
        /// </summary>
        public void spinWinButton(int i)
        {
            if (i == 1)
            {
                if (PlayerPrefs.GetInt("game_mode", 1) == 1)
                {
                    isScrollUp = false;
                    InvokeRepeating("ScrollGODown", 0f, 0.04f);

                    isShowed = true;
                    FindObjectOfType<PlayerMovement>().isInnerActive = false;

                    setBallAt1stPosition();
                    FindObjectOfType<WheelRotation>().ReStartWheel();
                    FindObjectOfType<PlayerMovement>().ResetNdStart();
                }
            }
            if (i == 2)
            {
                spinCanvas.SetActive(false);
                MainCanvas.SetActive(true);
            }
            if (i == 3)
            {
                spinExitConfirmationWin.SetActive(false);
            }
            if (i == 4)
            {
                spinExitConfirmationWin.SetActive(false);
                spinMainWin.SetActive(false);
            }
        }
        /// <summary>
        /// Code 1 opens settings, 2 closes them.
        /// </summary>
        public void settingBTN(int i)
        {
            if (i == 1)
            {
                settingCanvas.SetActive(true);
            }
            if (i == 2)
            {
                settingCanvas.SetActive(false);
            }
        }
        /// <summary>
        /// Codes 1 and 2 open or cancel the leave confirmation. Code 3 copies the DataManager
        /// balance into the player's first gamePoints entry, then game_mode 1 loads the casino home
        /// scene directly, while other modes show the loading panel, send leaveRoom with the user
        /// and room ids and tear down the connection in exit_click.
        /// </summary>
        public void LeaveRoomBTN(int i)
        {
            if (i == 1)
            {
                closemainActivity.SetActive(false);
                confirmationCanvas.SetActive(true);
            }
            if (i == 2)
            {
                closemainActivity.SetActive(false);
                confirmationCanvas.SetActive(false);
            }
            if (i == 3)
            {
                if (PlayerPrefs.GetInt("game_mode") == 1)
                {
                    Debug.LogError("playerdetails coin  = " + global_game_casino_switch.instance.playerpersonal_details.gamePoints[0]);
                    Debug.LogError("playerdetails coin amount data manager  = " + DataManager.Instance.amount.ToString());
                    global_game_casino_switch.instance.playerpersonal_details.gamePoints[0] = DataManager.Instance.amount.ToString();
                    SceneManager.LoadSceneAsync("Home_screen_casino");
                }
                else
                {
                    Debug.LogError("playerdetails coin  = " + global_game_casino_switch.instance.playerpersonal_details.gamePoints[0]);
                    Debug.LogError("playerdetails coin amount data manager  = " + DataManager.Instance.amount.ToString());
                    global_game_casino_switch.instance.playerpersonal_details.gamePoints[0] = DataManager.Instance.amount.ToString();
                    LoadingPanel.SetActive(true);

                    JSONObject sendData = new JSONObject();
                    sendData.AddField("userId", DataManager.Instance.userId);
                    sendData.AddField("roomId", DataManager.Instance.roomId);
                    TestSocketIO.instance.SendData("leaveRoom", sendData);
                    StartCoroutine(exit_click());
                }
            }
        }

        /// <summary>
        /// Disconnects the socket, waits half a second, destroys the socket objects and
        /// DataManager, waits again and loads build index 0; a failure destroying SocketIOComponent
        /// is ignored so the remaining steps still run.
        /// </summary>
        public IEnumerator exit_click()
        {
            SocketIOComponent.instance.socketManager.Socket.Disconnect();
            yield return new WaitForSeconds(0.5f);
            Destroy(TestSocketIO.instance.gameObject);
            try { Destroy(SocketIOComponent.instance.gameObject); } catch { }
            Destroy(DataManager.Instance.gameObject);
            yield return new WaitForSeconds(0.5f);
            SceneManager.LoadSceneAsync(0);
        }
        /// <summary>
        /// Code 1 opens the close menu; 2 hides it with the settings and confirmation panels; 3
        /// hides it and opens settings.
        /// </summary>
        public void closeButton(int i)
        {
            if (i == 1)
            {
                closemainActivity.SetActive(true);

            }
            if (i == 2)
            {
                closemainActivity.SetActive(false);
                settingCanvas.SetActive(false);
                confirmationCanvas.SetActive(false);
            }
            if (i == 3)
            {
                closemainActivity.SetActive(false);
                settingCanvas.SetActive(true);
                confirmationCanvas.SetActive(false);
            }
        }
    }
}
