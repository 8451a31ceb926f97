/*
 * Forces landscape orientation, waits 1.5 seconds, then loads the Home_screen_casino scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace casino_roulette{ 
public class SlpashScrrenScript : MonoBehaviour
{




    // Start is called before the first frame update
    void Start()
    {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            StartCoroutine(ChangeScene());
    }
        /// <summary>
        /// The scene loads only after the wait, and orientation is set again after the load is
        /// requested.
        /// </summary>
        IEnumerator ChangeScene()
        {
            yield return new WaitForSeconds(1.5f);
            SceneManager.LoadScene("Home_screen_casino");
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
}
}
