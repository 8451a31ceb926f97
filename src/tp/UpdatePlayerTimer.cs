/*
 * Runs a turn countdown shown as a radial Image fill. restartTimer refills it for 20 seconds and
 * unpauses it; Update drains it each frame only while more than one user is seated and the waiting
 * panel is hidden. Below a quarter the fill turns red and a warning sound may start; at empty the
 * timer pauses, packs the player whose frame is active, hides the action panel and sends a move
 * message whose event name depends on game_mode.
 */
using UnityEngine;
using UnityEngine.UI;

namespace tp
{
    public class UpdatePlayerTimer : MonoBehaviour
    {

    public GameObject timerObject;
    public Image timer;
    /// <summary>
    /// Seconds for a full countdown; ResetValueFromserver subtracts elapsed server time from it, so
    /// the remaining fill drains faster.
    /// </summary>
    float playerTime = 20;
    public bool paused = true;
    private bool timeSoundsStarted;
    public AudioSource[] audioSources;
    public bool myTimer;
    int pausedSince;
    /// <summary>
    /// Bet amounts indexed by BetCoin.Instance.betIndex; used as the room price and as the default
    /// chal amount.
    /// </summary>
    float[] bet = { 0.10f, 0.50f, 1.00f, 2.00f, 5.00f, 10.00f, 15.00f, 20.00f, 50.00f, 80.00f, 100.00f, 150.00f, 200.00f, 250.00f, 300.00f, 350.00f, 400.00f, 450.00f, 500.00f };

        public static UpdatePlayerTimer Instance;
    public GameObject waitingtime;
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        pausedSince = 0;
        timer = this.gameObject.GetComponent<Image>();
    }

    void OnEnable()
    {

        timer = this.gameObject.GetComponent<Image>();
    }
    // Update is called once per frame
    void Update()
    {
            if (!paused && GameManage.Instance.AllUsers.Count > 1 && !waitingtime.activeInHierarchy)
            {
                updateClock();
            }
    }

    public void restartTimer()
    {
        audioSources[0].Stop();
        playerTime = 20;
        paused = false;
        timeSoundsStarted = false;
        timer.fillAmount = 1;
        timer.color = Color.black; 
    }

    public void ResetValueFromserver(float t)
    {
        // Does not touch fillAmount, so only the rate of later draining changes.
        playerTime -= t;
    }

    void updateClock()
    {
        // Each frame removes deltaTime/playerTime of the fill, so a full fill empties in
        // playerTime seconds; e.g. at 60 fps with 20 seconds, each frame removes about 0.00083.
        float s = 1 / playerTime * Time.deltaTime;
        timer.fillAmount -= s;
        // timeSoundsStarted makes the red colour and the sound happen once per countdown;
        // restartTimer clears it.
        if (timer.fillAmount < .25 && !timeSoundsStarted)
                {
                    timer.color = Color.red; 
                    if (MusicManager.Instance.IsSound == 1)
                    {
                        audioSources[0].Play();
                    }
                    timeSoundsStarted = true;
                }
        // Image.fillAmount is clamped to 0..1, so repeated subtraction reaches exactly 0 and this
        // test can succeed.
        if (timer.fillAmount == 0)
        {
            paused = true;
                audioSources[0].Stop();
                string _userId= "";
                bool _seen = false;
                int _currentSeatNo = 0;
                // The player with an active frame is taken as the one whose turn timed out; if
                // several are active the last one wins, and if none is, userId stays empty.
                for (int i = 0; i < GameManage.Instance.AllUsers.Count; i++)
                {
                    if (GameManage.Instance.AllUsers[i].GetComponent<PlayerDataList>().frame.active)
                    {
                        _userId = GameManage.Instance.AllUsers[i].GetComponent<PlayerDataList>().userId;
                        _currentSeatNo = GameManage.Instance.AllUsers[i].GetComponent<PlayerDataList>().seatNo;
                        if (GameManage.Instance.AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.text == "SEEN")
                        {
                            _seen = true;
                        }
                    }
                }
                    JSONObject moveJson = new JSONObject();
                    moveJson.AddField("userId", _userId);
                    moveJson.AddField("roomId", DataManager.Instance.roomId);
                    moveJson.AddField("isShow",false);
                    moveJson.AddField("seen",_seen);
                    moveJson.AddField("currentSeatNo",_currentSeatNo);
                    // Uses the saved mychalAmount, falling back to the room's bet when the key is
                    // absent.
                    moveJson.AddField("chalAmount", PlayerPrefs.GetFloat("mychalAmount",bet[BetCoin.Instance.betIndex]));
                    moveJson.AddField("roomPrice", bet[BetCoin.Instance.betIndex]);
                    moveJson.AddField("isPack", true);
                    for (int i = 0; i < GameManage.Instance.AllUsers.Count; i++)
                    {
                        if (_userId == GameManage.Instance.AllUsers[i].GetComponent<PlayerDataList>().userId)
                        {
                            GameManage.Instance.AllUsers[i].GetComponent<PlayerDataList>().pack.SetActive(true);
                            GameManage.Instance.AllUsers[i].GetComponent<PlayerDataList>().frame.SetActive(false);
                            GameManage.Instance.AllUsers[i].GetComponent<PlayerDataList>().seeblindtxt.gameObject.SetActive(false);
                            for (int j = 0; j < 3; j++)
                            {
                                GameManage.Instance.AllUsers[i].GetComponent<PlayerDataList>().myCards[j].SetActive(false);
                            }
                        }
                    }
                    GameManage.Instance.ActionPanel.SetActive(false);
                    // Modes 1 and 4 send move, mode 3 sends move2cards, and every other mode sends
                    // moveVariation.
                    if(PlayerPrefs.GetInt("game_mode") == 1 || PlayerPrefs.GetInt("game_mode") == 4)
                    {
                        TestSocketIO.Instance.SendData("move", moveJson, "");
                    }
                    else if(PlayerPrefs.GetInt("game_mode") == 3)
                    {
                        TestSocketIO.Instance.SendData("move2cards", moveJson, "");
                    }
                    else
                    {
                        TestSocketIO.Instance.SendData("moveVariation", moveJson, "");
                    }
        }
    }
}
}
