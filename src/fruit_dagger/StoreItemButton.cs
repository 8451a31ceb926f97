/*
 * Drives one store button for a trail or item, chosen by itemType. On start it attaches a single
 * click handler based on whether the item's unlock key exists in PlayerPrefs. Locked items get a
 * handler that sets the label to BUY, and unlocked trails get one that records the trail in
 * SelectedTrail. Unlocked non-trail items are labelled Unlocked once. Every frame the trail status
 * methods rewrite the label from PlayerPrefs, so trail labels follow selection changes made by
 * other buttons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace fruit_dagger
{
    public class StoreItemButton : MonoBehaviour
    {
        /// <summary>
        /// The first three values are trails, which have a selectable state; the other three only
        /// show a buy or unlocked label.
        /// </summary>
        public enum ItemType{ WhiteTrail,RedTrail,BlueTrail,WaterMillon,Coconut,RedPepperPointer}

        public Text ButtonText;

        public ItemType itemType;

        private Button thisbutton;
        // Start is called before the first frame update
        void Start()
        {
            thisbutton = GetComponent<Button>();

            // The listener is chosen once here, so an item unlocked later keeps its original
            // handler until a new instance runs Start.
            UpdateButtonListner();
        }

        // Update is called once per frame
        void Update()
        {
            // Each method checks itemType itself, so only the one matching this button changes the
            // label and the others return at once.
            UpdateRedTrailButtonStatus();
            UpdateBlueTrailButtonStatus();
            UpdateWhiteTrailButtonStatus();
        }

        private void UpdateButtonListner()
        {
            switch (itemType)
            {
                case ItemType.WhiteTrail:
                    thisbutton.onClick.AddListener(SetListner_Select_WhiteTrail);
                    break;
                // Unlock is tested only by whether the key exists, so any stored value, even 0,
                // counts as bought.
                case ItemType.RedTrail:
                    {
                        //if red trail not buyed
                        if (!PlayerPrefs.HasKey("RedTrail-Unlocked"))
                        {
                            //set to buy
                            thisbutton.onClick.AddListener(SetRedTrail_BuyListner);
                        }
                        else
                        {
                            //set to select or selected
                            thisbutton.onClick.AddListener(SetListner_Select_RedTrail);
                        }
                    }
                    break;
                case ItemType.BlueTrail:
                    {
                        if (!PlayerPrefs.HasKey("BlueTrail-Unlocked"))
                        {
                            thisbutton.onClick.AddListener(SetBule_BuyListner);
                        }
                        else
                        {
                            thisbutton.onClick.AddListener(SetListner_Select_BlueTrail);
                        }
                    }
                    break;
                // For non-trail items the unlocked branch sets the label directly instead of
                // adding a listener, so clicking an unlocked item does nothing.
                case ItemType.WaterMillon:
                    {
                        if(!PlayerPrefs.HasKey("WaterMillion-Unlocked"))
                        {
                            thisbutton.onClick.AddListener(SetWatermillion_BuyListner);
                        }
                        else
                        {
                            SetListner_Unlock_WaterMilltionTrail();
                        }
                    }
                    break;
                case ItemType.Coconut:
                    {
                        if(!PlayerPrefs.HasKey("Coconut-Unlocked"))
                        {
                            thisbutton.onClick.AddListener(Coconut_BuyListner);
                        }
                        else
                        {
                            SetListner_Unlock_Coconut();
                        }
                    }
                    break;
                case ItemType.RedPepperPointer:
                    {
                        if (!PlayerPrefs.HasKey("RedPepperPointed-Unlocked"))
                        {
                            thisbutton.onClick.AddListener(RedPepperPointed_BuyListner);
                        }
                        else
                        {
                            SetListner_Unlock_RedPepperPointed();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Buy handlers only set the label; this class performs no purchase and writes no unlock
        /// key.
        /// </summary>
        private void SetRedTrail_BuyListner()
        {
            ButtonText.text = "BUY";
        }

        private void SetBule_BuyListner()
        {
            ButtonText.text = "BUY";
        }

        private void SetWatermillion_BuyListner()
        {
            ButtonText.text = "BUY";
        }

        private void Coconut_BuyListner()
        {
            ButtonText.text = "BUY";
        }

        private void RedPepperPointed_BuyListner()
        {
            ButtonText.text = "BUY";
        }


        //*****************************select - Listner*****************//

        private void SetListner_Select_WhiteTrail()
        {
            // SelectedTrail stores 1 for white, 2 for red and 3 for blue, and the per-frame status
            // methods compare against the same numbers.
            if(itemType ==ItemType.WhiteTrail)
            {
                PlayerPrefs.SetInt("SelectedTrail", 1);
            }
        }

        private void SetListner_Select_RedTrail()
        {
            if (itemType == ItemType.RedTrail)
            {
                PlayerPrefs.SetInt("SelectedTrail", 2);
            }
        }

        private void SetListner_Select_BlueTrail()
        {
            if (itemType == ItemType.BlueTrail)
            {
                PlayerPrefs.SetInt("SelectedTrail", 3);
            }
        }

        //**********SetListner__ Unlock ************//

        private void SetListner_Unlock_WaterMilltionTrail()
        {
            // The Unlocked label stays in place because Update only rewrites labels on trail
            // buttons.
            ButtonText.text = "Unlocked";
        }

        private void SetListner_Unlock_Coconut()
        {
            ButtonText.text = "Unlocked";
        }

        private void SetListner_Unlock_RedPepperPointed()
        {
            ButtonText.text = "Unlocked";
        }


        //*********************************************//


        private void UpdateRedTrailButtonStatus()
        {
            // The locked check comes first, so a red trail still reads BUY when SelectedTrail is 2
            // but the unlock key is missing.
            if (itemType == ItemType.RedTrail)
            {
                if (!PlayerPrefs.HasKey("RedTrail-Unlocked"))
                {
                    ButtonText.text = "BUY";
                }
                else if (PlayerPrefs.GetInt("SelectedTrail") == 2)
                {
                    ButtonText.text = "Selected";
                }
                else
                {
                    ButtonText.text = "Select";
                }
            }
        }

        private void UpdateBlueTrailButtonStatus()
        {
            if (itemType == ItemType.BlueTrail)
            {
                if (!PlayerPrefs.HasKey("BlueTrail-Unlocked"))
                {
                    ButtonText.text = "BUY";
                }
                else if (PlayerPrefs.GetInt("SelectedTrail") == 3)
                {
                    ButtonText.text = "Selected";
                }
                else
                {
                    ButtonText.text = "Select";
                }
            }
        }

        private void UpdateWhiteTrailButtonStatus()
        {
            if (itemType == ItemType.WhiteTrail)
            {
                // White has no unlock key and can always be selected. GetInt returns 0 when
                // SelectedTrail is absent, so on a fresh install no trail shows Selected, white
                // included.
                if (PlayerPrefs.GetInt("SelectedTrail") == 1)
                {
                    ButtonText.text = "Selected";
                }
                else
                {
                    ButtonText.text = "Select";
                }
            }
        }
    }
}
