/// <summary>
/// Kinds of collection item; Mercenary is 0, the default value.
/// </summary>
public enum CollectionType
{
    Mercenary,
    Potion,
    GradeMedal,
    Boss,
    Title,
}
