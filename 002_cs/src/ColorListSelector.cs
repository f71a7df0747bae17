using UnityEngine;

/// <summary>
/// List of colour choices. Its buttons say whether they target the player's own colour or the enemy
/// colour; the choices (ColorSelector) always set the player's own colour.
/// </summary>
public class ColorListSelector : MonoBehaviour
{
    public void ChangeColorTarget(bool setEnemy)
    {
    }
}
