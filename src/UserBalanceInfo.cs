/// <summary>
/// The player's standing as EconomyController last set it: level, progress to the next level,
/// experience and both currencies.
/// </summary>
public class UserBalanceInfo
{
    public int level;

    /// <summary>
    /// Progress towards the next level, as the server's next_level_percentage.
    /// </summary>
    public float level_percent;

    public float experience;

    /// <summary>
    /// The in-game currency.
    /// </summary>
    public float jalvidor_money;

    public float real_money;
}
