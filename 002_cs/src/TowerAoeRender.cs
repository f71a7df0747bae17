/*
 * Renders one area-effect tower from logic-side values. Logic code writes rotation, position and
 * warning distance into MemoryValue slots. RenderUpdate blends their previous and current values
 * with BattleRenderManager.InterpolationAlpha to turn the turret, place the target marker along
 * the barrel and redraw the aiming line through TowerAoeFeedback. The health bar exists only after
 * InitHpProgress and follows the logic position in LateUpdate. Kill tears down the feedback and
 * the bar, plays death effects and sets a flag that stops further aiming updates.
 */
using UnityEngine;

public class TowerAoeRender : UnitRender
{
	#region Flags & components
	private TowerAoeFeedback	m_turretFeedback;
	private TowerAoeMonoBehavior	m_turretMono;
	private Quaternion m_rotation;
	/// <summary>
	/// Used for the enemy check and team colours; the feedback receives its own copy for choosing
	/// the marker material.
	/// </summary>
	private int m_factionsId;
	private bool m_isKilled;
	private HpProgressNew	m_hpPro;
	#endregion

	#region Next/Cur/Pre
	public MemoryValue<Quaternion>	LogicRotation	= new MemoryValue<Quaternion>();
	public MemoryValue<Vector3>		LogicPosition	= new MemoryValue<Vector3>();
	public MemoryValue<float>		LogicWarningDistance	= new MemoryValue<float>();
	#endregion

	#region Function: public
	public TowerAoeRender( TowerAoeMonoBehavior obj, Vector3 position, int factionsId )
	{
		m_turretMono = obj;
		m_turretMono.transform.position = position;
		m_turretFeedback = new TowerAoeFeedback();
		// Material and faction must be set before InitializePosition, which reads factionId, and
		// before the first draw, which builds the VectorLines with this material.
		m_turretFeedback.LineVectorMaterial = m_turretMono.TurretVectorLineMaterial;
	   m_turretFeedback.factionId = factionsId;
		m_turretFeedback.InitializePosition(position);
		// A zero-length draw creates the line objects up front, so later frames only update them.
		m_turretFeedback.DrawLineFeedback(position, position);
		this.m_isKilled = false;
		this.m_factionsId = factionsId;
	}

	public void	InitHpProgress( int unitId, int life )
	{
		Vector3 pos = m_turretMono.transform.position;
		pos.y = 6.8f;
		m_hpPro = HpProgressNew.CreateHpPro( unitId );

		// Non-enemy towers, including the player's own, get the TowerAOE bar; enemy towers get
		// TowerAOEEmy.
		if( !BattleDataCenter.Instance.IsEnemey(m_factionsId, BattleDataCenter.Instance.CtrledPlayerFactionId) )
		{
			m_hpPro.SetHpType( HpProgressNew.En_HpType.TowerAOE );
		}
		else
		{
			m_hpPro.SetHpType( HpProgressNew.En_HpType.TowerAOEEmy );
		}

		m_hpPro.SetLevel();
		// The bar starts full: percent 1 with the given life count.
		UpdateHpProgress( 1, life );
	}

	public void	UpdateHpProgress( float percent, int count )
	{
		// Does nothing until InitHpProgress has created the bar.
		if( m_hpPro!=null )
		{
			m_hpPro.SetPercent(percent);
			m_hpPro.SetHpCount(count);
		}
	}

	public void SetPaintingPercent(float remainingLifePercent)
	{
		Color colorEnemy = BattleDataCenter.Instance.GetEnemyColor(m_factionsId);
		Color colorTeam = BattleDataCenter.Instance.GetColor(m_factionsId);
		// The team colour's alpha carries the remaining life fraction, so 0.5 gives half alpha;
		// the enemy colour is passed unchanged.
		colorTeam.a = remainingLifePercent;
		
		for(int i = 0; i < m_turretMono.ColorObj.Length;++i)
		{
			m_turretMono.ColorObj[i].renderer.material.SetColor("_MyColor", colorEnemy);
			m_turretMono.ColorObj[i].renderer.material.SetColor("_TheirColor", colorTeam);
		}
	}

	public void Hit()
	{
		UnitAnimationHit animation = this.GetAnimation<UnitAnimationHit>();
		// Adds a hit animation only when GetAnimation finds none, so repeated hits don't stack.
		if (animation == null)
		{
			Animations.Add(new UnitAnimationHit("Hit", m_turretMono.gameObject));
		}
	}
	#endregion

	public void DrawLineFeedBack(Vector3 from, Vector3 end)
	{
		m_turretFeedback.DrawLineFeedback(from,end);
	}

	public void ShowWarning()
	{
		m_turretFeedback.m_SpriteAnimable.PlayAnimation("Shoot");
	}

