/*
 * Runs one tesla node in a chain that charges, fires a stream of lightning bullets at the next
 * node, and hands the charge on. Initialize links the node to its successor and converts charging
 * and sustain times through battle stats. Each logic tick moves the state from Wait to Charging to
 * Woking and back to Wait. Launching also starts the next node's charge, and the second-last node
 * reports to TeslaManager so the group's first node can start again. When life reaches zero the
 * node marks itself Destroied, shows broken art and smoke, and TeslaManager regroups its group.
 */
using LockStep;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TeslaFieldBehavior : UnitMonoBehaviour
{
    #region Public Constants

    /// <summary>
    /// Base interval in seconds between on-screen checks in UpdateElcSound, scaled per check.
    /// </summary>
    private const float UpdateDelay = 0.1f;

    /// <summary>
    /// Bullet speed in units per second. It sets both the thunder bullet speed and the lifetime
    /// derived in ThunderInfos.
    /// </summary>
    public const float Speed = 40f;
    public const float LaunchingDuration = 1.4f;
    public const float DelayBetweenFeedbacks = 0.2f;

    #endregion

    #region Object References

    [Header("Object References")]
    public Transform HighPoint;

    #endregion

    #region Gameplay Design

    [Header("Gameplay Design")]
    public float DamageRadius = 2.5f;
    /// <summary>
    /// Base seconds for the Charging and Woking phases. Initialize runs both through battle stats,
    /// and UpdateState uses the results.
    /// </summary>
    public float LightingChargingTime;
    public float LightingSustainTime;

    #endregion

    #region Animation Design

    /// <summary>
    /// Extends the bolt direction past the next node's high point, which lengthens Distance.
    /// </summary>
    public float ComingOffset = 0.67f;
    [Header("Animation Design")]
    public float StartingOffset = 0;
    public int ThunderNumberOffset = 20;
    public int ThunderNumberFeedback = 5;
    /// <summary>
    /// Maps bolt distance to a per-meter thunder count, which ThunderInfos adds to
    /// ThunderNumberOffset.
    /// </summary>
    public AnimationCurve ThunderPerMeter;
    public float DelayBetweenThunderFB = 0.1f;
    public float DelayBetweenThunderFBMax = 0.25f;

    [HideInInspector]
    public bool FeedbackFinished;
    [HideInInspector]
    public bool ThunderFinished;
    [HideInInspector]
    public bool OnScreen;
    [HideInInspector]
    public bool IsFirst;

    /// <summary>
    /// Shared by all instances: the number of nodes flagged OnScreen, so the static loop sound
    /// starts at the first and stops when the count reaches zero.
    /// </summary>
    public static int TeslaOnScreen;
    #endregion

    #region Private Members

    private TeslaFieldBehavior m_nextPoint;
    private TeslaState m_state;
    private float m_soundTimer = 0;
    /// <summary>
    /// The bolt toward NextPoint. It is built only when a successor is given, and Distance and
    /// ThunderLifeTime read it.
    /// </summary>
    private ThunderInfos m_thunder;
    /// <summary>
    /// Built from this node to itself, so its direction is zero. It supplies the spark position and
    /// shadow offset for charging feedback.
    /// </summary>
    private ThunderInfos m_staticThunder;
    /// <summary>
    /// Seconds spent in the current state. StartLauching, LaunchLightning and the end of Woking
    /// reset it.
    /// </summary>
    private float m_commonTimer;
    private float m_finalLightingChargingTime;
    private float m_finalLightingSustainTime;
    #endregion

    #region Properties

    public TeslaFieldBehavior NextPoint
    {
        get { return m_nextPoint; }
        set { m_nextPoint = value; }
    }

    public TeslaState State { get { return m_state; } }

    public int TeslaIndex
    {
        get;
        private set;
    }

    public int GroupIndex
    {
        get;
        set;
    }

    public bool IsSecondLast
    {
        get;
        set;
    }

    public float Distance
    {
        get { return m_thunder.Distance; }
    }

    public float ThunderLifeTime
    {
        get { return m_thunder.LifeTime; }
    }

    public bool ReadyToNextAct
    {
        get;
        set;
    }

    #endregion

    #region Public Methods

    public void Initialize(int teslaIndex, TeslaFieldBehavior next)
    {
        TeslaIndex = teslaIndex;
        this.NextPoint = next;
        if (next != null)
        {
            IsSecondLast = false;

            m_thunder = new ThunderInfos(this, next);
        }

        m_staticThunder = new ThunderInfos(this, this);
        // Battle stats can change the designer times, and UpdateState compares the timer only
        // against these converted values.
        m_finalLightingChargingTime = UnitInMono.GetBattleStatsByBasicValue(CorePlayStatsAttributeType.Tesla_ElecChargingTime, (FInt)LightingChargingTime).FloatValue;
        m_finalLightingSustainTime = UnitInMono.GetBattleStatsByBasicValue(CorePlayStatsAttributeType.Tesla_ElecSustainTime, (FInt)LightingSustainTime).FloatValue;

        ReadyToNextAct = false;
        m_state = TeslaState.Wait;
        // Every tick reaches LogicUpdate only after this subscription, so a node that was never
        // initialized never changes state.
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    public void StartFeedBack(float delay = 0)
    {
        CorePlayManager.CoroutineMgr.RunCoroutine(FeedBack(delay));
    }

    public void StopFeedBack(float delay = 0)
    {
        CorePlayManager.CoroutineMgr.RunCoroutine(StopFeedBackSelf(delay));
    }

    private IEnumerator<float> StopFeedBackSelf(float delay)
    {
        yield return CorePlayManager.CoroutineMgr.WaitForSeconds(delay);
        FeedbackFinished = true;
    }

    /// <summary>
    /// Spawns short-lived, motionless sparks at random intervals until FeedbackFinished is set by
    /// StopFeedBackSelf, LaunchSelfThunders or DestroySelf.
    /// </summary>
    private IEnumerator<float> FeedBack(float delay = 0)
    {
        yield return CorePlayManager.CoroutineMgr.WaitForSeconds(delay);

        FeedbackFinished = false;
        while (!FeedbackFinished)
        {
            // The wait comes first, so the finish flag is read only after each random pause
            // between DelayBetweenThunderFB and DelayBetweenThunderFBMax.
            yield return CorePlayManager.CoroutineMgr.WaitForSeconds(LockStep.LSRandom.Range(DelayBetweenThunderFB, DelayBetweenThunderFBMax));

            // Off-screen nodes keep looping but spawn nothing.
            if (OnScreen == false)
                continue;

            bullet.speed = 0;
            // Each spark lives for two minimum intervals, for example 0.2 s with the default 0.1,
            // so sparks can overlap.
            bullet.lifeTime = DelayBetweenThunderFB * 2;
            bullet.size = 1;
            ShootSpecial shoot = CorePlayManager.Instance.ShootMgr.AddSpecialShoot(bullet, m_staticThunder.StartPosition, UnitInMono, null, 0, 0, Vector3.one, "Shoot_0006_0003", DamageRadius, false);
            shoot.Render.RotationSpeed *= UnityEngine.Random.Range(0, 1) != 0 ? 1 : -1;
            shoot.Bullet.AtkerStamp = AttackerStamp.Trap;

            Vector3 shadowPosition = m_staticThunder.ShadowPositionOffset;
            shoot.Render.ShowShadow(100, 0.5f, m_staticThunder.ShadowPositionOffset);
        }
    }

    /// <summary>
    /// One parameter object shared by the spark and bolt coroutines. Each one rewrites speed,
    /// lifeTime and size just before spawning.
    /// </summary>
    private BulletParameter bullet = new BulletParameter();

    public void StopLightning(float delay = 0)
    {
        CorePlayManager.CoroutineMgr.RunCoroutine(StopThunder(delay));
    }

    private IEnumerator<float> StopThunder(float delay)
    {
        yield return CorePlayManager.CoroutineMgr.WaitForSeconds(delay);
        ThunderFinished = true;
    }

    /// <summary>
    /// Ends the charge sparks and either fires at a live successor or falls back to Wait. A node
    /// whose successor is gone fires nothing.
    /// </summary>
    public void LaunchLightning(float delay = 0)
    {
        StopFeedBack(0);
        m_commonTimer = 0;
        if (NextPoint == null || NextPoint.State == TeslaState.Destroied)
        {
            m_state = TeslaState.Wait;
        }
        else
        {
            m_state = TeslaState.Woking;
            CorePlayManager.CoroutineMgr.RunCoroutine(LaunchSelfThunders(delay));

            if (NextPoint != null)
            {
                // The successor starts charging at the same moment this node starts firing, which
                // passes the charge along the chain.
                NextPoint.StartLauching();
            }
        }
    }

    /// <summary>
    /// The state guard ensures DestroySelf runs only once, even though Life stays at or below zero.
    /// </summary>
    public void CheckIsDestroied()
    {
        if (m_state == TeslaState.Destroied)
            return;

        if (this.UnitInMono.Life <= 0)
        {
            DestroySelf();
        }
    }

    private void DestroySelf()
    {
        m_state = TeslaState.Destroied;
        // Both flags end any running spark or bolt coroutine at its next loop check.
        ThunderFinished = FeedbackFinished = true;
        // This runs while the state is already Destroied, so TeslaManager's regrouping treats this
        // node as a split point.
        TeslaManager.Instance.OnTeslaDestroied(this);

        //destroited effect
        exSprite sprite = GetComponentInChildren<exSprite>();
        exAtlas atlas = sprite.atlas;
        // The integer Random.Range excludes its upper bound, so the sprite is one of three break
        // frames, numbers 1 to 3.
        int index = atlas.GetIndexByName("Tesla_break_" + UnityEngine.Random.Range(1, 4));
        sprite.SetSprite(atlas, index);

        //smoke
        GameObject go = GameObjectExtension.Instantiate("Feedbacks/Smoke", transform.position, Quaternion.identity);
        go.transform.SetY(1.1f);
        go.transform.localScale = new Vector3(0.4f,0.4f,0.4f);
        exSprite smoke = go.GetComponentInChildren<exSprite>();
        smoke.color = new Color(1,1,1,0.6f);
        // The smoke is removed after 7 seconds through a Unity coroutine rather than the core-play
        // coroutine manager.
        StartCoroutine(RemoveSmokeSprite(7, go));
    }

    private IEnumerator RemoveSmokeSprite(float delayTime,GameObject smoke)
    {
        yield return new WaitForSeconds(delayTime);

        Destroy(smoke);
    }

    /// <summary>
    /// Fires bolts until ThunderFinished is set, either by UpdateState when the sustain time runs
    /// out or by DestroySelf.
    /// </summary>
    private IEnumerator<float> LaunchSelfThunders(float delay)
    {
        ThunderFinished = false;
        // Setting this here also stops any charging feedback that is still looping.
        FeedbackFinished = true;
        yield return CorePlayManager.CoroutineMgr.WaitForSeconds(delay);

        if(OnScreen)
            AudioController.Play("Fight_Veh_Tesla_Shot_Rnd");

        while (!ThunderFinished)
        {
            // Waits DelayBetweenThunder between bolts. For 35 bolts that is about 0.029 s, so
            // about 35 bolts per second.
            yield return CorePlayManager.CoroutineMgr.WaitForSeconds(m_thunder.DelayBetweenThunder);

            bullet.speed = Speed;
            // The bolt covers Distance minus one unit. At Distance 11 and speed 40, that is 10 /
            // 40 = 0.25 s.
            bullet.lifeTime = (m_thunder.Distance - 1) / Speed;
            bullet.size = 1;
            ShootSpecial shoot = CorePlayManager.Instance.ShootMgr.AddSpecialShoot(bullet, m_thunder.StartPosition, UnitInMono, null, 0, m_thunder.Distance, m_thunder.Direction, "Shoot_0006_0003", DamageRadius, true);
            shoot.Bullet.AtkerStamp = AttackerStamp.Trap;
            if (OnScreen)
                shoot.Render.ShowShadow(20, 0.4f, m_staticThunder.ShadowPositionOffset);
        }
    }
    #endregion

    #region Event Functions

    void LogicUpdate(float dt)
    {
        if (m_state == TeslaState.Destroied)
            return;
        UpdateState(dt);
        // Runs before the death check, so a node still updates its state and sound on the tick its
        // life reaches zero.
        UpdateElcSound();

        CheckIsDestroied();
    }

    void UpdateState(float dt)
    {
        // The timer advances in every state, including Wait.
        m_commonTimer += dt;
        switch (m_state)
        {
            case TeslaState.Wait:
                // Only a group's first node restarts the chain, and only after TeslaManager has
                // marked it ReadyToNextAct.
                if (IsFirst && ReadyToNextAct)
                {
                    StartLauching();
                }
                break;
            case TeslaState.Woking:
                // Stops the bolt coroutine and returns to Wait. The second-last node then lets
                // TeslaManager restart the group's first node.
                if (m_commonTimer >= m_finalLightingSustainTime)
                {
                    ThunderFinished = true;
                    m_state = TeslaState.Wait;
                    m_commonTimer = 0;

                    if (IsSecondLast)
                        TeslaManager.Instance.OnSecondLastLightingDone(this);
                }
                break;
            case TeslaState.Charging:
                // When charging ends, the node launches, which also starts its successor's charge.
                if (m_commonTimer >= m_finalLightingChargingTime)
                {
                    LaunchLightning();
                }
                break;
        }
    }

    /// <summary>
    /// Clears the ready flag so the first node doesn't restart on the next Wait tick, then begins
    /// charging with sparks.
    /// </summary>
    public void StartLauching()
    {
        ReadyToNextAct = false;
        m_commonTimer = 0;
        m_state = TeslaState.Charging;
        StartFeedBack();
    }

    void UpdateElcSound()
    {
        // Uses frame time, not the logic tick's dt, so the check rate follows rendering.
        m_soundTimer -= Time.deltaTime;
        if (m_soundTimer < 0)
        {
            Vector3 pos = Camera.main.WorldToViewportPoint(transform.position);

            // Viewport bounds extend beyond the 0 to 1 screen range, so nodes slightly off screen
            // still count as on screen.
            if (pos.x > -0.7f && pos.x < 1.7f && pos.y < 1.5f && pos.y > -0.85f)
            {
                if (OnScreen == false)
                {
                    OnScreen = true;

                    // The loop plays only when this is the first node to come on screen.
                    if (TeslaOnScreen <= 0)
                        AudioController.Play("Fol_Veh_Tesla_Static_Lp");
                    TeslaOnScreen++;
                }
            }
            else if(OnScreen)
            {
                OnScreen = false;
                TeslaOnScreen--;

                if (TeslaOnScreen <= 0)
                {
                    AudioController.Stop("Fol_Veh_Tesla_Static_Lp");
                    // Clamped so the shared count can't stay negative.
                    TeslaOnScreen = 0;
                }
            }

            // Staggers checks by viewport x. For example, x 0.5 gives 0.1 × 1.5 = 0.15 s, x 1.2
            // gives 0.22 s, and a negative x such as -0.3 gives 0.07 s, because % keeps the sign.
            m_soundTimer = UpdateDelay * (1 + (float)(pos.x % 2));
        }
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    #endregion

    #region Class ThunderInfos
    public enum TeslaState
    {
        Charging,
        Woking,
        Wait,
        Destroied
    }

    /// <summary>
    /// Precomputed geometry and timing for bolts from one node's high point toward another's.
    /// </summary>
    public class ThunderInfos
    {
        public Vector3 StartPosition;
        public Vector3 Direction;
        public float Distance;

        public Vector3 ShadowPositionOffset;
        public Vector3 ShadowDirection;
        public float ShadowDistance;

        public float LifeTime;
        public int ThundersCount;
        public float DelayBetweenThunder;
        public float TotalShootTime;

        public ThunderInfos(TeslaFieldBehavior self, TeslaFieldBehavior next)
        {
            StartPosition = self.HighPoint.position;
            Direction = next.HighPoint.position - StartPosition;
            StartPosition -= Direction.normalized * self.StartingOffset;
            // Computed before the camera-space shift below: a point 0.5 units below the height of
            // the high point, under the pulled-back start.
            ShadowPositionOffset = StartPosition - Vector3.up * (self.HighPoint.position.y + 0.5f);
            // Shifts the visible start 0.65 units to the camera's right and 0.25 units down.
            StartPosition += Camera.main.transform.right * 0.65f + Camera.main.transform.up * -0.25f;
            Direction += Direction.normalized * self.ComingOffset;
            Distance = Direction.magnitude;

            ShadowDirection = Direction;
            ShadowDirection.y = 0;
            ShadowDistance = ShadowDirection.magnitude;

            // Same formula as the bullet lifetime in LaunchSelfThunders, so ThunderLifeTime
            // matches each bolt.
            LifeTime = (Distance - 1) / Speed;
            // Truncated to an int. For example, a curve value of 5 with an offset of 20 gives (5 +
            // 20) × 1.4 = 35 bolts.
            ThundersCount = (int)((self.ThunderPerMeter.Evaluate(Distance) + self.ThunderNumberOffset) * LaunchingDuration);

            float nearToScreenRatio = Mathf.Abs(Vector3.Dot(Camera.main.transform.right.normalized, Direction.normalized));
            if (nearToScreenRatio < 0.5f)
            {
                ThundersCount /= 1 + (int)((0.5f - nearToScreenRatio) * 1.5f);
            }

            // Spreads ThundersCount bolts over one second, so TotalShootTime is always 1 second
            // plus LifeTime.
            DelayBetweenThunder = 1 / (float)ThundersCount;
            TotalShootTime = ThundersCount * DelayBetweenThunder + LifeTime;

            // Turns the stored point into an offset from the final, shifted StartPosition, which
            // is how ShowShadow receives it.
            ShadowPositionOffset = -StartPosition + ShadowPositionOffset;
        }
    }
    #endregion

    #region Unit InitializationimplementationImplementation

    protected override Unit CreateUnit()
    {
        return new Tesla();
    }
    #endregion
}
