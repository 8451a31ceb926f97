using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace casino_roulette
{
    public class PrivateTabel : MonoBehaviour
    {
        public GameObject Create_Room_win, Enter_room_win;
        public Text roomCode_txt;
        public InputField roomCode_Input;

        // Start is called before the first frame update
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            
        }

        /// <summary>
        /// Button codes: 1 and 2 open and close the create window, 3 and 4 open and close the join
        /// window, 5 and 7 load scene 1, and 6 shares the invite.
        /// </summary>
        public void PrivateRoom_Buttons(int i)
        {
            if (i == 1)
            {
                Create_Room_win.SetActive(true);
                // The int max is exclusive, so codes run from 10000001 to 99999999, always 8
                // digits, which matches the length check for joining.
                roomCode_txt.text = (Random.RandomRange(10000001, 100000000)).ToString();
            }
            if (i== 2)
            {
                Create_Room_win.SetActive(false);
            }
            if(i==3)
            {
                Enter_room_win.SetActive(true);
            }
            if (i == 4)
            {
                Enter_room_win.SetActive(false);
            }
            if (i == 5)
            {
                // Loads the scene at build index 1; the build order must keep the table scene
                // there.
                SceneManager.LoadSceneAsync(1);

            }
            if (i == 6)
            {
                StartCoroutine(ShareTextInAnroid());
            }
            if (i == 7)
            {
                // Only the code's length is checked here.
                if(roomCode_Input.text.Length == 8)
                {
                    SceneManager.LoadSceneAsync(1);
                }
                else
                {
                    Debug.Log("Enter room code");
                }
            }
                 
        }

        /// <summary>
        /// Opens the Android share chooser with the room code in the text. In the editor nothing is
        /// shared.
        /// </summary>
        public IEnumerator ShareTextInAnroid()
        {
            string shareMessage = "I challenge you to beat my coins in Casion game";
            string shareMessage1 = "\n This is Room Code = " + roomCode_txt.text + "\n Get the Casino Game from the link below. \nDownload now:)\n\nhttps://play.google.com/store/apps/details?id=com.example.wheelgame";

            if (!Application.isEditor)
            {
                //Instantiate the class Intent from the android package Intent 
                AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

                //Instantiate the object Intent 
                AndroidJavaObject intentObject =
                    new AndroidJavaObject("android.content.Intent");

                //call setAction from the intentObject and pass the SEND Instance
                intentObject.Call<AndroidJavaObject>(
                    "setAction",
                    intentClass.GetStatic<string>("ACTION_SEND"));

                //Set the Type of the Content we want to Pass
                intentObject.Call<AndroidJavaObject>(
                    "setType",
                    "text/plain");

                //Add Subject To the Intent
                intentObject.Call<AndroidJavaObject>(
                    "putExtra",
                    intentClass.GetStatic<string>("EXTRA_SUBJECT"),
                    shareMessage);

                //Add the Text To the Intent
                intentObject.Call<AndroidJavaObject>(
                    "putExtra",
                    intentClass.GetStatic<string>("EXTRA_TEXT"),
                    shareMessage1);

                //Java Class Instance For Activity
                AndroidJavaObject unityActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer")
                    .GetStatic<AndroidJavaObject>("currentActivity");

                //Call CreateChooser Method From Intent Class and Pass 
                //in The intentObject and Message as parameters
                //The CreateChooser Method Creates a app Chooser with the Message tittle
                AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>(
                    "createChooser",
                    intentObject, "Share your high score");

                //Start The Activity By passing the Current Activity (Which is got from unityActivity)
                //and pass it into the activity as a parameter and it 
                //will start the activity from Unity
                unityActivity.Call("startActivity", jChooser);
            }
            // The method yields so it can run through StartCoroutine; all its work finishes in the
            // first step.
            yield return null;
        }
    }
}
