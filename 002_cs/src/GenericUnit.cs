/*
 * Drives a vehicle-style unit that is created as a single-unit squad, moves in a straight line
 * toward a navmesh corner, manages its sounds and plays a scripted death. GenericUnitMonoBehavior
 * creates the instance and calls SetGameObject, and Initialize then reads its configuration from
 * that component; Spacing, Radius and AnimationRootName depend on that component having been set.
 * Each LogicUpdate refreshes on-screen sound muting, animations, the Timers values and movement,
 * and IsMoving reports the last movement result. Sounds registered by StartEventFeedback are
 * shared with MuteSounds and StopEventFeedback through m_RunningSounds. InternalKill starts the
 * DeadAnimation coroutine, which for VAN units can also deal area damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GenericUnit : Unit
{
    public string State = "None";

    /// <summary>
    /// Squared distance: the unit counts as arrived once it is within 0.5 units of Destination on
    /// the XZ plane.
    /// </summary>
    public const float ProximityThresholdSqr = 0.25f;
    public Dictionary<string, Transform> ReferencePositions = new Dictionary<string, Transform>();
    public List<Renderer> Renderers;
    public List<string> RepetitiveIndexes = new List<string>();
    public List<string> RepetitiveIndexesNotSelected = new List<string>();
    public Vector3 WantedDestination;
    public Vector3 Direction;
    public Vector3 InitialPosition;
    public Vector3 TargetPoint;
    public float Speed = 1;
    public int Level;
    public List<string> LoopingSounds = new List<string>();
    /// <summary>
    /// Each value grows by the tick's dt in LogicUpdate, so an entry acts as a timer counting
    /// elapsed seconds from when it was added.
    /// </summary>
    public Dictionary<string,float> Timers;
    public bool OnScreen;
    
    private GenericUnitMonoBehavior m_monoBehaviour;
    private Vector3[] m_waypoints;
    private bool m_deceleratingSoundPlayed;
    /// <summary>
    /// Keyed by audioID, and each entry keeps the volume to restore after the sound has been muted
    /// off screen.
    /// </summary>
    private Dictionary<string, RunningSound> m_RunningSounds = new Dictionary<string, RunningSound>();
    /// <summary>
    /// This starts at 0, so the first UpdateScreenSound call goes below zero and runs the viewport
    /// check at once.
    /// </summary>
    private float m_updateScreenTimer;
    private bool m_isMoving = false;

    #region Property
    public string AnimationRootName
    {
        get
        {
            return m_monoBehaviour.InitializationChildName;
        }
    }
    #endregion

    public static Squad Create(int factionsId, cs.EnmCorpsType corpsType, int upgradeIndex, Vector3 position)
    {
        return DoCreate(factionsId,corpsType,upgradeIndex, position);
    }

    /// <summary>
    /// ROTOTANK maps upgrade levels 1-3 to soldier ids 2001-2003 and VAN maps them to 2101-2103.
    /// Any other level is only logged and continues with soldierId 0, while any other corps type
    /// returns null.
    /// </summary>
    private static Squad DoCreate(int factionsId, cs.EnmCorpsType corpsType, int upgradeIndex, Vector3 position)
    {
        int soldierId = 0;
        if (corpsType == cs.EnmCorpsType.ROTOTANK)
        {
            switch (upgradeIndex)
            {
                case 1:
                    soldierId = 2001;
                    break;
                case 2:
                    soldierId = 2002;
                    break;
                case 3:
                    soldierId = 2003;
                    break;
                default:
                    Logger.LogError("Level "+upgradeIndex+" is not surpported!");
                    break;
            }
        }
        else if(corpsType == cs.EnmCorpsType.VAN)
        {
            switch (upgradeIndex)
            {
                case 1:
                    soldierId = 2101;
                    break;
                case 2:
                    soldierId = 2102;
                    break;
                case 3:
                    soldierId = 2103;
                    break;
                default:
                    Logger.LogError("Level " + upgradeIndex + " is not surpported!");
                    break;
            }
        }
        else
        {
            Logger.LogError(corpsType + " is not handled");
            return null;
        }

        var squad = SoldiersManager.Instance.CreateASquadOfVer2(soldierId, factionsId, UnitTeamType.Computer, position, null, 0, false, string.Empty, true, true, true);
        // The squad is built for the computer team, cannot shoot, and defends its spawn point; the
        // first unit also stores its spawn position and upgrade level.
        squad.DisableShoot = true;
        squad.FirstUnit.AreaToDefend = position;
        (squad.FirstUnit as GenericUnit).InitialPosition = position;
        (squad.FirstUnit as GenericUnit).Level = upgradeIndex;
        
        for (var i = 0; i < squad.Units.Count; i++ )
        {
            squad.Units[i].InitializePosition(position);
        }
        return squad;
    }

    /// <summary>
    /// The lookup falls back from TargetCanon_column_line to TargetCanon_column to TargetCanon, and
    /// column -1 starts directly with TargetCanon. If none of these exists, go stays null and
    /// reading go.transform throws.
    /// </summary>
    public void SetTarget(int column, int line)
    {
        GameObject go = null;
        if (column == -1)
        {
            go = GameObject.Find("TargetCanon");
        }
        else
        {
            go = GameObject.Find("TargetCanon_" + column + "_" + line);
        }

        if (go == null)
        {
            go = GameObject.Find("TargetCanon_" + column);
        }

        if (go == null)
        {
            Logger.LogError("can't find TargetCanon_" + column + "_" + line);
            go = GameObject.Find("TargetCanon");
        }

        var tempTrans = go.transform;
        // The rotation uses the full 3D vector to the target, so any height difference also tilts
        // the unit.
        GameObject.transform.rotation = Quaternion.LookRotation(tempTrans.position - Position, Vector3.up);
    }
    
    public override float Spacing
    {
        get
        {
            return m_monoBehaviour.Spacing;
        }
    }

    public override float Radius
    {
        get
        {
            return m_monoBehaviour.Radius;
        }
    }

    public override bool HasDestination
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Position, Destination and TheoryDestination are all set to the same point, so UpdateMovement
    /// sees zero distance and does not move the unit.
    /// </summary>
    public override void InitializePosition(Vector3 position)
    {
        GameObject.transform.position = position;
        Position = position;
        Destination = position;
        TheoryDestination = position;
    }

    public void SetGameObject(GameObject gameObject)
    {
        GameObject = gameObject;
    }

    /// <summary>
    /// This reads the GenericUnitMonoBehavior from GameObject, so SetGameObject must have been
    /// called first.
    /// </summary>
    public override void Initialize()
    {
        m_monoBehaviour = GameObject.GetComponent<GenericUnitMonoBehavior>();
        Timers = new Dictionary<string, float>();
        // The AI is registered with an interval of 16/1000 = 0.016 seconds.
        Squad.AddAI(m_monoBehaviour.AIName, 16.0f / 1000.0f);
        
        foreach (var referenceNodeName in m_monoBehaviour.ReferencableObjects)
        {
            // Child transforms are found by name; any name containing "Shadow" also gets a
            // ShadowBehavior attached.
            ReferencePositions[referenceNodeName] = GameObject.transform.FindInChildren(referenceNodeName);
            if (referenceNodeName.Contains("Shadow"))
            {
                ReferencePositions[referenceNodeName].gameObject.AddComponent<ShadowBehavior>();
            }
        }
        
        Renderers = new List<Renderer>();
        foreach (var name in m_monoBehaviour.ReferencableRenderers)
        {
            var renderer = GameObject.transform.FindInChildren(name).GetComponent<Renderer>();
            Renderers.Add(renderer);
            // Each listed renderer receives both faction colors for the controlled player, and
            // UpdateLifeColor later changes the alpha of _TheirColor.
            renderer.material.SetColor("_TheirColor", BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId));
            renderer.material.SetColor("_MyColor", BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId));
        }

        LoopingSounds = new List<string>(m_monoBehaviour.AllLoppingSounds);

        if (m_monoBehaviour.PlayInitializationAnimationName && !string.IsNullOrEmpty(m_monoBehaviour.InitializationAnimationName))
        {
            UnitEventsManager.Instance.CallEvent(m_monoBehaviour.InitializationAnimationName, GameObject, m_monoBehaviour.InitializationChildName,this);
        }

        CylinderSize = (FInt)m_monoBehaviour.Cylinder;
    }
    
    protected override void InternalHit()
    {
        UpdateLifeColor();
        // A hit animation is only added when none is present, so rapid hits do not stack
        // animations.
        if (GetAnimation<UnitAnimationHit>() == null)
        {
            Animations.Add(new UnitAnimationHit("Hit", GameObject));
        }
        base.InternalHit();
    }

    public override void StartEventFeedback(UnitEvent unitEvent)
    {
        // Only the first sound for a given audioID is kept, and its volume at this moment is
        // stored as the volume to restore after an unmute.
        if (unitEvent == null) return;

        for (int i = 0; i < unitEvent.Sounds.Count; i++ )
        {
            var sound = unitEvent.Sounds[i];

            if (sound == null) continue;

            if (!m_RunningSounds.ContainsKey(sound.audioID))
            {
                RunningSound runningSound = new RunningSound();
                runningSound.Item = sound;
                runningSound.RestoredVolume = sound.volume;
                m_RunningSounds.Add(sound.audioID,runningSound);
            }
        }
    }

    public override void StopEventFeedback(UnitEvent unitevent)
    {
        for (int i = 0; i < unitevent.SoundsName.Count; i++)
        {
            var soundName = unitevent.SoundsName[i];

            RunningSound sound;
            // Entries are keyed by audioID, so a name in SoundsName only stops a sound when it
            // equals that id.
            if(m_RunningSounds.TryGetValue(soundName,out sound))
            {
                sound.Item.Stop();
                m_RunningSounds.Remove(soundName);
            }
        }
    }

    protected override void InternalKill()
    {
        // The AI tree is cleared and events and loops are stopped before the coroutine starts. The
        // coroutine runs on the MonoBehaviour because GenericUnit cannot host one itself.
        Squad.AITree = null;
        UnitEventsManager.Instance.HardStopEvent(GameObject);
        StopAllLoopingSounds();
        ResetColorVehicle();
        m_monoBehaviour.StartCoroutine(DeadAnimation());

        base.InternalKill();
    }

    private void TryDoRangeAttackWhenDead()
    {
        var techId = 13120404;

        CorePlayPlayerTag playerTag = GetPlayerTag();
        var techLevel = BattleDataCenter.Instance.GetTechLevel(techId, playerTag);

        float attackValue = 0f;
        // The stats log is written whether or not the tech is unlocked, and the logged attack
        // value is still 0 at this point.
        BattleInfoLogger.LogCustomBattleTechStatsInfo(this.PartBattleUnitInfo.UnitSubType, CorePlayStatsAttributeType.SkillUnlock, this.UnitState, techLevel > 0, attackValue, techId, "死亡引爆");

        if (techLevel <= 0)
        {
            return;
        }

        var baseTT = ResBinData.Instance.GetBaseTTByIdAndLv(techId, techLevel);
        attackValue = baseTT.attri_realnum;
        var attackRange = 15;
        // A radius of 15 gives a squared radius of 225, which is compared against squared
        // distances so no square root is needed.
        var attackRangeInSqr = attackRange * attackRange;

        var squads = SoldiersManager.Instance.Squads;
        for (var i = 0; i < squads.Count; i++)
        {
            var squad = squads[i];

            if (squad.FactionsId == Squad.FactionsId) continue;

            // Units are walked backwards, which keeps the loop valid if a unit is removed from
            // squad.Units while damage is applied.
            for (var j = squad.Units.Count - 1; j >= 0; j--)
            {
                var unit = squad.Units[j];
                if (!unit.Focusable) continue;
                if ((unit.Position - Position).sqrMagnitude <= attackRangeInSqr)
                {
                    BattleCalculator.DoDamage((FInt)attackValue, unit.GetBattleStatsFInt(CorePlayStatsAttributeType.Defence, 0), this, unit, AttackerStamp.Normal, false);
                }
            }
        }
    }

    public void StopAllLoopingSounds()
    {
        for (var i = 0; i < LoopingSounds.Count; i++)
        {
            AudioController.Stop(LoopingSounds[i]);
        }
    }

    public override bool IsMoving()
    {
        return m_isMoving;
    }

    private IEnumerator DeadAnimation()
    {
        // The center of mass is computed while this unit is still in the squad, and only after
        // that is the unit removed from it.
        Squad.ComputeCenterOfMass();
        Squad.Remove(this);
        if (!string.IsNullOrEmpty(m_monoBehaviour.DeadAnimationName))
        {
            UnitEventsManager.Instance.CallEvent(m_monoBehaviour.DeadAnimationName, GameObject, m_monoBehaviour.InitializationChildName,this);
        }
        Transform xMin = null;
        var xMinValue = float.PositiveInfinity;

        Transform xMax = null;
        var xMaxValue = float.NegativeInfinity;
        
        Transform xzMax = null;
        var xzMaxValue = float.NegativeInfinity;

        // The extremes are measured after a 1.35 second delay, so they use the reference positions
        // as the death event has moved them by then.
        yield return new WaitForSeconds(1.35f);
        
        foreach (var t in ReferencePositions.Values)
        {
            
            // Because of the else-if, a transform that sets a new minimum is not checked for the
            // maximum in the same step. With a single reference position, xMax stays null and
            // ShowSmoke skips that smoke.
            if (t.position.x < xMinValue)
            {
                xMinValue = t.position.x;
                xMin = t;
            }
            else if (t.position.x > xMaxValue)
            {
                xMaxValue = t.position.x;
                xMax = t;
            }
            
            if (t.position.x + t.position.z > xzMaxValue)
            {
                xzMaxValue = t.position.x + t.position.z;
                xzMax = t;
            }

        }
        
        // The three smokes appear 0.12 seconds apart: at the max-x point mirrored with -0.8
        // x-scale, at the max x+z point without the offset, and at the min-x point.
        var smoke1 =ShowSmoke(xMax, -0.8f);
        yield return new WaitForSeconds(0.120f);
        
        var smoke2 =ShowSmoke(xzMax, 1.15f, false);
        yield return new WaitForSeconds(0.120f);

        var smoke3 =ShowSmoke(xMin);
        
        if (PartBattleUnitInfo.UnitSubType == cs.EnmCorpsType.VAN)
        {
            // Only VAN units spawn the explosion effects as children of the real model, play its
            // animation, apply the death blast and destroy the smokes. Other types only wait 3
            // more seconds.
            var go = m_monoBehaviour.RealUnitObject;
            var effect1 = Object.Instantiate( Resources.Load("chelun"), Position, Quaternion.identity) as GameObject;
            effect1.name = "chelun";
            var effect2 = Object.Instantiate(Resources.Load("ef_TW_Transport_baozha"), Position, Quaternion.identity) as GameObject;
            effect2.name = "ef_TW_Transport_baozha";
            effect1.transform.SetParent(go.transform);
            effect2.transform.SetParent(go.transform);

            go.GetComponent<Animation>().Play("tw_transporta");

            TryDoRangeAttackWhenDead();

            Object.Destroy(smoke1);
            Object.Destroy(smoke2);
            Object.Destroy(smoke3);
        }
        else
        {
            yield return new WaitForSeconds(3);
        }  
    }

    private static Vector3 s_smokeOffset = new Vector3(-1.6f, 0.7f, -1.7f);

    private GameObject ShowSmoke(Transform parent, float scaleX = 1, bool addOffset = true)
    {
        if (parent == null)
        {
            return null;
        }

        var go = GameObjectExtension.Instantiate("Feedbacks/Smoke", Vector3.zero, Quaternion.identity);
        // With the offset, the smoke sits at parent + (-1.6, 0.7, -1.7); without it, the smoke
        // sits 0.5 units above the parent.
        go.transform.position = addOffset? parent.position + s_smokeOffset : parent.position + Vector3.up * 0.5f;
        go.transform.GetChild(0).localScale = new Vector3(scaleX, 1, 1);
        // The zero-duration tween sets the scale to zero at once, and the second tween then grows
        // it to one over 2 seconds.
        TweenScale.Begin(go, 0, Vector3.zero);
        var tween = TweenScale.Begin(go, 2, Vector3.one);
        // The first two curve keys are removed and replaced with (0,0), (0.1,0.3) and (1,1), so
        // the smoke reaches 30% size after 0.2 seconds and then grows slowly to full size.
        tween.animationCurve.RemoveKey(0);
        tween.animationCurve.RemoveKey(0);
        tween.animationCurve.AddKey(0, 0);
        tween.animationCurve.AddKey(0.1f, 0.3f);
        tween.animationCurve.AddKey(1, 1);
        return go;
    }

    private void UpdateLifeColor()
    {
        // The alpha is the remaining life fraction; for example, 30 life out of 120 gives an alpha
        // of 0.25 on _TheirColor.
        var alpha = (Life / InitialLife).FloatValue;
        var color = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        color.a = alpha;
        foreach (var renderer in Renderers)
        {
            //Material _TheirColor
            renderer.material.SetColor("_TheirColor", color);
        }
    }
    
    public override void LogicUpdate(bool stopMove, float dt)
    {
        UpdateScreenSound();
        UpdateAnimations();

        // The loop enumerates a copy so that Timers can be written inside it without changing the
        // collection being enumerated.
        Dictionary<string, float> keyValues = new Dictionary<string, float>(Timers);

        foreach (KeyValuePair<string, float> pair in keyValues)
        {
            var value = pair.Value + dt;
            Timers[pair.Key] = value;
        }

        m_isMoving = UpdateMovement(dt);
    }

    private void UpdateScreenSound()
    {
        // This counts down with Time.deltaTime, not with the dt passed to LogicUpdate.
        m_updateScreenTimer -= Time.deltaTime; 

        if (m_updateScreenTimer < 0)
        {
            var vp = Camera.main.WorldToViewportPoint(Position);
            const float limit = 0.05f;
            // The viewport test allows a 0.05 margin on three sides and a 0.15 margin below the
            // bottom edge; sounds are muted or unmuted only when OnScreen changes.
            if (vp.x > -limit && vp.x < 1 + limit && vp.y < 1 + limit && vp.y > -limit*3) // Derriere
            {
                if (!OnScreen)
                {
                    OnScreen = true;
                    MuteSounds(false);
                }
            }
            else if (OnScreen)
            {
                OnScreen = false;
                MuteSounds(true);
            }

            // The next check comes after 0.01*(1 + vp.x % 2) seconds; for vp.x=0.5 that is 0.015
            // seconds, and a negative vp.x gives a shorter delay.
            m_updateScreenTimer = 0.01f * (1f + vp.x % 2);
        }
    }

    private void MuteSounds(bool mute)
    {
        foreach (var sound in m_RunningSounds.Values)
        {
            sound.Item.volume = mute ? 0f : sound.RestoredVolume;
        }
    }

    public override bool SetDestination(Vector3 destination)
    {
        WantedDestination = destination;
        // On success, the corners after the start point are stored in m_waypoints and Destination
        // becomes the first of them. A path with fewer than two corners is reported as not found.
        var found = NavPathWrapper.CalculatePath(Position, destination, SoldiersManager.NavmeshPassableMask);
        TheoryDestination = destination;

        if (found)
        {
            var points = NavPathWrapper.corners;

            if (points.Length >= 2)
            {
                m_waypoints = new Vector3[points.Length - 1];
                System.Array.Copy(points, 1, m_waypoints, 0, points.Length - 1);
                destination = m_waypoints[0];
            }
            else
            {
                m_waypoints = null;
                found = false;
            }

        }
        else
            m_waypoints = null;

        // If no path is found, Destination is the raw requested point, so UpdateMovement still
        // moves straight toward it.
        Destination = destination;
        return found;
    }
    
    public bool UpdateMovement(float dt)
    {
        Direction = Destination - Position;
        Direction.y = 0;
        var distanceSqr = Direction.sqrMagnitude;

        if (distanceSqr > ProximityThresholdSqr)
        {
            // Without acceleration, the step length is 5*dt*Speed world units.
            var speed = 5f * dt * Speed;

            if (m_monoBehaviour.EnableAccelerating)
            {
                // The speed is twice the remaining distance, clamped between SpeedSlow and the
                // MoveSpeed stat. For example, a distance of 4 with limits 5 and 30 gives 8, which
                // at dt=0.016 is a step of 0.128.
                var newSpeed = Mathf.Clamp(Mathf.Sqrt(distanceSqr) * 2, m_monoBehaviour.SpeedSlow, GetBattleStats(CorePlayStatsAttributeType.MoveSpeed));
                
                
                // The stop sound plays once when the speed first drops to SpeedSlow, and it is
                // re-armed only after the speed is back at the MoveSpeed stat.
                if (!m_deceleratingSoundPlayed && newSpeed == m_monoBehaviour.SpeedSlow)
                {
                    m_deceleratingSoundPlayed = true;
                    AudioController.Play("Fol_Veh_Rototank0" + Level + "_StopRun");
                }
                else if(m_deceleratingSoundPlayed && newSpeed == GetBattleStats(CorePlayStatsAttributeType.MoveSpeed))
                {
                    m_deceleratingSoundPlayed = false;
                }

                speed = newSpeed * dt;
            }

            // The step is turned into a fraction of the remaining Direction vector, and the new
            // Position always has y set to 0.
            var length = speed / Mathf.Sqrt(distanceSqr);

            Position = new Vector3(Position.x + length * Direction.x ,0, Position.z + length * Direction.z );

            return true;
        }

        // Inside the threshold, the unit snaps to Destination and reports that it is not moving.
        Position = new Vector3(Destination.x,0,Destination.z);
        
        return false;
    }

    public int WayPointCount()
    {
        if (m_waypoints == null) return 0;

        return m_waypoints.Length;
    }

    public override void Stop()
    {
    }
}

/// <summary>
/// Pairs a playing audio object with the volume to restore it to after it has been muted.
/// </summary>
public class RunningSound
{
    public AudioObject Item;
    public float RestoredVolume;
}
