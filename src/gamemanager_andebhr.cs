/*
 * Runs the client side of an Andar Bahar table: it draws bets, dealt cards, history and each
 * round's settlement, and sends the local player's bets to Socket_Controller_andar_bahar.
 * click_place_bet draws the local player's coin, updates the totals and sends the bet. onplacebet
 * draws coins for other players, and settrumpcard, add_andar_card and add_bahat_card show the
 * joker and the dealt cards. onWinner_Update records the local payout, which ResetData later uses
 * to settle the round. The round state lives in fields and on-screen labels: the Text totals,
 * totalbet_amount, winning_amount, trumpcardno and the coin objects parented under
 * type_bets_transform. Bets are accepted only while update_place_bet_timmer keeps the countdown
 * text visible.
 */
using DG.Tweening;
using Newtonsoft.Json;
using SocketIO_tp;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using tp;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Scene singleton, set in Awake, that both the socket controller and UI buttons call into; each
/// round's data is kept in the fields below.
/// </summary>
public class gamemanager_andebhr : MonoBehaviour
{
    /// <summary>
    /// Profiles of opponents shown at the table; onplacebet finds them by userid, and ResetData
    /// picks indices 0 to 4, so at least five entries are needed.
    /// </summary>
    public List<opponenet_player_scripts> players_opppent_profile;
    public Text andar_my_Total;
    public Text andar_Total;
    public Text bahar_my_Total;
    public Text bahar_Total;
    /// <summary>
    /// Chip multiplier, not the bet itself: click_place_bet stakes ten times this, so the default
    /// 10 places 100.
    /// </summary>
    public int selected_bet_amount;
    public Text PlaceBet_time_txt;
    public Image Joker_img;
    public Text Joker_card_count;
    /// <summary>
    /// Bet areas: index 0 is Andar and index 1 is Bahar, reached as type - 1. Each needs at least
    /// 20 children to serve as landing spots for coins.
    /// </summary>
    public Transform[] type_bets_transform;
    public GameObject Coin_prefab;
    /// <summary>
    /// Five coin sprites chosen by getcoinsprite according to amount.
    /// </summary>
    public Sprite[] betsimages;
    /// <summary>
    /// users[0] is the local player's avatar and users[1] is the spot coins fly to and from for
    /// players without a shown profile.
    /// </summary>
    public Transform[] users;
    public Text online_player_count;
    public Text name;
    public RawImage profile;
    /// <summary>
    /// Card faces, indexed by the 1-based card index minus one.
    /// </summary>
    public Sprite[] Cards;
    public GameObject Card_prefab;
    public Transform Andrcardcontext;
    public Transform Baharcardcontext;
    public Sprite Back_Card_sprite;
    public Text[] Last_trumps_texts;
    public GameObject history_prefav;
    public Transform history_context;
    public Sprite isandar_sprite;
    public GameObject startbetting;
    public GameObject stopbetting;
    public GameObject message_pnl;
    public Text coins_user;
    public Text message_txt;
    public GameObject win_amount_animation;
    public Sprite loss_txt_sprite;
    /// <summary>
    /// Value of the current joker; each dealt card with the same value lights that side's win
    /// marker.
    /// </summary>
    public int trumpcardno = 0;
    public Transform andarcard_new;
    public Transform baharcard_new;
    public Transform deler_transform;
    public int cardcount = 0;
    public GameObject win_prefab;
    public GameObject baharwin_gameobject;
    public GameObject andarwin_gameobject;
    /// <summary>
    /// Sum of the local player's bets this round; ResetData compares it with winning_amount and
    /// then clears it.
    /// </summary>
    public int totalbet_amount = 0;
    /// <summary>
    /// Local player's payout for the round, set by onWinner_Update and cleared by ResetData.
    /// </summary>
    public int winning_amount = 0;
    public static gamemanager_andebhr instance;
    private void Start()
    {
        // Shows the first gamePoints entry as the starting balance; onupdate_wallet_amount
        // replaces it later.
        coins_user.text = GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0];
        referesh_usercoins();
        // Random.Range with ints excludes the upper bound, so this shows a number from 100 to 499.
        online_player_count.text = "Online - " + UnityEngine.Random.Range(100, 500);
        name.text = GlobalGameManager.instance.GetPlayerPersonalDetails().userName;
        profile.texture=  GlobalGameManager.playerProfileImage;
        selected_bet_amount = 10;

    }

    public void select_bet_amount(int amount)
    {
        selected_bet_amount = amount;
    }

    public void set_history(List<Socket_Controller_andar_bahar.last_history> data)
    {        

        // Destroy takes effect at the end of the frame, so the children can be destroyed while
        // they are being enumerated. Old entries stay visible for the rest of the frame.
        foreach (Transform bf in history_context)
        {           
            Destroy(bf.gameObject);
        }

        foreach (Socket_Controller_andar_bahar.last_history vg in data)
        {
            GameObject gm = Instantiate(history_prefav, history_context);
            Debug.Log("isandar = " + vg.isAndar);
            // An entry with "1" in isAndar gets the Andar sprite; any other entry keeps the
            // prefab's default sprite.
            if (vg.isAndar.Contains("1"))
            {
                gm.GetComponent<Image>().sprite = isandar_sprite;
            }
        }
    }


    /// <summary>
    /// Stores the joker value for the match checks in the card-adding coroutines and shows its
    /// face. cardsindex is 1-based, so a value of 0 would index out of range.
    /// </summary>
    public void settrumpcard(int cardsindex, int cardno)
    {

        trumpcardno = cardno;
        Debug.LogError("onupdateTrumpCard card index settings = " + cardsindex);
        Debug.LogError("onupdateTrumpCard Card Number = " + trumpcardno);

        Joker_img.sprite = Cards[cardsindex-1];
        Joker_card_count.text = "0";

    }

    /// <summary>
    /// Deals a card to the Bahar side. The joker check runs first so the win marker and the burst
    /// over type_bets_transform[1] appear as the card arrives. The face swap happens halfway
    /// through the half-second flip.
    /// </summary>
    public IEnumerator add_bahat_card(int cardsindex, int cardno)
    {
        SoundManager.instance.PlayCardMoveSound();
        bool ismatached = false;
        if (trumpcardno == cardno)
        {
            ismatached = true;
            baharwin_gameobject.transform.Find("win").gameObject.SetActive(true);
            Debug.Log(" andar matched");
            Destroy(Instantiate(win_prefab, type_bets_transform[1]), 3);

        }
        Debug.Log(cardsindex);
        // Reuses the existing card slot, normally the placeholder from setcard_first, and creates
        // one only if the slot is empty.
        if (baharcard_new.transform.childCount == 0)
        {
            Instantiate(Card_prefab, baharcard_new);
        }

        Transform go = baharcard_new.transform.GetChild(0);

        go.GetComponent<Image>().sprite = Back_Card_sprite;
        go.transform.DORotate(new Vector3(0, 0, 0), 0.5f);
        yield return new WaitForSeconds(.25f);
        go.GetComponent<Image>().sprite = Cards[cardsindex - 1];

        yield return new WaitForSeconds(.25f);
        go.transform.rotation = new Quaternion(0, 0, 0, 0);

    }

    /// <summary>
    /// Pulses the object's scale to 1.05 and back twice, taking about one second in total.
    /// </summary>
    public IEnumerator animate_winobject(GameObject gm)
    {

        gm.transform.DOScale(new Vector3(1.05f, 1.05f, 1.05f), 0.25f);
        yield return new WaitForSeconds(0.25f);
        gm.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.25f);
        yield return new WaitForSeconds(0.25f);

        Debug.Log("animation playing " + gm.name);
        gm.transform.DOScale(new Vector3(1.05f, 1.05f, 1.05f), 0.25f);
        yield return new WaitForSeconds(0.25f);
        gm.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.25f);
        yield return new WaitForSeconds(0.25f);

    }

    /// <summary>
    /// Plays the panel's entry animation, keeps it visible for two seconds, then hides it. The
    /// panel is only deactivated, so the same one can be shown again next round.
    /// </summary>
    public IEnumerator start_betting_stop_betting_destroy(GameObject pnl)
    {
        pnl.GetComponent<AnimatableObject>().Animate(true);
        pnl.SetActive(true);
        yield return new WaitForSeconds(2f);
        pnl.SetActive(false);
    }
    /// <summary>
    /// Mirrors add_bahat_card for the Andar side, using andarcard_new and type_bets_transform[0].
    /// </summary>
    public IEnumerator add_andar_card(int cardsindex, int cardno)
    {
        SoundManager.instance.PlayCardMoveSound();
        bool ismatached = false;
        if (trumpcardno == cardno)
        {
            ismatached = true;

            andarwin_gameobject.transform.Find("win").gameObject.SetActive(true);
            Debug.Log(" andar matched");
            Destroy(Instantiate(win_prefab, type_bets_transform[0]), 3);

        }


        if (andarcard_new.transform.childCount == 0)
        {
            Instantiate(Card_prefab, andarcard_new);
        }

        Transform go = andarcard_new.transform.GetChild(0);
        go.GetComponent<Image>().sprite = Back_Card_sprite;
        go.transform.DORotate(new Vector3(0, 0, 0), 0.5f);
        yield return new WaitForSeconds(.25f);
        go.GetComponent<Image>().sprite = Cards[cardsindex - 1];

        yield return new WaitForSeconds(.25f);
        go.transform.rotation = new Quaternion(0, 0, 0, 0);

    }

    /// <summary>
    /// Writes up to ten recent joker values to Last_trumps_texts and turns "1", "11", "12" and "13"
    /// into A, J, Q and K. The caller's list is changed in place. A shorter list fills only that
    /// many labels and leaves the rest unchanged.
    /// </summary>
    public void set_10_History_trump_texts(List<string> lastTrumps)
    {

        for (int i = 0; i < 10; i++)
        {
            if (lastTrumps.Count <= i)
            {
                break;
            }

            if (lastTrumps[i] == "11")
            {
                lastTrumps[i] = "J";
            }

            if (lastTrumps[i] == "12")
            {
                lastTrumps[i] = "Q";
            }
            if (lastTrumps[i] == "13")
            {
                lastTrumps[i] = "K";
            }
            if (lastTrumps[i] == "1")
            {
                lastTrumps[i] = "A";
            }
            if(lastTrumps.Count > i)
            {
                Last_trumps_texts[i].text = lastTrumps[i];

            }


        }

    }

    public void exit()
    {
        StartCoroutine(exit_couruntine());
    }

    /// <summary>
    /// Destroys the socket and data singletons, then waits half a second so those deferred destroys
    /// finish. Only after that does it mark the socket state, disconnect, turn background music
    /// back on and load scene 0.
    /// </summary>
    public IEnumerator exit_couruntine()
    {
        if (SocketIOComponent.instance != null) Destroy(SocketIOComponent.instance.gameObject);
        if (tp.TestSocketIO.Instance != null) Destroy(tp.TestSocketIO.Instance.gameObject);
        if (tp.DataManager.Instance != null) Destroy(tp.DataManager.Instance.gameObject);
        yield return new WaitForSeconds(0.5f);
        Socket_Controller_andar_bahar.instance.SetSocketState(SocketState.NULL);
        Socket_Controller_andar_bahar.instance.socketManager.Socket.Disconnect();
        SoundManager.instance.ToggleBgMusic(true);
        SceneManager.LoadScene(0);
    }



    /// <summary>
    /// Ends a round and starts the next one. It clears cards and totals, shows the local player's
    /// net result, and sends the local payout coins to users[0]. The remaining coins go to random
    /// opponents or users[1]. Last, it announces betting and deals new placeholder cards.
    /// </summary>
    public void ResetData()
    {
        // Only children whose names contain "Card" are removed, which includes the Card_Tiger and
        // Card_Dargon placeholders from setcard_first.
        foreach (Transform gm in andarcard_new)
        {
            if (gm.name.Contains("Card"))
            {
                Destroy(gm.gameObject);
            }
        }

        foreach (Transform gm in baharcard_new)
        {
            if (gm.name.Contains("Card"))
            {
                Destroy(gm.gameObject);
            }
        }
        andar_my_Total.text = "0";
        andar_Total.text = "0";
        bahar_my_Total.text = "0";
        bahar_Total.text = "0";
        andarwin_gameobject.transform.Find("win").gameObject.SetActive(false);
        baharwin_gameobject.transform.Find("win").gameObject.SetActive(false);
        cardcount = 0;
        Joker_card_count.text = cardcount.ToString();

        foreach (Transform gm in Andrcardcontext)
        {
            Destroy(gm.gameObject);
        }
        foreach (Transform gm in Baharcardcontext)
        {
            Destroy(gm.gameObject);
        }

        List<GameObject> reset_datalist = new List<GameObject>();
        List<GameObject> value_10_list = new List<GameObject>();
        List<GameObject> value_50_list = new List<GameObject>();
        List<GameObject> value_100_list = new List<GameObject>();
        List<GameObject> value_1000_list = new List<GameObject>();
        List<GameObject> value_5000_list = new List<GameObject>();

        foreach (Transform placetypes in type_bets_transform)
        {
            foreach (Transform gm in placetypes)
            {
                if (gm.name.Contains("andrbaharcoin"))
                {
                    // Reads the amount from the coin name set at creation,
                    // "andrbaharcoin@<amount>_b". For example, "andrbaharcoin@100_b" splits to
                    // "100". Coins whose amount is not one of the five listed are not sorted into
                    // any list.
                    int value = System.Convert.ToInt32(gm.name.Split('@')[1].Split('_')[0]);
                    Debug.Log("bet_amount data add = " + value);
                    if (value == 10)
                    {
                        value_10_list.Add(gm.gameObject);
                    }
                    else if (value == 50)
                    {
                        value_50_list.Add(gm.gameObject);
                    }
                    else if (value == 100)
                    {
                        value_100_list.Add(gm.gameObject);
                    }
                    else if (value == 1000)
                    {
                        value_1000_list.Add(gm.gameObject);
                    }
                    else if (value == 5000)
                    {
                        value_5000_list.Add(gm.gameObject);
                    }
                }
            }
        }



        int reset_bet_amount = winning_amount;
        winning_amount = 0;
        int user_totalbet_amount = totalbet_amount;
        totalbet_amount = 0;
        // Net result is the payout minus the stake. For example, a stake of 300 with a payout of 0
        // shows "-300", and a payout of 500 shows "+200". When the two are equal, nothing is
        // shown.
        if (user_totalbet_amount > reset_bet_amount)
        {
            int res_total = (user_totalbet_amount - reset_bet_amount);
            GameObject go = Instantiate(win_amount_animation, users[0]);
            go.GetComponent<Image>().sprite = loss_txt_sprite;
            go.transform.Find("Text").GetComponent<Text>().color = Color.red;
            go.transform.Find("Text").GetComponent<Text>().text = "-" + res_total;
            go.transform.Find("coin").gameObject.SetActive(false);
            go.transform.Find("crown").gameObject.SetActive(false);
            go.GetComponent<Animator>().Play("win_amount_txt_animation");
            Destroy(go, 3);
        }
        else if (user_totalbet_amount != reset_bet_amount)
        {
            int res_total = (reset_bet_amount - user_totalbet_amount);
            GameObject go = Instantiate(win_amount_animation, users[0]);
            go.transform.Find("Text").GetComponent<Text>().text = "+" + res_total;
            go.transform.Find("coin").gameObject.SetActive(true);
            go.transform.Find("crown").gameObject.SetActive(true);
            go.GetComponent<Animator>().Play("win_amount_txt_animation");
            Destroy(go, 3);
        }
        Debug.LogError("reset_bet_amount = " + reset_bet_amount);

        // Chooses coins worth the payout greedily from the largest denomination down, never taking
        // more coins than exist. For example, a payout of 1250 with two 1000s, one 100 and three
        // 50s takes one 1000 (250 left), then the only 100 (150 left), then all three 50s (0
        // left).
        if (reset_bet_amount >= 5000)
        {
            int count = reset_bet_amount / 5000;
            if (count < value_5000_list.Count)
            {
                reset_bet_amount -= (count * 5000);
                reset_datalist.AddRange(value_5000_list.GetRange(0, count));
            }
            else
            {
                reset_bet_amount -= (value_5000_list.Count * 5000);
                reset_datalist.AddRange(value_5000_list.GetRange(0, value_5000_list.Count));
            }

        }

        if (reset_bet_amount >= 1000)
        {
            int count = reset_bet_amount / 1000;
            if (count < value_1000_list.Count)
            {
                reset_bet_amount -= (count * 1000);
                reset_datalist.AddRange(value_1000_list.GetRange(0, count));
            }
            else
            {
                reset_bet_amount -= (value_1000_list.Count * 1000);
                reset_datalist.AddRange(value_1000_list.GetRange(0, value_1000_list.Count));
            }

        }
        if (reset_bet_amount >= 100)
        {
            int count = reset_bet_amount / 100;
            if (count < value_100_list.Count)
            {
                reset_bet_amount -= (count * 100);
                reset_datalist.AddRange(value_100_list.GetRange(0, count));
            }
            else
            {
                reset_bet_amount -= (value_100_list.Count * 100);
                reset_datalist.AddRange(value_100_list.GetRange(0, value_100_list.Count));
            }

        }
        if (reset_bet_amount >= 50)
        {
            int count = reset_bet_amount / 50;
            if (count < value_50_list.Count)
            {
                reset_bet_amount -= (count * 50);
                reset_datalist.AddRange(value_50_list.GetRange(0, count));
            }
            else
            {
                reset_bet_amount -= (value_50_list.Count * 50);
                reset_datalist.AddRange(value_50_list.GetRange(0, value_50_list.Count));
            }

        }
        if (reset_bet_amount >= 10)
        {
            int count = reset_bet_amount / 10;
            if (count < value_10_list.Count)
            {
                reset_bet_amount -= (count * 10);
                reset_datalist.AddRange(value_10_list.GetRange(0, count));
                // Removing the chosen tens stops the remainder step below from picking the same
                // coin twice.
                value_10_list.RemoveRange(0, count);
            }
            else
            {
                reset_bet_amount -= (value_10_list.Count * 10);
                reset_datalist.AddRange(value_10_list.GetRange(0, value_10_list.Count));
                value_10_list.RemoveAll(x=>x==x);
            }

        }
       
        // A leftover from 1 to 9 still returns one more 10 coin if any remain, so small remainders
        // are rounded up.
        if(reset_bet_amount <10 && value_10_list.Count >0 && reset_bet_amount !=0)
        {
            reset_datalist.Add(value_10_list[0]);
        }
        Debug.Log("Gms COunt = " + reset_datalist.Count);

        foreach (GameObject bf in reset_datalist)
        {
            // Reparenting takes these coins out of the bet areas right away, so the loops below do
            // not move them again.
            bf.transform.SetParent(users[0]);
            bf.transform.DOMove(users[0].transform.position, 1f);
            Destroy(bf.gameObject, 1.2f);
        }


        foreach (Transform placetypes in type_bets_transform)
        {
            foreach (Transform gm in placetypes)
            {
                if (gm.name.Contains("andrbaharcoin"))
                {                   
                    // Gives each remaining coin one chance in three of going to a random opponent,
                    // who also gets a random gain or loss popup. The other coins go to users[1].
                    if (UnityEngine.Random.Range(0, 3) == 1)
                    {
                        int randomusr = UnityEngine.Random.Range(0, 5);
                        // A random amount from -5000 to 19999: positive values show a green gain,
                        // negative values a red loss, and zero shows nothing.
                        int lossamount = UnityEngine.Random.Range(-5000, 20000);
                        if(lossamount>0)
                        {
                            int res_total = (lossamount);
                            GameObject go = Instantiate(win_amount_animation, players_opppent_profile[randomusr].transform);
                            go.transform.Find("Text").GetComponent<Text>().text = "+" + res_total;
                            go.transform.Find("coin").gameObject.SetActive(true);
                            go.transform.Find("crown").gameObject.SetActive(true);
                            go.GetComponent<Animator>().Play("win_amount_txt_animation");
                            Destroy(go, 3);

                        }else if (lossamount != 0)
                        {
                            int res_total = (-lossamount);
                            GameObject go = Instantiate(win_amount_animation, players_opppent_profile[randomusr].transform);
                            go.GetComponent<Image>().sprite = loss_txt_sprite;
                            go.transform.Find("Text").GetComponent<Text>().color = Color.red;
                            go.transform.Find("Text").GetComponent<Text>().text = "-" + res_total;
                            go.transform.Find("coin").gameObject.SetActive(false);
                            go.transform.Find("crown").gameObject.SetActive(false);
                            go.GetComponent<Animator>().Play("win_amount_txt_animation");
                            Destroy(go, 3);
                        }
                     
                        gm.transform.DOMove(players_opppent_profile[randomusr].transform.position, 1f);                      
                        Destroy(gm.gameObject, 1.2f);                      
                       
                    }
                    else
                    {
                        gm.transform.DOMove(users[1].transform.position, 1f);
                        Destroy(gm.gameObject, 1.2f);
                    }
                }
            }         
            // Destroy is deferred, so the coins handled above are still children here and are
            // processed again. This pass also reparents each one to where it moves.
            foreach (Transform gm in placetypes)
            {
                if (gm.name.Contains("andrbaharcoin"))
                {
                    if (UnityEngine.Random.Range(0, 3) == 1)
                    {
                        int randomusr = UnityEngine.Random.Range(0, 5);
                        gm.SetParent(players_opppent_profile[randomusr].transform);
                        gm.transform.DOMove(players_opppent_profile[randomusr].transform.position, 1f);
                        Destroy(gm.gameObject, 1.2f);
                    }
                    else
                    {
                        gm.SetParent(users[1]);
                        gm.transform.DOMove(users[1].transform.position, 1f);
                        Destroy(gm.gameObject, 1.2f);
                    }
                }
            }
        }
        SoundManager.instance.Play_startbetting_TXT_Sound();
        StartCoroutine(start_betting_stop_betting_destroy(startbetting));
        // Runs in the same frame as the destroys above. The new placeholders become the only
        // children once the old cards are removed at the end of the frame.
        setcard_first();
    }

    /// <summary>
    /// Deals one face-down card from the dealer to each side, named so that the next ResetData
    /// finds and removes it.
    /// </summary>
    internal void setcard_first()
    {
        GameObject gm = Instantiate(Card_prefab, deler_transform);
        gm.name = "Card_Tiger";
        GameObject gm2 = Instantiate(Card_prefab, deler_transform);
      
        gm2.name = "Card_Dargon";

        gm.transform.DOMove(andarcard_new.position, 1f);
        gm2.transform.DOMove(baharcard_new.position, 1f);

        // SetParent keeps the world position by default, so the move tween that has already
        // started continues from the dealer.
        gm.transform.SetParent(andarcard_new);
        gm2.transform.SetParent(baharcard_new);

        SoundManager.instance.PlayCardMoveSound();
        SoundManager.instance.Play_startbetting_TXT_Sound();
    }



    public void referesh_usercoins()
    {

    }


    public void click_place_bet(int type)
    {
        // Stake is ten times the selected chip value.
        int bet_amount = selected_bet_amount * 10;       
        // Rejects the bet only when the stake is at least the first gamePoints value and one of
        // the other two tests also holds. For example, with 95 points and 50 bonus coins, a stake
        // of 100 passes: 100 >= 95, but 10 < 50 and 90 < 95. With 80 points, the 90 test fails, so
        // the bet is refused.
        if ((System.Convert.ToInt32(bet_amount) >= float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0]))
         && ((System.Convert.ToInt32(bet_amount) / 10 >= GlobalGameManager.instance.GetPlayerPersonalDetails().bonusCoins) || (System.Convert.ToInt32(bet_amount) - System.Convert.ToInt32(bet_amount) / 10 >= float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0]))))
        {
            message_pnl.SetActive(true);
            message_txt.text = "insufficient balance.";
            return;
        }

        // Bets count only while the countdown text is shown; OnEnable hides it, and
        // update_place_bet_timmer shows or hides it.
        if (PlaceBet_time_txt.gameObject.active)
        {
            if (type == 1)
            {
                // The labels themselves hold the running totals; they are parsed, increased and
                // written back, and ResetData sets them to "0" again.
                andar_Total.text = (System.Convert.ToInt32(andar_Total.text) + bet_amount).ToString();
                andar_my_Total.text = (System.Convert.ToInt32(andar_my_Total.text) + bet_amount).ToString();
            }
            else
            {
                bahar_Total.text = (System.Convert.ToInt32(bahar_Total.text) + bet_amount).ToString();
                bahar_my_Total.text = (System.Convert.ToInt32(bahar_my_Total.text) + bet_amount).ToString();
            }


            GameObject go = Instantiate(Coin_prefab, users[0]);
            go.name = "andrbaharcoin@" + bet_amount + "_b";
            StartCoroutine(animateprofile(users[0].GetComponent<Animator>(), users[0].name));
            go.GetComponent<Image>().sprite = getcoinsprite(bet_amount);

            // Parenting the coin to the bet area is what lets ResetData find it. Random.Range(0,
            // 20) picks a landing child from 0 to 19.
            go.transform.parent = type_bets_transform[type - 1];
            int upto = UnityEngine.Random.Range(0, 20);
            go.transform.DOMove(type_bets_transform[type - 1].GetChild(upto).position, 0.5f);
          

            totalbet_amount += bet_amount;

            // Lowers the locally held mainWallet string before the bet is sent to the server.
            GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet = ((float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet) - bet_amount).ToString());

            Socket_Controller_andar_bahar.instance.Place_bet(bet_amount.ToString(), type.ToString());

        }

    }
    public IEnumerator animateprofile(Animator user, string name)
    {
        yield return new WaitForSeconds(0.4f);      
    }
    /// <summary>
    /// Draws a bet placed by another player. The local player's own bets are skipped because
    /// click_place_bet has already drawn them. A known opponent's coin starts at their avatar and
    /// adds to the side total. Any other player's coin starts at users[1] and leaves the totals
    /// unchanged.
    /// </summary>
    public IEnumerator onplacebet(int userid, int betamount, int type)
    {

        GetComponent<AudioSource>().Play();
        if (userid != GlobalGameManager.USER_ID)
        {

            if (players_opppent_profile.Exists(x => x.userid == userid.ToString()))
            {
                if (type == 1)
                {
                    andar_Total.text = (System.Convert.ToInt32(andar_Total.text) + betamount).ToString();
                }
                else
                {
                    bahar_Total.text = (System.Convert.ToInt32(bahar_Total.text) + betamount).ToString();
                }

                GameObject go = Instantiate(Coin_prefab, players_opppent_profile.Find(x => int.Parse(x.userid) == userid).gameObject.transform);
                go.name = "andrbaharcoin@" + betamount + "_b";

                StartCoroutine(animateprofile(players_opppent_profile.Find(x => int.Parse(x.userid) == userid).gameObject.GetComponent<Animator>(), players_opppent_profile.Find(x => int.Parse(x.userid) == userid).gameObject.name));

                go.GetComponent<Image>().sprite = getcoinsprite(betamount);

                yield return new WaitForSeconds(0.1f);
                int upto = UnityEngine.Random.Range(0, 20);

                go.transform.DOMove(type_bets_transform[type - 1].GetChild(upto).position, 0.7f).SetEase(Ease.OutBack).OnComplete(() => { });
                yield return new WaitForSeconds(0.7f);
                // The coin joins the bet area only after its 0.7-second flight. Until then,
                // ResetData does not find it.
                go.transform.parent = type_bets_transform[type - 1];
                go.transform.DOScaleX(1.2f, 0.4f);
                go.transform.DOScaleY(1.2f, 0.4f);
            }
            else
            {
                GameObject go = Instantiate(Coin_prefab, users[1]);
                go.name = "andrbaharcoin@" + betamount + "_b";

                StartCoroutine(animateprofile(users[1].gameObject.GetComponent<Animator>(), users[1].gameObject.name));
                go.GetComponent<Image>().sprite = getcoinsprite(betamount);

                yield return new WaitForSeconds(0.1f);

                int upto = UnityEngine.Random.Range(0, 20);

                go.transform.DOMove(type_bets_transform[type - 1].GetChild(upto).position, 0.7f).SetEase(Ease.OutBack);
                yield return new WaitForSeconds(0.7f);
                go.transform.parent = type_bets_transform[type - 1];

                go.transform.DOScaleX(1.2f, 0.4f);
                go.transform.DOScaleY(1.2f, 0.4f);
            }
        }
    }

    /// <summary>
    /// Keeps the payout only for the local user; ResetData uses it later to settle the round.
    /// </summary>
    public void onWinner_Update(int userid, int betamount)
    {
        GetComponent<AudioSource>().Play();
        if (userid == GlobalGameManager.USER_ID)
        {
            winning_amount = betamount;
            Debug.LogError("winning amount = " + winning_amount);
        }
    }

    /// <summary>
    /// Maps an amount to a coin sprite by upper bound. For example, 100 uses betsimages[0], 250
    /// uses [1] and 20000 uses [4].
    /// </summary>
    public Sprite getcoinsprite(int amt)
    {
        if (amt <= 100)
        {
            return betsimages[0];
        }
        else if (amt <= 500)
        {
            return betsimages[1];
        }
        else if (amt <= 1000)
        {
            return betsimages[2];
        }
        else if (amt <= 10000)
        {
            return betsimages[3];
        }
        else
        {
            return betsimages[4];
        }
    }

    private void Awake()
    {

        instance = this;

    }


    public void OnUserProfileDownloaded(Texture2D userProfileSprite)
    {
    }

    IEnumerator WaitAndDownloadImage(string imageUrl, string imageName, Action<Texture2D> callBackMathod)
    {
        // The callback gets null when no texture arrives. Otherwise it gets a named RGB24 copy
        // without mipmaps. The request is disposed in both cases.
        WWW www = new WWW(imageUrl);
        yield return www;
        if (www.texture == null)
        {
            Debug.LogError("Error while downloading opponent profile picture ...");
            if (callBackMathod != null)
            {
                callBackMathod(null);
            }
        }
        else
        {
            Texture2D profile = new Texture2D(www.texture.width, www.texture.height, TextureFormat.RGB24, false);
            www.LoadImageIntoTexture(profile);
            profile.name = imageName;
            if (callBackMathod != null)
            {
                callBackMathod(profile);
            }
        }
        www.Dispose();
        
    }

    #region UnityCallbacks

    /// <summary>
    /// Starts each enable with betting closed until the first countdown tick.
    /// </summary>
    private void OnEnable()
    {
        PlaceBet_time_txt.gameObject.SetActive(false);
    }
    #endregion

    /// <summary>
    /// With isshow true, shows the seconds left and so opens betting. With false, it closes
    /// betting, plays the stop sound and shows the stop panel for two seconds.
    /// </summary>
    public void update_place_bet_timmer(int time, bool isshow)
    {
        if (isshow)
        {
            PlaceBet_time_txt.gameObject.SetActive(true);
            PlaceBet_time_txt.text = "Place Bet : " + time + "s";
        }
        else
        {
            SoundManager.instance.Play_stopbetting_TXT_Sound();
            StartCoroutine(start_betting_stop_betting_destroy(stopbetting));
            PlaceBet_time_txt.gameObject.SetActive(false);
        }
    }


    // Update is called once per frame
    void Update()
    {
    }

    internal void onupdate_wallet_amount(float v)
    {
        coins_user.text = v.ToString();
    }
}
