/*
 * Fires a burst by attaching a pooled RafaleShooter object to each Transform linked to this node's
 * outputs in the current tree, handing each one the unit's shot settings. The node plays one shoot
 * sound per update and succeeds at once, leaving the shooting to the spawned components.
 */
using System;
using UnityEngine;

[Serializable]
[CategorizeClass("Micro/Generic")]
public class ShootRafale : BehaviorNode, IInableBehavior {
    public int EffectiveShooterCount = 100;
    public int ShootCount = 9; 
    public float ShootCooldown = 0.3f;
    public float RangeMin = 6f;
    public float RangeMax = 20f;

    public override Vector2 EditorSize {
        get {
            return new Vector2(310, 120);
        }
    }

    protected override NodeState UpdateInternal(float dt) {
        var squad = CurrentOwner as Squad;
        var unit = squad.FirstUnit as Van;
        var outObjects = BehaviorTree.CurrentTree.GetOutObject(this.Guid);

        AudioController.Play("Fight_Veh_Van0" + unit.m_monoBehaviour.Level + "_Shoot_Rnd");

        // Entries that are not Transforms are skipped but still use up an index, which counts in
        // the EffectiveShooterCount test below.
        for (int i = 0; i < outObjects.Count; i++) {
            var shooter = outObjects[i] as Transform;
            if (shooter == null) {
                continue;
            }

            var go = PoolManager.Spawn(Resources.Load("GenericUnit/RafaleShooter") as GameObject);
            go.transform.parent = shooter;
            go.transform.localPosition = Vector3.zero;
            // Local position and rotation are zeroed so the shooter sits exactly on the output
            // transform and turns with it.
            go.transform.localRotation = Quaternion.identity;

            // The serialized ShootCount is replaced by the unit's own value before each shooter is
            // set up, so the unit's value is what gets passed, and a copy made afterwards carries
            // it.
            ShootCount = unit.m_monoBehaviour.ShootCount;
            go.GetComponent<ShooterRafale>().Initialise(unit, ShootCount, ShootCooldown, RangeMin, RangeMax, -1);
            // Shooters from index EffectiveShooterCount onward only play effects. With the default
            // of 100, every shooter in a shorter list is a real one.
            go.GetComponent<ShooterRafale>().FXOnly = (i >= EffectiveShooterCount);
        }

        return NodeState.Success;
    }

    private int GetOrientation(GenericUnit genericUnit, Squad squad) {
        if (SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId) == null
            || SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId).FirstUnit == null) {
            return 0;
        }
        var playerPosition = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId).FirstUnit.Position;
        var forward = genericUnit.GameObject.transform.forward;
        var toPlayer = playerPosition - squad.CenterOfMass;
        var angle = GenericTool.AngleSigned(toPlayer, forward, Vector3.up);
        return (int)Mathf.Sign(angle);
    }
    
    protected override BehaviorNode CopyInternal()
    {
        return new ShootRafale() {
            ShootCount = ShootCount,
            ShootCooldown = ShootCooldown,
            RangeMin = RangeMin,
            RangeMax = RangeMax,
            EffectiveShooterCount = EffectiveShooterCount
        };
    }
}
