using UnityEngine;

namespace casino_roulette
{
    public class NumberTrigger : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            
        }
        void OnTriggerStay(Collider other)
        {
        }

        public void ShowNumber()
        {
        }

        /// <summary>
        /// Ends the spin view by calling spinWinButton(2) on the first TableScreenManager found in
        /// the scene.
        /// </summary>
        public void CloseSpinActivity()
        {
            FindObjectOfType<TableScreenManager>().spinWinButton(2);
        }
    }
}
