using UnityEngine;

/// <summary>
/// List of colour choices that sets either the player's own colour or the enemy colour.
/// </summary>
public class ColorListSelector : MonoBehaviour
{
    private bool m_enemyTarget = false;

    public void ChangeColorTarget(bool setEnemy)
    {
        m_enemyTarget = setEnemy;
    }
}
