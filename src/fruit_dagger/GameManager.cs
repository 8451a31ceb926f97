/*
 * Runs one match scene. Start reads the PlayMode preference written by the menu, picks a GameMode
 * and asks the UiManager on the same object to lay out that mode. Update then drives the chosen
 * mode each frame, either counting down the arcade and split-screen timers or speeding up classic
 * play through Time.timeScale, but only after StartGame has set GameStarted. Scene objects report
 * events through the static instance with FruitDroped, FruitSmashed and BombHit. These change the
 * per-player counters, push them to the UI and, when a mode's rule is met, call GameIsOver.
 * GameIsOver restores normal time, clears GameStarted and hands off to the UI.
 */
using UnityEngine;

namespace fruit_dagger
{
    public class GameManager : MonoBehaviour {
        /// <summary>
        /// Set in Awake; with more than one GameManager loaded, the last one to wake wins.
        /// </summary>
        public static GameManager instance;

        public GameMode gameMode;

        public  bool GameOver;
        public bool GameStarted;

        /// <summary>
        /// Seconds left in an arcade round, reset to 60 in Start and counted down in real time by
        /// Update.
        /// </summary>
        public float ArcadeTime;
        public FroutSpawner[] Spawners;

        public CameraShake P1_Camerashaker;
        public CameraShake P2_Camerashaker;

        private UiManager UIM;

        /// <summary>
        /// Player 1's dropped-fruit count; only Classic turns it into lives lost.
        /// </summary>
        public int Droped;
        public int DropedPlayer2;
        /// <summary>
        /// Player 1's score, raised by one per smashed fruit and cut by bombs outside the classic
        /// modes.
        /// </summary>
        public int Smashed;
        public int SmashedPlayer2;

        private void Awake()
        {
            instance = this;
        }

        private void Start()
        {
            Time.timeScale = 1;
            GameOver = false;
            GameStarted = false;
            ArcadeTime = 60f;// Arcade time
            // UiManager must sit on the same GameObject, because the mode setups below and every
            // Update branch call it.
            UIM = GetComponent<UiManager>();
            // 1 is arcade, 2 classic, 3 split screen, 4 classic multiplayer and 5 the tournament,
            // which plays classic multiplayer. Any other value, including 0 when the key is unset,
            // runs no setup and leaves gameMode at its serialized value.
            if (PlayerPrefs.GetInt("PlayMode") == 1)
                PlayArcade();
            else if (PlayerPrefs.GetInt("PlayMode") == 2)
                PlayClassic();
            else if (PlayerPrefs.GetInt("PlayMode") == 4 || PlayerPrefs.GetInt("PlayMode") == 5)
            {
                Debug.LogError("play multiplayer");
                PlayClassicMultiplayer();
            }
            else if (PlayerPrefs.GetInt("PlayMode") == 3)
                PlayMultiplayer();
        }
        public enum GameMode
        {
            Arcade, Classic, MultiplayerSplitScreen,ClassicMultiplayer
        }
        private void Update()
        {
            // If PlayMode held no recognised value, this runs whatever mode was serialized on the
            // component.
            switch (gameMode)
            {
                case GameMode.Arcade:
                    if (GameStarted && !GameOver&&!UIM.Paused)
                    {
                        if (ArcadeTime <= 0)
                        {
                            // Clamping to zero keeps the UI from showing a negative time, and
                            // GameIsOver sets GameOver, so this branch runs only once.
                            ArcadeTime = 0;
                            GameIsOver();
                        }
                        else
                        {
                            // Counts down with unscaled time, so the 60 s round lasts 60 real
                            // seconds even though timeScale is raised to 1.5 below.
                            ArcadeTime -= Time.unscaledDeltaTime;
                            UIM.UpdateTime(ArcadeTime);
                            // Each frame, every spawner's SpawnRate shrinks by the scaled frame
                            // time times 0.01. At timeScale 1.5 that is 0.015 per real second, or
                            // about 0.9 over a full 60 s round. timeScale is raised only inside
                            // this loop, so an empty Spawners array leaves it at 1.
                            foreach (var spawner in Spawners)
                            {
                                if (!UIM.Paused)
                                {
                                    //speed per sec increase
                                    spawner.SpawnRate -= (Time.deltaTime * 0.01f);
                                    Time.timeScale = 1.5f;
                                }
                            }
                        }
                    }
                    break;
                case GameMode.Classic:
                    // While the match runs, the speed-up is unbounded, +0.01 per real second.
                    // Starting from 1, timeScale reaches 2 after 100 s.
                    if (GameStarted && !GameOver && !UIM.Paused)
                        Time.timeScale += Time.unscaledDeltaTime *0.01f;
                    break;
                case GameMode.ClassicMultiplayer:
                    if (GameStarted && !GameOver && !UIM.Paused)
                        Time.timeScale += Time.unscaledDeltaTime * 0.01f;
                    break;
                case GameMode.MultiplayerSplitScreen:
                    if (GameStarted && !GameOver)
                    {
                        // This timer uses scaled time and does not check UIM.Paused, so it runs at
                        // whatever timeScale is set; MultiplayerTime starts at 90 and Start does
                        // not reset it.
                        if (MultiplayerTime <= 0)
                        {
                            MultiplayerTime = 0;
                            GameIsOver();
                        }
                        else
                        {
                            MultiplayerTime -= Time.deltaTime;
                            UIM.UpdateTime(MultiplayerTime);
                        }
                    }
                    break;
            }
        }
        #region PlayingModes
        void PlayArcade()
        {
            gameMode = GameMode.Arcade;
            UIM.ArcadeSetup();
        }
        void PlayClassic()
        {
            gameMode = GameMode.Classic;
            UIM.ClassicSetup();
        }
        void PlayClassicMultiplayer()
        {
            gameMode = GameMode.ClassicMultiplayer;
            UIM.ClassicMultiplayerSetup();
        }
        void PlayMultiplayer()
        {
            // Split screen makes no UI setup call; it only switches the branch that Update runs.
            gameMode = GameMode.MultiplayerSplitScreen;
        }
        #endregion

