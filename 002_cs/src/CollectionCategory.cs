/// <summary>
/// Collection categories; None is 0, the value of an unset field.
/// </summary>
public enum CollectionCategory
{
    None,
    Attack,
    Defense,
    Fame,
}
