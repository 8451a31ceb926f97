/*
 * Shows the current user's name, avatar and coin amount from DataManager whenever enabled; Awake
 * publishes the component as UIManager.Instance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace tp
{
    public class UIManager : MonoBehaviour
    {
        public Text name_txt;
        public Image userImage;
        public Text ServerCoins;
        public Sprite[] avtars;
        public static UIManager Instance;
        // Start is called before the first frame update
        void Awake()
        {
            Instance = this;
        }
        void OnEnable()
        {
            name_txt.text = DataManager.Instance.userName;
            // avtarId is 1-based: id 1 picks avtars[0].
            userImage.sprite=avtars[DataManager.Instance.avtarId-1];
            ServerCoins.text = DataManager.Instance.amount.ToString();
        }
    }
}
