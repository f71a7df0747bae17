/*
 * Switches the victory fireworks on or off. With enable true it sets
 * PowerUpsManager.PlayingPowerUpMusic to 0, locks logistics, plays the "Bark_Ply_Victory_Rnd"
 * audio and asks ClassicGameplay to play fireworks. With enable false it only stops
 * FireWorksManager. In both cases it succeeds in one tick.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
[CategorizeClass("Tuto")]
public class TutoStartFireworks : BehaviorNode
{
    public bool enable;
    public TutoStartFireworks()
    {
    }

    public TutoStartFireworks(bool ienable)
    {
        enable = ienable;
    }
	
	protected override NodeState UpdateInternal(float dt)
	{
        if (enable)
        {
            PowerUpsManager.PlayingPowerUpMusic = 0;
            PowerUpsManager.LockLogistic = true;
            AudioController.Play("Bark_Ply_Victory_Rnd");
            ClassicGameplay.Instance.PlayFireworks();
        }
        else
        {
            FireWorksManager.Instance.Stop();
        }
        
		
		return NodeState.Success;
	}

    /// <summary>
    /// Coroutine that hides the top-left and top-right UI anchors at once. After 3 seconds it fades
    /// obj and each child UISprite to alpha 0 over 0.5 seconds, then deactivates obj once that fade
    /// time has passed.
    /// </summary>
    private IEnumerator ClearUIFeedback(GameObject obj)
    {
        UI.Instance.AnchorTopLeft.SetActive(false);
        UI.Instance.AnchorTopRight.SetActive(false);

        yield return new WaitForSeconds(3.0f);

        TweenAlpha.Begin(obj, 0.5f, 0f);
        foreach (UISprite child in obj.GetComponentsInChildren<UISprite>())
            TweenAlpha.Begin(child.gameObject, 0.5f, 0f);

        yield return new WaitForSeconds(0.5f);

        obj.SetActive(false);
    }
	
	public override void Reset() {
		
	}

    protected override BehaviorNode CopyInternal()
    {
        TutoStartFireworks node = new TutoStartFireworks();
        node.enable = enable;
        return node;
    }
}
