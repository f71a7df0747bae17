/*
 * A draggable entry in the unlocked-card list. Initialise shows a soldier thumbnail at half scale,
 * or a skill icon at unit scale and depth 16, each labelled with the card's level. A single click
 * hands the card to the parent MerSelectionRoot. The ICustomDraggable callbacks are empty.
 */
using UnityEngine;
using cs;

public class UnlockedMercenary : MonoBehaviour, ICustomDraggable
{
    public UISprite Icon;
    public UILabel LbLv;

    [HideInInspector]
    public CSBattleCard m_card ;

    public void Initialise(CSBattleCard card)
    {
        m_card = card;
        if (m_card.CardType == BattleCardType.CARD_SOLDIER)
        {
            {
                // The thumbnail uses the level-1 corps config, while the label shows the card's
                // real level.
                string thumbName = ResBinData.Instance.GetCorpsConfig(card.Id,1).thumbName;
                Icon.spriteName = thumbName;
                Icon.MakePixelPerfect();
                Icon.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
                LbLv.text = "lv" + card.Level;
            }
        }
        else if (card.CardType == BattleCardType.CARD_SKILL)
        {
            {
                string skillIcon = ResBinData.Instance.GetPvpSkillInfoById(m_card.Id).skillIcon;
                Icon.spriteName = skillIcon;
                Icon.depth = 16;
                Icon.MakePixelPerfect();
                Icon.transform.localScale = Vector3.one;
                LbLv.text = "lv" + card.Level;
            }
        }
        SetState(false);
    }

    /// <summary>
    /// A selected entry hides its icon; Initialise starts every entry unselected.
    /// </summary>
    public void SetState(bool isSelected)
    {
        Icon.gameObject.SetActive(!isSelected);
    }

    public void OnSingleClick()
    {
        MerSelectionRoot merSelectionRoot = gameObject.GetComponentInParent<MerSelectionRoot>();
        merSelectionRoot.OnUnlockMercenaryClicked(m_card);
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
