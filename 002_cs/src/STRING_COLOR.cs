/// <summary>
/// Colour for GameTools.DrawStringColor.
/// </summary>
public enum STRING_COLOR
{
    WHITE,
    RED,
    GREEN,
    Grey,
}
