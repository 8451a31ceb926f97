/*
 * Drives a three-step tournament menu in which one panel is visible at a time. Start shows the
 * level panel, tapping a level shows the tournament list, and tapping a tournament shows its
 * details. Each tap plays the click sound before the panels switch.
 */
using UnityEngine;
namespace Ludo2
{
    public class TournamentScript : MonoBehaviour
    {
        //Screen variables
        public GameObject TournamentLevelScreen, TournamentListScreen,TournamentDetailsScreen;
        private void Start()
        {
            ShowTournamentLevel();
        }
        /// <summary>
        /// Only "close" is handled, and it returns to the main menu; any other name logs an error
        /// after the click sound has already played.
        /// </summary>
        public void OnClickOnButton(string eventName)
        {
            //Playing button sound
            SoundManager.instance.PlaySound(Sounds.Click);
            if (eventName == "close")
            {
                MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
            }
            else
            {
                Debug.LogError("Unhandled event found " + eventName);
            }
        }
        /// <summary>
        /// Called at the start of each Show method so that exactly one of the three panels ends up
        /// active.
        /// </summary>
        void ClosedAllScreen()
        {
            TournamentLevelScreen.SetActive(false);
            TournamentListScreen.SetActive(false);
            TournamentDetailsScreen.SetActive(false);
        }
        public void clickOnLevel(int number)
        {
            SoundManager.instance.PlaySound(Sounds.Click);
            ShowTournamentList();
        }
        public void clickOnTournament()
        {
            SoundManager.instance.PlaySound(Sounds.Click);
            ShowTournamentDetails();
        }
        void ShowTournamentLevel()
        {
            ClosedAllScreen();
            TournamentLevelScreen.SetActive(true);
        }
        void ShowTournamentList()
        {
            ClosedAllScreen();
            TournamentListScreen.SetActive(true);
        }
        void ShowTournamentDetails()
        {
            ClosedAllScreen();
            TournamentDetailsScreen.SetActive(true);
        }
    }
}
