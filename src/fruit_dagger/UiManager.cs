/*
 * Drives the in-game HUD and menus, reading game state from GameManager.instance and writing it
 * into Text objects and panels. Awake publishes the component as UiManager.instance, so other code
 * can push score, time and life changes through AddScore, UpdateTime and SubtractLife, while
 * Update also re-reads both players' smashed counts every frame. Pausing shares the Paused flag
 * with a coroutine that sets Time.timeScale to 0 only after a half-second delay, and Restart and
 * Quit set the time scale back to 1 before changing scene. GameOverFun picks the final message by
 * game mode and keeps the single-player high score in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace fruit_dagger
{
    public class UiManager : MonoBehaviour
    {
        public GameObject PauseMenu;
        public GameObject TimeText;
        public GameObject LivesPane;
        public GameObject NumberOfFruitsText;
        public GameObject StartGamePanel;
        public GameObject GameOverPanel;
        public GameObject Player2NumberOfFruits;
        public Text Player2TimeText;
        public Text StartingText;
        public Text HiscoreText;
        Text RemaningTimeText;
        public bool Paused = false;
        public static UiManager instance;
        public Image[] LivesImages;
        int displayRemaningTime = 0;
        public Text GameOverStatusText;



        /// <summary>
        /// Set in Awake rather than Start, so the instance already exists when other components run
        /// their Start; if several copies wake, the last one wins.
        /// </summary>
        void Awake()
        {
            instance = this;
        }
        void Start()
        {
            if (HiscoreText)
            {
                // PlayerPrefs.GetInt returns 0 when the key has never been saved, so a first run
                // shows a score of 0.
                HiscoreText.text = "HI Score " + PlayerPrefs.GetInt("PlayerHiScore");

            }

            if (StartingText)
            {
                // Needs GameManager.instance to be set before this Start runs; any mode other than
                // Classic or Arcade leaves the starting text as authored.
                if (GameManager.instance.gameMode == GameManager.GameMode.Classic)
                {
                    StartingText.text = "Do not drop fruits, you only got 3 chances. " +
                        "\n <color=#AB9653FF>" + "If you hit a bombs Game is over." + "</color> "
                            + "\n <color=#AB87F8FF>" + "Hit play when you are ready " + "</color> ";

                }

                else if (GameManager.instance.gameMode == GameManager.GameMode.Arcade)
                {
                    StartingText.text = "Arcade , you got 60 seconds. " +
                                      "\n <color=#AB9653FF>" + "If you hit a bombs you will lose points." + "</color> "
                                        + "\n <color=#AB87F8FF>" + "Hit play when you are ready " + "</color> ";

                }
            }

            // Cached here for UpdateTime, so UpdateTime must not be called before Start; TimeText
            // must carry a Text component.
            RemaningTimeText = TimeText.GetComponent<Text>();
        }

        void Update()
        {
            if (NumberOfFruitsText)
            {
                // Runs every frame, so any value written by AddScore is replaced on the next frame
                // by GameManager's own count.
                NumberOfFruitsText.GetComponent<Text>().text = "" + GameManager.instance.Smashed;
            }

            if (Player2NumberOfFruits)
            {
                Player2NumberOfFruits.GetComponent<Text>().text = "" + GameManager.instance.SmashedPlayer2;
            }

        }
        public void Resume()
        {
            PauseUnPause();
        }
        public void Restart()
        {
            // A paused game has timeScale 0, and the reloaded scene would otherwise start frozen.
            Time.timeScale = 1;
            Application.LoadLevel(Application.loadedLevel);
        }

        IEnumerator quit_to_fruitmenu()
        {
            // Destroys the objects behind these four static instances before loading scene index
            // 0.
            Destroy(global::GlobalGameManager.instance.gameObject);
            Destroy(tp.DataManager.Instance.gameObject);
            Destroy(tp.TestSocketIO.Instance.gameObject);
            Destroy(SocketIO_tp.SocketIOComponent.instance.gameObject);
            // WaitForSeconds runs on scaled time, so this only finishes because Quit sets
            // timeScale to 1 before starting the coroutine.
            yield return new WaitForSeconds(0.1f);
            SceneManager.LoadScene(0);
        }
        public void Quit()
        {
            Time.timeScale = 1;
            StartCoroutine(quit_to_fruitmenu());
        }
        public void PauseUnPause()
        {
            // Unpausing is immediate, while pausing shows the menu at once but only stops time
            // after the coroutine's delay.
            if (Paused == true)
            {
                Paused = false;
                Time.timeScale = 1;
                PauseMenu.SetActive(false);
            }
            else
            {
                PauseMenu.SetActive(true);
                StartCoroutine(PauseGame());
            }
        }

        IEnumerator PauseGame()
        {
            yield return new WaitForSeconds(0.5f);
            // Paused is still false during the half-second delay, so a call to PauseUnPause in
            // that window takes the pausing branch again instead of resuming.
            if (Paused == false)
            {
                Paused = true;
                Time.timeScale = 0;
            }
        }
        public void ArcadeSetup()
        {
            TimeText.SetActive(true);
            // Arcade is timed, so the timer is shown and the lives row hidden.
            LivesPane.SetActive(false);
            NumberOfFruitsText.SetActive(true);
        }
        public void ClassicSetup()
        {
            TimeText.SetActive(false);
            LivesPane.SetActive(true);
            NumberOfFruitsText.SetActive(true);

        }
        /// <summary>
        /// Uses the same layout as Arcade: timer on, lives hidden.
        /// </summary>
        public void ClassicMultiplayerSetup()
        {
            TimeText.SetActive(true);
            LivesPane.SetActive(false);
            NumberOfFruitsText.SetActive(true);
        }
        public void AddScore(int x)
        {
            // The next Update overwrites this with GameManager.instance.Smashed.
            NumberOfFruitsText.GetComponent<Text>().text = "" + x;
        }
        public void AddScorePlayer2(int x)
        {
            Player2NumberOfFruits.GetComponent<Text>().text = "" + x;
        }
        public void UpdateTime(float x)
        {
            // The cast truncates toward zero, so 59.8 seconds shows as 59.
            displayRemaningTime = (int)x;
            RemaningTimeText.text = "" + displayRemaningTime;
            if (GameManager.instance.gameMode == GameManager.GameMode.MultiplayerSplitScreen)
            {
                Player2TimeText.text = "" + displayRemaningTime;
            }
        }
        public void SubtractLife(int x)
        {
            // x is the total number of lives lost, not an index: x = 2 blacks out images 0 and 1.
            // Values outside 1 to 3 change nothing, and case 3 needs at least three images in
            // LivesImages.
            switch (x)
            {
                case 1:
                    LivesImages[0].color = new Color(0f, 0f, 0f, 1f);
                    break;
                case 2:
                    LivesImages[0].color = new Color(0f, 0f, 0f, 1f);
                    LivesImages[1].color = new Color(0f, 0f, 0f, 1f);
                    break;
                case 3:
                    LivesImages[0].color = new Color(0f, 0f, 0f, 1f);
                    LivesImages[1].color = new Color(0f, 0f, 0f, 1f);
                    LivesImages[2].color = new Color(0f, 0f, 0f, 1f);
                    break;
            }


        }
        public void StartGame()
        {
            StartGamePanel.SetActive(false);
            GameManager.instance.StartGame();
        }
        public void GameOverFun()
        {
            // Split-screen compares both players and never touches the stored high score.
            if (GameManager.instance.gameMode == GameManager.GameMode.MultiplayerSplitScreen)
            {
                int player1Score = GameManager.instance.Smashed;
                int player2Score = GameManager.instance.SmashedPlayer2;
                if (player1Score > player2Score)
                {
                    GameOverStatusText.text = "Player 1 Wins. " + "\n Player 1 Score : " + player1Score
                    + "\nPlayer 2 Score : " + player2Score;

                }
                else if (player2Score > player1Score)
                {
                    GameOverStatusText.text = "Player 2 Wins. " + "\n Player 2 Score : " + player2Score
                    + "\nPlayer 1 Score : " + player1Score;
                }
                else if (player1Score == player2Score)
                {
                    GameOverStatusText.text = "DRAW " + "\n Both Scores are " + player1Score;
                }
                GameOverPanel.SetActive(true);
            }
            else
            {
                int score = GameManager.instance.Smashed;
                // ClassicMultiplayer shows the score and leaves the saved high score alone.
                if (GameManager.instance.gameMode != GameManager.GameMode.ClassicMultiplayer)
                {
                    // The first finished game always stores its score as the high score, even 0.
                    if (!PlayerPrefs.HasKey("PlayerHiScore"))
                    {
                        PlayerPrefs.SetInt("PlayerHiScore", score);
                        GameOverStatusText.text = "HIGH SCORE!!\n" + (score);
                    }
                    else
                    {
                        int hiScore = PlayerPrefs.GetInt("PlayerHiScore");
                        // Only a strictly higher score replaces the record: 40 against a stored 40
                        // shows "Your Score" with both values.
                        if (score > hiScore)
                        {
                            GameOverStatusText.text = "HIGH SCORE!!\n" + (score);
                            PlayerPrefs.SetInt("PlayerHiScore", score);
                        }
                        else
                            GameOverStatusText.text = "Your Score : " + (score)
                            + "\nHigh Score : " + PlayerPrefs.GetInt("PlayerHiScore");
                    }
                }
                else
                {
                    GameOverStatusText.text = "Your Score : " + (score) + "\n Waiting For Opponent....";
                }
                GameOverPanel.SetActive(true);
            }
        }

    }
}
