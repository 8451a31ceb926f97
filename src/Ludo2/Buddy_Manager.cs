/*
 * Builds a list of buddy rows under Container from BuddyList, one prefab instance per entry. The
 * two tab buttons both rebuild the same list and differ only in which tab image gets highlighted.
 * Start registers both handlers and then fires the Buddy tab once, so the screen opens with that
 * tab selected and the list filled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Ludo2
{
    [System.Serializable]
    public class ButtonUIManager
    {
        public Text HeaderText;
        public Sprite[] ButtonBg;
        public Image[] ButtonImages;

        /// <summary>
        /// Resets every tab image to ButtonBg[0], then gives only the chosen one ButtonBg[1]; e.g.
        /// INdex 1 highlights the second image. ButtonBg needs at least two sprites, and INdex must
        /// be a valid index into ButtonImages.
        /// </summary>
        public void OnClickChangeButtonBg(int INdex)
        {
            for (int i = 0; i < ButtonImages.Length; i++)
                ButtonImages[i].sprite = ButtonBg[0];

            ButtonImages[INdex].sprite = ButtonBg[1];

        }
    }

    public class BuddyManager : MonoBehaviour
    {
        [SerializeField] public ButtonUIManager _buttonManager = new ButtonUIManager();
        public ButtonUIManager ButtonManager { get { return _buttonManager; } }

        public List<BuddyData> BuddyList;

        public Button FbButton, BuddyButton;

        public GameObject BuddyPrefab;
        public Transform Container;

        private void Start()
        {
            FbButton.onClick.AddListener(() => {

                InitSTore(BuddyList);
                _buttonManager.OnClickChangeButtonBg(0);
            });

            BuddyButton.onClick.AddListener(() => {

                InitSTore(BuddyList);
                _buttonManager.OnClickChangeButtonBg(1);
            });

            // Runs the Buddy tab handler once at startup, so the list is populated and tab 1 is
            // highlighted without a click.
            BuddyButton.onClick.Invoke();
        }

        public void OnClickBackButton()
        {
            MainMenuController.instance.ShowScreen(MainMenuScreens.LudoMenu, null);
        }

        void ClearContainer()
        {

            // Unity's Destroy is deferred to the end of the frame, so childCount stays the same
            // during this loop and each child is visited once.
            for (int i = 0; i < Container.childCount; i++)
                Destroy(Container.GetChild(i).gameObject);
        }

        void InitSTore(List<BuddyData> storeList)
        {
            ClearContainer();

            // Rebuilds from scratch on every call, so switching tabs repeatedly does not stack up
            // duplicate rows.
            for (int i = 0; i < storeList.Count; i++)
            {
                GameObject _gm = Instantiate<GameObject>(BuddyPrefab, Container);
                BuddyData dt = storeList[i];

                // Alternates row backgrounds by index: rows 0, 2, 4 are transparent and rows 1, 3
                // are white.
                _gm.GetComponent<Image>().color = i % 2 == 0 ? Color.clear : Color.white;

                InitiatPrefab(_gm, dt);
            }
        }

        void InitiatPrefab(GameObject gm, BuddyData dt)
        {
            // The prefab must have direct children named "Image", "Button" and "Text"; if one is
            // missing, Find returns null and the GetComponent call throws.
            gm.transform.Find("Image").GetComponent<Image>().sprite = dt.profile;

            gm.transform.Find("Button").GetComponent<Image>().sprite = dt.AddButton;

            gm.transform.Find("Text").GetComponent<Text>().text = dt.name;
        }
    }

    [System.Serializable]
    public class BuddyData
    {
        public string name;
        public Sprite profile;
        public Sprite AddButton;
        public System.Action OnAction;

    }
}
