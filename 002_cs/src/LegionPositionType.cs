/// <summary>
/// Member rank in a legion, as the server's member type (1 ordinary, 2 chief, 3 president).
/// </summary>
public enum LegionPositionType
{
    JIANGGUN = 1,
    FUZONGZHANG = 2,
    ZONGZHANG = 3,
}
