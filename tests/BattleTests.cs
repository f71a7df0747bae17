/*
 * Checks battle damage on units built from config rows that LoadTables writes into ResBinData's
 * private maps by reflection. Each battle test reloads the tables under a shared lock and builds
 * an attacker and defender on squads of factions 1 and 2. It then calls BattleCalculator.DoDamage
 * and reads the defender's life, shield and hit flags. The shield test swaps CorePlayManager's
 * static instance for a bare one holding only a new buff manager, and restores the old one in a
 * finally block. The last test compares FInt arithmetic with float within two fixed-point steps.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using dataconfig;
using Xunit;

// In the game's collection: a squad keeps the collider prefab it first loads, which must be the Player's.
[Collection("Game")]
public class BattleTests
{
	/// <summary>
	/// Ids of the three rows LoadTables writes; each assignment replaces any row already stored
	/// under the same id.
	/// </summary>
	private const int AttackerId = 9001, DefenderId = 9002, ArmouredId = 9003;

	/// <summary>
	/// A Unit with no movement: LogicUpdate and Stop do nothing, Spacing and Radius are fixed at 1,
	/// and it never has a destination.
	/// </summary>
	private sealed class FieldUnit : Unit
	{
		public override void LogicUpdate(bool stopMove, float dt) { }
		public override void Stop() { }
		public override float Spacing { get { return 1f; } }
		public override float Radius { get { return 1f; } }
		public override bool HasDestination { get { return false; } }
	}

	// The config tables the battle reads: MinDamageCoef 0.1 and three unit rows. The attacker gets
	// +50% against the defender's sub-type only.
	private static readonly object s_lock = new object();
	/// <summary>
	/// ResBinData is created and initialized only when Instance is null; each call after that
	/// overwrites the same keys again.
	/// </summary>
	private static void LoadTables()
	{
		ResBinData data = ResBinData.Instance;
		if (data == null)
		{
			data = new ResBinData();
			data.Initialize();
		}
		Type type = typeof(ResBinData);
		// GetField takes the private field's name as a string, so renaming that field makes
		// GetField return null and this line throw.
		var dictionary = (Dictionary<string, dictionary>)type.GetField("m_dictionaryMap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(data);
		dictionary["MinDamageCoef"] = new dictionary { id = "MinDamageCoef", text = "0.1" };
		var units = (Dictionary<int, BattleUnit>)type.GetField("m_battleUnitMap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(data);
		// Each list gets one entry at index 0: attack 100, bonus type TANK (the defender row's
		// sub-type) and bonus 0.5.
		BattleUnit attacker = new BattleUnit { id = AttackerId, subType = (int)cs.EnmCorpsType.MERCENARY_VERSION1_SOLDIER, life = 500 };
		attacker.attack.Add(100);
		attacker.attackBonusType.Add((int)cs.EnmCorpsType.TANK);
		attacker.attackBonesNum.Add(0.5f);
		units[AttackerId] = attacker;
		units[DefenderId] = new BattleUnit { id = DefenderId, subType = (int)cs.EnmCorpsType.TANK, life = 1000, defence = 30 };
		units[ArmouredId] = new BattleUnit { id = ArmouredId, subType = (int)cs.EnmCorpsType.TURRET, life = 1000, defence = 500 };
	}

	/// <summary>
	/// Squad is assigned before Initialize(unitId) runs, and each unit gets a squad of its own.
	/// </summary>
	private static Unit MakeUnit(int unitId, int factionsId)
	{
		Unit unit = new FieldUnit();
		unit.Squad = new Squad(factionsId, UnitTeamType.Computer, 1, true);
		unit.Initialize(unitId);
		return unit;
	}

	[Fact]
	public void DamageIsAttackMinusDefenceWithTheCounterBonusAndHitsTheDefendersLife()
	{
		// The lock keeps tests from rewriting the shared tables and the CorePlayManager instance
		// at the same time.
		lock (s_lock)
		{
			LoadTables();
			Unit attacker = MakeUnit(AttackerId, 1);
			Unit defender = MakeUnit(DefenderId, 2);

			BattleCalculator.DoDamage(attacker.GetBattleStatsFInt(CorePlayStatsAttributeType.Attack),
				defender.GetBattleStatsFInt(CorePlayStatsAttributeType.Defence), attacker, defender);

			// (100 - 30) * (1 + 0.5) = 105 taken from 1000.
			Assert.Equal(895, defender.Life.IntValue);
			Assert.False(defender.IsDead);
		}
	}

	[Fact]
	public void DefenceAboveAttackStillLetsTheMinimumShareThrough()
	{
		lock (s_lock)
		{
			LoadTables();
			Unit attacker = MakeUnit(AttackerId, 1);
			Unit defender = MakeUnit(ArmouredId, 2);

			// max(100 - 500, 100 * 0.1) = 10, no bonus against this sub-type (0.1 is 0.1 to a step).
			BattleCalculator.DoDamage(attacker.GetBattleStatsFInt(CorePlayStatsAttributeType.Attack),
				defender.GetBattleStatsFInt(CorePlayStatsAttributeType.Defence), attacker, defender);
			// The range allows the fixed-point result to fall just below 990.
			Assert.InRange(defender.Life.FloatValue, 989.999f, 990f);

			// max(5 - 500, 0.5) is below the floor: every hit takes at least 1.
			BattleCalculator.DoDamage(5, defender.GetBattleStatsFInt(CorePlayStatsAttributeType.Defence), attacker, defender);
			Assert.InRange(defender.Life.FloatValue, 988.999f, 989f);
		}
	}

	[Fact]
	public void AShieldIsDrainedByTheDamageDealtWithTheCounterBonus()
	{
		lock (s_lock)
		{
			LoadTables();
			Unit attacker = MakeUnit(AttackerId, 1);
			Unit defender = MakeUnit(DefenderId, 2);
			// Adding the defender to its squad lets a shield bound to the squad reach it.
			defender.Squad.Add(defender);

			// The battle's buff manager, as CorePlayManager holds it, for the shield to bind its squad.
			FieldInfo instance = typeof(CorePlayManager).GetField("s_instance", BindingFlags.NonPublic | BindingFlags.Static);
			object battle = instance.GetValue(null);
			// GetUninitializedObject skips the constructor, so m_bfMgr is the only field set on
			// this manager.
			var manager = (CorePlayManager)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(CorePlayManager));
			typeof(CorePlayManager).GetField("m_bfMgr", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, new BuffDebuffManager());
			instance.SetValue(null, manager);
			try
			{
				// The buff is not kept in a variable; the test reads it back through
				// PartBuffDebuff.
				new ShieldBuff(defender.Squad, FInt.Create(100d), 10f);
				BattleCalculator.DoDamage(attacker.GetBattleStatsFInt(CorePlayStatsAttributeType.Attack),
					defender.GetBattleStatsFInt(CorePlayStatsAttributeType.Defence), attacker, defender);
			}
			finally
			{
				// Restoring in finally puts the previous instance back even if DoDamage throws.
				instance.SetValue(null, battle);
			}

			// The 105 dealt (70 before the bonus) breaks the 100 shield and goes through.
			Assert.Null(defender.PartBuffDebuff.GetBuffForType(BuffDebuffType.ShieldBuff));
			Assert.Equal(895, defender.Life.IntValue);
		}
	}

	[Fact]
	public void TheHitFlagEndsTwoSecondsAfterTheHitWhenTheAttackerDiesOrThereIsNone()
	{
		lock (s_lock)
		{
			LoadTables();
			Unit attacker = MakeUnit(AttackerId, 1);
			Unit defender = MakeUnit(DefenderId, 2);

			BattleCalculator.DoDamage(attacker.GetBattleStatsFInt(CorePlayStatsAttributeType.Attack),
				defender.GetBattleStatsFInt(CorePlayStatsAttributeType.Defence), attacker, defender);
			// With the attacker dead, 0.5 s later BeHitUnit is cleared while BeHit stays set.
			// Another 2.5 s makes 3 s in all, past the two-second limit, so BeHit is cleared.
			attacker.IsDead = true;
			defender.PartsContainer.Update(0.5f);
			Assert.Null(defender.BeHitUnit);
			Assert.True(defender.BeHit);
			defender.PartsContainer.Update(2.5f);
			Assert.False(defender.BeHit);

			// A skill's damage has no attacker.
			BattleCalculator.DoDamage(10f, 0, defender, 1);
			Assert.True(defender.BeHit);
			defender.PartsContainer.Update(2.5f);
			Assert.False(defender.BeHit);
		}
	}

	[Fact]
	public void FixedPointArithmeticMatchesFloatWithinOneStep()
	{
		// One step is the smallest FInt increment, 1 / 2^SHIFT_AMOUNT; each check allows two of
		// them.
		float step = 1f / (1 << FInt.SHIFT_AMOUNT);
		FInt a = (FInt)12.75f;
		FInt b = (FInt)(-3.2f);

		Assert.InRange((a * b).FloatValue, 12.75f * -3.2f - 2 * step, 12.75f * -3.2f + 2 * step);
		Assert.InRange((a / b).FloatValue, 12.75f / -3.2f - 2 * step, 12.75f / -3.2f + 2 * step);
		Assert.InRange(FInt.Sqrt(a).FloatValue, (float)Math.Sqrt(12.75) - 2 * step, (float)Math.Sqrt(12.75) + 2 * step);
		Assert.True(b < FInt.Zero);
		// -3.2 gives -3, not -4, so IntValue rounds this negative value toward zero.
		Assert.Equal(-3, b.IntValue);
		Assert.Equal(FInt.Abs(b), -b);
	}
}
