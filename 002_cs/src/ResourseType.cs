/// <summary>
/// Kind of a downloaded resource; its name (none aside) is the file suffix ResourseLoader looks for.
/// </summary>
public enum ResourseType
{
    none,
    prefab,
}
