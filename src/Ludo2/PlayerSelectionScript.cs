/*
 * Lets the player choose the number of players, the token colour, the game mode, team-up and then
 * a table to join, before the game scene loads. Start picks the token artwork from PlayerPrefs and
 * sets the defaults through LoadData. For server-backed modes it also requests the room list.
 * OnServerResponseFound passes a good reply to OnRoomDataFound, which sorts the public tables into
 * three lists keyed by player count minus two. UpdateRoomDetails rebuilds the visible rows from
 * the list for the current count whenever the count or the table changes. The Play button, the row
 * buttons and menu_request_room_create each check the entry fee against the coin balance. Each
 * then fills MatchDetails, hands it to GlobalGameManager and loads the game scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using Newtonsoft.Json;
namespace Ludo2
{
    /// <summary>
    /// One joinable table built from the server room list. entryAmount and commission, a
    /// percentage, come from the server, and winningAmount is derived from them. RoomTime is a
    /// number of seconds held as text and is used for timer games.
    /// </summary>
    [System.Serializable]
    public class RoomData
    {
        public string roomId;
        public string roomName;
        public double entryAmount;
        public double winningAmount;
        public double commission;
        public int playercount;
        public string RoomTime,RoomType;

    }
    public class PlayerSelectionScript : MonoBehaviour
    {
        public GameObject player2, player4;
        public GameObject roomSelectionParent;
        public Sprite activeSprite, deactiveSprite;
        public Text entryAmountText;
        public Text winAmountText;
        public Button[] playerCheckMark;
        public Image[] colorCheckMark;
        public Text[] ColorCheck;
        [SerializeField]
        List<List<RoomData>> roomsList = new List<List<RoomData>>();
        [SerializeField] private MatchDetails matchDetails;
        public Transform context_bets_private;
        public Transform context_bets_online;
        public Transform timer_context_bets_online;
        public GameObject pref_bet_select;
        public GameObject pref_bet_select_timer;
        /// <summary>
        /// Position of the selected table in the list for the current player count. It is reset to
        /// 0 whenever the count changes.
        /// </summary>
        private int currentRoomIndex = 0;
        /// <summary>
        /// Room id of the private table from the server list. Play With Friends uses it as the room
        /// instead of the selected table's id.
        /// </summary>
        public string friendRoom;
        public Text Header;
        public Image[] tokensSprite;
        public Sprite[] selectedTokenSprite;
        public Image[] PlayerTicks;
        public Sprite[] LogoAsPerPlayerNo;
        public Image Logo;
        public Button[] ModeCheckMark;
        public Image[] ModeSelectTicks;
        /// <summary>
        /// Set only by SelectMode, and true only for mode index 1.
        /// </summary>
        bool isQuickMode = false;
        /// <summary>
        /// Flipped by OnSelectTeamUp. LoadData and a 2-player choice first set it true so that the
        /// flip leaves it false.
        /// </summary>
        bool isTeamUp;
        public Image TeamUpCheckImage;
        public Button TeamUpBotton;
        public Color SelectedTokenTextColor;
        // Start is called before the first frame update
        void Start()
        {
            MainMenuController.instance.ToggleButtonLock(false);
            // PlayerPrefs returns 0 for a missing key, so a new player gets tokenType1. Any stored
            // value other than 0, 1 or 2 gets tokenType4.
            if(PlayerPrefs.GetInt("tokennumber") == 0)
            {
                selectedTokenSprite = GlobalGameManager.instance.tokenType1;
            }
            else if (PlayerPrefs.GetInt("tokennumber") == 1)
            {
                selectedTokenSprite = GlobalGameManager.instance.tokenType2;
            }
            else if (PlayerPrefs.GetInt("tokennumber") == 2)
            {
                selectedTokenSprite = GlobalGameManager.instance.tokenType3;
            }
            else
            {
                selectedTokenSprite = GlobalGameManager.instance.tokenType4;
            }

            // The chosen sprite set must hold at least as many sprites as there are token images.
            for (int i = 0; i < tokensSprite.Length; i++)
            {
                tokensSprite[i].sprite = selectedTokenSprite[i];
            }
            
            // One list per player count of 2, 3 and 4. They must exist before LoadData runs,
            // because its UpdateRoomDetails call indexes them even while they are empty.
            for(int i = 0;i<3;i++)
            {
                roomsList.Add(new List<RoomData>()); 
            }
            matchDetails = GlobalGameManager.instance.GetMatchDetails();
            LoadData();
            
            // Only server-backed modes fetch tables, and the loading screen stays up until
            // OnServerResponseFound removes it. Timer games send a body asking for timer tables,
            // and other modes send an empty JSON object.
            if(matchDetails.gameMode != GameMode.OffLine && matchDetails.gameMode != GameMode.LOCAL_PLAYER)
            {
                MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);
               if(GlobalGameManager.instance.istimer_game)
               {
                WebServices.instance.SendRequest(RequestType.GetLudoRoomDetails,"{\"timer\":1}",
                true,
                true,
                OnServerResponseFound);
               }
               else
               {WebServices.instance.SendRequest(RequestType.GetLudoRoomDetails,"{}",
                true,
                true,
                OnServerResponseFound);}
            }else{
                // Offline and local-player games use no tables, so the table picker is hidden.
                roomSelectionParent.SetActive(false);
            }

            // Children are found by name, so the scene objects must keep the names Play,
            // CreateRoom and JoinRoom for these lines to work.
            if (matchDetails.gameMode == GameMode.PlAY_WITH_FRIENDS)
            {
                this.transform.Find("Play").gameObject.SetActive(false);
                roomSelectionParent.transform.Find("Play").gameObject.SetActive(false);
                this.transform.Find("JoinRoom").gameObject.SetActive(true);
                Header.text = "Play With Friends";
            }
            else if(matchDetails.gameMode == GameMode.ONLINE){
                player2.SetActive(false); player4.SetActive(false);
                this.transform.Find("Play").gameObject.SetActive(false);
                this.transform.Find("CreateRoom").gameObject.SetActive(false);
                this.transform.Find("JoinRoom").gameObject.SetActive(false);
                Header.text = "Online Tournament";
            }
            else {
                this.transform.Find("Play").gameObject.SetActive(true);
                roomSelectionParent.transform.Find("Play").gameObject.SetActive(true);
                this.transform.Find("CreateRoom").gameObject.SetActive(false);
                this.transform.Find("JoinRoom").gameObject.SetActive(false);

            }
        }

        /// <summary>
        /// Resets every choice to its default: two players, the first colour (BLUE), mode 0 and
        /// team-up off. Its UpdateRoomDetails call runs before any server reply, so with empty
        /// lists it only clears old rows.
        /// </summary>
        void LoadData(){
            DeselectAllPlayer();
            DeselectAllTokens();
            playerCheckMark[0].interactable = false;
            PlayerTicks[0].enabled = true;
            matchDetails.numberOfPlayers = 2;
            currentRoomIndex = 0;
            UpdateRoomDetails();
           
            ColorCheck[0].color = SelectedTokenTextColor;
            colorCheckMark[0].enabled = true;

            if (matchDetails.gameMode == GameMode.ONLINE){
                 // In ONLINE mode, noplayer makes four players the default. Button index 2 gives
                 // numberOfPlayers 4.
                 if(GlobalGameManager.instance.noplayer) OnSelectPlayer(2);
                else OnSelectPlayer(0);
            }
            else OnSelectPlayer(0);
            matchDetails.userChoosenColor = BoardColors.BLUE;

            DeselectAllModes();
            SelectMode(0);

            // Set true so that the flip in OnSelectTeamUp turns team-up off and hides its tick.
            isTeamUp = true;
            OnSelectTeamUp();
        }

        void DeselectAllPlayer(){
            for(int i = 0;i<playerCheckMark.Length;i++){
                playerCheckMark[i].interactable = true;
                PlayerTicks[i].enabled = false;
            }
        }

        void DeselectAllModes(){
            for(int i = 0;i<ModeCheckMark.Length;i++){
                ModeCheckMark[i].interactable = true;
                ModeSelectTicks[i].enabled = false;
            }
        }

        /// <summary>
        /// The chosen mode's button is made non-interactable while it is selected. Index 1 turns on
        /// quick mode and any other index turns it off.
        /// </summary>
        public void SelectMode(int Index){
            DeselectAllModes();
            ModeCheckMark[Index].interactable = false;
            ModeSelectTicks[Index].enabled = true;
            isQuickMode = Index == 1;
        }

        void DeselectAllTokens(){
            for(int i = 0;i<colorCheckMark.Length;i++){
                colorCheckMark[i].enabled = false;
                ColorCheck[i].color = Color.white;
            }
        }
        public void OnSelectTeamUp(){
            isTeamUp = !isTeamUp;
            ToggleTeamUpTic(isTeamUp);
        }
        void ToggleTeamUpTic(bool yes){
            TeamUpCheckImage.enabled = yes;
        }

        /// <summary>
        /// playerCount is a button index, not a count: numberOfPlayers becomes playerCount+2, so 0
        /// means two players and 2 means four. After every tick image is disabled, index 0 hides
        /// tick 2's object and any other index hides tick 0's.
        /// </summary>
        public void OnSelectPlayer(int playerCount){
            Debug.Log("onselect player "+ playerCount);
            SoundManager.instance.PlaySound(Sounds.Click);
            DeselectAllPlayer();
            if (playerCount == 0)
            {
                PlayerTicks[playerCount].gameObject.SetActive(true);
                PlayerTicks[playerCount].enabled = true;
                PlayerTicks[2].gameObject.SetActive(false);
            }
            else
            {
                PlayerTicks[playerCount].gameObject.SetActive(true);
                PlayerTicks[playerCount].enabled = true;
                PlayerTicks[0].gameObject.SetActive(false);
            }
            playerCheckMark[playerCount].interactable = false;
            matchDetails.numberOfPlayers = playerCount+2;
            // The table index resets because the list for the new count may hold fewer tables.
            currentRoomIndex = 0;
            OnPlayerChangeLogoChane(matchDetails.numberOfPlayers);
            UpdateRoomDetails();
        }

        void OnPlayerChangeLogoChane(int noOfPlayers){
            // The logo array is indexed by count minus two, the same key as roomsList.
            Logo.sprite = LogoAsPerPlayerNo[noOfPlayers-2];
            // Two-player games cannot team up. isTeamUp is forced false through the flip and the
            // button is locked. Other counts unlock the button but keep the current choice.
            if(noOfPlayers == 2){isTeamUp = true;OnSelectTeamUp();TeamUpBotton.interactable = false;}
            else TeamUpBotton.interactable = true;
        }

        public void OnSelectColor(int colorIndex){
            SoundManager.instance.PlaySound(Sounds.Click);
            DeselectAllTokens();
            ColorCheck[colorIndex].color = SelectedTokenTextColor;
            colorCheckMark[colorIndex].enabled = true;
            // colorIndex is cast straight to BoardColors, so the order of the colour buttons must
            // match the enum order.
            matchDetails.userChoosenColor =(BoardColors)colorIndex;
        }

        /// <summary>
        /// Steps the selected table forward or back with wrap-around. With 3 tables, Next from
        /// index 2 gives 0, and Previous from 0 gives 2.
        /// </summary>
        public void OnChangeRoom(bool isClickOnNextButton){

                Debug.Log("rommsssss = "+JsonConvert.SerializeObject(roomsList[0]));
                Debug.Log("change room call = "+isClickOnNextButton.ToString());
                SoundManager.instance.PlaySound(Sounds.Click);
                if(isClickOnNextButton)
                {
                currentRoomIndex++;
                if(currentRoomIndex >= roomsList[matchDetails.numberOfPlayers-2].Count){
                    currentRoomIndex = 0;
                }
                    }
                    else
                    {
                        currentRoomIndex--;
                        if(currentRoomIndex < 0){
                            currentRoomIndex = roomsList[matchDetails.numberOfPlayers -2].Count - 1;
                        }
                    }
                UpdateRoomDetails();
            
            
        }

        void UpdateRoomDetails()
        {
            // The summary texts change only when the current index is inside the list, so with no
            // tables the old texts remain.
            if(roomsList[matchDetails.numberOfPlayers-2].Count > currentRoomIndex){
                // The prize is the pot minus the commission percentage. For example, an entry of
                // 10 with 2 players makes a pot of 20, and a commission of 10 takes 2, leaving 18.
                double totalContribute = roomsList[matchDetails.numberOfPlayers-2][currentRoomIndex].entryAmount*matchDetails.numberOfPlayers;
                // The prize is written back into the RoomData, so later reads of winningAmount,
                // including the start handlers, see the value for this player count.
                roomsList[matchDetails.numberOfPlayers-2][currentRoomIndex].winningAmount = totalContribute - (totalContribute * (roomsList[matchDetails.numberOfPlayers-2][currentRoomIndex].commission/100));
                entryAmountText.text = roomsList[matchDetails.numberOfPlayers-2][currentRoomIndex].entryAmount.ToString("0.00");
                winAmountText.text = Utility.ParseFloatIntoString( roomsList[matchDetails.numberOfPlayers-2][currentRoomIndex].winningAmount);
            }

            //=============Runtime rooms change=======================
            int i =0;

            // Old rows of all three lists are cleared before rebuilding. Destroy takes effect at
            // the end of the frame, so the old rows are still children until then.
            foreach (Transform t in context_bets_private)
            {
                Destroy(t.gameObject);
            }
            foreach (Transform t in context_bets_online)
            {
                Destroy(t.gameObject);
            }
            foreach (Transform t in timer_context_bets_online)
            {
                Destroy(t.gameObject);
            }

            // One row is built per table of the current count. Friends mode uses the private
            // container, timer games the timer container and all other modes the online container.
            // The object three levels above the chosen container is switched on so the rows can be
            // seen.
            foreach(RoomData a in roomsList[matchDetails.numberOfPlayers-2])
            {
                // This is a per-row copy for the click closure. Capturing i itself would give
                // every row the loop's final value.
                int currentindex = i;
                GameObject nw;
                if(GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.PlAY_WITH_FRIENDS)
                {
                    context_bets_private.parent.parent.parent.gameObject.SetActive(true);
                    nw = Instantiate(pref_bet_select, context_bets_private);
                }
                else if (GlobalGameManager.instance.istimer_game)
                {
                    timer_context_bets_online.parent.parent.parent.gameObject.SetActive(true);
                    nw = Instantiate(pref_bet_select_timer, timer_context_bets_online);
                }
                else
                {
                    context_bets_online.parent.parent.parent.gameObject.SetActive(true);
                    nw = Instantiate(pref_bet_select, context_bets_online);
                }
                if(GlobalGameManager.instance.istimer_game)
                {
                     Debug.Log("player count = "+a.playercount+" entry amount = "+ a.entryAmount);
                     // RoomTime is in seconds, so 150 shows as "2m 30s".
                     nw.transform.Find("time").GetComponent<Text>().text = (Convert.ToInt32(a.RoomTime) /60) .ToString() + "m " + (Convert.ToInt32(a.RoomTime) %60).ToString()+"s";
                     nw.transform.Find("time_img").gameObject.SetActive(true);
                     nw.transform.Find("time").gameObject.SetActive(true);
                     nw.transform.Find("Player").GetComponent<Text>().text = matchDetails.numberOfPlayers.ToString() + " Player";
                     nw.transform.Find("winamt").GetComponent<Text>().text = a.winningAmount.ToString();
                     nw.transform.Find("Entry").GetComponent<Text>().text = a.entryAmount.ToString();
                     nw.transform.Find("playercount").GetComponent<Text>().text = a.playercount.ToString() + " Joined";
                }
                else
                {
                     Debug.Log("player count = "+a.playercount+" entry amount = "+ a.entryAmount);
                     nw.transform.Find("winamt").GetComponent<Text>().text = a.winningAmount.ToString();
                     nw.transform.Find("Entry").GetComponent<Text>().text = a.entryAmount.ToString();
                     nw.transform.Find("time_img").gameObject.SetActive(false);
                     nw.transform.Find("time").gameObject.SetActive(false);
                     nw.transform.Find("playercount").GetComponent<Text>().text =  "Player : " +  a.playercount.ToString();
                }
                // A row click selects that table and starts the game at once through
                // play_button_click.
                nw.GetComponent<Button>().onClick.AddListener(() =>
                {
                    play_button_click(currentindex);
                });
                i++;
            }


            Debug.LogError("roooms updated");
        }

        /// <summary>
        /// Same start flow as the "play" button, except that only OffLine skips the table path
        /// here. LOCAL_PLAYER therefore looks up a table in this method.
        /// </summary>
        public void menu_request_room_create()
        {
            if(matchDetails.gameMode != GameMode.OffLine)
            {
                // matchDetails is fetched again before the table lookup, so numberOfPlayers comes
                // from the stored details.
                matchDetails = GlobalGameManager.instance.GetMatchDetails();
                Debug.LogError("before parsing");
                RoomData selectedRoom = roomsList[matchDetails.numberOfPlayers-2][currentRoomIndex];
                // The entry fee is compared with the coin balance parsed from text. A higher fee
                // shows a message and the game does not start.
                if(selectedRoom.entryAmount > double.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().coins)){
                    MainMenuController.instance.ShowMessage("You don't have sufficient balance please add balance to continue");
                    return;
                }
                Debug.LogError("after parsing");
                // Friends mode plays in the private room found by OnRoomDataFound and marks this
                // player as the creator. Other modes join the selected public table.
                if (matchDetails.gameMode == GameMode.PlAY_WITH_FRIENDS)
                {
                    matchDetails.isRoomCreator = true;
                    matchDetails.roomId = friendRoom;
                }
                else
                {
                    matchDetails.roomId = selectedRoom.roomId;
                }
                // Amounts are stored as text with two decimals, so 18 becomes "18.00".
                matchDetails.entryAmount = selectedRoom.entryAmount.ToString("0.00");
                matchDetails.winnigAmount = selectedRoom.winningAmount.ToString("0.00");
                matchDetails.isQuickMode = isQuickMode;
            }
            else
            {
                // Games that skip the table path carry no room and no stake.
                GlobalGameManager.instance.GetMatchDetails().roomId = "";
                GlobalGameManager.instance.GetMatchDetails().entryAmount = "0";
                GlobalGameManager.instance.GetMatchDetails().winnigAmount = "0";
            }
            GlobalGameManager.instance.SetMatchDetails(matchDetails);
            MainMenuController.instance.LoadInGameScene();
        }

        public void OnClickOnButton(string eventName){
            // The sound plays before the lock check, so a click made while locked still sounds.
            SoundManager.instance.PlaySound(Sounds.Click);
          if(MainMenuController.instance.ISButtonLock()){
          Debug.Log("Button is lock");
          return;
        }
        // The lock is taken before the event is handled, so further clicks are ignored while it
        // stays set.
        MainMenuController.instance.ToggleButtonLock(true);
            switch(eventName){
                case "play":
                    // Same balance check and fields as menu_request_room_create, except that
                    // LOCAL_PLAYER also skips the table path here.
                    if(matchDetails.gameMode != GameMode.OffLine && matchDetails.gameMode != GameMode.LOCAL_PLAYER)
                    {
                        matchDetails = GlobalGameManager.instance.GetMatchDetails();
                        Debug.LogError("before parsing");
                        if(roomsList[matchDetails.numberOfPlayers-2][currentRoomIndex].entryAmount > double.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().coins)){
                            MainMenuController.instance.ShowMessage("You don't have sufficient balance please add balance to continue");
                            return;
                        }
                        Debug.LogError("after parsing");
                        if (matchDetails.gameMode == GameMode.PlAY_WITH_FRIENDS)
                        {
                            matchDetails.isRoomCreator = true;
                            matchDetails.roomId = friendRoom;
                        }
                        else
                        {
                            matchDetails.roomId = roomsList[matchDetails.numberOfPlayers-2][currentRoomIndex].roomId;
                        }
                        matchDetails.entryAmount = roomsList[matchDetails.numberOfPlayers-2][currentRoomIndex].entryAmount.ToString("0.00");
                        matchDetails.winnigAmount = roomsList[matchDetails.numberOfPlayers-2][currentRoomIndex].winningAmount.ToString("0.00");
                        matchDetails.isQuickMode = isQuickMode;
                    }
                    else
                    {
                        GlobalGameManager.instance.GetMatchDetails().roomId = "";
                        GlobalGameManager.instance.GetMatchDetails().entryAmount = "0";
                        GlobalGameManager.instance.GetMatchDetails().winnigAmount = "0";
                    }
                     GlobalGameManager.instance.SetMatchDetails(matchDetails);
                MainMenuController.instance.LoadInGameScene();
                break;

                case "joinRoom":
                    // Joining marks the player as not the creator, and no room id is set at this
                    // point.
                    GlobalGameManager.instance.GetMatchDetails().isRoomCreator = false;
                    MainMenuController.instance.LoadInGameScene();
                break;

                case "back":
                if(GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.ONLINE){
                    MainMenuController.instance.ShowScreen(MainMenuScreens.LudoMenu);
                }
                else MainMenuController.instance.ShowScreen(MainMenuScreens.LudoMenu);
                break;

                default:
                    Debug.LogError("UnHandlled Event found in MainHandller = "+ eventName);
                break;
            }
        }

        /// <summary>
        /// Called from a table row with that row's position, which matches currentRoomIndex because
        /// the rows follow list order. Unlike Play, it also copies RoomTime and RoomType and does
        /// no button lock check. For offline and local modes it saves the details without change.
        /// </summary>
        public void play_button_click(int index)
        {
            currentRoomIndex = index;
             Debug.Log("play index = "+index+" currunt index  = "+ currentRoomIndex);

             if(matchDetails.gameMode != GameMode.OffLine && matchDetails.gameMode != GameMode.LOCAL_PLAYER)
                    {
                        matchDetails = GlobalGameManager.instance.GetMatchDetails();
                        Debug.LogError("before parsing");
                        if(roomsList[matchDetails.numberOfPlayers-2][currentRoomIndex].entryAmount > double.Parse(GlobalGameManager.instance.GetPlayerPersonalDetails().coins)){
                            MainMenuController.instance.ShowMessage("You don't have sufficient balance please add balance to continue");
                            return;
                        }
                        Debug.LogError("after parsing");
                        if (matchDetails.gameMode == GameMode.PlAY_WITH_FRIENDS)
                        {
                            matchDetails.isRoomCreator = true;
                            matchDetails.roomId = friendRoom;
                        }
                        else
                        {
                            matchDetails.roomId = roomsList[matchDetails.numberOfPlayers-2][currentRoomIndex].roomId;
                        }
                        matchDetails.entryAmount = roomsList[matchDetails.numberOfPlayers-2][currentRoomIndex].entryAmount.ToString("0.00");
                        matchDetails.winnigAmount = roomsList[matchDetails.numberOfPlayers-2][currentRoomIndex].winningAmount.ToString("0.00");
                        matchDetails.RoomTime = roomsList[matchDetails.numberOfPlayers-2][currentRoomIndex].RoomTime;
                        matchDetails.RoomType = roomsList[matchDetails.numberOfPlayers-2][currentRoomIndex].RoomType;
                        matchDetails.isQuickMode = isQuickMode;
                    }
                     GlobalGameManager.instance.SetMatchDetails(matchDetails);
                MainMenuController.instance.LoadInGameScene();
        }
        
        /// <summary>
        /// Builds the table lists from the reply's result array in two passes. The first pass finds
        /// private tables. The last one seen sets friendRoom and the friends commission, stored as
        /// a fraction, so 10 becomes 0.1.
        /// </summary>
        public void OnRoomDataFound(JsonData data){
            Debug.Log("room data found   =   "+data);
            for (int i = 0; i < data["result"].Count; i++)
            {
                if(data["result"][i]["isPrivate"].ToString().Contains("Yes")){
                    friendRoom = data["result"][i]["roomId"].ToString();
                    GlobalGameManager.instance.commisionFriend = double.Parse(data["result"][i]["commision"].ToString()) / 100;
                }
            }
            int k = 0;
            
            for (int i =0;i<data["result"].Count;i++)
            {
                 // Only public tables enter the lists.
                 if(data["result"][i]["isPrivate"].ToString().Contains("No")){
                RoomData t = new RoomData();
                t.roomId = data["result"][i]["roomId"].ToString();
                t.roomName = data["result"][i]["roomTitle"].ToString();
                t.entryAmount = double.Parse(data["result"][i]["entryFee"].ToString());
                t.RoomType = data["result"][i]["RoomType"].ToString();
                t.RoomTime = data["result"][i]["RoomTime"].ToString();
                t.playercount = Convert.ToInt32(data["result"][i]["playerCount"].ToString());
                Debug.LogError("PlayerCount colorselection = "+t.playercount);
                if(matchDetails.gameMode == GameMode.PlAY_WITH_FRIENDS)
                {
                    // In friends mode every table uses the private commission, turned back into a
                    // percentage by multiplying by 100.
                    t.commission = GlobalGameManager.instance.commisionFriend*100;
                }
                else
                {
                    t.commission = double.Parse(data["result"][i]["commision"].ToString());
                }
                // The players field chooses the list at index-2, so a value outside 2 to 4 falls
                // outside the three lists.
                int index = int.Parse( data["result"][i]["players"].ToString());
                // This uses the table's own player count, as UpdateRoomDetails does for the table
                // shown.
                double totalContribute = t.entryAmount*index;
                 t.winningAmount = totalContribute - (totalContribute * (t.commission / 100));
                roomsList[index-2].Add(t);
                k++;
            }
            }

            // Each list is sorted by entry fee, cheapest first, so row positions and
            // currentRoomIndex follow that order.
            for(int i = 0;i<roomsList.Count;i++){
                roomsList[i] = roomsList[i].OrderBy(e => e.entryAmount).ToList();
            }

            if(roomsList.Count < 1){
                MainMenuController.instance.ShowMessage("No rooms found",()=>{MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);});
            return;
            }

            // The rows are rebuilt after sorting so the shown table and the rows match the sorted
            // lists.
            UpdateRoomDetails();
        }
        /// <summary>
        /// An error or an empty reply ends here either way. When shown, the message returns to the
        /// main menu once it is closed.
        /// </summary>
        public void OnServerResponseFound(RequestType requestType,string serverResponse,bool isShowErrorMessage,string errorMessage){
            MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);

            if(errorMessage.Length > 0){
                if(isShowErrorMessage){
                MainMenuController.instance.ShowMessage(errorMessage,()=>{MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);});
                }
                return;
            }

            if(serverResponse.Length <= 0){
                if(isShowErrorMessage){
                MainMenuController.instance.ShowMessage("Server response not found",()=>{MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);});
                }
                return;
            }

            if(requestType == RequestType.GetLudoRoomDetails)
            {
                JsonData jd = JsonMapper.ToObject(serverResponse);
                // A status of true passes the whole reply to OnRoomDataFound. Any other status
                // shows an error only when the caller asks for it.
                if(jd["status"].Equals(true)){
                 OnRoomDataFound(jd);
                 return;
                }

                if(isShowErrorMessage){
                MainMenuController.instance.ShowMessage("Serevr response not valid.",()=>{MainMenuController.instance.ShowScreen(MainMenuScreens.MainMenu);});
                return;
                }
            }else{
                Debug.LogError("UnHandled response type found in RoomSelectopnScript = "+requestType);
            }
        }
    }
}
