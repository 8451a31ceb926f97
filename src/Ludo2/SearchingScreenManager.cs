/*
 * Runs the waiting screen shown while a match fills up. Start configures the visible widgets for
 * the game mode, sizes the seat array to the match's player count and builds seat placeholders
 * through Init. Player lists from the server arrive in OnServerResponseFound and profile sprites
 * arrive in UpdatePlayerProfilePicture; both redraw through ShowUserDetails. In friends mode, a
 * repeating check closes the screen once the socket reports Game_Running, and a joiner who did not
 * create the room asks the socket for pending matches after four seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

namespace Ludo2
{
    public class SearchingScreenManager : MonoBehaviour
    {
        public static SearchingScreenManager instance;

        public Text remainingTime, remainingTime2, messageField, onlinePlayersText;
        public Transform[] searchingPlayerTransform;

        /// <summary>
        /// Seat data in server order, one slot per player in the match; null means the seat is
        /// still open.
        /// </summary>
        private MatchDetails matchDetails;
        /// <summary>
        /// The seat layout picked by player count in Init; seat "0" is the local player and seats
        /// "1" to "3" are opponents.
        /// </summary>
        private Transform currentTransform;
        private PlayerDetails[] playersDetailsInMatch;
        public Text roomcode;
        public GameObject buttonjoinrequest, text_room, image_, time;
        public Text Entry_and_win_amount_txt;

        [SerializeField]
        private PlayerProgressData playerProgressData;

        /// <summary>
        /// Only changes the header text Init writes: friends mode versus real-time multiplayer.
        /// </summary>
        bool isPlayWithFriends=false;


        private void Awake()
        {
            instance = this;
        }

        private void Start()
        {
            Debug.Log(GlobalGameManager.instance.GetMatchDetails().gameMode.ToString());
            // Outside friends mode the room-code widgets and the join-request button are hidden;
            // in friends mode the timer is hidden instead.
            if (GlobalGameManager.instance.GetMatchDetails().gameMode != GameMode.PlAY_WITH_FRIENDS)
            {
                roomcode.gameObject.SetActive(false);
                image_.gameObject.SetActive(false);
                buttonjoinrequest.gameObject.SetActive(false);
                text_room.gameObject.SetActive(false);
            }
            else
            {
                time.gameObject.SetActive(false);
            }
            roomcode.text = GlobalGameManager.instance.roomCode;
            Entry_and_win_amount_txt.text = "CLASSIC > Entry Amount :" + GlobalGameManager.instance.GetMatchDetails().entryAmount;
            matchDetails = GlobalGameManager.instance.GetMatchDetails();
            // Must be allocated before Init, because Init calls ShowUserDetails, which walks this
            // array.
            playersDetailsInMatch = new PlayerDetails[matchDetails.numberOfPlayers];

            isPlayWithFriends = false;
            if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.PlAY_WITH_FRIENDS)
            {
                isPlayWithFriends = true;
            }

            Init();

            if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.ONLINE ||
                GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.TOURNAMENT)
            {
                ShowMessage("Connecting....");
            }
            else
            {
                ShowMessage("We are searching an opponent to join");
            }

            ShowRemainingTime("00");
            InGameUiManager.instance.DestroyGameHidePanel();
            if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.PlAY_WITH_FRIENDS)
            {
                // Polls the socket state once a second, starting one second from now, until the
                // match begins.
                InvokeRepeating("CheckMatchIsStartedOrNot", 1f, 1f);
            }

            StartCoroutine(sendrequrestfor());
            StartCoroutine(WaitAndSetOnlinePlayers());
        }

        public IEnumerator sendrequrestfor()
        {
            Debug.LogError("start notification = " + GlobalGameManager.instance.GetMatchDetails().gameMode + "      isroomcreator = " + GlobalGameManager.instance.GetMatchDetails().isRoomCreator.ToString());
            // Only joiners in friends mode ask for pending matches, after a four-second delay;
            // creators and other modes do nothing here.
            if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.PlAY_WITH_FRIENDS && !GlobalGameManager.instance.GetMatchDetails().isRoomCreator)
            {
                yield return new WaitForSeconds(4);
                Debug.LogError("start notification ");
                SocketController.instance.getPendingMatches_send_emit_from_playwithfriend();
            }
        }

        IEnumerator WaitAndSetOnlinePlayers()
        {
            while (true)
            {
                yield return new WaitForSeconds(1.0f);

                if (GlobalGameManager.instance.GetMatchDetails().gameMode != GameMode.PlAY_WITH_FRIENDS)
                {
                    continue;
                }
            }
        }

        private void OnEnable()
        {
            // Re-arms the one-time "collect bet" sound each time the screen is enabled.
            playone = true;
        }

     

        private void CheckMatchIsStartedOrNot()
        {

                if (SocketController.instance.GetSocketState() == SocketState.Game_Running)
                {
                    // Stops the polling first so the screen is destroyed only once.
                    CancelInvoke("CheckMatchIsStartedOrNot");
                      InGameUiManager.instance.DestroyOldScreen(InGameScreens.SearchingScreen);
                        SoundManager.instance.bgMusic.Stop();
                }
        }
        /// <summary>
        /// Layouts are indexed by numberOfPlayers − 2, so 2 players use layout 0 and 4 players use
        /// layout 2. A loading animation named "Loading" is placed under each opponent seat, which
        /// is the name ShowUserDetails later toggles by path.
        /// </summary>
        private void Init()
        {
            if (matchDetails.numberOfPlayers == 2)
            {
                GameObject Loaading_profile_GO = Instantiate(loading_seraching_profile_animation, searchingPlayerTransform[matchDetails.numberOfPlayers - 2].transform.Find("1/ProfileMask").transform);
                Loaading_profile_GO.name = "Loading";
            }
            else
            {
                GameObject Loaading_profile_GO = Instantiate(loading_seraching_profile_animation, searchingPlayerTransform[matchDetails.numberOfPlayers - 2].transform.Find("1/ProfileMask").transform);
                Loaading_profile_GO.name = "Loading";

                GameObject Loadaedd_profile_GO = Instantiate(loading_seraching_profile_animation, searchingPlayerTransform[matchDetails.numberOfPlayers - 2].transform.Find("2/ProfileMask").transform);
                Loadaedd_profile_GO.name = "Loading";

                GameObject Loaadea_profile_GO = Instantiate(loading_seraching_profile_animation, searchingPlayerTransform[matchDetails.numberOfPlayers - 2].transform.Find("3/ProfileMask").transform);
                Loaadea_profile_GO.name = "Loading";
            }




            // Only the chosen layout stays active; currentTransform must be set before
            // ShowUserDetails runs.
            for (int i = 0; i < searchingPlayerTransform.Length; i++)
            {
                searchingPlayerTransform[i].gameObject.SetActive(false);
            }

            searchingPlayerTransform[matchDetails.numberOfPlayers - 2].gameObject.SetActive(true);
            currentTransform = searchingPlayerTransform[matchDetails.numberOfPlayers - 2];

            ShowUserDetails();

            ///Set online players text
            
            string showText = isPlayWithFriends ? "FREINDS MULTIPLAYER" : "REAL TIME MULTIPLAYER";
            onlinePlayersText.text = showText;
            // Seat 0 always shows the local player's name and sprite, so ShowUserDetails never
            // assigns them to a seat.
            currentTransform.Find("0/NamePanel/Name").GetComponent<Text>().text = GlobalGameManager.instance.GetPlayerPersonalDetails().userName;
            currentTransform.Find("0/ProfileMask/Photo").GetComponent<Image>().sprite=GlobalGameManager.userProfileSprite;
        }
        public bool playone = false;
        public GameObject loading_seraching_profile_animation;



        /// <summary>
        /// Copies the server's player list, data[0], into the seat slots in order and starts each
        /// profile download. The list must not hold more entries than numberOfPlayers, or the write
        /// goes past the array. Slots past the list are set to null so players who left reappear as
        /// open seats.
        /// </summary>
        public void OnServerResponseFound(JsonData data)
        {
            for (int i = 0; i < data[0].Count; i++)
            {
                PlayerDetails playerDetails = new PlayerDetails();
                playerDetails.userId = data[0][i]["userId"].ToString();
                playerDetails.userName = data[0][i]["userName"].ToString();
                playerDetails.profileUrl = data[0][i]["image"].ToString();
                playerDetails.DownLoadIMage(null);

                playersDetailsInMatch[i] = playerDetails;
            }

            for (int i = data[0].Count; i < playersDetailsInMatch.Length; i++)
            {
                playersDetailsInMatch[i] = null;
            }

            ShowUserDetails();
        }

        /// <summary>
        /// When every slot is filled, it plays the collect sound once per enable and starts the
        /// coin animation on seats 0–1, or 0–3 for a four-seat layout. It then writes opponents
        /// into seats 1, 2, 3 in slot order, skipping the local user. A null slot writes "???" and
        /// turns on the loading animation at the current seat index, which advances only for filled
        /// opponent slots.
        /// </summary>
        private void ShowUserDetails()
        {
            int nameChangerIndex = 1;
            Debug.Log("number of player count = " + GlobalGameManager.instance.GetMatchDetails().numberOfPlayers);

            Debug.Log("number of player count = " + playersDetailsInMatch.Length);
            int filledSeats = 0;
            foreach (PlayerDetails p in playersDetailsInMatch)
            {
                if (p != null)
                {
                    filledSeats = filledSeats + 1;
                }
            }
            if (filledSeats == GlobalGameManager.instance.GetMatchDetails().numberOfPlayers)
            {
                if (playone)
                {
                    playone = false;
                    SoundManager.instance.PlaySound(Sounds.collectbet);
                }
                if (playersDetailsInMatch.Length == 2)
                {
                    currentTransform.Find("1/coin_animation").GetComponent<Animator>().Play("coin_animation");
                    currentTransform.Find("0/coin_animation").GetComponent<Animator>().Play("coin_animation");
                }
                else
                {
                    currentTransform.Find("1/coin_animation").GetComponent<Animator>().Play("coin_animation");
                    currentTransform.Find("0/coin_animation").GetComponent<Animator>().Play("coin_animation");
                    currentTransform.Find("2/coin_animation").GetComponent<Animator>().Play("coin_animation");
                    currentTransform.Find("3/coin_animation").GetComponent<Animator>().Play("coin_animation");
                }

            }


            for (int i = 0; i < playersDetailsInMatch.Length; i++)
            {
                if (playersDetailsInMatch[i] != null)
                {
                        if (playersDetailsInMatch[i].userId != GlobalGameManager.instance.GetPlayerPersonalDetails().userId)
                        {

                        currentTransform.Find(nameChangerIndex + "/NamePanel/Name").GetComponent<Text>().text =  playersDetailsInMatch[i].userName??"";

                        currentTransform.Find(nameChangerIndex + "/ProfileMask/Loading").gameObject.SetActive(false);

                        // A cached sprite is used directly; otherwise the download is asked to
                        // fill that seat's Image.
                        if (playersDetailsInMatch[i].profileImage != null)
                        {
                            currentTransform.Find(nameChangerIndex + "/ProfileMask/Photo").GetComponent<Image>().sprite = playersDetailsInMatch[i].profileImage;
                        }
                        else
                        {
                            playersDetailsInMatch[i].DownLoadIMage((Image)currentTransform.Find(nameChangerIndex + "/ProfileMask/Photo").GetComponent<Image>());
                        }

                        nameChangerIndex++;
                    }
                }
                else
                {
                    if (currentTransform != null)
                    {
                        currentTransform.Find(nameChangerIndex + "/NamePanel/Name").GetComponent<Text>().text = "???";
                        currentTransform.Find(nameChangerIndex + "/ProfileMask/Loading").gameObject.SetActive(true);
                    }
                    else
                    {
                        Debug.LogError("current transform is null");
                    }
                }
            }
        }

        public void showUserProfile()
        {
        }


        public void shareroomcode()
        {
            NativeFunctionalityIntegration.SharedInstance.ShareRoomCode(GlobalGameManager.instance.roomCode);
        }
        /// <summary>
        /// The lock is checked before leaving, so repeated taps do not trigger several menu loads.
        /// </summary>
        public void OnClickOnBackButton()
        {
            SoundManager.instance.PlaySound(Sounds.Click);
            if (InGameUiManager.instance != null && !InGameUiManager.instance.ISButtonLock())
            {
                InGameUiManager.instance.ToggleButtonLock(true);
                InGameManager.instance.LoadMainMenu(MainMenuScreens.LudoMenu);
            }
        }

        public void join_request_show()
        {
            Debug.Log("join request show start button");
            SoundManager.instance.PlaySound(Sounds.Click);
            if (InGameUiManager.instance != null)
            {


                Debug.Log("join request show start");
                // The global flag tells the main menu that the player came here from the search
                // screen to open the join request.
                GlobalGameManager.instance.joinrequiestfromsearch = true;
                InGameUiManager.instance.ToggleButtonLock(true);
                InGameManager.instance.LoadMainMenu(MainMenuScreens.LudoMenu);
            }
        }


        public void ShowMessage(string messageToShow)
        {
            if (messageField != null)
            {
                messageField.text = messageToShow;
            }
        }

        public PlayerDetails[] GetPlayerDetailsInMatch()
        {
            return playersDetailsInMatch;
        }

        /// <summary>
        /// Both timer labels get a fixed "00:" prefix, so "15" shows as "00:15".
        /// </summary>
        public void ShowRemainingTime(string timeToShow)
        {
            remainingTime.text = "00:" + timeToShow;
            remainingTime2.text = "00:" + timeToShow;
        }

        /// <summary>
        /// Walks the slots only up to the first null, since OnServerResponseFound fills them
        /// contiguously. It copies any sprite whose userId matches and then redraws the seats.
        /// </summary>
        public void UpdatePlayerProfilePicture(List<PlayerProfileData> playerProfileDatas)
        {
            for (int i = 0; i < playersDetailsInMatch.Length; i++)
            {
                if (playersDetailsInMatch[i] == null)
                {
                    break;
                }

                for (int j = 0; j < playerProfileDatas.Count; j++)
                {
                    if (playerProfileDatas[j].userId == playersDetailsInMatch[i].userId)
                    {
                        playersDetailsInMatch[i].profileImage = playerProfileDatas[j].userProfile;
                      
                    }
                }
            }

            ShowUserDetails();
        }
    }

    
}
