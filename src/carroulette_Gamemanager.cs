/*
 * Runs the client side of a car-roulette betting round in a Unity scene. Player taps stake chips
 * on eight bet areas. Public entry points such as onplacebet, update_place_bet_timmer,
 * updatewintype and set_history take other players' bets, the countdown, the winning type and the
 * history list. The rounds share state: click_place_bet adds the local stakes to totalbet_amount,
 * and onWinner_Update stores the local win in winning_amount. ResetData reads and zeroes both,
 * shows the net result, flies chips to the seats and clears every total, so the win has to arrive
 * before ResetData for it to count. Each chip's face value is written into its GameObject name
 * when it is placed and parsed back out at reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SocketIO_tp;
using tp;
using DG.Tweening;
using Newtonsoft.Json;

public class carroulette_Gamemanager : MonoBehaviour
{
    /// <summary>
    /// Chip multiplier: click_place_bet stakes ten times this value, and Start sets it to 10, so
    /// the first bet is 100 whatever the inspector holds.
    /// </summary>
    public int selected_bet_amount = 0;
    
    public Text PlaceBet_time_txt;
    /// <summary>
    /// Bet areas are indexed by type minus one. Each needs a child named "active", and every placed
    /// chip is parented under its area.
    /// </summary>
    public Transform[] type_bets_transform;
    /// <summary>
    /// The local player's own stake per type, also indexed by type minus one. The texts must always
    /// hold integers because they are read back with Convert.ToInt32.
    /// </summary>
    public Text[] Total_mybet_Text;
    public GameObject Coin_prefab;
    public Sprite[] betsimages;
    /// <summary>
    /// users[0] is the local player's seat; users[1] is where other players' chips start and where
    /// chips the local player does not win are sent.
    /// </summary>
    public Transform[] users;
    public Text online_player_count;
    public Text name;
    public RawImage profile;
    public Transform history_context;
    
    
    public GameObject startbetting;
    public GameObject stopbetting;
    public GameObject message_pnl;

    public Text coins_user;
    public Text message_txt;
    public GameObject win_amount_animation;

    public Sprite loss_txt_sprite;

    public Text total_land, total_mar, total_mas, total_jag, total_lam, total_fer, total_por, total_BMW;

    /// <summary>
    /// Index in animation_carslogos where the previous spin stopped; the next spin begins its first
    /// lap here.
    /// </summary>
    public int last_winningnumber;
    public GameObject win_prefab;

    public Text global_total_bet;
    /// <summary>
    /// Set only by onWinner_Update for the local user, and consumed and zeroed by ResetData.
    /// </summary>
    public int winning_amount = 0;

    public GameObject history_prefab;

    public Sprite[] history_images;
    /// <summary>
    /// Logos walked by the spin, each with an "active" child and a name compared against the short
    /// codes in winnninganimation. The final lap indexes 0 to 11, so at least 12 entries are
    /// needed.
    /// </summary>
    public GameObject[] animation_carslogos;

    public static carroulette_Gamemanager instance;
    /// <summary>
    /// Sum of the local stakes this round; click_place_bet adds to it and ResetData zeroes it after
    /// use.
    /// </summary>
    public int totalbet_amount = 0;
    /// <summary>
    /// Fills the profile UI from GlobalGameManager. The integer Random.Range excludes its upper
    /// bound, so the online count shown is 100 to 499.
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
    public void select_bet_amount(int amount)
    {
        selected_bet_amount = amount;
    }
    /// <summary>
    /// Clears every bet area's highlight before the spin, so only the winning area is lit when the
    /// spin stops.
    /// </summary>
    public void updatewintype(int wintype)
    {
        foreach (Transform t in type_bets_transform) {
            t.Find("active").gameObject.SetActive(false);
        }
        StartCoroutine(winnninganimation(wintype));
    }
    /// <summary>
    /// Waits for time, then tweens back to scale 1 over the same time. With the caller's grow
    /// tween, a logo pulses up and back in about twice that time.
    /// </summary>
    public IEnumerator rescale_oblect(Transform tf, float time) {
        yield return new WaitForSeconds(time);
        tf.DOScale(new Vector3(1, 1, 1), time);
    }
    /// <summary>
    /// Spins a highlight around the logo ring: two laps that speed up, then a fast lap that stops
    /// on the logo whose name matches the winning type's code.
    /// </summary>
    IEnumerator winnninganimation(int type)
    {
        Debug.LogError("winner type number = " + type);
        foreach (GameObject g in animation_carslogos) {
            g.transform.Find("active").gameObject.SetActive(false);
        }
        int count = 0;
        for (int i = 0; i < 2; i++) {
            // last_winningnumber is reset inside the loop, so only the first lap resumes from the
            // previous stop and the second lap starts at index 0.
            for (int j = last_winningnumber; j < animation_carslogos.Length; j++) {
                last_winningnumber = 0;
                count++;
                SoundManager.instance.Playcar_roulette_Sound();
                // Each step turns off the previous logo's highlight. For index 0 the previous logo
                // is the last element, so the highlight wraps around the ring.
                if (j != 0)
                {
                    animation_carslogos[j - 1].transform.Find("active").gameObject.SetActive(false);
                    animation_carslogos[j].transform.Find("active").gameObject.SetActive(true);
                }
                else
                {
                    animation_carslogos[animation_carslogos.Length - 1].transform.Find("active").gameObject.SetActive(false);
                    animation_carslogos[j].transform.Find("active").gameObject.SetActive(true);
                }
                // Step delays shrink with count: steps 1 to 3 wait about 0.48 s, 4 to 5 wait 0.38
                // s, step 6 waits 0.28 s, step 7 waits 0.18 s, and every later step waits 0.043 s.
                // With 12 logos and a previous stop at 0, the first 7 of the 24 steps accelerate
                // and the remaining 17 run at full speed.
                if (count < 4)
                {
                    animation_carslogos[j].transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.4f);
                    StartCoroutine(rescale_oblect(animation_carslogos[j].transform, 0.4f));
                    yield return new WaitForSeconds(0.48333f);
                }
                else if (count < 6)
                {
                    animation_carslogos[j].transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.38f);
                    StartCoroutine(rescale_oblect(animation_carslogos[j].transform, 0.38f));
                    yield return new WaitForSeconds(0.38333f);

                }
                else if (count < 7)
                {
                    animation_carslogos[j].transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.28f);
                    StartCoroutine(rescale_oblect(animation_carslogos[j].transform, 0.28f));
                    yield return new WaitForSeconds(0.28333f);
                }
                else if (count < 8)
                {
                    animation_carslogos[j].transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.18f);
                    StartCoroutine(rescale_oblect(animation_carslogos[j].transform, 0.18f));
                    yield return new WaitForSeconds(0.18333f);
                }
                else
                {
                    animation_carslogos[j].transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.04333f);
                    StartCoroutine(rescale_oblect(animation_carslogos[j].transform, 0.04333f));
                    yield return new WaitForSeconds(0.04333f);
                }

            }
        }
        // Final lap at full speed. After each step it checks the highlighted logo's name, and it
        // stops on the first match, which becomes last_winningnumber for the next spin. If none of
        // the first 12 names match, the coroutine ends with no winner marked.
        for (int i = 0; i < 12; i++)
        {
            SoundManager.instance.Playcar_roulette_Sound();
            if (i != 0)
            {
                animation_carslogos[i - 1].transform.Find("active").gameObject.SetActive(false);
                animation_carslogos[i].transform.Find("active").gameObject.SetActive(true);
            }
            else
            {
                animation_carslogos[animation_carslogos.Length - 1].transform.Find("active").gameObject.SetActive(false);
                animation_carslogos[i].transform.Find("active").gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.04333f);
            //name check and stop animation
            string s = "";
            // The type is mapped to a lower-case code that is compared with the lower-cased logo
            // name. Any type outside 1 to 7 falls back to "lan".
            if (type == 1)
            {
                s = "mes";
            }
            else if (type == 2)
            {
                s = "fer";
            }
            else if (type == 3)
            {
                s = "lam";
            }
            else if (type == 4)
            {
                s = "per";
            }
            else if (type == 5)
            {
                s = "bmw";
            }
            else if (type == 6)
            {
                s = "mer";
            }
            else if (type == 7)
            {
                s = "jag";
            }
            else
            {
                s = "lan";
            }

            if (animation_carslogos[i].name.ToLower() == s)
            {
                last_winningnumber = i;
                Debug.LogError("type winner number= " + type);
                //resume on win type button
                type_bets_transform[type - 1].Find("active").gameObject.SetActive(true);

                // Naming the marker "_win_" lets ResetData find it under the bet area and destroy
                // it.
                GameObject g = Instantiate(win_prefab, type_bets_transform[type - 1]);
                g.name = "_win_";
                g.GetComponent<AnimatableObject>().Animate(true);
                yield break;
            }
        }
    }
    /// <summary>
    /// Reverses the caller's list in place, then rebuilds the history strip. Each entry is parsed
    /// as a float, rounded to an int, and value n picks history_images[n - 1], so "3" or "3.0"
    /// shows index 2. Entries must be at least 1.
    /// </summary>
    public void set_history(List<string> data)
    {
        data.Reverse();

        // Destroy is deferred to the end of the frame, so this loop still visits every old child
        // before the new icons are added.
        foreach (Transform t in history_context) {
            Destroy(t.gameObject);
        }
        foreach (string s in data) {
            var gm = Instantiate(history_prefab, history_context);
            gm.GetComponent<Image>().sprite = history_images[Convert.ToInt32(float.Parse(s)) - 1];
        }

    }
    /// <summary>
    /// Pulses the object to 1.05 scale and back twice, taking one second in all.
    /// </summary>
    public IEnumerator animate_winobject(GameObject gm) {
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
    /// Shows the panel for two seconds, then hides it. The AnimatableObject animation runs only if
    /// that component is present.
    /// </summary>
    public IEnumerator start_betting_stop_betting_destroy(GameObject pnl) {
        if (pnl.GetComponent<AnimatableObject>() != null) {
            pnl.GetComponent<AnimatableObject>().Animate(true);
        }
        pnl.SetActive(true);
        yield return new WaitForSeconds(2);
        pnl.SetActive(false);
    }

    public void set_10_History_trump_texts(List<string> lastTrumps)
    {
    }

    /// <summary>
    /// Leaving goes through a coroutine so the half-second wait in exit_couruntine can happen
    /// before the scene change.
    /// </summary>
    public void exit() {
        StartCoroutine(exit_couruntine());
    }
    /// <summary>
    /// Destroys the socket and data singletons, waits 0.5 s, disconnects the roulette socket, turns
    /// the background music back on and loads scene index 0.
    /// </summary>
    public IEnumerator exit_couruntine() {
        Destroy(SocketIOComponent.instance.gameObject);
        Destroy(TestSocketIO.Instance.gameObject);
        Destroy(DataManager.Instance.gameObject);
        yield return new WaitForSeconds(0.5f);
        carroulette_Socket_Controller.instance.socketManager.Socket.Disconnect();
        SoundManager.instance.ToggleBgMusic(true);
        SceneManager.LoadScene(0);
    }
    /// <summary>
    /// Only the local user's win is stored and other users are ignored. A later call overwrites an
    /// earlier one.
    /// </summary>
    public void onWinner_Update(int userid, int betamount)
    {
        if (userid == GlobalGameManager.USER_ID)
        {
            winning_amount = betamount;
        }
    }

    /// <summary>
    /// Ends a round: clears the highlights, the win marker and all the total texts, pays the local
    /// winnings out of the chips on the table, sends the remaining chips to users[1], and announces
    /// that betting has started.
    /// </summary>
    public void ResetData()
    {
        foreach (Text t in Total_mybet_Text)
        {
            t.text = "0";
        }
        foreach (Transform tt in type_bets_transform) {
            tt.Find("active").gameObject.SetActive(false);
            if (tt.Find("_win_") != null) {
                Destroy(tt.Find("_win_").gameObject);
            }
        }
        total_BMW.text = "0";
        total_fer.text = "0";
        total_jag.text = "0";
        total_lam.text = "0";
        total_land.text = "0";
        total_mar.text = "0";
        total_mas.text = "0";
        total_por.text = "0";

        global_total_bet.text = "0";

        #region collect coins back distribute to otherplayer && myplayer accordingly
        List<GameObject> finalobjects = new List<GameObject>();
        List<GameObject> v10 = new List<GameObject>();
        List<GameObject> v50 = new List<GameObject>();
        List<GameObject> v100 = new List<GameObject>();
        List<GameObject> v1000 = new List<GameObject>();
        List<GameObject> v5000 = new List<GameObject>();
        // Chips are bucketed by face value. Values other than 10, 50, 100, 1000 and 5000 stay out
        // of every bucket, so they are later sent to users[1].
        foreach (Transform g in type_bets_transform)
        {
            foreach (Transform go in g)
            {
                if (go.name.Contains("7updowncoin")) {
                    // The face value is the text between '@' and the next '_', so a child named
                    // "7updowncoin@50_x" yields 50. Chips with other values are left in place.
                    int val = Convert.ToInt32(go.name.Split('@')[1].Split('_')[0]);
                    #region amount destribute players without bonus amount
                    if (val == 10)
                    {
                        v10.Add(go.gameObject);
                    }
                    else if (val == 50)
                    {
                        v50.Add(go.gameObject);
                    }
                    else if (val == 100)
                    {
                        v100.Add(go.gameObject);
                    }
                    else if (val == 1000)
                    {
                        v1000.Add(go.gameObject);
                    }
                    else if (val == 5000)
                    {
                        v5000.Add(go.gameObject);
                    }
                    #endregion
                    
                }
            }
        }
        #region distribute coins
        // Both round totals are read and zeroed first, so a second ResetData with no new bets or
        // wins shows no result.
        int playeramount = winning_amount;
        winning_amount = 0;
        int betamount = totalbet_amount;
        totalbet_amount = 0;
        // Shows the net result on the local seat. For example, staking 300 and winning 0 shows
        // "-300" with the loss sprite, winning 800 on 300 shows "+500", and equal amounts show
        // nothing.
        if (betamount > playeramount)
        {
            int amt = betamount - playeramount;
            GameObject wg = Instantiate(win_amount_animation, users[0]);
            wg.GetComponent<Image>().sprite = loss_txt_sprite;
            wg.transform.Find("Text").GetComponent<Text>().color = Color.red;
            wg.transform.Find("Text").GetComponent<Text>().text = "-" + amt;
            wg.transform.Find("coin").gameObject.SetActive(false);
            wg.transform.Find("crown").gameObject.SetActive(false);
            wg.GetComponent<Animator>().Play("win_amount_txt_animation");
            Destroy(wg, 3f);
        }
        else if (betamount != playeramount)
        {
            int amt = playeramount - betamount;
            GameObject wg = Instantiate(win_amount_animation, users[0]);
            wg.transform.Find("Text").GetComponent<Text>().text = "+" + amt;
            wg.transform.Find("coin").gameObject.SetActive(true);
            wg.transform.Find("crown").gameObject.SetActive(true);
            wg.GetComponent<Animator>().Play("win_amount_txt_animation");
            Destroy(wg, 3f);
        }
        // Greedy payout, largest chips first, each capped by how many chips of that value lie on
        // the table. For example, 1260 with one 1000, two 100 and three 10 chips takes the 1000
        // (260 left) and both 100s (60 left), then wants 6 tens but finds 3, takes all three and
        // leaves 30.
        if (playeramount >= 5000)
        {
            int n = playeramount / 5000;
            if (n < v5000.Count)
            {
                playeramount = playeramount - (n * 5000);
                finalobjects.AddRange(v5000.GetRange(0, n));
            }
            else
            {
                playeramount = playeramount - (v5000.Count * 5000);
                finalobjects.AddRange(v5000.GetRange(0, v5000.Count));
            }
        }
        if (playeramount >= 1000)
        {
            int n = playeramount / 1000;
            if (n < v1000.Count)
            {
                playeramount = playeramount - (n * 1000);
                finalobjects.AddRange(v1000.GetRange(0, n));
            }
            else
            {
                playeramount = playeramount - (v1000.Count * 1000);
                finalobjects.AddRange(v1000.GetRange(0, v1000.Count));
            }
        }
        if (playeramount >= 100)
        {
            int n = playeramount / 100;
            if (n < v100.Count)
            {
                playeramount = playeramount - (n * 100);
                finalobjects.AddRange(v100.GetRange(0, n));
            }
            else
            {
                playeramount = playeramount - (v100.Count * 100);
                finalobjects.AddRange(v100.GetRange(0, v100.Count));
            }
        }
        if (playeramount >= 50)
        {
            int n = playeramount / 50;
            if (n < v50.Count)
            {
                playeramount = playeramount - (n * 50);
                finalobjects.AddRange(v50.GetRange(0, n));
            }
            else
            {
                playeramount = playeramount - (v50.Count * 50);
                finalobjects.AddRange(v50.GetRange(0, v50.Count));
            }
        }
        // Only the 10-value bucket is trimmed after it is used, so the leftover check below picks
        // a chip that was not already taken.
        if (playeramount >= 10)
        {
            int n = playeramount / 10;
            if (n < v10.Count)
            {
                playeramount = playeramount - (n * 10);
                finalobjects.AddRange(v10.GetRange(0, n));
                v10.RemoveRange(0, n);
            }
            else
            {
                playeramount = playeramount - (v10.Count * 10);
                finalobjects.AddRange(v10.GetRange(0, v10.Count));

                v10.RemoveAll(x => { return true; });

            }
        }
        #region winner small amount
        // A remainder of 1 to 9 still takes one more 10-value chip. For example, 105 with one 100
        // chip and two 10 chips takes the 100, leaves 5, and adds one 10 chip.
        if (playeramount < 10 && v10.Count > 0 && playeramount!=0) {
            finalobjects.Add(v10[0]);
        }
        #endregion
        //make animation for myplayer winner
        foreach (GameObject go in finalobjects)
        {
            Debug.LogError("dragon chip winnner = myplayer" + playeramount);
            // Reparenting to users[0] removes the paid chips from the bet areas, so the sweep
            // below no longer finds them.
            go.transform.SetParent(users[0]);
            go.transform.DOMove(users[0].transform.position, 1f);
            Destroy(go.gameObject, 1.2f);
        }
        #endregion
        #endregion
        #region print empty bets
        Debug.Log("resetdata gamecontroller" + type_bets_transform);
        // Every chip still under a bet area flies to users[1] and is destroyed after one second.
        // The second pass finds the same chips, still children because Destroy is deferred, and
        // reparents them to users[1] before tweening again.
        foreach (Transform trans in type_bets_transform)
        {
            foreach (Transform chatild in trans)
            {
                if (chatild.name.Contains("7updowncoin"))
                {
                    int randsec = UnityEngine.Random.Range(0, 3);
                    chatild.DOMove(users[1].transform.position, 1f);
                    Destroy(chatild.gameObject, 1f);
                }
            }
            foreach (Transform chatild in trans)
            {
                if (chatild.name.Contains("7updowncoin"))
                {
                    int randsec = UnityEngine.Random.Range(0, 3);
                    chatild.transform.SetParent(users[1]);
                    chatild.DOMove(users[1].transform.position, 1f);
                    Destroy(chatild.gameObject, 1f);
                }
            }
        }
        #endregion
        // Closes the reset by showing the start-betting panel for two seconds.
        SoundManager.instance.Play_startbetting_TXT_Sound();
        StartCoroutine(start_betting_stop_betting_destroy(startbetting));
    }

    public void referesh_usercoins() {
    }
    /// <summary>
    /// Plays the animator state that shares the seat's name, then returns to "profile_chip_work"
    /// after 0.4 s.
    /// </summary>
    public IEnumerator animateprofile(Animator user, string name) {
        user.Play(name);
        yield return new WaitForSeconds(0.4f);
        user.Play("profile_chip_work");
    }

    /// <summary>
    /// Stakes selected_bet_amount times ten on the given type (1 to 8), updates the totals, flies a
    /// chip to the bet area, charges the wallet and sends the bet through the socket controller.
    /// </summary>
    public void click_place_bet(int type)
    {
        int amt = selected_bet_amount * 10;
        Debug.LogError("click placebet type = " + type);
        // Blocks the bet when amt is not below gamePoints[0] and either a tenth of amt is not
        // below bonusCoins or the other nine tenths are not below gamePoints[0]. For example, amt
        // 1000 with 800 points and 50 bonus is refused because 100 is not below 50.
        if (!(Convert.ToInt32(amt) < float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0])) && (!(Convert.ToInt32(amt) / 10 < GlobalGameManager.instance.GetPlayerPersonalDetails().bonusCoins) || !(Convert.ToInt32(amt) - Convert.ToInt32(amt) / 10 < float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0]))))
        {
            message_pnl.SetActive(true);
            message_txt.text = "insufficient balance.";
            return;
        }
        // Bets are taken only while the countdown text is visible; update_place_bet_timmer shows
        // it and hides it.
        if (PlaceBet_time_txt.gameObject.active)
        {
            SoundManager.instance.PlaychipSound();
            global_total_bet.text = (Convert.ToInt32(global_total_bet.text) + amt).ToString();


            GameObject gm = Instantiate(Coin_prefab, users[0]);
            // The face value is written into the name, for example "7updowncoin@100_b" for 100,
            // which ResetData parses back.
            gm.name = "7updowncoin@" + amt + "_b";
            Total_mybet_Text[type - 1].text = (Convert.ToInt32(Total_mybet_Text[type - 1].text) + amt).ToString();
            

            #region update selected coins
            if (type == 1)
            {
                total_mas.text = (Convert.ToInt32(total_mas.text) + amt).ToString();
            }
            else if (type == 2)
            {
                total_fer.text = (Convert.ToInt32(total_fer.text) + amt).ToString();
            }
            else if (type == 3)
            {
                total_lam.text = (Convert.ToInt32(total_lam.text) + amt).ToString();
            }
            else if (type == 4)
            {
                total_por.text = (Convert.ToInt32(total_por.text) + amt).ToString();
            }
            else if (type == 5)
            {
                total_BMW.text = (Convert.ToInt32(total_BMW.text) + amt).ToString();
            }
            else if (type == 6)
            {
                total_mar.text = (Convert.ToInt32(total_mar.text) + amt).ToString();
            }
            else if (type == 7)
            {
                total_jag.text = (Convert.ToInt32(total_jag.text) + amt).ToString();
            }
            else
            {
                total_land.text = (Convert.ToInt32(total_land.text) + amt).ToString();
            }
            #endregion

            StartCoroutine(animateprofile(users[0].GetComponent<Animator>(), users[0].name));
            gm.GetComponent<Image>().sprite = getcoinsprite(amt);
            // Setting parent keeps the chip's world position, so it starts at users[0] and then
            // tweens into the area.
            gm.transform.parent = type_bets_transform[type - 1];

            int childcount = 0;
            #region counter local childs
            // The count includes the chip just added, so the random target can be any child of the
            // area, the new chip among them.
            for (int i = 0; i < type_bets_transform[type - 1].childCount; i++)
            {
                childcount++;
            }
            #endregion

            int random = UnityEngine.Random.Range(0, childcount);

            gm.transform.DOMove(type_bets_transform[type-1].GetChild(random).position, 0.5f);


            // The wallet is kept as a string, so it is parsed, reduced by the stake and written
            // back. totalbet_amount grows so that ResetData can compute the net result.
            GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet = (float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet)- amt).ToString();
            totalbet_amount = totalbet_amount + amt;
            referesh_usercoins();
            carroulette_Socket_Controller.instance.Place_bet(amt.ToString(), type.ToString());
        }
    }
    /// <summary>
    /// Shows another player's bet. Bets from the local user are skipped because click_place_bet
    /// already drew them, and so are types 9 and above. The chip waits 0.1 s, flies for 0.7 s, and
    /// only then is parented to the area and grown to 1.2 scale.
    /// </summary>
    public IEnumerator onplacebet(int userid, int betamount, int type)
    {
        if (type < 9 && userid != GlobalGameManager.USER_ID)
        {
            int amt = betamount;
            global_total_bet.text = (Convert.ToInt32(global_total_bet.text) + amt).ToString();

            
            if (type == 1)
            {
                total_mas.text = (Convert.ToInt32(total_mas.text) + amt).ToString();
            }
            else if (type == 2)
            {
                total_fer.text = (Convert.ToInt32(total_fer.text) + amt).ToString();
            }
            else if (type == 3)
            {
                total_lam.text = (Convert.ToInt32(total_lam.text) + amt).ToString();
            }
            else if (type == 4)
            {
                total_por.text = (Convert.ToInt32(total_por.text) + amt).ToString();
            }
            else if (type == 5)
            {
                total_BMW.text = (Convert.ToInt32(total_BMW.text) + amt).ToString();
            }
            else if (type == 6)
            {
                total_mar.text = (Convert.ToInt32(total_mar.text) + amt).ToString();
            }
            else if (type == 7)
            {
                total_jag.text = (Convert.ToInt32(total_jag.text) + amt).ToString();
            }
            else
            {
                total_land.text = (Convert.ToInt32(total_land.text) + amt).ToString();
            }



            SoundManager.instance.PlaychipSound();
            GameObject gm = Instantiate(Coin_prefab, users[1]);
            gm.name = "7updowncoin@" + betamount + "_b";
            StartCoroutine(animateprofile(users[1].gameObject.GetComponent<Animator>(), users[1].gameObject.name));
            gm.GetComponent<Image>().sprite = getcoinsprite(betamount);

            yield return new WaitForSeconds(0.1f);

            int childcount = 0;
            for (int i = 0; i < type_bets_transform[type - 1].childCount; i++)
            {
                childcount++;
            }
            int random = UnityEngine.Random.Range(0, childcount);
            gm.transform.DOMove(type_bets_transform[type - 1].GetChild(random).position, 0.7f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(0.7f);
            gm.transform.parent = type_bets_transform[type - 1];
            gm.transform.DOScaleX(1.2f, 0.4f);
            gm.transform.DOScaleY(1.2f, 0.4f);
        }
    }
    /// <summary>
    /// Chooses the chip sprite by stake band: up to 100 gives 0, up to 500 gives 1, up to 1000
    /// gives 2, up to 10000 gives 3, and anything larger gives 4. So 2000 gives index 3, and five
    /// sprites are needed.
    /// </summary>
    public Sprite getcoinsprite(int amt) {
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
        return betsimages[4];
    }

    /// <summary>
    /// Writes the wallet value straight into the coin text without any formatting.
    /// </summary>
    internal void onupdate_wallet_amount(float v)
    {
        coins_user.text = v.ToString();
    }
    /// <summary>
    /// Awake runs before any Start, so instance is already set when other components' Start methods
    /// use it.
    /// </summary>
    void Awake()
    {
        instance = this;
    }
    public void OnUserProfileDownloaded(Texture2D userProfileSprite)
    {
    }

    IEnumerator WaitAndDownloadImage(string imageUrl, string imageName, Action<Texture2D> callBackMathod)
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
            Texture2D temp = new Texture2D(www.texture.width, www.texture.height, TextureFormat.RGB24, false);
            www.LoadImageIntoTexture(temp);
            temp.name = imageName;
            if (callBackMathod != null)
                callBackMathod(temp);
        }
        www.Dispose();
    }

    /// <summary>
    /// Hides the timer on enable, so bets are refused until the first timer update with isshow set
    /// to true.
    /// </summary>
    private void OnEnable()
    {
        PlaceBet_time_txt.gameObject.SetActive(false);
    }
    /// <summary>
    /// Showing the timer sets text such as "Place Bet : 15s". Hiding it plays the stop-betting
    /// sound and shows that panel for two seconds.
    /// </summary>
    public void update_place_bet_timmer(int time, bool isshow)
    {
        if (isshow)
        {
            PlaceBet_time_txt.gameObject.SetActive(isshow);
            PlaceBet_time_txt.text = "Place Bet : " + time + "s";
        }
        else
        {
            SoundManager.instance.Play_stopbetting_TXT_Sound();
            StartCoroutine(start_betting_stop_betting_destroy(stopbetting));
            PlaceBet_time_txt.gameObject.SetActive(isshow);
        }
    }
    void Update()
    {
        
    }
}
