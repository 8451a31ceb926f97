/*
 * Shows the player's name and coin balance from DataManager each time the object is enabled, and
 * exposes the last awakened instance through Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace casino_roulette
{
    public class UIManager : MonoBehaviour
    {
        public Text name_txt;
        public Image userImage;
        public Text ServerCoins;

        //Avatar-------------------
        public Sprite[] avtars;

        public static UIManager Instance;
        private void Awake()
        {
            Instance = this;
        }
        private void OnEnable()
        {
            name_txt.text = DataManager.Instance.userName;
            ServerCoins.text = DataManager.Instance.amount.ToString();
        }

    }
}
