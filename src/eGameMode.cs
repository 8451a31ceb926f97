/// <summary>
/// The values of PlayerPrefs "game_mode" at the roulette table: 1 plays offline for the local silver
/// coins.
/// </summary>
public enum eGameMode
{
    SILVER_COINS = 1
}
