/*
 * Draws a unit that can show an invulnerability effect. SneerUnit spawns it, RenderUpdate keeps it
 * over the unit, EndSneerUnit triggers its end animation and OnKill destroys it.
 */
using UnityEngine;

public class MercenaryVersion3SneerRender : SoldierRender
{
    
    public GameObject UnDamagedGo;

    public MercenaryVersion3SneerRender(int factionsId, UnitTeamType team, bool isLeader)
        : base(factionsId, team, isLeader, false)
    {
        
    }

    public override void RenderUpdate(float dt)
    {
        base.RenderUpdate(dt);

        float alpha = BattleRenderManager.InterpolationAlpha;

        if (UnDamagedGo != null)
        {
            // The effect follows the unit's x and z at a fixed height of 2.
            UnDamagedGo.transform.position = new Vector3(Position.x, 2f, Position.z);
        }
    }

    public void SneerUnit()
    {
        if (UnDamagedGo == null)
        {
            // Spawned at height 0; the next RenderUpdate lifts it to 2. Only one effect exists at
            // a time.
            UnDamagedGo = GameObjectExtension.Instantiate<GameObject> ("Prefab/ef_prefab/ef_jiqiang_wudi_0", new Vector3(Position.x, 0, Position.z), Quaternion.identity);
        }
    }

    public void EndSneerUnit()
    {
        if (UnDamagedGo != null)
        {
            // Sets only the "IsEnd" flag on the child Animator; the object stays until OnKill.
            UnDamagedGo.transform.Find("animation").GetComponent<Animator>().SetBool("IsEnd", true);
        }
    }

    public void OnKill()
    {
        GameObject.Destroy(UnDamagedGo);
    }
}
