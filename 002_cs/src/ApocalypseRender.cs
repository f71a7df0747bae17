/// <summary>
/// Draws a tank-like unit from its logic samples. Each render frame it blends the previous and
/// current position, turret rotation and hull rotation by the shared
/// BattleRenderManager.InterpolationAlpha and writes the results to the ApocalypseMonoBehavior
/// transforms; LateUpdate then places the HP bar over the blended Position. UpdateHpProgress and
/// LateUpdate skip a null m_hpPro, so the HP bar does nothing until InitHpProgress has created it.
/// The other methods recolor materials by faction and remaining life, queue a hit animation, spawn
/// track decals and scroll the track texture.
/// </summary>
public class ApocalypseRender : UnitRender
{
	private int m_factionsId;

	public ApocalypseMonoBehavior m_tankMono;

	public UnityEngine.Vector3 Position;

	private HpProgressNew m_hpPro;

	public MemoryValue<UnityEngine.Quaternion> LogicTurretRotation = new MemoryValue<UnityEngine.Quaternion>();

	public MemoryValue<UnityEngine.Quaternion> LogicTankRotation = new MemoryValue<UnityEngine.Quaternion>();

	public MemoryValue<UnityEngine.Vector3> LogicPosition = new MemoryValue<UnityEngine.Vector3>();

	public ApocalypseRender(ApocalypseMonoBehavior obj, UnityEngine.Vector3 position, int factionsId)
	{
		m_tankMono = obj;
		m_tankMono.transform.position = position;
		m_factionsId = factionsId;
		m_tankMono.UpdatePosition = false;
	}

	public void InitHpProgress(int unitId, int life)
	{
		UnityEngine.Vector3 position = m_tankMono.transform.position;
		position.y = 6.8f;
		m_hpPro = HpProgressNew.CreateHpPro(unitId);
		// Units that are not hostile to the controlled player's faction get the TowerAOE bar
		// style, and hostile ones get TowerAOEEmy.
		if (!BattleDataCenter.Instance.IsEnemey(m_factionsId, BattleDataCenter.Instance.CtrledPlayerFactionId))
		{
			m_hpPro.SetHpType(HpProgressNew.En_HpType.TowerAOE);
		}
		else
		{
			m_hpPro.SetHpType(HpProgressNew.En_HpType.TowerAOEEmy);
		}
		m_hpPro.SetLevel();
		// The bar starts full, at percent 1, and shows the given life count.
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

	public override void RenderUpdate(float dt)
	{
		base.RenderUpdate(dt);
		// Position is stored in a field because LateUpdate reads it for the HP bar; with alpha
		// 0.5, Pre (0,0,0) and Cur (2,0,4), it becomes (1,0,2).
		Position = UnityEngine.Vector3.Lerp(LogicPosition.PreValue, LogicPosition.CurValue, BattleRenderManager.InterpolationAlpha);
		m_tankMono.transform.localPosition = Position;
		UnityEngine.Quaternion turretRotation = UnityEngine.Quaternion.Lerp(LogicTurretRotation.PreValue, LogicTurretRotation.CurValue, BattleRenderManager.InterpolationAlpha);
		// The rotation is written only while the blend differs from the current sample, so once
		// alpha reaches 1 or both samples match, the transform is left as it is.
		if (LogicTurretRotation.CurValue != turretRotation)
		{
			m_tankMono.Turret.transform.rotation = turretRotation;
		}
		UnityEngine.Quaternion tankRotation = UnityEngine.Quaternion.Lerp(LogicTankRotation.PreValue, LogicTankRotation.CurValue, BattleRenderManager.InterpolationAlpha);
		if (LogicTankRotation.CurValue != tankRotation)
		{
			m_tankMono.transform.rotation = tankRotation;
		}
	}

	public override void LateUpdate()
	{
		base.LateUpdate();
		if (m_hpPro != null)
		{
			// The bar follows the blended XZ position at a fixed height of 8.
			m_hpPro.SetPosition(new UnityEngine.Vector3(Position.x, 8f, Position.z));
		}
	}

	public void SetPaintingPercent(float remainingLifePercent)
	{
		UnityEngine.Color myColor;
		UnityEngine.Color theirColor;
		// For a unit outside the controlled faction, _MyColor gets the controlled player's own
		// color and _TheirColor gets the enemy color; for the controlled faction's own unit, the
		// two are swapped.
		if (m_factionsId != BattleDataCenter.Instance.CtrledPlayerFactionId)
		{
			myColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
			theirColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
		}
		else
		{
			myColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
			theirColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
		}
		// Only the second color fades with life: at 0.25 remaining, its alpha is 0.25.
		theirColor.a = remainingLifePercent;
		m_tankMono.TankModel.renderer.material.SetColor("_MyColor", myColor);
		m_tankMono.TankModel.renderer.material.SetColor("_TheirColor", theirColor);
		m_tankMono.Turret.renderer.material.SetColor("_MyColor", myColor);
		m_tankMono.Turret.renderer.material.SetColor("_TheirColor", theirColor);
		// Turret_Tube is optional and is recolored only when present.
		if (m_tankMono.Turret_Tube != null)
		{
			m_tankMono.Turret_Tube.renderer.material.SetColor("_MyColor", myColor);
			m_tankMono.Turret_Tube.renderer.material.SetColor("_TheirColor", theirColor);
		}
	}

	public void Hit()
	{
		// A hit animation is added only when none is running, so repeated hits do not stack.
		if (GetAnimation<UnitAnimationHit>() == null)
		{
			Animations.Add(new UnitAnimationHit("Hit", m_tankMono.gameObject));
		}
	}

	public void ResetColorVehicle()
	{
		if (m_hpPro != null)
		{
			UnityEngine.Object.Destroy(m_hpPro.gameObject);
		}
		// renderer.material gives each renderer its own material instance, so setting _AddColor to
		// opaque black here leaves the shared asset untouched.
		foreach (UnityEngine.MeshRenderer componentsInChild in m_tankMono.GetComponentsInChildren<UnityEngine.MeshRenderer>())
		{
			componentsInChild.material.SetColor("_AddColor", new UnityEngine.Color(0f, 0f, 0f, 1f));
		}
	}

	public void ShowTrack()
	{
		// The decal sits 0.1 above the ground point. The 90° X rotation lays it flat, and its yaw
		// is the hull's yaw minus 90°.
		UnityEngine.GameObject track = GameObjectExtension.Instantiate(position: Position + new UnityEngine.Vector3(0f, 0.1f, 0f), prefabPath: "Feedbacks/Track", rotation: UnityEngine.Quaternion.Euler(90f, m_tankMono.transform.rotation.eulerAngles.y - 90f, 0f));
		track.transform.localScale *= m_tankMono.TankLoadScale;
	}

	public void UpdateMovingAnimation()
	{
		UnityEngine.Vector2 textureOffset = m_tankMono.Tracks.renderer.material.GetTextureOffset("_MainTex");
		// Scrolls the tread texture along V by 10 per second of frame time, about 0.167 per call
		// at 60 fps; it reads Time.deltaTime rather than taking a dt.
		m_tankMono.Tracks.renderer.material.SetTextureOffset("_MainTex", textureOffset + new UnityEngine.Vector2(0f, UnityEngine.Time.deltaTime * 10f));
	}
}
