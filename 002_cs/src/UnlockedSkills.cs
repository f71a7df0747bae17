/*
 * A draggable entry in the unlocked-skill list. Initialise sets the skill icon and marks the entry
 * unselected. SetState shows selection by tinting the indicator with the player's colour instead
 * of black. Clicks and the ICustomDraggable callbacks do nothing.
 */
using UnityEngine;

public class UnlockedSkills : MonoBehaviour, ICustomDraggable
{
    public UISprite Icon;
    public UISprite IndicateColorIcon;    // 这张图代替一个选中状态的标识

    [HideInInspector]
    public int m_skillId;

    public void Initialise(int skillId)
    {
        m_skillId = skillId;

        string skillIcon = ResBinData.Instance.GetPvpSkillInfoById(m_skillId).skillIcon;
        Icon.spriteName = skillIcon;

        IndicateColorIcon.color = Color.black;

        Icon.MakePixelPerfect();
        SetState(false);
    }

    /// <summary>
    /// The indicator's colour is the only selection state kept; no flag is stored.
    /// </summary>
    public void SetState(bool isSelected)
    {
        if (isSelected)
            IndicateColorIcon.color = DataCenter.Instance.player.color;
        else
            IndicateColorIcon.color = Color.black;
    }

    public void OnClick()
    {
        return;
    }


    #region ICustomDragabble

    public void InBorder(float borderRatio)
    {
    }

    public void OutOfPanelAction()
    {
    }

    public void InPanelAction()
    {
    }

    public void OnVerticalScroll()
    {

    }

    public void OnHorizontalScroll()
    {

    }

    #endregion
    public void NeedUpdate()
    {
    }

}
