/*
 * Handles choosing a game variation in game_mode 2. Update scans the toggles until one is on, maps
 * its index to a variation name and calls setActiveFalse, which cancels the SecondManage
 * countdown, locks the toggles and sends selectVariation with the room id. cnt and k latch at 1 so
 * the scan and the send happen once; ResetData and FalseVariation unlock and clear the toggles.
 * Start labels the current game type and hides or renames the variation banner by game_mode.
 */
using UnityEngine;
using UnityEngine.UI;

namespace tp
{
    public class VariationManager : MonoBehaviour
    {
        public static VariationManager Instance;
        public GameObject VariationCanvas;
        public GameObject waitforselection;
        public GameObject selectedvariationpopup;
        public GameObject variationType;
        public Text variationType_;
        public Toggle[] tgl;
        public int cnt;
        public int k;
        /// <summary>
        /// Default variation sent if setActiveFalse runs before any toggle has mapped a value.
        /// </summary>
        public string vtype = "4xboot";
        public int xx;
        // Start is called before the first frame update
        void Awake()
        {
            Instance = this;
        }
        void Start()
        {

            // Game types other than these four leave the label text as it was set in the scene.
            if(GlobalGameManager.instance.Teenpatti_GameType == Teenpatti_Games.ED4919)
            {
                variationType_.text = "REGULAR";
            }
            else if(GlobalGameManager.instance.Teenpatti_GameType == Teenpatti_Games.AK47)
            {
                variationType_.text = "AK47";
            }
            else if (GlobalGameManager.instance.Teenpatti_GameType == Teenpatti_Games.Muflish)
            {
                variationType_.text = "MUFLIS";
            }
            else if (GlobalGameManager.instance.Teenpatti_GameType == Teenpatti_Games.Joker)
            {
                variationType_.text = "JOKER";
            }
            Debug.LogError("varriation manager start");
            if (PlayerPrefs.GetInt("game_mode") == 3)
            {
                variationType.transform.GetChild(0).GetComponent<Text>().text = "2PATTI";
            }
            // Modes 1 and 4 hide the variation banner; mode 3 shows 2PATTI on its first child
            // text.
            if(PlayerPrefs.GetInt("game_mode") == 1 || PlayerPrefs.GetInt("game_mode") == 4)
            {
                variationType.SetActive(false);
            }
        }

        public void ResetData()
        {
            // Clears the banner's first child text, then unlocks and unchecks every toggle; unlike
            // FalseVariation it leaves the canvas active.
            variationType.transform.GetChild(0).GetComponent<Text>().text = "";
            for (int i = 0; i < tgl.Length; i++)
            {
                tgl[i].interactable = true;
            }
            for (int i = 0; i < tgl.Length; i++)
            {
                tgl[i].isOn = false;
            }
        }
        public void setActiveFalse()
        {
            Debug.LogError("select variation + " + vtype);
            Debug.LogError("select variation + " + DataManager.Instance.roomId);
            // k latches at 1, so the countdown is cancelled, the toggles locked and the choice sent
            // only once. TestSocketIO sets k back to 0 when the next selectVariation arrives.
            if (k == 0)
            {
                SecondManage.Instance.CancelSecondInvoke();
                for (int i = 0; i < tgl.Length; i++)
                {
                    tgl[i].interactable = false;
                }
                JSONObject roomData = new JSONObject();
                roomData.AddField("roomId", DataManager.Instance.roomId);
                roomData.AddField("variationtype", vtype);
                TestSocketIO.Instance.SendData("selectVariation", roomData, "");
                k = 1;
            }
        }

        public void FalseVariation()
        {
            for (int i = 0; i < tgl.Length; i++)
            {
                tgl[i].interactable = true;
            }

            for (int i = 0; i < tgl.Length; i++)
            {
                tgl[i].isOn = false;
            }
            VariationCanvas.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {
            // cnt stays 1 after a choice, so later toggle changes are ignored until cnt is set
            // back to 0.
            if (cnt == 0 && PlayerPrefs.GetInt("game_mode") == 2)
            {
                

                for (int i = 0; i < tgl.Length; i++)
                {
                    // Only indices 0 to 4 have names; a higher index sends the previous vtype.
                    // setActiveFalse is called for every toggle that is on in this pass, but its k
                    // latch lets only the first one send.
                    if (tgl[i].isOn)
                    {
                        if(i == 0)
                        {
                            vtype = "4xboot";
                        }
                        else if (i == 1)
                        {
                            vtype = "muflis";
                        }
                        else if (i == 2)
                        {
                            vtype = "lower";
                        }
                        else if (i == 3)
                        {
                            vtype = "joker";
                        }
                        else if (i == 4)
                        {
                            vtype = "ak47";
                        }
                        setActiveFalse();
                        cnt = 1;
                    }
                }
            }

        }
    }
}
