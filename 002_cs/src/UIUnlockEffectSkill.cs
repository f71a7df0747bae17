/*
 * Announces a newly unlocked skill: PlayEffect plays a sound, fills the title, name and icon,
 * shows the popup and starts its particles. OnClick hides the popup again.
 */
using UnityEngine;

public class UIUnlockEffectSkill : MonoBehaviour 
{
	public UILabel lbTitle;
	public UILabel lbName;
	public UISprite thumbSprite;

	public GameObject objEffect;

	public void PlayEffect(SkillTypeData data)
	{
        AudioController.Play("gain_units");
		// 标题
        lbTitle.text = GameTools.GetText("Skill_new");
		// 技能名字
		lbName.text = data.name;
		// 技能图标
        thumbSprite.spriteName = data.pvpSkillInfo.skillIcon1;

		thumbSprite.MakePixelPerfect();
		gameObject.SetActive (true);

        foreach (ParticleSystem ps in objEffect.GetComponentsInChildren<ParticleSystem>())
        {
            ps.renderer.sharedMaterial.renderQueue = 10000;
        }
		objEffect.particleSystem.Play ();
	}

	public void OnClick()
	{
		gameObject.SetActive (false);
	}
}
