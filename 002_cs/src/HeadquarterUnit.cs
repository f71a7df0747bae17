/*
 * A stationary headquarters in battle. Create picks a model by upgrade level and builds a
 * computer-team squad with shooting disabled at the given spot. Initialize registers the unit with
 * BattleDataCenter as the headquarters. LogicUpdate, Stop and Shoot are empty, so the unit never
 * moves or fires. Each render frame it may pulse a grey additive tint over its meshes, more often
 * as life falls. On death it resets its colour, clears the death-animation flag and runs a
 * coroutine on its HeadquaterBehaviour for sound, a scale tween and staggered smoke.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeadquarterUnit : Unit
{
    /// <summary>
    /// Counts the wait before a pulse starts; m_lifeColorTimer then times the pulse itself. Both
    /// are reset together when a pulse ends.
    /// </summary>
    float m_timeBetweenLifeColor;
    float m_lifeColorTimer;
    Color m_lifeColor;

    HeadquaterBehaviour m_headquaterMono;

    override public float Spacing
    {
        get { return 2f; }
    }

    override public float Radius
    {
        get { return 5f; }
    }

    public override bool HasDestination
    {
        get { return false; }
    }

    public static Squad Create(int factionsId, Vector3 position, int itemUpgrade)
    {
        int key = 0;

        // Levels 1 to 10 map to model keys. Any other level is logged, and key stays 0 but is
        // still passed on to build the squad.
        switch (itemUpgrade)
      {
        case 1: key = (int)ModelKey.HeadQuarter01; break;
        case 2: key = (int)ModelKey.HeadQuarter02; break;
        case 3: key = (int)ModelKey.HeadQuarter03; break;
        case 4: key = (int)ModelKey.HeadQuarter04; break;
        case 5: key = (int)ModelKey.HeadQuarter05; break;
        case 6: key = (int)ModelKey.HeadQuarter06; break;
        case 7: key = (int)ModelKey.HeadQuarter07; break;
        case 8: key = (int)ModelKey.HeadQuarter08; break;
        case 9: key = (int)ModelKey.HeadQuarter09; break;
        case 10: key = (int)ModelKey.HeadQuarter10; break;

        default:
          Logger.LogError("Level " + itemUpgrade + " is not surpported!");
          break;
      }
        Squad squad = SoldiersManager.Instance.CreateASquadOfVer2(key, factionsId,UnitTeamType.Computer);
        squad.DisableShoot = true;
        squad.FirstUnit.InitializePosition(position);

        return squad;
    }

    public override void Initialize()
    {
        CylinderSize = FInt.Create(5, true);
        // Both the death coroutine and the tint's alpha depend on this component.
        m_headquaterMono = GameObject.GetComponent<HeadquaterBehaviour>();
        BattleDataCenter.Instance.Headquater = this;
    }

    public override void LogicUpdate(bool stopMove,float dt)
    {

    }

    public override void RenderUpdate()
    {
        base.RenderUpdate();

        UpdateLifeColor();
    }

    void UpdateLifeColor()
    {
        if (IsDead)
            return;

        float lifeSpan = (float)Life / (float)InitialLife;

        float addSpeed = 0.15f;
        float minAdd = 0f;

        // Life above 75% shows no pulse at all.
        if (lifeSpan > 0.75f)
            return;

        // Each band sets a gap (minAdd) and a pulse length (addSpeed). Above 0.6: 1 s gap, 0.25 s
        // pulse. Above 0.4: 0.5 s gap, 0.25 s pulse. Above 0.1: 0.25 s gap, 0.15 s pulse. At or
        // below 0.1 the defaults give no gap, so it flashes continuously.
        if (lifeSpan > 0.6f)
        {
            addSpeed = 0.25f;
            minAdd = 1f;
        }        
        else if (lifeSpan > 0.4f)
        {
            addSpeed = 0.25f;
            minAdd = 0.5f;
        }
        else if (lifeSpan > 0.1f)
        {
            addSpeed = 0.15f;
            minAdd = 0.25f;
        }

        m_timeBetweenLifeColor += Time.deltaTime;

        if (m_timeBetweenLifeColor < minAdd)
            return;

        m_lifeColorTimer += Time.deltaTime;
        // The sine is mapped into [-1.5, 0.5], and the C# remainder keeps its sign, so the tint
        // ends up between -0.05 and 0.45. For example, timer 0.05 with addSpeed 0.25:
        // sin(0.2π)=0.588, so (1.176-1)*0.5=0.088, and 0.088+0.2 gives 0.288.
        float lifeColor = ((Mathf.Sin(m_lifeColorTimer * Mathf.PI / addSpeed) * 2.0f) - 1.0f) * 0.5f;

        lifeColor = lifeColor % 0.25f + 0.2f;
        // Alpha is taken from the sprite so fades on the visual carry over to the tint.
        m_lifeColor = new Color(lifeColor, lifeColor, lifeColor, m_headquaterMono.Visual.color.a);

        MeshRenderer[] meshRenderers = GameObject.GetComponentsInChildren<MeshRenderer>();
        foreach (var meshRenderer in meshRenderers)
        {
            meshRenderer.material.SetColor("_AddColor", m_lifeColor);
        }

        // Once a pulse outlasts addSpeed, both timers restart and the tint is set to black,
        // meaning nothing is added. The next pulse therefore waits minAdd again.
        if (m_lifeColorTimer > addSpeed)
        {
            m_lifeColorTimer = 0;
            m_timeBetweenLifeColor = 0;

            meshRenderers = GameObject.GetComponentsInChildren<MeshRenderer>();
            foreach (var meshRenderer in meshRenderers)
            {
                meshRenderer.material.SetColor("_AddColor", Color.black);
			}
		}
    }

    public override void Stop()
    {

    }

    public override void InitializePosition(Vector3 position)
    {
        GameObject.transform.position = position;
        Position = position;
    }

	protected override void InternalKill()
	{
        base.InternalKill();

        ResetColorVehicle();
        BattleDataCenter.Instance.SetBuildingAnimationState((int)AnimationKey.HeadQuarterDeath, false);

        // The coroutine runs on the MonoBehaviour because this unit class cannot start coroutines
        // itself.
        var t = m_headquaterMono.StartCoroutine(DeadAnimation());
    }

    IEnumerator DeadAnimation()
    {
        //audio

        AudioController.Play("Fol_Veh_Bunker_Death");
        this.Squad.ComputeCenterOfMass();
        this.Squad.Remove(this);

        TweenScale ts = GameObject.GetComponent<TweenScale>();
        ts.enabled = true;

        // Smoke2 appears at 1.35 s, Smoke1 at 1.47 s, and Smoke4 and Smoke3 together at 1.59 s.
        yield return new WaitForSeconds(1.35f);
        ShowSmoke(GameObject.transform.Find("Smoke2"));

        yield return new WaitForSeconds(0.12f);
        ShowSmoke(GameObject.transform.Find("Smoke1"));

        yield return new WaitForSeconds(0.12f);
        ShowSmoke(GameObject.transform.Find("Smoke4"));
        ShowSmoke(GameObject.transform.Find("Smoke3"));
     
        yield break;
    }

    void ShowSmoke(Transform parent)
    {
        GameObject go = GameObjectExtension.Instantiate("Feedbacks/Smoke", Vector3.zero, Quaternion.identity);
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        // Scale snaps to zero, then tweens to full size over 2 s. The replacement keys make each
        // puff reach 30% of its size in the first tenth of the tween.
        TweenScale.Begin(go, 0.0f, Vector3.zero);
        TweenScale ts = TweenScale.Begin(go, 2f, Vector3.one);

        ts.animationCurve.RemoveKey(0);
        ts.animationCurve.RemoveKey(0);
        ts.animationCurve.AddKey(0, 0);
        ts.animationCurve.AddKey(0.1f, 0.3f);
        ts.animationCurve.AddKey(1, 1);
    }

	protected override void InternalHit()
    {
        // A hit animation is added only when none is present, so rapid hits do not stack flashes.
        if (GetAnimation<UnitAnimationHit>() == null)
        {
            this.Animations.Add(new UnitAnimationHit("Hit", GameObject));
		}
    }

    public override void Shoot()
    {
    }
}
