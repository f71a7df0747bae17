/*
 * Holds one collection item: its parts, display text, and a category and type parsed from short
 * codes. It counts as available only when every part is unlocked and none is still marked just
 * unlocked. An empty Parts list returns true.
 */
using System.Collections.Generic;

public class CollectionItem
{
	public List<CollectionPart> Parts;

	public string Name;

	public string ID;

	public string Title;

	public string Description;

	public CollectionCategory Category;

	public CollectionType CollecType;

	public string IlluName;

	public bool IsAvailable()
	{
		foreach (CollectionPart part in Parts)
		{
			if (!part.Unlocked || part.JustUnlocked)
			{
				return false;
			}
		}
		return true;
	}

	public void SetCategoryFromString(string str)
	{
		// Codes other than A, D and F leave Category unchanged.
		if (str == "A")
		{
			Category = CollectionCategory.Attack;
		}
		if (str == "D")
		{
			Category = CollectionCategory.Defense;
		}
		if (str == "F")
		{
			Category = CollectionCategory.Fame;
		}
	}

	public void SetTypeFromString(string str)
	{
		// Any code other than MER, POT, MED or BOSS becomes Title.
		if (str == "MER")
		{
			CollecType = CollectionType.Mercenary;
		}
		else if (str == "POT")
		{
			CollecType = CollectionType.Potion;
		}
		else if (str == "MED")
		{
			CollecType = CollectionType.GradeMedal;
		}
		else if (str == "BOSS")
		{
			CollecType = CollectionType.Boss;
		}
		else
		{
			CollecType = CollectionType.Title;
		}
	}
}
