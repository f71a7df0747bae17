/*
 * Behavior-tree action that, each time it runs, spawns a pooled red-cross sprite flat above the
 * owner squad's target squad, plays its animation at triple scale, and succeeds within that same
 * update.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

using cs;

[System.Serializable]
[CategorizeClassAttribute("Micro/SquadAction")]
public class SquadSpawnWarning : BehaviorNode
{
    public SquadSpawnWarning()
    {

    }

    protected override NodeState UpdateInternal(float dt)
    {
        Squad ownerSquad = (CurrentOwner as Squad);
        // The 0.1 upward offset keeps the sprite just above the target's centre of mass, and the
        // 90-degree X rotation lays it flat.
        GameObject effect = PoolManager.Spawn((Resources.Load("CrossRed") as GameObject), ownerSquad.TargetSquad.CenterOfMass + new Vector3(0f, 0.1f, 0f), Quaternion.Euler(90f,0f,0f));
        effect.GetComponent<exSpriteAnimation>().PlayDefault();
        effect.GetComponent<exSpriteAnimation>().playAutomatically = true;
        effect.transform.localScale = new Vector3(3f, 3f, 3f);

        return NodeState.Success;
    }

	public override void Reset ()
	{
	}

    protected override BehaviorNode CopyInternal()
    {
        // The node holds no state, so a fresh instance is a complete copy.
        return new SquadSpawnWarning();
    }
}