        public void FruitDroped()
        {
            Droped++;
            // Only Classic counts lives. Drops one and two just update the lives display, and the
            // third ends the game before SubtractLife(3) still runs.
            if(gameMode==GameMode.Classic)
            {
                if(Droped>=3)
                {
                    GameIsOver();
                }
                UIM.SubtractLife(Droped);
            }
           
        }
        public void FruitDropedp2()
        {
            // Player 2's drops are counted, but no mode acts on them in this class.
            DropedPlayer2++;
        }
        public void FruitSmashed()
        {
            // Passes 0 as the second updatescore argument, while BombHit's game-ending path passes
            // 1.
            Smashed++;
            Debug.LogError("fruit smashed calling");
            // Only an online match (PlayMode 4 or 5) keeps a SocketController.
            if (SocketController.instance != null)
                SocketController.instance.updatescore(Smashed, 0);
        }
        public void FruitSmashedPlayer2()
        {
            SmashedPlayer2++;
        }
        /// <summary>
        /// Player is expected to be 1 or 2, and any other value does nothing. Player 1's outcome
        /// depends on the mode, while player 2 takes the score penalty in every mode.
        /// </summary>
        public void BombHit(int Player)
        {
            if (Player == 1)
            {
                P1_Camerashaker.ShakeCamera();
                if (gameMode == GameMode.Classic||gameMode==GameMode.ClassicMultiplayer)
                {
                    // Reports the current score with a 1 flag before the bomb ends a classic
                    // match.
                    if (SocketController.instance != null)
                        SocketController.instance.updatescore(Smashed, 1);
                    GameIsOver();
                }
                else if (gameMode == GameMode.Arcade || gameMode == GameMode.MultiplayerSplitScreen)
                {
                    // A bomb costs 10 points and the score never goes below zero, so 7 becomes 0
                    // and 25 becomes 15. AddScore receives the new total, not the change.
                    if (Smashed <= 10)
                    {
                        Smashed = 0;
                        UIM.AddScore(Smashed);
                    }
                    else
                    {
                        Smashed -= 10;
                        UIM.AddScore(Smashed);
                    }
                }
                
            }
            else if (Player == 2)
            {
                P2_Camerashaker.ShakeCamera();
                // Applies the same 10-point penalty with the zero floor to player 2's score.
                if (SmashedPlayer2 <= 10)
                {
                    SmashedPlayer2 = 0;
                    UIM.AddScorePlayer2(SmashedPlayer2);
                }
                else
                {
                    SmashedPlayer2 -= 10;
                    UIM.AddScorePlayer2(SmashedPlayer2);
                }
            }
        }
        #region GameAchievment
        void GameIsOver()
        {
            
            // Undoes the Arcade and Classic speed-up so the game-over screen runs at normal speed,
            // and clearing GameStarted stops every Update branch.
            Time.timeScale=1;
            GameOver = true;
            GameStarted = false;
            Debug.Log("GameOver");
            UIM.GameOverFun();
        }
        /// <summary>
        /// Split-screen round length in seconds; it is public, so the scene can override the 90.
        /// </summary>
        public float MultiplayerTime = 90f;
        /// <summary>
        /// Nothing in Update advances until this has been called.
        /// </summary>
        public void StartGame()
        {
            GameStarted = true;
        }
        #endregion
    }

}
