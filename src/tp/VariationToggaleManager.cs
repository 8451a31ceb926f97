/*
 * Lets the player choose a game variation and view its rules. setActiveFalse disables every
 * toggle, sends selectVariation with the room id and vtype through TestSocketIO.Instance, and then
 * hides the variation canvas one second later through Invoke. information_Btn opens the info
 * window with a sprite chosen by number. closeinfo hides that window again, and playbutoon loads
 * the Table_screen scene asynchronously.
 */
using BestHTTP;
using System.Net.NetworkInformation;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace tp
{
    public class VariationToggaleManager : MonoBehaviour
    {
        public Toggle[] tgl;
        public GameObject VariationCanvas;
        public GameObject informationWin;

        private int cnt;
        private int k;
        /// <summary>
        /// This is the variation sent by setActiveFalse; nothing in this class changes it from
        /// 4xboot.
        /// </summary>
        private string vtype = "4xboot";
        public Image info_text;
        public Sprite[] variation_image;


        public static VariationToggaleManager Instance;

        
        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Disabling all toggles first keeps the player from changing the choice after it has been
        /// sent.
        /// </summary>
        public void setActiveFalse()
        {
            for (int i = 0; i < tgl.Length; i++)
            {
                tgl[i].interactable = false;
            }        

            JSONObject roomData = new JSONObject();
            roomData.AddField("roomId", DataManager.Instance.roomId);
            Debug.LogError(vtype);
            Debug.LogError(DataManager.Instance.roomId);
            roomData.AddField("variationtype", vtype);
            TestSocketIO.Instance.SendData("selectVariation", roomData, "");
            // FalseVariation is invoked by name, so renaming that method would stop the canvas
            // from hiding without any compile error.
            Invoke("FalseVariation", 1);

        }

        /// <summary>
        /// Maps buttons 1 to 6 onto variation_image indexes 0, 1, 2, 0, 3 and 4; any other number
        /// shows index 0. Button 6 needs at least five sprites in the array.
        /// </summary>
        public void information_Btn(int i)
        {
            informationWin.SetActive(true);
            switch (i)
            {
                case 1:
                    info_text.sprite = variation_image[0];
                    break;
                case 2:
                    info_text.sprite = variation_image[1];
                    break;
                case 3:
                    info_text.sprite = variation_image[2];
                    break;
                case 4:
                    info_text.sprite = variation_image[0];
                    break;
                case 5:
                    info_text.sprite = variation_image[3];
                    break;
                case 6:
                    info_text.sprite = variation_image[4];
                    break;
                default:
                    info_text.sprite = variation_image[0];
                    break;
            }

            // Resizes the image to the pixel size of the chosen sprite, since the sprites may
            // differ in size.
            info_text.SetNativeSize();

        }

        public void closeinfo()
        {
            informationWin.SetActive(false);
        }
        public void playbutoon()
        {
            SceneManager.LoadSceneAsync("Table_screen");
        }

        public void FalseVariation()
        {
            VariationCanvas.SetActive(false);
        }
        private void Update()
        {
            
        }
    }
}
