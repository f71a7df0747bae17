/*
 * Drives the visible side of a siege-engine unit from logic-side state. The logic writes
 * LogicPosition, and both RenderUpdate and LateUpdate blend its previous and current values by
 * BattleRenderManager.InterpolationAlpha. RenderUpdate uses the result to move the unit's
 * transform, and LateUpdate uses it to move the hit-point bar. Colours, bar type and hit tinting
 * depend on whether the unit's faction is the controlled player's or an enemy of it. Attack and
 * hit effects come from the wrapped SiegeEngineMonoBehavior, and Kill removes the bar.
 */
using UnityEngine;

public class SiegeEngineRender : UnitRender
{
    private SiegeEngineMonoBehavior m_siegeMonoBehavior;
    /// <summary>
    /// Holds the previous and current logic values; rendering blends from PreValue to CurValue.
    /// </summary>
    public MemoryValue<Vector3> LogicPosition = new MemoryValue<Vector3>();
    public MemoryValue<Quaternion> LogicRotation = new MemoryValue<Quaternion>();
    public MemoryValue<float> LogicWarningDistance = new MemoryValue<float>();
    private Quaternion m_rotation;
    private int m_factionsId;

    /// <summary>
    /// Set once in the constructor and passed as a pair to each MeshRendererColor when hit
    /// colouring runs.
    /// </summary>
    private Color m_myColor;
    private Color m_theirColor;

    private bool m_isRenderHitColor;
    private bool m_isKilled;
    private HpProgressNew m_hpPro;

    public SiegeEngineRender(SiegeEngineMonoBehavior obj, Vector3 position, int factionsId)
    {
        m_siegeMonoBehavior = obj;
        m_siegeMonoBehavior.transform.position = position;
        m_isKilled = false;
        m_factionsId = factionsId;
        m_isRenderHitColor = false;

        // Units of the controlled player get the pair (own colour, enemy colour); every other unit
        // gets the same two colours swapped.
        if (m_factionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            m_myColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            m_theirColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        }
        else
        {
            m_myColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            m_theirColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        }
    }

    public override void RenderUpdate(float dt)
    {
        base.RenderUpdate(dt);

        if (m_isKilled)
        {
            return;
        }

        // An InterpolationAlpha of 0 gives the previous logic position and 1 gives the current
        // one, which smooths motion between logic ticks.
        Vector3 v = Vector3.Lerp(LogicPosition.PreValue, LogicPosition.CurValue, BattleRenderManager.InterpolationAlpha);
        m_siegeMonoBehavior.transform.position = v;
    }

    public override void LateUpdate()
    {
        base.LateUpdate();

        Vector3 v = Vector3.Lerp(LogicPosition.PreValue, LogicPosition.CurValue, BattleRenderManager.InterpolationAlpha);
        if (m_hpPro != null)
        {
            // The bar follows the unit's interpolated x and z but stays at a fixed height of 7.
            m_hpPro.SetPosition(new Vector3(v.x, 7, v.z));
        }
    }

    public void InitHpProgress(int unitId)
    {
        m_hpPro = HpProgressNew.CreateHpPro(unitId);
        // The controlled player's own units and allies get the Mercenary bar, enemies get
        // MercenaryEmy, and the bar starts full.
        if (!BattleDataCenter.Instance.IsEnemey(m_factionsId, BattleDataCenter.Instance.CtrledPlayerFactionId))
        {
            m_hpPro.SetHpType(HpProgressNew.En_HpType.Mercenary);
        }
        else
        {
            m_hpPro.SetHpType(HpProgressNew.En_HpType.MercenaryEmy);
        }
        UpdateHpProgress(1);
        m_hpPro.SetLevel();
    }

    public void UpdateHpProgress(float percent)
    {
        if (m_hpPro != null)
        {
            m_hpPro.SetPercent(percent);
        }
    }

    public void Kill()
    {
        m_isRenderHitColor = false;
        if (m_hpPro != null)
        {
            // Only the bar's GameObject is destroyed; the unit's own object and its effects are
            // left in place.
            GameObject.Destroy(m_hpPro.gameObject);
        }
    }

    public void PlayFireEffect()
    {
        m_siegeMonoBehavior.animator.Play("ef_gongji");
        if (m_siegeMonoBehavior.fireEffect != null)
        {
            m_siegeMonoBehavior.fireEffect.Play();
        }
    }

    public void PlayHitEffect(Vector3 pos)
    {
        if (m_siegeMonoBehavior.hitEffect != null)
        {
            m_siegeMonoBehavior.hitEffect.gameObject.SetActive(true);
            m_siegeMonoBehavior.hitEffect.transform.position = pos;
            // After the effect is placed at pos, 0.5 is added on its local x axis, shifting it in
            // the parent's space.
            m_siegeMonoBehavior.hitEffect.transform.localPosition += new Vector3(0.5f, 0, 0);
            m_siegeMonoBehavior.hitEffect.Play();
        }

        if (m_isRenderHitColor || m_siegeMonoBehavior.hitEffect == null)  //播放过就不再播放了
        {
            return;
        }

        m_isRenderHitColor = true;
        // Hit colours are applied only once per unit, and Kill clears the flag. Units without a
        // hit effect are not coloured.
        SetColor(m_siegeMonoBehavior.hitEffect.transform);
    }

    private void SetColor(Transform parent)
    {
        // Each MeshRendererColor under the given transform receives the same pair of colours.
        MeshRendererColor[] rendereColors = parent.GetComponentsInChildren<MeshRendererColor>();
        for (int i = 0, length = rendereColors.Length; i < length; i++)
        {
            rendereColors[i].SetColor(m_myColor, m_theirColor);
        }
    }
}
