/*
 * Picks a random run of consecutive barrel numbers for the squad's first RotoTank and stores them
 * on the unit as two string lists: the selected run and the remaining barrels. The run length is
 * not the raw RandomCount field. It is the unit's battle stat for maximum barrel count, computed
 * with RandomCount as its base value. Barrels wrap around a ring of CountModulo slots.
 * ThrowBulletFromCannons later reads RepetitiveIndexes to decide which cannons fire.
 */
using UnityEngine;
using System;

[Serializable]
[CategorizeClass("Micro/Generic")]
public class GunBarrelIndexesRandom : BehaviorNode {
    public int CountModulo;
    public int RandomCount;
    public int Offset = 1;
    public int IndexFormatLength = 2;

    public override Vector2 EditorSize {
        get {
            return new Vector2(220, 90);
        }
    }
    public override Color Color {
        get {
            return Color.Lerp(Color.white, Color.green, 0.25f);
        }
    }
    protected override NodeState UpdateInternal(float dt) {
        var squad = CurrentOwner as Squad;
        var unit = squad.FirstUnit as RotoTank;
        // The stat lookup takes RandomCount as the base and returns the count actually used; when
        // that count reaches CountModulo or more, the second loop adds nothing and the first one
        // repeats barrels after wrapping.
        var randomCount = unit.GetBattleStatsByBasicValue(CorePlayStatsAttributeType.RotoTank_MaxBarrelNum, RandomCount).IntValue;

        // Both lists are replaced rather than cleared, so each update starts from empty and
        // earlier selections are dropped.
        unit.RepetitiveIndexes = new System.Collections.Generic.List<string>();
        unit.RepetitiveIndexesNotSelected = new System.Collections.Generic.List<string>();
        var baseIndex = LockStep.LSRandom.Range(0, CountModulo);

        // Example with CountModulo 6, a count of 2, Offset 1 and a start of 5: i takes the values
        // 5 and 6, which give barrels 6 and 1.
        for (int i = baseIndex; i < baseIndex + randomCount; i++) {
            var index = (i % CountModulo) + Offset;
            var indexString = string.Empty;
            // Builds a custom numeric format of IndexFormatLength zeros, so with length 2 barrel 6
            // becomes "06" while barrel 12 stays "12".
            for (int j = 0; j < IndexFormatLength; j++) {
                indexString += "0";
            }
	        unit.RepetitiveIndexes.Add(index.ToString(indexString));
	    }

        // Walks the rest of the ring from where the selection ended; in the example above i runs
        // from 7 to 10, which gives barrels 2 to 5.
        for (int i = baseIndex + randomCount; i < CountModulo + baseIndex; i++) {
            var index = (i % CountModulo) + Offset;
            var indexString = string.Empty;
            for (int j = 0; j < IndexFormatLength; j++) {
                indexString += "0";
            }
	        unit.RepetitiveIndexesNotSelected.Add(index.ToString(indexString));
	    }
        return NodeState.Success;
    }

    public override void Reset() {
    }

    protected override BehaviorNode CopyInternal() {
        var node = new GunBarrelIndexesRandom();

        node.CountModulo = CountModulo;
        node.RandomCount = RandomCount;
        node.Offset = Offset;
        node.IndexFormatLength = IndexFormatLength;

        return node;
    }
}
