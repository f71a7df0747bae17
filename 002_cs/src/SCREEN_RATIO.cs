/// <summary>
/// Screen aspect class returned by GameTools.GetScreenRation.
/// </summary>
public enum SCREEN_RATIO
{
    RATIO_UNDEFINED,
    RATIO_4_3,
    RATIO_16_10,
    RATIO_16_9,
}
