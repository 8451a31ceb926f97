/*
 * Fills the end-of-match screen and records the result in the player's progress. Start sets the
 * socket state to NULL, builds the results, then stops the game. TOURNAMENT shows only a text
 * message when the local player won. Every other mode lists ranked rows built by SpawnWinner
 * through the inherited SpawnElement: winners first, then the remaining players as losers. Each
 * path increments exactly one counter in winMatches[mode, column]. Column 0 is a normal win, 1 a
 * quick-mode win, 2 a normal loss and 3 a quick-mode loss. A win means the local user id is the
 * first entry of winnersList. The progress is then passed to SetPlayerProgressData.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ludo2
{
    public class WinnerScreenManager : ScrollViewSpawner
    {
        public Sprite[] rankSprites;
        public GameObject ScrollViewGameObject;
        public Text MessageToShow;
        public Sprite winner_profilebg_orange;
        public Sprite winner_profilebg_yellow;
        void Start()
        {
            if (SocketController.instance != null)
            {
                SocketController.instance.SetSocketState(SocketState.NULL);
            }
            ShowPlayersDetails();
            InGameManager.instance.StopGame();
        }
        /// <summary>
        /// The click sound plays even when the lock is held, but the lock blocks repeated handling.
        /// "back" and "home" both return to the Ludo menu; any other name only sets the lock.
        /// </summary>
        public void OnClickOnButton(string eventName)
        {
            SoundManager.instance.PlaySound(Sounds.Click);
            if (InGameUiManager.instance.ISButtonLock())
            {
                return;
            }
            InGameUiManager.instance.ToggleButtonLock(true);
            switch (eventName)
            {
                case "back":
                case "home":
                    InGameManager.instance.LoadMainMenu(MainMenuScreens.LudoMenu);
                    break;
            }
        }
        void ShowPlayersDetails()
        {
            MatchDetails matchDetail = GlobalGameManager.instance.GetMatchDetails();
            if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.SINGLE)
            {
                ScrollViewGameObject.SetActive(true);
                MessageToShow.transform.gameObject.SetActive(false);
                SpawnWinner(matchDetail);
                // Counts as a win only if the local user is first in winnersList; an empty list
                // counts as a loss.
                if (matchDetail.winnersList.Count > 0 && matchDetail.winnersList[0] == GlobalGameManager.instance.GetPlayerPersonalDetails().userId)
                {
                    if (GlobalGameManager.instance.GetMatchDetails().isQuickMode)
                    {
                        // Column 1 is a quick-mode win and column 0 a normal win; the row is the
                        // numeric value of gameMode.
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 1]++;
                    }
                    else
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 0]++;
                    }
                }
                else
                {
                    if (GlobalGameManager.instance.GetMatchDetails().isQuickMode)
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 3]++;
                    }
                    else
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 2]++;
                    }
                }
            }
            else if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.TOURNAMENT)
            {
                if (matchDetail.winnersList.Count > 0 && matchDetail.winnersList[0] == GlobalGameManager.instance.GetPlayerPersonalDetails().userId)
                {
                    ScrollViewGameObject.SetActive(false);
                    MessageToShow.transform.gameObject.SetActive(true);
                    MessageToShow.text = "You won this round. Go ahead in same contest and check status.";

                    if (GlobalGameManager.instance.GetMatchDetails().isQuickMode)
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 1]++;
                    }
                    else
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 0]++;
                    }

                }
                else
                {
                    MessageToShow.text = "You lost this round. Better luck in next tournament.";
                    if (GlobalGameManager.instance.GetMatchDetails().isQuickMode)
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 3]++;
                    }
                    else
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 2]++;
                    }
                }
            }
            else
            {
                ScrollViewGameObject.SetActive(true);
                MessageToShow.transform.gameObject.SetActive(false);
                SpawnWinner(matchDetail);
                if (matchDetail.winnersList.Count > 0 && matchDetail.winnersList[0] == GlobalGameManager.instance.GetPlayerPersonalDetails().userId)
                {
                    if (GlobalGameManager.instance.GetMatchDetails().isQuickMode)
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 1]++;
                    }
                    else
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 0]++;
                    }
                }
                else
                {
                    if (GlobalGameManager.instance.GetMatchDetails().isQuickMode)
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 3]++;
                    }
                    else
                    {
                        GlobalGameManager.instance.GetPlayerProgressData().winMatches[(int)GlobalGameManager.instance.GetMatchDetails().gameMode, 2]++;
                    }
                }
            }
            // Called once after exactly one counter has been incremented on every path.
            GlobalGameManager.instance.SetPlayerProgressData(null, true);
        }
        /// <summary>
        /// Returns true when a row for the local user was spawned, in either the winners loop or
        /// the losers loop.
        /// </summary>
        bool SpawnWinner(MatchDetails matchData)
        {
            bool isWon = false;
            for (int i = 0; i < matchData.winnersList.Count; i++)
            {
                PlayerScript playerObj = InGameManager.instance.GetPlayerObject(matchData.winnersList[i]);
                // A winner with no PlayerScript gets no row, but i still advances, so each rank
                // sprite stays tied to the position in winnersList.
                if (playerObj != null)
                {
                    GameObject obj = SpawnElement();
                    // Only the top winner's row gets the orange background and the winning amount.
                    if (i == 0)
                    {
                        obj.GetComponent<Image>().sprite = winner_profilebg_orange;
                    }
                    obj.transform.Find("Name").GetComponent<Text>().text = playerObj.GetPlayerData().userName;

                    // rankSprites must have at least as many entries as winnersList, plus one for
                    // each non-winner shown below.
                    obj.transform.Find("Crwon/Image").GetComponent<Image>().sprite = rankSprites[i];
                    if (i == 0)
                    {

                        obj.transform.Find("Coins").GetComponent<Text>().text = GlobalGameManager.instance.GetMatchDetails().winnigAmount ?? "";
                        if (matchData.winnersList[i] == GlobalGameManager.instance.GetPlayerPersonalDetails().userId)
                        {
                            isWon = true;
                            obj.transform.Find("Profile/Mask/Photo").GetComponent<Image>().sprite = GlobalGameManager.userProfileSprite;
                        }
                        else
                        {
                            obj.transform.Find("Profile/Mask/Photo").GetComponent<Image>().sprite = playerObj.GteProfileSprite();
                        }
                    }
                    else
                    {
                        // Rows for lower-placed winners hide the coin icon, the coin text and the
                        // row background.
                        obj.transform.Find("CoinIcon").gameObject.SetActive(false);
                        obj.transform.Find("Coins").gameObject.SetActive(false);
                        obj.GetComponent<Image>().enabled = false;
                    }
                }
            }
            // temp counts non-winners in playerDetails order, so their ranks continue after the
            // winners. With 2 winners, the first non-winner uses rankSprites[2] and the next uses
            // rankSprites[3]. It increments even when the player object is missing.
            int temp = 0;
            for (int i = 0; i < matchData.playerDetails.Length; i++)
            {
                bool isAlreadyWin = false;
                // Linear scan of winnersList to exclude players who already have a winner row.
                for (int j = 0; j < matchData.winnersList.Count; j++)
                {
                    if (matchData.winnersList[j] == matchData.playerDetails[i].userId)
                    {
                        isAlreadyWin = true;
                    }
                }
                if (isAlreadyWin == false)
                {
                    temp++;
                    PlayerScript playerObj = InGameManager.instance.GetPlayerObject(matchData.playerDetails[i].userId);
                    if (playerObj != null)
                    {
                        GameObject obj = SpawnElement();
                        obj.transform.Find("Name").GetComponent<Text>().text = playerObj.GetPlayerData().userName;
                        // The rank sprite is assigned and then its object is hidden, so loser rows
                        // show no crown.
                        obj.transform.Find("Crwon").GetComponent<Image>().sprite = rankSprites[matchData.winnersList.Count + temp - 1];
                        obj.transform.Find("Crwon").gameObject.SetActive(false);
                        obj.transform.Find("Coins").GetComponent<Text>().text = "Loser";
                        obj.transform.Find("CoinIcon").gameObject.SetActive(false);
                        // The local player's row uses the global profile sprite; other rows use
                        // the PlayerScript's sprite.
                        if (matchData.playerDetails[i].userId == GlobalGameManager.instance.GetPlayerPersonalDetails().userId)
                        {
                            isWon = true;
                            obj.transform.Find("Profile/Mask/Photo").GetComponent<Image>().sprite = GlobalGameManager.userProfileSprite;
                        }
                        else
                        {
                            obj.transform.Find("Profile/Mask/Photo").GetComponent<Image>().sprite = playerObj.GteProfileSprite();
                        }
                    }
                }
            }
            return isWon;
        }
    }
}
