/*
 * Drives one Ludo player's seat: it wires the board tokens, dice and on-screen panel in Init, then
 * runs each turn. A turn starts in OnTurnStarted, the dice reports back through OnDiceNumberFound,
 * tokens are highlighted or moved automatically (by AIManager for computer opponents), and
 * OnTurnCompleted checks for a win and asks InGameManager to switch turn or grant another one.
 * Quick mode adds a second waypoint path and a gate that stays closed until SetIsOneKill reports a
 * kill. PlayerDetails holds the per-player data the seat reads and can fetch a profile picture
 * into a UI image.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Ludo2
{
    public class PlayerScript : MonoBehaviour
    {
        [SerializeField] PlayerDetails playerDetails;
        TokenScript[] tokens;
        [SerializeField] WayPoint[] wayPoints;
        [SerializeField] WayPoint[] quickModeWayPoints;
        DiceScript dice;
        [SerializeField] Image profileImage;
        [SerializeField] Image timerBar;
        Text playerName;
        bool isPass = false;
        bool isLeft = false;
        DiceNumber diceResult;
        [SerializeField] int globalValue;
        int turnRemainingTime;
        GameObject turnGlowAnimation;
        GameObject leftImage;
        GameObject messagePopUp;
        GameObject userNameBg;
        GameObject Gate;
        GameObject board_score_img;
        Transform playerUI;
        Image[] lifeImages;
        bool _isOffline;
        public Text myscore;
        Button chat;

        bool isQick = false;
        /// <summary>
        /// In quick mode a kill opens the gate and also makes GetWayPoint switch from the
        /// quick-mode path to the normal path, because IsStillOnQuickModePath requires no kill;
        /// outside quick mode only the flag is stored.
        /// </summary>
        public void SetIsOneKill(bool isTrue){
            isOneTokenKilled = isTrue;
            if(!isQuickMode()){
                return;
            }
            
            if(isOneTokenKilled){
                OpenGate();
            }else{
                CloseGate();
            }
        }
        bool isOneTokenKilled = false;
        /// <summary>
        /// Counts recent sixes from GetDiceNumber: a six adds one and any other result takes one
        /// off, never below zero.
        /// </summary>
        int continuesSixAppearCount = 0;

        private void OnDestroy()
        {
        }

        /// <summary>
        /// Must run before any turn method, since it fills tokens, dice, timer and glow references
        /// that the rest of the class uses without null checks (ResetTurn and StopGame only check
        /// tokens). Tokens are found as children named "0" to "3", so the prefab needs exactly
        /// those names.
        /// </summary>
        public void Init(
            PlayerDetails playerData, 
            Sprite tokenSprite, 
            int globalValueToAssign,
            WayPoint[] wayPointToAssign,
            BoardColors tokenColorIndex, 
            Transform belongingPlayerUI,
            Sprite leftPlayerSprite,
            Sprite Board_score_sprite,
            Transform score_txt)
        {
            myscore = score_txt.GetComponent<Text>();
            // Offline means computer or local-player matches; it decides whether lives, chat, gift
            // and profile downloads are shown.
            _isOffline = GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.COMPUTER || GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.LOCAL_PLAYER;
            SettingsData.OnChatOnEvent += OnChatEventTrigger;

            if(!GlobalGameManager.instance.istimer_game)
            {
                score_txt.gameObject.SetActive(false);
            }

            playerUI = belongingPlayerUI;
            globalValue = globalValueToAssign;
            this.playerDetails = playerData;          
            
            tokens = new TokenScript[4];
            for (int i = 0; i < 4; i++)
            {
                tokens[i] = transform.Find("" + i).gameObject.GetComponent<TokenScript>();
                tokens[i].Init(this, tokenSprite, i, tokenColorIndex);                
            }
            playerUI.transform.Find("Bg/Image").GetComponent<Image>().sprite = InGameManager.instance.userNameSprites[PlayerPrefs.GetInt("themeNumber")];

            dice = playerUI.transform.Find("dice").GetComponent<DiceScript>();
            playerName = playerUI.transform.Find("UserName").GetComponent<Text>();
            profileImage = playerUI.transform.Find("PhotoBG/Photo").GetComponent<Image>();
            timerBar = playerUI.transform.Find("Timer/Bar").GetComponent<Image>();
            turnGlowAnimation = transform.Find("TurnGlowEffect").gameObject;
            leftImage = transform.Find("Left_Image").gameObject;
            board_score_img = transform.Find("scoreimg").gameObject;

            if(!GlobalGameManager.instance.istimer_game)
            {
                board_score_img.gameObject.SetActive(false);
            }
            messagePopUp = playerUI.Find("Message").gameObject;
            Gate = transform.Find("Gate").gameObject;
            if(GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.LOCAL_PLAYER || GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.COMPUTER){
                playerUI.Find("mobile").gameObject.SetActive(false);
            }
            dice.Init(this, OnDiceNumberFound, playerData.boardColor.ToString());
            

            if(IsMe()){
                string mobileNumber = GlobalGameManager.instance.GetPlayerPersonalDetails().mobileNo;
                // The local player's number shows only its first two and last two characters
                // around six asterisks; other players get random digits in the same pattern.
                playerUI.Find("mobile").GetComponent<Text>().text = mobileNumber[0].ToString() + mobileNumber[1].ToString() + "******" + mobileNumber[mobileNumber.Length-2].ToString() + mobileNumber[mobileNumber.Length-1].ToString(); 
            }else{
                playerUI.Find("mobile").GetComponent<Text>().text = UnityEngine.Random.Range(60,99).ToString() + "******" + UnityEngine.Random.Range(0,99).ToString();
            }
            playerUI.Find("Boosters").gameObject.SetActive(false);
            Transform lifeContainer = playerUI.transform.Find("Life_Container");
            // Life images must be collected before UpdateLife runs just below, which indexes into
            // this array.
            lifeImages = new Image[lifeContainer.childCount];
            for(int i = 0; i < lifeContainer.transform.childCount; i++){
                lifeImages[i] = lifeContainer.GetChild(i).GetComponent<Image>();
            }
            if(_isOffline){
                lifeContainer.gameObject.SetActive(false);
                // Offline the container is hidden but still filled with every life, so the images
                // stay consistent.
                UpdateLife(lifeImages.Length);
            }else{
                UpdateLife(GetPlayerData().playerLife);
            }
            
            leftImage.GetComponent<SpriteRenderer>().sprite = leftPlayerSprite;
           
            board_score_img.GetComponent<SpriteRenderer>().sprite = Board_score_sprite;

            if(_isOffline){
                if(IsMe() && GetPlayerData().userId == GlobalGameManager.instance.GetPlayerPersonalDetails().userId){
                    playerUI.transform.Find("Chat").gameObject.SetActive(false);
                    playerUI.transform.Find("Gift").gameObject.SetActive(false);
                }else{
                    playerUI.transform.Find("Gift").gameObject.SetActive(false);
                }
            }else{
                if(IsMe()){
                    chat = playerUI.transform.Find("Chat").GetComponent<Button>();
                    playerUI.transform.Find("Chat").GetComponent<Button>().onClick.AddListener(OnClickOnChat);
                    playerUI.transform.Find("Gift").GetComponent<Button>().onClick.AddListener(OnClickOnGift);
                }else{
                    playerUI.transform.Find("Gift").gameObject.SetActive(false);
                }
            }
            

            score_txt.GetComponent<Text>().text = playerData.Score;
            playerName.text = playerData.userName;
            wayPoints = wayPointToAssign;
            // OnPlayerLeft returns early while playerUI is null, so a leave flagged before Init
            // only sets isLeft; running it here applies the token and image changes once the UI
            // exists.
            if(isLeft){
                OnPlayerLeft();
            }
            if(IsMe() && !_isOffline){
                UpdatedPlayerProfile(GlobalGameManager.userProfileSprite);
            }else if(!_isOffline){
                Debug.Log("profile script profile image ");
                playerDetails.DownLoadIMage(profileImage);
            }
            GlobalGameManager.instance.GetSettingsData().CallChatEVent();
        }

        public Sprite GteProfileSprite()
        {
            return profileImage.sprite;
        }
        public void UpdatedPlayerProfile(Sprite userProfile)
        {
            profileImage.sprite = userProfile;
        }
        public TokenScript[] GetAllTokens()
        {
            return tokens;
        }
        public DiceNumber GetDiceResult()
        {
            return diceResult;
        }
        public void OnTurnStarted()
        {
            if (InGameManager.instance.IsGameEnded()) return;
            if (IsMe())
            {
                SoundManager.instance.PlaySound(Sounds.Turn);
            }
            ToggleTurnGlowEffect(true);
            // Twenty seconds matches the 20f - 1 divisor in ShowRemainingTime, so a full turn
            // starts with an almost full timer bar.
            turnRemainingTime = 20;

            // Roll dice and play
            dice.ToggleDice(true, true);
            if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.COMPUTER && !IsMe())
            {
                // Only computer opponents roll by themselves, after a random delay of one to two
                // seconds.
                StartCoroutine(WaitAndRollDice());
            }
        }
        void OnChatEventTrigger(bool isTrue){
            if(IsMe()){
                if(chat != null)
                    chat.interactable = isTrue;
            }
        }
        IEnumerator WaitAndRollDice(){
            yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 2f));
            dice.OnClickOnDice(true,false);
        }
        public void OnDiceRollEventFound(DiceNumber diceNumber){
            // Replays a roll received from elsewhere using the given number instead of a fresh
            // random one.
            dice.OnClickOnDice(true,true, diceNumber);
        }
        public void OnTokenMoveEventFound(int tokenId, DiceNumber diceNumber){
            diceResult = diceNumber;
            // Token ids outside 0 to 3 are ignored, but the dice result is still stored.
            if(tokenId >= 0 && tokenId < tokens.Length){
                tokens[tokenId].OnClickOnToken(true);
            }
        }
        bool IsMovingAnyToken()
        {
            for (int i = 0; i < tokens.Length; i++)
            {
                if (tokens[i].IsTokenMoving())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Callback given to the dice in Init. If a token is still animating, highlighting is
        /// turned off; otherwise movable tokens are checked, and if none can move the turn ends at
        /// once through ToggleMovableToken.
        /// </summary>
        public void OnDiceNumberFound(DiceNumber diceNumber)
        {
            diceResult = diceNumber;

            if (IsMovingAnyToken())
            {
                dice.ToggleDice(true, false);
                ToggleMovableToken(false);
            }
            else
            {
                dice.ToggleDice(true, false);
                ToggleMovableToken(true, diceNumber);
            }
           

            if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.COMPUTER)
            {
                if (IsMe())
                {
                    // If there is only one token active then move that token automatically else wait for player input

                    TokenScript tokenScript = GetDefaultTokenToMove();
                    if (tokenScript != null)
                    {
                        
                        tokenScript.OnClickOnToken(false);

                        return;
                    }
                }
                else
                {
                    // The AI ranks tokens from the stats for this roll; if it returns null the
                    // method ends without a move.
                    TokenScript tokenScript = AIManager.instance.GetBestTokenToMove(AIManager.instance.GetTokenStats(this, diceResult), this, diceResult);
                    if (tokenScript != null)
                    {
                        tokenScript.OnClickOnToken(true);
                        return;
                    }
                }
            }
            else
            {
                if (IsMe())
                {
                    // If there is only one token active then move that token automatically else wait for player input

                    TokenScript tokenScript = GetDefaultTokenToMove();
                    if (tokenScript != null)
                    {
                        tokenScript.OnClickOnToken(false);
                    }
                }
            }
        }
        /// <summary>
        /// With isShow true it only counts tokens whose CheckMovableToken accepts the roll; zero
        /// movable tokens completes the turn with isTokenNotAvailableToMove set, which always hands
        /// the turn on. With isShow false every token's highlight is turned off and the roll is not
        /// used.
        /// </summary>
        public void ToggleMovableToken(bool isShow, DiceNumber diceNumber = DiceNumber.ONE)
        {
            int availabletoToken = 0;
            if (isShow)
            {
                for (int i = 0; i < tokens.Length; i++)
                {
                    if (tokens[i].CheckMovableToken(diceNumber))
                    {
                        availabletoToken++;
                    }
                }
                if (availabletoToken <= 0)
                {
                    OnTurnCompleted(false,false, true);
                }
            }
            else
            {
                for (int i = 0; i < tokens.Length; i++)
                {
                    tokens[i].ToggleMovableToken(isShow);
                }
            }
        }
        /// <summary>
        /// Extra turns are decided here only in computer matches, or local matches that have not
        /// ended.
        /// </summary>
        public void OnTurnCompleted(bool isKilledAnyToken, bool isTokenPass, bool isTokenNotAvailableToMove = false)
        {
            InGameManager.instance.ValidateTokensOnSamePos();
            CheckIfWin();
            if (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.COMPUTER
                || (GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.LOCAL_PLAYER && !InGameManager.instance.IsGameEnded()))
            {
                // Non-short-circuit | gives the same result as || here; a six, a kill or a token
                // reaching home earns another turn.
                if (GetDiceResult() == DiceNumber.SIX | isKilledAnyToken | isTokenPass)
                {
                    // A roll no token could use, or a player who has already won, never keeps the
                    // turn even after a six.
                    if (isTokenNotAvailableToMove || isPass)
                    {
                        InGameManager.instance.SwitchTurn(false, "");
                    }
                    else
                    {
                        InGameManager.instance.SwitchTurn(true, "");
                    }                   
                }
                else
                {
                    InGameManager.instance.SwitchTurn(false, "");
                }
            }
        }
        public void ResetTurn()
        {

            if (tokens != null)
            {
        
                timerBar.fillAmount = 0;

                dice.ToggleDice(false,false);
                for (int i = 0; i < tokens.Length; i++)
                {
                    tokens[i].ResetTurn();
                }
            }
            ToggleTurnGlowEffect(false);
        }

        void ToggleTurnGlowEffect(bool isShow)
        {
            turnGlowAnimation.SetActive(isShow);
        }
        public PlayerDetails GetPlayerData()
        {
            return playerDetails;
        }
        /// <summary>
        /// A player who has won or left is no longer available.
        /// </summary>
        public bool IsAvailable()
        {
            if (isPass == false && isLeft == false)
            {
                return true;
            }
            return false;
        }
        public bool IsLeft()
        {
            return isLeft;
        }
        public WayPoint[] GetWayPoint()
        {
            // Quick-mode players follow quickModeWayPoints until their first kill, then the normal
            // wayPoints.
            if(IsStillOnQuickModePath()){
                return quickModeWayPoints;
            }
            return wayPoints;
        }
        public bool IsStillOnQuickModePath(){
            Debug.Log("quickModeisStillOn : "+(isQick && !isOneTokenKilled)+" , isQuickMode "+ isQick + " , isOneToeknKilled "+ isOneTokenKilled);
            return isQick && !isOneTokenKilled; 
        }
        public bool isQuickMode(){
            return isQick;
        }
        public WayPoint[] GetQickModeWayPoints(){
            return quickModeWayPoints;
        }
        public int GetGlobalValue()
        {
            return globalValue;
        }
        /// <summary>
        /// Runs on every completed turn; the player wins only when all four tokens report position
        /// 57.
        /// </summary>
        void CheckIfWin()
        {
            int counter = 0;
            
            for (int i = 0; i < tokens.Length; i++)
            {
                if (tokens[i].GetCurrentPos() == 57)
                {
                    counter++;
                }
            }
            if (counter >= tokens.Length)
            {
                OnPlayerWin();
            }
        }
        void OnPlayerWin()
        {
         
            transform.Find("WinEffect").gameObject.SetActive(true);
            // isPass marks the win and stops later extra turns in OnTurnCompleted.
            isPass = true;
            InGameManager.instance.OnPlayerWin(GetPlayerData().userId);
        }
        public bool IsWon()
        {
            return isPass;
        }

        public void DestroyPlayerObject(){
            if(playerUI != null){
                GameObject.Destroy(playerUI.gameObject);
            }
            GameObject.Destroy(gameObject);
        }

        /// <summary>
        /// The caller's value is reduced by one before display, and anything under 1 becomes 0.
        /// Example: 10 gives 9, so fill is 9 / 19, about 0.47; 20 gives 19 and a full bar. From a
        /// stored value of 1 or less the dice is disabled, although IsTimeAvailableToPlay still
        /// returns true at exactly 1.
        /// </summary>
        public void ShowRemainingTime(float remainigTime)
        {
            if (remainigTime < 1)
            {
                remainigTime = 0;
            }
            else
            {
                remainigTime--;
            }
            if (remainigTime <= 1)
            {
                dice.ToggleDice(false, false);
            }
            turnRemainingTime = (int)remainigTime;
            timerBar.fillAmount = (remainigTime) / (20f - 1);
        }
        public bool IsTimeAvailableToPlay()
        {
            if (turnRemainingTime > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Returns null both when no token is active and when more than one is.
        /// </summary>
        TokenScript GetDefaultTokenToMove()
        {
            TokenScript tokenToMove = null;
            for (int i = 0; i < tokens.Length; i++)
            {
                if (tokens[i].IsActive())
                {
                    if (tokenToMove == null)
                    {
                        tokenToMove = tokens[i];
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            return tokenToMove;
        }

        /// <summary>
        /// In local-player matches every seat counts as the local user, so all seats get the turn
        /// sound, own-side UI and automatic single-token moves.
        /// </summary>
        public bool IsMe()
        {
            return (GetPlayerData().userId == GlobalGameManager.instance.GetPlayerPersonalDetails().userId || GlobalGameManager.instance.GetMatchDetails().gameMode == GameMode.LOCAL_PLAYER);
        }
        public DiceScript GetDice()
        {
            return dice;
        }
        /// <summary>
        /// Tokens are stopped first, then ResetTurn empties the timer bar and hides dice and glow.
        /// </summary>
        public void StopGame()
        {
            if (tokens != null)
            {
                for (int i = 0; i < tokens.Length; i++)
                {
                    tokens[i].StopGame();
                }
                ResetTurn();
            }
        }

        public void OnClickOnGift()
        {
            // The static target tells the gift screen which player receives the gift.
            InGameManager.targetPlayerForGift = this;
            InGameUiManager.instance.ShowScreen(InGameScreens.Gift, null);
        }
        public void OnClickOnChat()
        {
            InGameUiManager.instance.ShowScreen(InGameScreens.Chat, null);
        }

        /// <summary>
        /// True when any token has more steps left before position 57 than the roll's integer
        /// value.
        /// </summary>
        bool IsMovableWithDice(DiceNumber diceNumber){
            for(int i = 0; i < tokens.Length; i++){
                if(57 - tokens[i].GetCurrentPos() > (int)diceNumber){
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An active Gate object is the closed state, so closing shows it and opening hides it.
        /// </summary>
        public void CloseGate(){
            Gate.SetActive(true);
        }
        public void OpenGate(){
            Gate.SetActive(false);
        }

        public void OnPlayerLeft(){
            isLeft = true;

            if (playerUI == null) return;
            for (int i = 0; i < tokens.Length; i++)
            {
                tokens[i].OnPlayerLeft();
            }
            if(leftImage != null){
                leftImage.SetActive(true);
            }else{
                transform.Find("Left_Image").gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// The first lifeCount images get the filled sprite and the rest the empty one; counts
        /// above the number of images just fill them all.
        /// </summary>
        public void UpdateLife(int lifeCount){
            for(int i = 0; i < lifeCount; i++){
                if(lifeImages.Length > i){
                    lifeImages[i].sprite = InGameUiManager.instance.filledLifeSprite;
                }
            }
            for(int i = lifeCount; i < lifeImages.Length; i++){
                if(lifeImages.Length > i){
                    lifeImages[i].sprite = InGameUiManager.instance.emptyLifeSprite;
                }
            }
        }

        public void Update_player_score(string score)
        {
            myscore.text = score;
        }

        public GameObject GetMessagePopUp(){
            return messagePopUp;
        }

        public Vector3 GetGiftPos(){
            return timerBar.transform.position;
        }

        /// <summary>
        /// Weighted roll. Random.Range with integers excludes the upper bound, so the random branch
        /// picks an enum index from 0 up to two less than the member count. Range(0, 20) &lt;= 5
        /// hits 6 of 20 values (30%) and &lt;= 2 hits 3 of 20 (15%).
        /// </summary>
        public DiceNumber GetDiceNumber(){
            DiceNumber number;


            // Right after a six the forced-six branches are skipped and only the plain random pick
            // is used.
            if(continuesSixAppearCount >= 1){
                Debug.LogError("appaing counttt");
                number = (DiceNumber)UnityEngine.Random.Range(0, Enum.GetNames(typeof(DiceNumber)).Length-1);
            }else{
                bool isTokenPassChance = true;
                for(int i= 0;i<tokens.Length; i++){
                    // The higher six chance applies when no token has a position above 0.
                    if(tokens[i].GetCurrentPos() > 0){
                        isTokenPassChance = false;
                        break;
                    }
                }

                // When InGameManager reports IsBotWinner, the six chance is 30% with every token
                // at position 0 or below and 15% once any token is further along.
                if(InGameManager.instance.IsBotWinner()){
                    if(isTokenPassChance){
                        if(UnityEngine.Random.Range(0, 20) <= 5){
                            number = DiceNumber.SIX;
                        }else{
                            number = (DiceNumber)UnityEngine.Random.Range(0, Enum.GetNames(typeof(DiceNumber)).Length-1);
                        }
                    }else{
                        if(UnityEngine.Random.Range(0, 20) <= 2){
                            number = DiceNumber.SIX;
                        }else{
                            number = (DiceNumber)UnityEngine.Random.Range(0, Enum.GetNames(typeof(DiceNumber)).Length-1);
                        }
                    }
                }else{
                    if(UnityEngine.Random.Range(0, 20) <= 5){
                        number = DiceNumber.SIX;
                    }else{
                        number = (DiceNumber)UnityEngine.Random.Range(0, Enum.GetNames(typeof(DiceNumber)).Length-1);
                    }
                }
            }
            // Example: six, six, four leaves the count at 1, so the next roll still skips the
            // forced-six branches.
            if(number == DiceNumber.SIX){
                continuesSixAppearCount++;
            }else if(continuesSixAppearCount > 0){
                    continuesSixAppearCount--;
            }
            return number;
        }
        /// <summary>
        /// Turns on quick mode and closes the gate, so the player uses the quick path until
        /// SetIsOneKill(true) opens it.
        /// </summary>
        public void SetQiuckModeWayPoint(WayPoint[] getWayPointForQuickMode)
        {
            isQick = true;
            Debug.Log($"setting quick mode {isQick}");
            quickModeWayPoints = getWayPointForQuickMode;
            CloseGate();
        }
    }
        [Serializable]
    public class PlayerDetails
    {
        public string userId;
        public string userName;
        public Sprite profileImage;
        public BoardColors boardColor;
        public bool isPlayerLeft;
        public int playerLife;
        public string profileUrl;
        public event isOneQuillTrigger IsOneKillEvent;
        public delegate void isOneQuillTrigger(bool isTrue);
        public bool isOneKill = false;

        public string Score;
        

    #region IMAGE
    /// <summary>
    /// Does nothing without a URL or when a sprite is already stored. After a download the sprite
    /// is kept here, so later calls return early, and it is applied to the image only if that image
    /// still exists when the callback runs.
    /// </summary>
    public void DownLoadIMage(Image image)
    {
        if (string.IsNullOrEmpty(profileUrl))
        {
            return;
        }
        if(profileImage != null){
            return;
        }
        WebServices.instance.DownloadImage_banner(profileUrl, "facebook", (Sprite downloadedSprite, string imageName) =>
        {
           

            if (downloadedSprite != null)
            {
                downloadedSprite.name = imageName ;
                profileImage = downloadedSprite;

                

                if (image == null){
                    return;
                }
                image.sprite = profileImage;
               
            }
        });
    }
    #endregion
    }
}
