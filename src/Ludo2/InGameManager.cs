/*
 * Runs one Ludo match scene as a singleton. It builds the board seats and gives each seat a colour
 * and a waypoint path. It decides whose turn it is and passes server events (player lists, dice
 * rolls, token moves, chat, timers) to the matching PlayerScript. Offline and local matches fill
 * player details in Start and rotate turns locally through GetNextTurn. Online matches wait for
 * OnPlayerDataFound to build the seats, then follow the server's isturn flag, storing reported
 * token positions in tokenPos for SyncTokenPos to apply after each turn switch. Tokens that share
 * a square are re-laid out from prefab slot layouts, and leaving or winning hands control to the
 * main menu or the winner screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Ludo2
{
    /// <summary>
    /// This is the main class which take care of the all gameplays
    /// </summary>
    public class InGameManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so it points at the most recently awoken manager; every static access
        /// from other scripts in the scene goes through this reference.
        /// </summary>
        public static InGameManager instance;
        public GameObject home_plus_point_animnation;
        public GameObject home_partical_animnation;
        /// <summary>
        /// Set only by StopGame and read through IsGameEnded; nothing in this class clears it
        /// again.
        /// </summary>
        private bool isGameEnded;
        /// <summary>
        /// Written only by OnBotFound from the server's reply and exposed through IsBotWinner.
        /// </summary>
        private bool isBotWinner;
        private bool isTossAnimationShowed;
        /// <summary>
        /// Guards Init so the seat removal and path building in InitializeBoard run once, even
        /// though online play calls Init again when a start packet arrives.
        /// </summary>
        private bool isBoardInitialised;
        /// <summary>
        /// The seat whose turn is active. Offline turn rotation in GetNextTurn steps from this
        /// seat, and turn countdown packets are shown on it, so it must be set before the first
        /// SwitchTurn.
        /// </summary>
        private PlayerScript currentPlayer;
        /// <summary>
        /// Lazily filled by GetMyPlayerObject; stays null until a seat with the local user id
        /// exists.
        /// </summary>
        private PlayerScript myPlayerObject;
        public static PlayerScript targetPlayerForGift;
        public GameObject tokensHorizontalPosPrefab;
        public GameObject tokensVerticalPosPrefab;
        public GameObject tokenAnimation;
        public GameObject tossAnimationPrefab;
        public Transform tossAnimationLayer;
        /// <summary>
        /// Seats indexed 0 to 3. Seat 0 always receives the local user's details in
        /// InitializeBoard. Removed seats are set to null, so every loop over this array skips null
        /// entries.
        /// </summary>
        public PlayerScript[] playersScript;
        public Sprite[] tokenSprites;
        public Sprite[] leftPlayerSprites;
        public Sprite[] player_score_sprite;


         public Sprite[] boardSprites;
        public Sprite[] playerProfileSprites;
        public Transform[] playerBoardUI;
        public Transform[] playerBoardscore_text;
        public SpriteRenderer board;
        public SpriteRenderer background;
        /// <summary>
        /// Home-lane points, one parent per colour index; GetWayPoint appends its children after
        /// the main track, and each child name must parse as an int because it becomes the point's
        /// sorting layer.
        /// </summary>
        public Transform[] childWayPoint;
        /// <summary>
        /// The shared ring of main-track points. Child names are parsed with int.Parse into each
        /// point's layer, so a child with a non-numeric name throws while paths are built.
        /// </summary>
        public Transform mainWayPoints;
        /// <summary>
        /// Holds one child per entry in playerBoardUI; AdjustUIPos copies their positions and then
        /// destroys this object, so it can be used only once.
        /// </summary>
        public Transform UiPosRef;
        public Transform Ui_score_PosRef;
        [SerializeField]
        private TokenPos tokenPos;
        [Header("...Field Pop Up...")]

        public Sprite[] mainBgSprites;
        public Sprite[] defaultboardSprites;
        public Sprite[] neonboardSprites;
        public Sprite[] woodboardSprites;
        public Sprite[] snowboardSprites;
        public Sprite[] jungleboardSprites;
        public Sprite[] userNameSprites;
        public Sprite[] dicebgSprites;
        /// <summary>
        /// True from the first board initialisation until the first GetNextTurn call, which then
        /// hands the turn to seat 0 instead of stepping back from the current seat.
        /// </summary>
        public bool isfirstgame;
        /// <summary>
        /// Holds a copy of the last grouping of tokens made by AdjustTokens; the copy is a new
        /// list, but it holds the same group objects.
        /// </summary>
        public List<PlayersOnSamePos> dummyPlayersOnSamePos;
        /// <summary>
        /// Its parent is hidden in Start when the match is not a timer game.
        /// </summary>
        public Text room_is_timer;


        private void Awake()
        {
            // Setting the singleton in Awake makes it available before any Start method in the
            // scene runs.
            instance = this;
        }
        private void Start()
        {
            // Non-timer games hide the whole timer panel rather than just the text.
            if(!GlobalGameManager.instance.istimer_game)
            {
                room_is_timer.transform.parent.gameObject.SetActive(false);
            }
            SoundManager.instance.StopbgSound();
            tokenAnimation.SetActive(false);
            isTossAnimationShowed = false;
            // The winners list is cleared here and replaced with an empty list in InitializeBoard,
            // so a match never starts with winners left over from an earlier one.
            MatchDetails matchDetails = GlobalGameManager.instance.GetMatchDetails();
            matchDetails.winnersList = null;
            // Builds numberOfPlayers rows with four empty slots each. ReadPlayerData stores only
            // rows that exist here, so entries beyond numberOfPlayers in a server list are never
            // stored.
            tokenPos = new TokenPos();
            tokenPos.playerTokenPosData = new PlayerTokenData[matchDetails.numberOfPlayers];
            for (int i = 0; i < tokenPos.playerTokenPosData.Length; i++)
            {
                tokenPos.playerTokenPosData[i] = new PlayerTokenData();
                tokenPos.playerTokenPosData[i].tokenPos = new TokenPosData[4];
                for (int j = 0; j < 4; j++)
                {
                    tokenPos.playerTokenPosData[i].tokenPos[j] = new TokenPosData();
                }
            }
            GlobalGameManager.instance.ToggleFirstTimeLoadBool(false);
            // AdjustUIPos must run here, before Init and InitializeBoard destroy the UI of unused
            // seats, because it indexes all entries of playerBoardUI and playerBoardscore_text.
            AdjustBackground();
            AdjustUIPos();
            // Against the computer, index 0 is the local user named "You" and every other index is
            // a CPU. Init is then called directly, because no server will send a player list.
            if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.OFFLINE_COMPUTER)
            {
                SoundManager.instance.bgMusic.Stop();
                matchDetails.playerDetails = new PlayerDetails[matchDetails.numberOfPlayers];
                for (int i = 0; i < matchDetails.numberOfPlayers; i++)
                {
                    PlayerDetails playerDetails = new PlayerDetails();
                    if (i == 0)
                    {
                        playerDetails.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
                        playerDetails.userName = "You";
                        playerDetails.profileImage = null;
                    }
                    else
                    {
                        // CPU ids are built from the index. For i = 1, 2, 3 this gives "-99",
                        // "-98" and "-97", so each CPU seat has its own id for GetPlayerObject to
                        // match.
                        playerDetails.userId = "" + (-100 + i);
                        playerDetails.userName = "CPU_" + i;
                        playerDetails.profileImage = null;
                    }
                    matchDetails.playerDetails[i] = playerDetails;
                }
                // Init runs only at the end of the offline branches; online matches reach Init
                // through OnPlayerDataFound.
                Init(matchDetails);
            }
            else if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.LOCAL_PLAYER)
            {
                // Local multiplayer takes display names from playersName by index, which therefore
                // needs at least numberOfPlayers entries.
                matchDetails.playerDetails = new PlayerDetails[matchDetails.numberOfPlayers];
                for (int i = 0; i < matchDetails.numberOfPlayers; i++)
                {
                    PlayerDetails playerDetails = new PlayerDetails();
                    if (i == 0)
                    {
                        playerDetails.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId;
                        playerDetails.userName = GlobalGameManager.instance.playersName[0];
                        playerDetails.profileImage = null;
                    }
                    else
                    {
                        playerDetails.userId = "" + (-100 + i);
                        // Local players other than index 0 reuse the negative id scheme of the CPU
                        // branch, so seats stay distinguishable by id.
                        playerDetails.userName = GlobalGameManager.instance.playersName[i];
                        playerDetails.profileImage = null;
                    }
                    matchDetails.playerDetails[i] = playerDetails;
                }
                Init(matchDetails);
            }
        }
        /// <summary>
        /// This function is used to initialise the board set the players on the appropriate positon
        /// set the usernames profile pic animations etc
        /// </summary>
        public void Init(MatchDetails matchDetails)
        {
            // isfirstgame is raised only together with the first board build, so the first offline
            // GetNextTurn call picks seat 0.
            if (!isBoardInitialised)
            {
                isfirstgame = true;
                InitializeBoard(matchDetails);
            }
            // Offline turns start from the local player, whose seat is 0. SwitchTurn then calls
            // GetNextTurn, which in the first game returns seat 0 if it is available, so the local
            // user moves first.
            if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.OFFLINE_COMPUTER || GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.LOCAL_PLAYER)
            {
                currentPlayer = GetPlayerObject(GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
                SwitchTurn();
            }
            // Switching the socket to Game_Running makes later player-data packets take the
            // running branch of OnPlayerDataFound instead of the waiting branch.
            if (SocketController.instance != null)
            {
                SocketController.instance.SetSocketState(SocketState.Game_Running);
            }
            // Refreshes the user's account data on every Init call, including the repeated one
            // that an online start packet triggers.
            FetchUserData();
        }
        /// <summary>
        /// This function is used to initialise the board set the players on the appropriate positon (i.e top,bottom)
        /// the token colors etc
        /// for offline mode 4 players on the top are created whereas online game can be 2 players or 4 players so it will destroy the top .
        /// It creates all the wayoints which gives the path for the token based on pos given by the server.
        /// If the game mode is online then it should create the same board for both the players , so it will check the index of the players to be create 
        /// if player is at top then it will take the top position to be create on the board including its tokens,ui,score board etc
        /// </summary>
        private void InitializeBoard(MatchDetails matchDetails)
        {
            // The flag is raised first, so re-entry through Init cannot rebuild or destroy seats
            // twice.
            isBoardInitialised=true;
            // The colour index starts at the user's chosen colour for seat 0 and advances by one
            // per seat below, so each seat gets the next colour in BoardColors order.
            int boardColorIndex = (int)matchDetails.userChoosenColor;
            // The count includes every BoardColors name, Blank too; it is the wrap point for the
            // per-seat colour index.
            int length = Enum.GetNames(typeof(BoardColors)).Length;
            if (PlayerPrefs.GetInt("themeNumber")==0)
            {
                boardSprites = defaultboardSprites;
            }
            else if (PlayerPrefs.GetInt("themeNumber")==1)
            {
                boardSprites = neonboardSprites;
            }
            boardSprites = defaultboardSprites;
            // The board sprite is chosen by the user's colour index, so boardSprites needs an
            // entry for every colour value used.
            board.sprite = boardSprites[(int)matchDetails.userChoosenColor];
            // With two players, seats 1 and 3 are removed along with their name and score UI,
            // which leaves seats 0 and 2 across from each other.
            if (matchDetails.numberOfPlayers == 2)
            {
                playersScript[1].DestroyPlayerObject();
                playersScript[3].DestroyPlayerObject();
                playersScript[1] = null;
                playersScript[3] = null;
                Destroy(playerBoardUI[1].gameObject);
                Destroy(playerBoardUI[3].gameObject);
                Destroy(playerBoardscore_text[1].gameObject);
                Destroy(playerBoardscore_text[3].gameObject);
            }
            else if (matchDetails.numberOfPlayers == 3)
            {
                // Offline three-player games always drop seat 3.
                if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.OFFLINE_COMPUTER || GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.LOCAL_PLAYER)
                {
                    playersScript[3].DestroyPlayerObject();
                    playersScript[3] = null;
                    Destroy(playerBoardUI[3].gameObject);
                    Destroy(playerBoardscore_text[3].gameObject);
                }
                else
                {
                    // Online three-player games drop the seat that keeps the players in list order
                    // around the board. Local index 0 drops seat 3, giving seats 1 and 2 to
                    // players 1 and 2. Index 1 drops seat 2, giving seat 1 to player 2 and seat 3
                    // to player 0. Index 2 drops seat 1, giving seats 2 and 3 to players 0 and 1.
                    int screenPlayerIndex = 0;
                    for (int i = 0; i < matchDetails.playerDetails.Length; i++)
                    {
                        if (matchDetails.playerDetails[i].userId == GlobalGameManager.instance.GetPlayerPersonalDetails().userId)
                        {
                            screenPlayerIndex = i;
                        }
                    }
                    if (screenPlayerIndex == 0)
                    {
                        playersScript[3].DestroyPlayerObject();
                        playersScript[3] = null;
                        Destroy(playerBoardUI[3].gameObject);
                        Destroy(playerBoardscore_text[3].gameObject);
                    }
                    else if (screenPlayerIndex == 1)
                    {
                        playersScript[2].DestroyPlayerObject();
                        playersScript[2] = null;
                        Destroy(playerBoardUI[2].gameObject);
                        Destroy(playerBoardscore_text[2].gameObject);
                    }
                    else if (screenPlayerIndex == 2)
                    {
                        playersScript[1].DestroyPlayerObject();
                        playersScript[1] = null;
                        Destroy(playerBoardUI[1].gameObject);
                        Destroy(playerBoardscore_text[1].gameObject);
                    }
                }
            }
            // Finds the local user's index in the player list. If no entry matches it stays 0, and
            // if ids repeat the last match wins.
            int screenWalletindex = 0;
            for (int i = 0; i < matchDetails.numberOfPlayers; i++)
            {
                if (matchDetails.playerDetails[i].userId == GlobalGameManager.instance.GetPlayerPersonalDetails().userId)
                {
                    screenWalletindex = i;
                }
            }
            // A fresh list is created here. OnPlayerWin and OnPlayerDataFound add to it, so they
            // depend on this having run.
            matchDetails.winnersList = new List<string>();

            // Seats are filled in order 0 to 3, and player details are handed out starting from
            // the local user and wrapping. With four players and the local user at index 2, seats
            // 0, 1, 2 and 3 get players 2, 3, 0 and 1.
            for (int i = 0; i < playersScript.Length; i++)
            {
                if (playersScript[i] != null)
                {
                    // Blank is not a playable colour, so a seat that lands on it takes colour 0
                    // instead.
                    if (boardColorIndex == (int)BoardColors.Blank)
                    {
                        boardColorIndex = 0;
                    }
                    // The colour is written into the shared player details before the seat's Init,
                    // so GetPlayerData().boardColor reports the seat colour afterwards.
                    matchDetails.playerDetails[screenWalletindex].boardColor = (BoardColors)boardColorIndex;
                    // Maps seat to start offset, 13 × addSp: seat 0 gets 0, seat 1 gets 39, seat 2
                    // gets 26 and seat 3 gets 13. This is the same 1 and 3 swap that GetWayPoint
                    // applies, so offset and path agree.
                    int addSp = 0;
                    if (i == 1)
                    {
                        addSp = 3;
                    }
                    else if (i == 3)
                    {
                        addSp = 1;
                    }
                    else
                    {
                        addSp = i;
                    }
                    // Both branches pass the same arguments; for seat 0 playerBoardUI[0] is the
                    // same as playerBoardUI[i].
                    if (matchDetails.numberOfPlayers > 2)
                    {
                        playersScript[i].Init(matchDetails.playerDetails[screenWalletindex], tokenSprites[boardColorIndex], 13 * addSp, GetWayPoint(i), (BoardColors)boardColorIndex, playerBoardUI[i], leftPlayerSprites[boardColorIndex],player_score_sprite[boardColorIndex], playerBoardscore_text[i]);
                    }
                    else
                    {
                        if (i>0)
                        {
                        Debug.Log("player script index = " + i+ "     "+ boardColorIndex);
                        Debug.Log("player script index = " + playersScript[i]);
                        Debug.Log("player script index = " + matchDetails.playerDetails[screenWalletindex]);
                        Debug.Log("player script index = " + tokenSprites.Length);
                        Debug.Log("player script index = " + tokenSprites[boardColorIndex]);
                        Debug.Log("player script index = " + GetWayPoint(i));
                        Debug.Log("player script index = " + (BoardColors)boardColorIndex);
                        Debug.Log("player script index = " + leftPlayerSprites[boardColorIndex]);
                         
                        playersScript[i].Init(matchDetails.playerDetails[screenWalletindex], tokenSprites[boardColorIndex], 13 * addSp, GetWayPoint(i), (BoardColors)boardColorIndex, playerBoardUI[i], leftPlayerSprites[boardColorIndex], player_score_sprite[boardColorIndex],playerBoardscore_text[i]);
                        }
                        else
                        {
                          playersScript[i].Init(matchDetails.playerDetails[screenWalletindex], tokenSprites[boardColorIndex], 13 * addSp, GetWayPoint(i), (BoardColors)boardColorIndex, playerBoardUI[0], leftPlayerSprites[boardColorIndex], player_score_sprite[boardColorIndex], playerBoardscore_text[i]);
                        
                        }
                    }
                    // Quick mode gives the seat a second path that runs round the whole main track
                    // without a home lane.
                    if (matchDetails.isQuickMode)
                    {
                        playersScript[i].SetQiuckModeWayPoint(GetWayPointForQuickMode(i));
                    }
                    // Moves to the next player in list order and wraps at the end, so after the
                    // local user the seats continue with the following players.
                    screenWalletindex++;
                    if (screenWalletindex >= matchDetails.playerDetails.Length)
                    {
                        screenWalletindex = 0;
                    }
                }
                // The colour index advances even for removed seats. In a two-player game with
                // chosen colour c, seat 2 therefore gets colour c + 2, wrapped at length.
                boardColorIndex++;
                if (boardColorIndex >= length)
                {
                    boardColorIndex = 0;
                }
            }
            // The updated details, with seat colours and a new winners list, are stored back as
            // the global match state.
            InGameUiManager.instance.DestroyGameHidePanel();
            GlobalGameManager.instance.SetMatchDetails(matchDetails);
        }
        /// <summary>
        /// This function set the way points according to the selected color
        /// and the layer number to get ordering
        /// There is a sprite renderer which is set which helps to highlight the green color path
        /// </summary>
        private WayPoint[] GetWayPoint(int boardColorIndex)
        {
            // Seats 1 and 3 swap indexes, so seat 1 uses colour index 3's start offset and home
            // lane, and the reverse. This matches the start offsets set in InitializeBoard.
            if (boardColorIndex == 1)
            {
                boardColorIndex = 3;
            }
            else if (boardColorIndex == 3)
            {
                boardColorIndex = 1;
            }
            Debug.LogError("color indexx   =  " + boardColorIndex);
            // Each colour index starts 13 main points after the previous one, so index 2 starts at
            // child 26.
            int startPosIndex = 13 * boardColorIndex;
            int count = 0;
            // One child fewer than the ring is taken. With 52 children, mainLength is 51, so each
            // path holds 51 main points followed by the home lane.
            int mainLength = mainWayPoints.childCount - 1;
            WayPoint[] wayPoints = new WayPoint[mainLength + childWayPoint[boardColorIndex].childCount];
            while (count < mainLength)
            {
                WayPoint wayPoint = new WayPoint();
                wayPoint.pos = mainWayPoints.GetChild(startPosIndex).position;
                wayPoint.layer = int.Parse(mainWayPoints.GetChild(startPosIndex).name);
                wayPoint.colorindex = boardColorIndex;
                wayPoint.splash_dot = mainWayPoints.GetChild(startPosIndex).transform.GetChild(0).GetComponent<SpriteRenderer>();
                wayPoints[count] = wayPoint;
                count++;
                startPosIndex++;
                // Wraps only after index mainLength itself has been used, so the last child is
                // part of the path. With 52 children and a start at 39, the path takes 39 to 51,
                // then 0 to 37, and skips child 38, the point just before the start.
                if (startPosIndex > mainLength)
                {
                    startPosIndex = 0;
                }
            }
            // The home lane of the same colour index follows the main points, in child order.
            for (int i = 0; i < childWayPoint[boardColorIndex].childCount; i++)
            {
                WayPoint wayPoint = new WayPoint();
                wayPoint.pos = childWayPoint[boardColorIndex].GetChild(i).position;
                wayPoint.layer = int.Parse(childWayPoint[boardColorIndex].GetChild(i).name);
                wayPoint.colorindex = boardColorIndex;
                wayPoint.splash_dot = childWayPoint[boardColorIndex].GetChild(i).transform.GetChild(0).GetComponent<SpriteRenderer>();
                wayPoints[count] = wayPoint;
                count++;
            }
            return wayPoints;
        }
        /// <summary>
        ///  This function set the way points according to the selected color
        ///  but its for quick mode so it does not contain the child way
        /// </summary>
        private WayPoint[] GetWayPointForQuickMode(int boardColorIndex)
        {
            // Seats 1 and 3 are swapped as in GetWayPoint, so the quick path starts where the
            // seat's regular path and start offset do. The quick path covers every main point,
            // has no home lane, and sets no colorindex or splash_dot.
            if (boardColorIndex == 1)
            {
                boardColorIndex = 3;
            }
            else if (boardColorIndex == 3)
            {
                boardColorIndex = 1;
            }
            // Uses the same start offsets as GetWayPoint, so a quick-mode token starts on the same
            // square as its regular path.
            int startPosIndex = 13 * boardColorIndex;
            int count = 0;
            int mainLength = mainWayPoints.childCount;
            WayPoint[] wayPoints = new WayPoint[mainLength];
            while (count < mainLength)
            {
                WayPoint wayPoint = new WayPoint();
                wayPoint.pos = mainWayPoints.GetChild(startPosIndex).position;
                wayPoint.layer = int.Parse(mainWayPoints.GetChild(startPosIndex).name);
                wayPoints[count] = wayPoint;
                count++;
                startPosIndex++;
                // Wraps at the child count instead of one past it. With 52 children and a start at
                // 39, the quick path takes 39 to 51, then 0 to 38, which is all 52 points once.
                if (startPosIndex >= mainLength)
                {
                    startPosIndex = 0;
                }
            }
            return wayPoints;
        }
        /// <summary>
        /// This function is used to show backgroud Profile according to the color choosen
        /// </summary>
        public Sprite GetPlayerProfileBg(BoardColors colorName)
        {
            // Indexed by the colour's enum value, so playerProfileSprites must follow BoardColors
            // order.
            return playerProfileSprites[(int)colorName];
        }
        /// <summary>
        /// This function is used to adjust the backgroud sprite the way it get fit to each screen
        /// </summary>
        private void AdjustBackground()
        {
            float h = (((float)Screen.height / (float)Screen.width) * 0.6666667f);
            background.transform.localScale = background.transform.localScale * h;
            float spriteWidth = background.sprite.bounds.size.x;
            float spriteHeight = background.sprite.bounds.size.y;
            // Sets the background's world size from the camera rather than from its current scale.
            // With orthographic size 5 on a 1080 × 1920 screen, the world is 10 high and 5.625
            // wide, so a 5 × 10 sprite gets scales 1.125 and 1, multiplied by 1.2 below.
            double worldScreenHeight = Camera.main.orthographicSize * 2.0;
            float spriteWidthScale = (float)(worldScreenHeight / Screen.height * Screen.width / spriteWidth);
            float spriteHeightScale = (float)(worldScreenHeight / spriteHeight);
            // The factor 1.2 makes the background 20% larger than the visible area on both axes,
            // so its edges stay off-screen.
            background.transform.localScale = new Vector3(spriteWidthScale * 1.2f, spriteHeightScale * 1.2f, 1f);
        }
        /// <summary>
        /// This function is used to set the ui in accurate position in respect to the different
        /// screen resulation
        /// These are the usernames of the players
        /// </summary>
        private void AdjustUIPos()
        {
            // Each UI entry moves to the reference child with the same index, so UiPosRef needs at
            // least as many children as playerBoardUI.
            for (int i = 0; i < playerBoardUI.Length; i++)
            {
                playerBoardUI[i].position = UiPosRef.GetChild(i).position;
            }
            // The reference holders are destroyed right after use, so a second call to this method
            // would find them gone.
            Destroy(UiPosRef.gameObject);

            for (int i = 0; i < playerBoardscore_text.Length; i++)
            {
                Debug.LogError("layer board score position = " + playerBoardscore_text[i].position);
                // The same index-for-index copy is made for score texts from Ui_score_PosRef.
                playerBoardscore_text[i].position = Ui_score_PosRef.GetChild(i).position;
               Debug.LogError("layer board score position = " + playerBoardscore_text[i].position);
            }
            Destroy(Ui_score_PosRef.gameObject);
        }
       
      
        /// <summary>
        /// This function searches the players with given id and get you their PlayerScipt refrene  
        /// </summary>
        public PlayerScript GetPlayerObject(string id)
        {
            // Returns the first non-null seat whose player id matches, or null when none does.
            // Every caller here checks for null before using the result.
            for (int i = 0; i < playersScript.Length; i++)
            {
                if (playersScript[i] != null)
                {
                    if (playersScript[i].GetPlayerData().userId == id)
                    {
                        return playersScript[i];
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// This function searches players with his own id to retirve player it player script object
        /// </summary>
        public PlayerScript GetMyPlayerObject()
        {
            // Only a found seat is cached; while the lookup returns null, every call searches
            // again.
            if (myPlayerObject == null)
            {
                myPlayerObject = GetPlayerObject(GlobalGameManager.instance.GetPlayerPersonalDetails().userId);
            }
            return myPlayerObject;
        }


        /// <summary>
        /// This function retrives the tokens position from the server and sync the token according to the position 
        /// there are 4 tokens for each player so this function syncs the particular token with the particular player
        /// usually used at the time of refreshing or rearranging the position of the tokens
        /// </summary>
        private void SyncTokenPos()
        {
            // Each stored row is matched to a seat by its user id. Rows whose id matches no seat,
            // including rows never filled by ReadPlayerData, are skipped.
            for (int i = 0; i < tokenPos.playerTokenPosData.Length; i++)
            {
                PlayerScript playerScript = GetPlayerObject(tokenPos.playerTokenPosData[i].userId);
                if (playerScript != null)
                {
                    // A player flagged as left gets the left handling on each sync, and that
                    // player's token positions are not applied.
                    if (playerScript.IsLeft())
                    {
                        playerScript.OnPlayerLeft();
                    }
                    else
                    {
                        TokenScript[] allTokens = playerScript.GetAllTokens();
                        for (int j = 0; j < allTokens.Length; j++)
                        {
                            // Both the slot index and the stored tokenId are range-checked, so a
                            // bad token index from the server is ignored rather than read out of
                            // bounds.
                            if (j < tokenPos.playerTokenPosData[i].tokenPos.Length && tokenPos.playerTokenPosData[i].tokenPos[j].tokenId < allTokens.Length)
                            {
                                // The server's tokenId chooses which token gets the position, so
                                // the stored slot order does not have to match token order.
                                allTokens[tokenPos.playerTokenPosData[i].tokenPos[j].tokenId].ValidatePos(tokenPos.playerTokenPosData[i].tokenPos[j].tokenPos);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// This function checks all the tokens are on the right position or not
        /// for eg. there are four position on the homebase if more than 4 tokens are there it will arange themas per fit
        /// i.e same as ludo king moves
        /// </summary>
        public void ValidateTokensOnSamePos()
        {
            // Runs through a coroutine so that the layout is computed after a short delay rather
            // than in the calling frame.
            StartCoroutine(WaitAndAdjustTokens());
        }

        /// <summary>
        /// This function waits a moment and then arranges the tokens that share a position
        /// </summary>
        private IEnumerator WaitAndAdjustTokens()
        {
            // A 0.1 second pause lets other updates to token positions land before they are
            // grouped.
            yield return new WaitForSeconds(0.1f);
            ManagePlayersOnSamePos();
        }

        /// <summary>
        /// This function is used to switch turn after each move of the token
        ///  also checks that whose turn it is if it is online then only isturn received from the server should be given a turn
        /// </summary>
        /// <param name="isPlayAgain"></param> is true if play again has been set to true
        /// <param name="userIdWhosTurn"></param> will check the turn turn
        public void SwitchTurn(bool isPlayAgain = false, string userIdWhosTurn = "")
        {
            // Runs the switch through a coroutine, so the new turn starts on a later frame, never
            // inside the caller's frame.
            StartCoroutine(WaitAndSwitchTurn(isPlayAgain, userIdWhosTurn));
        }
        private IEnumerator WaitAndSwitchTurn(bool isPlayAgain, string userIdWhosTurn)
        {
            // Both branches wait zero seconds. The coroutine still resumes on a later frame, so
            // the caller finishes before turns are reset.
            if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.OFFLINE_COMPUTER || GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.LOCAL_PLAYER)
            {
                yield return new WaitForSeconds(0.0f);
            }
            else
            {
                yield return new WaitForSeconds(0.0f);
            }
            // Every seat's turn state is cleared before one seat's turn is started, so at most one
            // seat is left in its turn.
            ResetAllPlayersTurn();
            if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.OFFLINE_COMPUTER || GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.LOCAL_PLAYER)
            {
                // On play again the same seat keeps the turn; otherwise GetNextTurn picks the next
                // available seat from currentPlayer.
                if (!isPlayAgain)
                {
                    currentPlayer = GetNextTurn();
                }
                if (currentPlayer != null)
                {
                    currentPlayer.OnTurnStarted();
                }
            }
            else
            {
                // Online turns come only from the server id. An id of "" matches no seat unless a
                // seat's id is "", and in that case currentPlayer becomes null and no seat starts
                // a turn.
                currentPlayer = GetPlayerObject(userIdWhosTurn);
                if (currentPlayer != null)
                {
                    currentPlayer.OnTurnStarted();
                }
            }
            if (GlobalGameManager.instance.GetMatchDetails().gameMode != GameMode.OFFLINE_COMPUTER && GlobalGameManager.instance.GetMatchDetails().gameMode != GameMode.LOCAL_PLAYER)
            {
                // After the server's turn switch, stored positions are applied once
                // GameConstant.POS_VALIDATE_DELAY has passed, using the rows ReadPlayerData filled
                // before SwitchTurn was called.
                yield return new WaitForSeconds(GameConstant.POS_VALIDATE_DELAY);
                SyncTokenPos();
            }
        }


        public void OnTurnTimeEnds()
        {
            // Uses the default arguments. Offline this moves to the next seat; online the empty id
            // leaves no seat in turn until the server names one.
            SwitchTurn();
        }

    
        /// <summary>
        /// This function is used to reset turn after each player moves
        /// </summary>
        private void ResetAllPlayersTurn()
        {
            // Skips removed seats, so the reset is safe after seats were destroyed.
            for (int i = 0; i < playersScript.Length; i++)
            {
                if (playersScript[i] != null)
                {
                    playersScript[i].ResetTurn();
                }
            }
        }
        /// <summary>
        /// This function is used to find the next available player whose turn it is
        /// </summary>
        private PlayerScript GetNextTurn()
        {
            
            
            // The search for the current seat runs from the last seat down to seat 0.
            int playersLength = playersScript.Length - 1;
            Debug.Log(playersLength);
            for (int i = playersLength; i >= 0; i--)
            {
                if (playersScript[i] != null)
                {
                    Debug.LogError("get next player turn offline  " + i +"player length = "+ playersScript.Length + "    userid "+ playersScript[i].GetPlayerData().userId);
                
                    // currentPlayer must be set, because its id is read for every non-null seat
                    // checked.
                    if (playersScript[i] != null && playersScript[i].GetPlayerData().userId == currentPlayer.GetPlayerData().userId)
                    {
                        Debug.Log(playersScript[i].GetPlayerData().boardColor+"  "+i + "    userid "+ playersScript[i].GetPlayerData().userId);
                        
                        int j = i + 1;
                        if (j >= playersScript.Length)
                        {
                            j = 0;
                        }
                        // After the first game, turns step down one seat and wrap from seat 0 to
                        // seat 3. The hard-coded 3 still works with fewer players, because the
                        // loop below skips null seats.
                        if (!isfirstgame)
                        {
                             if(i==0)
                        {
                            j = 3;
                        }
                        else
                        {
                            j = i-1;

                        }
                        }
                        else
                        {
                            // The first call of the game ignores the current seat, tries seat 0
                            // first, and clears isfirstgame so later calls rotate normally.
                            j = 0;
                            isfirstgame=false;
                        }

                        
                       int n = (int)playersLength;


                        Debug.Log(j+"  "+i);
                        // Checks up to four seats, starting at j and stepping down with wrap. In a
                        // two-player game with the current seat 0, seat 3 is null and seat 2 is
                        // available, so seat 2 is returned. If no checked seat is available, the
                        // search goes on and may return null.
                        while (n >= 0)
                        {
                            n--;
                            Debug.Log(n + " inwhile  "+j);

                            if (playersScript[j]!=null && playersScript[j].IsAvailable())
                            {
                                return playersScript[j];
                            }
                        j--;
                        if(j<0)
                        {
                            j=playersScript.Length - 1;
                        }

                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// This function is used to get the tokens at a particular grid position as a token can kill senote the tokens at a particular grid
        /// </summary>
        /// <param name="globalPos"></param> the position of the grid in order to get the particular tokens
        /// <returns></returns>
        public TokenScript[] GetTokensAtPos(int globalPos)
        {
            // Collects the tokens of every seat whose global position equals globalPos; the result
            // is empty when none match.
            List<TokenScript> tokenScripts = new List<TokenScript>();
           string check ="";
            for (int i = 0; i < playersScript.Length; i++)
            {
                if (playersScript[i] != null)
                {
                    // The text built here is only used by the log call below and does not affect
                    // the result.
                    check+="playeruserid= "+playersScript[i].GetPlayerData().userId;
                    TokenScript[] allTokens = playersScript[i].GetAllTokens();
                    for (int j = 0; j < allTokens.Length; j++)
                    {
                        check+=" token "+j+"  pos = "+allTokens[j].GetGlobalPos();
                        if (allTokens[j].GetGlobalPos() == globalPos)
                        {
                            tokenScripts.Add(allTokens[j]);
                        }
                    }
                }
            }
            Debug.LogError("killed global mypos"+globalPos +" check = "+check);
            return tokenScripts.ToArray();
        }
    

        /// <summary>
        /// This function is used to load the mainmenu after game is completed
        /// if the winner is not found it will show the screen depending upon the screen defined
        /// </summary>
        public void LoadMainMenu(MainMenuScreens screens = MainMenuScreens.LudoMenu)
        {
            // The coroutine lets the loading screen show and the socket leave the table before the
            // scene changes.
            StartCoroutine(WaitAndLeaveTable(screens));
        }


         public void LoadMainMenu_pending(MainMenuScreens screens = MainMenuScreens.LudoMenu)
        {
            StartCoroutine(WaitAndLeaveTable_pending(screens));
        }
        /// <summary>
        /// This is wait and leave so it shows the loading screen until game is load
        /// </summary>
        private IEnumerator WaitAndLeaveTable(MainMenuScreens screens)
        {
            // The table id is cleared first, so later code does not treat this table as current.
            InGameUiManager.instance.ShowScreen(InGameScreens.LoadingScreen);
            GlobalGameManager.instance.GetMatchDetails().tableId = "";
            if (GlobalGameManager.instance.GetMatchDetails().gameMode != GameMode.OFFLINE_COMPUTER && GlobalGameManager.instance.GetMatchDetails().gameMode != GameMode.LOCAL_PLAYER)
            {
                if (SocketController.instance != null)
                {
                    // Online matches leave the table and wait 2 seconds before the connection is
                    // reset, so the leave can complete before the reset.
                    SocketController.instance.LeaveTable();
                    yield return new WaitForSeconds(2f);
                    SocketController.instance.ResetConnection();
                }
            }
            if (AIManager.instance != null)
            {
                // The AI manager is called only if one exists, so offline and online exits can
                // share this path.
                AIManager.instance.WriteActionParametrs();
            }
            yield return new WaitForEndOfFrame();
            // IsLoadLudo is set before loading the main menu scene. The callback then opens the
            // requested menu screen once that scene is loaded.
            GlobalGameManager.instance.IsLoadLudo = true;
            GlobalGameManager.instance.LoadScene(GameScenes.MainMenu, delegate
            {
                MainMenuController.instance.ShowScreen(screens);
            });
            yield return new WaitForEndOfFrame();

        }

         private IEnumerator WaitAndLeaveTable_pending(MainMenuScreens screens)
        {
            // Same exit as WaitAndLeaveTable, but the scene does not change. The connection goes
            // through ResetConnection_pending, and the room given by rejoinroomtable_id is then
            // requested again.
            InGameUiManager.instance.ShowScreen(InGameScreens.LoadingScreen);
            GlobalGameManager.instance.GetMatchDetails().tableId = "";
            if (GlobalGameManager.instance.GetMatchDetails().gameMode != GameMode.OFFLINE_COMPUTER && GlobalGameManager.instance.GetMatchDetails().gameMode != GameMode.LOCAL_PLAYER)
            {
                if (SocketController.instance != null)
                {
                    SocketController.instance.LeaveTable();
                    yield return new WaitForSeconds(2f);
                    SocketController.instance.ResetConnection_pending();
                }
            }
            if (AIManager.instance != null)
            {
                AIManager.instance.WriteActionParametrs();
            }
            // The pending and searching screens are removed around showing the loading screen, so
            // only the loading screen stays visible while room details are fetched.
            InGameUiManager.instance.DestroyOldScreen(InGameScreens.pending);
            InGameUiManager.instance.ShowScreen(InGameScreens.LoadingScreen);
            InGameUiManager.instance.DestroyOldScreen(InGameScreens.SearchingScreen);
            SocketController.instance.GetRoomDetails(GlobalGameManager.instance.rejoinroomtable_id);

        }

        /// <summary>
        /// This function will add the remaining players into the winners list when one player is a winner
        /// </summary>
        private MatchDetails AddRemainingPlayersInToWinnersList(MatchDetails matchData)
        {
            // Appends every seated player not yet in the winners list, in seat order after the
            // existing entries, and returns the same MatchDetails object it changed.
            for (int i = 0; i < playersScript.Length; i++)
            {
                if (playersScript[i] != null)
                {
                    bool isWinnerExist = false;
                    for (int j = 0; j < matchData.winnersList.Count; j++)
                    {
                        if (matchData.winnersList[j] == playersScript[i].GetPlayerData().userId)
                        {
                            isWinnerExist = true;
                            break;
                        }
                    }
                    if (!isWinnerExist)
                    {
                        matchData.winnersList.Add(playersScript[i].GetPlayerData().userId);
                    }
                }
            }
            return matchData;
        }
        /// <summary>
        /// This function will check which player is a winner 
        /// </summary>
        /// <param name="playerId"></param> the player id which is the current winnner of the match
        public void OnPlayerWin(string playerId)
        {
            // A winner is added only once, so repeated win events for the same id do not change
            // the ranking.
            MatchDetails matchData = GlobalGameManager.instance.GetMatchDetails();
            bool isWinnerExist = false;
            for (int i = 0; i < matchData.winnersList.Count; i++)
            {
                if (matchData.winnersList[i] == playerId)
                {
                    isWinnerExist = true;
                }
            }
            if (!isWinnerExist)
            {
                matchData.winnersList.Add(playerId);
            }

            if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.OFFLINE_COMPUTER || GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.LOCAL_PLAYER)
            {
                // Offline matches end when all but one player has won: with four players the third
                // winner opens the winner screen, and with two players the first winner does.
                if (matchData.winnersList.Count >= matchData.numberOfPlayers - 1)
                {
                    ShowWinnerScreen();
                }
            }
   
            PlayerScript playerScript = GetPlayerObject(playerId);

            // When the local user wins against the computer, the leave-room button is shown.
            if (playerId == GlobalGameManager.instance.GetPlayerPersonalDetails().userId)
            {
                if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.OFFLINE_COMPUTER)
                {
                    InGameUiManager.instance.ToggleLeaveRoomButton(true);
                }
            }
        }

        /// <summary>
        /// This updates token move on fields
        /// </summary>
        public void ManagePlayersOnSamePos()
        {
            // Groups every token by a shared key so AdjustTokens can lay out each group once.
            // Tokens with a negative global position and a current position of 0 or less get no
            // key and are not moved.
            List<PlayersOnSamePos> playersOnSamePos = new List<PlayersOnSamePos>();
            for (int i = 0; i < playersScript.Length; i++)
            {
                if (playersScript[i] != null)
                {
                    TokenScript[] allTokens = playersScript[i].GetAllTokens();
                    for (int j = 0; j < allTokens.Length; j++)
                    {
                        int globalPos = allTokens[j].GetGlobalPos();
                        bool isGlobalPos = true;
                        // Tokens off the shared track but with progress get a key from their own
                        // path position, the seat's global value and 100, for example 53 + 26 +
                        // 100 = 179. The offset keeps these keys away from the small main-track
                        // positions, so different seats' home tokens do not mix.
                        if (globalPos < 0 && allTokens[j].GetCurrentPos() > 0)
                        {
                            globalPos = allTokens[j].GetCurrentPos() + allTokens[j].GetParentScript().GetGlobalValue() + 100;
                            isGlobalPos = false;
                        }
                        if (globalPos >= 0)
                        {
                            int index = GetListIndex(playersOnSamePos, globalPos);
                            if (index >= 0)
                            {
                                playersOnSamePos[index].tokens.Add(allTokens[j]);
                            }
                            else
                            {
                                PlayersOnSamePos player = new PlayersOnSamePos();
                                player.tokenGlobalPos = globalPos;
                                player.tokens = new List<TokenScript>();
                                player.tokens.Add(allTokens[j]);
                                // The lane direction is decided by the first token that creates a
                                // group; tokens added later take that group's layout.
                                player.isOnHorizontalLane = IsOnHorizontalLane(isGlobalPos, globalPos, playersScript[i].GetGlobalValue());
                                playersOnSamePos.Add(player);
                            }
                        }
                    }
                }
            }
            Debug.Log("Player on same possistion count = " + playersOnSamePos.Count);
            AdjustTokens(playersOnSamePos);
        }
       

        private bool IsOnHorizontalLane(bool isGlobalPos, int pos, int globalValue)
        {
            if (isGlobalPos)
            {
                // For main-track positions, the lane is horizontal only in the listed ranges. For
                // example, position 12 returns true and position 8 returns false, and any position
                // of 52 or higher returns true.
                if ((pos >= 1 && pos <= 5) || (pos >= 11 && pos <= 13) ||
                    (pos >= 19 && pos <= 24) || (pos >= 26 && pos <= 31) ||
                    (pos >= 37 && pos <= 39) || (pos >= 45 && pos <= 50) || (pos >= 52))
                {
                    return true;
                }
                return false;
            }

            // Keys outside the main track take their direction from the seat's global value: 0 and
            // 26 give horizontal, any other value vertical.
            if (globalValue == 0 || globalValue == 26)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// A linear search over the groups by key; -1 means no group has that key yet.
        /// </summary>
        private int GetListIndex(List<PlayersOnSamePos> playersOnSamePos, int globalPos)
        {
            for (int i = 0; i < playersOnSamePos.Count; i++)
            {
                if (playersOnSamePos[i].tokenGlobalPos == globalPos)
                {
                    return i;
                }
            }
            return -1;
        }
        private void AdjustTokens(List<PlayersOnSamePos> playersOnSamePos)
        {
           dummyPlayersOnSamePos = new List<PlayersOnSamePos>(playersOnSamePos);
     
            for (int i = 0; i < playersOnSamePos.Count; i++)
            {
                    // The first token of the group supplies the path and current position used for
                    // the whole group.
                    WayPoint[] wayPoint = playersOnSamePos[i].tokens[0].GetParentScript().GetWayPoint();
                    // The sorting layer comes from the waypoint one before currentPos, so this
                    // needs a current position of at least 1.
                    int layer = wayPoint[playersOnSamePos[i].tokens[0].GetCurrentPos() - 1].layer;
                    int currentPosIndex = playersOnSamePos[i].tokens[0].GetCurrentPos();
                    if (currentPosIndex > 0)
                    {
                        currentPosIndex--;
                    }
                    Vector3 pos = wayPoint[currentPosIndex].pos;
                    GameObject temp = null;
                    if (playersOnSamePos[i].isOnHorizontalLane)
                    {
                        temp = Instantiate(tokensHorizontalPosPrefab, pos, Quaternion.identity);
                    }
                    else
                    {
                        temp = Instantiate(tokensVerticalPosPrefab, pos, Quaternion.identity);
                    }
                    // The prefab's child at index count − 1 holds the layout for that many tokens.
                    // For three tokens child 2 is used, and its children 0 to 2 give the slots, so
                    // the prefab needs as many layouts as the largest group.
                    Transform child = temp.transform.GetChild(playersOnSamePos[i].tokens.Count - 1);
                    for (int j = 0; j < playersOnSamePos[i].tokens.Count; j++)
                    {
                        // Tokens still moving are left alone, so an animation is not cut off by
                        // the layout.
                        if (!playersOnSamePos[i].tokens[j].IsTokenMoving())
                        {
                            playersOnSamePos[i].tokens[j].SetPos(child.GetChild(j).position);
                            playersOnSamePos[i].tokens[j].SetScale(child.GetChild(j).localScale.x);
                            // Each slot adds its own sorting order to the square's layer, so
                            // stacked tokens draw in the slot order the prefab defines.
                            playersOnSamePos[i].tokens[j].SetLayer(layer + child.GetChild(j).GetComponent<SpriteRenderer>().sortingOrder);
                        }
                    }
                    // The prefab copy only supplies slot positions and is destroyed as soon as
                    // they are copied.
                    Destroy(temp);
            }
        }


        public PlayerScript[] GetAllPlayers()
        {
            // Returns the live seat array itself, removed seats included as null entries.
            return playersScript;
        }
        /// <summary>
        /// This function should be called when game is completed
        /// </summary>
        public void StopGame()
        {
            // The flag is set before anything else, so IsGameEnded reports true during the
            // shutdown of each seat.
            isGameEnded = true;
            if (SocketController.instance != null)
            {
                SocketController.instance.ResetConnection();
            }
            if (playersScript != null)
            {
                for (int i = 0; i < playersScript.Length; i++)
                {
                    if (playersScript[i] != null)
                    {
                        playersScript[i].StopGame();
                    }
                }
            }
        }

        /// <summary>
        /// This function will show all the messages and gift to the player
        /// </summary>
        /// <param name="senderId">The player id of who sends the message or gift</param>
        /// <param name="receiverId">The player id of who receives the message or gift</param>
        /// <param name="title">
        /// The title is used to check of the message is a gift or message
        /// if it contains m then it will show a message if it contains c it will show a gift
        /// </param> 
        /// <param name="desc">
        /// The description contains the msg of the message itself or the gift name which has to be shown
        /// </param>
        public void ShowMessageAndChat(string senderId, string receiverId, string title, string desc)
        {
            // Runs through a coroutine so that message and gift animations can wait without
            // blocking the caller.
            StartCoroutine(WaitAndShowChatsAndGifts(senderId, receiverId, title, desc));
        }
        /// <summary>
        /// This function will show all the messages and gift to the player via animation
        /// </summary>
        /// <param name="senderId">The player id of who sends the message or gift</param>
        /// <param name="receiverId">The player id of who receives the message or gift</param>
        /// <param name="title">
        /// The title is used to check of the message is a gift or message
        /// if it contains m then it will show a message if it contains c it will show a gift
        /// </param> 
        /// <param name="desc">
        /// The description contains the msg of the message itself or the gift name which has to be shown
        /// </param>
        private IEnumerator WaitAndShowChatsAndGifts(string senderId, string receiverId, string title, string desc)
        {
            PlayerScript playerScript = GetPlayerObject(senderId);
            if (playerScript != null)
            {
                // The title must be exactly "m" or "c"; any other title, or a sender with no seat,
                // shows nothing.
                if (title == "m")
                {
                    GameObject messagePopUp = playerScript.GetMessagePopUp();
                    // A message waits while the sender's popup shows an earlier one; the popup's
                    // scale is then saved and restored after hiding, so the next message grows back
                    // to the same size.
                    yield return new WaitWhile(() => messagePopUp.activeSelf);
                    Vector3 size = messagePopUp.transform.localScale;
                    messagePopUp.transform.GetChild(0).GetComponent<Text>().text = desc;
                    messagePopUp.transform.localScale = Vector3.zero;
                    messagePopUp.SetActive(true);
                    messagePopUp.transform.DOScale(size, 0.4f);
                    yield return new WaitForSeconds(3f);
                    messagePopUp.transform.DOScale(Vector3.zero, 0.5f);
                    yield return new WaitForSeconds(0.6f);
                    messagePopUp.SetActive(false);
                    messagePopUp.transform.localScale = size;
                }
                else if (title == "c")
                {
                    PlayerScript playerReceiver = GetPlayerObject(receiverId);
                    if (playerReceiver != null)
                    {
                        Vector3 gitTargetPos = playerReceiver.GetGiftPos();
                        // The gift sprite is loaded by name from the Gift resources folder and
                        // shown on UI layer index 1, starting at the sender's gift position.
                        Sprite giftSprite = Resources.Load<Sprite>("Gift/" + desc);
                        GameObject giftPopUp = Instantiate(InGameUiManager.instance.GetGiftObject(), InGameUiManager.instance.GetLayers()[1]);
                        giftPopUp.GetComponent<Image>().sprite = giftSprite;
                        giftPopUp.transform.position = playerScript.GetGiftPos();
                        giftPopUp.transform.localScale = Vector3.zero;
                        giftPopUp.transform.DOScale(Vector3.one, 0.4f);
                        // Scale and move run together for 0.4 seconds, so the gift grows on its
                        // way to the receiver. It is destroyed 2 seconds after it appears.
                        giftPopUp.transform.DOMove(gitTargetPos, 0.4f);
                        yield return new WaitForSeconds(2f);
                        Destroy(giftPopUp);
                    }
                }
            }
            yield return new WaitForEndOfFrame();
        }



        /// <summary>
        /// This function will fetch the updated user data on each request 
        /// </summary>
        public void FetchUserData()
        {
            // The login request identifies the user by mobile number for normal logins and by
            // social id otherwise, both sent in the email field.
            PlayerPersonalDetails playerPersonalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
            LoginData loginData = new LoginData();
            if (playerPersonalDetails.loginType == LoginType.normal)
            {
                loginData.email = playerPersonalDetails.mobileNo;
            }
            else
            {
                loginData.email = playerPersonalDetails.socialId;
            }
            loginData.deviceId = SystemInfo.deviceUniqueIdentifier;
            // The login type sent is always the fixed text "phone", whatever the account's login
            // type.
            loginData.LoginType = "phone";

            string jsonString = JsonMapper.ToJson(loginData);
            // The reply is handled in OnServerResponseFound, which refreshes the stored personal
            // details and the balance.
            WebServices.instance.SendRequest(RequestType.Login, jsonString, true, true, OnServerResponseFound);
        }

        /// <summary>
        /// This function checks whether the bot is winner or not
        /// </summary>
        public bool IsBotWinner()
        {
            return isBotWinner;
        }
        /// <summary>
        /// This function checks whether the game is ended or not
        /// </summary>
        public bool IsGameEnded()
        {
            return isGameEnded;
        }

        /// <summary>
        /// This function is used on getting the chat response from the server
        /// </summary>
        /// <param name="serverResponse"></param> This is the response from the server
        public void OnMessageFound(string serverResponse)
        {
            JsonData data = JsonMapper.ToObject(serverResponse);
            // Messages sent by the local user are skipped, so the echo from the server does not
            // show a second time.
            if (data[0]["from"].ToString() != GlobalGameManager.instance.GetPlayerPersonalDetails().userId)
            {
                ShowMessageAndChat(data[0]["from"].ToString(), data[0]["to"].ToString(), data[0]["title"].ToString(), data[0]["desc"].ToString());
            }
        }

        /// <summary>
        /// This function is used on getting the bot response from the server
        /// </summary>
        /// <param name="serverResponse"></param> This is the response from the server
        public void OnBotFound(string serverResponse)
        {
            JsonData data = JsonMapper.ToObject(serverResponse);
            // Any reply text containing "Yes" sets the bot-winner flag; anything else clears it.
            if (data[0].ToString().Contains("Yes"))
            {
                isBotWinner = true;
            }
            else
            {
                isBotWinner = false;
            }
        }
        /// <summary>
        /// This function is used on getting the dice roll response from the server
        /// </summary>
        /// <param name="serverResponse"></param> This is the response from the server
        public void OnDiceResultFound(string serverResponse)
        {
            JsonData data = JsonMapper.ToObject(serverResponse);
            string userId = data[0]["userId"].ToString();
            // The local user's own rolls are ignored, since that roll was already handled on this
            // device.
            if (userId != GlobalGameManager.instance.GetPlayerPersonalDetails().userId)
            {
                // The server's dice number is 1-based: a 6 becomes 5, and values outside the
                // DiceNumber range, such as 0 or 7, are dropped.
                int diceRoll = int.Parse(data[0]["diceNumber"].ToString());
                diceRoll--;
                if (diceRoll >= 0 && diceRoll < Enum.GetNames(typeof(DiceNumber)).Length)
                {
                    PlayerScript playerScript = GetPlayerObject(userId);
                    if (playerScript != null)
                    {
                        playerScript.OnDiceRollEventFound((DiceNumber)diceRoll);
                    }
                }
            }
        }

        /// <summary>
        /// This function is used on getting the token move response from the server
        /// </summary>
        /// <param name="serverResponse"></param> This is the response from the server
        public void OnTokenMoveEventFound(string serverResponse)
        {
            JsonData data = JsonMapper.ToObject(serverResponse);
            string userId = data[0]["userId"].ToString();
            if (userId != GlobalGameManager.instance.GetPlayerPersonalDetails().userId)
            {
                // The same filter and 1-based dice conversion as for dice results apply;
                // tokenIndex is passed on without any range check here.
                int tokenIndex = int.Parse(data[0]["tokenIndex"].ToString());
                int diceRoll = int.Parse(data[0]["diceNum"].ToString());
                diceRoll--;
                if (diceRoll >= 0 && diceRoll < Enum.GetNames(typeof(DiceNumber)).Length)
                {
                    PlayerScript playerScript = GetPlayerObject(userId);
                    if (playerScript != null)
                    {
                        playerScript.OnTokenMoveEventFound(tokenIndex, (DiceNumber)diceRoll);
                    }
                }
            }
        }

        /// <summary>
        /// This function is used on getting the token turn timer response from the server
        /// </summary>
        /// <param name="serverResponse"></param> This is the response from the server
        public void OnPlayerTurnCountDownFound(string serverResponse)
        {
            JsonData data = JsonMapper.ToObject(serverResponse);
            if (currentPlayer != null)
            {
                // The countdown is shown on whichever seat currently holds the turn; nothing is
                // shown while no seat does.
                currentPlayer.ShowRemainingTime(float.Parse(data[0].ToString()));
            }
        }

        /// <summary>
        /// This function is used to get the current player
        /// </summary>
        /// <returns></returns> current player class
        public PlayerScript GetCurrentPlayer()
        {
            return currentPlayer;
        }

        /// <summary>
        /// This function is used to parse the player id whos turn it is from the server side
        /// </summary>
        /// <returns></returns> return the user id whose turn
        private string GetPlayerIdWhosTurn(JsonData data)
        {
            // Returns the first entry whose isturn field equals true, or "" when none does;
            // SwitchTurn then leaves every seat out of turn.
            for (int i = 0; i < data[0].Count; i++)
            {
                if (data[0][i]["isturn"].Equals(true))
                {
                    return data[0][i]["userId"].ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// This function is used to parse the player id who won the match
        /// </summary>
        /// <returns></returns> return the user id who won the match
        private string CheckWinnerId(JsonData data)
        {
            // Returns the first player flagged isWin, or "" when none is.
            for (int i = 0; i < data[0].Count; i++)
            {
                if (data[0][i]["isWin"].Equals(true))
                {
                    return data[0][i]["userId"].ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// This function is used to get the player information on game start,on turn switch or on join
        /// </summary>
        public void OnPlayerDataFound(string serverResponse)
        {
            JsonData data = JsonMapper.ToObject(serverResponse);
            // A winner in any packet is added once to the winners list, and the winner screen is
            // queued whatever the socket state.
            string winnerId = CheckWinnerId(data);
            if (winnerId != "")
            {
                MatchDetails matchData = GlobalGameManager.instance.GetMatchDetails();
                bool isWinnerExist = false;
                for (int i = 0; i < matchData.winnersList.Count; i++)
                {
                    if (winnerId == matchData.winnersList[i])
                    {
                        isWinnerExist = true;
                    }
                }
                if (!isWinnerExist)
                {
                    matchData.winnersList.Add(winnerId);
                }
                ShowWinnerScreen();
            }

            // While waiting, the searching screen gets the data and a waiting message. Only a
            // packet whose first entry has isStart true builds the match.
            if (SocketController.instance.GetSocketState() == SocketState.WaitingForOpponent)
            {
                if (SearchingScreenManager.instance != null)
                {
                    SearchingScreenManager.instance.OnServerResponseFound(data);
                      SearchingScreenManager.instance.ShowMessage("Waiting For Opponent");
                }
                
                // The count checks stop an empty list or an empty first entry from being indexed.
                if (data[0].Count > 0 && data[0][0].Count > 0 && data[0][0]["isStart"].Equals(true))
                {
                    Debug.LogError("started ...");
                    SocketController.instance.SetTableId(data[0][0]["tableId"].ToString());
                    MatchDetails matchDetails = GlobalGameManager.instance.GetMatchDetails();
                    // Player details are rebuilt from the server list in its order.
                    // InitializeBoard then rotates this list so the local user sits on seat 0.
                    matchDetails.playerDetails = new PlayerDetails[data[0].Count];
                    for (int i = 0; i < data[0].Count; i++)
                    {
                        PlayerDetails playerDetails = new PlayerDetails();
                        if (data[0][i].Keys.Contains("isOneKill"))
                        {
                            playerDetails.isOneKill = int.Parse(data[0][i]["isOneKill"].ToString()) > 0;
                        }
                        
                        playerDetails.userId = data[0][i]["userId"].ToString();
                        playerDetails.userName = data[0][i]["userName"].ToString();
                        // Lives are parsed as a float and then truncated, so "3.0" becomes 3 and
                        // "2.9" becomes 2.
                        playerDetails.playerLife = (int)float.Parse(data[0][i]["totalLifes"].ToString());
                        playerDetails.profileUrl = data[0][i]["image"].ToString();
                        playerDetails.Score = data[0][i]["Score"].ToString();
                           playerDetails.DownLoadIMage(null);
                        matchDetails.playerDetails[i] = playerDetails;
                    }
                    GlobalGameManager.instance.SetMatchDetails(matchDetails);
                    // Init must run before ReadPlayerData, because ReadPlayerData finds seats by
                    // id. Init also sets Game_Running, so later packets take the branch below.
                    Init(matchDetails);
                    InGameUiManager.instance.DestroyOldScreen(InGameScreens.SearchingScreen);
                    ReadPlayerData(data);
                    // The turn starts only after ReadPlayerData has stored token positions, so the
                    // delayed SyncTokenPos in the switch uses this packet's data.
                    SwitchTurn(false, GetPlayerIdWhosTurn(data));
                }
                
            }
            else if (SocketController.instance.GetSocketState() == SocketState.Game_Running)
            {
                ReadPlayerData(data);
                SwitchTurn(false, GetPlayerIdWhosTurn(data));
            }
        }



        private void ReadPlayerData(JsonData data)

        {
            // Seat data is looked up by id, but token rows are stored by the entry's index in the
            // server list.
            for (int i = 0; i < data[0].Count; i++)
            {
                PlayerScript playerScript = GetPlayerObject(data[0][i]["userId"].ToString());
                if (playerScript != null)
                {
                    int playerLife = (int)float.Parse(data[0][i]["totalLifes"].ToString());
                    int winningCoins = int.Parse(data[0][i]["randomBooster"].ToString());
                    int diceChoice = int.Parse(data[0][i]["choiseBooster"].ToString());
                    // isOneKill is optional; when it is missing, the seat's current setting is
                    // left as it is.
                    if (data[0][i].Keys.Contains("isOneKill"))
                    {
                        playerScript.SetIsOneKill((int.Parse(data[0][i]["isOneKill"].ToString()) > 0));
                    }
                    Debug.LogError(data[0][i]["Score"].ToString());
                    playerScript.Update_player_score(data[0][i]["Score"].ToString());
                    playerScript.UpdateLife(playerLife);
                }
                // Only entries whose status contains "Active" update token rows; any other status
                // marks the matching seat as left.
                if (data[0][i]["status"].ToString().Contains("Active"))
                {
                    if (i < tokenPos.playerTokenPosData.Length)
                    {
                        tokenPos.playerTokenPosData[i].userId = data[0][i]["userId"].ToString();
                        // A row is filled only when the server sends no more tokens than the row
                        // has slots. The userId is still written, so the row keeps its earlier
                        // positions.
                        if (data[0][i]["fourToken"].Count <= tokenPos.playerTokenPosData[i].tokenPos.Length)
                        {
                            for (int j = 0; j < data[0][i]["fourToken"].Count; j++)
                            {
                                tokenPos.playerTokenPosData[i].tokenPos[j].tokenId = int.Parse(data[0][i]["fourToken"][j]["tokenIndex"].ToString());
                                tokenPos.playerTokenPosData[i].tokenPos[j].tokenPos = int.Parse(data[0][i]["fourToken"][j]["position"].ToString());
                            }
                        }
                    }
                }
                else
                {
                    PlayerScript playerObject = GetPlayerObject(data[0][i]["userId"].ToString());
                    if (playerObject != null)
                    {
                        playerObject.OnPlayerLeft();
                    }
                }
            }
        }

        /// <summary>
        /// This function is called when match is started
        /// </summary>
        public void OnMatchStartCountDownFound(string serverResponse)
        {
            JsonData data = JsonMapper.ToObject(serverResponse);
            if (SearchingScreenManager.instance != null)
            {
                // The countdown is truncated for the tournament test, while the full float decides
                // the timeout.
                int remainingTime = (int)float.Parse(data[0].ToString());
                // A value of -0.5 truncates to 0 and takes the tournament message path. A value of
                // -1.2 truncates to -1, so even tournaments leave at once.
                if (float.Parse(data[0].ToString()) <= 0)
                {
                    SearchingScreenManager.instance.ShowMessage("Opponent waiting time out.");
                    if (remainingTime == 0 && GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.TOURNAMENT)
                    {
                        SocketController.instance.LeaveTable();
                        // Tournament players leave the table, see the message and go back to the
                        // menu only after pressing OK.
                        InGameUiManager.instance.ShowMessage("Opponent not found, but don't worry you will be considered as a winner for this round.",delegate
                        {
                            LoadMainMenu();
                        },"OK");
                    }
                    else
                    {
                        SocketController.instance.LeaveTable();
                        LoadMainMenu();
                    }
                }
                else
                {
                    SearchingScreenManager.instance.ShowRemainingTime(data[0].ToString());
                }
            }
        }

        /// <summary>
        /// This function is a response founder 
        /// </summary>
        /// <param name="serverResponse"></param> This is the response from the server
        public void OnServerResponseFound(RequestType requestType, string serverResponse, bool isShowErrorMessage, string errorMessage)
        {
            PlayerPersonalDetails playerPersonalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
            if (requestType == RequestType.Login)
            {
                // Only a login reply with no error and a non-empty body is parsed, and it is
                // applied only when success is 1.
                if (errorMessage.Length <= 0 && serverResponse.Length > 0)
                {
                    JsonData data = JsonMapper.ToObject(serverResponse);
                    int success = int.Parse(data["success"].ToString());
                    if (success == 1)
                    {
                        GlobalGameManager.instance.SetUserId(data["result"]["userId"].ToString());
                        if (data["result"]["kycStatus"] != null)
                        {
                            // KYC is approved only when the status text contains "Verified"; when
                            // the field is missing, the stored flag stays unchanged.
                            if (data["result"]["kycStatus"].ToString().Contains("Verified"))
                            {
                                playerPersonalDetails.isKycApproved = true;
                            }
                            else
                            {
                                playerPersonalDetails.isKycApproved = false;
                            }
                        }
                        // Missing or empty wallet fields reset the stored value to "000" instead
                        // of keeping the old one.
                        if (data["result"]["mainWallet"] != null && data["result"]["mainWallet"].ToString().Length > 0)
                        {
                            playerPersonalDetails.mainWallet = data["result"]["mainWallet"].ToString();
                        }
                        else
                        {
                            playerPersonalDetails.mainWallet = "000";
                        }
                        if (data["result"]["winWallet"] != null && data["result"]["winWallet"].ToString().Length > 0)
                        {
                            playerPersonalDetails.winWallet = data["result"]["winWallet"].ToString();
                        }
                        else
                        {
                            playerPersonalDetails.winWallet = "000";
                        }
                        // Name, email, social id, mobile and referral code are replaced only when
                        // the reply has a non-empty value.
                        if (data["result"]["name"] != null && data["result"]["name"].ToString().Length > 0)
                        {
                            playerPersonalDetails.userName = data["result"]["name"].ToString();
                        }
                        if (data["result"]["emailId"] != null && data["result"]["emailId"].ToString().Length > 0)
                        {
                            playerPersonalDetails.emailId = data["result"]["emailId"].ToString();
                        }
                        if (data["result"]["socialId"] != null && data["result"]["socialId"].ToString().Length > 0)
                        {
                            playerPersonalDetails.socialId = data["result"]["socialId"].ToString();
                        }
                        if (data["result"]["mobile"] != null && data["result"]["mobile"].ToString().Length > 0)
                        {
                            playerPersonalDetails.mobileNo = data["result"]["mobile"].ToString();
                        }
                        if (data["result"]["referalCode"] != null && data["result"]["referalCode"].ToString().Length > 0)
                        {
                            playerPersonalDetails.referralCode = data["result"]["referalCode"].ToString();
                        }
                        if (data["result"]["availableBalance"] != null && data["result"]["availableBalance"].ToString().Length > 0)
                        {
                            playerPersonalDetails.coins = data["result"]["availableBalance"].ToString();
                        }
                        else
                        {
                            playerPersonalDetails.coins = "0";
                        }
                        GlobalGameManager.instance.SetPlayerPersonalDetails(playerPersonalDetails);
                        // Listeners of the static balance event get the new coin text, "0" when
                        // the reply has no balance.
                        UpdateBalanceEvent?.Invoke(playerPersonalDetails.coins);
                    }
                }
            }
        }

        /// <summary>
        /// This function will show the winner screen
        /// </summary>
        public void ShowWinnerScreen()
        {
            // The screen opens 2 seconds later through Invoke by method name, so renaming
            // ShowWinning breaks this call without a compile error.
            Invoke("ShowWinning", 2f);
        }


        private void ShowWinning()
        {
            // Several calls within the delay still show the winner screen only once, because it is
            // opened only if not already active.
            if (InGameUiManager.instance.IsScreenActive(InGameScreens.WinnerScreen))
            {

            }
            else
            {
                InGameUiManager.instance.ShowScreen(InGameScreens.WinnerScreen);
            }
        }
        /// <summary>
        /// These functions are used for the animation when the token win 
        /// </summary>
        public void ShowTokenWinAnimation()
        {
            StartCoroutine(WaitAndShowTokenWinAnimation());
        }
        private IEnumerator WaitAndShowTokenWinAnimation()
        {
            // Each call turns the animation on and turns it off 2 seconds later.
            tokenAnimation.SetActive(true);
            yield return new WaitForSeconds(2f);
            tokenAnimation.SetActive(false);
        }
        /// <summary>
        /// These functions are used to download the user profile so these are used to download the various profile
        /// </summary>
        public void DownloadUserProfile(string userId)
        {
            // The local user is never downloaded here, and ids already in the profile cache are
            // skipped.
            if (userId != GlobalGameManager.instance.GetPlayerPersonalDetails().userId)
            {
                bool isAvailable = false;
                for (int i = 0; i < playerProfileData.Count; i++)
                {
                    if (playerProfileData[i].userId == userId)
                    {
                        isAvailable = true;
                        break;
                    }
                }

                if (!isAvailable)
                {
                    StartCoroutine(WaitAndDownloadOpponentProfile(userId));
                }
            }
        }

        /// <summary>
        /// Cache of opponent profile sprites by user id, filled by WaitAndDownloadOpponentProfile
        /// and read by GetOpponentSprite.
        /// </summary>
        private List<PlayerProfileData> playerProfileData = new List<PlayerProfileData>();
        /// <summary>
        /// These function define the opponenet player profle exists or not if not then it search the user profile 
        /// </summary>
        /// <returns></returns>
        private IEnumerator WaitAndDownloadOpponentProfile(string userId)
        {
            UserIdData sendUserId = new UserIdData();
            sendUserId.userId = userId;
            bool isPlayerProgressDataDownloaded = false;
            bool isProfileDownloaded = false;
            PlayerProgressData opponentProgressData = null;
            // The progress request runs first; its callback always raises the done flag, so the
            // wait below ends even on an error reply.
            WebServices.instance.SendRequest(RequestType.GetplayerProgressData, JsonMapper.ToJson(sendUserId), true, true, (requestType, serverResponse, isShowErrorMessage, errorMessage) =>
            {
                if (serverResponse.Length > 0 && errorMessage.Length <= 0)
                {
                    JsonData data = JsonMapper.ToObject(serverResponse);
                    if (data["success"].ToString().Contains("1") && data["result"]["playerProgress"] != null)
                    {
                        string playerProgress = data["result"]["playerProgress"].ToString();
                        // Progress text of 10 characters or fewer is ignored. Longer text has its
                        // backslashes removed before it is parsed into progress data.
                        if (playerProgress.Length > 10)
                        {
                            playerProgress = playerProgress.Replace("\\", "");
                            opponentProgressData = PlayerPrefsData.GetPlayerProgressData(playerProgress);
                        }
                    }
                }
                isPlayerProgressDataDownloaded = true;
            });
            // The coroutine waits until the progress callback has run.
            yield return new WaitUntil(delegate
            {
                return isPlayerProgressDataDownloaded;
            });
            if (opponentProgressData != null)
            {
                if (opponentProgressData.socialId.Length > 0)
                {
                    // A user with a social id and either no picture name or one containing the
                    // facebook login type gets a remote picture. The URL is built from the social
                    // id, and the default user icon is cached if the download fails.
                    if (opponentProgressData.profilePicture == "" || opponentProgressData.profilePicture.Contains(LoginType.facebook + ""))
                    {
                        string facebook_profile_url = "http://graph.facebook.com/" + opponentProgressData.socialId + "/picture?type=large";
                        WebServices.instance.DownloadImage_banner(facebook_profile_url, "facebook", delegate (Sprite downloadedSprite, string imageName)
                        {
                            if (downloadedSprite != null)
                            {
                                downloadedSprite.name = imageName;
                                PlayerProfileData profileData = new PlayerProfileData();
                                profileData.userProfile = downloadedSprite;
                                profileData.userId = userId;
                                playerProfileData.Add(profileData);
                            }
                            else
                            {
                                PlayerProfileData profileData = new PlayerProfileData();
                                profileData.userProfile = Resources.Load<Sprite>("user_icon/user");
                                profileData.userId = userId;
                                playerProfileData.Add(profileData);
                            }
                            isProfileDownloaded = true;
                        });
                    }
                    else
                    {
                        if (opponentProgressData.profilePicture.Contains(LoginType.facebook + ""))
                        {
                            PlayerProfileData profileData = new PlayerProfileData();
                            profileData.userProfile = Resources.Load<Sprite>("user_icon/user");
                            profileData.userId = userId;
                            playerProfileData.Add(profileData);
                        }
                        else if (opponentProgressData.profilePicture.Length > 0)
                        {
                            PlayerProfileData profileData = new PlayerProfileData();
                            profileData.userProfile = Resources.Load<Sprite>("user_icon/" + opponentProgressData.profilePicture);
                            profileData.userId = userId;
                            playerProfileData.Add(profileData);
                        }
                        else
                        {
                            PlayerProfileData profileData = new PlayerProfileData();
                            profileData.userProfile = Resources.Load<Sprite>("user_icon/user");
                            profileData.userId = userId;
                            playerProfileData.Add(profileData);
                        }
                        isProfileDownloaded = true;
                    }
                }
                else
                {
                    if (opponentProgressData.profilePicture.Contains(LoginType.facebook + ""))
                    {
                        PlayerProfileData profileData = new PlayerProfileData();
                        profileData.userProfile = Resources.Load<Sprite>("user_icon/user");
                        profileData.userId = userId;
                        playerProfileData.Add(profileData);
                    }
                    else if (opponentProgressData.profilePicture.Length > 0)
                    {
                        PlayerProfileData profileData = new PlayerProfileData();
                        profileData.userProfile = Resources.Load<Sprite>("user_icon/" + opponentProgressData.profilePicture);
                        profileData.userId = userId;
                        playerProfileData.Add(profileData);
                    }
                    else
                    {
                        PlayerProfileData profileData = new PlayerProfileData();
                        profileData.userProfile = Resources.Load<Sprite>("user_icon/user");
                        profileData.userId = userId;
                        playerProfileData.Add(profileData);
                    }
                    isProfileDownloaded = true;
                }
            }
            else
            {
                // With no usable progress data, the default user icon is cached, so the player
                // still gets a profile entry.
                PlayerProfileData profileData = new PlayerProfileData();
                profileData.userProfile = Resources.Load<Sprite>("user_icon/user");
                profileData.userId = userId;
                playerProfileData.Add(profileData);
                isProfileDownloaded = true;
            }
            // The coroutine waits for the image callback; every non-download branch has already
            // set the flag.
            yield return new WaitUntil(delegate
            {
                return isProfileDownloaded;
            });


            


            // The seat's picture is updated only while the game is running, so a sprite downloaded
            // during search is only cached for later.
            if (SocketController.instance.GetSocketState() == SocketState.Game_Running)
            {
                PlayerScript playerScript = GetPlayerObject(userId);
                if (playerScript != null)
                {
                    playerScript.UpdatedPlayerProfile(GetOpponentSprite(userId));
                }
            }
        }

        /// <summary>
        /// These functions return the player profile sprite with respect to the user id
        /// </summary>
        /// <param name="userId"></param> user id of player whos profile sprite has to replace
        public Sprite GetOpponentSprite(string userId)
        {
            // Returns the cached sprite for the id, or loads the default user icon when the id is
            // not cached.
            for (int i = 0; i < playerProfileData.Count; i++)
            {
                if (playerProfileData[i].userId == userId)
                {
                    return playerProfileData[i].userProfile;
                }
            }
            return Resources.Load<Sprite>("user_icon/user");
        }


        public delegate void UpdateBalance(string coin);
        /// <summary>
        /// Static, so subscribers stay attached across manager instances and must unsubscribe
        /// themselves; it is raised after each successful login refresh.
        /// </summary>
        public static event UpdateBalance UpdateBalanceEvent; 
    }
}
