using UnityEngine;

namespace Ludo2
{
    /// <summary>
    /// The tournament screen's answer to the back key: back to the main menu.
    /// </summary>
    public class TournamentManager : MonoBehaviour
    {
        public static TournamentManager instance;

        private void Awake()
        {
            instance = this;
        }

        private void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        public void OnClickOnBackButton()
        {
            MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);
        }
    }
}
