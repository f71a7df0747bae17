// Stand-in for ex2D: exAtlas, the named sprite rectangles of one texture.
using UnityEngine;

public class exAtlas : ScriptableObject
{
	[System.Serializable]
	public class Element
	{
		public string name;
		/// UV rectangle of the sprite in the texture.
		public Rect coords;
		/// Part of the source texture kept after trimming, in pixels.
		public Rect trimRect;
	}

	public Element[] elements = new Element[0];
	public Material material;

	/// Index of the element of that name, -1 when there is none.
	public int GetIndexByName(string name)
	{
		for (int i = 0; i < elements.Length; ++i) if (elements[i] != null && elements[i].name == name) return i;
		return -1;
	}
}
