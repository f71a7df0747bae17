/*
 * Exposes the soldier grid and the selector prefab through a static Instance set in Awake.
 */
using cs;
using UnityEngine;

public class LevelAttack_menu : MonoBehaviour
{
    public UIGrid SoldiersGrid;
    public GameObject SoldierSelector;
    public static LevelAttack_menu Instance;
    // Use this for initialization

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
    }
}
