/*
 * At start, tints each listed object's material with the colour of the controlled player's
 * faction, writing it into two shader colour properties.
 */
using UnityEngine;

public class AnimationCarColor : MonoBehaviour 
{
    /// <summary>
    /// 获取颜色 将值赋予Shader
    /// </summary>
    public GameObject[] MeshRenderers;
    void Start() 
	{
       SetMaterialColor();
    }
    /// <summary>
    /// 设置颜色
    /// </summary>
    private void SetMaterialColor()
    {

        Color color = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        for (int i = 0; i < MeshRenderers.Length; ++i )
        {
        // _MyColor and _TheirColor receive the same value.
        MeshRenderers[i].renderer.material.SetColor("_MyColor", color);
        MeshRenderers[i].renderer.material.SetColor("_TheirColor", color);
        }
    }
}
