/*
 * Handles chip betting on the roulette table and keeps it in step with the server. A click places
 * a chip on a spot and records it in three parallel lists (chip object, position key, amount),
 * which undo pops together from the end. It adds the chip to the persisted running total, splits
 * its cost between bonus coins and the wallet, and sends the bet over the socket. Bets and undo
 * are refused while DataManager's spinning flag is set. Other players' chips arrive through
 * SetCoinToOthers and RemoveCoinsFromOther and are kept apart in coinInOther.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace casino_roulette
{
    public class MakeBet : MonoBehaviour
    {
        public Button[] allbutton;
        /// <summary>
        /// Spot parents and their highlight overlays, indexed by the same number: One_36 clicks use
        /// the button index i for both, and incoming chips from other players use allimages alone.
        /// </summary>
        public GameObject[] allimages, allWhiteimage;
        /// <summary>
        /// In non-One_36 games the highlight is found as the child of allimage_white whose name
        /// matches the clicked button, so both hierarchies must use matching names.
        /// </summary>
        public GameObject allimage_coins, allimage_white;

        /// <summary>
        /// Addedlist, amountlist and coinPosition hold one entry per chip this player placed, and
        /// the same index in each describes one chip; undo relies on their ends lining up.
        /// </summary>
        public List<GameObject> Addedlist = new List<GameObject>();
        public List<int> amountlist = new List<int>();
        public List<GameObject> coinInOther = new List<GameObject>();
        public List<string> coinPosition = new List<string>();

        public GameObject coinPrefab;
        public Sprite coinImg;
        private AudioSource asrc;
        public AudioClip coinDrop;


        public static MakeBet instance;
        public Text coinTxt; 
        public Text silverCoin;
        public GameObject ErrorWin;
        public Text errorMsg;
        private void Awake()
        {
            instance = this;
            // Reads DataManager.Instance in Awake, so DataManager must already exist when this
            // object wakes.
            coinTxt.text = DataManager.Instance.amount.ToString();
        }
        public void updatewallet()
        {
            coinTxt.text = DataManager.Instance.amount.ToString();
        }   
        void Start()
        {
            // The AudioSource must sit on the same GameObject, because AllButton_Click plays the
            // coin sound through it.
            asrc = this.GetComponent<AudioSource>();
        }
        public void CloseErrorPanel()
        {
            ErrorWin.SetActive(false);
        }

        public void AllButton_Click(int i)
        {
         
            // GetInt with default 1 counts a missing game_mode key as mode 1, and in that mode a
            // click places nothing.
            if (!DataManager.Instance.start_wheel_rotaion && PlayerPrefs.GetInt("game_mode", 1) != 1)
            {
                 
                if (DataManager.Instance.GameType == DataManager.game_type.One_36)
                {
                    // The chip value comes from PlayerPrefs (0 if the key is missing) and is
                    // checked against the wallet alone, not wallet plus bonus coins.
                    if (PlayerPrefs.GetInt("mybetamount") <= DataManager.Instance.amount)
                    {
                        asrc.clip = coinDrop;
                        asrc.Play();
                        GameObject coin = Instantiate(coinPrefab, allimages[i].transform);
                        coin.GetComponent<Image>().sprite = DataManager.Instance.coinbetsprite;
                        allWhiteimage[i].SetActive(true);
                        Addedlist.Add(coin);
                        coinPosition.Add(i.ToString());

                        amountlist.Add(PlayerPrefs.GetInt("mybetamount"));

                        // The running total is kept in PlayerPrefs, and UndoButton subtracts from
                        // the same key.
                        PlayerPrefs.SetInt("totalbetamount", PlayerPrefs.GetInt("totalbetamount") + PlayerPrefs.GetInt("mybetamount"));

                        TableScreenManager.instance.TotalBetAmtTxt.text = ( PlayerPrefs.GetInt("totalbetamount")).ToString();
                        int coinAmount = PlayerPrefs.GetInt("mybetamount");
                        // A tenth of the chip, by integer division, comes from bonus coins when
                        // enough are left, and the rest comes from the wallet. Example: chip 100,
                        // bonus 25, wallet 500 gives bonus 15 and wallet 410. A chip under 10 has
                        // a zero tenth, so its full amount comes from the wallet.
                        if (GlobalGameManager.instance.GetPlayerPersonalDetails().bonusCoins >= coinAmount/ 10)
                        {
                            PlayerPersonalDetails pd = GlobalGameManager.instance.GetPlayerPersonalDetails();
                            pd.bonusCoins = pd.bonusCoins - (coinAmount / 10);
                            GlobalGameManager.instance.SetPlayerPersonalDetails(pd);

                            DataManager.Instance.amount = DataManager.Instance.amount - (coinAmount - (coinAmount / 10));
                            coinTxt.text = (DataManager.Instance.amount).ToString();
                        }
                        else
                        {

                            // When bonus coins cannot cover the tenth, all of them are folded into
                            // the wallet and zeroed before the full chip is taken. Example: chip
                            // 100, bonus 4, wallet 500 gives wallet 504, then 404, with bonus 0.
                            PlayerPersonalDetails pd = GlobalGameManager.instance.GetPlayerPersonalDetails();
                            DataManager.Instance.amount = (DataManager.Instance.amount + System.Convert.ToInt32(pd.bonusCoins));
                            pd.bonusCoins = 0;
                            GlobalGameManager.instance.SetPlayerPersonalDetails(pd);
                            DataManager.Instance.amount = DataManager.Instance.amount - (coinAmount );
                            coinTxt.text = (DataManager.Instance.amount).ToString();
                        }

                        JSONObject jdata = new JSONObject();
                        jdata.AddField("userId", DataManager.Instance.userId);
                        // A placed bet is sent as a negative amount; removeBet in UndoButton sends
                        // it positive.
                        jdata.AddField("betAmount", -1 * coinAmount);
                        // The position is the index i, as undo sends it and SetCoinToOthers reads it.
                        jdata.AddField("position", i);
                        jdata.AddField("roomId", DataManager.Instance.roomId);
                        // The same payload goes out twice, once as placeBet and once as
                        // useramount.
                        TestSocketIO.instance.SendData("placeBet", jdata);
                        TestSocketIO.instance.SendData("useramount", jdata);
                    }
                    else
                    {
                        ErrorWin.SetActive(true);
                    }
                }

                else
                {
                        // Non-One_36 tables take the spot from the EventSystem's current
                        // selection, which must be the button just clicked. Its name becomes both
                        // the highlight lookup key and the position sent to the server.
                        GameObject buttonSelectedFirst = EventSystem.current.currentSelectedGameObject;
                        if (PlayerPrefs.GetInt("mybetamount") <= DataManager.Instance.amount)
                        {
                            asrc.clip = coinDrop;
                            asrc.Play();
                            GameObject coin = Instantiate(coinPrefab, buttonSelectedFirst.transform);

                            coin.GetComponent<Image>().sprite = DataManager.Instance.coinbetsprite;
                            // Transform.Find needs a child of allimage_white with exactly the
                            // button's name.
                            allimage_white.transform.Find(buttonSelectedFirst.name).gameObject.SetActive(true);

                            Addedlist.Add(coin);
                            coinPosition.Add(buttonSelectedFirst.name);

                            amountlist.Add(PlayerPrefs.GetInt("mybetamount"));
                            PlayerPrefs.SetInt("totalbetamount", PlayerPrefs.GetInt("totalbetamount") + PlayerPrefs.GetInt("mybetamount"));

                            TableScreenManager.instance.TotalBetAmtTxt.text = (PlayerPrefs.GetInt("totalbetamount")).ToString();

                            int coinAmount = PlayerPrefs.GetInt("mybetamount");
                        if (GlobalGameManager.instance.GetPlayerPersonalDetails().bonusCoins >= coinAmount / 10)
                        {
                            PlayerPersonalDetails pd = GlobalGameManager.instance.GetPlayerPersonalDetails();
                            pd.bonusCoins = pd.bonusCoins - (coinAmount / 10);
                            GlobalGameManager.instance.SetPlayerPersonalDetails(pd);

                            DataManager.Instance.amount = DataManager.Instance.amount - (coinAmount - (coinAmount / 10));

                            coinTxt.text = (DataManager.Instance.amount).ToString();
                        }
                        else
                        {
                            PlayerPersonalDetails pd = GlobalGameManager.instance.GetPlayerPersonalDetails();
                            DataManager.Instance.amount =   (DataManager.Instance.amount + System.Convert.ToInt32(pd.bonusCoins));
                            pd.bonusCoins = 0;
                            GlobalGameManager.instance.SetPlayerPersonalDetails(pd);
                            DataManager.Instance.amount = DataManager.Instance.amount - (coinAmount);
                            coinTxt.text = (DataManager.Instance.amount).ToString();

                        }
                        JSONObject jdata = new JSONObject();
                        jdata.AddField("userId", DataManager.Instance.userId);
                        jdata.AddField("betAmount", -1 * coinAmount);
                        jdata.AddField("position", buttonSelectedFirst.name);
                        jdata.AddField("roomId", DataManager.Instance.roomId);
                        TestSocketIO.instance.SendData("placeBet", jdata);
                        TestSocketIO.instance.SendData("useramount", jdata);
                       

                    }
                        else
                        {
                            ErrorWin.SetActive(true);
                        }
                }
            }
        }

        /// <summary>
        /// Takes back this player's most recent chip by popping the last entry of all three lists.
        /// Nothing happens when no chips are placed or while the wheel is spinning.
        /// </summary>
        public void UndoButton()
        {
            if (!DataManager.Instance.start_wheel_rotaion)
            {
                // In game_mode 1 undo only destroys the chip and lowers the total; the wallet,
                // bonus coins and server are left as they are.
                if (Addedlist.Count >= 1  && PlayerPrefs.GetInt("game_mode", 1) == 1)
                {
                    GameObject Image1 = Addedlist[Addedlist.Count - 1];
                    Addedlist.RemoveAt(Addedlist.Count - 1);
                    coinPosition.RemoveAt(coinPosition.Count - 1);
                    Destroy(Image1);

                    int coinAmount = amountlist[amountlist.Count - 1];
                    int TotalBetAmt = PlayerPrefs.GetInt("totalbetamount");
                    PlayerPrefs.SetInt("totalbetamount", TotalBetAmt - coinAmount);
                    amountlist.RemoveAt(amountlist.Count - 1);

                    TableScreenManager.instance.TotalBetAmtTxt.text = PlayerPrefs.GetInt("totalbetamount").ToString();
                }
                else
                if (Addedlist.Count >= 1)
                {
                    int coinAmount = amountlist[amountlist.Count - 1];
                    int TotalBetAmt = PlayerPrefs.GetInt("totalbetamount");
                    PlayerPrefs.SetInt("totalbetamount", TotalBetAmt - coinAmount);

                    TableScreenManager.instance.TotalBetAmtTxt.text = PlayerPrefs.GetInt("totalbetamount").ToString();

                    int amount = amountlist[amountlist.Count - 1];
                    string pos = coinPosition[coinPosition.Count - 1];
                    // The tenth of the chip that came from the bonus coins goes back to them.
                    PlayerPersonalDetails pd = GlobalGameManager.instance.GetPlayerPersonalDetails();
                    pd.bonusCoins = pd.bonusCoins + (amount / 10);
                    GlobalGameManager.instance.SetPlayerPersonalDetails(pd);
                    // Example: a 100 chip returns 10 to bonus coins and 90 to the wallet. The
                    // split is recomputed from the stored chip value alone.
                    DataManager.Instance.amount = DataManager.Instance.amount + (amount - (amount / 10));
                    coinTxt.text = (DataManager.Instance.amount).ToString();

                    JSONObject jdata = new JSONObject();
                    jdata.AddField("userId", DataManager.Instance.userId);
                    jdata.AddField("betAmount", amount);
                    jdata.AddField("position", pos);
                    jdata.AddField("roomId", DataManager.Instance.roomId);
                    TestSocketIO.instance.SendData("removeBet", jdata);

                    GameObject Image1 = Addedlist[Addedlist.Count - 1];
                    Addedlist.RemoveAt(Addedlist.Count - 1);
                    coinPosition.RemoveAt(coinPosition.Count - 1);
                    amountlist.RemoveAt(amountlist.Count - 1);

                    Destroy(Image1);

                }

            }

        }

        /// <summary>
        /// Shows another player's bet. The data field arrives as a quoted JSON string, so the
        /// quotes are trimmed and the text is parsed again to reach position.
        /// </summary>
        public void SetCoinToOthers(JSONObject jobj)
        {
            JSONObject jdata = new JSONObject(jobj.GetField("data").ToString().Trim('"'));
            int coin_value;
            // Only a position that parses as an integer inside allimages' bounds gets a chip; any
            // other message is dropped without change.
            if (!int.TryParse(jdata.GetField("position").ToString(), out coin_value)
                || coin_value < 0 || coin_value >= allimages.Length)
            {
                return;
            }
            GameObject coin = Instantiate(coinPrefab, allimages[coin_value].transform);
            coinInOther.Add(coin);
        }

        /// <summary>
        /// Removes one chip shown for another player per message, the one added most recently.
        /// </summary>
        public void RemoveCoinsFromOther(JSONObject jobj)
        {
            JSONObject jdata = new JSONObject(jobj.GetField("data").ToString().Trim('"'));
            // int.Parse throws on a non-integer position, so such a message stops here before any
            // chip is removed.
            int coin_value = int.Parse(jdata.GetField("position").ToString());
            if (coinInOther.Count == 0)
            {
                return;
            }
            GameObject image1 = coinInOther[coinInOther.Count - 1];
            coinInOther.RemoveAt(coinInOther.Count - 1);
            Destroy(image1);

        }
    }
}
