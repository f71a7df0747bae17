using UnityEngine;

/// <summary>
/// One station slot on the top bar, paired with a station through CommonIndex.
/// </summary>
public class BattleUITopGameObject : MonoBehaviour {
    /// <summary>
    /// 字样
    /// </summary>
    public GameObject BackCommon;
    /// <summary>
    /// 阵营代号M 1，2，3，4
    /// </summary>
    public GameObject Money;
    /// <summary>
    /// 动画字样
    /// </summary>
    public GameObject Surname;

    /// <summary>
    /// Station id set by OnShowStorage, matched against capture messages.
    /// </summary>
    public int CommonIndex;

}
