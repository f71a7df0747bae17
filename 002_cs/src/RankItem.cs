using UnityEngine;

/// <summary>
/// Ranking row holding a player's rank, name, points and rank change icons; playerID chooses whose
/// map the preview opens.
/// </summary>
public class RankItem :LoopItemObject {
	
	/// <summary>
	/// 编辑保存自身ID
	/// </summary>
	public int playerID=0;
	/// <summary>
	/// 排名图片
	/// </summary>
	public UISprite RankSprite;
	/// <summary>
	/// 排名数字
	/// </summary>
	public UILabel RankNum;
    /// <summary>
    /// 透镜按钮
    /// </summary>
    public GameObject SearchButton;
	/// <summary>
	/// 玩家名
	/// </summary>
	public UILabel PlayerName;
	/// <summary>
	/// 框图
	/// </summary>
	public UISprite Bordering;
	/// <summary>
	/// 奖励rect
	/// </summary>
	public GameObject RewardRect;
	/// <summary>
	/// 积分数量
	/// </summary>
	public UILabel EloNum;
    /// <summary>
    /// 菜单上方的排行积分奖励提示 
    /// </summary>
    public GameObject RewardRect1;
    public UILabel EloNum1;
	/// <summary>
	/// 排名提升
	/// </summary>
	public GameObject Up;
	/// <summary>
	/// 排名降低
	/// </summary>
	public GameObject Dowm;
	/// <summary>
	/// 排名不变
	/// </summary>
	public GameObject Equal;

	/// <summary>
	/// Raises the preview click button.
	/// </summary>
    public void OnPreviewClick()
    {
        // The search button's collider is disabled first so a second tap cannot start another map
        // load.
        SearchButton.collider.enabled = false;
        RankingMgr.Instance().RankGameObject.SetActive(false);
        Messenger.Broadcast(MSG_DEFINE.MSG_VIEW_CREATIONMAP);
        // Opens the player's map in view-only mode.
        MapController.Instance.EnterMap(playerID, MapController.EnumCreationType.CheckOtherPlayer, 0); // 查看模式
    }
    
}

/// <summary>
/// Row data for the ranking list, wrapping one player's rank info.
/// </summary>
public class LoopItemDataRank : LoopItemData 
{
	public LoopItemDataRank(cs.PlayerRankInfo myRanklist)
	{
		MyRanklist = myRanklist;
	}
	/// <summary>
	/// 排行对象
	/// </summary>
	public cs.PlayerRankInfo MyRanklist;
	/// <summary>
	/// ID
	/// </summary>
	public int Id;
}
