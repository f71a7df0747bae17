using UnityEngine;

/// <summary>
/// Effect of the TankLaunch skill (prefab PVPInitiativeSkill/ef_tank_launch): a front effect on the
/// caster's screen, then the bombing run whose impact points, three per damage tick, are set in the
/// inspector.
/// </summary>
public class LaunchTankInvocationAnimation : MonoBehaviour
{
    public GameObject FrontEffect;
    public GameObject BombEffect;
    public Transform[] ImpactPoints;

    public static LaunchTankInvocationAnimation Create()
    {
        GameObject go = GameObjectExtension.Instantiate("PVPInitiativeSkill/ef_tank_launch", Vector3.zero, Quaternion.identity);
        return go.GetComponent<LaunchTankInvocationAnimation>();
    }

    public void PlayFrontEffect()
    {
        if (FrontEffect != null)
            FrontEffect.SetActive(true);
    }

    /// <summary>
    /// Moves the whole effect onto the drop point and starts the bombing run.
    /// </summary>
    public void PlayBombEffect(Vector3 position)
    {
        transform.position = position;
        if (BombEffect != null)
            BombEffect.SetActive(true);
    }

    /// <summary>
    /// World position of impact <paramref name="index"/> (0 to 2) of damage tick <paramref name="damageIndex"/>.
    /// </summary>
    public Vector3 GetPosition(int damageIndex, int index)
    {
        return ImpactPoints[damageIndex * 3 + index].position;
    }
}
