/*
 * Creates the lighting effect from its prefab path, rotated 270 degrees about X, and destroys its
 * GameObject on request.
 */
using UnityEngine;
using LockStep;

public class SkillLightingRender : MonoBehaviour
{
    public void Destroy()
    {
        Destroy(gameObject);
    }

    public static SkillLightingRender Create(Vector3 pos)
    {
        GameObject obj = GameObjectExtension.Instantiate("PVPInitiativeSkill/ef_lighting", pos, Quaternion.Euler(new Vector3(270f, 0, 0)));
        return obj.GetComponent<SkillLightingRender>();
    }
}
