/*
 * Fills an activity panel: the description label gets text looked up from the activity's content
 * key, and each currency award is drawn into a numbered child slot under AwardGo. SetDescription
 * walks the award lists in parallel and hands each currency entry to SetAwardView, whose result
 * decides whether AwardGo is shown.
 */
using UnityEngine;

using cs;

public class ActivityDescripter : MonoBehaviour
{
    public UILabel LbDescription;

    public GameObject AwardGo;

    public void SetDescription(Activity activity)
    {
        LbDescription.text = GameTools.GetText(activity.m_contentKey);
        // awardKeys and awardNums are read at the same index as awardTypes, and each currency
        // entry overwrites AwardGo's active state, so the last one decides it.
        for (int i=0;i<activity.awardTypes.Count;i++)
        {
            if(activity.awardTypes[i]==(int)EnmAwardType.CS_Currency)
            {                
                if(SetAwardView(i+1,activity.awardKeys[i],activity.awardNums[i]))
                {
                    AwardGo.SetActive(true);
                }
                else
                {
                    AwardGo.SetActive(false);
                }
            }
            else
            {
                Logger.LogError("award type is error");
            }
        }
    }

    public bool SetAwardView(int index,int key,int amount)
    {
        // Slots are one-based, so list entry 0 is drawn into the child named "Award1".
        Transform award = AwardGo.transform.Find("Award"+index.ToString());
        UISprite sprite = null;
        UILabel label = null;
        if (award!=null)
        {
            sprite = award.Find("Icon").GetComponent<UISprite>();
            label = award.Find("Label").GetComponent<UILabel>();
        }
        else
        {
            return false;
        }
        if(key==(int)EnmCurrencyType.DIAMOND)
        {
            sprite.spriteName = "Strong_currency";
        }
        else if(key==(int)EnmCurrencyType.GOLD)
        {
            sprite.spriteName = "Weak_currency";
        }
        else
        {
            Logger.LogError("award key is error");
            return false;
        }
        label.text = amount.ToString();
        return true;
    }
}
