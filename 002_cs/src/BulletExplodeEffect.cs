/*
 * Pooled explosion effect: Create takes an instance from the pool at a position, and Play tints
 * its child meshes by faction and returns it to the pool one second later.
 */
using UnityEngine;
using System.Collections;

public class BulletExplodeEffect : MonoBehaviour {
#region 指向色
    private Color m_myColor;
    private Color m_theirColor;
#endregion

    public void Play(int factionsId)
    {
        SetTextureModify(factionsId);
        StartCoroutine(Stop());
    }

    IEnumerator Stop()
    {
        // After one second the object is handed back to the pool through PoolManager.Despawn.
        yield return new WaitForSeconds(1f);
        PoolManager.Despawn(gameObject);
    }

    private void SetTextureModify(int factionsId)
    {
        // Faction 0, which is Create's default, leaves the existing colors as they are.
        if (factionsId == 0)
        {
            return;
        }
        // Both colors are always looked up from the controlled player's faction; only their order
        // changes. For the controlled faction the pair is (own color, enemy color), and for any
        // other faction it is swapped.
        if (factionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            m_myColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            m_theirColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        }
        else
        {
            m_myColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            m_theirColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        }
        SetColor(transform);
    }
    /// <summary>
    /// 对齐颜色
    /// </summary>
    /// <param name="parent"></param>
    private void SetColor(Transform parent)
    {
        int childCount = parent.childCount;
        // Recurses depth-first, so MeshRendererColor components at any depth under the effect are
        // tinted, not only direct children.
        for (int i = 0; i < childCount; i++)
        {
            Transform child = parent.GetChild(i);
            var colorObject = child.GetComponent<MeshRendererColor>();
            if (colorObject != null)
            {
                colorObject.SetColor(m_myColor, m_theirColor);
            }

            SetColor(child);
        }
    }

    public static BulletExplodeEffect Create(Vector3 pos, int factionsId = 0)
    {
        var exp = PoolManager.Spawn ("ExplodeEffect" );
        exp.transform.position = pos;
        var eff = exp.GetComponent<BulletExplodeEffect>();
        eff.Play(factionsId);
        return eff;
    }
    
}
