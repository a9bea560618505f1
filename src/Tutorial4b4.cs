/// <summary>
/// The coin tutorial; a player who has already earned coins does not need it.
/// </summary>
public class Tutorial4b4 : TutorialBase
{
    public static bool AlreadyEarnedCoins()
    {
        return MixPanelHelper.GetTotalCoinsEarned(0) > 0;
    }
}
