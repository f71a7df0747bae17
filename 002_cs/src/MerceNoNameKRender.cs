/*
 * Draws a unit that can show a temporary invulnerability effect. SneerUnit spawns the effect,
 * RenderUpdate keeps it over the unit at a fixed height, EndSneerUnit starts its end animation,
 * and OnKill destroys it.
 */
using UnityEngine;

public class  MerceNoNameKRender: SoldierRender
{
    public GameObject UnDamagedGo;

    public MerceNoNameKRender(int factionsId, UnitTeamType team, bool isLeader)
        : base(factionsId, team, isLeader, false)
    {
        
    }

    public override void RenderUpdate(float dt)
    {
        base.RenderUpdate(dt);

        float alpha = BattleRenderManager.InterpolationAlpha;

        if (UnDamagedGo != null)
        {
            // Follows the unit's x and z but pins the height at 2.
            UnDamagedGo.transform.position = new Vector3(Position.x, 2f, Position.z);
        }
    }

    public void SneerUnit()
    {
        // Only one effect can exist at a time; repeat calls while it is alive do nothing.
        if (UnDamagedGo == null)
        {
            UnDamagedGo = GameObject.Instantiate(Resources.Load("Prefab/ef_prefab/ef_jiqiang_wudi_0"), new Vector3(Position.x,2f, Position.z), Quaternion.identity) as GameObject;
        }
    }

    public void EndSneerUnit()
    {
        if (UnDamagedGo != null)
        {
            // Only sets the child Animator's "IsEnd" flag. The object itself stays until OnKill.
            UnDamagedGo.transform.Find("animation").GetComponent<Animator>().SetBool("IsEnd", true);
        }
    }

    public void OnKill()
    {
        GameObject.Destroy(UnDamagedGo);
    }
}
