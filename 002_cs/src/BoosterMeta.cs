/*
 * Numeric metadata list stored under an ID on a booster.
 */
using System.Collections.Generic;

public class BoosterMeta
{
	public int ID;

	public List<int> metadata = new List<int>();
}
