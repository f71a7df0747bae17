/*
 * Runs one helicopter of a flying chain. The helicopter follows a curve owned by its Ruche,
 * carries one bomb at a time, drops it near the Ruche's target and then reloads. The leader steers
 * along the curve and advances CurvePercent. Each follower chases its Parent and adjusts its speed
 * by how far behind it is. LogicUpdate drives a small state machine (Attacking, Reloading,
 * Falling, Confusion) and hands movement detail to the Flying, Reloading and TurningInAir helpers.
 * Setup happens in two steps: Initialize caches scene components and fills the static texture
 * caches, and FinalizeInitialization registers with the Ruche on the first LogicUpdate after the
 * map hint, so SetRuche must come before that. On death the helicopter is unlinked at once, rises
 * off the top of the screen while Falling, and is then destroyed in DeadEnd.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LockStep;
using cs;


public class Helicopter : Unit
{

    /// <summary>
    /// Packs four small fields into one int using decimal digits. For example, Direction 5, Damage
    /// 1, Selected 0 and Team 2 give 2015. Fields above 9, except Team, spill into the next digit.
    /// </summary>
    private struct TextureInfos
    {
        public int Direction;
        public int Damage;
        public int Selected;
        public int Team;
        public int GetValue()
        {
            return Direction + Damage * 10 + Selected * 100 + Team * 1000;
        }
    }

    enum HelicopterState { None, Attacking, Reloading, Falling, Confusion }

    /// <summary>
    /// Starts true, meaning no bomb is carried. GetBomb clears it during FinalizeInitialization.
    /// </summary>
    public bool BombLaunched = true;
    /// <summary>
    /// Squared so it can be compared with sqrMagnitude without a square root. 0.5 units becomes
    /// 0.25.
    /// </summary>
    public const float ProximityThresholdSqr = 0.5f * 0.5f;
    public const float TimePerCircle = 2f;
    public const float CircleRadius = 7f;
    /// <summary>
    /// Minus 45 degrees in radians. UpdateTexture adds it to the heading angle before picking a
    /// sprite frame.
    /// </summary>
    public const float CameraRotationOffset = -1f * Mathf.Deg2Rad * 45f;
    public const float CurveSpeed = 1.5f;
    public const float ColorTiming = 0.75f;
    /// <summary>
    /// Viewport height at which a falling helicopter counts as gone. 1.2 is a fifth of the screen
    /// above the top edge.
    /// </summary>
    private const float HeightScreenDisappearing = 1.2f;
    public const float HideBombShadowDuration = 0.75f;

    public bool SpecialActionDone;
    public float FlyingSpeed;
    /// <summary>
    /// Progress of this helicopter along the Ruche curve. It is reset to 0 when a reload begins and
    /// is handed to the Son when the leader dies.
    /// </summary>
    public float CurvePercent;
    /// <summary>
    /// Parent is the helicopter ahead in the chain and Son the one behind. The leader has no Parent
    /// to chase; RemoveFromFamily splices the links.
    /// </summary>
    public Helicopter Parent;
    public Helicopter Son;
    public bool IsFirst;
    public bool IsLast;
    /// <summary>
    /// Slot returned by Ruche.AddHelicopter. It multiplies the per-helicopter delays for speed
    /// changes, reload start and bomb spacing, so ID 0 reacts first.
    /// </summary>
    public int HelicopterID;
    public Ruche Ruche;

    private Color m_coloration = Color.white;

    /// <summary>
    /// Reads the Ruche's flag, so every helicopter of the same Ruche sees the same value.
    /// </summary>
    public bool WaveAttacked { get { return Ruche.WaveAttacked;} }

    private float m_colorTimer = 0;

    private Reloading m_reloadingState;
    private TurningInAir m_turningState ;
    private Flying m_flyingState;

    private Vector3 m_confusingPosition;

    private HelicopterMonoBehavior m_helicopter;
    public Transform FlyingObject { get { return m_helicopter.FlyingObjectsParent; } }
    public Transform ShellParent { get { return m_helicopter.ShellParent; } }

    private float m_startingAttackTimer;

    /// <summary>
    /// Distance still to travel before this helicopter drops its bomb. UpdateMovement lowers it
    /// while Ruche.StartShoot is set.
    /// </summary>
    private float m_launchingBombDistance;

    private bool m_isAttacking;

    private HelicopterState m_state = HelicopterState.Attacking;
    public bool EndOfLife;

    private GameObject m_bullet;

    public float DistanceBetweenHelicoptersSqr { get { return m_helicopter.DistanceBetweenHelicopters * m_helicopter.DistanceBetweenHelicopters; } }

    private float m_changingSpeedTimer = 0;
    private float m_newSpeed = 0;

    /// <summary>
    /// m_waitingToLaunch marks that the drop countdown has started. m_waitingForSpeed marks that
    /// the pre-shot speed must be undone once the wave stops shooting.
    /// </summary>
    private bool m_waitingToLaunch = false;
    private bool m_waitingForSpeed = false;
    private float m_currentSpeed;
    private bool m_initialized = false;

    private float m_startingReloadingTimer;

    /// <summary>
    /// Smoothed horizontal steering vector. It is not normalized, so its length also scales the
    /// fallback step in UpdateMovement and the lead in LaunchBomb.
    /// </summary>
    private Vector3 m_direction;

    private bool m_deathInitialized = false;
    private float m_currentRadius;

    private int m_targetedUnitIndex;

    private int m_rotationSide = 1;
    private static NavMeshPath s_path;
    /// <summary>
    /// Heading angle that last changed the sprite, kept for the 22.5 degree hysteresis in
    /// UpdateTexture.
    /// </summary>
    private float m_lastAngle;


    private static int s_ids = 0;

    private int m_propellerTextureIndex;

    private Transform m_flyingObjectsParent;
    private Transform m_shellParent;
    private exSprite m_propellerSprite;
    private exSprite m_visualSprite;


    /// <summary>
    /// Maps a heading frame number to an atlas index. It is filled once, from the texture name of
    /// the first helicopter initialized, and shared by all.
    /// </summary>
    private static Dictionary<int, int> s_textureIndexes;
    private static Quaternion s_semiLeft = Quaternion.AngleAxis(-45, Vector3.up);
    /// <summary>
    /// Frame numbers that have their own art. UpdateTexture picks only among these and mirrors some
    /// of them for the remaining headings.
    /// </summary>
    private static int[] s_textureDirections = new int[] { 1, 2, 5, 6, 8 };

    private static List<int> s_propellerTextureIndexes;

    /// <summary>
    /// Live helicopters. They are added in FinalizeInitialization and removed in InternalKill.
    /// </summary>
    public static List<Helicopter> Units = new List<Helicopter>();

    /// <summary>
    /// Point on the Ruche curve a given offset ahead of this helicopter, as computed by the Ruche.
    /// </summary>
    public Vector3 GetNextPosition(float offset = 0.2f)
    {
        return Ruche.GetCurvePosition(this, offset);
    }

    /// <summary>
    /// Maps the hive size to a unit id and creates a computer squad at the origin. It then moves
    /// the first unit with InitializePosition. DisableShoot is set because bombs go through
    /// LaunchBomb rather than Shoot.
    /// </summary>
    public static Squad Create(int factionsId, Vector3 position, cs.EnmCorpsType subType)
    {
        int unitId;
        if (subType == EnmCorpsType.BIG_RUCHE)
            unitId = 2203;
        else if (subType == EnmCorpsType.MIDDLE_RUCHE)
            unitId = 2202;
        else
            unitId = 2201;
        Squad newSquad = SoldiersManager.Instance.CreateASquadOfVer2(unitId, factionsId, UnitTeamType.Computer,
        Vector3.zero, null);
        newSquad.DisableShoot = true;
        newSquad.FirstUnit.InitializePosition(position);
        return newSquad;
    }

    public void AttackWave()
    {
        Ruche.WaveAttacked = true;
    }

    private float m_bombGotTimer = 0;

    /// <summary>
    /// Starts a tint flash of ColorTiming seconds. UpdateLifeColor plays it out.
    /// </summary>
    public void SetColor(Color color)
    {
        m_colorTimer = ColorTiming;
        m_coloration = color;
    }

    public void SetRuche(Ruche ruche)
    {
        Ruche = ruche;
    }

    public void StartAttack()
    {
        m_isAttacking = true;
        m_state = HelicopterState.Attacking;
    }

    public override float Spacing
    {
        get { return 2.0f; }
    }

    public override float Radius
    {
        get { return 2.0f; }
    }

    /// <summary>
    /// Always true, because every helicopter steers toward a Destination each logic step.
    /// </summary>
    public override bool HasDestination
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Caches the behaviour's transforms and sprites. It builds the static texture lists only when
    /// they are still null, so later helicopters reuse the first one's atlas lookups. Position is
    /// written to the transform in RenderStateUpdate.
    /// </summary>
    public override void Initialize()
    {
        m_helicopter = GameObject.GetComponent<HelicopterMonoBehavior>();
        m_flyingObjectsParent = m_helicopter.FlyingObjectsParent;
        m_shellParent = m_helicopter.ShellParent;
        m_visualSprite = m_helicopter.VisualSprite;
        m_propellerSprite = m_helicopter.PropellerSprite;
        m_helicopter.UpdatePosition = false;
        KillOnTouch = false;
        CylinderSize = 3.0f;
        if (s_propellerTextureIndexes == null)
        {
            s_propellerTextureIndexes = new List<int>();
            foreach (string name in m_helicopter.PropellerTextureNames)
                s_propellerTextureIndexes.Add(m_propellerSprite.atlas.GetIndexByName(name));
        }

        if (s_textureIndexes == null)
        {
            TextureOverride = m_helicopter.TextureName;
            s_textureIndexes = new Dictionary<int, int>();
            foreach (int i in s_textureDirections)
            {
                // Looks up the atlas name formed by the texture name followed by the frame number,
                // for example the name plus "5".
                s_textureIndexes[i] = m_visualSprite.atlas.GetIndexByName(TextureOverride + i);
            }
        }
        if (s_path == null)
            s_path = new NavMeshPath();
        
        base.Initialize();
    }

    /// <summary>
    /// Runs once on the first LogicUpdate. The ID is fetched first because ChangeSpeed uses it for
    /// its delay. The states are built before GetBomb because GetBomb calls
    /// m_flyingState.ResetRotation.
    /// </summary>
    private void FinalizeInitialization(float dt)
    {
        HelicopterID = Ruche.AddHelicopter(this);
        ChangeSpeed(GetBattleStats(CorePlayStatsAttributeType.MoveSpeed), dt);
        m_flyingObjectsParent.transform.localPosition = new Vector3(0, Ruche.HighPositionReloading, 0);
        InitializeStates();
        Ruche.UpdatePath();
        GetBomb(dt);
        Units.Add(this);
        m_initialized = true;
    }

    private void InitializeStates()
    {
        m_reloadingState = new Reloading(this, Ruche, m_helicopter);
        m_reloadingState.FlyingParent = m_flyingObjectsParent;
        m_reloadingState.Speed = m_helicopter.GoingDownReloadingSpeed;

        m_turningState = new TurningInAir(this, Ruche, m_helicopter);

        m_flyingState = new Flying(this, Ruche, m_helicopter);
        m_flyingState.FlyingParent = m_flyingObjectsParent;
        
    }

    /// <summary>
    /// Puts this helicopter into Reloading. The leader turns Ruche.ReloadingTime on and the last
    /// helicopter turns it off. While the flag is on, each helicopter updated in LogicUpdate is
    /// pulled into this method.
    /// </summary>
    private void Reload(float dt)
    {
        m_state = HelicopterState.Reloading;
        m_reloadingState.Reset();
        ChangeSpeed(m_helicopter.FlyingSpeedLoading, dt);
        if (IsFirst)
        {
            Ruche.ReloadingTime = true;
            Ruche.StartAttacking();
        }
        if (IsLast)
        {
            Ruche.ReloadingTime = false;
        }
    }

    public override void RenderUpdate()
    {
        base.RenderUpdate();
        UpdateLifeColor();
    }

    /// <summary>
    /// Per-step order: deferred setup, Ruche and visual updates, speed easing, then exactly one
    /// behaviour branch. Falling, Confusion and off-screen come-back return early, before the
    /// curve-following at the end.
    /// </summary>
    public override void LogicUpdate(bool stopMove, float dt)
    {
        if (ClassicGameplay.Instance.State == ClassicGameplay.GameState.BeforeMapHint)
        {
            return;
        }
        if(!m_initialized)
            FinalizeInitialization(dt);


        Ruche.UpdateTarget();
        UpdatePropeller();
        UpdateBombShadowAlpha();

        UpdateSpeed(dt);

        if(IsDead || m_state == HelicopterState.Falling)
        {
            UpdateFalling(dt);
            return;
        }

        if(m_state == HelicopterState.Confusion)
        {
            // Lerp clamps its factor at 1. With a step of 1/30 s or longer, speed drops to zero at
            // once.
            FlyingSpeed = Mathf.Lerp(FlyingSpeed, 0, dt * 30);
            
            // Jitters the height by up to 0.5 around the height saved when confusion began.
            m_flyingObjectsParent.localPosition = m_confusingPosition + Vector3.up * Mathf.Sin(LSRandom.Range(0f, 80f) * 8) * 0.5f;
            m_flyingState.UpdateInternal(dt, false);
            UpdateMovement(dt);
            return;
        }



        // When coming back off-screen, only the flying visuals update; the position stays put.
        if (Ruche.ComeBack && !Ruche.OnScreen)
        {
            m_flyingState.UpdateInternal(dt, false);
            return;
        }

        if (m_state == HelicopterState.None)
            m_state = HelicopterState.Attacking;

        if (!m_isAttacking)
        {
            StartAttack();
        }

        // Both calls repeat on every step while the flag is on, resetting the reload timer and
        // state each time. The staggered countdown therefore only runs once the last helicopter
        // has cleared the flag.
        if (Ruche.ReloadingTime)
        {
            StartReloading();
            Reload(dt);
        }


        if (m_state == HelicopterState.Attacking)
        {
            m_flyingState.UpdateInternal(dt, true);
            // Only the leader starts a wave reload, and only once its own bomb is gone and it has
            // passed PercentReload.
            if (UpdateAttacking(dt) && IsFirst)
            {
                Reload(dt);
                Ruche.StartReloading();
            }
        }
        else if (m_state == HelicopterState.Reloading)
        {
            // Staggered start. For example, ID 3 with a delay of 0.2 waits 0.6 s before climbing
            // back.
            if (m_startingReloadingTimer > 0)
            {
                m_startingReloadingTimer -= dt;
            }
            else if (m_reloadingState.UpdateInternal(dt))
            {
                if (IsFirst)
                {
                    Ruche.WaveAttacked = false;
                }
                m_state = HelicopterState.Attacking;
            }
        }

        UpdateCurve(dt);
        UpdateMovement(dt);
    }

    /// <summary>
    /// Keeps the carried bomb's shadow hidden for the first 0.12 s, then sets alpha to 0.5 minus
    /// timer/0.63. The alpha stays at or below zero until the timer drops under 0.315 and then
    /// rises toward 0.5. It counts down with frame time, not with the logic dt.
    /// </summary>
    private void UpdateBombShadowAlpha()
    {
        if (m_bullet != null && !BombLaunched && m_bombGotTimer > 0)
        {
            if (m_bombGotTimer > 0.63f)
            {
                m_bombShadowSprite.color = new Color(1, 1, 1, 0);
            }
            else m_bombShadowSprite.color = new Color(1, 1, 1, 0.5f - m_bombGotTimer / 0.63f);
            m_bombGotTimer -= Time.deltaTime;
        }
    }

    /// <summary>
    /// The timer runs from 0.75 down to 0. In the first half the tint goes from a half blend at
    /// 0.75 to full colour at 0.375. In the second half it fades from full colour to white at 0.
    /// </summary>
    private void UpdateLifeColor()
    {
        if (m_colorTimer > 0)
        {
            if (m_colorTimer < ColorTiming / 2.0f)
            {
                m_propellerSprite.color = Color.Lerp(Color.white, m_coloration,
                (2.0f * m_colorTimer) / ColorTiming);
                m_visualSprite.color = m_propellerSprite.color;
            }
            else
            {
                m_propellerSprite.color = Color.Lerp(m_coloration, Color.white,
                        (m_colorTimer - ColorTiming / 2f) / ColorTiming);
                m_visualSprite.color = m_propellerSprite.color;
            }
            
            m_colorTimer -= Time.deltaTime;
        }
    }

    private void StartReloading()
    {
        m_startingReloadingTimer = HelicopterID * Ruche.DelayBetweenHelicoptersReloading;
    }

    /// <summary>
    /// Copies the logic position onto the scene object. A carried bomb has no parent, so it is
    /// moved onto the shell anchor here on every render step.
    /// </summary>
    public override void RenderStateUpdate(float dt)
    {
        base.RenderStateUpdate(dt);
        m_helicopter.transform.position = Position;
        if (m_bullet != null && !BombLaunched)
            m_bullet.transform.position = m_shellParent.position;
    }

    /// <summary>
    /// Takes one Lerp step now and sets a delay of ID times DelayBetweenHelicopters times waitCoef.
    /// UpdateSpeed keeps easing until that delay runs out and then snaps to the target. For
    /// example, ID 2 with a delay of 0.5 eases for 1 s, while ID 0 snaps on the next update.
    /// </summary>
    private void ChangeSpeed(float newSpeed, float dt, float waitCoef = 1)
    {
        m_newSpeed = newSpeed;
        m_changingSpeedTimer = HelicopterID * m_helicopter.DelayBetweenHelicopters * waitCoef;
        FlyingSpeed = Mathf.Lerp(FlyingSpeed, m_newSpeed, dt);
    }

    private void UpdateSpeed(float dt)
    {
        if (FlyingSpeed == m_newSpeed)
            return;
        m_changingSpeedTimer -= dt;
        FlyingSpeed = Mathf.Lerp(FlyingSpeed, m_newSpeed, dt);
        if(m_changingSpeedTimer < 0)
            FlyingSpeed = m_newSpeed;
    }

    /// <summary>
    /// On the first call it plays the death sound, switches to falling speed and sets up a wide
    /// fast circle. On every call it raises the flying objects until they pass
    /// HeightScreenDisappearing, then calls DeadEnd.
    /// </summary>
    private void UpdateFalling(float dt)
    {
        if (m_bullet == null)
            Debug.DrawRay(Position, Vector3.up, Color.blue, 10);

        if (!m_deathInitialized)
        {
            AudioController.Play("Fol_Veh_Hive_Fly_Death");
            m_deathInitialized = true;
            ChangeSpeed(m_helicopter.FlyingSpeedFallingDeath, dt);
            // The int overload returns -1 or 0, and 0 becomes 1, so the side is always plus or
            // minus 1.
            m_rotationSide = UnityEngine.Random.Range(-1, 1);
            if (m_rotationSide != -1)
                m_rotationSide = 1;
            m_turningState.Reset();
            m_turningState.Radius = 28;
            m_turningState.TimePerCircle = 1 / 3.0f;
            m_flyingState.ChangeSide = 1;
        }
        
        // Example: viewport y 0.6 gives a coefficient of 0.5. The lift target is then 15 units up
        // and the shadow alpha 0.15. Lower on screen, the helicopter climbs faster.
        float viewportY = Camera.main.WorldToViewportPoint(m_flyingObjectsParent.transform.position).y;
        viewportY = Mathf.Clamp(viewportY, 0, HeightScreenDisappearing);
        float delayCoefficient = 1.0f - viewportY / HeightScreenDisappearing;
        m_flyingObjectsParent.transform.localPosition = Vector3.Lerp(m_flyingObjectsParent.transform.localPosition, m_flyingObjectsParent.transform.localPosition + Vector3.up * 10 * (1 + delayCoefficient), dt * m_helicopter.FallingSpeed);
        if (viewportY >= HeightScreenDisappearing)
        {
            Debug.DrawRay(Position, Vector3.up, Color.red, 10);
            DeadEnd();
            return;
        }

        m_helicopter.Shadow.GetComponent<exSprite>().color = new Color(1, 1, 1, delayCoefficient * 0.3f);
        if(m_bullet != null && !BombLaunched)
        {
            var shadow = m_bullet.transform.Find("Shadow");
            shadow.GetComponent<exSprite>().color = new Color(1, 1, 1, delayCoefficient * 0.3f);
        }
        // Recentres the circle on the current position every step, so the turn drifts along with
        // the helicopter.
        m_turningState.CenterPosition = Position;
        m_turningState.UpdateInternal(dt);
        m_flyingState.UpdateInternal(dt, false);

        UpdateMovement(dt);
    }

    /// <summary>
    /// A helicopter is ready when the wave has not started shooting, it still carries a bomb, and
    /// the leader has passed the first corner. It must also be either past the target point on the
    /// curve or within ShootDistanceMax times DistanceShoot of the target, compared squared. It
    /// also sets bomb spacing in proportion to the target distance, capped at 1. A target 27.5 m
    /// away gives 0.5.
    /// </summary>
    private bool CheckReadyStartShoot()
    {

        if (!Ruche.StartShoot && !BombLaunched
        && Ruche.FirstHelicopter.CurvePercent > Ruche.PercentFirstCorner
        && (CurvePercent > Ruche.PercentTargetPlayerOnCurve
        || (Ruche.GetTargetPosition() - Position).sqrMagnitude < m_helicopter.ShootDistanceMax * m_helicopter.ShootDistanceMax * m_helicopter.DistanceShoot * m_helicopter.DistanceShoot))
        {
            float distanceToTargetInMeter = (Ruche.GetTargetPosition() - Ruche.Position).magnitude;
            Ruche.SpaceBetweenHelicoptersCoefficient = Mathf.Min(1, distanceToTargetInMeter / 55.0f);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true once the bomb is gone and the helicopter is past PercentReload. It resets
    /// CurvePercent so the next lap starts from 0.
    /// </summary>
    private bool UpdateAttacking(float dt)
    {
        if (CheckReadyStartShoot())
        {
            Ruche.StartShoot = true;
        }

        if (Ruche.StartShoot && !BombLaunched)
        {
            if (!m_waitingToLaunch)
            {
                // Example: a spacing of 3, ID 2 and a coefficient of 0.5 give 6 units of travel
                // before the drop. ID 0 gets 0, and because the check below is strictly less than
                // 0 it still has to move first.
                m_launchingBombDistance = m_helicopter.DistanceBetweenHelicopters * HelicopterID * 2 * Ruche.SpaceBetweenHelicoptersCoefficient;
                ChangeSpeed(m_helicopter.BeforeShootingSpeed, dt);
                m_waitingToLaunch = true;
                m_waitingForSpeed = true;
            }
            else if (m_launchingBombDistance < 0)
            {
                // Random offset inside a rectangle of plus or minus width by plus or minus height,
                // turned 45 degrees by s_semiLeft.
                Vector3 randomShoot = new Vector3(LSRandom.Range(-m_helicopter.RandomShootAreaWidth, m_helicopter.RandomShootAreaWidth),
                0, LSRandom.Range(-m_helicopter.RandomShootAreaHeight, m_helicopter.RandomShootAreaHeight));

                randomShoot = s_semiLeft * randomShoot;

                LaunchBomb(randomShoot);

                m_waitingToLaunch = false;
                // The two branches exclude each other, so a lone helicopter that is both first and
                // last only clears StartShoot.
                if (IsLast)
                    Ruche.StartShoot = false;
                else if (IsFirst)
                    Ruche.EndAttacking();
            }
        }


        // Restores the normal move speed once the wave has stopped shooting.
        if (m_waitingForSpeed && !Ruche.StartShoot)
        {
            ChangeSpeed(GetBattleStats(CorePlayStatsAttributeType.MoveSpeed), dt);
            m_waitingForSpeed = false;
        }

        if (BombLaunched && CurvePercent > m_helicopter.PercentReload)
        {
            CurvePercent = 0;
            return true;
        }

        return false;
    }

    /// <summary>
    /// The leader aims at the curve. A follower aims at its Parent and picks a speed band by
    /// squared distance. For example, with a spacing of 4 (16 squared) it speeds up past about 5.66
    /// units, crawls under about 0.35 and slows under about 2.83. The last two bands pass fixed
    /// Lerp factors of 0.1 and 0.2 in place of dt.
    /// </summary>
    private void UpdateCurve(float dt)
    {
        if (IsFirst)
        {
            Destination = Ruche.GetCurvePosition(this, 0.0f);
        }
        else
        {
            var dist = (Position - Parent.Position).sqrMagnitude;
            Destination = Parent.Position;
            if (dist > DistanceBetweenHelicoptersSqr * 2)
            {
                ChangeSpeed(Parent.FlyingSpeed * 1.2f, dt);
            }
            else if (dist < ProximityThresholdSqr / 2)
            {
                ChangeSpeed(Parent.FlyingSpeed * 0.3f, 0.1f);
            }
            else if (dist < DistanceBetweenHelicoptersSqr * 0.5f)
            {
                ChangeSpeed(Parent.FlyingSpeed * 0.8f, 0.2f);
            }
            else
            {
                ChangeSpeed(Parent.FlyingSpeed, dt);
            }
        }
    }

    /// <summary>
    /// Blends the new heading with the previous one and flattens it. A higher SmoothCoefficient
    /// keeps more of the old heading. The step length is the MoveSpeed stat times dt times
    /// FlyingSpeed. Returns true only for a normal step; in the other cases the leader advances the
    /// curve instead.
    /// </summary>
    public bool UpdateMovement(float dt)
    {
        m_direction = Vector3.Lerp(Destination - Position, m_direction, dt * m_helicopter.SmoothCoefficient);
        m_direction.y = 0;

        if (m_direction.sqrMagnitude < 0.05f)
        {
            if (IsFirst)
                Ruche.IncrementCurvePercent(this);
            return false;
        }

        Vector3 movement = Destination - Position;
        float distance = movement.magnitude;
        float amount = GetBattleStats(CorePlayStatsAttributeType.MoveSpeed) * dt * FlyingSpeed;
        if (amount <= distance)
        {
            UpdateTexture();
            Vector3 lastPosition = Position;
            Vector3 normalizedDirection = m_direction.normalized;
            // Y is forced to 0. Visible height comes from the flying objects' local position.
            Position = new Vector3(Position.x + amount * normalizedDirection.x,
            0, Position.z + amount * normalizedDirection.z);
            if (Ruche.StartShoot)
                m_launchingBombDistance -= (lastPosition - Position).magnitude;
            return true;
        }
        if (IsFirst)
            Ruche.IncrementCurvePercent(this);
        // Overshoot case: the step uses the raw, unnormalized direction instead of the normalized
        // one.
        Position = new Vector3(Position.x + amount * m_direction.x,
        0, Position.z + amount * m_direction.z);
        return false;
    }

    private exSprite m_bombShadowSprite;

    /// <summary>
    /// Spawns a shell from the pool and places it on the shell anchor, then detaches it so
    /// RenderStateUpdate can move it. OwnerSquad is set before Initial. The helicopter's shadow is
    /// hidden and the bomb's shadow starts invisible with its fade timer set.
    /// </summary>
    public void GetBomb(float dt)
    {
        m_flyingState.ResetRotation(false);
        BombLaunched = false;
        m_helicopter.Shadow.SetActive(false);
        ChangeSpeed(m_helicopter.FlyingSpeedLoaded, dt);
        m_bullet = PoolManager.Spawn(Resources.Load("Soldiers/HeliShell") as GameObject);
        m_bullet.transform.parent = m_shellParent;
        m_bullet.transform.localPosition = Vector3.zero;
        m_bullet.transform.parent = null;
        m_shell = m_bullet.GetComponent<ShellFieldBehavior>();
        m_shell.OwnerSquad = Ruche.Squad;
        m_shell.Initial(this);

        m_bombGotTimer = HideBombShadowDuration;
        m_bombShadowSprite = m_shell.Shadow.GetComponent<exSprite>();
        m_bombShadowSprite.color = new Color(1, 1, 1, 0);
    }

    /// <summary>
    /// Aims ahead of the helicopter along m_direction plus the random offset, so the lead grows
    /// with the direction's length. The leader also stores the aim offset on the Ruche. The ground
    /// shadow comes back now that no bomb is carried.
    /// </summary>
    public void LaunchBomb(Vector3 randomShoot)
    {
        m_flyingState.ChangeSide = 1;
        BombLaunched = true;

        AudioController.Play("Fight_Veh_Hive_Bomb_Drop_Rnd");

        m_shell.Bullet.DamageRange = m_helicopter.DamagingAreaRadius;
        m_bullet.transform.parent = null;
        m_helicopter.Shadow.SetActive(true);
        Vector3 shootDirection;
        if(IsFirst)
        {
            shootDirection = Position + randomShoot + m_direction * m_helicopter.DistanceShootInDirection;
            Ruche.ShootDirection = shootDirection - Position;
        }
        else
        {
            shootDirection = Position + randomShoot + m_direction * m_helicopter.DistanceShootInDirection;
        }
        m_shell.EnableFall(shootDirection, m_helicopter.BombAnimationDuration, m_helicopter);
    }

    public override void Stop()
    {

    }

    /// <summary>
    /// Setting Destination to the same point leaves a near-zero heading, so no movement happens
    /// until UpdateCurve assigns a target.
    /// </summary>
    public override void InitializePosition(Vector3 position)
    {
        this.GameObject.transform.position = position;
        this.Position = position;
        this.Destination = position;
        this.TheoryDestination = position;
    }

    public override void Shoot()
    {

    }

    private ShellFieldBehavior m_shell;

    /// <summary>
    /// Frame = floor(real time × 20) mod frame count, so the propeller animates at 20 frames per
    /// second whatever the logic step. The sprite is only replaced when the frame changes.
    /// </summary>
    private void UpdatePropeller()
    {
        int textureIndex = (int)(Time.realtimeSinceStartup * 20) % s_propellerTextureIndexes.Count;
        
        if (textureIndex != m_propellerTextureIndex)
        {
            m_propellerSprite.SetSprite(m_visualSprite.atlas,s_propellerTextureIndexes[textureIndex]);
            m_propellerTextureIndex = textureIndex;
        }
    }

    /// <summary>
    /// Atan2(x, z) makes 0 point along +z, and the camera offset is added to that. The sprite
    /// changes only after a turn of at least 22.5 degrees. Headings fall into 45-degree bins, with
    /// mirrored frames covering the missing directions. For example, +90 degrees gives frame 8
    /// flipped and −90 degrees gives frame 8 unflipped.
    /// </summary>
    private void UpdateTexture()
    {
        Vector3 direction = (Destination - Position);
        
        float angle = Mathf.Atan2(direction.x, direction.z) + CameraRotationOffset;
        

        if (Mathf.Abs(m_lastAngle - angle) < 22.5f * Mathf.Deg2Rad)
            return;

        m_lastAngle = angle;

        int headingFrame = 1;
        bool hFlip = false;

        // Wraps angles below −π into range; m_lastAngle keeps the unwrapped value.
        if(angle < -Mathf.PI)
            angle += Mathf.PI * 2;
        if(angle >= 0)
        {
            if (angle < 22.5f * Mathf.Deg2Rad)
                headingFrame = 6;
            else if (angle < 67.5f * Mathf.Deg2Rad)
                headingFrame = 5;
            else if (angle < 112.5f * Mathf.Deg2Rad)
            {
                headingFrame = 8;
                hFlip = true;
            }  
            else if (angle < 157.5f * Mathf.Deg2Rad)
            {
                headingFrame = 1;
                hFlip = true;
            }
            else
                headingFrame = 2;
        }
        else
        {
            if (angle > -22.5f * Mathf.Deg2Rad)
                headingFrame = 6;
            else if (angle > -67.5f * Mathf.Deg2Rad)
            {
                headingFrame = 5;
                hFlip = true;
            }
                
            else if (angle > -112.5f * Mathf.Deg2Rad)
                headingFrame = 8;
            else if (angle > -157.5f * Mathf.Deg2Rad)
                headingFrame = 1;
            else
                headingFrame = 2;
        }
        

        if (m_visualSprite != null)
        {
            m_visualSprite.SetSprite(m_visualSprite.atlas, s_textureIndexes[headingFrame]);
            if(hFlip != m_visualSprite.isHFlipped)
                m_visualSprite.HFlip();
        }
    }

    /// <summary>
    /// Promotes the Son to leader with this helicopter's curve progress, or the Parent to last. It
    /// then splices the links so the Son chases the Parent and takes over this helicopter's ID.
    /// </summary>
    private void RemoveFromFamily()
    {
        Ruche.Helicopters.Remove(this);
        if (IsFirst && Son != null)
        {
            Ruche.FirstHelicopter = Son;
            Son.IsFirst = true;
            Son.CurvePercent = this.CurvePercent;
        }
        else if (IsLast && Parent != null)
        {
            Ruche.LastHelicopter = Parent;
            Parent.IsLast = true;
        }

        if (Son != null)
        {
            Son.Parent = Parent;
            Son.HelicopterID = HelicopterID;
        }

        if (Parent != null)
        {
            Parent.Son = Son;
        }
    }

    /// <summary>
    /// Unlinks the helicopter immediately so the chain reforms, but the object stays alive.
    /// Clearing m_deathInitialized makes UpdateFalling run its one-time setup.
    /// </summary>
    protected override void InternalKill()
    {
        base.InternalKill();
        EndOfLife = true;

        RemoveFromFamily();

        Units.Remove(this);

        var effect = UnityEngine.Object.Instantiate(Resources.Load("Prefab/ef_feixingbing_siwang")) as GameObject;
        effect.transform.position = FlyingObject.transform.position;

        m_state = HelicopterState.Falling;
        m_deathInitialized = false;
    }

    /// <summary>
    /// Sends the helicopter 100 units off along its heading while it stays in the chain. A heading
    /// shorter than the square root of 5 is replaced by random x and z in −1 to 0.5. The current
    /// height is saved for the jitter.
    /// </summary>
    public void SetConfusion()
    {
        EndOfLife = true;
        m_state = HelicopterState.Confusion;
        if (m_direction.sqrMagnitude < 5)
            m_direction = new Vector3(LSRandom.Range(-1f, 0.5f), 0, LSRandom.Range(-1f, 0.5f));
        FlyingSpeed = CurveSpeed;
        m_confusingPosition = m_flyingObjectsParent.transform.localPosition;
        Destination = Position + m_direction.normalized * 100;
        m_flyingState.BackToZero();
    }

    /// <summary>
    /// Destroys only a bomb still carried, since a launched shell is on its own. The squad's centre
    /// of mass is computed before removing this unit, and then the scene object is destroyed.
    /// </summary>
    private void DeadEnd()
    {
        if (m_bullet != null && !BombLaunched)
        {
            UnityEngine.GameObject.Destroy(m_bullet);
        }

        foreach (var animation in this.Animations)
        {
            animation.Dispose();
        }

        this.Animations.Clear();
        Ruche.CheckLoopSound(this);

        this.Squad.ComputeCenterOfMass();
        this.Squad.Remove(this);

        ResetColorVehicle();
        UnityEngine.GameObject.Destroy(this.GameObject);
    }

    /// <summary>
    /// Bumps the helicopter upward and adds a hit animation only when none is already running, so
    /// hits do not stack animations.
    /// </summary>
    protected override void InternalHit()
    {
        m_flyingState.UpMove(m_helicopter.LaunchingHeightGain);
        if (this.GetAnimation<UnitAnimationHit>() == null)
            Animations.Add(new UnitAnimationHit("Hit", this.GameObject));
    }
}
