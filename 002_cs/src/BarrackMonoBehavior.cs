/*
 * Scene component that creates the Barrack unit; Barrack reads Visual's alpha when it tints
 * damage.
 */
using UnityEngine;

class BarrackMonoBehavior : UnitMonoBehaviour
{
    public exSprite Visual;

    [Header("Object References")]
    public string TextureName = "Bunker_0001_";
    public string DefenseFormationName = "Release/Rel_Cercle_14_vide";
    public string SpawnFormationName = "Release/Rel_Triangle_3_vide";
    protected override Unit CreateUnit()
    {
        return new Barrack();
    }
}
