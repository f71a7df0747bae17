/*
 * Fills the preview's mercenary list from the summon config. It skips summonType 101 and finds
 * each entry's UI item by a path built from its summonType.
 */
using UnityEngine;
using cs;

public class PreviewMercenaryList : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		dataconfig.summonArray summonArray = ResBinData.Instance.GetSummonArray();
		foreach (dataconfig.summon mercenaryId in summonArray.items)
		{
			if (mercenaryId.summonType == 101)
			{
				continue;
			}
			
			UISprite listItemSprite = transform.Find("bottom/mercenaryItemUI/mercenaryitemList/menceraryItem_" +
			                mercenaryId.summonType + "/icon").GetComponent<UISprite>();
			Transform lockImageTransform = transform.Find("bottom/mercenaryItemUI/mercenaryitemList/menceraryItem_" +
			                                    mercenaryId.summonType + "/lockImage");
			UILabel listItemLabel = transform.Find("bottom/mercenaryItemUI/mercenaryitemList/menceraryItem_" +
			                               mercenaryId.summonType + "/maxCountBoard/maxCountText").GetComponent<UILabel>();
			
			// Types present in SummonManager.SummonData show their count at near-full alpha. Other
			// types show the lock image and are dimmed to 0.4 alpha.
			if (SummonManager.SummonData.ContainsKey(mercenaryId.summonType))
			{
				listItemLabel.text = SummonManager.SummonData[mercenaryId.summonType].ToString();
				listItemSprite.alpha = 0.99f;
			}
			else
			{
				lockImageTransform.gameObject.SetActive(true);
				listItemSprite.alpha = 0.4f;
			}
		}
	}
}
