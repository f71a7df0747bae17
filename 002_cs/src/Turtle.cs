/*
 * Runs one unit of a computer-controlled grid squad. DoCreate lays out the grid, splits its rows
 * into TurtleLine groups and links every unit to a shared TurtleSquad. Each frame LogicUpdate
 * fires a timed shot while the door is open, walks the waypoints that SetDestination stored, and
 * keeps a wave animation in step with the squad state; Move calls LookAt, which flags
 * UpdateTexture to pick a sprite direction. InternalHit can redirect damage to the line, and
 * DoReallyKill runs a delayed death sequence that ends in Destroy. OpenDoor must come before any
 * shot, since it resets the shot timer and lifts invulnerability.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class Turtle : Unit
{
    /// <summary>
    /// Grid step between turtles in DoCreate, also used as the bullet size in LogicUpdate; with
    /// 2.5, a row three wide sits at x = -2.5, 0 and 2.5.
    /// </summary>
    private const float SPACE = 2.5f;

    public enum AnimationState
    {
        None,
        Moving,
        Aiming,
        Shooting,
        WaitForDeath,
        Death,
        Destroyed
    }

    #region Increase performance
    /// <summary>
    /// Life value after the last InternalHit; the next hit's damage is measured as PreviousLife
    /// minus Life, so it must track Life between hits.
    /// </summary>
    public FInt PreviousLife;

    public TurtleLine Line;

    //Is on the creen
    private bool m_isOnScreen;

    /// <summary>
    /// Requested target of the last SetDestination call, compared with the next request so repeats
    /// within 0.0001 are ignored.
    /// </summary>
    private Vector3 m_oldDestination;

    #endregion

    /// <summary>
    /// Becomes Death when KillEnumerator's random delay ends and Destroyed after the death fx;
    /// LogicUpdate, IsMoving and SetDestination bail out in Death, and LogicUpdate and IsMoving
    /// also in Destroyed.
    /// </summary>
    public AnimationState State;

    /// <summary>
    /// Death effect instance, created in KillEnumerator; once it exists, SetMaterialColor and
    /// SetPaintingPercent tint its meshes too.
    /// </summary>
    private TurtleDeathFx particle;

    //Turtle projectile parameters
    private AOEBulletParameter bullet = new AOEBulletParameter();

    //The squad of this turtle
    public TurtleSquad TurtleSquad;

    private TurtleMonoBehavior m_turtleMonoBehavior;
    /// <summary>
    /// Index into m_waypoints of the corner being walked to; SetDestination resets it to 0.
    /// </summary>
    private int m_currentWaypoint;
    /// <summary>
    /// Path corners from SetDestination; set to null when the last corner is reached, on Stop or on
    /// path failure, and null means no destination.
    /// </summary>
    private Vector3[] m_waypoints;
    private bool m_hasMoved;
    private Sprite m_sprite;
    private float m_animationTimer;
    private bool m_isOpenDoor;
    private float m_deathFxTimer;
    private Color m_deathLerpedColor = Color.white;

    private Vector3 m_direction = new Vector3(1f, 0f, 1f);
    private bool m_isFollower;

    /// <summary>
    /// Facing angle in radians from LookAt, measured after a -45 degree rotation; Initialize sets
    /// it to float.MaxValue.
    /// </summary>
    private float m_lastAngle;
    /// <summary>
    /// Set by LookAt when the facing bucket changes; cleared only when UpdateTexture actually runs
    /// past its cooldown.
    /// </summary>
    private bool m_updateTexture;
    /// <summary>
    /// Cooldown in seconds before UpdateTexture may run again; set to 0.2 after each run.
    /// </summary>
    private float m_lastTextureUpdate;

    /// <summary>
    /// True once the shot for the current door opening has fired; OpenDoor resets it.
    /// </summary>
    private bool m_shooted;
    /// <summary>
    /// Seconds since the door opened or since the last shot; LogicUpdate fires once it passes 4.7.
    /// </summary>
    private float m_timerToShoot;
    /// <summary>
    /// Object spawned by OpenDoor at the muzzle point and destroyed in InternalKill.
    /// </summary>
    private GameObject m_tankLoad;
    public bool WaitLineKilled = true;

    public static Squad Create(int factionsId, Vector3 position, int upgradeIndex)
    {
        return DoCreate(factionsId, position, upgradeIndex);
    }

    /// <summary>
    /// Builds a centered grid of relative positions from upgradeIndex, creates the squad with one
    /// unit per position, groups each grid row into a TurtleLine and links every turtle to a new
    /// TurtleSquad that is registered with TurtleSquadManager.
    /// </summary>
    private static Squad DoCreate(int factionsId, Vector3 position, int upgradeIndex)
    {
        List<Vector3> positions = new List<Vector3>();
        int horizontalCount = 0;
        int verticalCount = 0;

        // upgradeIndex 1, 2 and 3 give 2x2, 3x2 and 3x3 grids; any other value leaves both counts
        // at 0, so no positions are generated.
        if (upgradeIndex == 1)
        {
            horizontalCount = 2;
            verticalCount = 2;
        }
        else if (upgradeIndex == 2)
        {
            horizontalCount = 3;
            verticalCount = 2;
        }
        else if (upgradeIndex == 3)
        {
            horizontalCount = 3;
            verticalCount = 3;
        }

        //Generate the relative position
        Vector3 gap = new Vector3((horizontalCount - 1) / 2.0f * SPACE, 0, (verticalCount - 1) / 2.0f * SPACE);
        // gap is half the grid extent, so subtracting it centers the grid on the origin: for 3x2,
        // gap is (2.5, 0, 1.25), giving x in -2.5, 0, 2.5 and z in -1.25, 1.25, added row by row.
        for (int i = 0; i < verticalCount; i++)
        {
            for (int j = 0; j < horizontalCount; j++)
            {
                Vector3 relativePosition = new Vector3(SPACE * j, 0, SPACE * i) - gap;
                positions.Add(relativePosition);
            }
        }

        // Each supported level maps to its own unit id; other levels are logged and creation
        // continues with id 0.
        int unitId = 0;
        switch (upgradeIndex)
        {
            case 1:
                unitId = 1901;
                break;
            case 2:
                unitId = 1902;
                break;
            case 3:
                unitId = 1903;
                break;
            default:
                Logger.LogError("Level " + upgradeIndex + " is not surpported!");
                break;
        }

        Squad squad = SoldiersManager.Instance.CreateASquadOfVer2(unitId, factionsId, UnitTeamType.Computer, position, positions, 0, true);
        // Squad-level shooting is turned off; the turtle shots seen here come from the door timer
        // in LogicUpdate.
        squad.DisableShoot = true;
        squad.FirstUnit.AreaToDefend = position;
        squad.AddAI("TurtleAI1", 0.2f);

        // Units are taken by a running index in the same row-major order the positions were built,
        // so grid row i becomes one TurtleLine tagged with i.
        int index = 0;
        for (int i = 0; i < verticalCount; i++)
        {
            TurtleLine line = new TurtleLine();
            for (int j = 0; j < horizontalCount; j++)
            {
                line.Add(squad.Units[index++] as Turtle, i);
            }

            line.InitializeLife();
        }

        TurtleSquad turtleSquad = squad.SquadContainer.AddComponent<TurtleSquad>();
        turtleSquad.Initialize(position, squad, positions);

        // Every unit gets the shared TurtleSquad, whose State LogicUpdate reads each frame.
        foreach (Unit unit in squad.Units)
        {
            (unit as Turtle).TurtleSquad = turtleSquad;
        }

        TurtleSquadManager.Instance.AddSquad(turtleSquad);

        return squad;
    }

    public override float Spacing
    {
        get
        {
            return 6;
        }
    }

    public override float Radius
    {
        get
        {
            return 3.0f;
        }
    }

    public override bool HasDestination
    {
        get
        {
            return (m_waypoints != null);
        }
    }

    public Sprite Sprite
    {
        get
        {
            return m_sprite;
        }
    }

    public TurtleMonoBehavior TurtleMono
    {
        get
        {
            return m_turtleMonoBehavior;
        }
    }

    public bool IsOpenDoor
    {
        get
        {
            return m_isOpenDoor;
        }

        set
        {
            m_isOpenDoor = value;
        }
    }

    public bool ForceFollower
    {
        get
        {
            return m_isFollower;
        }
        set
        {
            m_isFollower = value;
        }
    }

    /// <summary>
    /// Turtles start invulnerable and unfocusable until OpenDoor lifts both. m_turtleMonoBehavior
    /// must be fetched before SetMaterialColor, which iterates its TurtleGameObjects.
    /// </summary>
    public override void Initialize()
    {
        Animations = new List<UnitAnimation>();

        GameObject.transform.parent = Squad.SquadContainer.transform;
        m_turtleMonoBehavior = GameObject.GetComponent<TurtleMonoBehavior>();

        Invulnerable = true;
        Focusable = false;
        ShootParameter = 0;

        m_lastAngle = float.MaxValue;

        InitializeSprite();

        SetMaterialColor();
    }

    public override void InitializePosition(Vector3 position)
    {
        GameObject.transform.position = position;
        Position = position;
        Destination = position;
        TheoryDestination = position;

        m_turtleMonoBehavior = GameObject.GetComponent<TurtleMonoBehavior>();
    }

    private void InitializeSprite()
    {
        m_sprite = SoldiersManager.Instance.SpriteBatchInfos.AddSprite(UnitSizeX, UnitSizeY, "soldat_static0001_a_r", Position);
        m_sprite.Anchor = Sprite.EnumAnchor.Bottom;
        m_sprite.SetColor(new Color(0, 0, 0, 1));
        SoldiersManager.Instance.SpriteBatchInfos.SpriteBatch.UpdateBounds();

        int correction = 0;
        // Same layer formula as RenderStateUpdate: with offset (-1, 0, -1) and position (10, 0,
        // 4), (14 - 2) * 1000 + 6 gives layer -12006, so a larger x + z yields a more negative
        // layer and x - z orders turtles with equal x + z.
        this.DrawingOffset = new Vector3(-1, 0, -1);
        this.m_sprite.SetDrawLayer(-(int)(((this.Position.x + this.Position.z) + (this.DrawingOffset.x + this.DrawingOffset.z)) * 1000 + this.Position.x - this.Position.z + this.DrawingOffset.x - this.DrawingOffset.z) + correction);
    }

    /// <summary>
    /// Per-frame logic, skipped when inactive, without a GameObject, dead or destroyed; otherwise
    /// it handles the door shot, steps along the path, then keeps or removes the wave animation
    /// depending on the squad state.
    /// </summary>
    public override void LogicUpdate(bool stopMove, float dt)
    {
        if (Inactive || GameObject == null)
        {
            return;
        }

        if (State == AnimationState.Destroyed)
        {
            return;
        }

        if (State == AnimationState.Death)
        {
            return;
        }

        // While the door is open the timer counts up and one shot fires after 4.7 seconds;
        // m_shooted blocks further shots until OpenDoor resets it.
        if (IsOpenDoor)
        {
            m_timerToShoot += dt;

            if (m_shooted == false && m_timerToShoot > 4.7f)
            {
                m_shooted = true;

                AudioController.Play("Fight_Veh_Turtle_Shot");

                GenericTool.TweenScaleBumpOneY(GameObject.transform.Find("TW_Tortue").gameObject, Vector3.one, 0.2f, 5.0f, 0.9f, -1.0f);

                // The shared bullet parameters are refilled before each shot; the shot starts one
                // unit forward and 1.5 up from the turtle and travels along the model's forward
                // axis with the attack range.
                float range = GetBattleStats(CorePlayStatsAttributeType.AttackRange);
                bullet.speed = m_turtleMonoBehavior.BulletSpeed;
                bullet.lifeTime = 0f;
                bullet.radius = 2.0f;
                bullet.size = SPACE;

                ShootExplosive shootExplosive = CorePlayManager.Instance.ShootMgr.AddExplosiveShoot(bullet,
                    Position + (GameObject.transform.forward) + Vector3.up * 1.5f,
                    this, null, 0, range,
                    GameObject.transform.forward);

                shootExplosive.DisparitionDuration = 0.15f;
                
                m_timerToShoot = 0.0f;

                shootExplosive.CheckPathLifeTime(Position);
            }
        }

        {
            // Move runs every live frame, including while the door is open.
            Move(dt);
        }
        // While the squad is not destroying a line, a missing wave animation is recreated together
        // with a looping scale tween; in DestroyingLine the wave is removed instead.
        if (TurtleSquad.State != global::TurtleSquad.TurtleSquadState.DestroyingLine)
        {
            if (!Animations.Contains(GetAnimation<TurtleWaveAnimation>()))
            {
                GameObject.transform.localScale = Vector3.one * 1.3f;
                // The curve is replaced with keys 0, 1, 0, so each 0.4-second loop stretches the
                // turtle from 1.3 to 1.5 on y and back.
                TweenScale t = TweenScale.Begin(GameObject, 0.4f, new Vector3(1.3f, 1.5f, 1.3f));
                t.style = UITweener.Style.Loop;
                t.animationCurve.RemoveKey(0);
                t.animationCurve.RemoveKey(0);
                t.animationCurve.AddKey(0, 0);
                t.animationCurve.AddKey(0.5f, 1);
                t.animationCurve.AddKey(1, 0);
                t.delay = UnityEngine.Random.Range(0, 1);

                // Wave amplitudes are drawn from the ranges on TurtleMonoBehavior, giving each
                // turtle its own motion, while the phase period is shared.
                float turtleUpDown = UnityEngine.Random.Range(m_turtleMonoBehavior.TurtleUpDownMin, m_turtleMonoBehavior.TurtleUpDownMax);
                float turtleRightLeftAngleX = UnityEngine.Random.Range(m_turtleMonoBehavior.TurtleRightLeftAngleXMin, m_turtleMonoBehavior.TurtleRightLeftAngleXMax);
                float turtleRightLeftAngleY = UnityEngine.Random.Range(m_turtleMonoBehavior.TurtleRightLeftAngleYMin, m_turtleMonoBehavior.TurtleRightLeftAngleYMax);
                float turtleRightLeftAngleZ = UnityEngine.Random.Range(m_turtleMonoBehavior.TurtleRightLeftAngleZMin, m_turtleMonoBehavior.TurtleRightLeftAngleZMax);
                float turtleRightLeftPhasePeriod = m_turtleMonoBehavior.TurtleRightLeftPhasePeriod;

                Animations.Add(new TurtleWaveAnimation(turtleUpDown, turtleRightLeftAngleX,
                    turtleRightLeftAngleY, turtleRightLeftAngleZ,
                    turtleRightLeftPhasePeriod));
            }
        }
        else
        {
            StopMoveAnimation();
        }
    }

    /// <summary>
    /// Places the batched sprite slightly off the model and recomputes its draw layer every frame,
    /// after the base update.
    /// </summary>
    public override void RenderStateUpdate(float dt)
    {
        base.RenderStateUpdate(dt);

        if (Inactive || GameObject == null)
        {
            return;
        }


        int correction = 0;
        m_sprite.SetPosition(GameObject.transform.position + new Vector3(-0.25f, 0, -0.25f));
        m_sprite.SetDrawLayer(-(int)(((this.Position.x + this.Position.z) + (this.DrawingOffset.x + this.DrawingOffset.z)) * 1000 + this.Position.x - this.Position.z + this.DrawingOffset.x - this.DrawingOffset.z) + correction);
    }

    /// <summary>
    /// Unlike HasDestination, also false when inactive, dead or destroyed, or when the waypoint
    /// array is empty.
    /// </summary>
    public override bool IsMoving()
    {
        if (Inactive || GameObject == null)
        {
            return false;
        }

        if (State == AnimationState.Destroyed)
        {
            return false;
        }

        if (State == AnimationState.Death)
        {
            return false;
        }


        return (m_waypoints != null && m_waypoints.Length > 0);
    }

    /// <summary>
    /// Advances Position toward the current corner by MoveSpeed * 2 * dt on the x-z plane, forcing
    /// y to 0. With speed 6 and dt 0.5 the step is 3: a corner 10 away is approached by 3 (factor
    /// 0.3), one 2 away is reached exactly and the index moves on; after the last corner
    /// m_waypoints becomes null.
    /// </summary>
    private void Move(float dt)
    {
        if (m_waypoints != null)
        {
            // Guards an index left past the end by clearing the path.
            if (m_currentWaypoint >= m_waypoints.Length)
            {
                m_waypoints = null;
                return;
            }

            Vector3 currentWayPoint = m_waypoints[m_currentWaypoint];
            m_direction = currentWayPoint - Position;
            m_direction.y = 0;
            float directionMag = m_direction.magnitude;

            float speed = GetBattleStats(CorePlayStatsAttributeType.MoveSpeed) * 2f;

            float moveLength = speed * dt;

            CheckEnterScreen();

            // The snap branch takes over once the remaining distance fits in one step, so the
            // turtle lands on the corner instead of passing it.
            if (GenericTool.GetDistanceWithoutYSq(currentWayPoint, Position) > moveLength * moveLength)
            {
                float reductionFactor = moveLength / directionMag;
                this.Position = new Vector3(Position.x + reductionFactor * m_direction.x, 0,
                 Position.z + reductionFactor * m_direction.z);
            }
            else
            {
                this.Position = new Vector3(currentWayPoint.x, 0, currentWayPoint.z);

                m_currentWaypoint++;

                if (m_currentWaypoint >= m_waypoints.Length)
                {
                    m_waypoints = null;
                }
            }

            // Facing follows the last movement direction; the texture is refreshed only after
            // LookAt flagged a change of facing bucket.
            LookAt(m_direction);

            if (m_updateTexture)
            {
                UpdateTexture();
            }
        }
    }

    /// <summary>
    /// Plays the run loop when the turtle enters a viewport window wider than the screen (x from
    /// -0.2 up to 1, y from -0.5 up to 1.1) and stops it on leaving; m_isOnScreen makes each call
    /// act only on a transition.
    /// </summary>
    private void CheckEnterScreen()
    {
        Vector3 screenPos = Camera.main.WorldToViewportPoint(GameObject.transform.position);
        if (screenPos.x < -0.2f || screenPos.x >= 1f || screenPos.y >= 1.1f || screenPos.y < -0.5f)
        {
            if (m_isOnScreen)
            {
                AudioController.Stop("Fol_Veh_Turtle_Run01_Lp_Rnd");
                m_isOnScreen = false;
            }
        }
        else if (!m_isOnScreen)
        {
            AudioController.Play("Fol_Veh_Turtle_Run01_Lp_Rnd");
            m_isOnScreen = true;
        }
    }

    /// <summary>
    /// Resets the flag without stopping the sound, so the next CheckEnterScreen inside the window
    /// plays the loop again.
    /// </summary>
    public void OnLineDeath()
    {
        m_isOnScreen = false;
    }

    private void UpdateUnitInfos()
    {
        m_turtleMonoBehavior.InGameLife = Life.FloatValue;
        m_turtleMonoBehavior.InGameIndex = Index;
        m_turtleMonoBehavior.Focusable = Focusable;
    }

    /// <summary>
    /// Turns a direction into an angle rotated by -45 degrees and wrapped when below -180 degrees:
    /// (1, 0, 1) gives 0, (0, 0, 1) gives -45 degrees, (-1, 0, 0) gives -135 degrees.
    /// </summary>
    protected void LookAt(Vector3 direction)
    {
        float angle = Mathf.Atan2(direction.x, direction.z) - 45.0f * Mathf.Deg2Rad;

        if (angle < -180 * Mathf.Deg2Rad)
        {
            angle = angle + 2 * Mathf.PI;
        }

        // Angles are scaled and truncated into integer buckets; only a change of bucket requests a
        // texture update, so small turns keep the current frame.
        if (((int)(m_lastAngle * 2.546479f)) != ((int)(angle * 2.546479f)))
        {
            this.m_updateTexture = true;
        }

        this.m_lastAngle = angle;
    }

    /// <summary>
    /// Throttled to one run per 0.2 seconds of Time.deltaTime; while waiting, m_updateTexture stays
    /// set so a later Move retries. Non-negative angles map to directions 0 to 4 and negative ones
    /// to 0, 7, 6, 5 or 4; -45 degrees (-0.785) lands in the 7 branch.
    /// </summary>
    private void UpdateTexture()
    {
        this.m_lastTextureUpdate -= Time.deltaTime;
        if (this.m_lastTextureUpdate > 0)
        {
            return;
        }
        SoldierRender.TextureInfos td;
        td = new SoldierRender.TextureInfos();

        if (m_lastAngle >= 0)
        {
            if (m_lastAngle < 0.3926991f)
            {
                td.Direction = 0;
            }
            else if (m_lastAngle < 1.1780972f)
            {
                td.Direction = 1;
            }
            else if (m_lastAngle < 1.9634955f)
            {
                td.Direction = 2;
            }
            else if (m_lastAngle < 2.7488937f)
            {
                td.Direction = 3;
            }
            else
            {
                td.Direction = 4;
            }
        }
        else if (m_lastAngle > -0.3926991f)
        {
            td.Direction = 0;
        }
        else if (m_lastAngle > -1.1780972f)
        {
            td.Direction = 7;
        }
        else if (m_lastAngle > -1.9634955f)
        {
            td.Direction = 6;
        }
        else if (m_lastAngle > -2.7488937f)
        {
            td.Direction = 5;
        }
        else
        {
            td.Direction = 4;
        }

        if (Sprite != null)
        {
            td.Team = 1;
            if (Sprite != null)
            {
                // Directions 1, 6 and 5 reuse the textures of 7, 2 and 3 with the UV rectangle
                // mirrored. Because 1 and 6 are remapped first, the later check for 5 never sees
                // them.
                bool reversed = false;
                if (td.Direction == 1)
                {
                    td.Direction = 7;
                    reversed = true;
                }
                else if (td.Direction == 6)
                {
                    td.Direction = 2;
                    reversed = true;
                }
                if (td.Direction == 5)
                {
                    td.Direction = 3;
                    reversed = true;
                }

                // The packed team and direction value indexes SoldierRender.s_textureIndexes,
                // which gives the sprite batch element whose UVs are applied.
                int value = td.GetValue();
                int index = SoldierRender.s_textureIndexes[value];

                SpriteElement s = SoldiersManager.Instance.SpriteBatchInfos.Elements[index];
                Rect uv = s.UVs;
                if (reversed)
                {
                    // Swapping xMin and xMax flips the image left to right.
                    float temp = uv.xMin;
                    uv.xMin = uv.xMax;
                    uv.xMax = temp;
                }
                Sprite.SetUV(s, uv);
            }
        }
        m_updateTexture = false;
        m_lastTextureUpdate = 0.2f;
    }

    /// <summary>
    /// Computes a navmesh path and stores its corners for Move. Calls while dead, and repeats of
    /// the last requested target, return false without work. A complete path reported as failed
    /// becomes one straight waypoint; a normal path drops its first corner and takes its last as
    /// Destination; any other result clears the path. State becomes Moving even when false is
    /// returned.
    /// </summary>
    public override bool SetDestination(Vector3 destination)
    {
        if (State == AnimationState.Death)
        {
            return false;
        }

        if (UnityEngine.Vector3.Distance(destination, m_oldDestination) < 0.0001f)
        {
            return false;
        }

        this.TheoryDestination = destination;
        m_currentWaypoint = 0;
        bool answer = NavPathWrapper.CalculatePath(Position, destination, SoldiersManager.NavmeshPassableMask);
        // Status complete but answer false: walk straight to the requested point and report
        // success.
        if (NavPathWrapper.status == NavMeshPathStatus.PathComplete && answer == false)
        {
            answer = true;
            m_waypoints = new Vector3[1];
            m_waypoints[0] = destination;
        }
        else if (answer == true)
        {
            Vector3[] waypoints = NavPathWrapper.corners;

            // Fewer than two corners leave nothing once the first is dropped, so the call counts
            // as a failure.
            if (waypoints.Length >= 2)
            {
                m_waypoints = new Vector3[waypoints.Length - 1];
                Array.Copy(waypoints, 1, m_waypoints, 0, waypoints.Length - 1);
                destination = m_waypoints[m_waypoints.Length - 1];
            }
            else
            {
                Logger.Log("SetDestination error");
                m_waypoints = null;
                answer = false;
            }
        }
        else
        {
            Logger.Log("SetDestination error " + Position + " " + destination);
            m_waypoints = null;
        }

        // The requested target is saved for the duplicate check on the next call.
        m_oldDestination = TheoryDestination;
        Destination = destination;

        this.State = AnimationState.Moving;

        if (!m_hasMoved)
        {
            m_hasMoved = true;
        }
        return answer;
    }

    /// <summary>
    /// Clears the path, silences the run loop, resets m_isOnScreen so the loop restarts on the next
    /// move, and removes the wave animation.
    /// </summary>
    public override void Stop()
    {
        m_waypoints = null;
        AudioController.Stop("Fol_Veh_Turtle_Run01_Lp_Rnd");
        m_isOnScreen = false;
        StopMoveAnimation();
    }

    #region Animations

    /// <summary>
    /// Tints each turtle mesh, and the death fx meshes when present, with the controlled player's
    /// faction color in _MyColor and its enemy color in _TheirColor.
    /// </summary>
    protected void SetMaterialColor()
    {
        foreach (GameObject turtleGameObject in m_turtleMonoBehavior.TurtleGameObjects)
        {
            turtleGameObject.GetComponent<Renderer>().material.SetColor("_MyColor", BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId));
            turtleGameObject.GetComponent<Renderer>().material.SetColor("_TheirColor", BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId));
        }

        if (particle != null)
        {
            foreach (GameObject turtleGameObject in particle.TurtleFxGameObjects)
            {
                turtleGameObject.GetComponent<Renderer>().material.SetColor("_MyColor", BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId));
                turtleGameObject.GetComponent<Renderer>().material.SetColor("_TheirColor", BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId));
            }
        }
    }

    /// <summary>
    /// Same properties as SetMaterialColor: _MyColor receives GetColor and _TheirColor receives
    /// GetEnemyColor with alpha set to the remaining life fraction, so 30 of 120 life gives alpha
    /// 0.25.
    /// </summary>
    protected void SetPaintingPercent(float remainingLifePercent)
    {
        Color enemyColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        Color myColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        myColor.a = remainingLifePercent;

        foreach (GameObject turtleGameObject in m_turtleMonoBehavior.TurtleGameObjects)
        {
            turtleGameObject.GetComponent<Renderer>().material.SetColor("_MyColor", enemyColor);

            turtleGameObject.GetComponent<Renderer>().material.SetColor("_TheirColor", myColor);
        }

        if (particle != null)
        {
            foreach (GameObject turtleGameObject in particle.TurtleFxGameObjects)
            {
                turtleGameObject.GetComponent<Renderer>().material.SetColor("_MyColor", enemyColor);

                turtleGameObject.GetComponent<Renderer>().material.SetColor("_TheirColor", myColor);
            }
        }
    }


    /// <summary>
    /// Makes the turtle hittable and targetable, starts the door animation with a random duration,
    /// spawns the TankLoad object at the muzzle point and hands it to RepositionObject, then
    /// restarts the shot timer so LogicUpdate fires one shot 4.7 seconds later.
    /// </summary>
    public void OpenDoor()
    {
        Invulnerable = false;
        Focusable = true;
        IsOpenDoor = true;

        Animations.Add(new TurtleDoorAnimation(true, UnityEngine.Random.Range(TurtleMono.TurtleDoorAnimationOpenDurationMin, TurtleMono.TurtleDoorAnimationOpenDurationMax), TurtleMono.TurtleDoorAnimationCurve));
        AudioController.Play("Fol_Veh_Turtle_Door_Opening");

        m_tankLoad = GameObjectExtension.Instantiate(
            "TankLoad",
            Position + (GameObject.transform.forward) + Vector3.up * 1.5f,
            Quaternion.Euler(30, 45, 0));
        m_tankLoad.transform.localScale *= 1.25f;

        GameObject.GetComponent<RepositionObject>().GameObject = m_tankLoad;

        GameObject.GetComponent<RepositionObject>().Offset = Vector3.up * 1.5f;
        GameObject.GetComponent<RepositionObject>().ForwardOffset = 1f;

        // Slows the spawned object's current sprite animation to a quarter of its speed.
        m_tankLoad.GetComponent<exSpriteAnimation>().GetCurrentAnimation().speed = 0.25f;

        m_shooted = false;
        m_timerToShoot = 0;
    }

    /// <summary>
    /// Reverses OpenDoor's flags and plays the closing animation; LogicUpdate stops counting the
    /// shot timer while the door is closed.
    /// </summary>
    internal void CloseDoor()
    {
        IsOpenDoor = false;
        Invulnerable = true;
        Focusable = false;
        Animations.Add(new TurtleDoorAnimation(false, TurtleMono.TurtleDoorAnimationCloseDuration, null));
        AudioController.Play("Fol_Veh_Turtle_Door_Closing");
        
    }

    public void StopMoveAnimation()
    {
        TurtleWaveAnimation wave = GetAnimation<TurtleWaveAnimation>();
        if (wave != null)
        {
            Animations.Remove(wave);
        }
    }

    /// <summary>
    /// One-shot tween, unlike the looping wave: starting from 1.3, after 0.25 seconds y rises to
    /// about 1.74, dips to 1.66, reaches 1.7 at half time and returns to 1.3.
    /// </summary>
    public void SurpriseAnimation()
    {
        GameObject.transform.localScale = Vector3.one * 1.3f;
        TweenScale t = TweenScale.Begin(GameObject, 0.3f, new Vector3(1.3f, 1.7f, 1.3f));
        t.delay = 0.25f;
        t.animationCurve.RemoveKey(0);
        t.animationCurve.RemoveKey(0);
        t.animationCurve.AddKey(0, 0);
        t.animationCurve.AddKey(0.3f, 1.1f);
        t.animationCurve.AddKey(0.4f, 0.9f);
        t.animationCurve.AddKey(0.5f, 1f);
        t.animationCurve.AddKey(1, 0);
    }

    #endregion

    //Methods increase performance
    #region 

    protected override void InternalHit()
    {
        // When the line does not apply damages itself, the hit is undone on this turtle and passed
        // to its line: PreviousLife 100 and Life 80 give realDamage 20, Life goes back to 100 and
        // Line.Hit receives 20.
        if (!Line.ApplyDamages)
        {
            FInt realDamage = this.PreviousLife - this.Life;
            this.Life += realDamage;
            Line.Hit(realDamage);
        }
        else
        {
            // Once life is below zero nothing is repainted and PreviousLife is left unchanged.
            if (Life < 0)
            {
                return;
            }

            if (GetAnimation<UnitAnimationHit>() == null)
            {
                Animations.Add(new UnitAnimationHit("Hit", GameObject));
            }

            // Repaints with the remaining life fraction, for example 40 of 160 gives 0.25.
            float percent = (Life / InitialLife).FloatValue;
            SetPaintingPercent(percent);
        }


        // Recorded after every handled hit so the next delta starts from the current life.
        PreviousLife = Life;
    }

    #endregion

    /// <summary>
    /// Destroys the spawned TankLoad when present and makes the turtle untargetable; the visible
    /// death runs later through DoReallyKill.
    /// </summary>
    protected override void InternalKill()
    {
        if(m_tankLoad)
            UnityEngine.Object.Destroy(m_tankLoad);

        Focusable = false;
    }

    /// <summary>
    /// Starts the death sequence as a coroutine unless State is already Death.
    /// </summary>
    public void DoReallyKill()
    {
        if (State == AnimationState.Death)
        {
            return;
        }

        Framework.GameKernel.StartMonoCoroutine(KillEnumerator());
    }

    /// <summary>
    /// Waits a random 0 to 0.7 seconds, spreading the deaths of several turtles over time, enters
    /// Death, swaps the model for the death fx, then after 0.3 more seconds enters Destroyed, sends
    /// dead energy, removes the sprite and destroys the unit.
    /// </summary>
    System.Collections.IEnumerator KillEnumerator()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 0.7f));
        State = AnimationState.Death;
        Animations.Remove(GetAnimation<TurtleWaveAnimation>());
        m_deathLerpedColor = Color.Lerp(Color.white, Color.black, m_deathFxTimer);

        if (particle != null)
        {
            foreach (GameObject turtleGameObject in particle.TurtleFxGameObjects)
            {
                turtleGameObject.GetComponent<Renderer>().material.SetColor("_AddColor", m_deathLerpedColor);
            }

            //While the time of flashing has not passed, we make the flashing before everything is totally destroyed
            if (m_deathFxTimer < 1f)
            {
                m_deathFxTimer += Time.deltaTime / m_turtleMonoBehavior.TurtleDeathFlashDuration;
            }
        }

        if (m_animationTimer >= 0 && m_animationTimer - Time.deltaTime < 0 && TeamType != UnitTeamType.Manual)
        {
            AudioController.Play("Gui_Npc_Death_Rnd");

        }

        // Disposes and clears every running animation before adding the death wave, so wave, hit
        // and door animations all stop.
        this.InternalKillSoldier();

        // The turtle meshes are hidden and replaced by the instantiated death fx, which is then
        // colored with the same life fraction as the hull.
        foreach (GameObject turtleGameObject in m_turtleMonoBehavior.TurtleGameObjects)
        {
            turtleGameObject.SetActive(false);
        }

        m_deathLerpedColor = Color.white;
        particle = (TurtleDeathFx)GameObject.Instantiate(m_turtleMonoBehavior.TurtleDeathFxGameObject, GameObject.transform.position, GameObject.transform.rotation);


        if (particle != null)
        {
            particle.gameObject.SetActive(true);
            particle.TurtleDeathFxGameObject.Play();

            SetMaterialColor();
            float percent = (Life / InitialLife).FloatValue;
            SetPaintingPercent(percent);
        }

        AudioController.Play("Fol_Veh_Turtle_Door_Death_Rnd");
        yield return new WaitForSeconds(0.3f);
        State = AnimationState.Destroyed;

        SendDeadEnergy();
        m_sprite.manager.RemoveSprite(m_sprite);

        this.Destroy();
    }

    /// <summary>
    /// Sets m_animationTimer to -KillTimer, replaces all animations with a delayed death wave, and
    /// spawns a DeadRed splash tinted with the enemy color and no grey.
    /// </summary>
    private void InternalKillSoldier()
    {
        m_animationTimer = -KillTimer;

        foreach (UnitAnimation unitAnim in Animations)
        {
            unitAnim.Dispose();
        }

        Animations.Clear();

        UnitAnimationWave waveAnim = new UnitAnimationWave("death", 0.3f, 0.8f, 10f, 0, 1);
        waveAnim.WaitOffset = KillTimer;
        UnitAnimationFade fadeAnim = new UnitAnimationFade("death", 0.3f, 3f, TeamType != UnitTeamType.Manual,
            BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId), "DeadRed");
        fadeAnim.WaitOffset = KillTimer;

        Animations.Add(waveAnim);

        GameObject go = PoolManager.Spawn("DeadRed", GameObject.transform.position, Quaternion.Euler(30, 45, 0));
        Color myColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);

        float greyPercent = 0;
        go.GetComponent<DeadSplash>().Initialize(myColor, greyPercent);

        go.GetComponent<exSprite>().color = Color.white;
    }

    private void KillTurtleSoldier()
    {
    }
}
