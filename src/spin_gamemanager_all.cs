/*
 * Runs the player's side of the spin table's betting. A tap places a coin on a bet area, deducts
 * it from the local wallet, records it in bets_placed and sends it through Spin_SocketController,
 * but only while the bet timer text is shown. The socket side feeds back timer ticks, results,
 * history, winnings and wallet values; most of these coroutines first wait for
 * WheelRotation.instance.isSpin to be false. ResetData then clears coins, which it finds by their
 * names of the form "andrbaharcoin@<amount>_b".
 */
using DG.Tweening;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class spin_gamemanager_all : MonoBehaviour
{
    public static spin_gamemanager_all instance;
    /// <summary>
    /// Both static fields are set to the same object in Awake.
    /// </summary>
    public static spin_gamemanager_all Instance;

    internal bool start_wheel_rotaion = false;
    internal Sprite coinbetsprite;

    public AudioSource wheel_sound;

    /// <summary>
    /// Not assigned anywhere in this class.
    /// </summary>
    internal JSONObject lastTen; // for last ten results
    /// <summary>
    /// Multiplied by 10 in click_place_bet; set to 10 in Start.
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
    public Text coins_user_2;
    public Text message_txt;
    public int trumpcardno;
    public int cardcount;


    List<bets_list_data> bets_placed = new List<bets_list_data>();
    /// <summary>
    /// One placed bet: its index into type_bets_transform, the amount sent, and the coin shown for
    /// it.
    /// </summary>
    public class bets_list_data
    {
        public int type;
        public int amount;
        public GameObject coin;
    }
    public Transform placebet_transform_start;
    public Text winamount_txt;
    public int winning_amount;

    private void Awake()
    {
        instance = this;
        Instance = this;

    }


    public void start_rotation_sound()
    {
        wheel_sound.Play();
    }
    public void stop_rotation_sound()
    {
        wheel_sound.Stop();
    }
    // Start is called before the first frame update
    void Start()
    {
        referesh_usercoins();
        coins_user_2.text = GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0].ToString();
        selected_bet_amount = 10;
    }

    public void select_bet_amount(int amount)
    {
        selected_bet_amount = amount;
    }


    public IEnumerator set_history(List<Spin_SocketController.last_history> data)
    {
        Debug.LogError("set history data " );
        // Applies the history only after the wheel stops, so it is not revealed during a spin.
        yield return new WaitUntil(() => WheelRotation.instance.isSpin == false);
        Debug.LogError("set history data2  ");
        // Always reads ten entries, so both data and Last_trumps_texts need at least ten.
        for (int i = 0; i < 10; i++)
        {
            // Colour by result: 0 is yellow; 2, 4 and 5 are white; 1, 3 and 6 to 9 are black. Any
            // other value keeps the text's previous colour.
            if (data[i].winNo == 1f)
            {
                Last_trumps_texts[i].color = Color.black;
            }
            else if (data[i].winNo == 0f)
            {
                Last_trumps_texts[i].color = Color.yellow;
            }
            else if (data[i].winNo == 2f)
            {
                Last_trumps_texts[i].color = Color.white;
            }
            else if (data[i].winNo == 3f)
            {
                Last_trumps_texts[i].color = Color.black;
            }
            else if (data[i].winNo == 4f)
            {
                Last_trumps_texts[i].color = Color.white;
            }
            else if (data[i].winNo == 5f)
            {
                Last_trumps_texts[i].color = Color.white;
            }
            else if (data[i].winNo == 6f)
            {
                Last_trumps_texts[i].color = Color.black;
            }
            else if (data[i].winNo == 7f)
            {
                Last_trumps_texts[i].color = Color.black;
            }
            else if (data[i].winNo == 8f)
            {
                Last_trumps_texts[i].color = Color.black;
            }
            else if (data[i].winNo == 9f)
            {

                Last_trumps_texts[i].color = Color.black;
            }
            // Shows the whole-number part of winNo.
            Last_trumps_texts[i].text = (Convert.ToInt32(data[i].winNo)).ToString();

        }
    }



    public void settrumpcard(int cardsindex, int cardno)
    {
        // Only the card number is kept.
        trumpcardno = cardno;
    }


    public IEnumerator animate_winobject(GameObject gm)
    {
        // Two pulses to 1.05 scale and back, 0.25 seconds each step, one second in all.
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
    public IEnumerator start_betting_stop_betting_destroy(GameObject pnl)
    {
         // Shows the panel for two seconds, then hides it.
         pnl.SetActive(true);
        yield return new WaitForSeconds(2);
        pnl.SetActive(false);


    }

    public void set_10_History_trump_texts(List<string> lastTrumps)
    {
        // Covers at most ten entries and stops early if the list is shorter.
        for (int i = 0; i < 10 && i < lastTrumps.Count; i++)
        {
            // Changes the caller's list in place: 11→J, 12→Q, 13→K, 1→A; other values are shown as
            // given.
            if (lastTrumps[i] == "11")
            {
                lastTrumps[i] = "J";
            }
            else if (lastTrumps[i] == "12")
            {
                lastTrumps[i] = "Q";
            }
            else if (lastTrumps[i] == "13")
            {
                lastTrumps[i] = "K";
            }
            else if (lastTrumps[i] == "1")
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

    public IEnumerator exit_couruntine()
    {
        // After half a second, marks the socket state NULL before disconnecting, then loads scene
        // 0.
        yield return new WaitForSeconds(0.5f);
        Spin_SocketController.instance.SetSocketState(SocketState.NULL);
        Spin_SocketController.instance.socketManager.Socket.Disconnect();
        SceneManager.LoadScene(0);
    }

    public IEnumerator onupdate_wallet_amount(float v)
    {
        Debug.LogError("userid = play game updatimg called" + v.ToString());
        // Holds the new balance until the spin finishes, then writes it to the second coin label.
        yield return new WaitUntil(() => WheelRotation.instance.isSpin == false);
        Debug.Log("wallet balance before= " + coins_user.text);
        coins_user_2.text = v.ToString();
        Debug.Log("wallet balance = " + coins_user.text);
    }

    public void oNNo_RESULT(float winnno)
    {

        Debug.LogError("winnino = " + winnno);
        // The float result is converted to an int before driving the wheel.
        WheelPlayOnline(Convert.ToInt32(winnno));
    }

    public void WheelPlayOnline(int rno)
    {
        // Stops the inner ball's movement before the wheel restarts with the result number.
        FindObjectOfType<PlayerMovement>().isInnerActive = false;
        FindObjectOfType<WheelRotation>().ReStartWheel(rno);
        Debug.Log("debug log random no  == " + rno);
    }


    public void remove_recent_bet()
    {
        // Destroys the newest coin and asks the server to undo it; with no bets, nothing happens.
        if (bets_placed.Count > 0)
        {
            Destroy(bets_placed[bets_placed.Count - 1].coin);
            bets_placed.RemoveAt(bets_placed.Count - 1);
            Spin_SocketController.instance.Undo_Place_bet();
        }
    }
    public void clear_bets()
    {
        foreach (bets_list_data items in bets_placed)
        {
            Destroy(items.coin);
        }
        // A fresh list replaces the old one after its coins are destroyed; the server is told to
        // clear.
        bets_placed = new List<bets_list_data>();
        Spin_SocketController.instance.Clear_Place_bet();
    }

    public void double_bet_bets()
    {
        int totalalreadyplaced_amount = 0;
        foreach (bets_list_data items in bets_placed)
        {
            totalalreadyplaced_amount += items.amount;
        }
        // The sum of current bets is compared with the main plus win wallets. Example: bets 10 and
        // 50 total 60, so a combined balance of 100 allows doubling.
        if (totalalreadyplaced_amount > float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet) + float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().winWallet))
        {
            message_pnl.SetActive(true);
            message_txt.text = "insufficient balance.";
        }
        else
        {
            // ToArray takes a snapshot, because double_auto_place_bet adds to bets_placed and
            // changing a List while enumerating it throws.
            foreach (bets_list_data items in bets_placed.ToArray())
            {
                double_auto_place_bet(items.type, items.amount);
            }
        }

    }

    public IEnumerator ResetData()
    {
        Debug.Log("resetdata");
        // Waits for the wheel to stop so that coins are not removed during the spin.
        yield return new WaitUntil(() => WheelRotation.instance.isSpin == false);

        Debug.Log("resetdata2");
        bets_placed = new List<bets_list_data>();

        List<GameObject> extra_coins_to_destroy = new List<GameObject>();
        List<GameObject> coin_10rs = new List<GameObject>();
        List<GameObject> coin_50rs = new List<GameObject>();
        List<GameObject> coin_100rs = new List<GameObject>();
        List<GameObject> coin_1000rs = new List<GameObject>();
        List<GameObject> coin_500rs = new List<GameObject>();


        foreach (Transform item1 in type_bets_transform)
        {
            foreach (Transform item in item1)
            {
                if (item.name.Contains("andrbaharcoin"))
                {

                    // Reads the amount from the coin's name: "andrbaharcoin@500_b" splits to
                    // "500_b", then to "500".
                    int value = Convert.ToInt32(item.name.Split('@')[1].Split('_')[0]);
                    if (value == 10)
                    {
                        coin_10rs.Add(item.gameObject);

                    }
                    else if (value == 50)
                    {
                        coin_50rs.Add(item.gameObject);

                    }
                    else if (value == 100)
                    {
                        coin_100rs.Add(item.gameObject);

                    }
                    else if (value == 1000)
                    {

                        coin_1000rs.Add(item.gameObject);
                    }
                    else if (value == 500)
                    {

                        coin_500rs.Add(item.gameObject);
                    }
                }
            }
        }



        // Takes the won amount and zeroes the field so it is used once. The amount is then spent
        // over denominations in the order 500, 1000, 100, 50, 10. Each step takes as many coins as
        // it can, up to the coins available, and those coins are destroyed 1.2 seconds later.
        int loop_value = winning_amount;
        winning_amount = 0;
        Debug.LogError("onresetdata animation");
        if (loop_value >= 500)
        {
            //add values in list
            int loopval = (loop_value / 500);
            // Example: winning 650 with one 500, three 100 and five 10 coins. Step 500 takes the
            // one coin (150 left), step 100 takes one (50 left), step 50 finds none and subtracts
            // nothing, and step 10 takes all five (0 left).
            if (loopval < coin_500rs.Count)
            {
                loop_value -= loopval * 500;
                extra_coins_to_destroy.AddRange(coin_500rs.GetRange(0, loopval));
            }
            else
            {
                loop_value -= (coin_500rs.Count) * 500;
                extra_coins_to_destroy.AddRange(coin_500rs.GetRange(0, coin_500rs.Count));
            }
        }
        if (loop_value >= 1000)
        {
            //add values in list
            int loopval = (loop_value / 1000);
            if (loopval < coin_1000rs.Count)
            {
                loop_value -= loopval * 1000;
                extra_coins_to_destroy.AddRange(coin_1000rs.GetRange(0, loopval));
            }
            else
            {
                loop_value -= (coin_1000rs.Count) * 1000;
                extra_coins_to_destroy.AddRange(coin_1000rs.GetRange(0, coin_1000rs.Count));
            }
        }

        if (loop_value >= 100)
        {
            //add values in list
            int loopval = (loop_value / 100);

            if (loopval < coin_100rs.Count)
            {
                loop_value -= loopval * 100;
                extra_coins_to_destroy.AddRange(coin_100rs.GetRange(0, loopval));
            }
            else
            {
                loop_value -= (coin_100rs.Count) * 100;
                extra_coins_to_destroy.AddRange(coin_100rs.GetRange(0, coin_100rs.Count));
            }
        }
        if (loop_value >= 50)
        {
            //add values in list
            int loopval = (loop_value / 50);
            if (loopval < coin_50rs.Count)
            {
                loop_value -= loopval * 50;
                extra_coins_to_destroy.AddRange(coin_50rs.GetRange(0, loopval));
            }
            else
            {
                loop_value -= (coin_50rs.Count) * 50;
                extra_coins_to_destroy.AddRange(coin_50rs.GetRange(0, coin_50rs.Count));
            }
        }

        if (loop_value >= 10)
        {
            //add values in list
            int loopval = (loop_value / 10);
            if (loopval < coin_10rs.Count)
            {
                loop_value -= loopval * 10;
                extra_coins_to_destroy.AddRange(coin_10rs.GetRange(0, loopval));
                // Taken 10 coins are removed from coin_10rs so the remainder step below picks an
                // untaken one.
                coin_10rs.RemoveRange(0, loopval);
            }
            else
            {
                loop_value -= (coin_10rs.Count) * 10;
                extra_coins_to_destroy.AddRange(coin_10rs.GetRange(0, coin_10rs.Count));
                coin_10rs.RemoveAll(x => true);

            }

        }
        // A leftover below 10 that is not zero takes one more 10 coin if one is left.
        if (loop_value < 10 && coin_10rs.Count > 0 && loop_value != 0)
        {

            extra_coins_to_destroy.Add(coin_10rs[0]);
        }

        foreach (GameObject items in extra_coins_to_destroy)
        {
            Destroy(items.gameObject, 1.2f);
        }
        cardcount = 0;


        // Every coin under each bet area is scheduled for destruction after one second; both
        // random branches do the same. Destroy is deferred, so the second pass visits the same
        // children.
        foreach (Transform item_cat in type_bets_transform)
        {
            foreach (Transform item in item_cat)
            {
                if (item.name.Contains("andrbaharcoin"))
                {
                    if (UnityEngine.Random.Range(0, 3) == 1)
                    {


                        int randomval = UnityEngine.Random.Range(0, 5);
                        Destroy(item.gameObject, 1);
                    }
                    else
                    {
                        Destroy(item.gameObject, 1);
                    }
                }
            }
            foreach (Transform item in item_cat)
            {
                if (item.name.Contains("andrbaharcoin"))
                {
                    if (UnityEngine.Random.Range(0, 3) == 1)
                    {


                        int randomval = UnityEngine.Random.Range(0, 5);
                        Destroy(item.gameObject, 1);
                    }
                    else
                    {
                        Destroy(item.gameObject, 1);
                    }
                }
            }

        }

        // Reopens the round visually by flashing the start-betting panel for two seconds.
        StartCoroutine(start_betting_stop_betting_destroy(startbetting));

    }

    public void referesh_usercoins()
    {
    }
    public void click_place_bet(int type)
    {
        // Example: a selected amount of 10 bets 100.
        int amount = Convert.ToInt32(selected_bet_amount) * 10;
        // A bet is allowed when the amount is below the game points. It is also allowed when a
        // tenth of it is below the bonus coins and the other nine tenths are below the game
        // points. Example: 100 with 95 points and 20 bonus is allowed, because 10 < 20 and 90 <
        // 95.
        if (!(Convert.ToInt32(amount) < float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0]) || (Convert.ToInt32(amount) / 10 < GlobalGameManager.instance.GetPlayerPersonalDetails().bonusCoins && (Convert.ToInt32(amount) - (Convert.ToInt32(amount) / 10) < float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().gamePoints[0])))))
        {
            message_pnl.SetActive(true);
            message_txt.text = "insufficient balance.";
        }
        else
        {
            // The timer text is shown only while betting is open, so taps outside that window do
            // nothing.
            if (PlaceBet_time_txt.gameObject.active)
            {
                GameObject go = Instantiate(Coin_prefab, placebet_transform_start);
                go.name = "andrbaharcoin@" + amount + "_b";
                go.GetComponent<Image>().sprite = getcoinsprite(amount);
                // The coin starts at placebet_transform_start, is moved under the bet area and is
                // tweened to the area's position over one second.
                go.transform.parent = type_bets_transform[type];
                int randam_rotate = UnityEngine.Random.Range(0, 20);
                go.transform.DOMove(type_bets_transform[type].position, 1);

                // The wallet is stored as a string, so it is parsed, reduced and written back.
                GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet = (float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet) - amount).ToString();
                GameObject go_obj = go;
                referesh_usercoins();
                bets_placed.Add(new bets_list_data() { amount = amount, type = type, coin = go_obj });
                // The running win figure goes down by each stake and goes up again in
                // onWinner_Update.
                GlobalGameManager.instance.T_winning_amount -= amount;
                winamount_txt.text = GlobalGameManager.instance.T_winning_amount.ToString();

                Spin_SocketController.instance.Place_bet(amount.ToString(), type.ToString());

            }
        }
    }
    public void double_auto_place_bet(int type, int betamount)
    {
        // Unlike click_place_bet, this uses the amount as given and checks it against main plus
        // win wallets. It does not touch the running win figure.
        if (Convert.ToInt32(betamount) > float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet) + float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().winWallet))
        {
            message_pnl.SetActive(true);
            message_txt.text = "insufficient balance.";
        }
        else
        {
            if (PlaceBet_time_txt.gameObject.active)
            {
                GameObject go = Instantiate(Coin_prefab, placebet_transform_start);
                go.name = "andrbaharcoin@" + betamount + "_b";
                go.GetComponent<Image>().sprite = getcoinsprite(betamount);
                go.transform.parent = type_bets_transform[type];
                int randam_rotate = UnityEngine.Random.Range(0, 20);
                go.transform.DOMove(type_bets_transform[type].position, 1);

                GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet = (float.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().mainWallet) - betamount).ToString();
                GameObject go_obj = go;
                referesh_usercoins();
                bets_placed.Add(new bets_list_data() { amount = betamount, type = type, coin = go_obj });

                Spin_SocketController.instance.Place_bet(betamount.ToString(), type.ToString());

            }
        }
    }

    public void onplacebet(int userid, int betamount, int type)
    {
    }


    public Sprite getcoinsprite(int amt)
    {
        // Chooses a coin image by amount tier: up to 100, 500, 1000, 10000, then anything above.
        // Example: 250 uses index 1. betsimages needs five entries.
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

    #region ProfileImageDownload

    /// <summary>
    /// On user profile image downloaded successfully callback event.
    /// </summary>
    /// <param name="userProfileSprite"> User profile downloaded sprite.</param>
    public void OnUserProfileDownloaded(UnityEngine.Texture2D userProfileSprite)
    {

    }


    /// <summary>
    /// Download the image from the specified path.
    /// </summary>
    /// <param name="imageUrl">Image url.</param>
    /// <param name="imageName">Image name.</param>
    /// <param name="callBackMathod">Call back mathod.</param>
    /// <returns>The download image.</returns>
    IEnumerator WaitAndDownloadImage(string imageUrl, string imageName, Action<UnityEngine.Texture2D> callBackMathod)
    {
        WWW www = new WWW(imageUrl);
        yield return www;

        if (www.texture == null)
        {
            Debug.LogError("Error while downloading opponent profile picture ...");

            if (callBackMathod != null)
                callBackMathod(null);
        }
        else
        {
            // The copy is RGB24 without mipmaps, so any alpha in the download is dropped.
            UnityEngine.Texture2D croppedTexture = new UnityEngine.Texture2D(www.texture.width, www.texture.height, UnityEngine.TextureFormat.RGB24, false);
            www.LoadImageIntoTexture(croppedTexture);
            croppedTexture.name = imageName;

            if (callBackMathod != null)
                callBackMathod(croppedTexture);
        }
        www.Dispose();
        www = null;
    }
    #endregion
    void OnEnable()
    {
        // Keeps betting closed until the first timer update shows the timer.
        PlaceBet_time_txt.gameObject.SetActive(false);
    }
    public void update_place_bet_timmer(int time, bool isshow)
    {
        // While the timer is shown, the text holds the remaining seconds. The closing call plays
        // the stop sound, flashes the stop panel and hides the timer, which stops click_place_bet.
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




    void Update()
    {
    }
    public IEnumerator onWinner_Update(int userid, int betamount)
    {
        Debug.Log("resetdata");
        yield return new WaitUntil(() => WheelRotation.instance.isSpin == false);
        Debug.Log("resetdata2");
        // Only the local user's win is kept; ResetData later spends winning_amount to choose which
        // coins to remove.
        if (userid == GlobalGameManager.USER_ID)
        {
            Debug.Log("onwinner update = winamount =" + betamount);
            winning_amount = betamount;
            GlobalGameManager.instance.T_winning_amount += betamount;
            winamount_txt.text = GlobalGameManager.instance.T_winning_amount.ToString();
        }

    }
}
/// <summary>
/// Holds one bet as strings: table, amount, position and user.
/// </summary>
[System.Serializable]
public class Place_bet_spinwin
{
    public string tableId;
    public string betamt;
    public string pos;
    public string userId;
}
