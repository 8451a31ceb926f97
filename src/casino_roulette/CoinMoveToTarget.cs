using UnityEngine;

namespace casino_roulette
{
    public class CoinMoveToTarget : MonoBehaviour
    {
        private int i;

        // Start is called before the first frame update
        void Start()
        {

        }
        private void OnEnable()
        {
            i = 1;
        }

        private void OnDisable()
        {
            i = 0;
        }

        public void CoinMovetoTargetFun()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // i is set to 1 on enable, so this branch runs once, on the first frame after each
            // enable.
            if (i == 1)
            {
                i = 0;
            }
        }
    }
}
