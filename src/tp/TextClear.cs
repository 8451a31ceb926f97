/*
 * Each time this object is enabled, blanks the name, email, mobile, password and confirm text
 * fields on the login screen manager's single instance.
 */
using UnityEngine;

namespace tp
{
    public class TextClear : MonoBehaviour
    {
        private void OnEnable()
        {
            Login_Screen_Management.instance.name_txt.text = "";
            Login_Screen_Management.instance.email_txt.text = "";
            Login_Screen_Management.instance.mobile_txt.text = "";
            Login_Screen_Management.instance.password_txt.text = "";
            Login_Screen_Management.instance.confirm_txt.text = "";
        }
    }
}
