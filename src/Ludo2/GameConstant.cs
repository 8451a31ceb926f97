/*
 * Central store of game-wide tuning values (timings, counts, limits) and server endpoint strings,
 * all exposed as static or const members so any script can read them without an instance. The
 * class declares no methods and holds no per-instance state. The only shared mutable data is the
 * static delay field and the endpoint array, which any code may reassign.
 */
using UnityEngine;

namespace Ludo2
{
    public class GameConstant : MonoBehaviour
    {

        /// <summary>
        /// Unlike its neighbours this is a static field rather than a const, so other code can
        /// change it at runtime and readers see the new value.
        /// </summary>
        public static float POS_VALIDATE_DELAY = 0.1f;

        public const int TOTAL_TOKENS = 4;

        /// <summary>
        /// At 0.2 forward versus 0.02 backward, the forward value is ten times the backward one;
        /// units depend on the code consuming them.
        /// </summary>
        public const float TOKEN_FORWARD_SPEED = 0.2f;

        public const float TOKEN_BACKWARD_SPEED = 0.02f;

        public const float TOKEN_SCALE_SPEED = 0.2f;

        public const float DICE_ANIMATION_DELAY = 0.02f;

        public const float LOADING_DELAY_AFTER_MINIMIZE = 3f;

        /// <summary>
        /// Kept as an int, unlike the float delays around it, so callers that need fractional
        /// arithmetic must convert it.
        /// </summary>
        public const int USER_TURN_TIME = 20;

        /// <summary>
        /// Both switch delays are zero, so turns hand over without a pause whether offline or
        /// online.
        /// </summary>
        public const float TURN_SWITCH_DELAY_OFFLINE = 0f;
        public const float TURN_SWITCH_DELAY_ONLINE = 0f;

        /// <summary>
        /// The reconnect delay below is three times this buffer value (3 versus 1).
        /// </summary>
        public const float BUFFER_TIME_TO_SEND_DATA = 1f;

        public const float RECONNECT_DELAY = 3f;

        public const int TOKEN_DEFAULT_LAYER_INDEX = 10;

        /// <summary>
        /// Declared as an int so it can serve directly as a count or an index bound.
        /// </summary>
        public const int TOTAL_GLOBAL_POS = 52;

        public const string MESSAGE_IDENTIFIER_TEXT = "m";

        public const string GIFT_IDENTIFIER_TEXT = "c";

        public const float OUT_ANIMATION_TIME = .5f;

        public const float IN_ANIMATION_TIME = .4f;

        public const float NEXT_SCREEN_COME_DELAY = 0f;

        public const float SPLASH_SCREEN_DELAY = 0f;

        public const float MESSAGE_POPUP_ACTIVE_DURATION = 3f;
        public const float GIFT_ICON_ACTIVE_DURATION = 2f;

        public const float NETWORK_CHECK_DELAY = 2f;

        public const string GAME_PORTAL_URL = "https://portal.example/";
        public const string PRIVACY_POLICY_URL = "https://portal.example/privacypolicy";
        public const string TERMS_AND_CONDITIONS_URL = "https://portal.example/termsconditions";
        /// <summary>
        /// A retry limit of 2 and a timeout limit of 15 are plain ints; their units and how they
        /// combine are left to the calling code.
        /// </summary>
        public const int API_RETRY_LIMIT = 2;
        public const int API_TIME_OUT_LIMIT = 15;
        public const string FACEBOOK_PAGE = "";

        // tournamen endpoint
        public const string TOURNAMENT_BASE_URL = "http://203.0.113.10:3003";  // live url


        // node end points for game

        public const string BASE_URL = "https://api.example:3001";  // new url

        /// <summary>
        /// Holds the same value as the socket base below, so editing one does not update the other.
        /// </summary>
        public const string BASE_URL1 = "https://api.example:3002";  // new url

        public const string BASE_URL_img = "https://203.0.113.11";

        public const string SOCKET_BASE_URL = "https://api.example:3002";  // live url

        // Php end points for game

        public const string PAYMENT_BASE_URL = "https://203.0.113.11/PhpApis/index.php";

        public const string PAYTM_PAYMENT_URL = "https://payment.portal.example/index.php/register/payupi/";


        /// <summary>
        /// Callers select endpoints by array index, as the inline index comments show, so inserting
        /// or removing an entry shifts every later index. The strings are built once during static
        /// initialisation from the const bases above. Because the array is static and mutable, any
        /// code can replace an element at runtime.
        /// </summary>
        public static string[] GAME_URLS =
        {
            /*0*/$"{BASE_URL}/signUp",
            /*1*/$"{BASE_URL}/login",
            /*2*/$"{BASE_URL}/OtpVerify",
            /*3*/$"{BASE_URL}/resendOtp",
            /*4*/$"{BASE_URL}/forgotPassword",
            /*5*/$"{BASE_URL}/updateDevice",
            /*6*/$"{BASE_URL}/updateProfile",
            /*7*/$"{BASE_URL}/changePassword",
            /*8*/$"https://203.0.113.12/lk/PhpApis/index.php/" + "Kyc/getKyc",
            /*9*/$"https://203.0.113.12/lk/PhpApis/index.php/"+"Kyc/addKyc",
            /*10*/$"{BASE_URL}/transition",
            /*11*/$"{BASE_URL}/purchaseDice",
            /*12*/$"{BASE_URL1}/getRoomDetails",
            /*13*/$"{BASE_URL}/updateplayerProgress",
            /*14*/$"{BASE_URL}/getplayerProgress",
            /*15*/$"{BASE_URL}/support",
            /*16*/$"{BASE_URL}/getItems",
            /*17*/$"https://203.0.113.11/PhpApis/index.php/"+"Withdraw/addWithdrawAmount",
            /*18*/$"https://203.0.113.12/lk/PhpApis/index.php/"+"Withdraw/addWithdrawAmount",
            /*19*/$"{BASE_URL}/getadminPercent",
            /*20*/$"{BASE_URL}/leaderboard",
            /*21*/$"{BASE_URL}/getGameVersion",
            /*22*/$"{BASE_URL}/getMaintainance",
            /*23*/$"{BASE_URL}/updateProfile",
            /*24*/$"{BASE_URL}/updateReferToBalance",
            /*25*/$"{BASE_URL}/getCoupons",
            /*26*/$"{BASE_URL}/getSpinPrices",
            /*27*/$"{BASE_URL}/addSpinWheel",
            /*28*/$"{BASE_URL}/getSettings",
            /*29*/$"{BASE_URL}/myReferrRecord",
            /*30*/$"{BASE_URL}/getGameHistory",
            /*31*/$"{BASE_URL}/myWithdrawalHistory",
            /*32*/$"{TOURNAMENT_BASE_URL}/getTournaments",
            /*33*/$"{TOURNAMENT_BASE_URL}/getTournamentListByUserId",
            /*34*/$"{TOURNAMENT_BASE_URL}/tournamentRegistration",
            /*35*/$"{TOURNAMENT_BASE_URL}/tournamentUnRegistration",
            /*36*/$"{TOURNAMENT_BASE_URL}/getTournamentUsers",
            /*37*/$"{TOURNAMENT_BASE_URL}/getCurrentTime",
            /*38*/$"{TOURNAMENT_BASE_URL}/getWinLossTourHistory",
        };
    }
}
