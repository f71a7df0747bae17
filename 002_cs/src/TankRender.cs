/*
 * Shows a tank unit using values from the logic side. The logic layer fills the MemoryValue
 * fields, and each RenderUpdate blends their previous and current entries by
 * BattleRenderManager.InterpolationAlpha into the hull position, hull rotation and turret
 * rotation. LateUpdate then puts the health bar over the blended Position, so it expects
 * RenderUpdate to have run earlier in the frame. Colours, hit animations, track decals and track
 * scrolling come from explicit calls.
 */
using UnityEngine;

public class TankRender : UnitRender
{
	#region Flags & components
	private int				m_factionsId;
	public TankMonoBehavior	m_tankMono;
	public Vector3 Position;
	private HpProgressNew	m_hpPro;
	#endregion

	#region Next/Cur/Pre
	public MemoryValue<Quaternion>	LogicTurretRotation	= new MemoryValue<Quaternion>();
	public MemoryValue<Quaternion>	LogicTankRotation	= new MemoryValue<Quaternion>();
	public MemoryValue<Vector3>		LogicPosition		= new MemoryValue<Vector3>();
	#endregion

	#region Function: public
	public TankRender( TankMonoBehavior obj, Vector3 position, int factionsId )
	{
		m_tankMono = obj;
		m_tankMono.transform.position = position;
		this.m_factionsId = factionsId;

		m_tankMono.UpdatePosition = false;
	}

	/// <summary>
	/// Chooses the friendly or enemy bar style by asking whether this tank's faction is hostile to
	/// the controlled player's faction, then shows a full bar (percent 1) with the given life
	/// count.
	/// </summary>
	public void InitHpProgress( int unitId, int life )
	{
		Vector3 pos = m_tankMono.transform.position;
		pos.y = 6.8f;
		m_hpPro = HpProgressNew.CreateHpPro( unitId );
		
		if( !BattleDataCenter.Instance.IsEnemey(m_factionsId, BattleDataCenter.Instance.CtrledPlayerFactionId) )
		{
			m_hpPro.SetHpType( HpProgressNew.En_HpType.TowerAOE );
		}
		else
		{
			m_hpPro.SetHpType( HpProgressNew.En_HpType.TowerAOEEmy );
		}
		
		m_hpPro.SetLevel();
		UpdateHpProgress( 1f, life );
	
	}

	public void	UpdateHpProgress( float percent, int count )
	{
		if( m_hpPro!=null )
		{
			m_hpPro.SetPercent(percent);
			m_hpPro.SetHpCount(count);
		}
	}
	#endregion


	#region Function: override from UnitRender
	public override void RenderUpdate(float dt)
	{
		base.RenderUpdate (dt);

		// With an alpha of 0.25, a PreValue of (0,0,0) and a CurValue of (4,0,0) give a Position
		// of (1,0,0).
		Position = Vector3.Lerp( LogicPosition.PreValue, LogicPosition.CurValue, BattleRenderManager.InterpolationAlpha );
		m_tankMono.transform.position = Position;

		Quaternion rotTank = Quaternion.Lerp( LogicTankRotation.PreValue, LogicTankRotation.CurValue, BattleRenderManager.InterpolationAlpha );
		// The rotation is written only when it differs from last frame's blended value.
		// lastTankRotation starts at identity, so an identity result on the first frame leaves the
		// transform untouched.
		if( !lastTankRotation.Equals(rotTank) )
		{
			m_tankMono.transform.rotation = rotTank;
		}
		lastTankRotation = rotTank;

		Quaternion rotTurret = Quaternion.Lerp( LogicTurretRotation.PreValue, LogicTurretRotation.CurValue, BattleRenderManager.InterpolationAlpha );
		if( !lastTurretRotation.Equals(rotTurret) )
		{
			m_tankMono.Turret.transform.rotation = rotTurret;
		}
		lastTurretRotation = rotTurret;
	}

	private Quaternion	lastTurretRotation	= Quaternion.identity;
	private Quaternion	lastTankRotation	= Quaternion.identity;

	public override void LateUpdate ()
	{
		base.LateUpdate ();

		if( m_hpPro!=null )
		{
			// Uses the interpolated Position with a fixed height of 7, so the bar follows the
			// drawn tank.
			m_hpPro.SetPosition( new Vector3(Position.x, 7f, Position.z) );
		}
	}
	#endregion

	/// <summary>
	/// Colours depend on the controlled player, not on this tank's faction. A tank outside the
	/// player's faction gets the player's colour in _MyColor and the player's enemy colour in
	/// _TheirColor. The player's own tanks get the two swapped.
	/// </summary>
	public void SetPaintingPercent(float remainingLifePercent)
	{
		Color colorEnemy;
		Color colorTeam;
		if( this.m_factionsId != BattleDataCenter.Instance.CtrledPlayerFactionId )
		{
			colorEnemy = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
			colorTeam = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
		} 
		else 
		{
			colorEnemy = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
			colorTeam = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
		}

		colorTeam.a = remainingLifePercent;
		
		m_tankMono.TankModel.renderer.material.SetColor("_MyColor", colorEnemy);
		m_tankMono.TankModel.renderer.material.SetColor("_TheirColor", colorTeam);
		
		m_tankMono.Turret.renderer.material.SetColor("_MyColor", colorEnemy);
		m_tankMono.Turret.renderer.material.SetColor("_TheirColor", colorTeam);
		if( m_tankMono.Turret_Tube!=null )
		{
			m_tankMono.Turret_Tube.renderer.material.SetColor("_MyColor", colorEnemy);
			m_tankMono.Turret_Tube.renderer.material.SetColor("_TheirColor", colorTeam);
		}
	}

	public void Hit()
	{
		// A hit animation is added only when none is already running, so rapid hits do not stack.
		UnitAnimationHit animation = this.GetAnimation<UnitAnimationHit>();
		if (animation == null)
		{
			Animations.Add(new UnitAnimationHit("Hit", m_tankMono.gameObject));
		}
	}

	public void Kill()
	{
		if( m_hpPro!=null )
		{
			MonoBehaviour.Destroy( m_hpPro.gameObject );
		}

		ResetColorVehicle();
	}

	public void ResetColorVehicle()
	{
		foreach( MeshRenderer mesh in m_tankMono.GetComponentsInChildren<MeshRenderer>() )
			mesh.material.SetColor("_AddColor", new Color(0,0,0,1));
	}

	public void ShowTrack()
	{
		// The decal sits 0.1 above Position, is laid flat by the 90-degree X rotation, follows the
		// hull's yaw minus 90 degrees, and is scaled by TankLoadScale.
		GameObject obj = GameObjectExtension.Instantiate("Feedbacks/Track", Position + new Vector3(0f, 0.1f, 0f), Quaternion.Euler(90f, m_tankMono.transform.rotation.eulerAngles.y - 90f, 0f));
		obj.transform.localScale *= this.m_tankMono.TankLoadScale;
	}

	public void UpdateMovingAnimation()
	{
		Vector2 offset = m_tankMono.Tracks.renderer.material.GetTextureOffset("_MainTex");
		// Scrolls the vertical texture offset 10 units per second, for example 0.2 in a 0.02 s
		// frame.
		m_tankMono.Tracks.renderer.material.SetTextureOffset("_MainTex" ,offset + new Vector2(0, Time.deltaTime * 10f));
	}	
}
