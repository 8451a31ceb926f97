/*
 * Fills in the end-of-match screen and records the local player's result in the progress counters.
 * Start resets the socket state if a SocketController exists, then ShowPlayersDetails picks one of
 * three panels by game mode: offline or local, tournament, or any other mode as online. It judges
 * win or loss by whether the first entry of the match's winners list is this player's user id,
 * increments one cell of winMatches and writes the texts into the chosen panel. Only after that
 * does Start call StopGame on the in-game manager. Both button events lead back to the Ludo menu,
 * guarded by a shared button lock.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//This script handles all the operations that may happen on winning screen
namespace Ludo2
{
    public class WinningScreenManager : MonoBehaviour
    {
        /// <summary>
        /// Finishing-order slots used only by the offline panel. Slot i shows the name of
        /// winnersList[i], and a slot is hidden if it lies beyond the list or its player object
        /// can't be found. Each slot needs a child named Name that has a Text component.
        /// </summary>
        public Transform[] playersRecord;
        /// <summary>
        /// Heading and message texts are shared by all three panels and are overwritten in every
        /// branch.
        /// </summary>
        public Text headingText;
        public Text messageText;

        /// <summary>
        /// Each branch of ShowPlayersDetails sets all three panels, so exactly one is active
        /// afterwards. The online panel needs children Profile/Crwon, Profile/Coins,
        /// Profile/Mask/Photo, Profile/Name, Wins/Text and Lose/Text.
        /// </summary>
        public GameObject onlineModeScreen;
        public GameObject offlineModeScreen;

        /// <summary>
        /// The tournament panel needs children Message, Wins/Text and Lose/Text.
        /// </summary>
        public GameObject tournamentModeScreen;


        //called when this gameobject just got enabled
        void Start()
        {
            // The null check lets the screen open when no SocketController instance exists; the
            // state is reset to NULL only when one does.
            if (SocketController.instance != null)
            {
                SocketController.instance.SetSocketState(SocketState.NULL);
            }
            // Results are read before StopGame runs, so the winners' PlayerScript objects are
            // looked up through InGameManager while the game is still running.
            ShowPlayersDetails();
            InGameManager.instance.StopGame();
        }


        //Shows the results of the last match and updates this player's win and lose counters
        void ShowPlayersDetails()
        {
            MatchDetails matchDetails = GlobalGameManager.instance.GetMatchDetails();

            // OFFLINE and LOCAL_PLAYER share the offline panel, TOURNAMENT gets its own, and every
            // other mode falls through to the online panel.
            if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.OFFLINE
                || GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.LOCAL_PLAYER)
            {
                onlineModeScreen.SetActive(false);
                offlineModeScreen.SetActive(true);
                tournamentModeScreen.SetActive(false);

                // A win means this player is first in winnersList; an empty list counts as a loss.
                // The Count check keeps winnersList[0] from throwing on an empty list.
                if (matchDetails.winnersList.Count > 0
                 && matchDetails.winnersList[0] == GlobalGameManager.instance.GetPlayerPersonalDetails().userId)
                {
                    messageText.text = "You win";
                    headingText.text = "Congratulations";
                    // winMatches is indexed by the game mode's enum value and a column: 0 for
                    // normal wins, 1 for quick wins, 2 for normal losses and 3 for quick losses,
                    // matching how the Wins and Lose labels below read it. For example, a quick
                    // win in a mode whose value is 1 increments winMatches[1, 1].
                    if (GlobalGameManager.instance.GetMatchDetails().isQuickMode)
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)
                            GlobalGameManager.instance.GetMatchDetails().gameMode, 1]++;
                    }
                    else
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)
                           GlobalGameManager.instance.GetMatchDetails().gameMode, 0]++;
                    }
                }
                else
                {
                    // The offline panel only increments the loss counter and shows no totals.
                    messageText.text = "You Lose";
                    headingText.text = "Better Luck";
                    if (GlobalGameManager.instance.GetMatchDetails().isQuickMode)
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)
                            GlobalGameManager.instance.GetMatchDetails().gameMode, 3]++;
                    }
                    else
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)
                          GlobalGameManager.instance.GetMatchDetails().gameMode, 2]++;
                    }
                }

                // Every slot is either filled or hidden, so slots from an earlier result don't
                // stay visible.
                for (int i = 0; i < playersRecord.Length; i++)
                {
                    if (i < matchDetails.winnersList.Count)
                    {
                        // A null from GetPlayerObject hides the slot instead of showing it empty.
                        PlayerScript playerObject = InGameManager.instance.GetPlayerObject(matchDetails.winnersList[i]);
                        if (playerObject != null)
                        {
                            playersRecord[i].gameObject.SetActive(true);
                            // Find matches the child name exactly; if it is missing, Find returns
                            // null and the GetComponent call throws.
                            playersRecord[i].Find("Name").GetComponent<Text>().text = playerObject.GetPlayerData().userName;
                        }
                        else
                        {
                            playersRecord[i].gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        playersRecord[i].gameObject.SetActive(false);
                    }

                }
            }

            else if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.TOURNAMENT)
            {
                // Tournament results use the same counters as the other modes, indexed by
                // TOURNAMENT's enum value, and show the updated totals for the current speed,
                // quick or normal.
                offlineModeScreen.SetActive(false);
                tournamentModeScreen.SetActive(true);
                onlineModeScreen.SetActive(false);

                if (matchDetails.winnersList.Count > 0
                    && matchDetails.winnersList[0] == GlobalGameManager.instance.GetPlayerPersonalDetails().userId)
                {
                    headingText.text = "Congratulations!";
                    messageText.text = "You win";
                    tournamentModeScreen.transform.Find("Message").GetComponent<Text>().text = "You won this round. Go ahed in same contest and check status.";
                    if (GlobalGameManager.instance.GetMatchDetails().isQuickMode)
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches
                            [(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 1]++;

                        // string.Concat with a single int argument turns it into text. If
                        // winMatches[m, 1] was 4 before this win, Wins shows 5 and Lose shows the
                        // unchanged quick-loss count.
                        this.tournamentModeScreen.transform.Find("Wins/Text").GetComponent<Text>().text =
                   string.Concat(GlobalGameManager.instance.GetPlayerProgressData().winMatches
                            [(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 1]);
                        this.tournamentModeScreen.transform.Find("Lose/Text").GetComponent<Text>().text =
                  string.Concat(GlobalGameManager.instance.GetPlayerProgressData().winMatches
                           [(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 3]);
                    }
                    else
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)
                          GlobalGameManager.instance.GetMatchDetails().gameMode, 0]++;
                        this.tournamentModeScreen.transform.Find("Wins/Text").GetComponent<Text>().text =
                   string.Concat(GlobalGameManager.instance.GetPlayerProgressData().winMatches
                            [(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 0]);
                        this.tournamentModeScreen.transform.Find("Lose/Text").GetComponent<Text>().text =
                  string.Concat(GlobalGameManager.instance.GetPlayerProgressData().winMatches
                           [(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 2]);
                    }
                }
                else
                {
                    headingText.text = "Better Luck!";
                    messageText.text = "You Lose";
                    tournamentModeScreen.transform.Find("Message").GetComponent<Text>().text = "You lost this round. Better luck in next tournament.";
                    if (GlobalGameManager.instance.GetMatchDetails().isQuickMode)
                    {
                        // On a loss the Wins label still shows the win count for the same speed,
                        // so the labels pair columns 1 and 3 in quick mode and 0 and 2 otherwise.
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)
                            GlobalGameManager.instance.GetMatchDetails().gameMode, 3]++;
                        this.tournamentModeScreen.transform.Find("Wins/Text").GetComponent<Text>().text =
                   string.Concat(GlobalGameManager.instance.GetPlayerProgressData().winMatches
                            [(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 1]);
                        this.tournamentModeScreen.transform.Find("Lose/Text").GetComponent<Text>().text =
                  string.Concat(GlobalGameManager.instance.GetPlayerProgressData().winMatches
                           [(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 3]);
                    }
                    else
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)
                          GlobalGameManager.instance.GetMatchDetails().gameMode, 2]++;
                        this.tournamentModeScreen.transform.Find("Wins/Text").GetComponent<Text>().text =
                   string.Concat(GlobalGameManager.instance.GetPlayerProgressData().winMatches
                            [(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 0]);
                        this.tournamentModeScreen.transform.Find("Lose/Text").GetComponent<Text>().text =
                  string.Concat(GlobalGameManager.instance.GetPlayerProgressData().winMatches
                           [(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 2]);
                    }
                }
            }
            else
            {
                // Any mode not matched above ends up here, including online modes.
                offlineModeScreen.SetActive(false);
                onlineModeScreen.SetActive(true);
                tournamentModeScreen.SetActive(false);
                if (matchDetails.winnersList.Count > 0
                 && matchDetails.winnersList[0] == GlobalGameManager.instance.GetPlayerPersonalDetails().userId)
                {
                    messageText.text = "You win";
                    headingText.text = "Congratulations";
                    // The crown is turned on for a win and off for a loss, so its earlier state on
                    // the panel never carries over.
                    onlineModeScreen.transform.Find("Profile/Crwon").gameObject.SetActive(true);
                    // The coin label shows +winnigAmount on a win and -entryAmount on a loss, not
                    // a net figure. A win of 90 after an entry of 50 shows +90, not +40.
                    onlineModeScreen.transform.Find("Profile/Coins").GetComponent<Text>().text = "+" + GlobalGameManager.instance.GetMatchDetails().winnigAmount;

                    if (GlobalGameManager.instance.GetMatchDetails().isQuickMode)
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches
                            [(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 1]++;
                        this.onlineModeScreen.transform.Find("Wins/Text").GetComponent<Text>().text =
                   string.Concat(GlobalGameManager.instance.GetPlayerProgressData().winMatches
                            [(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 1]);
                        this.onlineModeScreen.transform.Find("Lose/Text").GetComponent<Text>().text =
                  string.Concat(GlobalGameManager.instance.GetPlayerProgressData().winMatches
                           [(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 3]);
                    }
                    else
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)
                          GlobalGameManager.instance.GetMatchDetails().gameMode, 0]++;
                        this.onlineModeScreen.transform.Find("Wins/Text").GetComponent<Text>().text =
                   string.Concat(GlobalGameManager.instance.GetPlayerProgressData().winMatches
                            [(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 0]);
                        this.onlineModeScreen.transform.Find("Lose/Text").GetComponent<Text>().text =
                  string.Concat(GlobalGameManager.instance.GetPlayerProgressData().winMatches
                           [(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 2]);
                    }
                }
                else
                {
                    messageText.text = "You Lose";
                    headingText.text = "Better Luck";
                    onlineModeScreen.transform.Find("Profile/Coins").GetComponent<Text>().text = "-" + GlobalGameManager.instance.GetMatchDetails().entryAmount;
                    onlineModeScreen.transform.Find("Profile/Crwon").gameObject.SetActive(false);

                    if (GlobalGameManager.instance.GetMatchDetails().isQuickMode)
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)
                            GlobalGameManager.instance.GetMatchDetails().gameMode, 3]++;
                        this.onlineModeScreen.transform.Find("Wins/Text").GetComponent<Text>().text =
                   string.Concat(GlobalGameManager.instance.GetPlayerProgressData().winMatches
                            [(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 1]);
                        this.onlineModeScreen.transform.Find("Lose/Text").GetComponent<Text>().text =
                  string.Concat(GlobalGameManager.instance.GetPlayerProgressData().winMatches
                           [(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 3]);
                    }
                    else
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)
                          GlobalGameManager.instance.GetMatchDetails().gameMode, 2]++;
                        this.onlineModeScreen.transform.Find("Wins/Text").GetComponent<Text>().text =
                   string.Concat(GlobalGameManager.instance.GetPlayerProgressData().winMatches
                            [(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 0]);
                        this.onlineModeScreen.transform.Find("Lose/Text").GetComponent<Text>().text =
                  string.Concat(GlobalGameManager.instance.GetPlayerProgressData().winMatches
                           [(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 2]);
                    }

                }
                // Photo and name are set after the win/loss branch, so both outcomes fill them.
                // The sprite comes from the static userProfileSprite, not from the match details.
                onlineModeScreen.transform.Find("Profile/Mask/Photo").GetComponent<Image>().sprite = GlobalGameManager.userProfileSprite;
                onlineModeScreen.transform.Find("Profile/Name").GetComponent<Text>().text = GlobalGameManager.instance.GetPlayerPersonalDetails().userName;

            }
            // Called once at the end for all three modes, after exactly one winMatches cell has
            // changed.
            GlobalGameManager.instance.SetPlayerProgressData(null, true);
        }


        //this function handles button clicks of this screen
        public void OnClickOnButton(string eventName)
        {
            // The click sound plays even when the lock makes the click do nothing.
            SoundManager.instance.PlaySound(Sounds.Click);
            // While InGameUiManager's button lock is set, further clicks return here, so a double
            // tap can't call LoadMainMenu twice.
            if (InGameUiManager.instance.ISButtonLock())
                return;


            // The lock is set before the switch and isn't released in this method. It is set even
            // for an event name that matches no case.
            InGameUiManager.instance.ToggleButtonLock(true);


            switch (eventName)
            {

                // "back" and "home" behave the same and both load the LudoMenu screen.
                case "back":
                    InGameManager.instance.LoadMainMenu(MainMenuScreens.LudoMenu);
                    break;
                case "home":
                    InGameManager.instance.LoadMainMenu(MainMenuScreens.LudoMenu);
                    break;

            }
        }
    }
}
