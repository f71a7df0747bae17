/*
 * Condition node that succeeds when a PVPBattleUITop tracked object is no longer alive. The slot
 * depends on the controlled player's side: slot 1 for Left and slot 2 otherwise. The side comes
 * from TriVTriComLoader when a TriVTriGamePlay instance exists, and from PVPComLoader's static
 * side otherwise. Both branches then apply the same slot rule.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("PVPActions")]
public class AIISEnermyFirstTowerDown : BehaviorNode
{
    public AIISEnermyFirstTowerDown()
    {
        ;
    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(200, 60f);
        }
    }
    protected override NodeState UpdateInternal(float dt)
    {
        if (TriVTriGamePlay.Instance != null)
        {
            if (TriVTriComLoader.Instance.GetCtrledPlayerSide() == PlayerSide.Left)
            {
                if (!PVPBattleUITop.Instance.TopGameObject[1].IsAlive)
                {
                    return NodeState.Success;
                }
            }
            else
            {
                if (!PVPBattleUITop.Instance.TopGameObject[2].IsAlive)
                {
                    return NodeState.Success;
                }
            }
        }
        else
        {
            if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)
            {
                if (!PVPBattleUITop.Instance.TopGameObject[1].IsAlive)
                {
                    return NodeState.Success;
                }
            }
            else
            {
                if (!PVPBattleUITop.Instance.TopGameObject[2].IsAlive)
                {
                    return NodeState.Success;
                }
            }
        }

        // Reached when the object in the chosen slot is still alive.
        return NodeState.Fail;
    }

    public override void Reset()
    {
        ;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new AIISEnermyFirstTowerDown();
    }
}
