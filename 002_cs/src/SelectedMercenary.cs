/*
 * One slot in the chosen-card list of mercenary selection. Set shows the empty placeholder for
 * card id 0; otherwise it shows a soldier thumbnail at unit scale or a skill icon at double scale.
 * Pressing the slot reports the card id to the parent MerSelectionRoot.
 */
using UnityEngine;
using cs;

public class SelectedMercenary : MonoBehaviour
{
    private CSBattleCard m_card;
    public UISprite Icon;
    public UISprite Empty;

    public void Set(CSBattleCard card)
    {
        m_card = card;
        if (m_card.Id == 0)
        {
            Icon.gameObject.SetActive(false);
            Empty.gameObject.SetActive(true);
        }
        else
        {
            Icon.gameObject.SetActive(true);
            Empty.gameObject.SetActive(false);

            if (m_card.CardType == BattleCardType.CARD_SOLDIER)
            {
                {
                    // Thumbnails come from the level-1 corps config, whatever the card's level.
                    string thumbName = ResBinData.Instance.GetCorpsConfig(m_card.Id, 1).thumbName;
                    Icon.spriteName = thumbName;
                    Icon.MakePixelPerfect();
                    Icon.transform.localScale = Vector3.one;
                }
            }
            else if (m_card.CardType == BattleCardType.CARD_SKILL)
            {
                {
                    string skillIcon = ResBinData.Instance.GetPvpSkillInfoById(m_card.Id).skillIcon;
                    Icon.spriteName = skillIcon;
                    Icon.MakePixelPerfect();
                    Icon.transform.localScale = Vector3.one*2;
                }
            }
        }
    }

    public void OnPress(bool press)
    {
        // Only press-down is handled, and an empty slot still reports id 0.
        if (!press) { return; }
        MerSelectionRoot merSelectionRoot = gameObject.GetComponentInParent<MerSelectionRoot>();
        merSelectionRoot.OnSelMercenaryClicked(m_card.Id);
    }
}
