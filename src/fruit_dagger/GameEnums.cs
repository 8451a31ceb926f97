/*
 * Declares the game's enumerations for scenes, play modes, KYC screens, match counters, preference
 * keys, socket states, socket event names and login types. Each member's value is its position,
 * counting from 0.
 */
using UnityEngine;

namespace fruit_dagger
{
    [System.Serializable]
    public enum GameScenes
    {
        MainMenu,
        InGame
    }

    
    [System.Serializable]
    public enum GameMode
    {
        OFFLINE,
        ONLINE,
        PlAY_WITH_FRIENDS,
        LOCAL_PLAYER,
        TOURNAMENT

    }

    [System.Serializable]
    public enum KYCScreens
    {
        /// <summary>
        /// Inserting or reordering members shifts the value of every later member, as in each enum
        /// here.
        /// </summary>
        Details,
        MobileChangeOrVerify,
        EnterMobile,
        MobileOtpVerification,
        Adhar,
        Pan,
        BankDetails
    }

    
    [System.Serializable]
    public enum MatchCounters
    {
        ClassicWin,
        QuickWin,

        /// <summary>
        /// ClassicLose is 2 and QuickLose is 3, after the two win counters.
        /// </summary>
        ClassicLose,
        QuickLose
    }

    public enum PrefsKey
    {
        AI_Data,
        PlayerPersonalDetails,
        PlayerProgressData,
        MatchDetails,
        SettingsData
    }

    [System.Serializable]
    public enum SocketState
    {
        /// <summary>
        /// NULL here is an ordinary member name with value 5, not a null reference.
        /// </summary>
        Connecting, WaitingForOpponent, Game_Running, InitializingCards, ReConnecting, NULL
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
      , RES
      , NULL
    }

    public enum LoginType
    {
        phone , facebook , google
    }

}
