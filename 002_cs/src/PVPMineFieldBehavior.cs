/*
 * Hides a mine from nearby enemy squads and blinks its sprite between on and off textures. Start
 * selects the sprite, shows an on texture, gives mines of the controlled player's faction the self
 * material, and subscribes LogicUpdate to the logic tick. Each tick runs UpdateDisappear, which
 * throttles a nearest-enemy check and calls FadeOut or FadeIn so that m_isDisappear follows
 * whether an enemy is in range. OnDestroy removes the same listener.
 */
using LockStep;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PVPMineFieldBehavior : UnitMonoBehaviour
{
    #region Constants

    /// <summary>
    /// Seconds of logic time that must accumulate before UpdateDisappear runs a hiding check.
    /// </summary>
    private const float CHECK_DISAPPEAR_INTERVAL = 0.5f;

    #endregion

    #region Design

    /// <summary>
    /// SetTextureOn reads TexturesOn and SetTextureOff reads TexturesOff, both at m_textureIndex,
    /// so each list needs at least four entries while that index is 3.
    /// </summary>
    public List<string> TexturesOn;
    public List<string> TexturesOff;
    /// <summary>
    /// Base distance, passed through the Mine_HidingRange battle stat at every check.
    /// </summary>
    public float HidingRange;

    #endregion

    #region Private Members

    /// <summary>
    /// FadeOut sets this and FadeIn clears it, so each fade plays only once each time an enemy
    /// enters or leaves the range.
    /// </summary>
    private bool m_isDisappear;
    private float m_checkDisappearTimer;
    /// <summary>
    /// Once true, UpdateDisappear returns at once and the mine keeps whatever faded state it had.
    /// </summary>
    public bool m_triggered;
    private exSprite m_sprite;
    private int m_textureIndex;
    /// <summary>
    /// Seconds each texture is held by Animation: 0.9 gives a 1.8 second on/off cycle, and
    /// ExecuteTrigger cuts it to 0.07, a 0.14 second cycle.
    /// </summary>
    private float m_timer = 0.9f;

    #endregion

    #region Event Functions

    void Start()
    {
        m_sprite = GetComponentInChildren<exSprite>();
        m_textureIndex = 3;
        SetTextureOn();

        PVPTriggerBehavior trigger = GetComponent<PVPTriggerBehavior>();
        // Only mines of the locally controlled faction get the self material on the BombFils
        // child.
        if (trigger.FactionId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            Material selfMaterial = Resources.Load("RuntimeModification/Materials/BombsAtlasSelf") as Material;
            transform.Find("BombFils").GetComponent<Renderer>().material = selfMaterial;
        }

        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    #endregion

    #region Private Functions

    /// <summary>
    /// The loop tests enabled only before each on/off pair, so after Disable it finishes the
    /// current pair and the last texture set is always off.
    /// </summary>
    private IEnumerator Animation()
    {
        while (enabled)
        {
            SetTextureOn();
            yield return new WaitForSeconds(m_timer);
            SetTextureOff();
            yield return new WaitForSeconds(m_timer);
        }
    }

    void LogicUpdate(float dt)
    {
        UpdateDisappear(dt);
    }

    void UpdateDisappear(float dt)
    {
        if (m_triggered)
            return;

        m_checkDisappearTimer += dt;
        // The timer resets only after a check runs, so with 0.2 second ticks the totals go 0.2,
        // 0.4, then 0.6, and a check runs on every third tick.
        if (m_checkDisappearTimer < CHECK_DISAPPEAR_INTERVAL)
            return;

        // With no enemy squads this stays infinite, so nothing counts as near and a hidden mine
        // fades back in.
        float nearestSqrDistance = float.PositiveInfinity;
        List<Squad> squads = SoldiersManager.Instance.Squads;
        for (int i = 0; i < squads.Count; i++)
        {
            Squad squad = squads[i];
            // Same-faction squads never hide the mine, and squared distances are compared so no
            // square root is needed.
            if (squad.FactionsId == UnitInMono.Squad.FactionsId)
                continue;

            float sqrDistance = (squad.CenterOfMass - transform.position).sqrMagnitude;
            if (sqrDistance < nearestSqrDistance)
            {
                nearestSqrDistance = sqrDistance;
            }
        }

        // For example, a resolved range of 3 squares to 9, so an enemy centre 2 units away (4)
        // hides the mine and one 4 units away (16) shows it again.
        float hidingRange = UnitInMono.GetBattleStatsByBasicValue(CorePlayStatsAttributeType.Mine_HidingRange, (FInt)HidingRange).FloatValue;
        float sqrHidingRange = hidingRange * hidingRange;
        m_checkDisappearTimer = 0f;

        if (nearestSqrDistance < sqrHidingRange)
        {
            if (!m_isDisappear)
                FadeOut();
        }
        else if (m_isDisappear)
        {
            FadeIn();
        }
    }

    private void SetTextureOn()
    {
        int index = m_sprite.atlas.GetIndexByName(TexturesOn[m_textureIndex]);
        if (index != -1)
        {
            m_sprite.SetSprite(m_sprite.atlas, index);
        }
    }

    private void SetTextureOff()
    {
        int index = m_sprite.atlas.GetIndexByName(TexturesOff[m_textureIndex]);
        if (index != -1)
        {
            m_sprite.SetSprite(m_sprite.atlas, index);
        }
    }

    private void ExecuteTrigger()
    {
        m_triggered = true;
        m_timer = 0.07f;
        Messenger.Broadcast<cs.EnmTaskMsgType, int, int>("MSG_TASK_DATAEYE_CENTER", cs.EnmTaskMsgType.Task_TriggerMine, 1, -1);
    }

    #endregion

    #region Public Functions

    public void FadeIn()
    {
        // Both fades spawn the same ground feedback at the mine's x and z with y 0, scaled to 0.55
        // and played at 1.5 speed, before playing their own animation.
        GameObject hitGround = GameObjectExtension.Instantiate("Feedbacks/TurretHitGround", new Vector3(transform.position.x, 0, transform.position.z), Quaternion.identity);
        hitGround.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
        hitGround.GetComponentInChildren<exSpriteAnimation>().defaultAnimation.speed = 1.5f;
        GetComponent<SpriteAnimable>().PlayAnimation("FadeIn");
        m_isDisappear = false;
    }

    public void FadeOut()
    {
        GameObject hitGround = GameObjectExtension.Instantiate("Feedbacks/TurretHitGround", new Vector3(transform.position.x, 0, transform.position.z), Quaternion.identity);
        hitGround.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
        hitGround.GetComponentInChildren<exSpriteAnimation>().defaultAnimation.speed = 1.5f;
        GetComponent<SpriteAnimable>().PlayAnimation("FadeOut");
        m_isDisappear = true;
    }

    public void Disable()
    {
        enabled = false;
        SetTextureOff();
    }

    #endregion

    #region Unit Initialization Implementation

    protected override Unit CreateUnit()
    {
        return new Mine();
    }

    #endregion
}
