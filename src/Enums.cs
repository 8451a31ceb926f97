/// <summary>
/// The build this script code is made for; GameConstants.GAME_PACKAGE names one.
/// </summary>
public enum GamePackage
{
    RockRummy,
    ThunderForceRummy,
    FairRummy,
    ThunderRummy
}

/// <summary>
/// WebServices posts to GameConstants.GAME_URLS[(int)RequestType], so each value is the index of its
/// URL in that list. Names that share a value are the names other callers use for the same URL.
/// </summary>
public enum RequestType
{
    GetApiToken = 0,
    Registration = 1,
    Login = 2,
    OtpVerification = 3,
    ResendOtp = 4,
    GetSettings = 5,
    GetAppVersion = 5,
    ChangePassword = 7,
    GetUserDataByEmail = 8,
    UpdateUserProfile = 9,
    UpdateProfile = 9,
    ChangeMobile = 9,
    GetRoomDetails = 10,
    SetPlayerprogressData = 11,
    UpdatePlayerProgressData = 11,
    GetPlayerProgressData = 12,
    GetplayerProgressData = 12,
    GetWithdrawableAmount = 13,
    SendRedeemRequest = 14,
    GetTournaments = 15,
    UpdateGameTable = 16,
    GetSupport = 17,
    AddSupport = 18,
    SetKycDetails = 19,
    GetKycDetails = 20,
    GetReferalHistory = 21,
    GetGameHistory = 22,
    GetGameRecord = 22,
    UpdateDeviceId = 23,
    AddRewardCoins = 24,
    ClaimSpinPrice = 24,
    WithdrawAmount = 25,
    WithdrawBank = 25,
    GetCoupan = 26,
    Leaderboard = 27,
    GetTransaction = 28,
    GetTransactionHistoryData = 28,
    UpdateReferredAmount = 29,
    UpdateReferBalance = 29,
    GetAllTournaments = 30,
    GetTournamentListByUserId = 31,
    TournamentRegistration = 32,
    TournamentUnRegistration = 33,
    GetTournamentUsers = 34,
    GetCurrentTime = 35,
    WinnerList = 36,
    GetSpinWheelPrizes = 37,
    GetSpinPrices = 37,
    AddBonus = 38,
    GetGameVersion = 39,
    GetMaintenance = 40,
    ForgotPassword = 41,
    GetLudoRoomDetails = 42
}

/// <summary>
/// PlayerPrefs keys; PlayerPrefsData stores each value under the member's name.
/// </summary>
public enum PrefsKey
{
    Token,
    LoginType,
    UserId,
    PersonalDetails,
    Settings,
    PlayerProgressData,
    PreviousMatchDetails,
    BackSideCardIndex,
    FrontSideCardIndex,
    SelectedTableIndex,
    SelectedAmbienceIndex
}

/// <summary>
/// Slot of each downloaded game in global_all_scene_manager.assetsbundlelistgameobject.
/// </summary>
public enum gameassetsdownloadlist
{
    RUMMY_DATA = 0,
    TEENPATTI_DATA = 1,
    dragonvstiger = 2,
    andarbahar = 3,
    sevenupdown = 4,
    ludo = 5,
    Aviator = 6,
    Roulette36 = 7,
    Roulette12 = 8,
    Fruit_Cutter = 9,
    car_roulette = 10,
    DreamCatcher = 11
}

public enum Teenpatti_Games
{
    Classic,
    AK47,
    Muflish,
    Joker,
    ED4919
}

public enum UIScreenLayers
{
    LAYER_1 = 0,
    LAYER_2 = 1,
    LAYER_3 = 2,
    LAYER_4 = 3,
    LAYER_5 = 4,
    LAYER_6 = 5,
    LAYER_7 = 6
}

