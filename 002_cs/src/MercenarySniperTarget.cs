/*
 * A target mercenary that plays a bump animation, spawns an explosion effect and plays an impact
 * sound when hit by sniper shots. While its skill is active, m_shiledLife soaks up damage.
 * LogicUpdate counts m_timer down and stops the skill when it runs out.
 */
using cs;
using UnityEngine;

[System.Serializable]
public class MercenarySniperTargetInfos : MercenaryBehaviourInfos
{
    public float SkillSustainTime;
    [Header("AI Design")]
    public float ShieldLife;
}

public class MercenarySniperTarget : Mercenary
{
    /// <summary>
    /// Absorbs damage only while the skill is active and the value is above 0.
    /// </summary>
    public float m_shiledLife;
    public float m_timer;

    public MercenarySniperTarget()
    {
    }

    public void TakeDirectShoot()
    {
        // A new bump starts only when no BumpSniper animation is running, so rapid hits do not
        // stack.
        if(GetAllAnimationsCount("BumpSniper") == 0)
        {
            PlayBumpAnimation();
        }
    }

    public override void LogicUpdate(bool stopMove, float dt)
    {
        // The skill ends before the base update on the frame m_timer reaches 0.
        if(IsReleasingSkill)
        {
            m_timer -= dt;
            if(m_timer <= 0)
            {
                StopReleaseSkill();
            }
        }
        base.LogicUpdate(stopMove, dt);
    }
    public void TakeCollateralShoot()
    {
        if (GetAllAnimationsCount("BumpSniper") == 0)
        {
            PlayBumpAnimation();
        }
    }

    private void PlayBumpAnimation()
    {
        UnitBumpSniperXYAnimation anim = new UnitBumpSniperXYAnimation("BumpSniper", 0.08f, 0.1f, Color.white);
        anim.Initialise(this);
        Animations.Add(anim);
        
        GameObject explosion = GameObjectExtension.Instantiate("Feedbacks/Explosion", Position + new Vector3(0, 2, 0), 
            Quaternion.Euler(30.0f, 45.0f, 0.0f));
        (explosion.GetComponent<SpriteColorSwitcher>()).enabled = true;
        AudioController.Play("Fight_Merc_TargetMerc_Impact_Rnd");
    }

    /// <summary>
    /// 获取雇佣兵属性信息
    /// </summary>
    /// <returns>The behaviour infos.</returns>
    public override MercenaryBehaviourInfos GetBehaviourInfos()
    {
        return MercenariesManager.Instance.SniperTargetInfos;
    }
    public override void Hit(FInt damage, Unit source, AttackerStamp attackerStamp, int factionId = int.MinValue, bool isSkill = false)
    {
        // A hit is absorbed whole even if it exceeds what is left: with 5 left, a hit of 8 leaves
        // -3 and costs no health, and the next hit reaches the base.
        if(IsReleasingSkill && m_shiledLife > 0)
        {
            m_shiledLife -= damage.FloatValue;
        }
        else
        {
            // factionId and isSkill are reset to int.MinValue and false.
            base.Hit(damage, source, attackerStamp, int.MinValue, false);
        }
    }
}
