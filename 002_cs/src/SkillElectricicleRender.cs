/*
 * The render-side view of an electric circle effect. Logic code passes positions through
 * UpdatePosition, and Update places the transform between the previous and current positions using
 * the battle render interpolation alpha.
 */
using UnityEngine;

public class SkillElectricicleRender : MonoBehaviour
{

    [Header("最大半径")]
    public float MaxRadiusValue = 30.0f;
    [Header("扩散速度 ")]
    public float RadiusSpeed = 10.0f;

    private float m_radius = 0;
    /// <summary>
    /// Keeps the previous and current values, so Update can blend smoothly between two logic ticks.
    /// </summary>
    private MemoryValue<Vector3> m_renderPosition = new MemoryValue<Vector3>();

    public void UpdatePosition(Vector3 pos, float radius)
    {
        m_renderPosition.Value = pos;
        m_radius = radius;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Vector3 direction = transform.position.normalized * m_radius;
        Gizmos.DrawLine(transform.position, transform.position + Quaternion.Euler(0, 0, 0) * direction);
        Gizmos.DrawLine(transform.position, transform.position + Quaternion.Euler(0, 45, 0) * direction);
        Gizmos.DrawLine(transform.position, transform.position + Quaternion.Euler(0, 90, 0) * direction);
        Gizmos.DrawLine(transform.position, transform.position + Quaternion.Euler(0, 135, 0) * direction);
        Gizmos.DrawLine(transform.position, transform.position + Quaternion.Euler(0, 180, 0) * direction);
        Gizmos.DrawLine(transform.position, transform.position + Quaternion.Euler(0, 225, 0) * direction);
        Gizmos.DrawLine(transform.position, transform.position + Quaternion.Euler(0, 270, 0) * direction);
        Gizmos.DrawLine(transform.position, transform.position + Quaternion.Euler(0, 315, 0) * direction);
    }

    void Update()
    {
        transform.position = Vector3.Lerp(m_renderPosition.PreValue, m_renderPosition.CurValue, BattleRenderManager.InterpolationAlpha);
    }

    public void Destroy()
    {
        PoolManager.Despawn(gameObject);
    }

    /// <summary>
    /// Takes the effect from the pool and tints it with the faction's colors; Destroy returns it to
    /// the pool.
    /// </summary>
    public static SkillElectricicleRender Create(Vector3 pos, int factionId)
    {
        GameObject obj = PoolManager.Spawn("ef_electricicle", pos, Quaternion.Euler(new Vector3(0, 0, 0)));
        MeshRendererColor.RenderColor(factionId, obj.transform);
        return obj.GetComponent<SkillElectricicleRender>();
    }
}