/// <summary>
/// The lobby's screens; the value indexes MainMenuController.screens. Entries 18 and 25 of that array
/// are also switched on by index (the fruit and Teen Patti rooms), so the types there are never spawned.
/// </summary>
public enum ScreenType
{
    MAIN_MENU,
    GAMES,
    PLAYER_PROFILE,
    TOP_MENU,
    BOTTOM_MENU,
    PRIVATE_ROOM,
    SETTINGS,
    PAYMENT,
    CARD_SELECTION,
    SUPPORT,
    MESSAGE,
    LOADING,
    SPLASH,
    REGISTRATION,
    TABLE_SELECTION,
    FETCHING_DATA,
    ROOM_SELECTION,
    HOW_TO_PLAY,
    TUTORIAL,
    FORTUNE_WHEEL,
    IDENTITY_SCREEN,
    AMBIENCE,
    COUPON_SCREEN,
    LEADERBOARD,
    TOURNAMENT,
    NULL
}

/// <summary>
/// What a lobby button does; MainMenuController.HandleUiEvents acts on it.
/// </summary>
public enum MainMenuButtonEvent
{
    HOME,
    GAME,
    TURNAMENT,
    SETTINGS,
    PLAY_NOW,
    Teenpatti,
    roullet12,
    roullet36,
    Spin2win,
    Andar_bahar,
    sevenupdown,
    Dragon_Vs_Tiger,
    DreamCatcher,
    Aviator,
    Fruit_Cutter,
    Car_roulette,
    Ludo,
    Teenpatti_ak47,
    PointRummy,
    PoolRummy,
    DealRummy,
    Teenpatti_muflish,
    Teenpatti_joker,
    PLAYER_PROFILE,
    UPDATE_APP,
    QUIT_GAME,
    HELP,
    PRIVATE_TABLE,
    CREATE_ROOM,
    JOIN_ROOM,
    ADD_CASH,
    ROOMS,
    SELECT_TABLE,
    CARD_BUTTON,
    SUPPORT_BUTTON,
    Withdrawl,
    Transaction,
    KYC,
    SCRATCH_CARD_POINTS,
    SHARE,
    FORTUNE_WHEEL,
    IDENTITY,
    AMBIENCE,
    COUPON,
    LEADERBOARD,
    TOURNAMENT,
    FACEBOOK,
    NULL
}

public enum ScreenState
{
    REGISTRATION_SCREEN_1 = 0,
    LOGIN_SCREEN = 1,
    REGISTRATION_SCREEN_2 = 2
}

/// <summary>
/// The sub-screens of the REGISTRATION screen; the value indexes RegistrationManager.screens, and
/// the first three match ScreenState (sign-up, login, OTP verification).
/// </summary>
public enum RegistrationScreens
{
    REGISTRATION_SCREEN_1 = 0,
    LOGIN_SCREEN = 1,
    REGISTRATION_SCREEN_2 = 2,
    CHANGE_PASSWORD = 3
}

/// <summary>
/// What a registration button does; RegistrationManager.HandleEvents acts on it.
/// </summary>
public enum RegistrationButtonEvents
{
    NULL,
    SUBMIT,
    RESEND_OTP,
    SHOW_SCREEN,
    BACK
}

/// <summary>
/// The value indexes GlobalGameManager.gameScensPrefabs.
/// </summary>
public enum GameScenes
{
    MainMenu = 0,
    GamePlay = 1
}

public enum GameMode
{
    ONLINE,
    FUN_MODE,
    PLAY_WITH_FRIENDS,
    OFFLINE
}

/// <summary>
/// How the player logged in. The lobby, the payment screen and the profile name the phone login
/// MOBILE, NORMAL and TYPE_WEBSITE, so those names share one value; any other value is a social login.
/// </summary>
public enum LoginType
{
    MOBILE = 0,
    NORMAL = 0,
    TYPE_WEBSITE = 0
}

public enum profile_screens_enums
{
    profile,
    support,
    withdraw,
    transaction,
    kyc
}

/// <summary>
/// One wallet a slot of PlayerPersonalDetails.gamePoints; [0] is what the player can play with.
/// </summary>
public enum GamePoints
{
    Balance,
    Deposit,
    Bonus,
    MainWallet,
    Referral,
    Winnings
}

/// <summary>
/// One switch a slot of SettingsData.settings; [0] is the music.
/// </summary>
public enum SettingsType
{
    Music,
    Sound,
    Vibration
}

public enum GameType
{
    POINT,
    BEST_OF,
    POOL,
    DEAL,
    POINT_RUMMY,
    PickPoker
}
