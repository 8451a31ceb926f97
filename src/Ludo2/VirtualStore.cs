/*
 * Builds the store list for one of two tabs, gold or gems, with one row per StoreData entry, each
 * row made from StorePrefab inside Container. Each tab button clears the container, rebuilds it
 * from its list and highlights its tab through ButtonManager (0 for gold, 1 for gems). Start wires
 * both tabs and then fires the gold one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Ludo2
{
    [System.Serializable]
    public class StoreData
    {
        public string amount;
        public System.Action OnAction;
        public Sprite Asset;
        public Sprite ButtonAsset;
    }

    public class VirtualStore : MonoBehaviour
    {
        [SerializeField]
        public List<StoreData> GoldStoreData;
        [SerializeField]
        public List<StoreData> GemeStoreData;
        public Button GemSToreButton;
        public Button GoldStoreButton;
        [SerializeField]
        public ButtonManager _buttonManager = new ButtonManager();
        public GameObject StorePrefab;
        public Transform Container;
        public ButtonManager ButtonManager => _buttonManager;
        // Start is called before the first frame update
        void Start()
        {
            GemSToreButton.onClick.AddListener(() =>
            {
                InitSTore(GemeStoreData);
                _buttonManager.OnClickChangeButtonBg(1);
            });
            GoldStoreButton.onClick.AddListener(() =>
            {
                InitSTore(GoldStoreData);
                _buttonManager.OnClickChangeButtonBg(0);
            });
            // Invoking the listener directly makes the gold list and its tab highlight appear on
            // open, without a click.
            GoldStoreButton.onClick.Invoke();
        }
        public void OnClickBackButton()
        {
            MainMenuController.instance.ShowScreen(MainMenuScreens.LudoMenu);
        }
        void ClearContainer()
        {
            for (int i = 0; i < Container.childCount; i++)
            {
                // Destroy takes effect at the end of the frame, so childCount stays fixed during
                // this loop and every old row is reached.
                Destroy(Container.GetChild(i).gameObject);
            }
        }
        void InitSTore(List<StoreData> storeList)
        {
            ClearContainer();
            for (int i = 0; i < storeList.Count; i++)
            {
                var obj = Instantiate(StorePrefab, Container);
                var data = storeList[i];
                // Row backgrounds alternate: index 0 is clear, 1 is white, 2 is clear, and so on.
                obj.GetComponent<Image>().color = i % 2 == 0 ? Color.clear : Color.white;
                InitiatPrefab(obj, data);
            }
        }

        void InitiatPrefab(GameObject gm, StoreData dt)
        {
            // The prefab needs direct children named Image, Button and Text, because
            // Transform.Find returns null for a missing name.
            gm.transform.Find("Image").GetComponent<Image>().sprite = dt.Asset;
            gm.transform.Find("Button").GetComponent<Image>().sprite = dt.ButtonAsset;
            gm.transform.Find("Text").GetComponent<Text>().text = dt.amount;
        }
    }
}
