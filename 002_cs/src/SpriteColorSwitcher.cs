/*
 * On start, swaps sprites by name pairs: each entry of previousSpriteNames is replaced by the
 * entry at the same index of newSpriteNames, in both the listed ex sprites and UI sprites.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteColorSwitcher : MonoBehaviour 
{
	public List<exSprite> listExSprite;
	public List<UISprite> listUISprite;
	public List<string> previousSpriteNames;
	public List<string> newSpriteNames;

	void Start () 
	{
        // newSpriteNames needs at least as many entries as previousSpriteNames; pairs are applied
        // in order, so a later pair can change a sprite that an earlier pair already switched.
        for (int i = 0; i < previousSpriteNames.Count; i++)
        {
            ReplaceTexture(previousSpriteNames[i], newSpriteNames[i]);
        }
	}

	void ReplaceTexture(string previousSpriteName, string newSpriteName)
	{
		foreach(var sprite in listExSprite)
		{
			// Ex sprites are matched by their index in the atlas, UI sprites by name.
			if(sprite.index == sprite.atlas.GetIndexByName(previousSpriteName))
			{
				sprite.SetSprite(sprite.atlas, sprite.atlas.GetIndexByName(newSpriteName));
			}
		}

		foreach(var sprite in listUISprite)
		{
			if(sprite.spriteName == previousSpriteName)
			{
				sprite.spriteName = newSpriteName;
			}
		}
	}
}
