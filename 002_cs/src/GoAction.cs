/*
 * Behavior-tree action that records a direction on MatchBattleGamePlay when that singleton exists,
 * spawns the Feedbacks/NewGo arrow under the GoHandAnchor NGUI anchor, plays the
 * Gui_DirectionArrow sound and succeeds. CreateGo is static and depends only on its argument and
 * on scene objects. It starts from the Right settings (no rotation, no mirroring, right-side
 * anchor) and overrides them for the other directions.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
[Serializable]
[XmlClassNameMapping("GoAction")]
[CategorizeClass("Micro/Gameplay")]
public class GoAction : BehaviorNode
{
	public Direction Orientation = Direction.Right;
	
	public GoAction()
    {
    }
	
	public override Color Color
    {
        get { return new Color(0.7f, 1.0f, 0f); }
    }
	
	protected override NodeState UpdateInternal (float dt)
	{
		CreateGo(Orientation);

	    return NodeState.Success;
	}
	
	public static void CreateGo(Direction orientation)
	{
        if (MatchBattleGamePlay.Instance != null)
        {
            MatchBattleGamePlay.Instance.Orientation = orientation;
        }

		Vector2 position = new Vector2(300, 0);
		Quaternion quat = Quaternion.Euler(0,0,0);
		Vector3 scale = Vector3.one;
		
		// A GoHandAnchor object with a UIAnchor component must be in the scene, since both are
		// used without checks.
		GameObject goAnchor = GameObject.Find("GoHandAnchor");
		UIAnchor anchorScript = goAnchor.GetComponent<UIAnchor>();
		anchorScript.side = UIAnchor.Side.Right;
		
		// Top rotates 90 degrees, Bottom rotates 90 degrees and mirrors X, Left only mirrors X,
		// and Right keeps the defaults.
		if(orientation == Direction.Top)
		{
			position = new Vector2(0, 200);
			quat = Quaternion.Euler(0, 0, 90);
			anchorScript.side = UIAnchor.Side.Top;
		}
		else if(orientation == Direction.Bottom)
		{
			position = new Vector2(0, -250);
			quat = Quaternion.Euler(0, 0, 90);
			scale = new Vector3(-1, 1, 1);
			anchorScript.side = UIAnchor.Side.Bottom;
		}
		else if(orientation == Direction.Left)
		{
			position = new Vector2(-350, 0);
			quat = Quaternion.Euler(0, 0, 0);
			scale = new Vector3(-1, 1, 1);
			anchorScript.side = UIAnchor.Side.Left;
		}
		
		GameObject go = GameObjectExtension.Instantiate("Feedbacks/NewGo", Vector3.zero, quat);
		
        Transform suitchyTrans = go.transform.GetChild(0);
		suitchyTrans.localScale = scale;
		
		Vector3 newPos = suitchyTrans.transform.position;
        
		// Both coordinates are multiplied by scale.x, so mirroring negates the child's world x and
		// y; for example, (10, 20) becomes (-10, -20), while a scale of 1 leaves the position
		// unchanged.
		newPos.x *= scale.x;
		newPos.y *= scale.x;
		
		suitchyTrans.transform.position = newPos;

        GenericTool.SetParentNGUI(go, goAnchor);	
		position = Vector3.zero;
		// After SetParentNGUI puts the arrow under the anchor, its local position is set to the
		// anchor's origin.
		go.transform.localPosition = position;

        AudioController.Play("Gui_DirectionArrow");
	}
    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        GoAction pNode = new GoAction();
        pNode.Orientation = Orientation;
        return pNode;
    }

    public enum Direction
    {
        Right,
        Left,
        Top,
        Bottom
    }
}
