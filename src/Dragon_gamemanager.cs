/*
 * Runs the table screen of a two-card Dragon versus Tiger round: it takes bets, deals and reveals
 * one card per side, announces the higher rank or a tie, then sweeps the chips away. Other objects
 * drive it through its public and internal methods and the static instance set in Awake. Its only
 * outward call is Dragon_socket_controller.instance.Place_bet, made when the local player bets.
 * Chips are GameObjects named "7updowncoin@<amount>_b" under the type_bets_transform areas, and
 * ResetData parses those names back into values. winning_amount and totalbet_amount build up over
 * a round, and ResetData reads both and then zeroes them.
 */
using DG.Tweening;
using SocketIO_tp;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using tp;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Dragon_gamemanager : MonoBehaviour
{
    public Sprite[] crowns;
    /// <summary>
    /// getcoinsprite reads indices 0 to 4, so this array needs at least five sprites, ordered from
    /// the smallest chip to the largest.
    /// </summary>
    public Sprite[] betsimages;
    /// <summary>
    /// Index 0 is the local player's seat, where own chips start and net results appear. Index 1 is
    /// where chips from bettors with no profile start, and where unclaimed chips fly during
    /// ResetData.
    /// </summary>
    public Transform[] users;
    /// <summary>
    /// Holds one bet area per bet type, read at index type-1 (1 dragon, 2 tie, 3 tiger). Children
    /// at low indices act as landing anchors. onplacebet picks indices 3 to 42, so each area needs
    /// at least 43 children. Placed chips are appended after the anchors, so the anchor indices
    /// stay valid.
    /// </summary>
    public Transform[] type_bets_transform;
    public GameObject Coin_prefab;
    /// <summary>
    /// Instances are looked up by child names "Text", "coin" and "crown". They also need an Image
    /// and an Animator with a state named "win_amount_txt_animation".
    /// </summary>
    public GameObject win_amount_animation;
    public Sprite loss_txt_sprite;
    /// <summary>
    /// Holds the local player's own total per bet type, indexed type-1. The text is parsed with
    /// Convert.ToInt32, so it must always hold an integer.
    /// </summary>
    public Text[] Total_mybet_Text;
    public Text coins_user;
    public Text message_txt;
    public Text online_player_count;
    public int trumpcardno = 0;
    public int cardcount;
    /// <summary>
    /// Set only for the local user by onWinner_Update. ResetData compares it with totalbet_amount
    /// and then resets both to zero.
    /// </summary>
    public int winning_amount;
    public int totalbet_amount;
    /// <summary>
    /// Opponents are matched by their userid string. ResetData picks seats 0 to 4, so the list
    /// needs at least five entries.
    /// </summary>
    public List<opponenet_player_scripts> players_opppent_profile;
    public Text name;
    public RawImage profile;
    public int selected_bet_amount;

    public Sprite[] Cards;
    public Text PlaceBet_time_txt;
    public GameObject[] Dice_1;
    public Text total_tiger;
    public Text total_tia;
    public Text total_dragon;

    /// <summary>
    /// Shows the wallet from gamePoints[0], a random online count from 100 to 499 (the int Range
    /// excludes its maximum), the player's name and photo, and starts with a 10-coin bet.
    /// </summary>
    void Start()
    {
        referesh_usercoins();
        coins_user.text = GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0];
        online_player_count.text = "Online - " + UnityEngine.Random.Range(100, 500);
        name.text = GlobalGameManager.instance.GetPlayerPersonalDetails().userName;
        profile.texture = GlobalGameManager.playerProfileImage;
        selected_bet_amount = 10;
    }

    public GameObject[] Dice_0;

    /// <summary>
    /// No check happens here; click_place_bet tests the balance when the bet is actually placed.
    /// </summary>
    public void select_bet_amount(int amount)
    {
        selected_bet_amount = amount;
    }
    public GameObject Dices_prnt;

    /// <summary>
    /// Clears the old markers, then adds one marker per entry in list order. "Tie" must be tested
    /// before "T" because "Tie" also contains "T". Any text with neither, including an empty one,
    /// gets the dragon marker.
    /// </summary>
    public void set_history(List<Dragon_socket_controller.last_history> data)
    {
        int length = data.Count;
        foreach (Transform child in history_context.transform)
        {
            Destroy(child.gameObject);
        }

        foreach (var item in data)
        {
            if (item.winningTypeText.Contains("Tie"))
            {
                Instantiate(Tia_history_prefav, history_context);
                Debug.Log("isandar = " + item.winningTypeText);
            }
            else if (item.winningTypeText.Contains("T"))
            {
                Instantiate(Tiger_history_prefav, history_context);
                Debug.Log("isandar = " + item.winningTypeText + " working code with T");
            }

            else
            {
                Instantiate(dragon_history_prefav, history_context);
                Debug.Log("isandar = " + item.winningTypeText + " working code with D");
            }


        }
    }


    public void settrumpcard(int cardsindex,int cardno)
    {
        trumpcardno = cardno;
    }

    public GameObject startbetting;
    public GameObject stopbetting;
    public GameObject andar_animatable_onject;
    public GameObject bahar_animatable_onject;
    public GameObject message_pnl;

    /// <summary>
    /// Pulses the object to 1.05 scale and back twice. Each tween lasts 0.25 s and is matched by an
    /// equal wait, so the whole pulse takes about one second.
    /// </summary>
    public IEnumerator animate_winobject(GameObject gm)
    {


        gm.transform.DOScale(new Vector3(1.05f, 1.05f, 1.05f), 0.25f);
        yield return new WaitForSeconds(.25f);
        gm.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f);
        yield return new WaitForSeconds(.25f);
        Debug.Log("animation playing " + gm.name);
        gm.transform.DOScale(new Vector3(1.05f, 1.05f, 1.05f), 0.25f);
        yield return new WaitForSeconds(.25f);
        gm.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f);
        yield return new WaitForSeconds(.25f);

    }
    /// <summary>
    /// The panel is only deactivated after two seconds, so the same banner object can be shown
    /// again next round.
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
    public GameObject Card_prefab;
    public Transform Dragon_side_card_transform;
    public Transform Tiger_side_card_transform;
    public Transform vs_dragon_transform;
    public Transform vs_Tiger_transform;

    /// <summary>
    /// Deals only when both card slots are empty, so repeated calls within a round do not stack
    /// cards. Both names contain "Card", which is the substring ResetData uses to clear them.
    /// </summary>
    internal void setcard_first()
    {
        if (Dragon_side_card_transform.childCount == 0 && Tiger_side_card_transform.childCount == 0)


        {
            GameObject gm2 = Instantiate(Card_prefab, Tiger_side_card_transform);
            gm2.name = "Card_Tiger";
            GameObject gm1 = Instantiate(Card_prefab, Dragon_side_card_transform);
            gm1.name = "Card_Dargon";
            gm2.transform.DOMove(vs_Tiger_transform.position, 1f, false);
            gm1.transform.DOMove(vs_dragon_transform.position, 1f, false);
            SoundManager.instance.PlayCardMoveSound();
            SoundManager.instance.Play_startbetting_TXT_Sound();
            StartCoroutine(start_betting_stop_betting_destroy(startbetting));

        }
    }

    public Text[] Last_trumps_texts;

    public GameObject dragon_history_prefav;
    public GameObject Tiger_history_prefav;
    public GameObject Tia_history_prefav;
    public Transform history_context;
    public Sprite isandar_sprite;

    /// <summary>
    /// Converts "1", "11", "12" and "13" to A, J, Q and K in place, so the caller's list is changed
    /// too. At most ten labels are written, e.g. ["12","5"] shows "Q" and "5". Labels past the
    /// list's count keep their old text.
    /// </summary>
    public void set_10_History_trump_texts(List<string> lastTrumps)
    {
        for (int i = 0; i < 10 && i < lastTrumps.Count; i++)
        {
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
            if (lastTrumps.Count > i){
            Last_trumps_texts[i].text = lastTrumps[i];

            }
        }
    }

    public Sprite Back_Card_sprite;

    public void exit()
    {
        StartCoroutine(exit_couruntine());
    }
    /// <summary>
    /// The three singleton objects are destroyed first. After half a second the socket is
    /// disconnected, background music is switched back on, and the first scene in the build list is
    /// loaded. The coroutine runs on this component, so it continues until that scene load.
    /// </summary>
    public IEnumerator exit_couruntine()
    {
        if (SocketIOComponent.instance != null) Destroy(SocketIOComponent.instance.gameObject);
        if (TestSocketIO.Instance != null) Destroy(TestSocketIO.Instance.gameObject);
        if (DataManager.Instance != null) Destroy(DataManager.Instance.gameObject);
        yield return new WaitForSeconds(.5f);
        Dragon_socket_controller.instance.socketManager.Socket.Disconnect();
        SoundManager.instance.ToggleBgMusic(true);

        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Assigned in Awake; if several instances exist, the one that woke last is kept.
    /// </summary>
    public static Dragon_gamemanager instance;

    /// <summary>
    /// Ignores other users. A second call for the local user replaces the amount instead of adding
    /// to it.
    /// </summary>
    public void onWinner_Update(int userid, int betamount)
    {
        if (userid == GlobalGameManager.USER_ID)
        {
            winning_amount = betamount;

        }
    }

    /// <summary>
    /// Ends a round in this order: labels are zeroed, cards and winner banners are removed, the
    /// local player's winnings are returned as chips, the rest of the chips are swept off, and a
    /// new face-down pair is dealt.
    /// </summary>
    public void ResetData()
    {
        // These labels are parsed as integers later, so "0" keeps them parseable.
        foreach (Text go in Total_mybet_Text)
        {
            go.text = "0";

        }
        total_dragon.text = "0";
        total_tia.text = "0";
        total_tiger.text = "0";
        foreach (Transform child in Dragon_side_card_transform)
        {
            if (child.name.Contains("Card"))
            {
                Destroy(child.gameObject);

            }
        }
        foreach (Transform child in Tiger_side_card_transform)
        {
            if (child.name.Contains("Card"))
            {
                Destroy(child.gameObject);

            }
        }
        cardcount = 0;
        // Each "Win" child must have an AnimatableObject. It is destroyed one second later, which
        // leaves time for the closing animation to play.
        foreach (Transform child in Tia_Win_contaxt)
        {
            if (child.name.Contains("Win"))
            {
                child.GetComponent<AnimatableObject>().Animate(false);
                Destroy(child.gameObject,1.0f);

            }
        }
        foreach (Transform child in Tiger_Win_contaxt)
        {
            if (child.name.Contains("Win"))
            {
                child.GetComponent<AnimatableObject>().Animate(false);

                Destroy(child.gameObject, 1.0f);

            }
        }
        foreach (Transform child in Dragon_Win_contaxt)
        {
            if (child.name.Contains("Win"))
            {
                child.GetComponent<AnimatableObject>().Animate(false);

                Destroy(child.gameObject, 1.0f);

            }
        }
        List<GameObject> myplayer = new List<GameObject>();
        List<GameObject> sp10 = new List<GameObject>();
        List<GameObject> sp50 = new List<GameObject>();
        List<GameObject> sp100 = new List<GameObject>();
        List<GameObject> sp1k = new List<GameObject>();
        List<GameObject> sp5k = new List<GameObject>();
        // Sorts every chip on the table into lists by its coin value, taken from the chip's name.
        foreach (Transform gm in type_bets_transform)
        {
            foreach (Transform a in gm)
            {
                if (a.name.Contains("7updowncoin"))
                {
                    // The chip value comes from the name between '@' and the next '_'. For example
                    // "7updowncoin@100_x" gives 100. A name without '@', or with a non-numeric
                    // value, throws. Values other than 10, 50, 100, 1000 and 5000 are ignored.
                    int worthcoins = Convert.ToInt32(a.name.Split('@')[1].Split('_')[0]);
                    if (worthcoins == 10)
                        sp10.Add(a.gameObject);
                    else if (worthcoins == 50)
                        sp50.Add(a.gameObject);
                    else if (worthcoins == 100)
                        sp100.Add(a.gameObject);
                    else if (worthcoins == 1000)
                        sp1k.Add(a.gameObject);
                    else if (worthcoins == 5000)
                        sp5k.Add(a.gameObject);
                }

            }
        }

        // The round totals are copied and cleared first, so the next round starts from zero
        // whatever follows.
        var wina = winning_amount;
        winning_amount = 0;
        var totalbet_amount = this.totalbet_amount;
        this.totalbet_amount = 0;
        // Shows the net result at the local seat. With 300 bet and 0 won it shows a red "-300" on
        // the loss sprite. With 100 bet and 250 won it shows "+150". Equal amounts show nothing.
        if (totalbet_amount > wina)
        {
            var amt = totalbet_amount - wina;
            var loss_amt = Instantiate(win_amount_animation, users[0]);
            loss_amt.GetComponent<Image>().sprite = loss_txt_sprite;
            loss_amt.transform.Find("Text").GetComponent<Text>().color = Color.red;
            loss_amt.transform.Find("Text").GetComponent<Text>().text = "-" + amt;
            loss_amt.transform.Find("coin").gameObject.SetActive(false);
            loss_amt.transform.Find("crown").gameObject.SetActive(false);

            loss_amt.GetComponent<Animator>().Play("win_amount_txt_animation");
            Destroy(loss_amt, 3f);

        }
        else if (totalbet_amount != wina)
        {
            var amt = wina - totalbet_amount;
            var win_amt = Instantiate(win_amount_animation, users[0]);
            win_amt.transform.Find("Text").GetComponent<Text>().text = "+" + amt;
            win_amt.transform.Find("coin").gameObject.SetActive(true);
            win_amt.transform.Find("crown").gameObject.SetActive(true);

            win_amt.GetComponent<Animator>().Play("win_amount_txt_animation");
            Destroy(win_amt, 3f);


        }

        // Greedily picks chips from the largest coin value down, taking at most floor(wina/value)
        // chips of each. For example, wina 125 with one 100 chip and five 10 chips takes the 100
        // chip, leaving 25. It then takes two 10 chips, leaving 5, and the check below adds one
        // more 10 chip.
        if (wina >= 5000)
        {

            int num = (int)wina / 5000;
            if (num < sp5k.Count)
            {
                wina -= (num * 5000);
                myplayer.AddRange(sp5k.GetRange(0, num));
            }
            else
            {
                wina -= (sp5k.Count * 5000);
                myplayer.AddRange(sp5k.GetRange(0, sp5k.Count));
            }
        }
        if (wina >= 1000)
        {

            int num = (int)wina / 1000;
            if (num < sp1k.Count)
            {
                wina -= (num * 1000);
                myplayer.AddRange(sp1k.GetRange(0, num));
            }
            else
            {
                wina -= (sp1k.Count * 1000);
                myplayer.AddRange(sp1k.GetRange(0, sp1k.Count));
            }
        }
        if (wina >= 100)
        {

            int num = (int)wina / 100;
            if (num < sp100.Count)
            {
                wina -= (num * 100);
                myplayer.AddRange(sp100.GetRange(0, num));
            }
            else
            {
                wina -= (sp100.Count * 100);
                myplayer.AddRange(sp100.GetRange(0, sp100.Count));
            }
        }
        if (wina >= 50)
        {

            int num = (int)wina / 50;
            if (num < sp50.Count)
            {
                wina -= (num * 50);
                myplayer.AddRange(sp50.GetRange(0, num));
            }
            else
            {
                wina -= (sp50.Count * 50);
                myplayer.AddRange(sp50.GetRange(0, sp50.Count));
            }
        }
        // Only this tier removes the chips it takes from its list. That way the remainder check
        // below picks a 10 chip that has not already been chosen.
        if (wina >= 10)
        {

            int num = (int)wina / 10;
            if (num < sp10.Count)
            {
                wina -= (num * 10);
                myplayer.AddRange(sp10.GetRange(0, num));
                sp10.RemoveRange(0, num);


            }
            else
            {
                wina -= (sp10.Count * 10);
                myplayer.AddRange(sp10.GetRange(0, sp10.Count));
                sp10.RemoveAll(x => true);

            }
        }

        // Any remainder under 10 is rounded up to one extra 10 chip, when one is left on the
        // table.
        if (wina < 10 && sp10.Count > 0 && wina != 0)
        {
            myplayer.Add(sp10[0]);
        }
        // Reparenting moves these chips out of the bet areas, so the sweep below no longer sees
        // them. They are destroyed after 1.2 s, just after the 1 s move finishes.
        foreach (GameObject go in myplayer)
        {
            Debug.LogError("dragon chip winnner = myplayer" + wina);
            go.transform.SetParent(users[0]);
            go.transform.DOMove(users[0].transform.position, 1f);
            Destroy(go.gameObject, 1.2f);
        }
        // Records which opponent seats already showed a result, so each seat gets at most one
        // popup per reset.
        List<int> opponent = new List<int>();
        Debug.Log("resetdata gamecontroller"+type_bets_transform);
        foreach (Transform gm in type_bets_transform)
        {
            foreach (Transform a in gm)
            {
                if (a.name.Contains("7updowncoin"))
                {
                    // Each remaining chip has a 1 in 3 chance of going to a random opponent seat
                    // from 0 to 4. That seat shows a random result from -5000 to 19999, once per
                    // reset; zero shows nothing. All other chips fly to users[1].
                    if (UnityEngine.Random.Range(0, 3) == 1)
                    {
                        int num = UnityEngine.Random.Range(0, 5);
                        int wonamount_opponent = UnityEngine.Random.Range(-5000, 20000);
                        if (wonamount_opponent > 0)
                        {
                            if (!opponent.Contains(num))
                            {
                                opponent.Add(num);

                                var amt = wonamount_opponent;
                                var win_amt = Instantiate(win_amount_animation, players_opppent_profile[num].transform);
                                win_amt.transform.Find("Text").GetComponent<Text>().text = "+" + amt;
                                win_amt.transform.Find("coin").gameObject.SetActive(true);
                                win_amt.transform.Find("crown").gameObject.SetActive(true);

                                win_amt.GetComponent<Animator>().Play("win_amount_txt_animation");
                                Destroy(win_amt, 3f);
                            }
                        }
                        else if (wonamount_opponent != 0)
                        {
                            if (!opponent.Contains(num))
                            {
                                opponent.Add(num);

                                // The value is negated so the text shows its size after the "-"
                                // prefix, e.g. -1200 shows "-1200".
                                var amt = -wonamount_opponent;
                                var loss_amt = Instantiate(win_amount_animation, players_opppent_profile[num].transform);
                                loss_amt.GetComponent<Image>().sprite = loss_txt_sprite;
                                loss_amt.transform.Find("Text").GetComponent<Text>().color = Color.red;
                                loss_amt.transform.Find("Text").GetComponent<Text>().text = "-" + amt;
                                loss_amt.transform.Find("coin").gameObject.SetActive(false);
                                loss_amt.transform.Find("crown").gameObject.SetActive(false);

                                loss_amt.GetComponent<Animator>().Play("win_amount_txt_animation");
                                Destroy(loss_amt, 3f);
                            }
                        }

                        a.transform.DOMove(players_opppent_profile[num].transform.position, 1f);
                        Destroy(a.gameObject, 1.0f);

                    }
                    else
                    {
                        a.transform.DOMove(users[1].transform.position, 1f);
                        Destroy(a.gameObject, 1.0f);

                    }
                }

            }
            // Destroy takes effect only at the end of the frame, so this pass sees the same chips
            // again. It gives each one a new random destination, a new parent and a new tween.
            foreach (Transform a in gm)
            {
                if (a.name.Contains("7updowncoin"))
                {
                    if (UnityEngine.Random.Range(0, 3) == 1)
                    {
                        int num = UnityEngine.Random.Range(0, 5);
                        a.transform.SetParent(players_opppent_profile[num].transform);
                        a.transform.DOMove(players_opppent_profile[num].transform.position, 1f);
                        Destroy(a.gameObject, 1.0f);

                    }
                    else
                    {
                        a.transform.SetParent(users[1]);
                        a.transform.DOMove(users[1].transform.position, 1f);
                        Destroy(a.gameObject, 1.0f);

                    }
                }

            }
        }
        // Deals the next round's face-down pair and shows the start-betting banner, without the
        // empty-slot check that setcard_first uses.
        GameObject gm1 = Instantiate(Card_prefab, Tiger_side_card_transform);
        GameObject gm2 = Instantiate(Card_prefab, Dragon_side_card_transform);
        gm2.name = "Card_Dragon";
        gm1.name = "Card_Tiger";
        gm1.transform.DOMove(vs_Tiger_transform.position, 1f, false);
        gm2.transform.DOMove(vs_dragon_transform.position, 1f, false);
        SoundManager.instance.PlayCardMoveSound();
        SoundManager.instance.Play_startbetting_TXT_Sound();
        StartCoroutine(start_betting_stop_betting_destroy(startbetting));
    }

    public void referesh_usercoins()
    {
    }

    public GameObject Tiger_win_prefab;
    public GameObject Dragon_win_prefab;
    public Transform Tia_Win_contaxt;
    public Transform Tiger_Win_contaxt;
    public Transform Dragon_Win_contaxt;
    public GameObject Tia_win_prefab;

    /// <summary>
    /// Plays an Animator state named after the seat object. After 0.4 s it switches to
    /// "profile_chip_work", so each seat's Animator needs a state with the seat's own name.
    /// </summary>
    public IEnumerator animateprofile(Animator user,string name)
    {

        user.Play(name);
        yield return new WaitForSeconds(0.4f);
        user.Play("profile_chip_work");
    }
    /// <summary>
    /// Shows a bet made by someone else. Types of 4 or more and the local user's own bets are
    /// ignored, since click_place_bet already shows the local ones. Only types 1 to 3 change a
    /// total.
    /// </summary>
    public IEnumerator onplacebet(int userid, int betamount, int type)
    {
        if (type < 4)
        { 
        if (userid != GlobalGameManager.USER_ID)
        {
            if (type == 1)
            {
                total_dragon.text = (Convert.ToInt32(total_dragon.text) + betamount).ToString();

            }
            else if (type == 2)
            {
                total_tia.text = (Convert.ToInt32(total_tia.text) + betamount).ToString();

            }
            else if (type == 3)
            {
                total_tiger.text = (Convert.ToInt32(total_tiger.text) + betamount).ToString();

            }
            SoundManager.instance.PlaychipSound();

            GameObject gm;
            // Unknown bettors animate from users[1].
            if (players_opppent_profile.Exists(x => x.userid == userid.ToString()))
            {

                // Find parses each profile's userid as an int. Every entry checked before the
                // match must therefore hold a numeric id, or it throws.
                gm = Instantiate(Coin_prefab, players_opppent_profile.Find(x => int.Parse(x.userid) == userid).gameObject.transform);
                gm.name = "7updowncoin@" + betamount + "_b";
                StartCoroutine(animateprofile(players_opppent_profile.Find(x => int.Parse(x.userid) == userid).gameObject.GetComponent<Animator>(), players_opppent_profile.Find(x => int.Parse(x.userid) == userid).gameObject.name));
                {
                    gm.GetComponent<Image>().sprite = getcoinsprite(betamount);

                    yield return new WaitForSeconds(.1f);
                    // Lands the chip on a random anchor from child 3 to child 42 of the bet area.
                    int UpdazoneIndex = UnityEngine.Random.Range(3, 43);
                    gm.transform.DOMove(type_bets_transform[type-1].GetChild(UpdazoneIndex).position, 0.7f).SetEase(Ease.Linear).OnComplete(() =>
                    {
                    });
                    yield return new WaitForSeconds(0.7f);
                    // The chip is reparented into the bet area only after it lands. Once there,
                    // ResetData can find it by name.
                    gm.transform.parent = type_bets_transform[type-1];
                    gm.transform.DOScaleX(1.2f, 0.4f);
                    gm.transform.DOScaleY(1.2f, 0.4f);
                }
            }
            else
            {
                gm = Instantiate(Coin_prefab, users[1].transform);
                gm.name = "7updowncoin@" + betamount + "_b";
                StartCoroutine(animateprofile(users[1].gameObject.GetComponent<Animator>(), users[1].gameObject.name));

                {
                    gm.GetComponent<Image>().sprite = getcoinsprite(betamount);
                    yield return new WaitForSeconds(.1f);
                    int UpdazoneIndex = UnityEngine.Random.Range(3, 43);
                    gm.transform.DOMove(type_bets_transform[type-1].GetChild(UpdazoneIndex).position, 0.7f).SetEase(Ease.Linear);
                    yield return new WaitForSeconds(0.7f);
                    gm.transform.parent = type_bets_transform[type-1];
                    gm.transform.DOScaleX(1.2f, 0.4f);
                    gm.transform.DOScaleY(1.2f, 0.4f);
                }
            }
        
        }
        }
    }

    /// <summary>
    /// Picks a chip sprite by amount: up to 10 uses index 0, up to 50 index 1, up to 100 index 2,
    /// up to 1000 index 3, and above that index 4. For example, 75 gives index 2.
    /// </summary>
    public Sprite getcoinsprite(int amt)
    {
        if (amt <= 10)
            return betsimages[0];
        if (amt <= 50)
            return betsimages[1];
        if (amt <= 100)
            return betsimages[2];
        if (amt <= 1000)
            return betsimages[3];
        else
            return betsimages[4];
    }


    public void click_place_bet(int type)
    {
        int num = selected_bet_amount;
        // Blocks the bet only when it is at least gamePoints[0] and one of two further tests
        // holds. One test is a tenth of the bet (integer division) being at least bonusCoins. The
        // other is the bet minus that tenth being at least gamePoints[0]. For example, with 100
        // points and 5 bonus, a bet of 100 is refused, since 100 ≥ 100 and 10 ≥ 5. A bet of 50
        // passes.
        if (Convert.ToInt32(num) >= float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0]) &&
            (Convert.ToInt32(num) / 10 >= GlobalGameManager.instance.GetPlayerPersonalDetails().bonusCoins ||
            Convert.ToInt32(num) - Convert.ToInt32(num) / 10 >= float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0])))
        {
            message_pnl.SetActive(true);
            message_txt.text = ("insufficient balance.");
            return;
        }
        // The timer label's visibility works as the betting-open flag, set by
        // update_place_bet_timmer. While it is hidden, clicks do nothing and show no message.
        if (PlaceBet_time_txt.gameObject.active)
        {
            SoundManager.instance.PlaychipSound();

            GameObject gm = Instantiate(Coin_prefab, users[0]);
            gm.name = "7updowncoin@" + num + "_b";
            Total_mybet_Text[type - 1].text = (Convert.ToInt32(Total_mybet_Text[type - 1].text) + num).ToString();
            if (type == 1)
            {
                total_dragon.text = (Convert.ToInt32(total_dragon.text) + num).ToString();

            }
            else if (type == 2)
            {
                total_tia.text = (Convert.ToInt32(total_tia.text) + num).ToString();

            }
            else if (type == 3)
            {
                total_tiger.text = (Convert.ToInt32(total_tiger.text) + num).ToString();

            }
            StartCoroutine(animateprofile(users[0].GetComponent<Animator>(), users[0].name));
            {
                gm.GetComponent<Image>().sprite = getcoinsprite(num);

                // The chip is parented into the bet area at once, so ResetData collects it even
                // while it is still moving. It lands on an anchor from child 0 to child 19.
                gm.transform.parent = type_bets_transform[type- 1];
                var UpdazoneIndex = UnityEngine.Random.Range(0, 20);
                gm.transform.DOMove(type_bets_transform[type- 1].GetChild(UpdazoneIndex).position, 0.5f);
                // The wallet string is reduced locally, and totalbet_amount grows. ResetData later
                // compares that total against winning_amount. The server is told only after this
                // local update.
                GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet = (float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet) - num).ToString();
                totalbet_amount += num;
                referesh_usercoins();
            }
            Dragon_socket_controller.instance.Place_bet(num.ToString(), type.ToString());
        }
    }

    /// <summary>
    /// Overwrites the wallet label with the value's default float formatting.
    /// </summary>
    internal void onupdate_wallet_amount(float v)
    {
        coins_user.text = v.ToString();
    }

    private  void Awake()
    {
        instance = this;
    }
 
    public void OnUserProfileDownloaded(Texture2D userProfileSprite)
	{
	}

	private IEnumerator WaitAndDownloadImage(string imageUrl, string imageName, Action<Texture2D> callBackMathod)
	{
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
			Texture2D profileImage = new Texture2D(www.texture.width, www.texture.height, TextureFormat.RGB24, false);
			www.LoadImageIntoTexture(profileImage);
			profileImage.name = imageName;
			if (callBackMathod != null)
			{
				callBackMathod(profileImage);
			}
		}

		www.Dispose();
	}
    /// <summary>
    /// Betting stays closed each time the object is enabled, until the first timer update shows the
    /// label.
    /// </summary>
    private void OnEnable()
    {
        PlaceBet_time_txt.gameObject.SetActive(false);
    }
    /// <summary>
    /// Expects at least two values: [0] is the dragon card and [1] the tiger card. A side's card is
    /// added instantly, with a zero-length move, when its slot has fewer than two children. For
    /// example, [27, 12] gives ranks 1 and 12, so tiger wins with ace counted low.
    /// </summary>
    internal void set_card_value(List<float> list)
    {
        if (Dragon_side_card_transform.childCount < 2)
        {
                GameObject gm1 = Instantiate(Card_prefab, Dragon_side_card_transform);
            gm1.name = "Card_Dragon";
            gm1.transform.DOMove(vs_dragon_transform.position, 0f).SetEase(Ease.Linear);
        }
        if( Tiger_side_card_transform.childCount < 2)
        {
            GameObject gm2 = Instantiate(Card_prefab, Tiger_side_card_transform);
            gm2.name = "Card_Tiger";
            gm2.transform.DOMove(vs_Tiger_transform.position, 0f).SetEase(Ease.Linear);

        }

        // Card numbers 1..52 are folded to their rank 1..13 so only rank is compared. For example 27
        // becomes 1 and 26 becomes 13. The raw value is still passed on as the sprite index.
        int vs1 = (Convert.ToInt32(list[0]) - 1) % 13 + 1;
        int vs2 = (Convert.ToInt32(list[1]) - 1) % 13 + 1;


         // Both reveals start together. On a tie neither side gets the winning highlight.
         StartCoroutine(set_Win_card(Convert.ToInt32(list[0]), Dragon_side_card_transform, vs1 > vs2 ? true : false));
         StartCoroutine(set_Win_card(Convert.ToInt32(list[1]), Tiger_side_card_transform, vs1 < vs2 ? true : false));
      


        // Each banner's name contains "Win", which is what ResetData matches when it clears the
        // three banner areas.
        if (vs1 == vs2)
        {
            var avatar = Instantiate(Tia_win_prefab, Tia_Win_contaxt);
            avatar.name = "Tia_Win";
            avatar.transform.GetComponent<AnimatableObject>().Animate(true);

        }
        else if (vs1 > vs2)
        {
            var avatar = Instantiate(Dragon_win_prefab, Dragon_Win_contaxt);
            avatar.name = "Dragon_Win";

            SoundManager.instance.Play_dragon_TXT_Sound();
            SoundManager.instance.PlayDragonSound();

            avatar.transform.GetComponent<AnimatableObject>().Animate(true);

        }
        else
        {
            var avatar = Instantiate(Tiger_win_prefab, Tiger_Win_contaxt);
            avatar.name = "Tiger_Win";


            SoundManager.instance.PlayTigerSound();
            SoundManager.instance.Play_tiger_TXT_Sound();
            avatar.transform.GetComponent<AnimatableObject>().Animate(true);

        }
    }

    /// <summary>
    /// Acts only when the slot has more than one child, and flips the child at index 1. That child
    /// needs "flame" and "Image" children. Halfway through the 0.5 s rotation the face sprite
    /// Cards[cardsindex] replaces the back. The flame is hidden, and "Image" is shown only for the
    /// winner.
    /// </summary>
    public IEnumerator set_Win_card(int cardsindex,Transform obj,bool iswin)
    {
        SoundManager.instance.PlayCardMoveSound();
        if (obj.transform.childCount > 1)
        {
            Transform btn = obj.GetChild(1);


            btn.GetComponent<Image>().sprite = Back_Card_sprite;
            btn.transform.DORotate(new Vector3(0, 0, 0), 0.5f, RotateMode.Fast);
            yield return new WaitForSeconds(.25f);
            btn.Find("flame").gameObject.SetActive(false);
            if (iswin)
            {
                btn.Find("Image").gameObject.SetActive(true);

            }
            btn.GetComponent<Image>().sprite = Cards[cardsindex];
            yield return new WaitForSeconds(.25f);
            btn.transform.rotation = new Quaternion(0, 0, 0, 0);
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// While true it shows the countdown, e.g. "Place Bet : 7s", and keeps betting open. On false
    /// it plays the stop sound, shows the stop-betting banner for two seconds and hides the label,
    /// which closes betting for click_place_bet.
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


}
