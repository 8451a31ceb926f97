/*
 * Holds an Inspector-set URL and a status label, with no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace casino_roulette
{
    public class SampleWebView : MonoBehaviour
    {
        public string Url;
        public Text status;
    }
}
