/*
 * Inspector data for a bunker: soldier ids for normal and elite squads, a base spawn interval that
 * the Bunker_TrainingSpeed stat adjusts, a minimum spawn distance compared squared, and formation
 * names. CreateUnit makes the Bunker.
 */
using UnityEngine;


class BunkerMonoBehavior : UnitMonoBehaviour
{
    public int NormalSoldierId;
    public int BlackSoldierId;
    public exSprite Visual;

    [Header("GamePlay Design")]
    public float SpawnFrequency = 10;
    public int SpawnDistanceMin = 30;

    [Header("Object References")]
    public string TextureName = "Bunker_0001_";
    public string DefenseFormationName = "Release/Rel_Cercle_14_vide";
    public string SpawnFormationName = "Release/Rel_Triangle_3_vide";
    protected override Unit CreateUnit()
    {
        return new Bunker();
    }
}
