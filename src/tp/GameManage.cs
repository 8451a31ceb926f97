/*
 * Runs the client side of one card table. It seats players from DataManager into fixed seat
 * prefabs, deals and reveals cards, tweens coin and card sprites, and keeps the shown balance in
 * step with DataManager.Instance.amount. Public handlers apply server events, while button
 * handlers and OnApplicationPause send events through TestSocketIO, choosing each event name from
 * the game_mode preference. A round runs from OnSetPlayerData through ShuffelCardViaServer, which
 * fills card lists and starts dealing, to the turn handlers, then PotLimitOverFun, which pays
 * winners and schedules ResetData. AllUsers and target are rebuilt together, so index i names one
 * seat in both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using NativeGalleryNamespace;
using System.Linq;
using System.Runtime.InteropServices;
using NativeShareNamespace;

namespace tp
{
    /// <summary>
    /// A MonoBehaviour reached through the static Instance. Most handlers walk AllUsers and fetch
    /// the PlayerDataList component from each seat object, so every seat object must carry one.
    /// </summary>
    public class GameManage : MonoBehaviour
    {
        /// <summary>
        /// The turn handlers compare this with 4 to see the local hand automatically, then set it
        /// to 5 so that step runs once. ResetData sets it back to 0.
        /// </summary>
        public int blindCount;
        /// <summary>
        /// Prefab instantiated under fromTaget for each dealt card. The shuffelcards_N methods then
        /// tween it to a seat.
        /// </summary>
        public GameObject img;
        /// <summary>
        /// Deal origin: dealt cards spawn under it, and tip coins fly toward it.
        /// </summary>
        public GameObject fromTaget;
        /// <summary>
        /// Coin prefab for bets and the boot. It spawns at a seat's target and tweens to ToTarget.
        /// </summary>
        public GameObject chalCoin;
        /// <summary>
        /// Pot position: bet and boot coins tween to it, and win coins spawn under it before flying
        /// to a winner's seat.
        /// </summary>
        public GameObject ToTarget;
        /// <summary>
        /// Number of players in the last card payload. It picks the shuffelcards_N method and the
        /// end-of-deal threshold in Update. Being static, it outlives this object and starts at 2.
        /// </summary>
        public static int selection = 2;
        public GameObject ActionPanel;
        public GameObject SideshowPanel;
        public GameObject wincoinprefab;
        /// <summary>
        /// Shows the thanks text in its first child. CollectTipAmount opens it and hidetipmsg
        /// closes it three seconds later.
        /// </summary>
        public GameObject tipWindow;
        public Text totalAmount_Txt;
        public Text chalAmu_txt;
        public Text showTxt;
        /// <summary>
        /// Face sprites indexed by card number minus one, so server card numbers start at 1 and
        /// card n shows cardImg[n - 1].
        /// </summary>
        public Sprite[] cardImg;
        public AudioClip winSound;
        public AudioSource Asrc;
        public GameObject jokerImg;
        /// <summary>
        /// Cards dealt so far this round. Each shuffelcards_N call uses it as the deal position and
        /// then increments it, and Update compares it with the end threshold.
        /// </summary>
        public int cnt = 0;
        public Text waiting_timer;
        /// <summary>
        /// Gates the Game Started banner in start_game_begun. It starts true.
        /// </summary>
        private bool game_started_first = true;
        /// <summary>
        /// Each seat's toTarget in AllUsers order, rebuilt whenever AllUsers is. target[i] belongs
        /// to AllUsers[i], and the deal, bet, tip and win animations rely on that pairing.
        /// </summary>
        public List<GameObject> target;

        /// <summary>
        /// Set in Awake. Handlers in this class also reach their own fields through it.
        /// </summary>
        public static GameManage Instance;

        /// <summary>
        /// While true, the activePanel coroutine keeps dealing. Update sets it false once every
        /// card is out, and ResetData sets it true again for the next round.
        /// </summary>
        public bool  isCard = true;   


        /// <summary>
        /// Registers this object as Instance and keeps it across scene loads. A later instance's
        /// Awake overwrites Instance with itself.
        /// </summary>
        private void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }

        public PlayerDataList[] playerList;
        /// <summary>
        /// Serializable so Unity can store and show these records in an inspector list.
        /// </summary>
        [System.Serializable]
        public class PlayerData
        {
            public int no;
            public string name;
            public string userId;
            public int avtarId;
        }
        public List<PlayerData> playerData = new List<PlayerData>();
        /// <summary>
        /// Fixed seat objects. Index 0 is the local player's seat, and 1 to 4 take the other
        /// occupied seats going round from it. OnSetPlayerData needs at least five entries.
        /// </summary>
        public GameObject[] userprefab;
        /// <summary>
        /// Seats in use this session, with the local player first when found. OnSetPlayerData
        /// builds it, and almost every handler walks it.
        /// </summary>
        public List<GameObject> AllUsers;
        /// <summary>
        /// Seat number on turn after dealing. It is parsed from the card payload and compared with
        /// each seat's seatNo, not used as an AllUsers index.
        /// </summary>
        public int turn;
        /// <summary>
        /// Opening bet shown to the local player on the first turn. ShuffelCardViaServer sets it,
        /// and it becomes 0 when the payload value fails to parse.
        /// </summary>
        public float chalAmuServer;
        public Sprite cardbackimg;

        /// <summary>
        /// set_bets fills betAmount and entryFee in step, so one index gives a single boot entry's
        /// amount and buy-in. Both are read at BetCoin.Instance.betIndex.
        /// </summary>
        public List<float> betAmount = new List<float>();
        public List<float> entryFee = new List<float>();

        public Text sideshowTxt;
        /// <summary>
        /// Table-wide side show message. The turn handlers close it when a new turn starts, and
        /// hidesideshowmsg closes it after a refusal.
        /// </summary>
        public GameObject sideShowMsgPanel;
        /// <summary>
        /// Waiting panel whose Text child holds the opponent countdown. startWaiting_Timer parses
        /// that countdown, and any other text stops it.
        /// </summary>
        public GameObject waitforcard;
        public GameObject pleaseWaitWin;
        public GameObject tipcoin;


        /// <summary>
        /// Runs before Start and again on every reactivation. It resets the deal counter and
        /// re-seats the players when DataManager already holds player data.
        /// </summary>
        public void OnEnable()
        {
            cnt = 0;
            if (DataManager.Instance.playerdata.Count > 0)
            {
                OnSetPlayerData();
            }
        }
        public void CloseErrorMsgPanel()
        {
            ErrorMsgPanel.SetActive(false);
        }

        /// <summary>
        /// Loads the bet tables from the stored server response, then starts a 22-second opponent
        /// countdown. startWaiting_Timer reads the number back from this exact text.
        /// </summary>
        void Start()
        {
            set_bets(DataManager.Instance.boolresponce_);
            Debug.LogError("stating gamemanager ");
            // Keep the format "Waiting For Opponent : Ns": the timer splits on the colon, drops
            // one leading space and one trailing character, and parses the rest as an integer.
            waitforcard.transform.Find("Text").GetComponent<Text>().text = "Waiting For Opponent : 22s";
            StartCoroutine(startWaiting_Timer());
        }


        /// <summary>
        /// Parses the boot list JSON with Newtonsoft. Each result entry adds its bm_amount to
        /// betAmount and its bm_startbuyin to entryFee.
        /// </summary>
        public void set_bets(string data)
        {
            BetCoin.responcebets responsobj_ = JsonConvert.DeserializeObject<BetCoin.responcebets>(data);
            // Only a true status replaces the lists. Otherwise the previous lists stay as they
            // were, including empty ones.
            if (responsobj_.status == true)
            {
                betAmount = new List<float>();
                entryFee = new List<float>();

                foreach (BetCoin.boot_data betcoin in responsobj_.result)
                {
                    betAmount.Add(betcoin.bm_amount);
                    entryFee.Add(betcoin.bm_startbuyin);
                }
            }
        }

        /// <summary>
        /// Ends the round. It freezes the action UI and timer, reveals the local hand and, when two
        /// or more players remain, each unpacked opponent hand. It then credits each winner named
        /// in data and schedules ResetData after four seconds. data needs users, an array of winner
        /// ids, and winningAmount.
        /// </summary>
        public void PotLimitOverFun(JSONObject data)
        {
            if (ActionPanel.active)
            {
                ActionPanel.SetActive(false);
            }
            UpdatePlayerTimer.Instance.paused = true;
            UpdatePlayerTimer.Instance.timer.fillAmount = 1;
            UpdatePlayerTimer.Instance.timer.color = Color.black;
            GameManager.Instance.SeeBtn.SetActive(false);
            int counter = 0;
            for (int i = 0; i < AllUsers.Count; i++)
            {
                // The first pass reveals only the local player's hand, and only when they are
                // still in the game and have not packed.
                if (!AllUsers[i].GetComponent<PlayerDataList>().pack.active && AllUsers[i].GetComponent<PlayerDataList>().isInGame && AllUsers[i].GetComponent<PlayerDataList>().userId == DataManager.Instance.userId)
                {
                    List<int> replacepos = new List<int>();
                    List<int> originalcardpos = new List<int>();
                    replacepos.Clear();
                    originalcardpos.Clear();
                    // game_mode 3 shows the my2PattiCards slots with myExtra2PattiNo numbers.
                    // Other modes show myCards, with an optional swap against myExtraCardNo.
                    if (PlayerPrefs.GetInt("game_mode") != 3)
                    {
                        for (int k = 0; k < AllUsers[i].GetComponent<PlayerDataList>().myCards.Length; k++)
                        {
                            // When replacement numbers exist, positions whose dealt card is not
                            // among them go to replacepos, and replacement numbers not among the
                            // dealt cards go to originalcardpos. myExtraCardNo is read at index k,
                            // so it needs as many entries as myCards has slots.
                            if (AllUsers[i].GetComponent<PlayerDataList>().myExtraCardNo.Count != 0)
                            {
                                if (!AllUsers[i].GetComponent<PlayerDataList>().myExtraCardNo.Contains(AllUsers[i].GetComponent<PlayerDataList>().myCardNo[k]))
                                {
                                    replacepos.Add(k);
                                }
                                else
                                {

                                    AllUsers[i].GetComponent<PlayerDataList>().myCards[k].GetComponent<Image>().sprite = cardImg[AllUsers[i].GetComponent<PlayerDataList>().myCardNo[k] - 1];
                                }
                                if (!AllUsers[i].GetComponent<PlayerDataList>().myCardNo.Contains(AllUsers[i].GetComponent<PlayerDataList>().myExtraCardNo[k]))
                                {
                                    originalcardpos.Add(AllUsers[i].GetComponent<PlayerDataList>().myExtraCardNo[k]);
                                }
                            }
                            else
                            {
                                AllUsers[i].GetComponent<PlayerDataList>().myCards[k].GetComponent<Image>().sprite = cardImg[AllUsers[i].GetComponent<PlayerDataList>().myCardNo[k] - 1];
                            }
                        }
                        if (AllUsers[i].GetComponent<PlayerDataList>().myExtraCardNo.Count != 0)
                        {
                            // Every dealt card not listed in originalcardpos shows its face. Then
                            // queued positions pair with queued numbers in order. Example:
                            // myCardNo [3, 10, 20] and myExtraCardNo [3, 15, 20] give replacepos
                            // [1] and originalcardpos [15]. Slot 1 then shows card 15, and its
                            // extra card shows the dealt 10.
                            for (int k = 0; k < 3; k++)
                            {
                                if (!originalcardpos.Contains(AllUsers[i].GetComponent<PlayerDataList>().myCardNo[k]))
                                {
                                    AllUsers[i].GetComponent<PlayerDataList>().myCards[k].GetComponent<Image>().sprite = cardImg[AllUsers[i].GetComponent<PlayerDataList>().myCardNo[k] - 1];
                                }
                            }
                            // replacepos[k] is read for each originalcardpos entry, so replacepos
                            // must be at least as long. That holds when both card lists hold the
                            // same number of distinct values.
                            for (int k = 0; k < originalcardpos.Count; k++)
                            {
                                AllUsers[i].GetComponent<PlayerDataList>().myExtraCards[replacepos[k]].SetActive(true);
                                AllUsers[i].GetComponent<PlayerDataList>().myExtraCards[replacepos[k]].GetComponent<Image>().sprite = cardImg[AllUsers[i].GetComponent<PlayerDataList>().myCardNo[replacepos[k]] - 1];
                                AllUsers[i].GetComponent<PlayerDataList>().myCards[replacepos[k]].GetComponent<Image>().sprite = cardImg[originalcardpos[k] - 1];
                            }
                        }
                    }
                    else
                    {
                        // Slot 2 is switched on with its Animator enabled, and every slot takes
                        // its face from myExtra2PattiNo rather than myCard2PattiNo.
                        for (int k = 0; k < Instance.AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards.Length; k++)
                        {
                            if (k == 2)
                            {
                                AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards[k].SetActive(true);
                                AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards[k].GetComponent<Animator>().enabled = true;
                            }
                            AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards[k].GetComponent<Image>().sprite = cardImg[AllUsers[i].GetComponent<PlayerDataList>().myExtra2PattiNo[k] - 1];
                        }
                    }

                }
            }

            // Counts unpacked players still in the game. Opponent hands are revealed below only
            // when more than one remains.
            for (int i = 0; i < AllUsers.Count; i++)
            {
                if (!AllUsers[i].GetComponent<PlayerDataList>().pack.active && AllUsers[i].GetComponent<PlayerDataList>().isInGame)
                {
                    counter++;
                }
            }
            // Clears each seat's seen/blind label and frame. It then reveals each unpacked
            // opponent's hand with the same swap as above, and this pass does not check isInGame.
            for (int i = 0; i < AllUsers.Count; i++)
            {
                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.text = "";
                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.transform.parent.gameObject.SetActive(false);
                AllUsers[i].GetComponent<PlayerDataList>().frame.SetActive(false);
                if (counter > 1 && !AllUsers[i].GetComponent<PlayerDataList>().pack.active && AllUsers[i].GetComponent<PlayerDataList>().userId != DataManager.Instance.userId)
                {
                    List<int> replacepos = new List<int>();
                    List<int> originalcardpos = new List<int>();
                    replacepos.Clear();
                    originalcardpos.Clear();
                    if (PlayerPrefs.GetInt("game_mode") != 3)
                    {
                        for (int k = 0; k < AllUsers[i].GetComponent<PlayerDataList>().myCards.Length; k++)
                        {

                            if (AllUsers[i].GetComponent<PlayerDataList>().myExtraCardNo.Count != 0)
                            {
                                if (!AllUsers[i].GetComponent<PlayerDataList>().myExtraCardNo.Contains(AllUsers[i].GetComponent<PlayerDataList>().myCardNo[k]))
                                {
                                    replacepos.Add(k);
                                }
                                else
                                {

                                    AllUsers[i].GetComponent<PlayerDataList>().myCards[k].GetComponent<Image>().sprite = cardImg[AllUsers[i].GetComponent<PlayerDataList>().myCardNo[k] - 1];
                                }
                                if (!AllUsers[i].GetComponent<PlayerDataList>().myCardNo.Contains(AllUsers[i].GetComponent<PlayerDataList>().myExtraCardNo[k]))
                                {
                                    originalcardpos.Add(AllUsers[i].GetComponent<PlayerDataList>().myExtraCardNo[k]);
                                }
                            }
                            else
                            {
                                AllUsers[i].GetComponent<PlayerDataList>().myCards[k].GetComponent<Image>().sprite = cardImg[AllUsers[i].GetComponent<PlayerDataList>().myCardNo[k] - 1];
                            }
                        }
                    }
                    else
                    {
                        for (int k = 0; k < Instance.AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards.Length; k++)
                        {
                            if (k == 2)
                            {
                                AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards[k].SetActive(true);
                                AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards[k].GetComponent<Animator>().enabled = true;
                            }
                            AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards[k].GetComponent<Image>().sprite = cardImg[AllUsers[i].GetComponent<PlayerDataList>().myExtra2PattiNo[k] - 1];
                        }
                    }
                    // This runs after the mode branch. In game_mode 3, ShuffelCardViaServer puts
                    // new cards in myExtra2PattiNo instead, so myExtraCardNo stays empty after
                    // ResetData and the swap is skipped.
                    if (AllUsers[i].GetComponent<PlayerDataList>().myExtraCardNo.Count != 0)
                    {
                        for (int k = 0; k < 3; k++)
                        {
                            if (!originalcardpos.Contains(AllUsers[i].GetComponent<PlayerDataList>().myCardNo[k]))
                            {
                                AllUsers[i].GetComponent<PlayerDataList>().myCards[k].GetComponent<Image>().sprite = cardImg[AllUsers[i].GetComponent<PlayerDataList>().myCardNo[k] - 1];
                            }
                        }
                        for (int k = 0; k < originalcardpos.Count; k++)
                        {
                            AllUsers[i].GetComponent<PlayerDataList>().myExtraCards[replacepos[k]].SetActive(true);
                            AllUsers[i].GetComponent<PlayerDataList>().myExtraCards[replacepos[k]].GetComponent<Image>().sprite = cardImg[AllUsers[i].GetComponent<PlayerDataList>().myCardNo[replacepos[k]] - 1];
                            AllUsers[i].GetComponent<PlayerDataList>().myCards[replacepos[k]].GetComponent<Image>().sprite = cardImg[originalcardpos[k] - 1];
                        }
                    }
                }
            }
            print("card open");

            // users is re-parsed as its own JSONObject and matched against every seat. Each listed
            // winner is shown the full winningAmount, not a share of it.
            JSONObject users = new JSONObject(data.GetField("users").ToString());
            // Trim strips surrounding quote marks, so a quoted and a bare number parse the same.
            string amount = data.GetField("winningAmount").ToString().Trim(new Char[] { '"' });
            for (int i = 0; i < AllUsers.Count; i++)
            {
                for (int j = 0; j < users.Count; j++)
                {

                    string userid = users[j].ToString().Trim(new Char[] { '"' });

                    if (AllUsers[i].GetComponent<PlayerDataList>().userId == userid)
                    {
                        if (userid == DataManager.Instance.userId)
                        {
                            if (MusicManager.Instance.IsSound == 1)
                            {
                                Asrc.clip = winSound;
                                Asrc.Play();
                            }
                        }
                        AllUsers[i].GetComponent<PlayerDataList>().animationImg.SetActive(true);
                        GameObject coingm = Instantiate(wincoinprefab, ToTarget.transform);
                        coingm.transform.GetChild(1).GetComponent<Text>().text = " " + amount;

                        // Win coins start at the pot and fly to target[i], the seat paired with
                        // AllUsers[i].
                        coingm.transform.DOMove(target[i].transform.position, .3f);

                        if (userid == DataManager.Instance.userId)
                        {
                            // Only the local balance changes here. Rounding to two places affects
                            // only the label, e.g. 123.456 shows as 123.46.
                            DataManager.Instance.amount += (float)float.Parse(amount);
                            AllUsers[i].GetComponent<PlayerDataList>().AmountTxt.text = (Mathf.Round(DataManager.Instance.amount * 100f) / 100f).ToString();
                        }
                        totalAmount_Txt.text = "";
                    }

                }
            }
            totalAmount_Txt.text = "";
            for (int i = 0; i < AllUsers.Count; i++)
            {
                AllUsers[i].GetComponent<PlayerDataList>().frame.SetActive(false);
            }
            // ResetData is invoked by name, so renaming that method silently breaks this call.
            Invoke("ResetData", 4);
        }

        /// <summary>
        /// Waits 1.5 seconds, then moves gm to seat i's target over three seconds with iTween.
        /// </summary>
        IEnumerator ShowAnimation(GameObject gm, int i)
        {
            yield return new WaitForSeconds(1.5f);
            iTween.MoveTo(gm, target[i].transform.position, 3);
        }

        /// <summary>
        /// Logs the current bet, balance and entry fee for BetCoin.Instance.betIndex. That index
        /// must lie inside betAmount and entryFee, or the lookups throw. The locals computed inside
        /// the if change no state.
        /// </summary>
        public void CheckBalance()
        {
            Debug.Log("9898989998989898 " + betAmount[BetCoin.Instance.betIndex]);
            Debug.Log("9898989998989898 " + betAmount[BetCoin.Instance.betIndex]);
            Debug.Log("amount = " + DataManager.Instance.amount);
            Debug.Log("entry = " + entryFee[BetCoin.Instance.betIndex]);
            if (DataManager.Instance.amount > 0)
            {
                float amount = DataManager.Instance.amount;
                float chalamu = entryFee[BetCoin.Instance.betIndex];
            }
        }

        /// <summary>
        /// Returns the buy-in of the selected boot entry, with the same index rule as CheckBalance.
        /// </summary>
        public float EntryFee()
        {
            return entryFee[BetCoin.Instance.betIndex];
        }

        /// <summary>
        /// Clears the finished round so the next card payload starts clean. ShuffelCardViaServer
        /// appends to the card-number lists, so they must be emptied here first. Every card slot
        /// goes back face down and hidden, isCard re-arms dealing, and the waiting panel returns.
        /// </summary>
        public void ResetData()
        {
            // CheckBalance runs first. A bet index outside the lists throws there, and the rest of
            // the reset then does not run.
            Instance.CheckBalance();
            jokerImg.SetActive(false);
            ActionPanel.SetActive(false);
            blindCount = 0;

            print("In reset");
            Debug.LogError("card reset back img");
            totalAmount_Txt.text = "";
            for (int i = 0; i < AllUsers.Count; i++)
            {
                AllUsers[i].GetComponent<PlayerDataList>().isInGame = false;
                AllUsers[i].GetComponent<PlayerDataList>().pack.SetActive(false);
                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.text = "";
                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.transform.parent.gameObject.SetActive(false);
                AllUsers[i].GetComponent<PlayerDataList>().animationImg.SetActive(false);
                AllUsers[i].GetComponent<PlayerDataList>().myCardNo.Clear();
                AllUsers[i].GetComponent<PlayerDataList>().myExtraCardNo.Clear();
                AllUsers[i].GetComponent<PlayerDataList>().myCard2PattiNo.Clear();
                AllUsers[i].GetComponent<PlayerDataList>().myExtra2PattiNo.Clear();
                AllUsers[i].GetComponent<PlayerDataList>().frame.SetActive(false);
                AllUsers[i].GetComponent<PlayerDataList>().toTarget.GetComponent<CardShuffelTrigger>().cnt = 0;

                // The loop bound comes from myCards.Length, so myExtraCards and my2PattiCards need
                // at least as many slots.
                for (int j = 0; j < AllUsers[i].GetComponent<PlayerDataList>().myCards.Length; j++)
                {
                    Debug.LogError("card reset back img entrer");
                    AllUsers[i].GetComponent<PlayerDataList>().myCards[j].GetComponent<Image>().sprite = cardbackimg;
                    AllUsers[i].GetComponent<PlayerDataList>().myCards[j].SetActive(false);
                    AllUsers[i].GetComponent<PlayerDataList>().myExtraCards[j].GetComponent<Image>().sprite = cardbackimg;
                    AllUsers[i].GetComponent<PlayerDataList>().myExtraCards[j].SetActive(false);
                    AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards[j].GetComponent<Image>().sprite = cardbackimg;
                    AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards[j].SetActive(false);
                }
                GameManager.Instance.SeeBtn.SetActive(false);
            }
            // Re-arms the activePanel dealing loop for the next payload. cnt itself is reset by
            // ShuffelCardViaServer.
            isCard = true;
            Asrc.clip = null;
            Asrc.Pause();
            print("out reset");
            waitforcard.SetActive(true);
        }

        /// <summary>
        /// Counts the waiting text down once a second by reading the number back out of it.
        /// Example: "Waiting For Opponent : 22s" splits to " 22s", loses its leading space and
        /// trailing s, and gives 22. Each tick restarts this coroutine, and at 0 it leaves with
        /// LeaveRoomBTN(3).
        /// </summary>
        public IEnumerator startWaiting_Timer()
        {
            yield return new WaitForSeconds(1.0f);
            if (waitforcard.transform.Find("Text").GetComponent<Text>().text.Contains("Waiting For Opponent "))
            {
                string txt = waitforcard.transform.Find("Text").GetComponent<Text>().text.Split(':')[1].Remove(0, 1);
                txt = txt.Remove(txt.Length - 1, 1);

                Debug.Log("time Left = " + txt);
                // Convert.ToInt32 throws if the text left between the colon and the s is not a
                // whole number.
                int time = Convert.ToInt32(txt);
                if (time > 0)
                {
                    time--;
                    waitforcard.transform.Find("Text").GetComponent<Text>().text = "Waiting For Opponent : " + time + "s";
                    StartCoroutine(startWaiting_Timer());
                }
                else
                {
                    TableScreenManager.Instance.LeaveRoomBTN(3);
                }
            }


        }

        public GameObject game_begun_pnl;

        /// <summary>
        /// Shows the Game Started banner for one second while game_started_first is true, then
        /// replaces the waiting text. The Contains check is case-sensitive, so "Waiting for card
        /// distribution..." does not match it and the countdown stops.
        /// </summary>
        public void start_game_begun()
        {
            if (game_started_first == true)
            {
                Debug.Log("stated calling game begun");
                game_begun_pnl.SetActive(true);
                game_begun_pnl.transform.Find("Text").GetComponent<Text>().text = "Game Started";
                StartCoroutine(Game_start_Timer());
                waitforcard.SetActive(false);
            }
            // The replacement text also matters when the banner is skipped, since it is what stops
            // the opponent countdown.
            waitforcard.transform.Find("Text").GetComponent<Text>().text = "Waiting for card distribution...";
            waitforcard.SetActive(false);
        }

        public IEnumerator Game_start_Timer()
        {
            yield return new WaitForSeconds(1.0f);
            game_begun_pnl.SetActive(false);
        }

        /// <summary>
        /// Maps the player list onto seat prefabs, with the local player at index 0 and the others
        /// in seat order after them. It then fills AllUsers and target in that order and hides the
        /// cards of anyone not yet dealt in.
        /// </summary>
        public void OnSetPlayerData()
        {
            // m ends as the local seat number, or 0 when the local user is not in the list. u
            // walks the seats after it.
            int m = 0, u;
            AllUsers.Clear();
            int count = DataManager.Instance.playerdata.Count;
            for (int i = 0; i < DataManager.Instance.playerdata.Count; i++)
            {
                if (DataManager.Instance.playerdata[i].userId == DataManager.Instance.userId)
                {
                    m = DataManager.Instance.playerdata[i].seatNo;
                    userprefab[0].SetActive(true);
                    userprefab[0].GetComponent<PlayerDataList>().avtarId = "";
                    userprefab[0].GetComponent<PlayerDataList>().seatNo = DataManager.Instance.playerdata[i].seatNo;
                    Debug.LogError("amount update here ");
                    userprefab[0].GetComponent<PlayerDataList>().AmountTxt.text = DataManager.Instance.amount.ToString();
                    userprefab[0].GetComponent<PlayerDataList>().playerName = DataManager.Instance.playerdata[i].name;
                    userprefab[0].GetComponent<PlayerDataList>().userId = DataManager.Instance.playerdata[i].userId;
                    userprefab[0].GetComponent<PlayerDataList>().roomId = DataManager.Instance.playerdata[i].roomId;
                    Debug.LogError("setting user image teenpatti");
                    // Only the local avatar comes from GlobalGameManager. The others are
                    // downloaded through dowbnload_and_set_profile.
                    userprefab[0].GetComponent<PlayerDataList>().profileImg.sprite = GlobalGameManager.instance.getplayer_profile_sprite();
                    Debug.LogError("setted user image teenpatti");
                    userprefab[0].GetComponent<PlayerDataList>().playerNameText.text = DataManager.Instance.playerdata[i].name;
                    AllUsers.Add(userprefab[0]);
                }
            }
            // Walks seats 0 to 4 in a ring starting after the local seat, wrapping 4 to 0.
            // Example: local seat 3 visits 4, 0, 1, 2 and fills userprefab[1] to [4] in that
            // order. An empty seat leaves its prefab untouched and adds nothing, so AllUsers
            // indices can differ from userprefab indices.
            u = m;
            for (int i = 1; i <= 4; i++)
            {
                if (u == 4)
                {
                    u = 0;
                }
                else
                {
                    u++;
                }
                for (int j = 0; j < DataManager.Instance.playerdata.Count; j++)
                {
                    if (u == DataManager.Instance.playerdata[j].seatNo)
                    {
                        userprefab[i].SetActive(true);
                        userprefab[i].GetComponent<PlayerDataList>().avtarId = (DataManager.Instance.playerdata[j].avatarId);
                        userprefab[i].GetComponent<PlayerDataList>().seatNo = DataManager.Instance.playerdata[j].seatNo;
                        userprefab[i].GetComponent<PlayerDataList>().playerName = DataManager.Instance.playerdata[j].name;
                        userprefab[i].GetComponent<PlayerDataList>().userId = DataManager.Instance.playerdata[j].userId;
                        userprefab[i].GetComponent<PlayerDataList>().roomId = DataManager.Instance.playerdata[j].roomId;
                        dowbnload_and_set_profile(userprefab[i].GetComponent<PlayerDataList>().profileImg, DataManager.Instance.playerdata[j].avatarId);
                        userprefab[i].GetComponent<PlayerDataList>().playerNameText.text = DataManager.Instance.playerdata[j].name;
                        AllUsers.Add(userprefab[i]);
                        break;
                    }
                }
            }
            // playerdata is read at the AllUsers index here, so the isHaveCard check follows list
            // order, not seat order. Matching seats are then found by user id, and playerdata
            // needs at least AllUsers.Count entries.
            for (int i = 0; i < AllUsers.Count; i++)
            {
                if (!DataManager.Instance.playerdata[i].isHaveCard)
                {
                    string userid = DataManager.Instance.playerdata[i].userId;
                    if (userid == DataManager.Instance.userId)
                    {
                        // A local player without cards sees the waiting panel until dealing hides
                        // it.
                        waitforcard.SetActive(true);
                    }
                    for (int j = 0; j < AllUsers.Count; j++)
                    {
                        if (userid == AllUsers[j].GetComponent<PlayerDataList>().userId)
                        {
                            for (int k = 0; k < AllUsers[j].GetComponent<PlayerDataList>().myCards.Length; k++)
                            {
                                AllUsers[j].GetComponent<PlayerDataList>().seeblindtxt.text = "";
                                AllUsers[j].GetComponent<PlayerDataList>().seeblindtxt.transform.parent.gameObject.SetActive(false);
                                AllUsers[j].GetComponent<PlayerDataList>().myCards[k].SetActive(false);
                                AllUsers[j].GetComponent<PlayerDataList>().my2PattiCards[k].SetActive(false);
                            }
                        }
                    }
                }
            }

            // target is rebuilt from scratch to follow the new AllUsers order.
            target.Clear();
            for (int a = 0; a < AllUsers.Count; a++)
            {
                GameObject gm = AllUsers[a];
                target.Add(gm.GetComponent<PlayerDataList>().toTarget);
            }
            Debug.Log("[[[[[[[[[[[[[[[[[[[[[[[[[[[ After Sitting");



        }



        /// <summary>
        /// Starts an image download and returns at once. The callback sets img.sprite when
        /// WebServices delivers the sprite, so the avatar appears later, after this method has
        /// returned.
        /// </summary>
        public  void dowbnload_and_set_profile(Image img, string imageurl)
        {

            WebServices.instance.DownloadImage_banner(imageurl, "facebook", (System.Action<Sprite, string>)((downloadedSprite, imageName) => {
                Debug.LogError("data image setting teenpatti");
                img.sprite = downloadedSprite;

                return;

            }));
            return;


        }


        /// <summary>
        /// Chooses between the Show and Side Show buttons by how many players remain in the round,
        /// after first hiding both.
        /// </summary>
        public void ActionPanelOnWithCheck()
        {
            ChalAmountPanel.Instance.ShowBtn.SetActive(false);
            ChalAmountPanel.Instance.SideShowBtn.SetActive(false);
            int counter = 0;
            for (int i = 0; i < AllUsers.Count; i++)
            {
                if (AllUsers[i].GetComponent<PlayerDataList>().isInGame && !AllUsers[i].GetComponent<PlayerDataList>().pack.active)
                {
                    counter++;
                }
            }
            print("counterrr===" + counter);
            // Example: with two active players Show appears and Side Show stays hidden. With
            // three, Show stays hidden and ForMakeSideShowBtnOn decides about Side Show.
            if (counter == 2)
            {
                print("inside show btn ==" + counter);
                ChalAmountPanel.Instance.ShowBtn.SetActive(true);
                ChalAmountPanel.Instance.SideShowBtn.SetActive(false);
            }
            else
            {
                print("inside show hide ==" + counter);
                ChalAmountPanel.Instance.ShowBtn.SetActive(false);
                ChalAmountPanel.Instance.ForMakeSideShowBtnOn();
            }
        }

        /// <summary>
        /// Starts a turn for seat turn. The local player gets the action panel when the balance
        /// covers nextchalamu, and other seats only get a frame. With too little money the local
        /// player is packed 2.5 seconds later through LetsPack; unlike OnTurnBaseSetFrame, this
        /// version never leaves the room.
        /// </summary>
        public void OnTurnBaseSetFrameFirstTime(int turn, float nextchalamu)
        {
            if (sideShowMsgPanel.active)
            {
                sideShowMsgPanel.SetActive(false);
            }
            // Read at the betpos preference, which defaults to 0. The chosen entry decides below
            // whether plus stays enabled.
            float[] betno = { 12.8f, 64, 128, 256, 640, 1280, 1920, 2560, 6400, 10240, 12800, 19200, 25600, 32000, 38400, 44800, 51200, 57600, 64000 };
            for (int i = 0; i < AllUsers.Count; i++)
            {
                // Only the local player's own seat gets actions. turn is matched against seatNo.
                if (AllUsers[i].GetComponent<PlayerDataList>().seatNo == turn && AllUsers[i].GetComponent<PlayerDataList>().userId == DataManager.Instance.userId)
                {
                    if (MusicManager.Instance.IsVibration == 1)
                    {
                        Handheld.Vibrate();
                    }
                    print("next chal amu = " + nextchalamu);
                    // The balance must cover the amount due, and equality is enough.
                    if (DataManager.Instance.amount >= nextchalamu)
                    {
                        float chalAmount = 0;
                        ActionPanel.SetActive(true);
                        ChalAmountPanel.Instance.bet_amount_txt.text = nextchalamu.ToString();
                        // At blindCount 4 the local hand is seen automatically: cards turn face up
                        // from GameManager.Instance.player_cards, the label becomes SEEN, the
                        // shown amount doubles (10 becomes 20), and a seen event is sent. Setting
                        // blindCount to 5 keeps this from running again next turn.
                        if (blindCount == 4)
                        {
                            GameManager.Instance.SetChal();
                            GameManager.Instance.SeeBtn.SetActive(false);
                            if (PlayerPrefs.GetInt("game_mode") != 3)
                            {
                                for (int j = 0; j < AllUsers[i].GetComponent<PlayerDataList>().myCards.Length; j++)
                                {

                                    AllUsers[i].GetComponent<PlayerDataList>().myCards[j].GetComponent<Image>().sprite = GameManager.Instance.player_cards[Instance.AllUsers[i].GetComponent<PlayerDataList>().myCardNo[j] - 1];
                                }
                            }
                            else
                            {
                                for (int j = 0; j < AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards.Length; j++)
                                {
                                    if (j == 2)
                                    {
                                        AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards[j].SetActive(true);
                                        AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards[j].GetComponent<Animator>().enabled = true;
                                    }
                                    AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards[j].GetComponent<Image>().sprite = GameManager.Instance.player_cards[Instance.AllUsers[i].GetComponent<PlayerDataList>().myExtra2PattiNo[j] - 1];
                                }
                            }
                            AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.text = "SEEN";
                            AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.transform.parent.gameObject.SetActive(true);

                            float X = nextchalamu * 2;
                            print("x amount = " + X);
                            ChalAmountPanel.Instance.bet_amount_txt.text = X.ToString();
                            JSONObject jobj = new JSONObject();
                            jobj.AddField("userId", DataManager.Instance.userId);
                            jobj.AddField("roomId", DataManager.Instance.roomId);
                            // game_mode 1 and 4 share the plain event names, 3 uses the 2cards
                            // names, and every other value uses the Variation names. The same
                            // three-way split recurs in every sender in this class.
                            if (PlayerPrefs.GetInt("game_mode") == 1 || PlayerPrefs.GetInt("game_mode") == 4)
                            {
                                TestSocketIO.Instance.SendData("seen", jobj, "");
                            }
                            else if (PlayerPrefs.GetInt("game_mode") == 3)
                            {
                                TestSocketIO.Instance.SendData("seen2cards", jobj, "");
                            }
                            else
                            {
                                TestSocketIO.Instance.SendData("seenVariation", jobj, "");
                            }
                            blindCount = 5;
                        }
                        AllUsers[i].GetComponent<PlayerDataList>().frame.SetActive(true);
                        // The amount is read back from the label, so it includes any doubling
                        // above. float.Parse throws if the label is not a number.
                        float amu = float.Parse(ChalAmountPanel.Instance.bet_amount_txt.text.ToString());
                        print("a=" + amu);
                        PlayerPrefs.SetInt("plus", 0);


                        // Plus stays enabled while the amount is below the entry for a seen
                        // player, or below half of it for a blind one. Example with betpos 2
                        // (entry 128): seen at 100 enables plus, while blind at 64 is not below
                        // 64, so plus is disabled. Minus is disabled in every case.
                        if (AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.text == "SEEN")
                        {
                            if (amu < betno[PlayerPrefs.GetInt("betpos", 0)])
                            {
                                ChalAmountPanel.Instance.plus_btn.interactable = true;
                                ChalAmountPanel.Instance.minus_btn.interactable = false;
                            }
                            else
                            {
                                ChalAmountPanel.Instance.plus_btn.interactable = false;
                                ChalAmountPanel.Instance.minus_btn.interactable = false;
                            }
                        }
                        else
                        {
                            if (amu < (betno[PlayerPrefs.GetInt("betpos", 0)] / 2))
                            {
                                ChalAmountPanel.Instance.plus_btn.interactable = true;
                                ChalAmountPanel.Instance.minus_btn.interactable = false;
                            }
                            else
                            {
                                ChalAmountPanel.Instance.plus_btn.interactable = false;
                                ChalAmountPanel.Instance.minus_btn.interactable = false;
                            }
                        }
                    }
                    else
                    {
                        // The error panel stays up until LetsPack, invoked by name, hides it and
                        // packs.
                        ErrorMsgPanel.SetActive(true);
                        Invoke("LetsPack", 2.5f);
                        Debug.Log("124444");
                    }
                }
                else if (AllUsers[i].GetComponent<PlayerDataList>().seatNo == turn)
                {
                    // Another seat's turn lights its frame, unless that seat has no seat number
                    // (-1).
                    if (AllUsers[i].GetComponent<PlayerDataList>().seatNo != -1)
                    {
                        print("other frame");
                        AllUsers[i].GetComponent<PlayerDataList>().frame.SetActive(true);
                    }
                }
                else
                {
                    // Frames of seats not on turn are switched off, so a stale highlight from the
                    // last turn does not linger.
                    AllUsers[i].GetComponent<PlayerDataList>().frame.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Unity calls this with true when the app goes to the background and false when it
        /// returns. The server is told with isPaused or backOnline, carrying user, room and a type
        /// string chosen by game_mode. Nothing is sent while DataManager holds an empty user id.
        /// </summary>
        private void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                if (DataManager.Instance.userId != "")
                {
                    JSONObject jobj = new JSONObject();
                    jobj.AddField("userId", DataManager.Instance.userId);
                    jobj.AddField("roomId", DataManager.Instance.roomId);
                    if (PlayerPrefs.GetInt("game_mode") == 1 || PlayerPrefs.GetInt("game_mode") == 4)
                    {
                        jobj.AddField("type", "simple");
                    }
                    else if (PlayerPrefs.GetInt("game_mode") == 3)
                    {
                        jobj.AddField("type", "");
                    }
                    else
                    {
                        jobj.AddField("type", "variation");
                    }
                    TestSocketIO.Instance.SendData("isPaused", jobj, "");
                }
            }
            else
            {
                if (DataManager.Instance.userId != "")
                {
                    JSONObject jobj = new JSONObject();
                    jobj.AddField("userId", DataManager.Instance.userId);
                    jobj.AddField("roomId", DataManager.Instance.roomId);
                    if (PlayerPrefs.GetInt("game_mode") == 1 || PlayerPrefs.GetInt("game_mode") == 4)
                    {
                        jobj.AddField("type", "simple");
                    }
                    else if (PlayerPrefs.GetInt("game_mode") == 3)
                    {
                        jobj.AddField("type", "");
                    }
                    else
                    {
                        jobj.AddField("type", "variation");
                    }
                    TestSocketIO.Instance.SendData("backOnline", jobj, "");
                }
            }
        }

        /// <summary>
        /// Same turn setup as OnTurnBaseSetFrameFirstTime, except in the short-money case. There a
        /// player who cannot cover the entry fee leaves the room, and one who can is only packed,
        /// each after two seconds.
        /// </summary>
        public void OnTurnBaseSetFrame(int turn, float nextchalamu)
        {
            if (sideShowMsgPanel.active)
            {
                sideShowMsgPanel.SetActive(false);
            }
            float[] betno = { 12.8f, 64, 128, 256, 640, 1280, 1920, 2560, 6400, 10240, 12800, 19200, 25600, 32000, 38400, 44800, 51200, 57600, 64000 };
            for (int i = 0; i < AllUsers.Count; i++)
            {
                if (AllUsers[i].GetComponent<PlayerDataList>().seatNo == turn && AllUsers[i].GetComponent<PlayerDataList>().userId == DataManager.Instance.userId)
                {
                    if (MusicManager.Instance.IsVibration == 1)
                    {
                        Handheld.Vibrate();
                    }
                    print("next chal amu = " + nextchalamu);
                    if (DataManager.Instance.amount >= nextchalamu)
                    {
                        float chalAmount = 0;
                        ActionPanel.SetActive(true);
                        ChalAmountPanel.Instance.bet_amount_txt.text = nextchalamu.ToString();
                        if (blindCount == 4)
                        {
                            GameManager.Instance.SetChal();
                            GameManager.Instance.SeeBtn.SetActive(false);
                            if (PlayerPrefs.GetInt("game_mode") != 3)
                            {
                                for (int j = 0; j < AllUsers[i].GetComponent<PlayerDataList>().myCards.Length; j++)
                                {

                                    AllUsers[i].GetComponent<PlayerDataList>().myCards[j].GetComponent<Image>().sprite = GameManager.Instance.player_cards[Instance.AllUsers[i].GetComponent<PlayerDataList>().myCardNo[j] - 1];
                                }
                            }
                            else
                            {
                                for (int j = 0; j < AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards.Length; j++)
                                {
                                    if (j == 2)
                                    {
                                        AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards[j].SetActive(true);
                                        AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards[j].GetComponent<Animator>().enabled = true;
                                    }
                                    AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards[j].GetComponent<Image>().sprite = GameManager.Instance.player_cards[Instance.AllUsers[i].GetComponent<PlayerDataList>().myExtra2PattiNo[j] - 1];
                                }
                            }
                            AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.text = "SEEN";
                            AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.transform.parent.gameObject.SetActive(true);

                            float X = nextchalamu * 2;
                            print("x amount = " + X);
                            ChalAmountPanel.Instance.bet_amount_txt.text = X.ToString();
                            JSONObject jobj = new JSONObject();
                            jobj.AddField("userId", DataManager.Instance.userId);
                            jobj.AddField("roomId", DataManager.Instance.roomId);
                            if (PlayerPrefs.GetInt("game_mode") == 1 || PlayerPrefs.GetInt("game_mode") == 4)
                            {
                                TestSocketIO.Instance.SendData("seen", jobj, "");
                            }
                            else if (PlayerPrefs.GetInt("game_mode") == 3)
                            {
                                TestSocketIO.Instance.SendData("seen2cards", jobj, "");
                            }
                            else
                            {
                                TestSocketIO.Instance.SendData("seenVariation", jobj, "");
                            }
                            blindCount = 5;
                        }
                        AllUsers[i].GetComponent<PlayerDataList>().frame.SetActive(true);
                        float amu = float.Parse(ChalAmountPanel.Instance.bet_amount_txt.text.ToString());
                        print("a=" + amu);
                        PlayerPrefs.SetInt("plus", 0);


                        if (AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.text == "SEEN")
                        {
                            if (amu < betno[PlayerPrefs.GetInt("betpos", 0)])
                            {
                                ChalAmountPanel.Instance.plus_btn.interactable = true;
                                ChalAmountPanel.Instance.minus_btn.interactable = false;
                            }
                            else
                            {
                                ChalAmountPanel.Instance.plus_btn.interactable = false;
                                ChalAmountPanel.Instance.minus_btn.interactable = false;
                            }
                        }
                        else
                        {
                            if (amu < (betno[PlayerPrefs.GetInt("betpos", 0)] / 2))
                            {
                                ChalAmountPanel.Instance.plus_btn.interactable = true;
                                ChalAmountPanel.Instance.minus_btn.interactable = false;
                            }
                            else
                            {
                                ChalAmountPanel.Instance.plus_btn.interactable = false;
                                ChalAmountPanel.Instance.minus_btn.interactable = false;
                            }
                        }
                    }
                    else
                    {
                        ErrorMsgPanel.SetActive(true);
                        // Example: entry fee 50 with balance 30 leaves. Entry fee 20 with balance
                        // 30 but nextchalamu 40 packs.
                        if (entryFee[BetCoin.Instance.betIndex] > DataManager.Instance.amount)
                        {
                            ErrorMsgPanel.SetActive(true);
                            Invoke("LetsLeave", 2);
                            Debug.Log("129993333");
                        }
                        else
                        {
                            Invoke("LetsPack", 2);
                            Debug.Log("129995555");
                        }
                    }
                }
                else if (AllUsers[i].GetComponent<PlayerDataList>().seatNo == turn)
                {
                    if (AllUsers[i].GetComponent<PlayerDataList>().seatNo != -1)
                    {
                        print("other frame");
                        AllUsers[i].GetComponent<PlayerDataList>().frame.SetActive(true);
                    }
                }
                else
                {
                    AllUsers[i].GetComponent<PlayerDataList>().frame.SetActive(false);
                }
            }
        }

        public GameObject ErrorMsgPanel;
        /// <summary>
        /// Invoked by name after a failed turn. It packs without leaving the room.
        /// </summary>
        public void LetsPack()
        {
            HideErrorMsgandPackUser();
        }
        /// <summary>
        /// Invoked by name when the balance is below the entry fee. It packs and then sends the
        /// leave event.
        /// </summary>
        public void LetsLeave()
        {
            HideErrorMsgandPackUser(true);
        }
        /// <summary>
        /// Hides the error panel and packs through CoinChalGenrator. With isTrue it also sends the
        /// leave event named for the current game_mode, and only modes 1 and 4 pass "123" as the
        /// third argument.
        /// </summary>
        public void HideErrorMsgandPackUser(bool isTrue = false)
        {
            Debug.Log("010101010101010101010101010101010101010101010101010101010101010101010101010101010101010101");
            ErrorMsgPanel.SetActive(false);
            CoinChalGenrator.Instance.PackButton();
            if (isTrue)
            {
                JSONObject jobj = new JSONObject();
                jobj.AddField("userId", DataManager.Instance.userId);
                jobj.AddField("roomId", DataManager.Instance.roomId);
                if (PlayerPrefs.GetInt("game_mode") == 1 || PlayerPrefs.GetInt("game_mode") == 4)
                {
                    TestSocketIO.Instance.SendData("leaveRoom", jobj, "123");
                }
                else if (PlayerPrefs.GetInt("game_mode") == 3)
                {
                    TestSocketIO.Instance.SendData("leaveRoom2patti", jobj, "");
                }
                else
                {
                    TestSocketIO.Instance.SendData("leaveRoomVariation", jobj, "");
                }
            }
        }

        /// <summary>
        /// Applies a player's bet or pack from a server event. A bet flies a coin labelled with
        /// chalAmount from that seat to the pot and shows tableAmount as the pot total. A pack
        /// marks the seat and hides its label, frame and three cards. Every field here must be
        /// present and parse, or the handler throws before any change.
        /// </summary>
        public void OnPlayerChal(JSONObject data)
        {
            string uid = data.GetField("userId").ToString().Trim(new Char[] { '"' });
            string chalAmu = data.GetField("chalAmount").ToString().Trim(new Char[] { '"' });
            // isPack must read true or false after the quotes are trimmed; bool.Parse ignores
            // case.
            bool isPack = bool.Parse(data.GetField("isPack").ToString().Trim(new Char[] { '"' }));
            string tableAmou = data.GetField("tableAmount").ToString().Trim(new Char[] { '"' });
            int turn = int.Parse(data.GetField("currentSeatNo").ToString().Trim(new Char[] { '"' }));

            for (int i = 0; i < AllUsers.Count; i++)
            {
                if (AllUsers[i].GetComponent<PlayerDataList>().userId == uid)
                {
                    if (!isPack)
                    {
                        GameObject coingm = Instantiate(chalCoin, target[i].transform);
                        coingm.transform.GetChild(1).GetComponent<Text>().text = " " + chalAmu;
                        coingm.transform.DOMove(ToTarget.transform.position, .3f);
                        totalAmount_Txt.text = tableAmou;
                    }
                    else
                    {
                        AllUsers[i].GetComponent<PlayerDataList>().pack.SetActive(true);
                        AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.transform.parent.gameObject.SetActive(false);
                        AllUsers[i].GetComponent<PlayerDataList>().frame.SetActive(false);
                        AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.gameObject.SetActive(false);
                        // The three slots hidden match the card set the mode uses: my2PattiCards
                        // in game_mode 3, and myCards otherwise.
                        if (PlayerPrefs.GetInt("game_mode") != 3)
                        {
                            for (int j = 0; j < 3; j++)
                            {
                                AllUsers[i].GetComponent<PlayerDataList>().myCards[j].SetActive(false);
                            }
                        }
                        else
                        {
                            for (int j = 0; j < 3; j++)
                            {
                                AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards[j].SetActive(false);
                            }
                        }
                    }
                }
            }
        }


       

        /// <summary>
        /// Shows every client who asked whom for a side show. An id not found at the table leaves
        /// its name empty in the message.
        /// </summary>
        public void OnSideShowForAllUser(JSONObject data)
        {
            string uid = data.GetField("userId").ToString().Trim(new Char[] { '"' });
            string uid1 = data.GetField("userId1").ToString().Trim(new Char[] { '"' });
            string uname = "";
            string uname1 = "";
            for (int i = 0; i < AllUsers.Count; i++)
            {
                if (AllUsers[i].GetComponent<PlayerDataList>().userId == uid)
                {
                    uname = AllUsers[i].GetComponent<PlayerDataList>().playerName;
                }
                if (AllUsers[i].GetComponent<PlayerDataList>().userId == uid1)
                {
                    uname1 = AllUsers[i].GetComponent<PlayerDataList>().playerName;
                }
            }
            sideShowMsgPanel.SetActive(true);
            sideshowTxt.text = uname + " WANT'S TO SIDE SHOW WITH " + uname1;

        }
        /// <summary>
        /// Reuses the message panel for the refusal text and hides it after two seconds through
        /// hidesideshowmsg, which is invoked by name.
        /// </summary>
        public void OnSideShowDecline(JSONObject data)
        {
            string uid = data.GetField("userId").ToString().Trim(new Char[] { '"' });
            string uid1 = data.GetField("userId1").ToString().Trim(new Char[] { '"' });
            string uname = "";
            string uname1 = "";
            for (int i = 0; i < AllUsers.Count; i++)
            {
                if (AllUsers[i].GetComponent<PlayerDataList>().userId == uid)
                {
                    uname = AllUsers[i].GetComponent<PlayerDataList>().playerName;
                }
                if (AllUsers[i].GetComponent<PlayerDataList>().userId == uid1)
                {
                    uname1 = AllUsers[i].GetComponent<PlayerDataList>().playerName;
                }
            }
            sideshowTxt.text = uname1 + " denied side show of " + uname;
            Invoke("hidesideshowmsg", 2);

        }
        public void hidesideshowmsg()
        {
            sideShowMsgPanel.SetActive(false);
        }

        /// <summary>
        /// Stores the requester's id in the tempuserId preference and chalAmount in chalAmutemp,
        /// which the accept and decline buttons send back. It then opens the answer panel when
        /// userId1 is seated here. If chalAmount fails to parse, tempuserId is already saved when
        /// the method throws.
        /// </summary>
        public void OnSideShowOpenPanel(JSONObject data)
        {
            string uid = data.GetField("userId").ToString().Trim(new Char[] { '"' });
            PlayerPrefs.SetString("tempuserId", uid);
            string uid1 = data.GetField("userId1").ToString().Trim(new Char[] { '"' });
            chalAmutemp = float.Parse(data.GetField("chalAmount").ToString().Trim(new Char[] { '"' }));
            for (int i = 0; i < AllUsers.Count; i++)
            {
                if (AllUsers[i].GetComponent<PlayerDataList>().userId == uid)
                {
                    showTxt.text = AllUsers[i].GetComponent<PlayerDataList>().playerName + " Want's to show with you.";
                }
            }
            for (int i = 0; i < AllUsers.Count; i++)
            {
                if (AllUsers[i].GetComponent<PlayerDataList>().userId == uid1)
                {
                    SideshowPanel.SetActive(true);
                    sideShowMsgPanel.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Bet from the last side show request, echoed back unchanged by the accept and decline
        /// buttons.
        /// </summary>
        private float chalAmutemp;
        /// <summary>
        /// Set by OnSideShowAccept and read two seconds later by HideWinnerPanelWithDelay. A newer
        /// side show result arriving before then overwrites it.
        /// </summary>
        string winnerId;
        string tempuserid, tempuserid1;
        /// <summary>
        /// Reveals both side show players' hands with the same swap as PotLimitOverFun and lights
        /// the winner's animation. Two seconds later HideWinnerPanelWithDelay turns the winner's
        /// hand back. Here the loop runs over myCardNo.Count, not myCards.Length.
        /// </summary>
        public void OnSideShowAccept(JSONObject data)
        {
            winnerId = data.GetField("winnerId").ToString().Trim(new Char[] { '"' });
            tempuserid = data.GetField("userId").ToString().Trim(new Char[] { '"' });
            tempuserid1 = data.GetField("userId1").ToString().Trim(new Char[] { '"' });
            for (int i = 0; i < AllUsers.Count; i++)
            {
                if (AllUsers[i].GetComponent<PlayerDataList>().userId == tempuserid || AllUsers[i].GetComponent<PlayerDataList>().userId == tempuserid1)
                {
                    List<int> replacepos = new List<int>();
                    List<int> originalcardpos = new List<int>();
                    replacepos.Clear();
                    originalcardpos.Clear();
                    if (PlayerPrefs.GetInt("game_mode") != 3)
                    {
                        for (int k = 0; k < AllUsers[i].GetComponent<PlayerDataList>().myCardNo.Count; k++)
                        {

                            if (AllUsers[i].GetComponent<PlayerDataList>().myExtraCardNo.Count != 0)
                            {
                                if (!AllUsers[i].GetComponent<PlayerDataList>().myExtraCardNo.Contains(AllUsers[i].GetComponent<PlayerDataList>().myCardNo[k]))
                                {
                                    replacepos.Add(k);
                                }
                                else
                                {

                                    AllUsers[i].GetComponent<PlayerDataList>().myCards[k].GetComponent<Image>().sprite = cardImg[AllUsers[i].GetComponent<PlayerDataList>().myCardNo[k] - 1];
                                }
                                if (!AllUsers[i].GetComponent<PlayerDataList>().myCardNo.Contains(AllUsers[i].GetComponent<PlayerDataList>().myExtraCardNo[k]))
                                {
                                    originalcardpos.Add(AllUsers[i].GetComponent<PlayerDataList>().myExtraCardNo[k]);
                                }
                            }
                            else
                            {
                                AllUsers[i].GetComponent<PlayerDataList>().myCards[k].GetComponent<Image>().sprite = cardImg[AllUsers[i].GetComponent<PlayerDataList>().myCardNo[k] - 1];
                            }
                        }
                    }
                    else
                    {
                        // In game_mode 3 the loop count comes from myExtra2PattiNo, so
                        // my2PattiCards needs that many slots.
                        for (int j = 0; j < AllUsers[i].GetComponent<PlayerDataList>().myExtra2PattiNo.Count; j++)
                        {
                            if (j == 2)
                            {
                                AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards[j].SetActive(true);
                                AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards[j].GetComponent<Animator>().enabled = true;
                            }
                            AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards[j].GetComponent<Image>().sprite = cardImg[AllUsers[i].GetComponent<PlayerDataList>().myExtra2PattiNo[j] - 1];
                        }


                    }
                    // The swap runs only outside game_mode 3, and only when replacement numbers
                    // exist for the seat.
                    if (PlayerPrefs.GetInt("game_mode") != 3 && AllUsers[i].GetComponent<PlayerDataList>().myExtraCardNo.Count != 0)
                    {
                        for (int k = 0; k < 3; k++)
                        {
                            if (!originalcardpos.Contains(AllUsers[i].GetComponent<PlayerDataList>().myCardNo[k]))
                            {
                                AllUsers[i].GetComponent<PlayerDataList>().myCards[k].GetComponent<Image>().sprite = cardImg[AllUsers[i].GetComponent<PlayerDataList>().myCardNo[k] - 1];
                            }
                        }
                        for (int k = 0; k < originalcardpos.Count; k++)
                        {
                            AllUsers[i].GetComponent<PlayerDataList>().myExtraCards[replacepos[k]].SetActive(true);
                            AllUsers[i].GetComponent<PlayerDataList>().myExtraCards[replacepos[k]].GetComponent<Image>().sprite = cardImg[AllUsers[i].GetComponent<PlayerDataList>().myCardNo[replacepos[k]] - 1];
                            AllUsers[i].GetComponent<PlayerDataList>().myCards[replacepos[k]].GetComponent<Image>().sprite = cardImg[originalcardpos[k] - 1];
                        }
                    }
                }
                if (AllUsers[i].GetComponent<PlayerDataList>().userId == winnerId)
                {
                    AllUsers[i].GetComponent<PlayerDataList>().animationImg.SetActive(true);
                }
            }

            HideWinner();
        }
        /// <summary>
        /// Schedules HideWinnerPanelWithDelay by name after two seconds.
        /// </summary>
        public void HideWinner()
        {
            Invoke("HideWinnerPanelWithDelay", 2);
        }

        /// <summary>
        /// Touches only the winner's seat. An opponent winner's cards go face down again and their
        /// extra cards hide. A local winner keeps the dealt cards face up without extras. The
        /// losing player's revealed hand is left as it is here.
        /// </summary>
        public void HideWinnerPanelWithDelay()
        {

            for (int i = 0; i < AllUsers.Count; i++)
            {
                if (AllUsers[i].GetComponent<PlayerDataList>().userId == winnerId)
                {
                    AllUsers[i].GetComponent<PlayerDataList>().animationImg.SetActive(false);
                    if (winnerId != DataManager.Instance.userId)
                    {
                        if (PlayerPrefs.GetInt("game_mode") != 3)
                        {
                            for (int j = 0; j < 3; j++)
                            {
                                AllUsers[i].GetComponent<PlayerDataList>().myExtraCards[j].SetActive(false);
                                AllUsers[i].GetComponent<PlayerDataList>().myCards[j].GetComponent<Image>().sprite = cardbackimg;
                            }
                        }
                        else
                        {
                            for (int j = 0; j < 3; j++)
                            {
                                if (j == 2)
                                {
                                    AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards[j].SetActive(false);
                                    AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards[j].GetComponent<Animator>().enabled = false;
                                }
                                AllUsers[i].GetComponent<PlayerDataList>().my2PattiCards[j].GetComponent<Image>().sprite = cardbackimg;
                            }

                        }
                    }
                    else
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            AllUsers[i].GetComponent<PlayerDataList>().myExtraCards[j].SetActive(false);
                            AllUsers[i].GetComponent<PlayerDataList>().myCards[j].GetComponent<Image>().sprite = cardImg[AllUsers[i].GetComponent<PlayerDataList>().myCardNo[j] - 1];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Marks the given user as packed and hides their labels, frame, three cards and extra
        /// cards. The See button is hidden whichever user this is.
        /// </summary>
        public void SetLoserPack(string userid)
        {
            for (int i = 0; i < AllUsers.Count; i++)
            {
                if (AllUsers[i].GetComponent<PlayerDataList>().userId == userid)
                {
                    AllUsers[i].GetComponent<PlayerDataList>().pack.SetActive(true);
                    AllUsers[i].GetComponent<PlayerDataList>().frame.SetActive(false);
                    AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.transform.parent.gameObject.SetActive(false);
                    GameManager.Instance.SeeBtn.SetActive(false);
                    AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.gameObject.SetActive(false);
                    for (int j = 0; j < 3; j++)
                    {
                        AllUsers[i].GetComponent<PlayerDataList>().myCards[j].SetActive(false);
                        AllUsers[i].GetComponent<PlayerDataList>().myExtraCards[j].SetActive(false);
                    }
                }
            }
        }
        /// <summary>
        /// Answers the stored side show request, with the local id as userId1 and the requester
        /// taken from the tempuserId preference. OnSideShowOpenPanel must have run first, or the
        /// preference holds an older id or the empty default.
        /// </summary>
        public void OnSideShowAcceptBTN()
        {
            sideShowMsgPanel.SetActive(false);
            SideshowPanel.SetActive(false);
            JSONObject jobj = new JSONObject();
            jobj.AddField("userId1", DataManager.Instance.userId);
            jobj.AddField("roomId", DataManager.Instance.roomId);
            jobj.AddField("userId", PlayerPrefs.GetString("tempuserId"));
            jobj.AddField("chalAmount", chalAmutemp);
            if (PlayerPrefs.GetInt("game_mode") == 1 || PlayerPrefs.GetInt("game_mode") == 4)
            {
                TestSocketIO.Instance.SendData("acceptSideShow", jobj, "");
            }
            else if (PlayerPrefs.GetInt("game_mode") == 3)
            {
                TestSocketIO.Instance.SendData("acceptSideShow2cards", jobj, "");
            }
            else
            {
                TestSocketIO.Instance.SendData("acceptSideShowVariation", jobj, "");

            }
        }

        /// <summary>
        /// Sends the refusal with the same fields and the same dependence on OnSideShowOpenPanel as
        /// the accept button.
        /// </summary>
        public void OnSideShowDeclineBTN()
        {
            sideShowMsgPanel.SetActive(false);
            SideshowPanel.SetActive(false);
            JSONObject jobj = new JSONObject();
            jobj.AddField("userId1", DataManager.Instance.userId);
            jobj.AddField("roomId", DataManager.Instance.roomId);
            jobj.AddField("userId", PlayerPrefs.GetString("tempuserId"));
            jobj.AddField("chalAmount", chalAmutemp);
            if (PlayerPrefs.GetInt("game_mode") == 1 || PlayerPrefs.GetInt("game_mode") == 4)
            {
                TestSocketIO.Instance.SendData("declineSideShow", jobj, "");
            }
            else if (PlayerPrefs.GetInt("game_mode") == 3)
            {
                TestSocketIO.Instance.SendData("declineSideShow2cards", jobj, "");
            }
            else
            {
                TestSocketIO.Instance.SendData("declineSideShowVariation", jobj, "");

            }
        }

        /// <summary>
        /// Labels the user's seat SEEN, then asks ChalAmountPanel to recheck the Side Show button.
        /// </summary>
        public void OnUserCardSeen(string uid)
        {
            for (int i = 0; i < AllUsers.Count; i++)
            {
                if (AllUsers[i].GetComponent<PlayerDataList>().userId == uid)
                {
                    AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.transform.parent.gameObject.SetActive(true);
                    AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.text = "SEEN";
                }
            }
            ChalAmountPanel.Instance.ForMakeSideShowBtnOn();
        }

        /// <summary>
        /// Shows a chat message or an emoji on the sender's seat. Seat ids are compared as
        /// integers, so every seat's userId must be numeric or Convert.ToInt32 throws.
        /// </summary>
        public void OnUserchat(int uid, string msg)
        {
            for (int i = 0; i < AllUsers.Count; i++)
            {
                if (msg.Contains("_emogi_:"))
                {
                    if (Convert.ToInt32(AllUsers[i].GetComponent<PlayerDataList>().userId) == Convert.ToInt32(uid))
                    {
                        Debug.Log("assing emoji to " + i);
                        // The emoji index is the text between the first and second colon, e.g.
                        // "_emogi_:3" sets SendGift.instance.emoji[3].
                        AllUsers[i].GetComponent<PlayerDataList>().Giftimg.sprite = SendGift.instance.emoji[Convert.ToInt32(msg.Split(':')[1])];
                    }
                }
                else
                {
                    if (Convert.ToInt32(AllUsers[i].GetComponent<PlayerDataList>().userId) == Convert.ToInt32(uid))
                    {
                        Debug.Log("assing emoji to " + i);
                        AllUsers[i].GetComponent<PlayerDataList>().chat_.SetActive(true);
                        AllUsers[i].GetComponent<PlayerDataList>().chat_txt.text = msg;
                    }
                }
            }
            ChalAmountPanel.Instance.ForMakeSideShowBtnOn();

        }
        /// <summary>
        /// Handles a tip of amount a from user uid. Unless tableChange is "1", it shows a thanks
        /// window and flies a coin from the tipper's seat to the deal point over five seconds. The
        /// hide is scheduled after three seconds either way.
        /// </summary>
        public void CollectTipAmount(string uid, string a, string tableChange)
        {
            float serveramu = float.Parse(a);
            print("amu==" + serveramu);
            if (tableChange == "1")
            {
                Debug.Log("Tables Changed");
            }
            else
            {
                tipWindow.SetActive(true);
                for (int i = 0; i < AllUsers.Count; i++)
                {
                    if (AllUsers[i].GetComponent<PlayerDataList>().userId == uid)
                    {
                        tipWindow.transform.GetChild(0).GetComponent<Text>().text = AllUsers[i].GetComponent<PlayerDataList>().playerName + ", Thanks for tip.";
                        GameObject coingm = Instantiate(tipcoin, target[i].transform);
                        coingm.transform.GetChild(1).GetComponent<Text>().text = (serveramu).ToString();
                        iTween.MoveTo(coingm, fromTaget.transform.position, 5);
                    }
                }
            }
            // The tipper's own balance is reduced by the tip in both branches, including when the
            // table changed; the others only see the thanks.
            if (uid == DataManager.Instance.userId)
            {
                DataManager.Instance.amount -= serveramu;
            }
            Debug.LogError("amount update here ");
            Debug.LogError("amount update here ");
            // AllUsers[0] is used as the local seat, which holds when OnSetPlayerData found the
            // local user.
            AllUsers[0].GetComponent<PlayerDataList>().AmountTxt.text = DataManager.Instance.amount.ToString();
            Invoke("hidetipmsg", 3);
        }
        public void hidetipmsg()
        {
            tipWindow.SetActive(false);
        }

        /// <summary>
        /// Splits the boot total a evenly across the seats for display and charges the local player
        /// one share. Example: a = 300 with three seats puts 100 on each coin, sets the pot text to
        /// 300 and lowers the balance by 100. With no seats the share divides by zero and
        /// AllUsers[0] throws.
        /// </summary>
        public void CollectBootAmount(string a)
        {
            for (int i = 0; i < AllUsers.Count; i++)
            {
                GameObject coingm = Instantiate(chalCoin, target[i].transform);
                float amount = (float.Parse(a) / AllUsers.Count);
                coingm.transform.GetChild(1).GetComponent<Text>().text = amount.ToString();
                coingm.transform.DOMove(ToTarget.transform.position, .3f);
            }
            totalAmount_Txt.text = a;
            float amt = float.Parse(a);
            DataManager.Instance.amount -= ((float)amt / (int)AllUsers.Count);
            AllUsers[0].GetComponent<PlayerDataList>().AmountTxt.text = DataManager.Instance.amount.ToString();

        }
        /// <summary>
        /// Starts a round from the card payload. It shows the joker if any and records each listed
        /// user's seat, in-game flag and sorted card numbers. It then stores the opening bet,
        /// rebuilds target, takes the boot and starts dealing one second later through
        /// CallActivePanel. Card lists are appended to, so ResetData must have cleared them.
        /// </summary>
        public void ShuffelCardViaServer(JSONObject jobj)
        {
            print("called");
            string isJoker = "";
            // Only modes other than 1, 3 and 4 read a joker. An empty value hides the joker image.
            if (PlayerPrefs.GetInt("game_mode") != 1 && PlayerPrefs.GetInt("game_mode") != 4 && PlayerPrefs.GetInt("game_mode") != 3)
            {
                isJoker = jobj.GetField("joker").ToString().Trim(new Char[] { '"' });
            }
            print("shuffel");
            if (isJoker != "")
            {
                int jokercard = int.Parse(isJoker);
                jokerImg.SetActive(true);
                jokerImg.GetComponent<Image>().sprite = cardImg[jokercard - 1];
            }
            else
            {
                jokerImg.SetActive(false);
            }
            // cnt restarts at 0, and selection becomes the number of users in the payload; the
            // deal loop and Update read both. selection must not exceed AllUsers.Count, since
            // dealing reads target up to index selection - 1.
            cnt = 0;
            target.Clear();
            print("shuffel1");
            JSONObject users = new JSONObject(jobj.GetField("users").ToString());
            string tableA = jobj.GetField("tableAmount").ToString().Trim(new Char[] { '"' });
            selection = users.keys.Count;
            print("shuffel2=" + selection);
            for (int i = 0; i < users.keys.Count; i++)
            {
                string userId = users.keys[i].ToString().Trim(new Char[] { '"' });
                Debug.LogError("userid = " + userId);
                // Seat numbers are matched by user id, since the payload's key order need not be
                // AllUsers' order (the local player first).
                for (int j = 0; j < AllUsers.Count; j++)
                {
                    if (AllUsers[j].GetComponent<PlayerDataList>().userId != userId)
                    {
                        continue;
                    }
                    if (users.GetField(userId).HasField("seatNo"))
                    {
                        int seatNo = int.Parse(users.GetField(userId).GetField("seatNo").ToString());
                        AllUsers[j].GetComponent<PlayerDataList>().seatNo = seatNo;
                    }
                    else
                    {
                        AllUsers[j].GetComponent<PlayerDataList>().seatNo = -1;
                    }
                }
                // The presence of a pack field marks the player as in the game. Its value is not
                // read.
                if (users.GetField(userId).HasField("pack"))
                {
                    for (int j = 0; j < AllUsers.Count; j++)
                    {
                        if (AllUsers[j].GetComponent<PlayerDataList>().userId == userId)
                        {
                            AllUsers[j].GetComponent<PlayerDataList>().isInGame = true;
                        }
                    }
                }
                JSONObject cards = users.GetField(userId).GetField("cards");
                Debug.Log("Cards--" + cards);
                // Modes 1 and 4 carry no newCards. Other modes store them as replacement numbers,
                // sorted so the reveal swap pairs positions in ascending order.
                if (PlayerPrefs.GetInt("game_mode") != 1 && PlayerPrefs.GetInt("game_mode") != 4)
                {
                    JSONObject newcards = users.GetField(userId).GetField("newCards");
                    
                        for (int j = 0; j < AllUsers.Count; j++)
                        {
                            if (AllUsers[j].GetComponent<PlayerDataList>().userId == userId)
                            {
                                if (PlayerPrefs.GetInt("game_mode") != 3)
                                {
                                    for (int k = 0; k < newcards.Count; k++)
                                    {
                                        int card = System.Convert.ToInt32(newcards[k].ToString());
                                        AllUsers[j].GetComponent<PlayerDataList>().myExtraCardNo.Add(card);
                                    }
                                    AllUsers[j].GetComponent<PlayerDataList>().myExtraCardNo.Sort();
                                }
                                else
                                {
                                    for (int k = 0; k < newcards.Count; k++)
                                    {
                                        int card = System.Convert.ToInt32(newcards[k].ToString());
                                        AllUsers[j].GetComponent<PlayerDataList>().myExtra2PattiNo.Add(card);
                                    }
                                    AllUsers[j].GetComponent<PlayerDataList>().myExtra2PattiNo.Sort();
                                }
                            }
                        }


                }
                for (int j = 0; j < AllUsers.Count; j++)
                {

                    if (AllUsers[j].GetComponent<PlayerDataList>().userId == userId)
                    {
                        // Dealt cards go to myCard2PattiNo in game_mode 3 and to myCardNo
                        // otherwise. They are then sorted, so positions line up with the sorted
                        // replacement list.
                        for (int k = 0; k < cards.Count; k++)
                        {
                            int card = System.Convert.ToInt32(cards[k].ToString());
                            if (PlayerPrefs.GetInt("game_mode") == 3)
                            {

                                AllUsers[j].GetComponent<PlayerDataList>().myCard2PattiNo.Add(card);
                            }
                            else
                            {
                                AllUsers[j].GetComponent<PlayerDataList>().myCardNo.Add(card);
                            }
                        }
                        if (PlayerPrefs.GetInt("game_mode") != 3)
                        {
                            AllUsers[j].GetComponent<PlayerDataList>().myCardNo.Sort();
                        }
                        else
                        {
                            AllUsers[j].GetComponent<PlayerDataList>().myCard2PattiNo.Sort();
                        }
                    }
                }
            }
            Debug.Log(jobj.GetField("chalAmount").ToString());
            Debug.Log("start parce not parsed");
            string value = jobj.GetField("chalAmount").ToString();
            Debug.Log("contain start " + value);
            // Peels one character off each end while any quote remains. Example: "25" with its
            // quotes becomes 25 after one pass.
            while (value.Contains('"'))
            {
                Debug.Log("contain " + value);
                value = value.Remove(0, 1);
                Debug.Log("contain " + value);
                value = value.Remove(value.Length - 1, 1);
                Debug.Log("contain " + value);
            }
            Debug.Log("contain end " + value);
            // TryParse leaves chalAmuServer at 0 when the text is not a number, so the first turn
            // then shows 0.
            if (float.TryParse(value, out chalAmuServer))
            {
                Debug.Log("parsed");
            }
            else
            {
                Debug.Log("not parsed");
            }
            // target is rebuilt here as well, because it was cleared above and dealing indexes it.
            for (int a = 0; a < AllUsers.Count; a++)
            {
                Debug.Log("card distribiution start my user");
                GameObject gm = AllUsers[a];
                target.Add(gm.GetComponent<PlayerDataList>().toTarget);
            }
            waitforcard.SetActive(false);
            // The boot is taken from tableAmount before any card moves.
            CollectBootAmount(tableA);
            // turn is parsed without trimming quotes, so it must arrive as a bare number.
            turn = int.Parse(jobj.GetField("turn").ToString());
            print(" turn call" + turn);
            // CallActivePanel is invoked by name after one second, which gives the boot coins time
            // to move first.
            Invoke("CallActivePanel", 1);
            Debug.Log("card distribiution start ");
        }

        /// <summary>
        /// Starts the dealing coroutine and cancels any further pending CallActivePanel invokes.
        /// </summary>
        public void CallActivePanel()
        {
            Debug.Log("card distribiution start CallActivePanel");
            StartCoroutine(activePanel());
            CancelInvoke("CallActivePanel");
        }

        /// <summary>
        /// After 0.9 seconds, turns on the local player's card slots. activePanel starts one of
        /// these per dealt card, and repeats only re-activate the same slots.
        /// </summary>
        IEnumerator show_all_cards()
        {
            yield return new WaitForSeconds(.9f);
            for (int i = 0; i < AllUsers.Count; i++)
            {
                if (AllUsers[i].GetComponent<PlayerDataList>().userId == DataManager.Instance.userId)
                {
                    foreach (GameObject gm in AllUsers[i].GetComponent<PlayerDataList>().myCards)
                    {
                        gm.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Deals one card every 0.15 seconds while isCard is true, and Update clears isCard once
        /// the count is reached. Example: three players outside game_mode 3 need nine deals, about
        /// 1.35 seconds. It then restarts the turn timer and lights the seat on turn, giving the
        /// local player the action panel with chalAmuServer.
        /// </summary>
        IEnumerator activePanel()
        {
            while (isCard)
            {
                StartCardDistribution();
                yield return new WaitForSeconds(0.15f);
                StartCoroutine(show_all_cards());
            }
            print("tuuurn=" + turn);
            UpdatePlayerTimer.Instance.restartTimer();
            for (int i = 0; i < AllUsers.Count; i++)
            {
                print("before uidd data already=" + DataManager.Instance.userId);
                print("before uid new==" + AllUsers[i].GetComponent<PlayerDataList>().userId);
                if (AllUsers[i].GetComponent<PlayerDataList>().seatNo == turn && AllUsers[i].GetComponent<PlayerDataList>().userId == DataManager.Instance.userId)
                {
                    print("uidd data already=" + DataManager.Instance.userId);
                    print("uid new==" + AllUsers[i].GetComponent<PlayerDataList>().userId);
                    if (MusicManager.Instance.IsVibration == 1)
                    {
                        Handheld.Vibrate();
                    }
                    AllUsers[i].GetComponent<PlayerDataList>().frame.SetActive(true);
                    ActionPanel.SetActive(true);
                    ChalAmountPanel.Instance.bet_amount_txt.text = chalAmuServer.ToString();
                   
                }
                else if (AllUsers[i].GetComponent<PlayerDataList>().seatNo == turn && AllUsers[i].GetComponent<PlayerDataList>().seatNo != -1)
                {
                    AllUsers[i].GetComponent<PlayerDataList>().frame.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Dispatches the next deal by player count. Counts outside 2 to 5 match no case, so no
        /// card moves and cnt does not advance.
        /// </summary>
        public void StartCardDistribution()
        {
            print("yeee");
            switch (selection)
            {
                case 2:
                    shuffelcards_2(cnt);

                    break;
                case 3:
                    shuffelcards_3(cnt);
                    break;
                case 4:
                    shuffelcards_4(cnt);
                    break;
                case 5:
                    shuffelcards_5(cnt);
                    break;
            }
        }

        /// <summary>
        /// Deals card number postion round-robin: even positions go to target[0] and odd ones to
        /// target[1]. game_mode 3 covers four cards, two each, and the other modes six, three each.
        /// A postion past those cases still spawns a card that stays at the deal point, and every
        /// call increments cnt.
        /// </summary>
        public void shuffelcards_2(int postion)
        {
            GameObject coingm = Instantiate(img, fromTaget.transform);
            if (PlayerPrefs.GetInt("game_mode") == 3)
            {
                switch (postion)
                {
                    case 0:
                    case 2:
                        coingm.transform.DOMove(target[0].transform.position, .3f);
                        break;
                    case 1:
                    case 3:
                        coingm.transform.DOMove(target[1].transform.position, .3f);
                        break;
                }

            }
            else
            {
                switch (postion)
                {
                    case 0:
                    case 2:
                    case 4:
                        coingm.transform.DOMove(target[0].transform.position, .3f);
                        break;
                    case 1:
                    case 3:
                    case 5:
                        coingm.transform.DOMove(target[1].transform.position, .3f);
                        break;
                }
            }

            cnt++;
        }
        /// <summary>
        /// Same round-robin for three seats, where postion modulo 3 picks the seat. It deals six
        /// cards in game_mode 3 and nine otherwise. Example: postion 7 goes to target[1].
        /// </summary>
        public void shuffelcards_3(int postion)
        {
            GameObject coingm = Instantiate(img, fromTaget.transform);
            if (PlayerPrefs.GetInt("game_mode") == 3)
            {
                switch (postion)
                {
                    case 0:
                    case 3:
                        coingm.transform.DOMove(target[0].transform.position, .3f);
                        break;
                    case 1:
                    case 4:
                        coingm.transform.DOMove(target[1].transform.position, .3f);
                        break;
                    case 2:
                    case 5:
                        coingm.transform.DOMove(target[2].transform.position, .3f);
                        break;
                }
            }
            else
            {
                switch (postion)
                {
                    case 0:
                    case 3:
                    case 6:
                        coingm.transform.DOMove(target[0].transform.position, .3f);
                        break;
                    case 1:
                    case 4:
                    case 7:
                        coingm.transform.DOMove(target[1].transform.position, .3f);
                        break;
                    case 2:
                    case 5:
                    case 8:
                        coingm.transform.DOMove(target[2].transform.position, .3f);
                        break;
                }
            }
            cnt++;
        }
        /// <summary>
        /// Round-robin for four seats, where postion modulo 4 picks the seat. It deals eight cards
        /// in game_mode 3 and twelve otherwise. Example: postion 10 goes to target[2].
        /// </summary>
        public void shuffelcards_4(int postion)
        {
            GameObject coingm = Instantiate(img, fromTaget.transform);
            if (PlayerPrefs.GetInt("game_mode") == 3)
            {
                switch (postion)
                {
                    case 0:
                    case 4:
                        coingm.transform.DOMove(target[0].transform.position, .3f);
                        break;
                    case 1:
                    case 5:
                        coingm.transform.DOMove(target[1].transform.position, .3f);
                        break;
                    case 2:
                    case 6:
                        coingm.transform.DOMove(target[2].transform.position, .3f);
                        break;
                    case 3:
                    case 7:
                        coingm.transform.DOMove(target[3].transform.position, .3f);
                        break;
                }
            }
            else
            {
                switch (postion)
                {
                    case 0:
                    case 4:
                    case 8:
                        coingm.transform.DOMove(target[0].transform.position, .3f);
                        break;
                    case 1:
                    case 5:
                    case 9:
                        coingm.transform.DOMove(target[1].transform.position, .3f);
                        break;
                    case 2:
                    case 6:
                    case 10:
                        coingm.transform.DOMove(target[2].transform.position, .3f);
                        break;
                    case 3:
                    case 7:
                    case 11:
                        coingm.transform.DOMove(target[3].transform.position, .3f);
                        break;
                }
            }
            cnt++;
        }
        /// <summary>
        /// Round-robin for five seats, where postion modulo 5 picks the seat. It deals ten cards in
        /// game_mode 3 and fifteen otherwise. Example: postion 13 goes to target[3].
        /// </summary>
        public void shuffelcards_5(int postion)
        {
            GameObject coingm = Instantiate(img, fromTaget.transform);
            if (PlayerPrefs.GetInt("game_mode") == 3)
            {
                switch (postion)
                {
                    case 0:
                    case 5:
                        coingm.transform.DOMove(target[0].transform.position, .3f);
                        break;
                    case 1:
                    case 6:
                        coingm.transform.DOMove(target[1].transform.position, .3f);
                        break;
                    case 2:
                    case 7:
                        coingm.transform.DOMove(target[2].transform.position, .3f);
                        break;
                    case 3:
                    case 8:
                        coingm.transform.DOMove(target[3].transform.position, .3f);
                        break;
                    case 4:
                    case 9:
                        coingm.transform.DOMove(target[4].transform.position, .3f);
                        break;
                }
            }
            else
            {
                switch (postion)
                {
                    case 0:
                    case 5:
                    case 10:
                        coingm.transform.DOMove(target[0].transform.position, .3f);
                        break;
                    case 1:
                    case 6:
                    case 11:
                        coingm.transform.DOMove(target[1].transform.position, .3f);
                        break;
                    case 2:
                    case 7:
                    case 12:
                        coingm.transform.DOMove(target[2].transform.position, .3f);
                        break;
                    case 3:
                    case 8:
                    case 13:
                        coingm.transform.DOMove(target[3].transform.position, .3f);
                        break;
                    case 4:
                    case 9:
                    case 14:
                        coingm.transform.DOMove(target[4].transform.position, .3f);
                        break;
                }
            }
            cnt++;
        }
        /// <summary>
        /// Ends dealing once cnt reaches cards per hand times selection. That is three per player
        /// outside game_mode 3 (6, 9, 12, 15) and two per player in it (4, 6, 8, 10). It then shows
        /// the See button, labels every seat BLIND, clears isCard, and moves cnt one past the
        /// threshold so the block does not fire again next frame.
        /// </summary>
        private void Update()
        {
            if (PlayerPrefs.GetInt("game_mode") != 3)
            {
                switch (selection)
                {
                    case 2:
                        if (cnt == 6)
                        {
                            FindObjectOfType<GameManager>().SeeBtn.SetActive(true);
                            for (int i = 0; i < AllUsers.Count; i++)
                            {
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.gameObject.SetActive(true);
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.transform.parent.gameObject.SetActive(true);
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.text = "BLIND";
                            }
                            isCard = false;
                            cnt = 7;
                        }
                        break;
                    case 3:
                        if (cnt == 9)
                        {
                            FindObjectOfType<GameManager>().SeeBtn.SetActive(true);
                            for (int i = 0; i < AllUsers.Count; i++)
                            {
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.gameObject.SetActive(true);
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.transform.parent.gameObject.SetActive(true);
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.text = "BLIND";
                            }
                            isCard = false;
                            cnt = 10;
                        }
                        break;
                    case 4:
                        if (cnt == 12)
                        {
                            FindObjectOfType<GameManager>().SeeBtn.SetActive(true);
                            for (int i = 0; i < AllUsers.Count; i++)
                            {
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.gameObject.SetActive(true);
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.transform.parent.gameObject.SetActive(true);
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.text = "BLIND";
                            }
                            isCard = false;
                            cnt = 13;
                        }
                        break;
                    case 5:
                        if (cnt == 15)
                        {
                            FindObjectOfType<GameManager>().SeeBtn.SetActive(true);
                            for (int i = 0; i < AllUsers.Count; i++)
                            {
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.gameObject.SetActive(true);
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.transform.parent.gameObject.SetActive(true);
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.text = "BLIND";
                            }
                            isCard = false;
                            cnt = 16;
                        }
                        break;
                }
            }
            else
            {
                switch (selection)
                {
                    case 2:
                        if (cnt == 4)
                        {
                            FindObjectOfType<GameManager>().SeeBtn.SetActive(true);
                            for (int i = 0; i < AllUsers.Count; i++)
                            {
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.gameObject.SetActive(true);
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.transform.parent.gameObject.SetActive(true);
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.text = "BLIND";
                            }
                            isCard = false;
                            cnt = 5;
                        }
                        break;
                    case 3:
                        if (cnt == 6)
                        {
                            FindObjectOfType<GameManager>().SeeBtn.SetActive(true);
                            for (int i = 0; i < AllUsers.Count; i++)
                            {
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.gameObject.SetActive(true);
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.transform.parent.gameObject.SetActive(true);
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.text = "BLIND";
                            }
                            isCard = false;
                            cnt = 7;
                        }
                        break;
                    case 4:
                        if (cnt == 8)
                        {
                            FindObjectOfType<GameManager>().SeeBtn.SetActive(true);
                            for (int i = 0; i < AllUsers.Count; i++)
                            {
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.gameObject.SetActive(true);
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.transform.parent.gameObject.SetActive(true);
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.text = "BLIND";
                            }
                            isCard = false;
                            cnt = 9;
                        }
                        break;
                    case 5:
                        if (cnt == 10)
                        {
                            FindObjectOfType<GameManager>().SeeBtn.SetActive(true);
                            for (int i = 0; i < AllUsers.Count; i++)
                            {
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.gameObject.SetActive(true);
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.transform.parent.gameObject.SetActive(true);
                                AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.text = "BLIND";
                            }
                            isCard = false;
                            cnt = 11;
                        }
                        break;
                }
            }
        }
    }
}
