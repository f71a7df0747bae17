/// <summary>
/// Renders an artillery unit. The constructor colors its parts and sets up a CanonFeedback aim
/// line. Each render frame, RenderUpdate blends the barrel rotation between logic samples, turns
/// the visual and projects a ground line of length AttackRange, with a warning marker at its end.
/// LateUpdate keeps the HP bar above the unit. Kill tears down the feedback and the HP bar, plays a
/// level-specific death clip and sound, and sets a flag that stops the aiming. The HP bar methods
/// do nothing until InitHpProgress has created the bar.
/// </summary>
public class CanonRender : UnitRender
{
	private int m_factionsId;

	private CanonMonoBehavior m_canonMono;

	private CanonFeedback m_canonFeedback;

	private UnityEngine.Quaternion m_rotation;

	public MemoryValue<UnityEngine.Quaternion> LogicRotation = new MemoryValue<UnityEngine.Quaternion>();

	public float AttackRange;

	private bool m_isKilled;

	private HpProgressNew m_hpPro;

	public CanonRender(CanonMonoBehavior obj, UnityEngine.Vector3 position, int factionsid)
	{
		m_canonMono = obj;
		m_canonMono.transform.position = position;
		SetMaterialColor();
		m_canonFeedback = new CanonFeedback();
		m_canonFeedback.LineVectorMaterial = m_canonMono.CanonVectorLineMaterial;
		m_canonFeedback.InitializePosition(position);
		// The line starts with zero length at the spawn point and stays that way until the first
		// RenderUpdate aims it.
		m_canonFeedback.DrawLineFeedback(position, position);
		m_factionsId = factionsid;
		m_isKilled = false;
	}

	public void InitHpProgress(int unitId, int life)
	{
		UnityEngine.Vector3 position = m_canonMono.transform.position;
		position.y = 6.8f;
		m_hpPro = HpProgressNew.CreateHpPro(unitId);
		// The bar style follows hostility to the controlled player's faction: TowerAOE for
		// friends, TowerAOEEmy for enemies.
		if (!BattleDataCenter.Instance.IsEnemey(m_factionsId, BattleDataCenter.Instance.CtrledPlayerFactionId))
		{
			m_hpPro.SetHpType(HpProgressNew.En_HpType.TowerAOE);
		}
		else
		{
			m_hpPro.SetHpType(HpProgressNew.En_HpType.TowerAOEEmy);
		}
		m_hpPro.SetLevel();
		UpdateHpProgress(1f, life);
	}

	public void UpdateHpProgress(float percent, int count)
	{
		if (m_hpPro != null)
		{
			m_hpPro.SetPercent(percent);
			m_hpPro.SetHpCount(count);
		}
	}

	protected void SetMaterialColor()
	{
		// Colors come only from the controlled player's faction, never from m_factionsId, which
		// the constructor has not yet set when it calls this method.
		UnityEngine.Color myColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
		UnityEngine.Color theirColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
		m_canonMono.Visual.renderer.material.SetColor("_MyColor", myColor);
		m_canonMono.Visual.renderer.material.SetColor("_TheirColor", theirColor);
		m_canonMono.Top.renderer.material.SetColor("_MyColor", myColor);
		m_canonMono.Top.renderer.material.SetColor("_TheirColor", theirColor);
		m_canonMono.Canon.renderer.material.SetColor("_MyColor", myColor);
		m_canonMono.Canon.renderer.material.SetColor("_TheirColor", theirColor);
		// Canon2 and Canon3 are recolored only when they are present.
		if (m_canonMono.Canon2 != null)
		{
			m_canonMono.Canon2.renderer.material.SetColor("_MyColor", myColor);
			m_canonMono.Canon2.renderer.material.SetColor("_TheirColor", theirColor);
		}
		if (m_canonMono.Canon3 != null)
		{
			m_canonMono.Canon3.renderer.material.SetColor("_MyColor", myColor);
			m_canonMono.Canon3.renderer.material.SetColor("_TheirColor", theirColor);
		}
	}

	public void Hit()
	{
		if (GetAnimation<UnitAnimationHit>() == null)
		{
			Animations.Add(new UnitAnimationHit("Hit", m_canonMono.gameObject));
		}
	}

	public void DrawLineFeedBack(UnityEngine.Vector3 from, UnityEngine.Vector3 end)
	{
		m_canonFeedback.DrawLineFeedback(from, end);
	}

	public void ShowWarning()
	{
		m_canonFeedback.WarningObject.GetComponentInChildren<SpriteAnimable>().PlayAnimation("Shoot");
	}

	public CanonFeedback GetCanonFeedback()
	{
		return m_canonFeedback;
	}

