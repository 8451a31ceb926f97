/*
 * Lets the player type a custom bet: on enable it fetches the allowed minimum and maximum from the
 * server, and SetCoinButton accepts a value only if it is all digits and inside that range, then
 * saves it and closes the table's bet window. Each rejection shows the same range message for 2.5
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace casino_roulette{

    public class SetBetCoin : MonoBehaviour
    {
        public InputField InputValue;
        public Text errorTxt;
        public int maxAmu;
        public int minAmu;


        private void OnEnable()
        {
            StartCoroutine(getBetCoin());
            InputValue.text = "";
        }

        /// <summary>
        /// Until this WWW request finishes, minAmu and maxAmu keep their Inspector values, and they
        /// stay that way if it fails.
        /// </summary>
        IEnumerator getBetCoin()
        {
            WWW www = new WWW(TestSocketIO.instance.MyIP + "/api/minmax");
            yield return www;
            Debug.Log("minmax = " + www.text);
            if (www.error == null)
            {
                Debug.Log("minmax = " + www.text);
                JSONObject json = new JSONObject(www.text);
                 // Reads minValue and maxValue from the JSON reply through the JSONObject helper.
                 minAmu = int.Parse(json.GetField("minValue").ToString());
                 maxAmu = int.Parse(json.GetField("maxValue").ToString());
            }
            else
            {
                errorTxt.text = www.error;
                errorTxt.gameObject.SetActive(true);
                Invoke("HideError",2.5f);

            }
        }
        

        public void SetCoinButton(string bet_amt)
        {
           

            string value = bet_amt;
            if (value!="")
            {
                if (IsNumeric(value))
                {
                    // The range test runs before int.Parse, so a long digit string above maxAmu is
                    // rejected and never reaches the integer parse. Example: with min 10 and max
                    // 500, "600" shows the range message.
                    if (double.Parse(value) >= minAmu && double.Parse(value) <= maxAmu)
                    {
                        PlayerPrefs.SetInt("mybetamount", int.Parse(value));
                        FindObjectOfType<TableScreenManager>().selectBetAMTWin.SetActive(false);
                        // The coin label copies the table's own input field text rather than
                        // bet_amt.
                        FindObjectOfType<TableScreenManager>().coinTxt.text = FindObjectOfType<TableScreenManager>().BetCoinInptTXT.text;
                    }
                    else
                    {
                        errorTxt.text = "Amount Must be between " + minAmu + " to " + maxAmu;
                        errorTxt.gameObject.SetActive(true);
                        Invoke("HideError",2.5f);
                    }
                }
                else
                {
                    errorTxt.text = "Amount Must be between " + minAmu + " to " + maxAmu;
                    errorTxt.gameObject.SetActive(true);
                    Invoke("HideError",2.5f);
                }
            }
            else
            {
                errorTxt.text = "Amount Must be between " + minAmu + " to " + maxAmu;
                errorTxt.gameObject.SetActive(true);
                Invoke("HideError",2.5f);
            }
        }

        public void HideError()
        {
            errorTxt.gameObject.SetActive(false);
        }
        /// <summary>
        /// Digits only, so a minus sign or decimal point fails; an empty string would pass, which
        /// is why SetCoinButton checks for it first.
        /// </summary>
        public bool IsNumeric(string value)
        {
            return value.All(char.IsNumber);
        }
    }
}
