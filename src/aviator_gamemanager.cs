/*
 * Runs the client side of a round-based multiplier betting screen: two bet slots, a climbing
 * multiplier label, a flight animation and a list of all players' bets. Socket handlers reach it
 * through the static instance set in Awake. onplacebet and oncashout fill the bet list,
 * ongetresultnumber or updatevalue starts a round and stores its final multiplier, and
 * updatevalue, updatedata or ResetData end it with the fly-away sequence. Per-slot handlers read a
 * stake Text, send place, cancel or cash-out requests through aviator_SocketController, and lock
 * or unlock that slot's controls. A visible cancel button marks a stake waiting for the next
 * round.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using LitJson;
using SocketIO_tp;
using tp;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static aviator_SocketController;

/// <summary>
/// Index 0 of each per-slot list (cancelbuttons, cashout, pluss, minuss, bet_10s to bet_500s,
/// bets_placed) belongs to slot 1, and index 1 belongs to slot 2. The loops over i &lt; 2 need each
/// of these lists to hold at least two entries.
/// </summary>
public class aviator_gamemanager : MonoBehaviour
{
    /// <summary>
    /// Stake text of slot 1 and slot 2. updatevalue parses it as a float to price the cash-out
    /// label, so it must hold a number while a round is climbing.
    /// </summary>
    public Text Text_bettext_1;
    public Text Text_bettext_2;
    /// <summary>
    /// Every place, cancel and cash-out handler overwrites this with the clicked slot's stake.
    /// Start gives it 10, and select_bet_amount sets it directly.
    /// </summary>
    public int selected_bet_amount;
    public Image loading_bar;  
    /// <summary>
    /// Betting-window panel, shown and hidden by update_place_bet_timmer. The place-bet handlers
    /// send a bet only while it is active.
    /// </summary>
    public GameObject loading_pnl;

    public Animator leftdots;
    public Animator bottomdots;
    public Animator circleanimation;


    public Text fluw_away_txt;
    public GameObject aviator_fluw_away;
    public GameObject image_aviator_rank;
    public GameObject message_pnl;
    public Text coins_user;
    public Text coins_user1;
    public Text message_txt;
    [Header("history")]
    public GameObject history_prefab;
    public Transform history_context;
    public Sprite blackimage;
    public Sprite greenimage;
    public Text totalbetscount;
    [Header("smallhistory")]
    public Transform smallhistory_context;
    public GameObject smalhistory_prefab;
    /// <summary>
    /// Badge sprites: index 1 is for multipliers above 1.9 and index 0 for the rest. set_history
    /// and oncashout both use them.
    /// </summary>
    public Sprite[] ximages = new Sprite[2];
    public int winning_amount;
    public Vector3 tmp_aviator_fluw_away_possition;
    public Transform fluwaway;
    public Transform start_postion;
    public GameObject Aviator_play_animation;
    /// <summary>
    /// True while a round's multiplier climbs. ResetData plays the fly-away only if this is still
    /// true, and updatedata and ongetresultnumber_running clear it when they end the round.
    /// </summary>
    public bool isaviatorrunning = false;
    /// <summary>
    /// Last time value passed to updatevalue. updatedata and ongetresultnumber_running also derive
    /// their fly-away pause from it.
    /// </summary>
    public float winning_time = 0.1f;
    public float currunttime = 0;
    /// <summary>
    /// Multiplier at which the current round ends; set when a round starts.
    /// </summary>
    float result = 0;
    /// <summary>
    /// Multiplier currently shown while updatevalue drives the round; reset to 1 at round start.
    /// </summary>
    float tmpresult = 1;
    public bool is_not_gotcashout1 = false;
    public bool is_not_gotcashout2 = false;
    public List<Button> bets;
    public List<Button> cancelbuttons;
    public List<Button> cashout;
    public List<Button> pluss;
    public List<Button> minuss;
    public List<Button> bet_10s;
    public List<Button> bet_50s;
    public List<Button> bet_100s;
    public List<Button> bet_500s;
    /// <summary>
    /// Stake Text of each slot. ResetData passes it back to click_place_bet1 or click_place_bet2 to
    /// resend a waiting stake; a null entry makes ResetData drop that slot's waiting state instead.
    /// </summary>
    public Text[] bets_placed = new Text[2];
    public Text xvalues;
    public Transform cashout_message_Context;

    public GameObject cashout_message_prefab;



    /// <summary>
    /// Set in Awake; the socket side calls this screen through it.
    /// </summary>
    public static aviator_gamemanager instance;
    public AudioSource bgsound;
    public AudioSource aviator_flew_away_sound;
    /// <summary>
    /// Raised during the one-second fly-away inside ResetData, so update_place_bet_timmer does not
    /// move the plane back mid-animation.
    /// </summary>
    private bool isstoppinganimation;

    /// <summary>
    /// Asks the socket controller for the balance, shows the stored game points right away, and
    /// starts with a stake of 10.
    /// </summary>
    private void Start()
    {
        referesh_usercoins();
        coins_user.text = GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0];

        selected_bet_amount = 10;
    }
    public void select_bet_amount(int amount)
    {
        selected_bet_amount = amount;
    }
    /// <summary>
    /// Reverses the given list in place, so the caller's list order changes too, then keeps the
    /// first 20 entries of the reversed list. Every old chip is destroyed and one chip per entry is
    /// rebuilt. For example, a winNo of "2.35" gets ximages[1] and the label "2.35x", while "1.90"
    /// gets ximages[0] because the test is strictly above 1.9.
    /// </summary>
    public void set_history(List<last_history> data)
    {
        data.Reverse();
        if (data.Count > 20)
        {
            try { data.RemoveRange(20, data.Count - 20); } catch (Exception e) { Debug.LogError("exception at = " + e.Message); }
        }
        foreach (Transform tr in smallhistory_context)
        {
            Destroy(tr.gameObject);
        }
        foreach (last_history ld1 in data)
        {
            var object2 = Instantiate(smalhistory_prefab, smallhistory_context);
            if (float.Parse(ld1.winNo)>1.9f)
            {
                object2.GetComponent<Image>().sprite = ximages[1];
            }
            else
            {
                object2.GetComponent<Image>().sprite = ximages[0];
            }
            // Each chip prefab needs a child named Text for its label.
            object2.transform.Find("Text").GetComponent<Text>().text= ld1.winNo + "x";
        }
     

    }

    /// <summary>
    /// Plays the panel's AnimatableObject intro when one is present, shows the panel for two
    /// seconds, then hides it.
    /// </summary>
    public IEnumerator start_betting_stop_betting_destroy(GameObject pnl)
    {

        if (pnl.GetComponent<AnimatableObject>() != null) { pnl.GetComponent<AnimatableObject>().Animate(true); }
        pnl.SetActive(true);

        yield return new WaitForSeconds(2);
        pnl.SetActive(false);
    }

    public void set_10_History_trump_texts(List<string> lastTrumps)
    {
        for (int i = 0; i < 10; i++)
        {
        }
    }

    public void exit()
    {
        StartCoroutine(exit_couruntine());
    }
    /// <summary>
    /// Destroys the socket and data singleton objects first and waits half a second. It then marks
    /// the socket state NULL, disconnects the controller's socket, and loads the scene at build
    /// index 0.
    /// </summary>
    public IEnumerator exit_couruntine()
    {
        Destroy(SocketIOComponent.instance.gameObject);
        Destroy(TestSocketIO.Instance.gameObject);
        Destroy(DataManager.Instance.gameObject);
        yield return new WaitForSeconds(.5f);
        aviator_SocketController.instance.SetSocketState(SocketState.NULL);
        aviator_SocketController.instance.socketManager.Socket.Disconnect();
        SceneManager.LoadScene(0);
    }
    /// <summary>
    /// Stores the bet amount only when the update is for the local user; updates for other users
    /// are ignored.
    /// </summary>
    public void onWinner_Update(int userid, int betamount)
    {
        if (userid == GlobalGameManager.USER_ID)
        {
            winning_amount = betamount;
        }
    }

  

    /// <summary>
    /// Runs between rounds. If a round is still marked running, it plays the same fly-away as
    /// updatedata with a fixed one-second pause. It then clears the bet list, refreshes the
    /// balance, hides the multiplier, and resends any stake still waiting in a slot.
    /// </summary>
    public IEnumerator ResetData()
    {
        is_not_gotcashout2 = true;
        is_not_gotcashout1 = true;
        if (isaviatorrunning)
        {
            isaviatorrunning = false;
            Aviator_play_animation.GetComponent<Animator>().enabled = false;
            Aviator_play_animation.GetComponent<Animator>().enabled = false;
            circleanimation.GetComponent<Animator>().enabled = false;
            leftdots.GetComponent<Animator>().enabled = false;
            bottomdots.GetComponent<Animator>().enabled = false;
           
            Debug.LogError("ended animation from my side = "+xvalues.text);
            aviator_flew_away_sound.Play();
            fluw_away_txt.gameObject.SetActive(true);
            aviator_fluw_away.transform.DOMove(fluwaway.position,1);
            // Only slots without a waiting stake get their cash-out hidden and stake controls
            // unlocked. A slot whose cancel button is visible keeps its controls locked, so its
            // queued stake stays in place.
            for (int i = 0; i < 2; i++)
            {
                if (!cancelbuttons[i].gameObject.active)
                {
                    cancelbuttons[i].gameObject.SetActive(false);
                    cashout[i].gameObject.SetActive(false);
                    pluss[i].interactable = true;
                    minuss[i].interactable = true;
                    bet_10s[i].interactable = true;
                    bet_50s[i].interactable = true;
                    bet_100s[i].interactable = true;
                    bet_500s[i].interactable = true;
                }
            }
            // Blocks update_place_bet_timmer for the second in which the plane flies off.
            isstoppinganimation = true;
            yield return new WaitForSeconds(1f);
            isstoppinganimation = false;

            fluw_away_txt.gameObject.SetActive(false);
            // A zero-duration tween snaps the plane back to its start point at once.
            aviator_fluw_away.transform.DOMove(start_postion.position, 0);

            Aviator_play_animation.GetComponent<Animator>().enabled = true;
            Aviator_play_animation.GetComponent<Animator>().Play("stop_to_new_position");
            circleanimation.GetComponent<Animator>().enabled = true;
            leftdots.GetComponent<Animator>().enabled = true;
            bottomdots.GetComponent<Animator>().enabled = true;
            circleanimation.Play("circlestop_sage");
            bottomdots.Play("stop_statge_bottom_dot");
            leftdots.Play("stop_stage_left_dots_");
            leftdots.transform.parent.gameObject.SetActive(false);
            image_aviator_rank.gameObject.SetActive(false);
            bottomdots.transform.parent.gameObject.SetActive(false);
            Debug.LogError("TIME ended animation from my side = " + xvalues.text);
        }

        // Every row of the shared bet list is removed before the next round's bets arrive through
        // onplacebet.
        foreach (Transform child in history_context)
        {
            Destroy(child.gameObject);
        }
        totalbetscount.text = "TOTAL BETS : <color='green'>" + history_context.childCount + "</color>";
     
        referesh_usercoins();
       

        for (int i = 0; i < 2; i++)
        {
            
            if (!cancelbuttons[i].gameObject.active)
            {
                cancelbuttons[i].gameObject.SetActive(false);
                cashout[i].gameObject.SetActive(false);
                pluss[i].interactable = true;
                minuss[i].interactable = true;
                bet_10s[i].interactable = true;
                bet_50s[i].interactable = true;
                bet_100s[i].interactable = true;
                bet_500s[i].interactable = true;
            }
        }


        xvalues.text = "0.00x";
        xvalues.gameObject.SetActive(false);
        // A slot whose cancel button is still visible has a stake waiting. That stake is sent
        // again through its own slot's click_place_bet1 or click_place_bet2.
        for (int i = 0; i < 2; i++)
        {
            if (cancelbuttons[i].gameObject.active)
            {
                if (i == 0)
                {
                    if (bets_placed[0] != null)
                    {
                        // click_place_bet1 sends the bet only while the loading panel is active.
                        // Otherwise it just refreshes the balance, and the cancel button stays
                        // visible.
                        click_place_bet1(bets_placed[0]);
                    }
                    else
                    {
                        // With no stake Text to resend, the slot leaves its waiting state, and
                        // every slot without a visible cancel button is unlocked.
                        cancelbuttons[i].gameObject.SetActive(false);
                        for (int j = 0; j < 2;j++)
                        {
                            if (!cancelbuttons[j].gameObject.active)
                            {
                                cancelbuttons[j].gameObject.SetActive(false);
                                cashout[j].gameObject.SetActive(false);
                                pluss[j].interactable = true;
                                minuss[j].interactable = true;
                                bet_10s[j].interactable = true;
                                bet_50s[j].interactable = true;
                                bet_100s[j].interactable = true;
                                bet_500s[j].interactable = true;
                            }
                        }
                    }

                }
                else if(i==1)
                {
                    if (bets_placed[1] != null)
                    {
                        click_place_bet2(bets_placed[1]);
                    }
                    else
                    {
                       
                        cancelbuttons[i].gameObject.SetActive(false);
                        for (int j = 0; j < 2; j++)
                        {
                            if (!cancelbuttons[j].gameObject.active)
                            {
                                cancelbuttons[j].gameObject.SetActive(false);
                                cashout[j].gameObject.SetActive(false);
                                pluss[j].interactable = true;
                                minuss[j].interactable = true;
                                bet_10s[j].interactable = true;
                                bet_50s[j].interactable = true;
                                bet_100s[j].interactable = true;
                                bet_500s[j].interactable = true;
                            }
                        }
                    }
                }
            }
        }

    }


    /// <summary>
    /// Ends the round at the stored result and shows it as the final multiplier. It stops the
    /// animators, plays the fly-away sound and tween, and unlocks slots with no waiting stake.
    /// After a wait derived from winning_time, it snaps the plane back and plays the stop
    /// animations.
    /// </summary>
    public IEnumerator updatedata()
    {
        Debug.LogError("update data calling ");
        isaviatorrunning = false;
        // The shown value is set equal to result, so the label and the round's final multiplier
        // agree.
        tmpresult = result;
        xvalues.text = result.ToString("F2")+"x";
        Debug.LogError("xvalues = " + xvalues.text);
        Aviator_play_animation.GetComponent<Animator>().enabled = false;
        Aviator_play_animation.GetComponent<Animator>().enabled = false;
        circleanimation.GetComponent<Animator>().enabled = false;
        leftdots.GetComponent<Animator>().enabled = false;
        bottomdots.GetComponent<Animator>().enabled = false;

        Debug.LogError("ended animation from my side = " + xvalues.text);
        aviator_flew_away_sound.Play();
        fluw_away_txt.gameObject.SetActive(true);
        aviator_fluw_away.transform.DOMove(fluwaway.position, 1);
        for (int i = 0; i < 2; i++)
        {
            if (!cancelbuttons[i].gameObject.active)
            {
                cancelbuttons[i].gameObject.SetActive(false);
                cashout[i].gameObject.SetActive(false);
                pluss[i].interactable = true;
                minuss[i].interactable = true;
                bet_10s[i].interactable = true;
                bet_50s[i].interactable = true;
                bet_100s[i].interactable = true;
                bet_500s[i].interactable = true;
            }
        }
        Debug.LogError("start calling  waiting time fluew away");
        // The pause is a tenth of winning_time minus one second; for example, a winning_time of 30
        // gives 30 / 10 - 1 = 2 seconds.
        yield return new WaitForSeconds((winning_time/ 10) - 1 );
        fluw_away_txt.gameObject.SetActive(false);
        aviator_fluw_away.transform.DOMove(start_postion.position, 0);

        Aviator_play_animation.GetComponent<Animator>().enabled = true;
        Aviator_play_animation.GetComponent<Animator>().Play("stop_to_new_position");
        circleanimation.GetComponent<Animator>().enabled = true;
        leftdots.GetComponent<Animator>().enabled = true;
        bottomdots.GetComponent<Animator>().enabled = true;
        circleanimation.Play("circlestop_sage");
        bottomdots.Play("stop_statge_bottom_dot");
        leftdots.Play("stop_stage_left_dots_");
        leftdots.transform.parent.gameObject.SetActive(false);
        image_aviator_rank.gameObject.SetActive(false);
        bottomdots.transform.parent.gameObject.SetActive(false);
        Debug.LogError("TIME ended animation from my side = " + xvalues.text);
    }



    /// <summary>
    /// Handles each timer tick from the server. While result is still 0, it starts the round with
    /// Result as the final multiplier, and for a time of 79 or less it ends the round at once
    /// through updatedata. From time 80 upward, the shown multiplier is result minus (time - 80) /
    /// 100, so each unit of time is 0.01x and the value reaches result as time falls to 80.
    /// </summary>
    public void updatevalue(float time, float Result)
    {
        Debug.LogError("result = " + result + " time = " + time);
        if (result == 0)
        {
            
            
                 currunttime = winning_time;
        

            // A visible cancel button means the slot's stake is in this round, so the slot
            // switches to its cash-out button.
            for (int i = 0; i < 2; i++)
            {
                if (cancelbuttons[i].gameObject.active)
                {
                 
                    cancelbuttons[i].gameObject.SetActive(false);
                    cashout[i].gameObject.SetActive(true);
                  
                }
            }
            isaviatorrunning = true;
            xvalues.gameObject.SetActive(true);
            xvalues.text = "1.00x";
            Debug.LogError("result = " + Result);
            result = Result;
            Aviator_play_animation.GetComponent<Animator>().enabled = true;
            circleanimation.GetComponent<Animator>().enabled = true;
            leftdots.GetComponent<Animator>().enabled = true;
            bottomdots.GetComponent<Animator>().enabled = true;
            Aviator_play_animation.GetComponent<Animator>().Play("aviator_running");
            leftdots.transform.parent.gameObject.SetActive(true);
            image_aviator_rank.gameObject.SetActive(true);
            bottomdots.transform.parent.gameObject.SetActive(true);
            circleanimation.Play("circlemove");
            bottomdots.Play("bottoms_dot_animations_");
            leftdots.Play("left_dots_animation_");
            // Cash-out labels start at the bare stake, which is the payout at 1.00x.
            cashout[0].transform.GetChild(0).GetComponent<Text>().text= "CASH OUT\n" + Text_bettext_1.text + "₹";
            cashout[1].transform.GetChild(0).GetComponent<Text>().text = "CASH OUT\n" + Text_bettext_2.text + "₹";
            tmpresult = 1;

            result = Result;
            if (time<=79)
            {
                StartCoroutine(updatedata());
            }
        }


        winning_time = time;

        if (time>79)
        {
            Debug.LogError("update value with time = " + winning_time + " currunt time = " + currunttime);
            // Example: result 2.50 and time 130 give tmp 50, which takes 0.50 off. So 2.00x is
            // shown, and a stake of 100 shows CASH OUT 200.00.
            float tmp = winning_time - 80;
            if (tmp>=0)
            {
                Debug.LogError(tmpresult+"= tmp result = " + result+" result");
                // The round ends once the shown value is within 0.01 of result (or past it), or
                // when time has reached exactly 80. updatedata then shows result itself.
                if ((tmpresult + .01f > result) || tmp==0)
                {
                    Debug.LogError("going to update result ");
                    StartCoroutine(updatedata());
                    return;
                }
                float tmpwin = (tmp/100);
                Debug.LogError("tmp win = "+tmpwin+"  winning_time =   "+tmp);
                tmpwin = result - tmpwin;
                tmpresult = tmpwin;
                Debug.LogError("updating from here = "+tmpresult);
                xvalues.text = tmpresult.ToString("F2") + "x";
                // Each label multiplies the slot's stake text by the shown multiplier and formats
                // the product with two decimals.
                cashout[0].transform.GetChild(0).GetComponent<Text>().text = "CASH OUT\n" + (float.Parse(Text_bettext_1.text) * (tmpresult)).ToString("0.00") + "₹";
                cashout[1].transform.GetChild(0).GetComponent<Text>().text = "CASH OUT\n" + (float.Parse(Text_bettext_2.text) * (tmpresult)).ToString("0.00") + "₹";
            }
        }


    }

    /// <summary>
    /// Starts a round from a result message. obj[0] is parsed into result as the final multiplier,
    /// slots with a waiting stake switch to cash-out, the label resets to 1.00x, and the running
    /// animations start. Unlike updatevalue, it starts no end-of-round step.
    /// </summary>
    internal IEnumerator ongetresultnumber(JsonData obj)
    {
        currunttime = winning_time;


        for (int i = 0; i < 2; i++)
        {
            if (cancelbuttons[i].gameObject.active)
            {

                cancelbuttons[i].gameObject.SetActive(false);
                cashout[i].gameObject.SetActive(true);

            }
        }
        isaviatorrunning = true;
        xvalues.gameObject.SetActive(true);
        xvalues.text = "1.00x";
        Debug.LogError("result = " + obj[0].ToString());
        // float.Parse throws if obj[0] is not a number, which ends the coroutine before the
        // animations start.
        result = float.Parse(obj[0].ToString());
        Aviator_play_animation.GetComponent<Animator>().enabled = true;
        circleanimation.GetComponent<Animator>().enabled = true;
        leftdots.GetComponent<Animator>().enabled = true;
        bottomdots.GetComponent<Animator>().enabled = true;
        Aviator_play_animation.GetComponent<Animator>().Play("aviator_running");
        leftdots.transform.parent.gameObject.SetActive(true);
        image_aviator_rank.gameObject.SetActive(true);
        bottomdots.transform.parent.gameObject.SetActive(true);
        circleanimation.Play("circlemove");
        bottomdots.Play("bottoms_dot_animations_");
        leftdots.Play("left_dots_animation_");
        cashout[0].transform.GetChild(0).GetComponent<Text>().text = "CASH OUT\n" + Text_bettext_1.text + "₹";
        cashout[1].transform.GetChild(0).GetComponent<Text>().text = "CASH OUT\n" + Text_bettext_2.text + "₹";
        tmpresult = 1;
        yield return new WaitForSeconds(0);
        
    }

    /// <summary>
    /// Picks up a round already in flight and animates it locally to its end. It declares locals
    /// named result and tmpresult, so the class fields of those names are not changed here. The
    /// start value is the final multiplier minus winningcount / 10 in integer division. For
    /// example, winnumber "3.00" with winningcount 15 starts at 3.00 - 1 = 2.00, while any count
    /// below 10 subtracts nothing.
    /// </summary>
    internal IEnumerator ongetresultnumber_running(int winningcount, string winnumber)
    {
        isaviatorrunning = true;
        Debug.LogError("calling from running = "+winningcount);

        float result = float.Parse(winnumber);
        float tmpresult = result - winningcount / 10;
        // A start value below 0.1 stops the coroutine before it touches the screen.
        if (tmpresult < 0.1)
        {
            yield break;
        }
        for (int i = 0; i < 2; i++)
        {
            if (cancelbuttons[i].gameObject.active)
            {

                cancelbuttons[i].gameObject.SetActive(false);
                cashout[i].gameObject.SetActive(true);

            }
        }
        xvalues.gameObject.SetActive(true);
        xvalues.text = "1.00x";
        Aviator_play_animation.GetComponent<Animator>().enabled = true;
        circleanimation.GetComponent<Animator>().enabled = true;
        leftdots.GetComponent<Animator>().enabled = true;
        bottomdots.GetComponent<Animator>().enabled = true;
        Aviator_play_animation.GetComponent<Animator>().Play("aviator_running");
        leftdots.transform.parent.gameObject.SetActive(true);
        image_aviator_rank.gameObject.SetActive(true);
        bottomdots.transform.parent.gameObject.SetActive(true);
        circleanimation.Play("circlemove");
        bottomdots.Play("bottoms_dot_animations_");
        leftdots.Play("left_dots_animation_");
        // Adds 0.01 every 0.1 seconds. From 2.00 it climbs about 95 steps until the shown value is
        // within 0.06 of 3.00. The end branch then jumps to exactly 3.00x, which also ends the
        // loop.
        while (tmpresult!=result)
        {
             if(tmpresult + .06f > result)
             {
                isaviatorrunning = false;
                tmpresult = result;
                xvalues.text = result.ToString("F2") + "x";
                Aviator_play_animation.GetComponent<Animator>().enabled = false;
                Aviator_play_animation.GetComponent<Animator>().enabled = false;
                circleanimation.GetComponent<Animator>().enabled = false;
                leftdots.GetComponent<Animator>().enabled = false;
                bottomdots.GetComponent<Animator>().enabled = false;

                Debug.LogError("ended animation from my side = " + xvalues.text);
                aviator_flew_away_sound.Play();
                fluw_away_txt.gameObject.SetActive(true);
                aviator_fluw_away.transform.DOMove(fluwaway.position,1);
                for(int i=0;i<2;i++)
                {
                    if (!cancelbuttons[i].gameObject.active)
                    {
                        cancelbuttons[i].gameObject.SetActive(false);
                        cashout[i].gameObject.SetActive(false);
                        pluss[i].interactable = true;
                        minuss[i].interactable = true;
                        bet_10s[i].interactable = true;
                        bet_50s[i].interactable = true;
                        bet_100s[i].interactable = true;
                        bet_500s[i].interactable = true;
                    }
                }
                // This fly-away pause is winning_time minus one second.
                yield return new WaitForSeconds(winning_time - 1);
                    fluw_away_txt.gameObject.SetActive(false);
                aviator_fluw_away.transform.DOMove(start_postion.position, 0);

                Aviator_play_animation.GetComponent<Animator>().enabled = true;
                Aviator_play_animation.GetComponent<Animator>().Play("stop_to_new_position");
                circleanimation.GetComponent<Animator>().enabled = true;
                leftdots.GetComponent<Animator>().enabled = true;
                bottomdots.GetComponent<Animator>().enabled = true;
                circleanimation.Play("circlestop_sage");
                bottomdots.Play("stop_statge_bottom_dot");
                leftdots.Play("stop_stage_left_dots_");
                leftdots.transform.parent.gameObject.SetActive(false);
                image_aviator_rank.gameObject.SetActive(false);
                bottomdots.transform.parent.gameObject.SetActive(false);
                Debug.LogError("TIME ended animation from my side = " + xvalues.text);
            }
            else
             {
                yield return new WaitForSeconds(0.1f);
                tmpresult = tmpresult + .01f;
                xvalues.text = tmpresult.ToString("F2")+"x";
             }
        }
    }
    /// <summary>
    /// Only requests the balance from the socket controller; no label is written here.
    /// </summary>
    public void referesh_usercoins()
    {
        aviator_SocketController.instance.useramount();
    }
    /// <summary>
    /// Places slot 1's stake. When the stake is not below gamePoints[0], it passes only if a tenth
    /// of it is below bonusCoins and the rest is below gamePoints[0]. With 100 points, a stake of
    /// 100 needs more than 10 bonus coins (10 &lt; bonus and 90 &lt; 100). Otherwise the
    /// insufficient-balance message shows and nothing is sent.
    /// </summary>
    public void click_place_bet1(Text amount)
    {
        Debug.LogError("click place bet = " + amount.text);

        selected_bet_amount = System.Convert.ToInt32(amount.text);
        if (!(Convert.ToInt32(selected_bet_amount) < float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0])))
        {
            if (!(Convert.ToInt32(selected_bet_amount)/10 < GlobalGameManager.instance.GetPlayerPersonalDetails().bonusCoins) || !(Convert.ToInt32(selected_bet_amount) - Convert.ToInt32(selected_bet_amount) / 10 < float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0])))
            {
                message_pnl.SetActive(true);
                message_txt.text = "insufficient balance.";
                return;
            }

        }

        // Bets are sent only while the betting window is open; when it is closed, the click just
        // refreshes the balance.
        if (loading_pnl.gameObject.active)
        {

            Debug.LogError("amount text field = " + amount.text);
            SoundManager.instance.PlaychipSound();
            // mainWallet is held as a string, so it is parsed, reduced by the stake, and written
            // back as text.
            GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet = (float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet) - selected_bet_amount).ToString();
            referesh_usercoins();

            aviator_SocketController.instance.Place_bet(selected_bet_amount.ToString());

            // Showing the cancel button marks the stake as waiting for the coming round, and the
            // slot's stake controls are locked.
            cancelbuttons[0].gameObject.SetActive(true);
            pluss[0].interactable = false;
            minuss[0].interactable = false;
            bet_10s[0].interactable = false;
            bet_50s[0].interactable = false;
            bet_100s[0].interactable = false;
            bet_500s[0].interactable = false;
        }
       
        referesh_usercoins();
    }


    /// <summary>
    /// Same checks and steps as click_place_bet1, applied to slot 2's buttons.
    /// </summary>
    public void click_place_bet2(Text amount)
    {
        Debug.LogError("click place bet = "+amount.text);
        selected_bet_amount = System.Convert.ToInt32(amount.text);
        if (!(Convert.ToInt32(selected_bet_amount) < float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0])))
        {
            if (!(Convert.ToInt32(selected_bet_amount) / 10 < GlobalGameManager.instance.GetPlayerPersonalDetails().bonusCoins) || !(Convert.ToInt32(selected_bet_amount) - Convert.ToInt32(selected_bet_amount) / 10 < float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0])))
            {
                message_pnl.SetActive(true);
                message_txt.text = "insufficient balance.";
                return;
            }

        }

        if (loading_pnl.gameObject.active)
        {
            SoundManager.instance.PlaychipSound();
            GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet = (float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet) - selected_bet_amount).ToString();
            referesh_usercoins();
            aviator_SocketController.instance.Place_bet(selected_bet_amount.ToString());
            Debug.LogError("click place bet = " + amount.text);
            cancelbuttons[1].gameObject.SetActive(true);
            pluss[1].interactable = false;
            Debug.LogError("click place bet = " + amount.text);
            minuss[1].interactable = false;
            bet_10s[1].interactable = false;
            bet_50s[1].interactable = false;
            bet_100s[1].interactable = false;
            bet_500s[1].interactable = false;
        }
        referesh_usercoins();
    }
    /// <summary>
    /// Cashes out slot 2 at the multiplier currently on screen. The label text without its x is
    /// sent with the stake (0 is sent if the label has no x). A popup shows stake times that
    /// multiplier; for example, a stake of 100 at 1.85x reads You got 185. The popup closes from
    /// its close button or after three seconds, and the slot unlocks.
    /// </summary>
    public void click_Cashout2(Text amount)
    {
        Debug.LogError("xvalues cashout = " + xvalues.text);
        selected_bet_amount = System.Convert.ToInt32(amount.text);
        Debug.LogError("xvalues cashout = " + selected_bet_amount);
        referesh_usercoins();
        {
            float multi = 0;
            string tmp = xvalues.text;
            Debug.LogError("xvalues cashout = " + xvalues.text);
            if (tmp.Contains("x")) { multi = float.Parse(tmp.Replace("x", "")); }
            aviator_SocketController.instance.cashout(selected_bet_amount.ToString(),multi);
            // Slot 2's popup spawns at the context's second child, and slot 1's at its first
            // child.
            GameObject gb = Instantiate(cashout_message_prefab, cashout_message_Context.GetChild(1).position, cashout_message_Context.GetChild(1).rotation, cashout_message_Context);
            gb.GetComponent<AnimatableObject>().Animate(true);
            gb.transform.Find("chasedout").GetComponent<Text>().text = tmp;
            gb.transform.Find("prices/Text").GetComponent<Text>().text = "You got\n" + (float.Parse(amount.text) * (multi)).ToString() + "₹";
            gb.transform.Find("close").GetComponent<Button>().onClick.AddListener(() =>
            {
                destroy_message_cashout(gb);
            });
            StartCoroutine(destroy_cashourmessage(gb));
            cancelbuttons[1].gameObject.SetActive(false);
            cashout[1].gameObject.SetActive(false);
            pluss[1].interactable = true;
            minuss[1].interactable = true;
            bet_10s[1].interactable = true;
            bet_50s[1].interactable = true;
            bet_100s[1].interactable = true;
            bet_500s[1].interactable = true;
            referesh_usercoins();
        }
    }
    /// <summary>
    /// Slot 1 counterpart of click_Cashout2; both branches parse the label with any x removed.
    /// </summary>
    public void click_Cashout1(Text amount)
    {
        selected_bet_amount = System.Convert.ToInt32(amount.text);
        SoundManager.instance.PlaychipSound();
        referesh_usercoins();
        {
            float multi = 0;
            if (xvalues.text.Contains("x"))
            {
                multi = float.Parse(xvalues.text.Replace("x", ""));
               
            }
            else {
                multi = float.Parse(xvalues.text.Replace("x", ""));
                   
            }
            aviator_SocketController.instance.cashout(selected_bet_amount.ToString(),multi);
            GameObject gb = Instantiate(cashout_message_prefab, cashout_message_Context.GetChild(0).position, cashout_message_Context.GetChild(0).rotation,cashout_message_Context);
            gb.GetComponent<AnimatableObject>().Animate(true);
            gb.transform.Find("chasedout").GetComponent<Text>().text = xvalues.text;
            gb.transform.Find("prices/Text").GetComponent<Text>().text = "You got\n" + (float.Parse(amount.text) * (multi)).ToString()+"₹";
            gb.transform.Find("close").GetComponent<Button>().onClick.AddListener(() =>
            {
                destroy_message_cashout(gb);
            });
            StartCoroutine(destroy_cashourmessage(gb));
            cancelbuttons[0].gameObject.SetActive(false);
            cashout[0].gameObject.SetActive(false);
            pluss[0].interactable = true;
            minuss[0].interactable = true;
            bet_10s[0].interactable = true;
            bet_50s[0].interactable = true;
            bet_100s[0].interactable = true;
            bet_500s[0].interactable = true;
            referesh_usercoins();
        }
        
    }
    /// <summary>
    /// Closes a cash-out popup automatically after three seconds.
    /// </summary>
    public IEnumerator destroy_cashourmessage(GameObject gb)
    {
        yield return new WaitForSeconds(3);
        destroy_message_cashout(gb);
    }
    /// <summary>
    /// Plays the popup's exit animation and destroys it half a second later. The empty catch covers
    /// a popup already destroyed by its close button when the three-second timer fires.
    /// </summary>
    public void destroy_message_cashout(GameObject gb)
    {
        try
        {
            gb.GetComponent<AnimatableObject>().Animate(false);
            Destroy(gb, 0.5f);
        }
        catch
        {

        }
    }
    /// <summary>
    /// Cancels slot 1's waiting stake and unlocks its controls. It then removes the first bet-list
    /// row whose amount text equals the stake, matching on the amount text only, and recounts the
    /// list.
    /// </summary>
    public void click_Cancel1(Text amount)
    {
        selected_bet_amount = System.Convert.ToInt32(amount.text);
        referesh_usercoins();
        aviator_SocketController.instance.cancel_bet(selected_bet_amount.ToString());
        cancelbuttons[0].gameObject.SetActive(false);
        cashout[0].gameObject.SetActive(false);
        pluss[0].interactable = true;
        minuss[0].interactable = true;
        bet_10s[0].interactable = true;
        bet_50s[0].interactable = true;
        bet_100s[0].interactable = true;
        bet_500s[0].interactable = true;
        referesh_usercoins();
        foreach (Transform transform in history_context)
        {
            if (transform.Find("bet/Text").GetComponent<Text>().text == amount.text)
            {
                Destroy(transform.gameObject);
                break;
            }
        }
        totalbetscount.text = "TOTAL BETS : <color='green'>" + history_context.childCount + "</color>";
    }
    /// <summary>
    /// Slot 2 counterpart of click_Cancel1.
    /// </summary>
    public void click_Cancel2(Text amount)
    {
        selected_bet_amount = System.Convert.ToInt32(amount.text);
        referesh_usercoins();
        aviator_SocketController.instance.cancel_bet(selected_bet_amount.ToString());
        cancelbuttons[1].gameObject.SetActive(false);
        cashout[1].gameObject.SetActive(false);
        pluss[1].interactable = true;
        minuss[1].interactable = true;
        bet_10s[1].interactable = true;
        bet_50s[1].interactable = true;
        bet_100s[1].interactable = true;
        bet_500s[1].interactable = true;
        referesh_usercoins();
        foreach(Transform transform in history_context)
        {
            if(transform.Find("bet/Text").GetComponent<Text>().text == amount.text)
            {
                Destroy(transform.gameObject);
                break;
            }
        }
        totalbetscount.text = "TOTAL BETS : <color='green'>" + history_context.childCount + "</color>";
    }

    /// <summary>
    /// Doubles the stake text: 10 becomes 20, then 40.
    /// </summary>
    public void plus(Text c_amount)
    {
        int value = System.Convert.ToInt32(c_amount.text);
        c_amount.text = (value*2).ToString();
    }

    /// <summary>
    /// Halves the stake with integer division, but only when it is above 10: 40 becomes 20 and 15
    /// becomes 7, while 10 or less is left unchanged.
    /// </summary>
    public void minus(Text c_amount)
    {
        int value = System.Convert.ToInt32(c_amount.text);
        if (value > 10) { c_amount.text = System.Convert.ToInt32(value / 2).ToString(); }
    }

    public void bet_10_click(Text c_amount)
    {
        c_amount.text = "10";
    }

    public void bet_50_click(Text c_amount)
    {
        c_amount.text = "50";
    }

    public void bet_100_click(Text c_amount)
    {
        c_amount.text = "100";
    }

    public void bet_500_click(Text c_amount)
    {
        c_amount.text = "500";
    }


    /// <summary>
    /// Filter 0 shows every row. Any other value shows only rows whose name, before the @, equals
    /// the local user id, and counts them for the total label.
    /// </summary>
    public void onclick_betfilter(int i)
    {
        int countval = 0;
        foreach (Transform tr  in history_context)
        {
            if (i == 0)
            {
                totalbetscount.text = "TOTAL BETS : <color='green'>" + history_context.childCount + "</color>";
                tr.gameObject.SetActive(true);
                continue;
            }
            if (GlobalGameManager.USER_ID == System.Convert.ToInt32(tr.name.Split('@')[0]))
            {
                countval++;
                tr.gameObject.SetActive(true);

            }
            else
            {
                tr.gameObject.SetActive(false);
            }
        }
        if (i != 0)
        {
            totalbetscount.text = "TOTAL BETS : <color='green'>" + countval + "</color>";
        }
    }
    /// <summary>
    /// Adds a row for each placed bet, named userid@betamount so onclick_betfilter can read the
    /// owner back. The balance is refreshed only for the local user's bets.
    /// </summary>
    public void onplacebet(int userid,int betamount,int type)
    {
        if (GlobalGameManager.USER_ID == userid)
        {
            referesh_usercoins();
        }

        var aa = Instantiate(history_prefab,history_context);
        aa.name = userid.ToString() + "@" + betamount;
        // The row prefab needs bet/Text, multi/Text and name children. The empty multiplier text
        // marks the row as not yet cashed out, and the name text holds the user id that oncashout
        // parses back.
        aa.transform.Find("bet/Text").GetComponent<Text>().text = betamount.ToString();
        aa.transform.Find("multi/Text").GetComponent<Text>().text = "";
        aa.transform.Find("name").GetComponent<Text>().text = userid.ToString();
        totalbetscount.text = "TOTAL BETS : <color='green'>" + history_context.childCount + "</color>";
    }
    /// <summary>
    /// Finds the first row with the same user and bet amount whose multiplier text is still empty,
    /// so two equal bets by one user are filled in list order. That row turns green, gets a badge
    /// by the same 1.9 threshold as set_history, and shows the multiplier and payout.
    /// </summary>
    public void oncashout(int userid, int betamount, float multi, float cashout)
    {

        referesh_usercoins();
        foreach (Transform transform in history_context)
        {
            if (System.Convert.ToInt32(transform.Find("name").GetComponent<Text>().text) == userid && System.Convert.ToInt32(transform.Find("bet/Text").GetComponent<Text>().text) == betamount && string.IsNullOrEmpty(transform.Find("multi/Text").GetComponent<Text>().text))
            {
                transform.GetComponent<Image>().sprite = greenimage;
                if (multi > 1.9)
                {
                    transform.Find("multi").GetComponent<Image>().sprite = ximages[1];
                }
                else {

                    transform.Find("multi").GetComponent<Image>().sprite = ximages[0];
                }

                transform.Find("multi/Text").GetComponent<Text>().text = multi + "x";
                transform.Find("cashout/Text").GetComponent<Text>().text = "" + cashout;

                return;
            }
        }
    }

    /// <summary>
    /// Writes the given balance to both coin labels; updatewalletbalance does the same.
    /// </summary>
    internal void onupdate_wallet_amount(float v)
    {
        coins_user.text = (v).ToString();
        coins_user1.text = (v).ToString();
    }

    /// <summary>
    /// Sets the static instance. Unity runs Awake before Start, so the instance is in place before
    /// this object's first balance request.
    /// </summary>
    void Awake()
    { 
        instance = this;
    }
    /// <summary>
    /// Runs each time the screen is enabled. Background music starts only if the first settings
    /// flag is on, and the betting panel and multiplier label start hidden.
    /// </summary>
    private void OnEnable()
    {
        if (GlobalGameManager.instance.GetSettingsData().settings[0])
        {
            bgsound.Play();
        }
        loading_pnl.gameObject.SetActive(false);
        xvalues.gameObject.SetActive(false);
    }


    /// <summary>
    /// Shows or hides the betting-window panel; the time argument is only logged. Calls are ignored
    /// while ResetData's fly-away runs. On show, the plane is snapped to its start and given the
    /// stop_to_new_position animation.
    /// </summary>
    public void update_place_bet_timmer(int time,bool isshow)
    {

        if (isstoppinganimation)
        {
            return;
        }
        Debug.Log("update timer = " + time);
        Debug.Log("update timer = " + isshow);
        if (isshow)
        {
            if (!loading_pnl.active)
            {
                loading_pnl.gameObject.SetActive(true);
            }
            if (loading_pnl.active)
            {
                aviator_fluw_away.transform.DOMove(start_postion.position, 0);
                Aviator_play_animation.GetComponent<Animator>().enabled = true;
                Aviator_play_animation.GetComponent<Animator>().Play("stop_to_new_position");
            }
        }
        else {
            // The panel's stop animation is triggered just before the panel is hidden.
            loading_pnl.GetComponent<Animator>().Play("stop");
            loading_pnl.gameObject.SetActive(false);
        }
        
    }

    /// <summary>
    /// One entry of round history. winNo is the round's final multiplier as text and must parse as
    /// a float in set_history.
    /// </summary>
    public class last_history
    {
        public string winNo;
    } 
   

    // Update is called once per frame
    void Update()
    {
    }

   

    /// <summary>
    /// Writes the value to both coin labels, as onupdate_wallet_amount does.
    /// </summary>
    internal void updatewalletbalance(float time)
    {

        coins_user.text = time.ToString();
        coins_user1.text = time.ToString();
    }
}
