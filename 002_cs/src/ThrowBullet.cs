/*
 * Fires one explosive shot through the shoot manager from a named reference point on the first
 * unit's RotoTank render, then succeeds. Other nodes build and tick it directly with the full
 * constructor, which also sets the source unit and attack index.
 */
using UnityEngine;
using System;

[Serializable]
[CategorizeClass("Micro/Generic")]
public class ThrowBullet : BehaviorNode {
    public float BulletSpeedMin = 50f;
    public float DamageRadius = 2f;
    public float Distance;
    public Vector3 Offset;
    public string SpawnPositionReferenceName;
    public Vector3 MovingDirection;
    public bool PlaySound = true;

    private Unit m_source;
    private int m_attackIndex;

    private AOEBulletParameter bullet = new AOEBulletParameter();

    public ThrowBullet() {
    }

    public ThrowBullet(float bulletSpeedMin, Unit source, int attackIndex, float distance, Vector3 offset, string spawnPositionReferenceName, Vector3 movingDirection, bool playSound) {
        m_source = source;
        m_attackIndex = attackIndex;
        BulletSpeedMin = bulletSpeedMin;
        Distance = distance;
        Offset = offset;
        SpawnPositionReferenceName = spawnPositionReferenceName;
        MovingDirection = movingDirection;
        PlaySound = playSound;
    }
    
    public override Vector2 EditorSize {
        get {
            return new Vector2(410, 240);
        }
    }

    protected override NodeState UpdateInternal(float dt) {
        var squad = CurrentOwner as Squad;
        var unit = squad.FirstUnit as RotoTank;
        var render = unit.GetRender() as RotoTankRender;
        var spawnPosition = render.ReferencePositions[SpawnPositionReferenceName].position;
        // The direction is the unit-to-spawn direction plus MovingDirection, flattened but not
        // renormalised. A spawn point 1 unit to the right with MovingDirection (0, 0, 1) gives (1,
        // 0, 1).
        var actualMovingDirection = (spawnPosition - unit.Position).normalized + MovingDirection;
        actualMovingDirection.y = 0;
        // Offset moves the spawn point only after the direction is found, so it does not change
        // the aim.
        spawnPosition += Offset;
        if (PlaySound)
        {
            AudioController.Play("Fight_Ply_Shoot_Rnd");
        }

        // The same parameter object is reused for every shot of this node, with its fields
        // rewritten each time.
        bullet.speed = BulletSpeedMin;
        bullet.lifeTime = 0;
        bullet.radius = DamageRadius;

        CorePlayManager.Instance.ShootMgr.AddExplosiveShoot(bullet, spawnPosition, m_source, null, m_attackIndex, Distance, actualMovingDirection, string.Empty, true);

        return NodeState.Success;
    }

    public override void Reset() {
    }

    protected override BehaviorNode CopyInternal()
    {
        // The constructor takes no radius, so DamageRadius is set after it. The copy also keeps
        // the source unit and attack index.
        var node = new ThrowBullet(BulletSpeedMin, m_source, m_attackIndex, Distance, Offset, SpawnPositionReferenceName, MovingDirection, PlaySound);
        node.DamageRadius = DamageRadius;
        return node;
    }
}
