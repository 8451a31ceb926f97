/*
 * Runs one table of a wheel game in the Unity scene: the local player's chips, other players'
 * chips, the betting countdown, the wheel result, the end-of-round payout animation and the
 * history strip. A local bet draws a chip, takes the amount off the cached mainWallet and forwards
 * it through Dreamcatcher_SocketController.Place_bet. The other public entry points, several of
 * them coroutines, apply round events. set_history, onupdate_wallet_amount and onWinner_Update
 * first wait until Dream_Catcher_wheel_rotation.instance.isSpin clears, so their changes appear
 * only after the wheel stops. Chip objects carry their value in the name
 * "andrbaharcoin@<amount>_b", and ResetData parses that name to settle the round.
 */
using DG.Tweening;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Dreamcatcher_SocketController;

public class Dreamcatcher_gamemanager : MonoBehaviour
{
    /// <summary>
    /// Awake sets both static fields to the same object, so either name reaches this component.
    /// </summary>
    public static Dreamcatcher_gamemanager instance,Instance;

    private void Awake()
    {
        instance = this;
        Instance = this;
    }

    [Header("online")]
    internal bool start_wheel_rotaion = false;
    internal Sprite coinbetsprite; public AudioSource wheel_sound;
    internal JSONObject lastTen;
    public Transform[] users;
    public GameObject win_amount_animation;
    public Sprite loss_txt_sprite;
    /// <summary>
    /// click_place_bet multiplies this by 10, so the value 10 set in Start places 100-point chips.
    /// </summary>
    public int selected_bet_amount;
    public Text PlaceBet_time_txt;
    public Transform[] type_bets_transform;
    public GameObject Coin_prefab;
    public Sprite[] betsimages;
    public Text[] Last_trumps_texts;
    public GameObject history_prefav;
    public Transform history_context;
    public Sprite isandar_sprite;
    public GameObject startbetting;
    public GameObject stopbetting;
    public GameObject andar_animatable_onject;
    public GameObject bahar_animatable_onject;
    public GameObject message_pnl;

    public Text coins_user;
    public Text User_name;
    public Text online_player_count;
    public Text message_txt;
    public RawImage profile;

    public Text[] total_bets;

    public Text[] total_MYbets;

    public int trumpcardno;
    public int cardcount;

    public Transform placebet_transform_start;

    public Text winamount_txt;
    /// <summary>
    /// Set by onWinner_Update for the local user only; ResetData reads it and then zeroes it.
    /// </summary>
    public int winning_amount;

