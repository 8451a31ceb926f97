/*
 * Switches between two store tabs. Every image gets ButtonBg[0], the tapped index gets
 * ButtonBg[1], and the header reads "GOLD STORE" for index 0 and "GEM STORE" otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ludo2
{
[System.Serializable]
public class ButtonManager
    {
        public Text HeaderText;
        public Sprite[] ButtonBg;
        public Image[] ButtonImages;
        public void OnClickChangeButtonBg(int INdex)
        {
            for (int i = 0; i < ButtonImages.Length; i++)
            {
                ButtonImages[i].sprite = ButtonBg[0];
            }
            HeaderText.text = ((INdex == 0) ? "GOLD STORE" : "GEM STORE");
            ButtonImages[INdex].sprite = ButtonBg[1];
        }
}
}
