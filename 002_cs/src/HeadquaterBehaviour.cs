/*
 * Scene component that spawns a HeadquarterUnit and holds the sprite whose alpha its tint reuses.
 */
using UnityEngine;

public class HeadquaterBehaviour : UnitMonoBehaviour
{
    public exSprite Visual;

    protected override Unit CreateUnit()
    {
        return new HeadquarterUnit();
    }
}
