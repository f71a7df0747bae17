/*
 * Runs a catapult plate trap as a timed state machine driven by the core-play logic tick. While
 * Idle it hides from or shows itself to enemy squads and checks for an enemy unit in guard range.
 * A hit starts a shake; after the react time it gathers enemies within catapult range, launches
 * them with SoldierEjectionAction and plays the jump. After the jump clip and the reactive delay
 * it plays the going-down sequence, crushes the enemy units standing on it at that moment, and
 * returns to Idle. Texture indices, atlases and ejection settings are static and filled by the
 * first plate that needs them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DalleTrapFieldBehavior : UnitMonoBehaviour
{
	public enum State
	{
		Idle,
		WaitToJump,
		Jumping,
		Jumped,
		WaitToRecover,
		GoingDown_1,
		GoingDown_2,
		GoingDown_3
	}

	public const float AreaSplashErase = 25f;

	/// <summary>
	/// Splits the end of the going-down clip: GoingDown_1 waits the clip length minus this, and
	/// GoingDown_2 waits this. The under sprite therefore swaps 0.55 s before the upper sprite
	/// swaps and the crush happens.
	/// </summary>
	private const float CheatDelay = 0.55f;

	/// <summary>
	/// Frame indices shared by all plates, looked up by name in InitializeIndexTextures; they hold
	/// real values only once s_initialized is set.
	/// </summary>
	private static int s_onGroundTextureIndex;

	private static int s_underTextureIndex;

	private static int s_onTextureIndex;

	/// <summary>
	/// Base value for the DalleTrap_HidingRange stat; UpdateDisappear squares the stat result to
	/// compare it with squared squad distances.
	/// </summary>
	public float HidingRange;

	[Header("Gameplay Design")]
	public float WaitingInAirDelayMin = 0.3f;

	public float WaitingInAirDelayMax = 0.6f;

	/// <summary>
	/// Used directly, not through a stat, as the inclusive launch radius in SearchTargets, while
	/// Triggered uses the guard range, so the two radii can differ.
	/// </summary>
	public float CatapultRange = 2f;

	/// <summary>
	/// Base value for the DalleTrap_TriggerReactTime stat, which sets the WaitToJump delay.
	/// </summary>
	public float TriggerReactTime = 0.5f;

	/// <summary>
	/// Seconds spent in WaitToRecover after the jump clip, before the plate starts going down.
	/// </summary>
	public float ReactiveDelay = 1.5f;

	[Header("Animation Design")]
	public float SpeedIncrement = 20f;

	public float AngleRandomAmplitudeMax = 0.1f;

	public float UpDuration = 0.5f;

	public float JumpingSpeed = 200f;

	public float HeightExplosion = 3f;

	[Header("Object References")]
	public Vector3 Offset;

	public SpriteAnimable SpriteAnimableScript;

	public exSprite UnderSprite;

	public exSprite OnSprite;

	public string UnderTextureName;

	public string OnGroundTextureName;

	public string OnTextureName;

	public Transform[] ReferencePositions1;

	public GameObject SkullUnder;

	public GameObject SkullOn;

	public SpriteAnimable RivetAnimation;

	/// <summary>
	/// Snapshot of m_unitsInTrigger made by PrepareDamages; Jump and DoCrushDamages read only this
	/// copy.
	/// </summary>
	private List<Unit> m_unitsToKill = new List<Unit>();

	protected List<Unit> m_unitsInTrigger = new List<Unit>();

	private float m_dalleTrapSize;

	private bool m_isDisappear;

	private float m_checkDisappearTimer;

	private DalleTrapFieldBehavior.State m_state;

	private const float CHECK_DISAPPEAR_INTERVAL = 0.5f;

	/// <summary>
	/// Counts down by dt on every tick in every state, Idle included. Each state sets it on entry,
	/// so a leftover negative value does not matter, but overshoot past zero is not carried into
	/// the next state.
	/// </summary>
	public float m_stateTimer;

	private float m_x1;

	private float m_x2;

	private float m_z1;

	private float m_z2;

	private static bool s_initialized;

	private static exAtlas OnAtlas;

	private static exAtlas UnderAtlas;

	/// <summary>
	/// Read once in Initialize from the GuardRange stat; it stays 0 until then, so only a unit
	/// exactly at the plate's position could trigger it.
	/// </summary>
	private float m_guardRange;

	private bool m_disabled;

	/// <summary>
	/// Every plate adds itself in Initialize; ResetList swaps in a new list instead of clearing, so
	/// holders of the old list keep its old contents.
	/// </summary>
	public static List<DalleTrapFieldBehavior> DalleList = new List<DalleTrapFieldBehavior>();

	private void Start()
	{
		// Only the first plate to start fills the static textures and ejection settings; later
		// plates reuse them.
		if (!DalleTrapFieldBehavior.s_initialized)
		{
			this.InitializeIndexTextures();
			this.InitializeEjection();
		}
		// The skull on the raised plate starts hidden; PlayJumpAnimation shows it and
		// FinishAnimation hides it again.
		this.SkullOn.renderer.enabled = false;
		Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", new Callback<float>(this.LogicUpdate));
	}

    public void Initialize()
    {
        // The plate is listed before the guard-range check, so a plate that fails the check is
        // still in DalleList.
        DalleTrapFieldBehavior.DalleList.Add(this);
        m_dalleTrapSize = 1.7f;
        m_guardRange = base.UnitInMono.GetBattleStats(CorePlayStatsAttributeType.GuardRange, 0);
        // The rounded value is tested: 0.4 rounds to 0 and takes the error path, leaving scale,
        // state and timer unset, while 0.6 rounds to 1 and continues. In both cases m_guardRange
        // keeps the unrounded value.
        if (Mathf.RoundToInt(m_guardRange) <= 0)
        {
            Debug.LogError("Wrong! GuardRange is less than or equal with 0");
            return;
        }
        // The fixed size 1.7 replaces any scale set on the object before Initialize runs.
        this.transform.localScale = Vector3.one * m_dalleTrapSize;
        this.m_state = DalleTrapFieldBehavior.State.Idle;
        this.m_stateTimer = 0f;
    }

    public static void ResetList()
    {
        DalleList = new List<DalleTrapFieldBehavior>();
    }

	private void InitializeEjection()
	{
		SoldierEjectionAction.InitializeAttributes(this.SpeedIncrement, this.UpDuration, this.WaitingInAirDelayMin, this.WaitingInAirDelayMax, this.AngleRandomAmplitudeMax, this.HeightExplosion);
	}

	private void LogicUpdate(float dt)
	{
		// A disabled plate keeps its current look and runs no state at all, not even the hiding
		// check.
		if (this.m_disabled)
		{
			return;
		}
		this.m_stateTimer -= dt;
		switch (this.m_state)
		{
		case DalleTrapFieldBehavior.State.Idle:
			// Hiding is only updated while Idle with no enemy in guard range; for the rest of the
			// cycle the plate stays as DoExecute left it.
			if (this.Triggered())
			{
				this.DoExecute();
			}
			else
			{
				this.UpdateDisappear(dt);
			}
			break;
		case DalleTrapFieldBehavior.State.WaitToJump:
			if (this.m_stateTimer <= 0f)
			{
				// Targets are gathered after the react delay, not at the trigger, so units that
				// moved during the shake are counted where they now stand.
				this.SearchTargets();
				this.PrepareDamages();
				this.PlayJumpAnimation();
				// Jump moves the state to Jumping; while the state stayed WaitToJump with a
				// non-positive timer, this branch would run again on every tick.
				this.Jump();
				// Sent once per launch, even when no unit was caught.
				Messenger.Broadcast<cs.EnmTaskMsgType, int, int>("MSG_TASK_DATAEYE_CENTER", cs.EnmTaskMsgType.Task_TriggerDalleTrap, 1, -1);
			}
			break;
		case DalleTrapFieldBehavior.State.Jumping:
			if (this.m_stateTimer <= 0f)
			{
				this.m_state = DalleTrapFieldBehavior.State.WaitToRecover;
				this.m_stateTimer = this.ReactiveDelay;
			}
			break;
		case DalleTrapFieldBehavior.State.WaitToRecover:
			if (this.m_stateTimer <= 0f)
			{
				this.SpriteAnimableScript.PlayAnimation("GoingDown");
				AudioController.Play("Fight_Veh_SlagTrap_Reboot");
				// Uses entry 1 of the animation list minus CheatDelay. With a 1.2 s entry,
				// GoingDown_1 lasts 0.65 s and GoingDown_2 the remaining 0.55 s. If the entry is
				// shorter than 0.55 s, the timer starts negative and GoingDown_1 ends on the next
				// tick.
				this.m_stateTimer = this.SpriteAnimableScript.Animations[1].AnimDuration - DalleTrapFieldBehavior.CheatDelay;
				this.m_state = DalleTrapFieldBehavior.State.GoingDown_1;
			}
			break;
		case DalleTrapFieldBehavior.State.GoingDown_1:
			if (this.m_stateTimer <= 0f)
			{
				this.UnderSprite.SetSprite(DalleTrapFieldBehavior.UnderAtlas, DalleTrapFieldBehavior.s_onGroundTextureIndex, false);
				this.m_state = DalleTrapFieldBehavior.State.GoingDown_2;
				this.m_stateTimer = DalleTrapFieldBehavior.CheatDelay;
			}
			break;
		case DalleTrapFieldBehavior.State.GoingDown_2:
			if (this.m_stateTimer <= 0f)
			{
				// OnSprite takes a frame from the under atlas here; FinishAnimation later restores
				// it from OnAtlas.
				this.OnSprite.SetSprite(DalleTrapFieldBehavior.UnderAtlas, DalleTrapFieldBehavior.s_onGroundTextureIndex, false);
				this.KillUnder();
				this.SpriteAnimableScript.PlayAnimation("Transition");
				this.m_state = DalleTrapFieldBehavior.State.GoingDown_3;
				this.m_stateTimer = this.SpriteAnimableScript.Animations[3].AnimDuration;
			}
			break;
		case DalleTrapFieldBehavior.State.GoingDown_3:
			if (this.m_stateTimer <= 0f)
			{
				// DoExecute already cleared m_isDisappear, so the next hiding check starts from
				// the shown side.
				this.m_state = DalleTrapFieldBehavior.State.Idle;
				this.m_stateTimer = 0f;
				this.FinishAnimation();
			}
			break;
		}
	}

	/// <summary>
	/// Acts at most once per CHECK_DISAPPEAR_INTERVAL of accumulated ticks. It finds the squared
	/// distance to the nearest enemy squad's centre of mass, then hides a shown plate inside the
	/// hiding range and reveals a hidden one outside it.
	/// </summary>
	private void UpdateDisappear(float dt)
	{
        this.m_checkDisappearTimer += dt;
        if (this.m_checkDisappearTimer < CHECK_DISAPPEAR_INTERVAL)
        {
            return;
        }
        this.m_checkDisappearTimer = 0f;
        // With no enemy squad the distance stays infinite, so a hidden plate fades back in.
        float nearestSqrDistance = float.PositiveInfinity;
        List<Squad> squads = SoldiersManager.Instance.Squads;
        for (int i = 0; i < squads.Count; i++)
        {
            Squad squad = squads[i];
            if (squad.FactionsId != base.UnitInMono.Squad.FactionsId)
            {
                float sqrMagnitude = (squad.CenterOfMass - base.transform.position).sqrMagnitude;
                if (sqrMagnitude < nearestSqrDistance)
                {
                    nearestSqrDistance = sqrMagnitude;
                }
            }
        }
        // Example: a range of 4 gives 16, so a squad 3 away (9) hides a shown plate, one 5 away
        // (25) reveals a hidden one, and exactly 16 changes nothing.
        float hidingRangeSqr = base.UnitInMono.GetBattleStatsByBasicValue(CorePlayStatsAttributeType.DalleTrap_HidingRange, (FInt)HidingRange).FloatValue;
        hidingRangeSqr *= hidingRangeSqr;
        if (this.m_isDisappear && nearestSqrDistance > hidingRangeSqr)
        {
            this.FadeIn();
        }
        else if (!this.m_isDisappear && nearestSqrDistance < hidingRangeSqr)
        {
            this.FadeOut();
        }
	}

	public void FadeIn()
	{
		this.SpriteAnimableScript.PlayAnimation("FadeIn");
		this.m_isDisappear = false;
	}

	public void FadeOut()
	{
		this.SpriteAnimableScript.PlayAnimation("FadeOut");
		this.m_isDisappear = true;
	}

	/// <summary>
	/// Puts the plate into its launched look and stops its logic, so it never triggers again. It must
	/// be able to fill the shared textures itself.
	/// </summary>
	public void Disable()
	{
		if (!DalleTrapFieldBehavior.s_initialized)
		{
			this.InitializeIndexTextures();
			this.InitializeEjection();
		}
        this.PlayJumpAnimation();
		this.m_disabled = true;
	}

	private void DoExecute()
	{
		this.SpriteAnimableScript.PlayAnimation("Shake");
		AudioController.Play("Fight_Veh_SlagTrap_Shaking_Lp");
		// The plate is counted as shown without playing FadeIn.
		this.m_isDisappear = false;
        this.m_stateTimer = base.UnitInMono.GetBattleStatsByBasicValue(CorePlayStatsAttributeType.DalleTrap_TriggerReactTime, (FInt)this.TriggerReactTime).FloatValue;
		this.m_state = DalleTrapFieldBehavior.State.WaitToJump;
	}

	private void PlayJumpAnimation()
	{
		// Switches to the raised look: the under frame, the upper sprite visible, and the skull
		// moved from the lower sprite to the upper one.
		this.UnderSprite.SetSprite(DalleTrapFieldBehavior.UnderAtlas, DalleTrapFieldBehavior.s_underTextureIndex, false);
		this.OnSprite.enabled = true;
		this.SkullUnder.renderer.enabled = false;
		this.SkullOn.renderer.enabled = true;
		this.SpriteAnimableScript.PlayAnimation("Jump");
		AudioController.Play("Fight_Veh_SlagTrap_Launch");
	}

	private bool IsUnitInTrap(Unit unit)
	{
		return (base.UnitInMono.Position - unit.Position).sqrMagnitude < this.m_guardRange * this.m_guardRange;
	}

	private bool IsUnitOutOfArea(Unit unit, Vector3 pos1, Vector3 pos2)
	{
		this.m_x1 = pos1.x;
		this.m_x2 = pos2.x;
		this.m_z1 = pos1.z;
		this.m_z2 = pos2.z;
		float curveZ = this.zOfCurrentCurve(unit.Position.x);
		if (this.m_x2 > this.m_x1)
		{
			return unit.Position.z > curveZ;
		}
		return unit.Position.z < curveZ;
	}

	/// <summary>
	/// Evaluates the line through (m_x1, m_z1) and (m_x2, m_z2) at x; for (0, 0) and (2, 4) the
	/// slope is 2 and the intercept 0, so x = 1 gives 2.
	/// </summary>
	public float zOfCurrentCurve(float x)
	{
		float slope = (this.m_z2 - this.m_z1) / (this.m_x2 - this.m_x1);
		float intercept = this.m_z1 - this.m_x1 * slope;
		return slope * x + intercept;
	}

	private void PrepareDamages()
	{
		// Copying rather than sharing keeps this list fixed when the next search refills
		// m_unitsInTrigger.
		this.m_unitsToKill.Clear();
		for (int i = 0; i < this.m_unitsInTrigger.Count; i++)
		{
			Unit item = this.m_unitsInTrigger[i];
			this.m_unitsToKill.Add(item);
		}
	}

	/// <summary>
	/// Kills each listed unit that still has life, with the Trap stamp. Every mercenary first gets
	/// ExplodeOnKill set from the argument and plays Fight_Veh_SlagTrap_Sprouich, even if it is
	/// already dead.
	/// </summary>
	private void DoCrushDamages(bool ExplodeOnKill = true)
	{
		for (int i = 0; i < this.m_unitsToKill.Count; i++)
		{
			Unit unit = this.m_unitsToKill[i];
			if (unit is Mercenary)
			{
				(unit as Mercenary).ExplodeOnKill = ExplodeOnKill;
				AudioController.Play("Fight_Veh_SlagTrap_Sprouich");
			}
			if (unit.Life > 0)
			{
                unit.AtkStamp = AttackerStamp.Trap;
                unit.Kill(true, 0f, base.UnitInMono.PartBattleUnitInfo.UnitInfo, int.MinValue, UnitTeamType.Computer);
			}
		}
	}

	private void Jump()
	{
		// Ejection state for exactly these unit indices is reset before new actions are created
		// for them.
		List<int> unitIndices = new List<int>();
		for (int i = 0; i < this.m_unitsToKill.Count; i++)
		{
			unitIndices.Add(this.m_unitsToKill[i].Index);
		}
		SoldierEjectionAction.Reset(unitIndices);
		for (int j = 0; j < this.m_unitsToKill.Count; j++)
		{
			Unit unit = this.m_unitsToKill[j];
			if (unit is Mercenary)
			{
				// Only mercenaries are paralysed; every caught unit gets the Trap stamp and its
				// own ejection action.
				unit.IsParalyzed = true;
			}
            unit.AtkStamp = AttackerStamp.Trap;
			new SoldierEjectionAction(unit, base.UnitInMono, this.JumpingSpeed);
		}
		this.m_state = DalleTrapFieldBehavior.State.Jumping;
		// Jumping lasts the duration of entry 0 of the animation list.
		this.m_stateTimer = this.SpriteAnimableScript.Animations[0].AnimDuration;
	}

	private void InitializeIndexTextures()
	{
		// Indices come from this plate's atlases and are shared by all plates, so they match only
		// plates that use the same atlases.
		DalleTrapFieldBehavior.s_underTextureIndex = this.UnderSprite.atlas.GetIndexByName(this.UnderTextureName);
		DalleTrapFieldBehavior.s_onGroundTextureIndex = this.UnderSprite.atlas.GetIndexByName(this.OnGroundTextureName);
		DalleTrapFieldBehavior.s_onTextureIndex = this.OnSprite.atlas.GetIndexByName(this.OnTextureName);
		DalleTrapFieldBehavior.s_initialized = true;
		DalleTrapFieldBehavior.OnAtlas = this.OnSprite.atlas;
		DalleTrapFieldBehavior.UnderAtlas = this.UnderSprite.atlas;
	}

	private void FinishAnimation()
	{
		// Resets the upper sprite to its own atlas frame before hiding it, undoing the under-atlas
		// frame set in GoingDown_2.
		this.OnSprite.SetSprite(DalleTrapFieldBehavior.OnAtlas, DalleTrapFieldBehavior.s_onTextureIndex, false);
		this.OnSprite.enabled = false;
		this.SkullUnder.renderer.enabled = true;
		this.SkullOn.renderer.enabled = false;
	}

	private void KillUnder()
	{
		// A fresh search at landing time: units now within catapult range are crushed without
		// explosion, whether or not they were launched.
		this.SearchTargets();
		this.PrepareDamages();
		this.DoCrushDamages(false);
	}

	public bool Triggered()
	{
		// Returns on the first enemy-faction unit that is not invulnerable, can be attacked, is in
		// the guard group and lies within guard range, with the boundary included.
		float guardRangeSqr = this.m_guardRange * this.m_guardRange;
		List<Squad> squads = SoldiersManager.Instance.Squads;
		for (int i = 0; i < squads.Count; i++)
		{
			Squad squad = squads[i];
			if (squad.FactionsId != base.UnitInMono.Squad.FactionsId)
			{
				for (int j = 0; j < squad.Units.Count; j++)
				{
					Unit unit = squad.Units[j];
					if (!unit.Invulnerable && unit.CanBeAttacked() && base.UnitInMono.IsInGuardGroup(unit))
					{
						if (guardRangeSqr >= (base.UnitInMono.Position - unit.Position).sqrMagnitude)
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	private void SearchTargets()
	{
		this.m_unitsInTrigger.Clear();
		// Same filters as Triggered, but with the attack group and CatapultRange, boundary
		// included; with a range of 2, a unit 2 away is caught and one 2.01 away is not.
		float catapultRangeSqr = this.CatapultRange * this.CatapultRange;
		List<Squad> squads = SoldiersManager.Instance.Squads;
		for (int i = 0; i < squads.Count; i++)
		{
			Squad squad = squads[i];
			if (squad.FactionsId != base.UnitInMono.Squad.FactionsId)
			{
				for (int j = 0; j < squad.Units.Count; j++)
				{
					Unit unit = squad.Units[j];
					if (!unit.Invulnerable && unit.CanBeAttacked() && base.UnitInMono.IsInAttackGroup(unit))
					{
						if (catapultRangeSqr >= (base.UnitInMono.Position - unit.Position).sqrMagnitude)
						{
							this.m_unitsInTrigger.Add(unit);
						}
					}
				}
			}
		}
	}

	private void OnDestroy()
	{
		Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", new Callback<float>(this.LogicUpdate));
	}

	protected override Unit CreateUnit()
	{
		return new DalleTrap();
	}
}
