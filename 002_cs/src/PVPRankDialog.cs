/*
 * Holds a row view for the ranking lists and three data wrappers, one each for the points,
 * win-percentage and win-streak rankings. The item's fields point to its row widgets, and
 * ShowAnimation fades the row in.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVPRankItem : LoopItemObject
{
	public int playerID;
	public UISprite RankSprite;
	public UILabel RankNum;
	public UILabel PlayerName;
	public UISprite Bordering;
	public GameObject RewardRect;
	public UILabel EloNum;
	public List<GameObject> ranksps;
	public List<GameObject> RankTypeIcons;
	public List<GameObject> RankChangeSps = new List<GameObject>();

	public void OnPreviewClick()
	{
		// Hides the ranking screen's root object.
		RankingMgr.Instance().RankGameObject.SetActive(false);
	}

	public void ShowAnimation()
	{
		UISprite[] sps = (base.gameObject).GetComponentsInChildren<UISprite>();
		UILabel[] labs = (base.gameObject).GetComponentsInChildren<UILabel>();
		for (int j = 0; j < sps.Length; j++)
		{
			// The SelfOutline sprite is skipped, so it keeps its current alpha while everything
			// else fades from 0 to 1 over 0.5 seconds.
			if (sps[j].name == "SelfOutline")
			{
				continue;
			}
			
			sps[j].alpha = 0;
			TweenAlpha.Begin(sps[j].gameObject, 0.5f, 1);
		}
		for (int j = 0; j < labs.Length; j++)
		{
			labs[j].alpha = 0;
			TweenAlpha.Begin(labs[j].gameObject, 0.5f, 1);
		}
	}
}


public class LoopItemDataPVPPointRank : LoopItemData
{
	public cs.PvPPointsInfo MyRanklist;
	/// <summary>
	/// Not set by the constructor, so it stays 0 until assigned elsewhere.
	/// </summary>
	public int Id;

	public LoopItemDataPVPPointRank(cs.PvPPointsInfo myRanklist)
	{
		this.MyRanklist = myRanklist;
	}
}

public class LoopItemDataPVPWinPercentRank : LoopItemData
{
	public cs.PvPWinPercentInfo MyRanklist;
	public int Id;

	public LoopItemDataPVPWinPercentRank(cs.PvPWinPercentInfo myRanklist)
	{
		this.MyRanklist = myRanklist;
	}
}

public class LoopItemDataPVPWinStreakRank : LoopItemData
{
	public cs.PvPWinStreakInfo MyRanklist;
	public int Id;

	public LoopItemDataPVPWinStreakRank(cs.PvPWinStreakInfo myRanklist)
	{
		this.MyRanklist = myRanklist;
	}
}
