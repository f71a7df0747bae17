/*
 * One selected-skill slot. Id 0 hides the icon and turns the colour sprite black; any other id
 * shows the skill's icon and tints the sprite with the player's colour. Pressing the slot has no
 * effect.
 */
using UnityEngine;

public class SelectedSkills : MonoBehaviour
{
    private int Skillid;
    public UISprite Icon;
    public UISprite ColorIcon;
    public UISprite Empty;

    public void Set(int skillid)
    {
        Skillid = skillid;
        if (Skillid == 0)
        {
            Icon.gameObject.SetActive(false);
            ColorIcon.color = Color.black;
        }
        else
        {
            Icon.gameObject.SetActive(true);
            ColorIcon.color = DataCenter.Instance.player.color;

            string skillIcon = ResBinData.Instance.GetPvpSkillInfoById(skillid).skillIcon;
            Icon.spriteName = skillIcon;

            Icon.MakePixelPerfect();
        }
    }

    public void OnPress(bool press)
    {
        if (!press) { return; }
    }
}