	public override void RenderUpdate(float dt)
	{
		base.RenderUpdate(dt);
		if (!m_isKilled)
		{
			UnityEngine.Vector3 position = m_canonMono.transform.position;
			UnityEngine.Quaternion barrelRotation = UnityEngine.Quaternion.Lerp(LogicRotation.PreValue, LogicRotation.CurValue, BattleRenderManager.InterpolationAlpha);
			// The barrel's forward axis gives the aim. It is flattened onto the ground and
			// normalized, so the line length equals AttackRange whatever the barrel's pitch.
			UnityEngine.Vector3 aim = barrelRotation * UnityEngine.Vector3.forward;
			m_canonMono.Visual.transform.rotation = barrelRotation;
			UnityEngine.Vector3 flatAim = aim;
			flatAim.y = 0f;
			// A straight-up or straight-down aim flattens to a zero vector, and Normalize leaves
			// it zero, so the line collapses onto the unit.
			flatAim.Normalize();
			// Example: position (10,3,0), aim along +X and AttackRange 20 give an end of (30,0,0)
			// and a begin of (10,0,0).
			UnityEngine.Vector3 endPosition = position + flatAim * AttackRange;
			endPosition.y = 0f;
			UnityEngine.Vector3 beginPosition = new UnityEngine.Vector3(position.x, 0f, position.z);
			DrawLineFeedBack(beginPosition, endPosition);
			// The warning marker sits at the far end of the line.
			GetCanonFeedback().WarningObject.transform.position = endPosition;
		}
	}

	public override void LateUpdate()
	{
		base.LateUpdate();
		UnityEngine.Vector3 position = m_canonMono.transform.position;
		if (m_hpPro != null)
		{
			// The HP bar follows the unit's XZ position at a fixed height of 5.
			m_hpPro.SetPosition(new UnityEngine.Vector3(position.x, 5f, position.z));
		}
	}

	public void Kill()
	{
		m_canonFeedback.InternalKill();
		if (m_hpPro != null)
		{
			UnityEngine.Object.Destroy(m_hpPro.gameObject);
		}
		// The sound name embeds the level, so level 2 plays Fol_Veh_Canon02_Death.
		AudioController.Play("Fol_Veh_Canon0" + m_canonMono.UpgradeLevel + "_Death");
		float offsetY = 0f;
		// Levels 1 to 3 each play their own death clip and any other level plays none; only level
		// 3 raises the smoke by 1.
		if (m_canonMono.UpgradeLevel == 1)
		{
			m_canonMono.GetComponentInChildren<UnityEngine.Animation>().Play("TW_ArtillerySmallA@Death_01");
		}
		else if (m_canonMono.UpgradeLevel == 2)
		{
			m_canonMono.GetComponentInChildren<UnityEngine.Animation>().Play("TW_ArtilleryMediumA@Death_01");
		}
		else if (m_canonMono.UpgradeLevel == 3)
		{
			m_canonMono.GetComponentInChildren<UnityEngine.Animation>().Play("TW_ArtilleryBigA@Death_01");
			offsetY = 1f;
		}
		// Any running hit animation is disposed.
		UnitAnimationHit animation = GetAnimation<UnitAnimationHit>();
		if (animation != null)
		{
			animation.Dispose();
		}
		// The coroutine runs on the MonoBehaviour, so it stops if that object is disabled or
		// destroyed first.
		m_canonMono.StartCoroutine(CreateSmoke(offsetY));
		// Once this flag is set, RenderUpdate no longer aims the barrel or moves the line.
		m_isKilled = true;
	}

	private System.Collections.IEnumerator CreateSmoke(float offsetY)
	{
		// The smoke appears 0.1 s after death, offset by (1, offsetY, 1) from the unit.
		yield return new UnityEngine.WaitForSeconds(0.1f);
		GameObjectExtension.Instantiate("Feedbacks/Smoke", position: m_canonMono.transform.position + new UnityEngine.Vector3(1f, offsetY, 1f), rotation: UnityEngine.Quaternion.identity);
	}

	protected void ResetColorVehicle()
	{
		foreach (UnityEngine.MeshRenderer componentsInChild in m_canonMono.GetComponentsInChildren<UnityEngine.MeshRenderer>())
		{
			// Each renderer gets its own material instance, so the opaque black _AddColor leaves
			// the shared asset untouched.
			componentsInChild.material.SetColor("_AddColor", new UnityEngine.Color(0f, 0f, 0f, 1f));
		}
	}

	public void SetPaintingPercent(float remainingLifePercent)
	{
		UnityEngine.Color myColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
		UnityEngine.Color theirColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
		// Only _TheirColor fades with life, for example to alpha 0.4 at 40% remaining; as in
		// SetMaterialColor, both colors come from the controlled player's faction.
		theirColor.a = remainingLifePercent;
		m_canonMono.Visual.renderer.material.SetColor("_MyColor", myColor);
		m_canonMono.Visual.renderer.material.SetColor("_TheirColor", theirColor);
		m_canonMono.Top.renderer.material.SetColor("_MyColor", myColor);
		m_canonMono.Top.renderer.material.SetColor("_TheirColor", theirColor);
		m_canonMono.Canon.renderer.material.SetColor("_MyColor", myColor);
		m_canonMono.Canon.renderer.material.SetColor("_TheirColor", theirColor);
		if (m_canonMono.Canon2 != null)
		{
			m_canonMono.Canon2.renderer.material.SetColor("_MyColor", myColor);
			m_canonMono.Canon2.renderer.material.SetColor("_TheirColor", theirColor);
		}
		if (m_canonMono.Canon3 != null)
		{
			m_canonMono.Canon3.renderer.material.SetColor("_MyColor", myColor);
			m_canonMono.Canon3.renderer.material.SetColor("_TheirColor", theirColor);
		}
	}
}
