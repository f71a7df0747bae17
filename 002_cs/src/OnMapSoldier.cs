/*
 * Inspector component holding the soldier ids, spawn distance and formation name, and creating an
 * OnMapSoldierUnit.
 */
using UnityEngine;

class OnMapSoldier : UnitMonoBehaviour
{
    public int NormalSoldierId;
    public int BlackSoldierId;
    public int SpawnDistanceMax = 150;
    public string SpawnFormationName = "Release/Rel_Triangle_3_vide";

    protected override Unit CreateUnit()
    {
        return new OnMapSoldierUnit();
    }
}
