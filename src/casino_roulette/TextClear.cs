using UnityEngine;

namespace casino_roulette
{
    public class TextClear : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {

        }

        /// <summary>
        /// Clears all five login fields on each enable. Login_Screen_Management.instance must
        /// already be set.
        /// </summary>
        private void OnEnable()
        {
            Login_Screen_Management.instance.name_txt.text = "";
            Login_Screen_Management.instance.email_txt.text = "";
            Login_Screen_Management.instance.mobile_txt.text = "";
            Login_Screen_Management.instance.password_txt.text = "";
            Login_Screen_Management.instance.confirm_txt.text = "";

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
