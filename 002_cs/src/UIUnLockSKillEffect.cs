/*
 * Popup that announces a newly gained skill. PlayEffect fills in the name and picture, shows the
 * object and starts the particles; OnClick hides it again.
 */
using UnityEngine;

/// <summary>
/// 积分商店
/// 解锁技能特效处理
/// </summary>
public class UIUnLockSKillEffect : MonoBehaviour {

    public UILabel lbTitle;         //特效标题
    public UILabel lbName;          //技能名称
    public UISprite thumbSprite;    //技能图片
    public GameObject objEffect;    //特效

    /// <summary>
    /// 播放特效
    /// </summary>
    /// <param name="skillName"></param>
    public void PlayEffect(string skillName, string imgName)
    {
        lbTitle.text = "恭喜获得新的技能";
        lbName.text = skillName;

        thumbSprite.spriteName = imgName;
        thumbSprite.MakePixelPerfect();

        this.gameObject.SetActive(true);
        // Every child particle material gets render queue 25000, so it draws after lower queues.
        // Because sharedMaterial is changed, other renderers using those materials change too.
        var foo = objEffect.GetComponentsInChildren<ParticleSystem>();
        foreach (var ps in foo)
        {
            ps.renderer.sharedMaterial.renderQueue = 25000;
        }

        objEffect.particleSystem.Play();
    }

    /// <summary>
    /// 关闭特效
    /// </summary>
    public void OnClick()
    {
        this.gameObject.SetActive(false);
    }
}
