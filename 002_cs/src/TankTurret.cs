/*
 * A turret that drops onto the battlefield and deals one area hit when it lands. Start places it
 * 180 units above the controlled player's first unit and spawns a ground shadow that scales and
 * fades in. Each logic-update message lowers it at 150 units/s until it falls below -2. It then
 * snaps to HeightGround, spawns impact and obstacle objects, queues a camera shake and damages
 * once. Initial must be called before landing, because the damage reads m_source and m_damage.
 */
using UnityEngine;
using System.Collections.Generic;

public class TankTurret : MonoBehaviour {
    public float HeightGround = -3.7f;
    public float ShadowScale = 1f;
    public Vector3 ShadowOffset;
    public int TankLevel = 0;

    private Unit m_source;
    private float m_damage;
    private bool m_onground;

    public void Initial(Unit source, float damage)
    {
        m_source = source;
        m_damage = damage;
    }
    
    void Start () 
    {
        Squad playerSquad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId);

        transform.position = playerSquad.FirstUnit.Position + new Vector3(0, 180f, 0);

        GameObject oShadow = GameObjectExtension.Instantiate("Feedbacks/ShadowTurret", new Vector3(transform.position.x, 0.05f, transform.position.z), Quaternion.identity);
        oShadow.transform.localPosition += ShadowOffset;

        // A zero-length tween first sets the shadow's alpha and scale to 0, then a second tween
        // grows them back. Its curve is reshaped so the shadow stays faint early: for example,
        // 0.15 at half the fade.
        TweenAlpha.Begin(oShadow, 0, 0);
        TweenAlpha alpha = TweenAlpha.Begin(oShadow, 1.5f, 1);
        alpha.animationCurve.RemoveKey(0);
        alpha.animationCurve.AddKey(0, 0);
        alpha.animationCurve.AddKey(0.5f, 0.15f);
        alpha.animationCurve.AddKey(0.75f, 0.5f);

        TweenScale.Begin(oShadow, 0, Vector3.zero);
        TweenScale scale = TweenScale.Begin(oShadow, 1, ShadowScale * Vector3.one);
        scale.animationCurve.RemoveKey(0);
        scale.animationCurve.AddKey(0, 0);
        scale.animationCurve.AddKey(0.75f, 0.5f);

        transform.rotation = Quaternion.identity;

        CapturePoint[] points = FindObjectsOfType<CapturePoint>();
        Vector3 dis;
        // Only logs the horizontal distance to each capture point. Nothing here changes state.
        foreach (CapturePoint point in points)
        {
            dis = transform.position - point.transform.position;
            dis.y = 0;
            Debug.Log(dis.magnitude);
        }

        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    private void LogicUpdate(float dt)
    {
        if (!m_onground)
        {
            // From 180 above a unit at height 0, landing takes about 182/150 ≈ 1.2 s of ticks.
            if (transform.position.y > -2f)
            {
                transform.position -= Vector3.up * dt * 150f;
            }
            else
            {
                transform.position = new Vector3(transform.position.x, HeightGround, transform.position.z);
                // Setting the flag makes every landing step, including DoDamage, run once.
                m_onground = true;
                GameObjectExtension.Instantiate("Feedbacks/TurretHitGround", new Vector3(transform.position.x, 0, transform.position.z), Quaternion.identity);
                BehaviorTree bt = new BehaviorTree(null, 0.016f);
                // A one-off camera shake runs as a behavior tree handed to AIManager.
                CameraShake shake = new CameraShake(0.3f, 2f);
                bt.AddChild(shake);
                AIManager.Instance.AddBehaviorTree(bt);
                GameObjectExtension.Instantiate("AvoidCylinder", new Vector3(transform.position.x, 0, transform.position.z), Quaternion.identity);
                DoDamage();
            }
        }
    }

    private void DoDamage()
    {
        List<Squad> squads = SoldiersManager.Instance.Squads;
        Squad squad;
        for (int i = 0; i < squads.Count; i++)
        {
            squad = squads[i];
            // Units of the source's own faction are skipped, including the source squad.
            if (squad.FactionsId == m_source.Squad.FactionsId) continue;
            for (int j = 0; j < squad.Units.Count; j++)
            {
                Unit unit = squad.Units[j];
                if (IsUnderTurret(unit.Position))
                {
                    BattleCalculator.DoDamage((FInt)m_damage, unit.GetBattleStatsFInt(CorePlayStatsAttributeType.Defence), m_source, unit, AttackerStamp.Normal);
                }
            }
        }
    }

    private bool IsUnderTurret(Vector3 position)
    {
        Vector3 op = new Vector3(position.x - transform.position.x, 0, position.z - transform.position.z);
        // Compares squared horizontal distance to 3² to avoid a square root. Height is ignored, so
        // the hit area is a vertical cylinder of radius 3.
        if (op.sqrMagnitude < 3 * 3)
        {
            return true;
        }
        return false;
    }
}
