using UnityEngine;

namespace Ludo2
{
    /// <summary>
    /// The value indexes GlobalGameManager.gameScensPrefabs.
    /// </summary>
    [System.Serializable]
    public enum GameScenes
    {
        MainMenu,
        InGame
    }

    /// <summary>
    /// The value is the row of PlayerProgressData.winMatches (Utility.GetUserLevel weights rows 0-4).
    /// The menu, the board, the seats and the tokens name the game against the computer OFFLINE,
    /// OffLine, OFFLINE_COMPUTER, COMPUTER or LOCAL (each beside LOCAL_PLAYER, the game of players
    /// sharing the device): these are one mode.
    /// </summary>
    [System.Serializable]
    public enum GameMode
    {
        OFFLINE,
        ONLINE,
        PlAY_WITH_FRIENDS,
        LOCAL_PLAYER,
        TOURNAMENT,
        SINGLE,
        OFFLINE_COMPUTER = OFFLINE,
        COMPUTER = OFFLINE,
        OffLine = OFFLINE,
        LOCAL = OFFLINE
    }

    /// <summary>
    /// Every account logs in with its mobile number: phone, Phone, local and normal are that one
    /// login (the name sent is phone). The value is stored with the player's details.
    /// </summary>
    [System.Serializable]
    public enum LoginType
    {
        phone,
        facebook,
        Phone = phone,
        local = phone,
        normal = phone
    }

    /// <summary>
    /// PlayerPrefs keys; PlayerPrefsData stores each value under the member's name. PersonalDetails
    /// is the key the lobby keeps the signed-in player under.
    /// </summary>
    public enum PrefsKey
    {
        AI_Data,
        PersonalDetails,
        PlayerPersonalDetails,
        PlayerProgressData,
        MatchDetails,
        SettingsData
    }

    /// <summary>
    /// The value indexes MainMenuController.screens.
    /// </summary>
    [System.Serializable]
    public enum MainMenuScreens
    {
        Splash,
        MainMenu,
        Registration,
        Message,
        LoadingScreen,
        FetchingData,
        ColorSelection,
        OfflineColorSelection,
        LocalPlayerSelection,
        Tournament,
        Profile,
        PlayerProfileMenu,
        PayoutManagement,
        Wallet,
        KYC,
        TransactionHistory,
        RefferRecord,
        Support,
        LeaderBoard,
        Settings,
        LudoMenu,
        HowToPlay,
        SpinWheel,
        Notifications,
        History,
        Privacy,
        AssetStore,
        BuddyScreen
    }

    /// <summary>
    /// The value indexes InGameUiManager.screens.
    /// </summary>
    [System.Serializable]
    public enum InGameScreens
    {
        SearchingScreen,
        Message,
        SocketMessage,
        LoadingScreen,
        WinnerScreen,
        Settings,
        Chat,
        Gift,
        PlayWithFriends,
        JoinRequest_msg,
        pending
    }

    /// <summary>
    /// The value indexes RegistrationManager.screens.
    /// </summary>
    [System.Serializable]
    public enum RegistrationScreens
    {
        Registration,
        Login,
        OTP_Verification,
        ChangeMobile,
        ForgotPassword,
        EnterMobileScreen,
        webterms
    }

    /// <summary>
    /// Which of the screen enums of ScreenScript names the screen.
    /// </summary>
    [System.Serializable]
    public enum ScreenCategory
    {
        MainMenu,
        InGame,
        Registraion
    }

    /// <summary>
    /// The value indexes the screen layer transforms.
    /// </summary>
    [System.Serializable]
    public enum ScreenLayers
    {
        Layer1,
        Layer2,
        Layer3,
        Layer4
    }

    /// <summary>
    /// The value indexes WalletManager's sub-screens.
    /// </summary>
    [System.Serializable]
    public enum WalletScreens
    {
        Menu,
        AddMoney,
        WithdrawMoney,
        WebView
    }

    [System.Serializable]
    public enum KYCScreens
    {
        Details,
        MobileChangeOrVerify,
        EnterMobile,
        MobileOtpVerification,
        Adhar,
        Pan,
        BankDetails
    }

    /// <summary>
    /// The value indexes PlayWithFriendsModeManager's sub-screens.
    /// </summary>
    [System.Serializable]
    public enum PlayWithFriendsScreens
    {
        RoomCode,
        JoinRoom,
        RoomDetails
    }

    [System.Serializable]
    public enum AnimationDirection
    {
        LEFT,
        RIGHT,
        TOP,
        BOTTOM,
        SCALE,
        HIDE
    }

    /// <summary>
    /// The value indexes the colour sprite arrays of the board; Blank is last and stands for no
    /// colour chosen.
    /// </summary>
    [System.Serializable]
    public enum BoardColors
    {
        BLUE,
        RED,
        GREEN,
        YELLOW,
        Blank
    }

    /// <summary>
    /// A dice face less one: ONE is 0 and SIX is 5.
    /// </summary>
    [System.Serializable]
    public enum DiceNumber
    {
        ONE,
        TWO,
        THREE,
        FOUR,
        FIVE,
        SIX
    }

    /// <summary>
    /// The value indexes SoundManager.sounds.
    /// </summary>
    [System.Serializable]
    public enum Sounds
    {
        Click,
        Dice,
        TokenMove,
        TokenKill,
        TokenPass,
        TokenSafeArea,
        Turn,
        collectbet
    }

    [System.Serializable]
    public enum SocketState
    {
        Connecting, WaitingForOpponent, Game_Running, ReConnecting, NULL
    }

    public enum SocketEvetns
    {
        CONNECT
      , DISCONNECT
      , RECONNECT_ATTEMPT
      , PLAY_GAME
      , SINGLE_PLAYER_OBJECT
      , MATCH_MAKING_COUNT_DOWN
      , ROLL_DICE_COUNT_DOWN
      , ON_DICE_RESULT_FOUND
      , ON_TOKEN_MOVE_EVENT_FOUND
      , TOKEN_MOVE_DELAY
      , ON_RECONNECTED
      , ON_MESSAGE_FOUND
      , ON_ROOM_DETAILS_FOUND
      , IS_BOT_WINNER
      , ONLINE_PLAYER_COUNT
      , SESSION_MESSAGE
    }
}
