/*
 * Shows one battle card slot in the PVP scoring screen. A real card gets the given tint, a level
 * label and an icon picked by its card type. A null card hides every part except a dark,
 * half-transparent back, so callers pass null for empty slots.
 */
using UnityEngine;
using cs;

public class CardItemView : MonoBehaviour
{
    public UISprite cardBack;
    public UISprite cardLight;
    public UISprite cardSprite;
    public UILabel cardlevel;
    public UISprite lvBack;

    public void SetView(CSBattleCard card, Color color)
    {
        if (card != null)
        {
            // The tint keeps the alpha of the passed colour, so a slot used again after being
            // empty takes its alpha from the colour.
            cardBack.color = color;
            cardLight.enabled = true;
            cardSprite.enabled = true;
            cardlevel.enabled = true;
            lvBack.enabled = true;

            cardlevel.text = string.Format("lv{0}", card.Level);
            // Card types other than soldier and skill leave spriteName as it was, so the previous
            // icon stays.
            switch (card.CardType)
            {
                case BattleCardType.CARD_SOLDIER:
                    dataconfig.corpsConfig corpsConfig = ResBinData.Instance.GetCorpsConfig(card.Id, card.Level);                   
                    cardSprite.spriteName = corpsConfig.thumbName;
                    break;
                case BattleCardType.CARD_SKILL:
                    dataconfig.PvpSkillInfo skillInfo = ResBinData.Instance.GetPvpSkillInfoById(card.Id);
                    cardSprite.spriteName = skillInfo.skillIcon; ;
                    break;
            }
            // MakePixelPerfect sets the sprite's native size, and the 0.8 scale then shrinks that
            // size. Reversing the two steps would lose the scale.
            cardSprite.MakePixelPerfect();
            cardSprite.transform.localScale = Vector3.one * 0.8f;
        }
        else
        {
            cardBack.color = Color.black;
            // Setting alpha after colour overrides Color.black's alpha of 1, giving 69/200 =
            // 0.345.
            cardBack.alpha = 69f / 200;
            cardLight.enabled = false;
            cardSprite.enabled = false;
            cardlevel.enabled = false;
            lvBack.enabled = false;
        }
    }
}
