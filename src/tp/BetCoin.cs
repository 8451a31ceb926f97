using System.Collections.Generic;
using UnityEngine;

namespace tp
{
    /// <summary>
    /// The chosen table stake. betIndex picks the tier in the lists GameManage.set_bets builds from
    /// the getBoots response, whose shape responcebets and boot_data describe.
    /// </summary>
    public class BetCoin : MonoBehaviour
    {
        public static BetCoin Instance;
        public int betIndex;

        void Awake()
        {
            Instance = this;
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
