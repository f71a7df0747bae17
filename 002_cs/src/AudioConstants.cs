/// <summary>
/// Audio item ids of the AudioController.
/// </summary>
public static class AudioConstants
{
    public const string Amb_Rain_Lp = "Amb_Rain_Lp";
    public const string Amb_Thunder_Rnd = "Amb_Thunder_Rnd";
}
