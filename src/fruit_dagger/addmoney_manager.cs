using UnityEngine;
using UnityEngine.UI;

namespace fruit_dagger
{
    public class addmoney_manager : MonoBehaviour
    {
        public InputField amount;
        // Start is called before the first frame update
        void Start()
        {
        }
        public void openwebview()
        {
            // Each tap uses a new order number from 1 to 9999998, because Random.Range excludes
            // its int maximum. The amount text is appended exactly as typed.
            Application.OpenURL("http://203.0.113.10/PhpApis/index.php/register/pay/ORDER" + UnityEngine.Random.Range(1, 9999999) + "/" + GlobalGameManager.instance.GetPlayerPersonalDetails().userId + "/" + amount.text);


        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
