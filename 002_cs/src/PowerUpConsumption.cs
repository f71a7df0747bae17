/*
 * Runs one power-up on a squad for a fixed time. Init(Squad) copies the type and durability from
 * PowerUpsManager, builds timed unit animations and applies the type's effect. Update counts time
 * and publishes the time left; at the end it disposes the animations and calls KillConsumption.
 * LateUpdate drives the animations and destroys the object once local time reaches the durability.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerUpConsumption : MonoBehaviour
{
	private List<string> m_powerUpsAnimationsName = new List<string>();

    private List<UnitAnimation> m_Animations = new List<UnitAnimation>();

    private PowerUpsManager.PowerUpsType m_powerUpType;

    private float m_durability;

    private float m_localTime;

	private float m_saveDurability;

    private Squad m_squad;

	public bool IsRealPowerUp;

    /// <summary>
    /// Snapshots the manager's current power-up and durability, so later changes there leave this
    /// instance unchanged.
    /// </summary>
    void Init()
    {
        m_powerUpType = PowerUpsManager.Instance.PowerUp;
        m_durability = PowerUpsManager.Instance.Durability;

		m_saveDurability = m_durability;
    }

	public void AddAnimations(Squad squad){
		m_powerUpsAnimationsName.Add("Bump");
		m_powerUpsAnimationsName.Add("Flash");
		m_powerUpsAnimationsName.Add("Halo");
		m_powerUpsAnimationsName.Add("BumpXY");

		PowerUpsManager.PowerUpsInfos infos = PowerUpsManager.Instance.GetPowerUpInfos(m_powerUpType);

		foreach(PowerUpsManager.PowerUpsAnimationsInfos information in infos.AnimationsInfos[infos.CurrentPowerUpLevel].Infos)
		{
			// With m_saveDurability equal to m_durability the scale is 1, so the delay equals
			// TimeToWait: 2 * 5 / 5 = 2.
			float value = GetCrossProduct(information.TimeToWait, m_saveDurability, m_durability);

			float duration = m_durability;
			// Removes elapsed time from the delay; once the delay has passed (value 0) the
			// duration is shortened instead, e.g. durability 5 at local time 3 gives 2.
			value = Mathf.Clamp(value - m_localTime, 0, value);

			if(value <= 0)
			{
				duration = Mathf.Clamp(duration - m_localTime, 0, duration);
			}

			switch(information.Name)
			{
			case PowerUpsManager.AnimationTypes.Bump:
				m_Animations.Add(new UnitBumpAnimation("Bump", value, duration, information.Value, information.Color));
				break;
			case PowerUpsManager.AnimationTypes.Flash:
				m_Animations.Add(new UnitAnimationFlash("Flash", value, duration, information.Value, information.Color));
				break;
			case PowerUpsManager.AnimationTypes.BumpXY:
				
				// BumpXY is only created when both the delay and the duration are positive.
				if(duration > 0 && value > 0)
				{
				m_Animations.Add(new UnitBumpXYAnimation("BumpXY", value, duration, information.Value, information.Color));
				}				
				break;
			}


		}

	}

    public void Init(Squad squad)
    {
        Init();
		
		m_squad = squad;

		AddAnimations(squad);
		// Invincibility skips the effect delegate; its visuals come from the muzzle animations
		// LateUpdate adds.
		if(PowerUpsManager.Instance.GetPowerUpInfos(m_powerUpType).PowerUpType != PowerUpsManager.PowerUpsType.Invincibility)
		{
		PowerUpsManager.Instance.PowerUpsDico[PowerUpsManager.Instance.GetPowerUpInfos(m_powerUpType).PowerUpType].DynamicInvoke(squad, m_powerUpType);
		}
		PowerUpsManager.Instance.ActualPowerUpTime = 0;
    }

	public PowerUpsManager.PowerUpsType GetPowerUpType()
	{
		return PowerUpsManager.Instance.GetPowerUpInfos(m_powerUpType).PowerUpType;
	}

	void LateUpdate(){

        Squad squad = m_squad;
		// Units without a MuzzleFlash animation get one lasting the time left, so units added
		// later also receive it.
		if(m_powerUpType == PowerUpsManager.PowerUpsType.Invincibility && squad != null)
		{
			for(int i = 0; i<squad.Units.Count; i++){
				Unit unit = squad.Units[i];
				
				if(unit.GetAnimation("MuzzleFlash") == null)
					unit.Animations.Add(new unitAddMuzzleAnimation("MuzzleFlash", 0, GetTimeLeft()));
			}
		}
        
        for (int j = 0; j < m_Animations.Count; j++)
        {
			UnitAnimation animation = m_Animations[j];
			bool work = false;
			if(squad != null)
			{
			// Only the first unit advances the animation by deltaTime; the rest get ApplyEffect,
			// so its clock moves once per frame however many units there are.
			for (int i = 0; i < squad.Units.Count; i++)
            {
				Unit unit = squad.Units[i];
				if(work)
					animation.ApplyEffect(unit.GetRender());
				else
                	animation.Update(unit.GetRender(), Time.deltaTime);
				work = true;
            }
			}
        }

        // Update runs before LateUpdate, so expiry in Update leads here to destruction in the same
        // frame.
        if (m_localTime >= m_durability)
        {
            GameObject.Destroy(gameObject);
        }

       


    }

	public float GetTimeLeft(){
		return m_durability - m_localTime;
	}

    void Update()
    {
        m_localTime += Time.deltaTime;

        if (m_localTime < m_durability)
        {
            PowerUpsManager.Instance.ActualPowerUpTime = m_durability - m_localTime;
        }
        else
        {
            foreach (UnitAnimation animation in m_Animations)
            {
                animation.Dispose();
            }

            KillConsumption();
            
        }
    }

        
    

    public void KillConsumption()
    {
		if(m_powerUpType == PowerUpsManager.PowerUpsType.Invincibility || m_powerUpType == PowerUpsManager.PowerUpsType.ShootFrequency)
		{
		if(PowerUpsManager.PlayingPowerUpMusic < 1)
		{
		AudioController.Stop("Mus_PowerUp");
		MusicsManager.Instance.ResumeCurrentMusic ();
		}
		}

        // Pushing local time past the durability makes the next LateUpdate destroy this object
        // even when called from outside Update.
        m_localTime = m_durability + 10;
		if(IsRealPowerUp)
		PowerUpsManager.Instance.DroppedPowerUp = false;

		foreach (UnitAnimation animation in m_Animations)
		{
			animation.Dispose();
		}
    }

	float GetCrossProduct(float v1, float v2, float v3){
		return v1 * v3 / v2;
	}
}
