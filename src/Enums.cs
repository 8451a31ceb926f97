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
    ForgotPassword = 6,
    ChangePassword = 7,
    GetUserDataByEmail = 8,
    UpdateUserProfile = 9,
    UpdateProfile = 9,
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
    AddBonus = 38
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
