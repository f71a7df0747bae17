/*
 * Renders a van unit in battle from its logic state. The constructor places the VanMonoBehavior,
 * turns off its own position updates and, through InitColor, maps its named child transforms and
 * renderers, adding shadows and setting two faction colour properties. Each RenderUpdate blends
 * position and rotation between the previous and current logic values using
 * BattleRenderManager.InterpolationAlpha. LateUpdate then keeps the HP bar over the blended
 * position. DeadAnimation removes the HP bar and later spawns three smoke puffs at extreme
 * reference points, while AddWarning and DeleteWarning attach and remove blinker objects on the
 * named corner transforms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Logger = UnityEngine.Logger;

public class VanRender : UnitRender
{
    private int m_factionsId;
    public VanMonoBehavior m_vanMono = null;

    /// <summary>
    /// RenderUpdate blends PreValue and CurValue of these two values; they are written elsewhere.
    /// </summary>
    public MemoryValue<Vector3> LogicPosition = new MemoryValue<Vector3>();
    public MemoryValue<Quaternion> LogicRotation = new MemoryValue<Quaternion>();
    /// <summary>
    /// The last blended position, which LateUpdate reuses to place the HP bar.
    /// </summary>
    public Vector3 Position;

    public Dictionary<string, Transform> ReferencePositions;
    public List<Renderer> Renderers;

    HpProgressNew m_hpPro;
    public bool m_isDead = false;

    public VanRender(VanMonoBehavior obj, Vector3 position, int factionsId)
    {
        m_vanMono = obj;
        m_vanMono.transform.position = position;
        m_factionsId = factionsId;
        // With its own position updates off, the object is moved only by this class's
        // RenderUpdate.
        m_vanMono.UpdatePosition = false;
        InitColor();
    }

    static Vector3 s_smokeOffset = new Vector3(-1.6f, 0.7f, -1.7f);

    public void InitHpProgress(int unitId, int life)
    {
        var pos = m_vanMono.transform.position;
        pos.y = 6.8f;
		
		m_hpPro = HpProgressNew.CreateHpPro(unitId);

        // The bar style depends on whether this van's faction is an enemy of the controlled
        // player: TowerAOE for non-enemies, TowerAOEEmy for enemies.
        if (!BattleDataCenter.Instance.IsEnemey(m_factionsId, BattleDataCenter.Instance.CtrledPlayerFactionId))
        {
            m_hpPro.SetHpType(HpProgressNew.En_HpType.TowerAOE);
        }
        else
        {
			m_hpPro.SetHpType(HpProgressNew.En_HpType.TowerAOEEmy);
        }
		m_hpPro.SetLevel();
        // The bar starts full (percent 1), showing the given life as its count.
        UpdateHpProgress(1, life);
    }

    public void UpdateHpProgress(float percent, int count)
    {
        if (m_hpPro != null)
        {
            m_hpPro.SetPercent(percent);
			m_hpPro.SetHpCount( count );
        }
    }

    void InitColor()
    {
        ReferencePositions = new Dictionary<string, Transform>();
        foreach (var refer in m_vanMono.ReferencableObjects)
        {
            // Each name maps to its child transform. AddWarning and DeleteWarning later read the
            // four "cligno_" keys, so those children must be among ReferencableObjects.
            ReferencePositions[refer] = m_vanMono.transform.FindInChildren(refer);
            if (refer.Contains("Shadow"))
            {
                ReferencePositions[refer].gameObject.AddComponent<ShadowBehavior>();
            }
        }

        Renderers = new List<Renderer>();
        foreach (var refer in m_vanMono.ReferencableRenderers)
        {
            var renderer = m_vanMono.transform.FindInChildren(refer).GetComponent<Renderer>();
            Renderers.Add(renderer);

            // Both colours come from the controlled player's point of view, not from this van's
            // own faction.
            renderer.material.SetColor("_TheirColor", BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId));
            renderer.material.SetColor("_MyColor", BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId));
        }
    }

    public void UpdateLifeColor(float percent)
    {
        var colorAux = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        // The alpha carries the life fraction, for example 0.4 at 40% life; only _TheirColor is
        // updated.
        colorAux.a = percent;
        foreach (var renderer in Renderers)
        {
            renderer.material.SetColor("_TheirColor", colorAux);
        }
    }

    public override void RenderUpdate(float dt)
    {
        base.RenderUpdate(dt);
        // Once dead, the van stops following logic values and stays where it was last rendered.
        if (m_isDead) return;
        Position = Vector3.Lerp(LogicPosition.PreValue, LogicPosition.CurValue, BattleRenderManager.InterpolationAlpha);
        m_vanMono.transform.position = Position;
        Quaternion rotation = Quaternion.Lerp(LogicRotation.PreValue, LogicRotation.CurValue, BattleRenderManager.InterpolationAlpha);
        m_vanMono.transform.rotation = rotation;
    }

    public override void LateUpdate()
    {
        base.LateUpdate();
        if (m_hpPro != null)
        {
            // Runs after RenderUpdate has set Position, so the bar follows the blended position at
            // a fixed height of 5.
            m_hpPro.SetPosition(new Vector3(Position.x, 5, Position.z));
        }
    }

    /// <summary>
    /// A coroutine run through CorePlayManager.CoroutineMgr: the HP bar is removed on the first
    /// step, the reference points are scanned after 1.35 s, and then the three puffs appear 0.12 s
    /// apart.
    /// </summary>
    public IEnumerator<float> DeadAnimation()
    {
        if (m_hpPro != null)
        {
            UnityEngine.Object.Destroy(m_hpPro.gameObject);
        }
        Transform xMin = null;
        var xMinValue = float.PositiveInfinity;
        Transform xMax = null;
        var xMaxValue = float.NegativeInfinity;

        Transform xzMax = null;
        var xzMaxValue = float.NegativeInfinity;

        yield return CorePlayManager.CoroutineMgr.WaitForSeconds(1.35f);

        foreach (var t in ReferencePositions.Values)
        {
            // Because of the else-if, a point that sets a new x minimum is not tested as a maximum
            // on that step. With only one reference point, xMax stays null and its puff is
            // skipped. xzMax is the point furthest along x + z.
            if (t.position.x < xMinValue)
            {
                xMinValue = t.position.x;
                xMin = t;
            }
            else if (t.position.x > xMaxValue)
            {
                xMaxValue = t.position.x;
                xMax = t;
            }
            if (t.position.x + t.position.z > xzMaxValue)
            {
                xzMaxValue = t.position.x + t.position.z;
                xzMax = t;
            }
        }

        // A negative scaleX mirrors this puff; ShowSmoke spawns nothing for a null parent.
        var smoke1 = ShowSmoke(xMax, -0.8f);

        yield return CorePlayManager.CoroutineMgr.WaitForSeconds(0.12f);

        var smoke2 = ShowSmoke(xzMax, 1.15f, false);

        yield return CorePlayManager.CoroutineMgr.WaitForSeconds(0.12f);

        var smoke3 = ShowSmoke(xMin, 1f);
    }

    GameObject ShowSmoke(Transform parent, float scaleX = 1, bool addOffset = true)
    {
        if (parent == null) return null;

        var smoke = GameObjectExtension.Instantiate("Feedbacks/Smoke", Vector3.zero, Quaternion.identity);

        // With the offset, the smoke sits at the fixed s_smokeOffset from the reference point;
        // without it, the smoke sits 0.5 above it.
        smoke.transform.position = !addOffset ? (parent.position + Vector3.up * 0.5f) : (parent.position + s_smokeOffset);
        smoke.transform.GetChild(0).localScale = new Vector3(scaleX, 1, 1);

        // The zero-duration tween first sets the smoke to zero scale, so the two-second tween
        // grows it from nothing.
        TweenScale.Begin(smoke, 0, Vector3.zero);
        var scaleTween = TweenScale.Begin(smoke, 2, Vector3.one);
        // Removing the first key twice drops the curve's two leading keys. The new keys reach 0.3
        // at 10% of the time and 1 at the end, giving a quick pop followed by slow growth.
        scaleTween.animationCurve.RemoveKey(0);
        scaleTween.animationCurve.RemoveKey(0);
        scaleTween.animationCurve.AddKey(0, 0);
        scaleTween.animationCurve.AddKey(0.1f, 0.3f);
        scaleTween.animationCurve.AddKey(1, 1);

        return smoke;
    }

    public void AddWarning(float sign)
    {
        // A positive sign puts the blinkers on the left corners; zero or negative puts them on the
        // right.
        var isFirstCar = sign > 0;
        Transform targetBack = null;
        Transform targetFront = null;

        if (isFirstCar)
        {
            targetBack = ReferencePositions["cligno_leftback"];
            targetFront = ReferencePositions["cligno_leftfront"];
        }
        else
        {
            targetBack = ReferencePositions["cligno_rightback"];
            targetFront = ReferencePositions["cligno_rightfront"];
        }

        var warningFront = GameObjectExtension.Instantiate("clignotant", Vector3.zero, Quaternion.identity);
        var warningBack = GameObjectExtension.Instantiate("clignotant", Vector3.zero, Quaternion.identity);

        warningFront.transform.parent = targetFront;
        warningBack.transform.parent = targetBack;

        // Zeroing the local pose after parenting makes each blinker sit exactly on its reference
        // transform.
        warningFront.transform.localRotation = Quaternion.identity;
        warningFront.transform.localPosition = Vector3.zero;

        warningBack.transform.localRotation = Quaternion.identity;
        warningBack.transform.localPosition = Vector3.zero;
    }
	
	public void DeleteWarning()
	{
		var targetLeftBack = ReferencePositions["cligno_leftback"];
		var targetLeftFront = ReferencePositions["cligno_leftfront"];
		var targetRightBack = ReferencePositions["cligno_rightback"];
		var targetRightFront = ReferencePositions["cligno_rightfront"];

		List<Transform> Tlist = new List<Transform>();
		Tlist.Add (targetLeftBack);
		Tlist.Add (targetLeftFront);
		Tlist.Add (targetRightBack);
		Tlist.Add (targetRightFront);

		// Every child of the four corner transforms is destroyed, which removes blinkers from any
		// number of AddWarning calls on either side.
		for (int i = 0; i < Tlist.Count; i++) {
			for (int j = Tlist [i].childCount - 1;j >= 0; j--) {
				UnityEngine.Object.Destroy (Tlist[i].GetChild(j).gameObject);
			}
		}
	}
}
