// Stand-in for ex2D: exSprite, a sprite from an atlas element (keeps its values, draws nothing).
using UnityEngine;

public class exSprite : MonoBehaviour
{
	public exAtlas atlas;
	public int index = -1;
	public Color color = Color.white;
	public Vector2 scale = Vector2.one;
	bool mHFlipped;

	public bool isHFlipped { get { return mHFlipped; } }

	public void HFlip() { mHFlipped = !mHFlipped; }

	/// Shows element index of atlas.
	public void SetSprite(exAtlas atlas, int index, bool useTextureOffset = true)
	{
		this.atlas = atlas;
		this.index = index;
	}
}
