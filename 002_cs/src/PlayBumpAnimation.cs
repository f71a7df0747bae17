/*
 * Starts a looping scale tween on the object named objName that pulses it around its current
 * scale. It succeeds at once while the tween keeps running.
 */
using UnityEngine;

[System.Serializable()]
[CategorizeClass("Tuto")]
public class PlayBumpAnimation : BehaviorNode
{
    public string objName;
    public PlayBumpAnimation(string iobjName)
    {
        objName = iobjName;
    }

    public PlayBumpAnimation()
    {

    }

	public override Vector2 EditorSize
	{
		get { return new Vector2(280, 80); }
	}
    protected override NodeState UpdateInternal(float dt)
    {

        GameObject go = GameObject.Find(objName);
        if (go == null)
            return NodeState.Fail;
        Vector3 finalScale = go.transform.localScale;
      
        TweenScale ts = TweenScale.Begin(go, 0.5f, finalScale);

        // The tween runs from 60% of the current x and y scale, with z at 0, back to the current
        // scale. For a scale of (2, 2, 1) that is (1.2, 1.2, 0) to (2, 2, 1).
        ts.from = new Vector3(finalScale.x * 0.6f, finalScale.y * 0.6f, 0.0f);
        ts.to = finalScale;

        // The first curve key is replaced by a key at time 0 with value 1, and keys above and
        // below 1 are added at a quarter and three quarters of the cycle.
        ts.animationCurve.RemoveKey(0);
        ts.animationCurve.AddKey(0.25f, 1.5f);
        ts.animationCurve.AddKey(0.75f, 0.7f);
        ts.animationCurve.AddKey(0f, 1f);
        
        ts.style = UITweener.Style.Loop;


        return NodeState.Success;
    }

	public override void Reset()
	{
	}

	protected override BehaviorNode CopyInternal()
	{
		return new PlayBumpAnimation(objName);
	}
}
