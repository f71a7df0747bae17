/// <summary>
/// Holds the iUin and iUserName strings inherited by statistics record classes.
/// </summary>
public class BaseStatistcs
{
    public string iUin;
    public string iUserName;
}
