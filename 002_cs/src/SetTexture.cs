/*
 * A behavior-tree node that, in one update, switches the owning tile's sprite to the atlas entry
 * named TextureName and then reports Success. If the tile has no sprite with an atlas, or the name
 * is missing from that atlas, it instead toggles the renderer of the tile's "Top" child: on for
 * "geyser", off for any other name.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
[CategorizeClass("Macro")]
public class SetTexture : BehaviorNode
{
    public string TextureName;

    public SetTexture()
    {
    }

    public override string TypeName
    {
        get
        {
            return "SetTexture";
        }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        GameObject tileitem = GetRootOwner() as GameObject;
        TileItem tile = tileitem.GetComponent<TileItem>();
        bool textureNotFound = false;

        exSprite itemSprite = tile.GetComponentInChildren<exSprite>();
        if ( itemSprite != null && itemSprite.atlas != null )
        {
            // GetIndexByName gives -1 for an unknown name, which routes control to the "Top"
            // fallback below.
            int index = itemSprite.atlas.GetIndexByName( TextureName );
            if (index != -1) {
                itemSprite.SetSprite( itemSprite.atlas, index, false );
            }
            else {
                textureNotFound = true;
            }
        } else {

            textureNotFound = true;
        }
        
        if (textureNotFound){
            var spriteItem = tile.transform.FindChild("Top").gameObject;
            if (TextureName == "geyser")
            {
                spriteItem.renderer.enabled = true;
            }
            else
            {
                spriteItem.renderer.enabled = false;
            }
        }
        // It returns Success whichever path was taken, including when no matching texture was
        // found.
        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        var copy = new SetTexture();
        copy.TextureName = this.TextureName;
        return copy;
    }
}
