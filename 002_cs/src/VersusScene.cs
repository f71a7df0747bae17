/// <summary>
/// State of the pre-battle ("versus") loading: whether the player attacks his own territory, and
/// the load progress of the battle scene in percent, which the PvP load overlay shows.
/// </summary>
public static class VersusScene
{
    public static bool attackMyself = false;
    public static int LoadProgress = 0;
}
