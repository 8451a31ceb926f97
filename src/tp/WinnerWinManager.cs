/*
 * Closes the winner window by loading the Home_screen scene asynchronously; the other methods
 * contain no statements.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace tp
{
    public class WinnerWinManager : MonoBehaviour
    {
        void Start()
        {
            
        }

        void Update()
        {
            
        }

        public void Share()
        {
        }

        public void ExitWinnerWin()
        {
            SceneManager.LoadSceneAsync("Home_screen");
        }
    }
}
