/*
 * Shows a gun turret in the same way as the area tower. RenderUpdate blends the logic rotation and
 * warning distance, turns the child named "Tourelle_" and any cogs, places the warning sprite
 * along the barrel's horizontal direction, and redraws the aim line when the sprite is more than 5
 * units away. The cork starts inactive, and HideCork plays the shot animation and spawns an
 * explosion at it. LateUpdate keeps the health bar over the interpolated position. Kill sets
 * m_isKilled, so later RenderUpdate calls change nothing.
 */
using UnityEngine;

public class TurretRender : UnitRender
	{
	#region Variables
	private int m_factionsId;
	private Quaternion m_rotation;
	private TurretFeedback	m_turretFeedback;
	private TurretMonoBehavior	m_turretMono;
	private bool m_isKilled;
	private HpProgressNew	m_hpPro;
	#endregion

	#region Next/Cur/Pre
	public MemoryValue<Vector3>		LogicPosition	= new MemoryValue<Vector3>();
	public MemoryValue<Quaternion>	LogicRotation	= new MemoryValue<Quaternion>();
	public MemoryValue<float>		LogicWarningDistance	= new MemoryValue<float>();
	#endregion

	#region Function: public
	public TurretRender(TurretMonoBehavior obj, Vector3 position, int factionsId )
	{
		m_turretMono = obj;
		m_turretMono.transform.position = position;
		// Material and faction are assigned before InitializePosition, which reads factionId. The
		// zero-length draw creates the line objects.
		m_turretFeedback = new TurretFeedback();
		m_turretFeedback.LineVectorMaterial = m_turretMono.TurretVectorLineMaterial;
		m_turretFeedback.factionId = factionsId;
		m_turretFeedback.InitializePosition(position);
		m_turretFeedback.DrawLineFeedback(position, position);
		m_isKilled = false;
		this.m_factionsId = factionsId;
		m_turretMono.Cork.SetActive(false);
	}

	public void InitHpProgress( int unitId, int life )
	{
		Vector3 pos = m_turretMono.transform.position;
		pos.y = 6.8f;
		m_hpPro = HpProgressNew.CreateHpPro( unitId );
		
		// The bar style depends on whether this turret's faction is hostile to the controlled
		// player's faction. The bar then starts full (percent 1) with the given life count.
		if( !BattleDataCenter.Instance.IsEnemey(m_factionsId, BattleDataCenter.Instance.CtrledPlayerFactionId) )
		{
			m_hpPro.SetHpType( HpProgressNew.En_HpType.TowerAOE );
		}
		else
		{
			m_hpPro.SetHpType( HpProgressNew.En_HpType.TowerAOEEmy );
		}
		
		m_hpPro.SetLevel();
		UpdateHpProgress( 1, life );
	}

	public void	UpdateHpProgress( float percent, int count )
	{
		if( m_hpPro!=null )
		{
			m_hpPro.SetPercent(percent);
			m_hpPro.SetHpCount(count);
		}
	}

	public void SetPaintingPercent(float remainingLifePercent)
	{
		Color colorEnemy;
		Color colorTeam;
		// As with the tank, colours depend on the controlled player. A turret outside the player's
		// faction gets the player's colour in _MyColor and the player's enemy colour in
		// _TheirColor, and the player's own turrets get them swapped. Only _TheirColor takes
		// remainingLifePercent as alpha.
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
		
		m_turretMono.Base.renderer.material.SetColor("_MyColor", colorEnemy);
		m_turretMono.Base.renderer.material.SetColor("_TheirColor", colorTeam);
		
		m_turretMono.Turret.renderer.material.SetColor("_MyColor", colorEnemy);
		m_turretMono.Turret.renderer.material.SetColor("_TheirColor", colorTeam);
		
		m_turretMono.Canon.renderer.material.SetColor("_MyColor", colorEnemy);
		m_turretMono.Canon.renderer.material.SetColor("_TheirColor", colorTeam);
	}

	public void Hit()
	{
		UnitAnimationHit animation = this.GetAnimation<UnitAnimationHit>();
		// Adds a hit animation only when none is running, so repeated hits do not stack.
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
		m_turretFeedback.WarningObject.GetComponentInChildren<SpriteAnimable>().PlayAnimation("Shoot");
	}

	public void SetWarningObjectFade(float value)
	{
		// The same fade value goes to both the warning sprite and the line colour.
		this.m_turretFeedback.SetWarningObectFade(value);
		m_turretFeedback.UpdateLineColor(value);
	}

	public void HideCork()
	{
		// Play shoot animation
		Animation tourelleAnim = m_turretMono.GetComponentInChildren<Animation>();
		// Looks for an Animation under the turret, falls back to the turret's own, and plays
		// nothing if neither exists.
		if(tourelleAnim == null)
			tourelleAnim = m_turretMono.GetComponent<Animation>();
		if(tourelleAnim != null)
			tourelleAnim.Play("TurretShoot");

		Vector3 corkPos = m_turretMono.Cork.transform.position;
        // The explosion appears at the cork's position with a fixed (30,45,0) rotation and three
        // times the prefab scale.
        GameObject bazook = GameObjectExtension.Instantiate("Feedbacks/Explosion", corkPos, Quaternion.Euler(30,45,0));
        bazook.transform.localScale *= 3f;
		
		m_turretMono.Cork.gameObject.SetActive(false);
	}


	#region Function: override from UnitRender
	public override void RenderUpdate(float dt)
	{
		base.RenderUpdate (dt);
		
		if( m_isKilled )
			return;

		Quaternion rot = Quaternion.Lerp( LogicRotation.PreValue, LogicRotation.CurValue, BattleRenderManager.InterpolationAlpha );
		Vector3 rotateAngle = rot * Vector3.forward;
		
		// update rotation
		Transform turret = m_turretMono.transform.FindChild("Base_");
		// Children are found by name on every frame. Only Tourelle_ is turned, along with Cog and
		// Cog2 when they are set.
		Transform canon = m_turretMono.transform.FindChild("Tourelle_");
		canon.transform.rotation = rot;
		if(m_turretMono.Cog != null)
			m_turretMono.Cog.transform.rotation = rot;
		if(m_turretMono.Cog2 != null)
			m_turretMono.Cog2.transform.rotation = rot;
		
		float warningDistance = Mathf.Lerp(LogicWarningDistance.PreValue, LogicWarningDistance.CurValue, BattleRenderManager.InterpolationAlpha);
		
		Vector3 canonDirection = canon.rotation * Vector3.forward;
		float angle = Mathf.Atan2(canonDirection.z, canonDirection.x);
		m_turretFeedback.WarningObject.transform.position = canon.position + new Vector3(
			Mathf.Cos(angle) * warningDistance,
			0,
			Mathf.Sin(angle) * warningDistance) + new Vector3(0, 0.1f, 0);
		
		Vector3 source = m_turretMono.transform.position;
		Vector3 end = m_turretFeedback.WarningObject.transform.position - m_turretMono.transform.position;
		// Draws only when the sprite is more than 5 units from the base. The line runs from 3.2
		// units out (at height 0.05) to 4.2 units short of the sprite, for example 3.2 to 5.8 at a
		// distance of 10.
		if (end.magnitude > end.normalized.magnitude * 5f)
		{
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
		// The bar follows the interpolated position: with an InterpolationAlpha of 0.5 it sits
		// halfway between the previous and current logic samples, at height 7.
		Vector3 pos = Vector3.Lerp( LogicPosition.PreValue, LogicPosition.CurValue, BattleRenderManager.InterpolationAlpha );
		if( m_hpPro!=null )
		{
			m_hpPro.SetPosition( new Vector3(pos.x, 7f, pos.z) );
		}

	}
	#endregion

	public void Kill()
	{
		// Destroys the feedback lines and starts the sprite's removal before m_isKilled is set at
		// the end.
		m_turretFeedback.InternalKill();

		if( m_hpPro!=null )
		{
			MonoBehaviour.Destroy( m_hpPro.gameObject );
		}
		
		AudioController.Play("Fol_Veh_TurretGen_Death");
		m_turretMono.animation.Play("TurretDie");
		// Every mesh's main colour is set to opaque black as the dead look.
		foreach( MeshRenderer mesh in m_turretMono.GetComponentsInChildren<MeshRenderer>() )
			mesh.material.color = new Color(0,0,0,1);
		GameObjectExtension.Instantiate("Feedbacks/Smoke", m_turretMono.transform.position, Quaternion.identity);
		
		m_isKilled = true;
	}

	public void ResetColorVehicle()
	{
		foreach( MeshRenderer mesh in m_turretMono.GetComponentsInChildren<MeshRenderer>() )
			mesh.material.SetColor("_AddColor", new Color(0,0,0,1));
	}
}
