/*
 * Drives a bomb that falls from a helicopter onto the ground, blinks for a countdown and then
 * explodes. It owns a PartBullet, added to its parts container in Awake, which carries the source,
 * damage range and position. EnableFall moves the shell along the helicopter's trajectory curve,
 * then starts the blinking Animation, which calls Explode when its timer runs out. On enable,
 * ExecuteTrigger explodes the shell at once if an enemy is already within DamageRange. Explode
 * deals area damage through the PartBullet, spawns the explosion prefab and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LockStep;

public class ShellFieldBehavior : MonoBehaviour, IBullet, IPartsContainerHolder
{
    public exSprite Visual;
    public exAtlas GroundAtlas;

    public string TexturesOn;
    public string TexturesOff;

    public GameObject HitGround;

    public float Duration = 2.0f;
    public float BlinkingFrequency = 10;

    /// <summary>
    /// Overwritten with Duration in OnEnable before the countdown uses it.
    /// </summary>
    private float m_timer = 0.9f;
    private int m_onTextureIndex;
    private int m_offTextureIndex;
    private float m_period;

    public GameObject Shadow;

    private bool m_isWorking = true;

    public Squad OwnerSquad;

    /// <summary>
    /// Each shell gets its own container, so the PartBullet part belongs to this object alone.
    /// </summary>
    private IPartsContainer m_partsContainer = new PartsContainer();

    public IPartsContainer PartsContainer
    {
        get { return m_partsContainer; }
    }

    public PartBullet Bullet
    {
        get
        {
            return PartsContainer.GetPart<PartBullet>();
        }
    }

    void Awake()
    {
        PartsContainer.AddPart<PartBullet>();
    }

    void OnEnable()
    {
        // Atlas indices are looked up on every enable, because the sprite names are resolved by
        // name.
        m_onTextureIndex = GroundAtlas.GetIndexByName(TexturesOn);
        m_offTextureIndex = GroundAtlas.GetIndexByName(TexturesOff);
        SetTextureOn();
        m_timer = Duration;
        // Half a blink cycle; for example, Duration 2 and frequency 10 give a 0.1 s period and ten
        // on/off loops.
        m_period = 1 / BlinkingFrequency;
        // Reads Bullet.Source, so a source must already be set whenever squads exist at enable
        // time.
        ExecuteTrigger();
    }

    void Update()
    {
        if (HitGround != null)
        {
            Vector3 pos = transform.position;
            // The impact effect and sound fire only once, the first time the shell drops below
            // height 2.
            if (pos.y < 2 && !HitGround.activeSelf)
            {
                HitGround.SetActive(true);
                AudioController.Play("Fight_Veh_Hive_Bomb_Impact_Rnd");
            }
        }
        // Keeps the part's position in step with the transform for range checks.
        Bullet.Position = transform.position;
    }

    public void Initial(Unit source, Unit target = null)
    {
        // Passes attack index 0 and registers this object as the part's holder.
        Bullet.Initial(transform.position, source, target, 0, this);
    }

    IEnumerator Animation()
    {
        // Each loop takes two periods and takes both off the timer, so the blinking lasts
        // about Duration.
        while (m_timer > 0)
        {
            SetTextureOn();
            yield return new WaitForSeconds(m_period);
            SetTextureOff();
            yield return new WaitForSeconds(m_period);
            m_timer -= 2 * m_period;
        }
        Explode();
    }

    void SetTextureOn()
    {
        Visual.SetSprite(GroundAtlas, m_onTextureIndex, false);
    }

    void SetTextureOff()
    {
        Visual.SetSprite(GroundAtlas, m_offTextureIndex, false);
    }

    #region trigger
    public void ExecuteTrigger()
    {
        List<Squad> totalSquad = SoldiersManager.Instance.Squads;

        for (int i = 0; i < totalSquad.Count; i++)
        {
            Squad squad = totalSquad[i];
            if (squad.FactionsId == Bullet.Source.Squad.FactionsId)
                continue;

            // Uses the raw DamageRange squared, not the stat-modified radius that DoRangeAttack
            // uses. Height is included in this distance check.
            FInt damageRange = Bullet.DamageRange * Bullet.DamageRange;
            float dmgRange = damageRange.FloatValue;

            for (int j = 0; j < squad.Units.Count; j++)
            {
                Unit unit = squad.Units[j];

                Vector3 shootToUnitVector = unit.Position - transform.position;
                float dist = shootToUnitVector.sqrMagnitude;

                if (dist < dmgRange)
                {
                    // The first enemy unit in range triggers the explosion; Targetable is not
                    // checked here.
                    Explode();
                    return;
                }
            }
        }
    }
    #endregion // trigger

    #region Fall
    IEnumerator Fall(Vector3 to, float totalTime, HelicopterMonoBehavior helico)
    {
        Vector3 initialBulletPosition = transform.position;
        Vector3 distance = to - initialBulletPosition;

        //控制距离
        if (GenericTool.GetDistanceWithoutYSq(initialBulletPosition, to) > helico.ShootDistanceMax * helico.ShootDistanceMax)
        {
            float height = distance.y;
            distance = distance.normalized * helico.ShootDistanceMax;
            distance.y = height;
        }

        distance += new Vector3(0.3f, 0.55f, 0.3f);

        var bombTrajectory = helico.BombTrajectoryY;

        UnitEventsManager.Instance.CallEvent("CommonAmortisseur", gameObject, "Visual", null);

        float increment = 0.01f;
        // The step count is about totalTime / 0.01; for example, a one-second fall takes about 100
        // steps.
        float percentIncrement = increment / totalTime;
        float percent = 0.0f;

        exSprite shadowSprite = Shadow.GetComponent<exSprite>();

        float timer = 0.0f;
        while (timer < totalTime)
        {
            timer += increment;
            percent += percentIncrement;

            // X and Z move linearly with percent, while height follows the trajectory curve scaled
            // by the vertical offset.
            transform.position = initialBulletPosition + new Vector3(distance.x * percent, bombTrajectory.Evaluate(percent) * distance.y, distance.z * percent);
            Bullet.Position = transform.position;
            // The shadow fades in as the fall progresses.
            shadowSprite.color = new Color(1, 1, 1, percent);

            yield return new WaitForSeconds(increment);
        }

        // play countdown anim
        enabled = true;
        // The countdown begins only after the fall finishes.
        EnableAnimation();
    }

    public void EnableFall(Vector3 to, float totalTime, HelicopterMonoBehavior helico)
    {
        StartCoroutine(Fall(to, totalTime, helico));
    }
    #endregion // Fall

    #region Explode
    public void EnableAnimation()
    {
        StartCoroutine(Animation());
    }

    public void Explode(bool ground = true)
    {
        AudioController.Play("Fight_Veh_Hive_Bomb_Explosion_Rnd");
        // The shadow is detached so it can fade and be removed after 0.25 s, independently of this
        // object's destruction.
        Shadow.transform.parent = null;
        Shadow.AddComponent<RemoveTimer>().Timer = 0.25f;
        TweenAlpha.Begin(Shadow, 0.25f, 0.1f).animationCurve.AddKey(0.65f, 0f);
        // Fires at once, uses the "Explosion" prefab with enemy colouring, and destroys this
        // object afterwards.
        StartCoroutine(Explode(0, true, "Explosion", ground, true));
    }

    IEnumerator Explode(float burstDelay, bool destroyAfterBurst, string explosionType = "TankExplosion", bool ground = true, bool enemy = false, int macroInfoIndex = -1)
    {
        yield return new WaitForSeconds(burstDelay);
        // Drops the shell to ground level before damage is dealt and before the effect is spawned.
        transform.position += new Vector3(0, -transform.position.y, 0);

        // Damage comes before the visual effect, so targets are hit even if spawning the prefab
        // fails.
        DoDamage(burstDelay, destroyAfterBurst, macroInfoIndex);
        // instantiate prefab
        Vector3 centeringOffset = new Vector3(-0.34f, -0.21f, -0.9f);
        Vector3 explosionPosition = transform.position;
        if (ground)
            explosionPosition.y = 0;
        Quaternion explosionRotation = Quaternion.identity;

        // The "Explosion" prefab needs its own offset and tilt; any other type uses the default
        // offset.
        if (explosionType == "Explosion")
        {
            centeringOffset = new Vector3(1.3f, 0.8f, 1.45f);
            explosionRotation = Quaternion.Euler(30, 45, 0);
        }

        explosionPosition += centeringOffset;

        // The prefab path is "Feedbacks/" followed by the explosion type.
        GameObject explosion = GameObjectExtension.Instantiate("Feedbacks/" + explosionType, explosionPosition, explosionRotation);

        if (enemy)
            explosion.GetComponent<SpriteColorSwitcher>().enabled = true;

        if (explosionType == "Explosion")
        {
            explosion.transform.localScale = Vector3.one * 0.25f;
        }

        if (destroyAfterBurst)
            DestroySelf();

    }

    void DoDamage(float burstDelay, bool destroyAfterBurst, int emitterIndex)
    {
        // Hits every enemy in range, measured around Bullet.Position with its height removed.
        Bullet.DoRangeAttack(false);
    }
    #endregion // Explode

    #region Utils.functions
    public void DestroySelf()
    {
        // The flag is cleared before Destroy, so IsWorking reports false from that point on.
        m_isWorking = false;
        Destroy(gameObject);
    }
    #endregion // Utils.functions

    public bool IsWorking()
    {
        return m_isWorking;
    }
}