	public TowerAoeFeedback GetTurretFeedback()
	{
		return m_turretFeedback;
	}

	#region Function: override from UnitRender
	public override void RenderUpdate(float dt)
	{
		base.RenderUpdate (dt);

		// After Kill, the turret and the marker stop following logic values.
		if( m_isKilled )
			return;
		
		Quaternion rot = Quaternion.Lerp( LogicRotation.PreValue, LogicRotation.CurValue, BattleRenderManager.InterpolationAlpha );
		Vector3 rotateAngle = rot * Vector3.forward;
		
		// update rotation
		Transform turret = m_turretMono.RotationObj.transform;
		turret.transform.rotation = rot;
		float warningDistance = Mathf.Lerp(LogicWarningDistance.PreValue, LogicWarningDistance.CurValue, BattleRenderManager.InterpolationAlpha);
		
		Vector3 canonDirection = turret.rotation * Vector3.forward;
		// Atan2 followed by Cos and Sin rebuilds the barrel direction flattened onto the XZ plane
		// at unit length, so the marker sits exactly warningDistance away horizontally; a barrel
		// facing (0,0,1) gives an angle of π/2 and an offset of (0,0,d). The extra 0.1 lifts the
		// marker off the ground.
		float angle = Mathf.Atan2(canonDirection.z, canonDirection.x);
		m_turretFeedback.WarningObject.transform.position = turret.position + new Vector3(
			Mathf.Cos(angle) * warningDistance,
			0,
			Mathf.Sin(angle) * warningDistance) + new Vector3(0, 0.1f, 0);
		
		Vector3 source = m_turretMono.transform.position;
		Vector3 end = m_turretFeedback.WarningObject.transform.position - m_turretMono.transform.position;
		// For a non-zero vector this is simply a length over 5; shorter aims draw nothing and
		// leave the last drawn line as it was.
		if (end.magnitude > end.normalized.magnitude * 5f)
		{
			// The line is trimmed at both ends: it stops 4.2 short of the marker and starts 3.2
			// out from the tower at height 0.05, so a marker 10 away gets a line covering roughly
			// 3.2 to 5.8.
			Vector3 to = source + end - end.normalized * 4.2f;
			to = new Vector3(to.x, (m_turretFeedback.WarningObject.transform.position).y, to.z);
			source = new Vector3(source.x, .05f, source.z);
			source = source + end.normalized * 3.2f;
			
			m_turretFeedback.DrawLineFeedback(source,to);
		}
	}
	public override void LateUpdate ()
	{
		base.LateUpdate ();

		if( m_hpPro!=null )
		{
			// Uses the current logic position rather than the interpolated one, at a fixed height
			// of 7.
			m_hpPro.SetPosition( new Vector3(LogicPosition.CurValue.x, 7f, LogicPosition.CurValue.z) );
		}
	}
	#endregion

	public void Kill()
	{
		// The feedback goes first, then the bar; m_isKilled is set last, so RenderUpdate stops
		// aiming from the next frame.
		m_turretFeedback.InternalKill();

		if( m_hpPro!=null )
		{
			MonoBehaviour.Destroy( m_hpPro.gameObject );
		}

		AudioController.Play("Fol_Veh_TurretGen_Death");
		m_turretMono.animation.Play("TurretDead");
		ShakeScreen( m_turretMono.ShakeTime, m_turretMono.ShakeForce );
		m_turretMono.ObjWarningCircle.SetActive(false);
		m_turretMono.ObjAttackCircle.SetActive(false);
		// Every child mesh is tinted opaque black to show the wreck.
		foreach( MeshRenderer mesh in m_turretMono.GetComponentsInChildren<MeshRenderer>() )
			mesh.material.color = new Color(0,0,0,1);
		GameObjectExtension.Instantiate("Feedbacks/Smoke", m_turretMono.transform.position, Quaternion.identity);
	
		m_isKilled = true;
	}

	private void ShakeScreen(float time = 0.3f, float force = 2f)
	{
		// The camera shake runs as a one-child behavior tree registered with AIManager; Kill
		// passes time and force from the mono object, so the defaults apply only to calls made
		// without arguments.
		BehaviorTree bt = new BehaviorTree(null, 0.016f);
		CameraShake shake = new CameraShake(time, force);
		bt.AddChild(shake);
		AIManager.Instance.AddBehaviorTree(bt);
	}


	protected void ResetColorVehicle()
	{
		// Sets _AddColor to opaque black on every child mesh material.
		foreach( MeshRenderer mesh in m_turretMono.GetComponentsInChildren<MeshRenderer>() )
			mesh.material.SetColor("_AddColor", new Color(0,0,0,1));
	}
}
