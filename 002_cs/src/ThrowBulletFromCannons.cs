/*
 * Keeps a RotoTank firing for TotalShootingTime seconds. Each update adds time and fires a volley
 * from every cannon listed in the unit's RepetitiveIndexes whenever ShootingDelay has built up. It
 * succeeds on the first update past the total, and that update still fires if a volley is due.
 */
using System;
using UnityEngine;

[Serializable]
[CategorizeClass("BattleUnit/RotoTank")]
public class ThrowBulletFromCannons : BehaviorNode {
    public float TotalShootingTime = 3f;
    public float BulletSpeedMin = 50f;
    public float DamageRadius = 2f;
    public float ShootingDelay;
    public string EventName;
    public string CutRef;

    private float m_timer;
    private RotoTank m_unit;
    private bool m_initialized;
    private float m_currentPercent;
    private float m_shootingTimer;
    private float m_changingCannonTimer;

    public override Vector2 EditorSize {
        get {
            return new Vector2(410, 195);
        }
    }
    public override Color Color {
        get {
            return Color.Lerp(Color.white, Color.red, 0.25f);
        }
    }
    void Initialise() {
        m_initialized = true;
        var squad = CurrentOwner as Squad;
        m_unit = squad.FirstUnit as RotoTank;
    }
    protected override NodeState UpdateInternal(float dt) {
        if (!m_initialized) {
            Initialise();
        }

        m_timer += dt;
        UpdateShoot(dt);

        if (m_timer > TotalShootingTime) {
            // The timer is cleared on success as well as in Reset, so the node can run again.
            m_timer = 0;
            return NodeState.Success;
        }
        return NodeState.Running;
    }

    private void UpdateShoot(float delta) {
        m_shootingTimer += delta;
        if (m_shootingTimer > ShootingDelay) {
            // Shot distance is the unit's attack range stat, read again on each volley.
            float range = m_unit.GetBattleStats(CorePlayStatsAttributeType.AttackRange, 0);
            AudioController.Play("Fight_Veh_Rototank_Shoot_Rnd");

            var repetitiveIndexes = m_unit.RepetitiveIndexes;
            for (int i = 0; i < repetitiveIndexes.Count; i++) {
                var cut = repetitiveIndexes[i];
                // Each cannon gets a new ThrowBullet node, ticked once, named by CutRef plus the
                // index, with no extra direction and no per-shot sound, since one shoot sound
                // plays per volley above.
                var throwBulletNode = new ThrowBullet(BulletSpeedMin, m_unit, 0, range, Vector3.zero, CutRef + cut, Vector3.zero, false);
                throwBulletNode.DamageRadius = DamageRadius;
                throwBulletNode.Update(delta);
                throwBulletNode = null;

                // A play event runs on the same cannon reference only when EventName is set.
                if (!string.IsNullOrEmpty(EventName)) {
                    var playEventNode = new PlayEvent(EventName, CutRef + cut);
                    playEventNode.Update(delta);
                    playEventNode = null;
                }
            }

            CorePlayManager.CoroutineMgr.RunCoroutine(CorePlayManager.Instance.ShootMgr.CheckExplosiveShootPath(m_unit.Position));

            // Reset does not touch m_shootingTimer, so time built up in one run carries into the
            // next. With ShootingDelay 0.5 and steps of 0.2 s, volleys fall on the third step
            // after each restart.
            m_shootingTimer = 0.0f;
        }
    }

    public override void Reset() {
        m_initialized = false;
        m_timer = 0;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new ThrowBulletFromCannons() {
            ShootingDelay = ShootingDelay,
            TotalShootingTime = TotalShootingTime,
            EventName = EventName,
            CutRef = CutRef,
            BulletSpeedMin = BulletSpeedMin,
            DamageRadius = DamageRadius
        };
    }
}
