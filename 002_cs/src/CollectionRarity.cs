/// <summary>
/// Collection rarities; Silver is 0, so an unset field reads Silver.
/// </summary>
public enum CollectionRarity
{
    Silver,
    Gold,
    Platinium,
}
