/// <summary>
/// The rummy table's screens; the value indexes InGameUiManager.screens.
/// </summary>
public enum InGameScreens
{
    NULL,
    Loading,
    MessageScreen,
    LeavePopUp,
    SocketMessage,
    OpenCardHistory,
    Chat,
    PLAY_WITH_FRIENDS,
    Scoreboard,
    DiscardPopUp,
    GroupPopUp,
    MeldCard,
    SendCard,
    ResultScreen,
    Settings,
    Emoji
}

/// <summary>
/// What a table button does; InGameUiManager.HandleUiEvents acts on it.
/// </summary>
public enum InGameUiEvents
{
    NULL,
    Leave_Room,
    Discard,
    Finish,
    Group,
    Drop,
    Next,
    Sort,
    GoToLobby,
    QuitGame,
    Settings,
    Chat,
    Scoreboard
}

/// <summary>
/// The step of a turn: take a card first, then put one back.
/// </summary>
public enum PlayerAction
{
    NULL,
    TakeCard,
    PutCard
}

public enum PlayerRole
{
    Bot,
    RealPlayer
}

public enum InGameState
{
    NULL,
    DistributingCards,
    RoundStarted,
    RoundFinished
}

/// <summary>
/// Where a card comes from or goes to. 0 is the closed stack and 1 the discard pile (Player's bot
/// draw casts 0/1). Names that share a value are the names the copied socket controllers use for
/// the stack ("nextcard").
/// </summary>
public enum CardType
{
    Stack = 0,
    NormalCard = 0,
    CardGroup = 0,
    WastedCard = 0,
    Card = 0,
    DiscardedCard = 1,
    FinishCard = 2
}

/// <summary>
/// Rank; ACE..KING are 0..12 in order, JOKER is the printed joker.
/// </summary>
public enum CardNumber
{
    ACE,
    TWO,
    THREE,
    FOUR,
    FIVE,
    SIX,
    SEVEN,
    EIGHT,
    NINE,
    TEN,
    JACK,
    QUEEN,
    KING,
    JOKER
}

/// <summary>
/// Suit; the printed jokers have their own.
/// </summary>
public enum CardIcon
{
    SPADE,
    HEART,
    DIAMOND,
    CLUB,
    JOKER
}

/// <summary>
/// NORMAL is a group that is no meld.
/// </summary>
public enum CardsGroupType
{
    NORMAL,
    PURE_SEQUENCE,
    IMPURE_SEQUENCE,
    SET
}

/// <summary>
/// Which manager a ButtonScript binds its button to.
/// </summary>
public enum UIHandllerScreen
{
    MainMenu,
    InGame,
    Registration
}

/// <summary>
/// Where a socket controller's connection stands.
/// </summary>
public enum SocketState
{
    NULL,
    Connecting,
    ReConnecting,
    WaitingForOpponent,
    Game_Running
}
