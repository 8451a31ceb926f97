/*
 * Turns a choice among the tgl toggles into a move to the Table_screen scene: all toggles start
 * off, and once any is on they are all locked and the canvas closes one second later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
namespace casino_roulette
{
    public class VariationToggaleManager : MonoBehaviour
    {
        // Start is called before the first frame update
        public Toggle[] tgl;
        public GameObject VariationCanvas;
        private int cnt, k;
        void Start()
        {
            for (int i = 0; i < tgl.Length; i++)
            {
                if (tgl[i].isOn)
                {
                    tgl[i].isOn = false;
                }
            }
        }
        public void setActiveFalse()
        {
            for (int i = 0; i < tgl.Length; i++)
            {
                tgl[i].interactable = false;
            }
            // Update calls this every frame while a toggle is on, queueing several FalseVariation
            // calls; k lets only the first of them load the scene.
            Invoke("FalseVariation", 1);
        }
        public void FalseVariation()
        {
            VariationCanvas.SetActive(false);
            if (k == 0)
            {
                SceneManager.LoadSceneAsync("Table_screen");
                k = 1;
            }
        }
        // Update is called once per frame
        void Update()
        {
            if (cnt == 0)
            {
                for (int i = 0; i < tgl.Length; i++)
                {
                    if (tgl[i].isOn)
                    {
                        setActiveFalse();
                    }
                }
            }
        }
    }
}
