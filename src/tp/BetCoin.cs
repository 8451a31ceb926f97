using System.Collections.Generic;
using SocketIO_tp;
using UnityEngine;

namespace tp
{
    /// <summary>
    /// The Teen Patti lobby screen the main menu opens: it fetches the account (api/auth/me) and the
    /// boot list (getBoots), and a boot button sits the player at a table of that stake. betIndex picks
    /// the tier in the lists GameManage.set_bets builds from the getBoots response, whose shape
    /// responcebets and boot_data describe; the table's chaal limits read it as "betpos".
    /// </summary>
    public class BetCoin : MonoBehaviour
    {
        public static BetCoin Instance;
        public int betIndex;

        void Awake()
        {
            Instance = this;
        }

        void OnEnable()
        {
            StartCoroutine(DataManager.Instance.GetUserData());
            StartCoroutine(TestSocketIO.Instance.getbootslist());
        }

        /// <summary>
        /// A boot button: the game type chosen in the main menu gives the mode (Classic plays the
        /// regular table, the others the variation table), the join for the tier is stored for
        /// TestSocketIO.TestOpen to send, and the socket connects.
        /// </summary>
        public void OnClickBoot(int index)
        {
            betIndex = index;
            PlayerPrefs.SetInt("betpos", index);
            PlayerPrefs.SetInt("game_mode", GlobalGameManager.instance.Teenpatti_GameType == Teenpatti_Games.Classic ? 1 : 2);
            JSONObject jobj = new JSONObject();
            jobj.AddField("userId", DataManager.Instance.userId);
            jobj.AddField("betIndex", index);
            GlobalGameManager.instance.teenpatti_match_details = new Teenpatti_match_details
            {
                eventname = PlayerPrefs.GetInt("game_mode") == 1 ? "join" : "joinVariation",
                jsonobject = jobj
            };
            SocketIOComponent.instance.Connect(false);
        }

        public class responcebets
        {
            public bool status;
            public List<boot_data> result;
        }

        public class boot_data
        {
            public float bm_amount;
            public float bm_startbuyin;
            public float bm_maxpot;
        }
    }
}
