/*
 * Drives a tank model held in a RotoTankMonoBehavior: faction colours, position and a delayed
 * smoke-burst death effect. The constructor collects the model's named child transforms and
 * renderers. RenderUpdate places the model by interpolating LogicPosition, so LogicPosition needs
 * values before the first render, or the model sits at the origin. DeadAnimation is an iterator
 * for the core coroutine manager and spawns three smokes at the model's outer reference points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RotoTankRender : UnitRender
{
    private int m_factionsId;
    public RotoTankMonoBehavior m_rotoMono;
    public MemoryValue<Vector3> LogicPosition = new MemoryValue<Vector3>();
    public Vector3 Position;
    public Dictionary<string, Transform> ReferencePositions;
    public List<Renderer> Renderers;

    public RotoTankRender(RotoTankMonoBehavior obj, Vector3 position, int factionsId)
    {
        m_rotoMono = obj;
        m_rotoMono.transform.position = position;
        m_factionsId = factionsId;
        // UpdatePosition is switched off on the behaviour, and RenderUpdate sets the transform
        // itself.
        m_rotoMono.UpdatePosition = false;
        InitColor();
    }

    private static Vector3 s_smokeOffset = new Vector3(-1.6f, 0.7f, -1.7f);

    private void InitColor()
    {
        this.ReferencePositions = new Dictionary<string, Transform>();
        foreach(var temp in m_rotoMono.ReferencableObjects)
        {
            // Each referencable name is mapped to its child transform. Names containing "Shadow"
            // also get a ShadowBehavior.
            this.ReferencePositions[temp] = GenericTool.FindInChildren(m_rotoMono.transform, temp);

            if (temp.Contains("Shadow"))
            {
                this.ReferencePositions[temp].gameObject.AddComponent<ShadowBehavior>();
            }
        }

        this.Renderers = new List<Renderer>();
        foreach(var temp in m_rotoMono.ReferencableRenderers)
        {
            Renderer r = GenericTool.FindInChildren(m_rotoMono.transform, temp).GetComponent<Renderer>();
            this.Renderers.Add(r);
            // Both colours come from the controlled player's faction, not m_factionsId. Reading
            // .material gives each renderer its own material instance, so later colour changes
            // affect only this tank.
            r.material.SetColor("_TheirColor", BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId));
            r.material.SetColor("_MyColor", BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId));
        }
    }

    /// <summary>
    /// Writes the enemy colour with alpha set to the given fraction; for example, 0.4 gives alpha
    /// 0.4 on every collected renderer.
    /// </summary>
    public void UpdateLifeColor(float percent)
    {
        Color c = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        c.a =  percent;
        foreach (var temp in Renderers)
        {
            temp.material.SetColor("_TheirColor", c);
        }
    }

    public override void RenderUpdate(float dt)
    {
        base.RenderUpdate(dt);

        Position = Vector3.Lerp(LogicPosition.PreValue, LogicPosition.CurValue, BattleRenderManager.InterpolationAlpha);
        m_rotoMono.transform.position = Position;
    }
    /// <summary>
    /// Waits 1.35 s, then picks reference transforms by world x and by x + z, and spawns smokes
    /// 0.12 s apart. Slots that find no transform stay null, and ShowSmoke skips them.
    /// </summary>
    public IEnumerator<float> DeadAnimation()
    {
        Transform xMin = null;
        float xMinValue = float.PositiveInfinity;

        Transform xMax = null;
        float xMaxValue = float.NegativeInfinity;

        Transform xzMax = null;
        float xzMaxValue = float.NegativeInfinity;

        yield return CorePlayManager.CoroutineMgr.WaitForSeconds(1.35f);

        foreach(var t in this.ReferencePositions.Values)
        {
            // Because of the else-if, a transform that lowers the minimum is not tested against
            // the maximum. The first transform only sets xMin, so with a single reference point
            // xMax stays null.
            if (t.position.x < xMinValue)
            {
                xMinValue = t.position.x;
                xMin = t;
            }
            else if (t.position.x > xMaxValue)
            {
                xMaxValue = t.position.x;
                xMax = t;
            }

            if (t.position.x + t.position.z > xzMaxValue)
            {
                xzMaxValue = t.position.x + t.position.z;
                xzMax = t;
            }
        }

        // The negative x scale mirrors this smoke and makes it 0.8 wide.
        var smoke1 = ShowSmoke(xMax, -0.8f);
        yield return CorePlayManager.CoroutineMgr.WaitForSeconds(0.12f);

        // Placed 0.5 above the point instead of at the fixed smoke offset, and made 1.15 wide.
        var smoke2 = ShowSmoke(xzMax, 1.15f, false);
        yield return CorePlayManager.CoroutineMgr.WaitForSeconds(0.12f);

        var smoke3 = ShowSmoke(xMin, 1f);
    }

    /// <summary>
    /// Returns null when there is no parent. The smoke is not parented, only positioned.
    /// </summary>
    private GameObject ShowSmoke(Transform parent, float scaleX = 1, bool addOffset = true)
    {
        if (parent == null)
        {
            return null;
        }

        var smoke = GameObjectExtension.Instantiate<GameObject>("Feedbacks/Smoke", Vector3.zero, Quaternion.identity);
        smoke.transform.position = addOffset ? parent.position + s_smokeOffset : parent.position + Vector3.up * 0.5f;
        smoke.transform.GetChild(0).localScale = new Vector3(scaleX, 1, 1);

        // A zero-length tween snaps the smoke to zero scale, so the 2-second grow starts from
        // nothing.
        TweenScale.Begin(smoke, 0, Vector3.zero);
        var tweenScale = TweenScale.Begin(smoke, 2, Vector3.one);
        // Removes the curve's first two keys and adds three new ones. The smoke reaches 30% scale
        // in the first tenth of the tween (0.2 s), then grows more slowly to full size.
        tweenScale.animationCurve.RemoveKey(0);
        tweenScale.animationCurve.RemoveKey(0);
        tweenScale.animationCurve.AddKey(0f, 0f);
        tweenScale.animationCurve.AddKey(0.1f, 0.3f);
        tweenScale.animationCurve.AddKey(1f, 1f);

        return smoke;
    }
}
