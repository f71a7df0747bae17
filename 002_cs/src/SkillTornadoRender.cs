/*
 * Moves a pooled tornado effect smoothly between logic updates. UpdatePosition stores the newest
 * position. Each frame, Update places the object between the previous and current stored values,
 * using BattleRenderManager.InterpolationAlpha as the blend. Create spawns it tinted by faction,
 * and Destroy returns it to the pool.
 */
using UnityEngine;

public class SkillTornadoRender : MonoBehaviour
{
    MemoryValue<Vector3> m_renderPosition = new MemoryValue<Vector3>();

    public void UpdatePosition(Vector3 pos)
    {
        m_renderPosition.Value = pos;
    }

    void Update()
    {
        transform.position = Vector3.Lerp(m_renderPosition.PreValue, m_renderPosition.CurValue, BattleRenderManager.InterpolationAlpha);
    }

    public void Destroy()
    {
        PoolManager.Despawn(gameObject);
    }

    public static SkillTornadoRender Create(Vector3 pos, int factionId)
    {
        // Rotated 270 degrees about X and tinted with the faction colour.
        GameObject obj = PoolManager.Spawn("ef_tornado", pos, Quaternion.Euler(new Vector3(270,0,0)));
        MeshRendererColor.RenderColor(factionId, obj.transform);
        return obj.GetComponent<SkillTornadoRender>();
    }
}