    /// <summary>
    /// Running total of this round's click_place_bet amounts; double_auto_place_bet does not add to
    /// it, and ResetData zeroes it.
    /// </summary>
    private int totalbet_amount;
    public GameObject Win_Gameobject;
    public void start_rotation_sound()
    {
        Debug.LogError("playing start sound=");
        wheel_sound.Play();
    }
    public void stop_rotation_sound()
    {
        Debug.LogError("playing Stop sound=");
        wheel_sound.Stop();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Any exception here is swallowed, so a failure partway through leaves the later fields at
        // their inspector values; for example, a missing gamePoints entry leaves
        // selected_bet_amount unset.
        try
        {
            referesh_usercoins();


            coins_user.text = GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0];
            // The online count is a random figure from 100 to 499, because the int overload of
            // Random.Range excludes its upper bound.
            online_player_count.text = "Online - " + UnityEngine.Random.Range(100, 500);
            User_name.text = GlobalGameManager.instance.GetPlayerPersonalDetails().userName;
            profile.texture = GlobalGameManager.playerProfileImage;

            selected_bet_amount = 10;
        }
        catch
        {

        }



    }

    public void select_bet_amount(int amount)
    {
        selected_bet_amount = amount;
    }
    /// <summary>
    /// Waits for the wheel to stop, clears the strip, then builds one entry per history item,
    /// coloured by indexing colors with winNo. Unity's Destroy is deferred to the end of the frame,
    /// so the old entries briefly coexist with the new ones.
    /// </summary>
    public IEnumerator set_history(List<last_history> data)
    {
        Debug.LogError("set history data ");
        yield return new WaitUntil(() => !Dream_Catcher_wheel_rotation.instance.isSpin);
        foreach (Transform id in history_context)
        {
            Destroy(id.gameObject);
        }
        foreach (var item in data)
        {
            var instant = Instantiate(history_prefav, history_context);
            Debug.LogError("set history data2  " + item.winNo);
            instant.GetComponent<Image>().color = Dream_Catcher_wheel_rotation.instance.colors[Convert.ToInt32(item.winNo)];
            // Maps the result index to its label: 0→1, 1→2, 2→5, 3→10, 4→20, 5→40. Any other index
            // keeps the prefab's own text.
            if (Convert.ToInt32(item.winNo) == 0)
            {
                instant.transform.Find("Text").GetComponent<Text>().text = "1";
            }
            else if (Convert.ToInt32(item.winNo) == 1)
            {
                instant.transform.Find("Text").GetComponent<Text>().text = "2";
            }
            else if (Convert.ToInt32(item.winNo) == 2)
            {
                instant.transform.Find("Text").GetComponent<Text>().text = "5";
            }
            else if (Convert.ToInt32(item.winNo) == 3)
            {
                instant.transform.Find("Text").GetComponent<Text>().text = "10";
            }
            else if (Convert.ToInt32(item.winNo) == 4)
            {
                instant.transform.Find("Text").GetComponent<Text>().text = "20";
            }
            else if (Convert.ToInt32(item.winNo) == 5)
            {
                instant.transform.Find("Text").GetComponent<Text>().text = "40";
            }
        }
    }

    /// <summary>
    /// Only cardno is stored; cardsindex is ignored.
    /// </summary>
    public void settrumpcard(int cardsindex, int cardno)
    {
        trumpcardno = cardno;
    }


    /// <summary>
    /// Pulses the object to 105% and back twice, one second in all. Each wait matches its tween's
    /// 0.25 s, so a tween ends before the next one starts.
    /// </summary>
    public IEnumerator animate_winobject(GameObject gm)
    {
        gm.transform.DOScale(new Vector3(1.05f, 1.05f, 1.05f), 0.25f);
        yield return new WaitForSeconds(0.25f);
        gm.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f);
        yield return new WaitForSeconds(0.25f);
        Debug.Log("animation playing " + gm.name);

        gm.transform.DOScale(new Vector3(1.05f, 1.05f, 1.05f), 0.25f);
        yield return new WaitForSeconds(0.25f);
        gm.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f);
        yield return new WaitForSeconds(0.25f);
    }
    /// <summary>
    /// Plays the panel's animation, shows the panel for two seconds, then hides it.
    /// </summary>
    public IEnumerator start_betting_stop_betting_destroy(GameObject pnl)
    {
        pnl.GetComponent<AnimatableObject>().Animate(true);

        pnl.SetActive(true);

        yield return new WaitForSeconds(2);
        pnl.SetActive(false);
    }

    /// <summary>
    /// Fills at most ten texts from the list's first entries, stopping early on a shorter list and
    /// leaving the remaining texts unchanged. The card names are rewritten in the caller's own
    /// list: 1→A, 11→J, 12→Q, 13→K.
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
            if (lastTrumps.Count > i)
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
    /// Waits half a second, disconnects the socket, then loads build scene 0.
    /// </summary>
    public IEnumerator exit_couruntine()
    {
        yield return new WaitForSeconds(.5f);
        Dreamcatcher_SocketController.instance.socketManager.Socket.Disconnect();
        

        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Waiting for the wheel keeps the shown balance from changing mid-spin.
    /// </summary>
    public IEnumerator onupdate_wallet_amount(float v)
    {
        Debug.LogError("userid = play game updatimg called" + v);
        yield return new WaitUntil(() => !Dream_Catcher_wheel_rotation.instance.isSpin);
        Debug.Log("wallet balance before= "+coins_user.text);
        coins_user.text = v.ToString();
        Debug.Log("wallet balance = " + coins_user.text);
    }


    /// <summary>
    /// Convert.ToInt32 on a float rounds to the nearest integer, with halves going to even: 2.5
    /// gives 2 and 3.5 gives 4.
    /// </summary>
    public void oNNo_RESULT(float winnno)
    {
        Debug.LogError("winnino = " + winnno);
        WheelPlayOnline(Convert.ToInt32(winnno));
    }
    /// <summary>
    /// Each FindObjectOfType call returns the first active object of that type. Inner movement is
    /// switched off before the wheel restarts on the given result.
    /// </summary>
    public void WheelPlayOnline(int rno)
    {
        FindObjectOfType<PlayerMovement>().isInnerActive = false;
        FindObjectOfType<Dream_Catcher_wheel_rotation>().ReStartWheel(rno);
        Debug.Log("debug log random no  == " + rno);
    }

    /// <summary>
    /// Pops the newest entry of bets_placed, destroys its chip and tells the socket. With an empty
    /// list nothing is sent. Entries reach bets_placed only through double_auto_place_bet.
    /// </summary>
    public void remove_recent_bet()
    {
        if (bets_placed.Count > 0)
        {
            Destroy(bets_placed[bets_placed.Count - 1].coin);
            bets_placed.RemoveAt(bets_placed.Count - 1);
            Dreamcatcher_SocketController.instance.Undo_Place_bet();
        }
    }

    /// <summary>
    /// Destroys every recorded chip and starts a fresh list. Clear_Place_bet is sent even when
    /// there were no bets.
    /// </summary>
    public void clear_bets()
    {
        foreach (var item in bets_placed)
        {
            Destroy(item.coin);
        }
        bets_placed = new List<bets_list_data>();
        Dreamcatcher_SocketController.instance.Clear_Place_bet();
    }

    /// <summary>
    /// Sums the recorded bets and refuses the repeat if the sum exceeds mainWallet plus winWallet.
    /// For example, bets of 100 and 50 need at least 150, and the list then holds four entries.
    /// </summary>
    public void double_bet_bets()
    {
        int amount = 0;
        foreach (var item in bets_placed)
        {
            amount += item.amount;
        }
        if (amount > float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet) + float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().winWallet))
        {
            message_pnl.SetActive(true);
            message_txt.text = "insufficient balance.";
            return;
        }
        // Iterates a copy because double_auto_place_bet appends to bets_placed; enumerating the
        // live list while it grows would throw InvalidOperationException.
        foreach (var item in bets_placed.ToArray())
        {
            double_auto_place_bet(item.type, item.amount);
        }
    }

    public IEnumerator ResetData() //when game start(paimary fn)
    {
        foreach (var item in total_bets)
        {
            item.text = "0";
        }
        foreach (var item in total_MYbets)
        {
            item.text = "0";
        }
        // Yields once after the totals are reset, before the chips are processed.
        yield return new WaitForSeconds(0);
        List<GameObject> bets = new List<GameObject>();
        List<GameObject> coinbets10 = new List<GameObject>();
        List<GameObject> coinbets50 = new List<GameObject>();
        List<GameObject> coinbets100 = new List<GameObject>();
        List<GameObject> coinbets1000 = new List<GameObject>();
        List<GameObject> coinbets5000 = new List<GameObject>();

        // Groups the table's chips by the value parsed from their name: "andrbaharcoin@500_b"
        // splits to "500_b" and then to 500. A value other than 10, 50, 100, 1000 or 5000 (such as
        // 500) joins no list. A non-numeric name makes Convert.ToInt32 throw.
        foreach (var item in type_bets_transform)
        {
            foreach (Transform item2 in item)
            {
                if (item2.name.Contains("andrbaharcoin"))
                {
                    int thisiscoinvalue = Convert.ToInt32(item2.name.Split('@')[1].Split('_')[0]);
                    if (thisiscoinvalue == 10)
                    {
                        coinbets10.Add(item2.gameObject);
                    }
                    else if (thisiscoinvalue == 50)
                    {
                        coinbets50.Add(item2.gameObject);
                    }
                    else if (thisiscoinvalue == 100)
                    {
                        coinbets100.Add(item2.gameObject);
                    }
                    else if (thisiscoinvalue == 1000)
                    {
                        coinbets1000.Add(item2.gameObject);
                    }
                    else if (thisiscoinvalue == 5000)
                    {
                        coinbets5000.Add(item2.gameObject);
                    }
                }
            }
        }
        int winningamt = winning_amount;
        winning_amount = 0;
        int totalbetamt = totalbet_amount;
        totalbet_amount = 0;
        // Shows the net result at users[0]. A bet of 500 with a win of 0 shows "-500" in red
        // without coin or crown; a bet of 300 with a win of 500 shows "+200". Equal amounts show
        // nothing.
        if (totalbetamt > winningamt)
        {
            var amt = totalbetamt - winningamt;
            var wingm = Instantiate(win_amount_animation, users[0]);
            wingm.GetComponent<Image>().sprite = loss_txt_sprite;
            wingm.transform.Find("Text").GetComponent<Text>().color = Color.red;
            wingm.transform.Find("Text").GetComponent<Text>().text = "-" + amt;
            wingm.transform.Find("coin").gameObject.SetActive(false);
            wingm.transform.Find("crown").gameObject.SetActive(false);
            wingm.GetComponent<Animator>().Play("win_amount_txt_animation");
            Destroy(wingm, 3);

        }
        else if (totalbetamt != winningamt)
        {
            var amt = winningamt - totalbetamt;
            var wingm = Instantiate(win_amount_animation, users[0]);
            wingm.transform.Find("Text").GetComponent<Text>().text = "+" + amt;
            wingm.transform.Find("coin").gameObject.SetActive(true);
            wingm.transform.Find("crown").gameObject.SetActive(true);
            wingm.GetComponent<Animator>().Play("win_amount_txt_animation");
            Destroy(wingm, 3);
        }
        // Chooses chips to send to the winner greedily, largest value first, each step capped by
        // the chips available. With a win of 1,230 and two 1000-chips, one 100-chip and five
        // 10-chips on the table: one 1000-chip leaves 230. The single 100-chip leaves 130. There
        // are no 50-chips, and all five 10-chips leave 80.
        if (winningamt >= 5000)
        {
            int totalcoinadd = winningamt / 5000;
            if (totalcoinadd < coinbets5000.Count)
            {
                winningamt = winningamt - (totalcoinadd * 5000);
                bets.AddRange(coinbets5000.GetRange(0, totalcoinadd));
            }
            else
            {
                winningamt = winningamt - (coinbets5000.Count * 5000);
                bets.AddRange(coinbets5000.GetRange(0, coinbets5000.Count));
            }
        }
        if (winningamt >= 1000)
        {
            int totalcoinadd = winningamt / 1000;
            if (totalcoinadd < coinbets1000.Count)
            {
                winningamt = winningamt - (totalcoinadd * 1000);
                bets.AddRange(coinbets1000.GetRange(0, totalcoinadd));
            }
            else
            {
                winningamt = winningamt - (coinbets1000.Count * 1000);
                bets.AddRange(coinbets1000.GetRange(0, coinbets1000.Count));
            }
        }
        if (winningamt >= 100)
        {
            int totalcoinadd = winningamt / 100;
            if (totalcoinadd < coinbets100.Count)
            {
                winningamt = winningamt - (totalcoinadd * 100);
                bets.AddRange(coinbets100.GetRange(0, totalcoinadd));
            }
            else
            {
                winningamt = winningamt - (coinbets100.Count * 100);
                bets.AddRange(coinbets100.GetRange(0, coinbets100.Count));
            }
        }
        if (winningamt >= 50)
        {
            int totalcoinadd = winningamt / 50;
            if (totalcoinadd < coinbets50.Count)
            {
                winningamt = winningamt - (totalcoinadd * 50);
                bets.AddRange(coinbets50.GetRange(0, totalcoinadd));
            }
            else
            {
                winningamt = winningamt - (coinbets50.Count * 50);
                bets.AddRange(coinbets50.GetRange(0, coinbets50.Count));
            }
        }
        if (winningamt >= 10)
        {
            int totalcoinadd = winningamt / 10;
            if (totalcoinadd < coinbets10.Count)
            {
                winningamt = winningamt - (totalcoinadd * 10);
                bets.AddRange(coinbets10.GetRange(0, totalcoinadd));
                // Only the 10-chip list is trimmed, so the leftover step below cannot pick a chip
                // already taken.
                coinbets10.RemoveRange(0, totalcoinadd);
            }
            else
            {
                winningamt = winningamt - (coinbets10.Count * 10);
                bets.AddRange(coinbets10.GetRange(0, coinbets10.Count));

                coinbets10.RemoveAll(x => true);
            }
        }
        // Covers a remainder below 10 with one more 10-chip if any remain. A win of 25 with three
        // 10-chips takes two, leaving 5, then adds the third.
        if (winningamt < 10 && coinbets10.Count > 0 && winningamt != 0)
        {
            bets.Add(coinbets10[0]);
        }
        // Reparenting to users[0] takes these chips out of the bet areas, so the loops below leave
        // them alone. Destroying after 1.2 s lets the 1 s flight finish.
        foreach (var item in bets)
        {
            Debug.LogError("dragon chip winnner = myplayer" + winningamt);
            item.transform.SetParent(users[0]);
            item.transform.DOMove(users[0].transform.position, 1);
            Destroy(item.gameObject, 1.2f);
        }
        Debug.Log("resetdata gamecontroller" + type_bets_transform);
        foreach (var item in type_bets_transform)
        {
            foreach (Transform item2 in item)
            {
                // Chips left on the table fly to users[1] and are destroyed after one second.
                if (item2.name.Contains("andrbaharcoin"))
                {
                    item2.transform.DOMove(users[1].transform.position, 1);//move losers beti to losin dealer
                    Destroy(item2.gameObject, 1);
                }
            }
            // The first loop's Destroy calls are deferred, so the same chips are still children
            // here and are reparented to users[1] before they vanish.
            foreach (Transform item2 in item)
            {
                if (item2.name.Contains("andrbaharcoin"))
                {
                    var no = UnityEngine.Random.Range(0, 3);
                    item2.transform.SetParent(users[1]);//move coins after eaten by dealer
                    item2.transform.DOMove(users[1].transform.position, 1);
                    Destroy(item2.gameObject, 1);

                }
            }
        }

        // With the table cleared, the round reopens with the start-betting sound and a two-second
        // banner.
        SoundManager.instance.Play_startbetting_TXT_Sound();

        StartCoroutine(start_betting_stop_betting_destroy(startbetting));
    }


    /// <summary>
    /// Plays the state named after the user object, then after 0.4 s switches to
    /// "profile_chip_work".
    /// </summary>
    public IEnumerator animateprofile(Animator user, string name)
    {
        user.Play(name);
        yield return new WaitForSeconds(0.4f);
        user.Play("profile_chip_work");
    }
    public void referesh_usercoins()
    {
    }



    /// <summary>
    /// type is 1-based; it indexes total_MYbets, total_bets and type_bets_transform minus one, and
    /// goes to the socket unchanged.
    /// </summary>
    public void click_place_bet(int type)
    {

        int betamount = selected_bet_amount * 10;

        // The bet passes if it is strictly below gamePoints[0]. Otherwise it still passes if a
        // tenth of it is below bonusCoins and the rest is below gamePoints[0]. For example, a bet
        // of 1000 with 950 points and 150 bonus passes, because 100 < 150 and 900 < 950.
        if (!(Convert.ToInt32(betamount) < float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0])))
        {
            if (!(Convert.ToInt32(betamount) / 10 < GlobalGameManager.instance.GetPlayerPersonalDetails().bonusCoins) || !(Convert.ToInt32(betamount) - Convert.ToInt32(betamount) / 10 < float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0])))
            {
                message_pnl.SetActive(true);
                message_txt.text = "insufficient balance.";
                return;
            }
        }
        // Chips are accepted only while the countdown text is visible. The balance check runs
        // first, so the low-balance message can appear even outside betting.
        if (PlaceBet_time_txt.gameObject.active)
        {
            SoundManager.instance.PlaychipSound();
            GameObject gm = Instantiate(Coin_prefab, users[0]);
            gm.name = "andrbaharcoin@" + betamount + "_b";
            total_MYbets[type - 1].text = (Convert.ToInt32(total_MYbets[type - 1].text) + betamount).ToString();
            total_bets[type - 1].text = (Convert.ToInt32(total_bets[type - 1].text) + betamount).ToString();
            StartCoroutine(animateprofile(users[0].GetComponent<Animator>(), users[0].name));
            gm.GetComponent<Image>().sprite = getcoinsprite(betamount);

            // The chip joins the bet area and flies to one of its first 20 children, so each area
            // needs at least 20 children.
            gm.transform.parent = type_bets_transform[type - 1];
            var randcoin = UnityEngine.Random.Range(0, 20);
            gm.transform.DOMove(type_bets_transform[type - 1].GetChild(randcoin).position, 0.5f);
            // The local deduction is taken from mainWallet, while the check above reads
            // gamePoints[0] and bonusCoins.
            GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet = (float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet) - betamount).ToString();

            totalbet_amount += betamount;
            referesh_usercoins();
            Dreamcatcher_SocketController.instance.Place_bet(betamount.ToString(), type.ToString());
        }
    }
    public IEnumerator onplacebet(int userid, int betamount, int type)
    {
        // Chips from the local user are skipped because click_place_bet already drew them. Types 7
        // and above draw nothing.
        if (type < 7 && userid != GlobalGameManager.USER_ID)
        {
            SoundManager.instance.PlaychipSound();
            // The chip starts at users[1], waits 0.1 s, then flies linearly for 0.7 s to child 3
            // through 42 of the area, so the area needs at least 43 children. It is reparented and
            // enlarged to 1.2 only after it lands. Only the table total changes, not total_MYbets.
            GameObject gm = Instantiate(Coin_prefab, users[1]);
            gm.name = "andrbaharcoin@" + betamount + "_b";
            total_bets[type - 1].text = (Convert.ToInt32(total_bets[type - 1].text) + betamount).ToString();
            StartCoroutine(animateprofile(users[1].gameObject.GetComponent<Animator>(), users[1].gameObject.name));
            gm.GetComponent<Image>().sprite = getcoinsprite(betamount);
            yield return new WaitForSeconds(0.1f);
            var randcoin = UnityEngine.Random.Range(3, 43);
            gm.transform.DOMove(type_bets_transform[type - 1].GetChild(randcoin).position, 0.7f).SetEase(Ease.Linear);

            yield return new WaitForSeconds(0.7f);
            gm.transform.parent = type_bets_transform[type - 1];
            gm.transform.DOScaleX(1.2f, 0.4f);
            gm.transform.DOScaleY(1.2f, 0.4f);
        }
    }
    /// <summary>
    /// Chooses a chip image by value: up to 100 gives image 0, up to 500 gives 1, up to 1000 gives
    /// 2, up to 10000 gives 3, and anything larger gives 4. For example, 250 uses betsimages[1].
    /// The array needs five entries.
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
    /// <summary>
    /// Unlike click_place_bet, type is used here as a 0-based index and sent as is. Because the
    /// test is a strict &gt;, a bet equal to mainWallet plus winWallet still passes. The method
    /// updates neither the total texts nor totalbet_amount; it records the chip in bets_placed for
    /// undo, clear and double.
    /// </summary>
    public void double_auto_place_bet(int type, int betamount)
    {

        if (Convert.ToInt32(betamount) > float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet) + float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().winWallet))
        {
            message_pnl.SetActive(true);
            message_txt.text = "insufficient balance.";
            return;
        }
        if (PlaceBet_time_txt.gameObject.active)
        {
            GameObject gm = Instantiate(Coin_prefab, placebet_transform_start);
            gm.name = "andrbaharcoin@" + betamount + "_b";
           
            gm.GetComponent<Image>().sprite = getcoinsprite(betamount);
            gm.transform.parent = type_bets_transform[type];
            UnityEngine.Random.Range(0, 20);
            // This chip flies from placebet_transform_start to the area's own position rather than
            // to a random child.
            gm.transform.DOMove(type_bets_transform[type].position, 1);
            GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet = (float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet) - betamount).ToString();
            var coin_obj = gm;
            referesh_usercoins();
            bets_placed.Add(new bets_list_data { amount = betamount, type = type, coin = coin_obj });
            Dreamcatcher_SocketController.instance.Place_bet(betamount.ToString(), type.ToString());
        }
    }

   

    /// <summary>
    /// One record per chip placed through double_auto_place_bet; coin is the object that undo and
    /// clear destroy.
    /// </summary>
    public class bets_list_data
    {
        public int type;
        public int amount;
        public GameObject coin;
    }

    List<bets_list_data> bets_placed = new List<bets_list_data>();
    public void OnUserProfileDownloaded(Texture2D userProfileSprite)
    {
       
    }

    /// <summary>
    /// Downloads with the legacy WWW class. A null texture passes null to the callback; otherwise
    /// the image is copied into a new RGB24 texture without mipmaps and named imageName, which
    /// drops any alpha channel. The request is disposed on both paths.
    /// </summary>
    IEnumerator WaitAndDownloadImage(string imageUrl, string imageName, Action<Texture2D> callBackMathod)
    {
        WWW www = new WWW(imageUrl);
        yield return www;

        if (www.texture == null)
        {
            Debug.LogError("Error while downloading opponent profile picture ...");

            // Invoke another method
            if (callBackMathod != null)
                callBackMathod(null);
        }
        else
        {
            Texture2D t2d = new Texture2D(www.texture.width, www.texture.height, TextureFormat.RGB24, false);
            www.LoadImageIntoTexture(t2d);
            t2d.name = imageName;
           
            // Invoke another method
            if (callBackMathod != null)
                callBackMathod(t2d);
        }

        www.Dispose();
        www = null;
    }



    /// <summary>
    /// Hiding the countdown on enable keeps betting closed until update_place_bet_timmer shows it.
    /// </summary>
    private void OnEnable()
    {
        PlaceBet_time_txt.gameObject.SetActive(false);
    }

    /// <summary>
    /// With isshow true the countdown shows the seconds left. With false it plays the stop sound,
    /// shows the stop banner for two seconds and hides the countdown, which closes both bet
    /// methods.
    /// </summary>
    public void update_place_bet_timmer(int time, bool isshow)
    {
        if (isshow)
        {
            PlaceBet_time_txt.gameObject.SetActive(true);
            PlaceBet_time_txt.text = time + "";
        }
        else
        {
            SoundManager.instance.Play_stopbetting_TXT_Sound();
            StartCoroutine(start_betting_stop_betting_destroy(stopbetting));
            PlaceBet_time_txt.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
    }



    /// <summary>
    /// Only the local user's win is recorded, after the wheel stops. winning_amount is overwritten
    /// on each call while T_winning_amount accumulates, so wins of 200 and then 300 leave
    /// winning_amount at 300 and add 500 to the total.
    /// </summary>
    public IEnumerator onWinner_Update(int userid, int betamount)
    {
        Debug.Log("resetdata");
        yield return new WaitUntil(() => !Dream_Catcher_wheel_rotation.instance.isSpin);
        Debug.Log("resetdata2");
        if (userid == GlobalGameManager.USER_ID)
        {
            Debug.Log("onwinner update = winamount =" + betamount);
            winning_amount = betamount;
            GlobalGameManager.instance.T_winning_amount += betamount;
            winamount_txt.text =GlobalGameManager.instance.T_winning_amount.ToString();
        }
    }

}
