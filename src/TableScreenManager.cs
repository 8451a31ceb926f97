/*
 * Runs the table screen of a spin game: it seeds per-session bet values in PlayerPrefs, shows
 * recent results in colour, routes button presses to panels by integer codes, and drives the
 * wheel's shrink animation after a spin. A spin starts through spinWinButton(1) in game mode 1 or
 * through WheelPlayOnline in other modes. Afterwards InvokeingScrollUp schedules ScrollGOUP, which
 * shrinks Wheel_object until its x scale falls below 1.0, then runs the win check, stops the wheel
 * and reloads the scene four seconds later. Other scripts share the static instance and the
 * isScrollUp and isShowed flags, and isScrollUp decides whether Update handles the Escape key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each instance overwrites the static instance in Awake, so other scripts reach whichever instance
/// woke last.
/// </summary>
public class TableScreenManager : MonoBehaviour
{
    public Text coinTxt;
    public Text TotalBetAmtTxt;
    public Text secondTxt;
    public InputField BetCoinInptTXT;
    public ScrollRect scrollbar;
    public GameObject CoinLoseMoveTarget;
    public GameObject WinCoinTarget;
    public GameObject losscoinGenrateTarget;
    public bool isReachedDown;

    /// <summary>
    /// Set true when a spin starts and set false again when CloseNumberTXT clears the number texts.
    /// </summary>
    public bool isShowed = false;

    public GameObject ball;
    public GameObject oldParent;
    public GameObject selectBetAMTWin;

    public GameObject MainCanvas;
    public GameObject spinCanvas;

    public GameObject fisrstPosition;
    public GameObject closemainActivity;
    public GameObject settingCanvas;
    public GameObject confirmationCanvas;

    public GameObject spinMainWin;
    public GameObject spinExitConfirmationWin;
    public GameObject buycoinWin;
    public GameObject userCarret;

    public static TableScreenManager instance;
    /// <summary>
    /// Spin starts set this false, and while it is false Escape is ignored; it is set back to true
    /// only in Awake, which runs again when the scene reloads at the end of each spin.
    /// </summary>
    public bool isScrollUp = true;
    /// <summary>
    /// Subtracted from the wheel's local scale on each ScrollGOUP call; only the x part decides
    /// when shrinking stops.
    /// </summary>
    public Vector3 wheel_scale = new Vector3(0.010f, 0.009f);

    private void Awake()
    {
        instance = this;
        isScrollUp = true;
    }
    /// <summary>
    /// Copies the first ten entries of history, in order, into the Text components of the first ten
    /// children of object_history; it needs at least ten entries and ten children, each carrying a
    /// Text.
    /// </summary>
    public void set_history(JSONObject history)
    {
        for(int i=0;i<10;i++)
        {
            Debug.Log(history[i].ToString());
            Debug.Log("obj = "+ object_history.transform.GetChild(i).name);
            object_history.transform.GetChild(i).GetComponent<Text>().text = history[i].ToString();
        }
       
        
        
    }
    /// <summary>
    /// Shows the last five entries of a comma-separated result list, the last entry in lf1 down to
    /// the fifth-from-last in lf5, each coloured by sett_data. The list needs at least five entries
    /// and each of them must parse as an integer, or indexing or Convert.ToInt32 throws. Example:
    /// "4,9,0,17,32,12" gives lf1 = 12 (red), lf2 = 32 (red), lf3 = 17 (white), lf4 = 0 (green),
    /// lf5 = 9 (red).
    /// </summary>
    public void setlf(string lf)
    {   
        Debug.Log("caling xxx "+  lf);
        string[] xx = lf.Split(',');
        Debug.Log("caling xxx " + xx[xx.Length-1]);
        int v1 = System.Convert.ToInt32(xx[xx.Length - 1]);
        Debug.Log("caling xxx " + System.Convert.ToInt32(xx[xx.Length - 1]));
        sett_data(v1,lf1);
        Debug.Log("caling xxx " + lf);
        int v2 = System.Convert.ToInt32(xx[xx.Length - 2]);
        Debug.Log("caling xxx " + lf);
        sett_data(v2,lf2);
        int v3 = System.Convert.ToInt32(xx[xx.Length - 3]);
        sett_data(v3,lf3);
        int v4 = System.Convert.ToInt32(xx[xx.Length - 4]);
        sett_data(v4,lf4);
        int v5 = System.Convert.ToInt32(xx[xx.Length - 5]);
        sett_data(v5,lf5);
        Debug.Log("caling xxx " + lf);
        // Text is written only after all five values have parsed, so a bad entry leaves every
        // label's text unchanged.
        lf1.text = xx[xx.Length - 1];
        Debug.Log("caling xxx " + lf);
        lf2.text = xx[xx.Length - 2];
        lf3.text = xx[xx.Length - 3];
        lf4.text = xx[xx.Length - 4];
        lf5.text = xx[xx.Length - 5];
    }

    /// <summary>
    /// Colours a result label: the eighteen values listed below turn red, 0 turns green, and every
    /// other value, including negatives and values above 36, turns white.
    /// </summary>
    public void sett_data(int one1 , Text txt)
    {
        Debug.Log("set history =" + one1);
        if (one1 == 1 || one1 == 3 || one1 == 5 || one1 == 7 || one1 == 9 || one1 == 12
           || one1 == 14 || one1 == 16 || one1 == 18 || one1 == 19 || one1 == 21 || one1 == 23 || one1 == 25
           || one1 == 27 || one1 == 30 || one1 == 32 || one1 == 34 || one1 == 36)
        {
            txt.color = Color.red;
        }
        else if(one1 == 0 )
        {
            txt.color = Color.green;
        }
        else
        {
            txt.color = Color.white;
        }

    }
    /// <summary>
    /// Index 0 is shown in game mode 1 with the silver coin balance, and index 1 in every other
    /// mode; Start needs at least two entries.
    /// </summary>
    public GameObject[] CoinWindows;

    public GameObject spinButton, secondButton;
    public GameObject LoadingPanel;


    public GameObject checkinternet;



    // Start is called before the first frame update
    void Start()
    {
        // Without a stored result list the history labels are left as they are and only the inner
        // wheel sprite is set.
        if(spin_gamemanager_all.Instance.lastTen!=null)
        {
            set_history(spin_gamemanager_all.Instance.lastTen);
        }
        else
        {
            wheel_inner_image.sprite = one_36;
        }
        

        // Both values are reset on every load of this screen, including the reload after each
        // spin, so the bet amount restarts at 100 and the running total at 0.
        PlayerPrefs.SetInt("mybetamount", 100);
        PlayerPrefs.SetInt("totalbetamount", 0);
        coinTxt.text = PlayerPrefs.GetInt("mybetamount", 1).ToString();
        TotalBetAmtTxt.text = PlayerPrefs.GetInt("totalbetamount", 0).ToString();

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // game_mode counts as 1 when unset; mode 1 hides the user caret and the second button,
        // shows the spin button, and shows the silver balance (5000 when unset).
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
    }
    /// <summary>
    /// Backed directly by PlayerPrefs under "TotalBet", so each get or set reads or writes the
    /// preference; it is a separate key from the "totalbetamount" used by Start and UndoButton.
    /// </summary>
    public int TotalBet
    {
        get { return PlayerPrefs.GetInt("TotalBet", 0); }
        set { PlayerPrefs.SetInt("TotalBet", value); }
    }

    public int TotalWinAmu
    {
        get { return PlayerPrefs.GetInt("TotalWinAmu", 0); }
        set { PlayerPrefs.SetInt("TotalWinAmu", value); }
    }
    /// <summary>
    /// Acts only when the ball sits under some other parent: it puts the ball back at the first
    /// position and under oldParent, so calling it with the ball already home does nothing.
    /// </summary>
    public void setBallAt1stPosition()
    {
        if (ball.transform.parent != oldParent.transform)
        {
            ball.transform.position = fisrstPosition.transform.position;
            ball.transform.parent = oldParent.transform;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // While the spin window is closed Escape toggles the close panel; while it is open the
        // close panel is left alone and the exit confirmation opens instead.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isScrollUp == true)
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

        // Checked every frame, so the no-internet panel follows connectivity changes without
        // needing any event.
        if(Application.internetReachability==NetworkReachability.NotReachable)
        {
            checkinternet.gameObject.SetActive(true);
        }
        else
        {
            checkinternet.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Code 1 opens the buy-coin window and code 2 closes it; any other code does nothing, as do
    /// code 3 and unknown codes in BetSelectionWinClick.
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
    public void BetSelectionWinClick(int i)
    {
        switch (i)
        {
            case 1: selectBetAMTWin.SetActive(true); break;
            case 2: selectBetAMTWin.SetActive(false); break;
            case 3: break;
        }
    }

    /// <summary>
    /// After two seconds the number texts are cleared once, and ScrollGOUP starts running every
    /// 0.04 s until it cancels itself.
    /// </summary>
    public void InvokeingScrollUp()
    {
        Invoke("CloseNumberTXT",2f);
        InvokeRepeating("ScrollGOUP", 2f, 0.04f);
    }
    /// <summary>
    /// FindObjectOfType runs on every access, so a PlayerInnerMovement must exist in the scene;
    /// each active coloured number text is hidden and its child Text is emptied.
    /// </summary>
    public void CloseNumberTXT()
    {
        isShowed = false;
        if (FindObjectOfType<PlayerInnerMovement>().numberBlueTXT.active)
        {
            FindObjectOfType<PlayerInnerMovement>().numberBlueTXT.SetActive(false);
            FindObjectOfType<PlayerInnerMovement>().numberBlueTXT.transform
            .Find("Text").GetComponent<Text>().text = "";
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
    /// Treats MakeBet's Addedlist (placed objects) and amountlist (their amounts) as parallel,
    /// removing the last object and the last amount together and subtracting that amount from
    /// totalbetamount, e.g. a total of 300 with a last bet of 100 drops to 200. Nothing happens
    /// when Addedlist is empty; otherwise amountlist must hold at least one entry too.
    /// </summary>
    public void UndoButton()
    {
        if (FindObjectOfType<MakeBet>().Addedlist.Count >= 1)
        {
            
            GameObject LastObject = FindObjectOfType<MakeBet>().Addedlist[FindObjectOfType<MakeBet>().Addedlist.Count - 1];
            FindObjectOfType<MakeBet>().Addedlist.RemoveAt(FindObjectOfType<MakeBet>().Addedlist.Count - 1);
            Destroy(LastObject);
            int cprice = FindObjectOfType<MakeBet>().amountlist[FindObjectOfType<MakeBet>().amountlist.Count - 1];
            int currentprice = PlayerPrefs.GetInt("totalbetamount");
            PlayerPrefs.SetInt("totalbetamount", currentprice - cprice);
            FindObjectOfType<MakeBet>().amountlist.RemoveAt(FindObjectOfType<MakeBet>().amountlist.Count - 1);
            TotalBetAmtTxt.text = PlayerPrefs.GetInt("totalbetamount").ToString();
        }
    }

    /// <summary>
    /// Reloading the active scene runs Awake and Start again, which resets this screen's flags and
    /// bet values.
    /// </summary>
    IEnumerator loadrefresh_scene()
    {
        yield return new WaitForSeconds(4);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }


    /// <summary>
    /// Example: with the x step of 0.010 and a starting x scale of 1.5, about fifty calls (roughly
    /// two seconds at 0.04 s each) bring x below 1.0.
    /// </summary>
    public void ScrollGOUP()
    {

       


        // Shrinks the wheel each poll; once its scale drops below 1.0 it stops the polling first so
        // that the win check and wheel stop happen only once.
        if (Wheel_object.transform.localScale.x < 1.0f)
        {
            CancelInvoke("ScrollGOUP");

            // The reload is scheduled four seconds ahead, so the win check and wheel stop below
            // still run in this scene.
            StartCoroutine(loadrefresh_scene());
            int gamemode = PlayerPrefs.GetInt("game_mode");
            spin_gamemanager_all.Instance.start_wheel_rotaion =false;
            FindObjectOfType<WinnerWinManager>().WinCheck();
            FindObjectOfType<WheelRotation>().StopWheel();
        }
        else
        {
            Wheel_object.transform.localScale -= wheel_scale;
        }


    }
    /// <summary>
    /// Marks the wheel as rotating on every call and cancels its own repeated invoke once the x
    /// scale exceeds 1.5; it never changes the scale itself.
    /// </summary>
    public void ScrollGODown()
    {
        Debug.Log("ScrollGODown");
        spin_gamemanager_all.Instance.start_wheel_rotaion = true;
        if (Wheel_object.transform.localScale.x > 1.5f)
        {
            int gamemode = PlayerPrefs.GetInt("game_mode");
            
            CancelInvoke("ScrollGODown");
        }
    }
    IEnumerator ScrollBarMove()
    {
        float f = scrollbar.verticalNormalizedPosition;
        scrollbar.verticalNormalizedPosition -= 0.1f;
        while (f == -1f)
        {
            yield return 0;
        }
    }
    /// <summary>
    /// Starts a spin on the given result without resetting the ball; rno must be 0 to 9, because
    /// ReStartWheel uses it as an index into a ten-entry angle table.
    /// </summary>
    public void WheelPlayOnline(int rno)
    {
        isScrollUp = false;
        isShowed = true;
                FindObjectOfType<PlayerMovement>().isInnerActive = false;
                FindObjectOfType<WheelRotation>().ReStartWheel(rno);
        Debug.Log("debug log random no  == " + rno);



    }


    public Animator shifting_animator;
    public int TimeLimitOfAnimation;
    public GameObject Wheel_object;
    /// <summary>
    /// Code 1 starts a local spin only in game mode 1, 2 swaps the spin canvas for the main canvas,
    /// 3 dismisses the exit confirmation, and 4 dismisses it and also closes the spin window.
    /// </summary>
    public void spinWinButton(int i)
    {



        if (i == 1)//spinbutton
        {
            if (PlayerPrefs.GetInt("game_mode") == 1)
            {
                isScrollUp = false;
                isShowed = true;
                FindObjectOfType<PlayerMovement>().isInnerActive = false;
                // The ball goes back to its start before ResetNdStart, so every local spin begins
                // from the same place.
                setBallAt1stPosition();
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
    /// Code 1 swaps the close panel for the leave confirmation, 2 closes both, and 3 leaves by
    /// loading build index 1 asynchronously, showing a loading panel first outside game mode 1.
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
                SceneManager.LoadSceneAsync(1);
            }
            else
            {
                LoadingPanel.SetActive(true);
                JSONObject cancelReqObj = new JSONObject();
                cancelReqObj.AddField("userId", GlobalGameManager.USER_ID);
                SceneManager.LoadSceneAsync(1);
            }
        }
    }

    /// <summary>
    /// Code 1 opens the close panel, 2 closes it together with settings and the confirmation, and 3
    /// closes it and the confirmation and opens settings.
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

    /// <summary>
    /// one_36 is assigned to this image in Start when no result history exists.
    /// </summary>
    public Image wheel_inner_image;
    public Sprite one_12 ,one_36;
    /// <summary>
    /// Labels for the five newest results, filled by setlf with the newest in lf1.
    /// </summary>
    public Text lf1, lf2, lf3, lf4, lf5;

    /// <summary>
    /// Its first ten children must carry Text components for set_history.
    /// </summary>
    public GameObject object_history;
    public GameObject gb;
}
