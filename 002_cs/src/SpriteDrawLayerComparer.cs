/*
 * Orders sprites by ascending drawLayer, so sorting with it puts lower layers first; equal layers
 * compare as zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpriteDrawLayerComparer : IComparer<Sprite>
{
	#region IComparer implementation
	int IComparer<Sprite>.Compare (Sprite a, Sprite b)
	{
		if( a.drawLayer > b.drawLayer)
			return 1;
		
		if( a.drawLayer < b.drawLayer)
			return -1;
		
		return 0;
	}
	#endregion
}
