// Stand-in for NGUI: UITexture, a widget showing one texture.
using UnityEngine;

public class UITexture : UIWidget
{
	public override void MakePixelPerfect()
	{
		Texture t = mainTexture;
		if (t == null) return;
		width = t.width;
		height = t.height;
	}
}
