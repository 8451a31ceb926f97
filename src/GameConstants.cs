/*
 * Holds the game's shared settings as compile-time constants: timings, card layout values, limits,
 * service endpoints and asset bundle locations paired with the name of what each bundle holds. It
 * also has a few static strings that stay null until code elsewhere assigns them. Awake is the
 * only behaviour: it keeps the first GameConstants component as a static instance that survives
 * scene loads, and destroys the GameObject of any later copy. The constants need no instance,
 * because they are read through the type name and fixed at compile time.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour
{
    public const float SPLASH_SCREEN_DURATION = 2f;
    public const float OUT_ANIMATION_TIME = 0.5f;
    public const float IN_ANIMATION_TIME = 0.4f;

    internal const int fruit_dagger_scene_game = 7;
    internal const int lobby_scene_main = 0;


    public const float NEXT_SCREEN_COME_DELAY = 0.2f;
    public const int TURN_TIMER = 45;
    public const int MAX_CARDS_POINT = 80;
    public const int CARD_SBMIT_TIMER_LIMIT = 30;
    public const int RESULT_SCREEN_TIMER_LIMIT = 20;
    public const int PLAYER_TURN_BUFFER_TIME = 3;
    public const int CARD_SUBMIT_BUFFER_TIME = 5;
    public const int CARDS_COUNT_FOR_PLAYERS = 13;
    public const int TOP_CARD_LAYER = 30;
    public const float CARD_GROUP_PADDING = 0.053f;
    public const float CARD_GROUP_SCALE_FACTOR = 0.2885f;
    public const float DISTANCE_BETWEEN_CARDS = 1.3f;
    public const float DISTANCE_BETWEEN_CARDS_GROUP = 2.2f;
    public const float MAX_MOVEMENT_FOR_DRAG = 20f;
    public const float SELECTED_CARD_UPWARD_POS = 0.5f;
    public const float CARD_MOVE_ANIMATION_DURATION = 0.3f;
    public const float TABLE_NOTIFICATION_DELAY = 4f;
    public const int MINIMUM_AMOUNT_TO_WITHDRAW = 5;
    public const string DROP_CONSTANT = "drop";
    public const string GAME_PLATFORM = "custom";
    public const string FACEBOOK_LOGIN_TYPE = "Facebook";

    public const float API_TIME_OUT_LIMIT = 15f;
    public const int API_RETRY_LIMIT = 1;
    public const int INTERNET_CHECK_INTERVAL = 3;
    public const float PROGRESS_BAR_UPDATE_DELAY = 0.1f;
    public const float MAX_WAITING_TIME_TO_START_RECONNECT_PROTOCOl = 4f;


     public const GamePackage GAME_PACKAGE = GamePackage.RockRummy;
    /// <summary>
    /// Unlike the consts around it, this is a mutable static, so its value can be replaced at
    /// runtime and every reader sees the current one.
    /// </summary>
    public static string GAME_PORTAL_URL = "https://portal.example/";


    public const string andarbahar_socket_url= "http://games.example:3006";
    internal const string aviator_socketurl = "http://games.example:3009";
    public const string dragon_vs_tiger_socket_url= "http://games.example:3005";
    public const string teenpatti_socket_url= "http://games.example:3003";
    public const  string Car_roulette_socket_url= "http://games.example:3010";
    /// <summary>
    /// This is static rather than const, so it can be changed at runtime, and it is visible only
    /// inside this assembly.
    /// </summary>
    internal static string casino_socket_url = "http://games.example:3012";
    public const string Rummy_socket_url = "http://games.example:3004";
    public const string Ludo_socket_url= "http://games.example:3002";
    public const string _7updown_socket_url = "http://games.example:3007";

    public const string COMMON_API_URL = "Http://203.0.113.10:3005";

    internal const string FRUIT_Dagger_socket_url = "http://games.example:3011";

    /// <summary>
    /// This base ends with a slash, so paths are appended to it directly when GAME_URLS is built;
    /// the next constant has the same text but no trailing slash, so callers using that one must
    /// add the separator themselves.
    /// </summary>
    public const string NORMAL_GAMES_URL = "https://games.example:3001/";

    public const string NORMAL_GAMES_URL_2 = "https://games.example:3001";


    public const string TOURNAMAMENT_URL = "http://203.0.113.10:3032/";


    public const string PAYMENT_BASE_URL = "https://games.example/PhpApis";

    /// <summary>
    /// Both parts are const, so the concatenation is done at compile time; the base has no trailing
    /// slash, which is why the appended path starts with one.
    /// </summary>
    public const string PAYTM_PAYMENT_URL = PAYMENT_BASE_URL + "/index.php/Paytm/pay_by_paytm/";
    /// <summary>
    /// The getter is public but the setter internal, so only code in this assembly can assign it,
    /// and it reads null until that happens.
    /// </summary>
    public static string Termsandconditionurl { get; internal set; }

    /// <summary>
    /// Awake sets this to the first component that wakes; it stays null until some GameConstants
    /// object has run Awake.
    /// </summary>
    public static GameConstants instance;
    [Header("assetsbundle URl")]
    public const string sevenupdownassetsurl = "https://assets.example/games/7updown";
    public const string sevenupdownasstsname = "7updown_gamescene";
    public const string andarbaharassetsurl = "https://assets.example/games/andarbahar";
    public const string andarbaharasstsname = "andarbahar_gamescene";
    public const string dragonassetsurl = "https://assets.example/games2/dragonvstiger";
    public const string dragonasstsname = "dragon_vs_tiger_gamescene";
    public const string Teenpattiassetsurl = "https://assets.example/games/teenpatti";
    public const string Teenpattiasstsname = "teenpatti_object";
    public const string Ludoassetsurl = "https://assets.example/games/ludo";
    public const string Ludoasstsname = "GlobalGameManager";
    public const string Rummyassetsurl = "https://assets.example/games/rummy";
    public const string Rummyasstsname = "GamePlay";
    public const string aviator_URl = "https://assets.example/games2/aviator";
    public const string aviator_name = "aviator";
    public const string Roulette_URl = "https://assets.example/games/roulette";
    public const string Roulette_name = "table_casino_36";
    public const string Roulette12_URl = "https://assets.example/games/roulette12";
    public const string Roulette12_name = "table_12_casino";
    public const string fruitcutter_URL = "https://assets.example/games/fruitcutter";
    public const string fruitcutter_name = "fruit_Cutter_gamescene";
    public const string car_roulette_URL = "https://assets.example/games/car_roulette";
    public const string car_roulette_name = "car_roulette_game_scene";
    public const string DreamCatcherURL_URL = "https://assets.example/games/dream";
    public const string DreamCatcherURL_name = "Dream_Catcher_game_object";


    /// <summary>
    /// The first component to wake becomes instance and is kept across scene loads. If a later
    /// scene brings another copy, instance is already set, so that copy's whole GameObject is
    /// destroyed, not just the component, leaving a single live instance.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {

            Destroy(gameObject);
        }
    }

    public const int roulette_scene_splace = 9;
    public const int spninner_game_scene_count = 8;
    
    internal const string spin2win_url = "http://203.0.113.20:3011";
        internal const string DreamCatcher_Socket_URL = "http://games.example:3008";
    /// <summary>
    /// The array is built once, when the type's static fields are initialized, by joining a base
    /// address with a path. The general and tournament bases end with a slash, so their paths are
    /// appended bare. The payment base has none, so its paths begin with one. It is a public static
    /// array with writable elements, so any entry can be replaced at runtime.
    /// </summary>
    public static string[] GAME_URLS =
    {
        NORMAL_GAMES_URL + "getApiToken",
        NORMAL_GAMES_URL + "signUp",
		NORMAL_GAMES_URL + "login",
		NORMAL_GAMES_URL + "OtpVerify",
		NORMAL_GAMES_URL + "resendOtp",
		NORMAL_GAMES_URL + "getSettings",
		NORMAL_GAMES_URL + "resendOtp",
		NORMAL_GAMES_URL + "changePassword",
		NORMAL_GAMES_URL + "GetUserDataByEmail",
		NORMAL_GAMES_URL + "updateProfile",
		NORMAL_GAMES_URL + "getrummyrooms",
		NORMAL_GAMES_URL + "updateplayerProgress",
		NORMAL_GAMES_URL + "getplayerProgress",
		NORMAL_GAMES_URL + "getWithdrawAmountLimit",
		NORMAL_GAMES_URL + "sendRedeemRequest",
        NORMAL_GAMES_URL + "getTournaments",
		NORMAL_GAMES_URL + "updateGameTable",
        NORMAL_GAMES_URL + "getSupport",
        NORMAL_GAMES_URL + "addSupport",
        PAYMENT_BASE_URL + "/index.php/Kyc/addKyc",
        PAYMENT_BASE_URL + "/index.php/Kyc/getKyc",
        NORMAL_GAMES_URL + "myReferrRecord",
        NORMAL_GAMES_URL + "getGameHistory",
        NORMAL_GAMES_URL + "updateDevice",
        NORMAL_GAMES_URL + "addSpinWheel",
        PAYMENT_BASE_URL + "/index.php/Withdraw/addWithdrawAmount",
        NORMAL_GAMES_URL + "getCoupons",
        NORMAL_GAMES_URL + "leaderboard_new",
        NORMAL_GAMES_URL + "transition",
        NORMAL_GAMES_URL + "updateReferToBalance",
        NORMAL_GAMES_URL + "getTournaments",
        TOURNAMAMENT_URL + "getTournamentListByUserId",
        TOURNAMAMENT_URL + "tournamentRegistration",
        TOURNAMAMENT_URL + "tournamentUnRegistration",
        TOURNAMAMENT_URL + "getTournamentUsers",
        TOURNAMAMENT_URL + "getCurrentTime",
        TOURNAMAMENT_URL + "winnerList",
        NORMAL_GAMES_URL + "getSpinPrices",
        NORMAL_GAMES_URL + "bonusAdd",
        NORMAL_GAMES_URL + "getGameVersion",
        NORMAL_GAMES_URL + "getMaintainance",
        NORMAL_GAMES_URL + "forgotPassword",
        NORMAL_GAMES_URL + "getRoomDetails"
    };

    /// <summary>
    /// These five link fields have no initializer, so they are null until code in this assembly
    /// assigns them, and readers should allow for null before then.
    /// </summary>
    internal static string whatsaap_url;
    internal static string email_url;
    internal static string youtubeurl;
    internal static string telegramurl;
    internal static string help_url;
}
