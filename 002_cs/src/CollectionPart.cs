/// <summary>
/// One part of an item; rarity sets price, Parent links back.
/// </summary>
public class CollectionPart
{
	public CollectionRarity Rarity;

	public CollectionItem Parent;

	public int ID;

	public bool Unlocked;

	public bool JustUnlocked;
}
