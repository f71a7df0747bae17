/*
 * Splits a ring of CountModulo numbered slots into two parts and stores both on the squad's first
 * RotoTank as zero-padded strings. One part is a randomly placed run of RandomCount consecutive
 * slots; the other is the remaining slots. Unlike the barrel variant, the run length is taken
 * straight from RandomCount, with no stat lookup.
 */
using UnityEngine;
using System;

[Serializable]
[CategorizeClass("Micro/Generic")]
public class RepetitiveIndexesRandom : BehaviorNode {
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

        // New lists are made on each update, so the unit holds only this call's split.
        unit.RepetitiveIndexes = new System.Collections.Generic.List<string>();
        unit.RepetitiveIndexesNotSelected = new System.Collections.Generic.List<string>();
        var baseIndex = LockStep.LSRandom.Range(0, CountModulo);

        for (int i = baseIndex; i < baseIndex + RandomCount; i++) {
            // The modulo wraps the run past the last slot, and Offset shifts the numbering. With
            // CountModulo 4, Offset 1 and a start of 3, a run of 3 gives i = 3, 4, 5, which are
            // slots 4, 1 and 2.
            var index = (i % CountModulo) + Offset;
            var indexString = string.Empty;
            for (int j = 0; j < IndexFormatLength; j++) {
                indexString += "0";
            }
            unit.RepetitiveIndexes.Add(index.ToString(indexString));
        }

        // Covers the remaining CountModulo minus RandomCount slots, which in the example is slot 3
        // only; when RandomCount is at least CountModulo, this loop does not run.
        for (int i = baseIndex + RandomCount; i < CountModulo + baseIndex; i++) {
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
        var node = new RepetitiveIndexesRandom();

        node.CountModulo = CountModulo;
        node.RandomCount = RandomCount;
        node.Offset = Offset;
        node.IndexFormatLength = IndexFormatLength;

        return node;
    }
}
