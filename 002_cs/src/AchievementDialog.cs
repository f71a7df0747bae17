/*
 * Shows the achievement list. Create loads the dialog prefab. SetView loads success data, fills
 * the panel and broadcasts an update message for each achievement id while the list stays
 * transparent. OnContext later makes the list visible, shows the unlocked entries and resets its
 * scrolling. On close, the diary sub panel fades out and OnFinal destroys the dialog object.
 */
using UnityEngine;

public class AchievementDialog : UIDialog 
{
	
	public UnityEngine.GameObject CloseButton;

	private UIPanel panel;
	private GameObject subPanel;
	private UIPanel ListPanel;

	void Awake()
	{
		panel = GetComponent<UIPanel>();
		subPanel = transform.Find("chgt/PanelDiary").gameObject;
		ListPanel = subPanel.GetComponent<UIPanel>();

		if (GuideManage.Instance != null) {
			GuideManage.Instance.GuideFinderHelper.Buttons.Add (CloseButton);
		}
		
	}
	public void SetView()
	{
		SuccesManager.Instance.GetSuccessData();
		OnCreate();
		SuccesManager.Instance.PopulatePanel(panel);
		foreach (var item in Framework.GameKernel.Get<AchievementManager>().GetAchievements())
		{
			Messenger.Broadcast<string>("MSG_ACHIEVEMENT_UPDATE", item.data.Id);	
		}
		ListPanel.alpha =0f;
	}
	protected override void OnContext()
	{
		ListPanel.alpha =1f;
		GameObject diaryCategory = transform.Find("chgt/PanelDiary/GridDiary").gameObject;

		SuccesGridManager sgm = diaryCategory.GetComponentInChildren<SuccesGridManager>();
		sgm.ShowCategory(SuccesManager.Instance.GetUnlockedInCategory());
		GetComponentInChildren<UIGrid> ().repositionNow = true;
		Vector4 clipping = ListPanel.clipRange;
		// 4-19 evaluates to -15. Resetting both the clip y offset and the panel's local position
		// returns the scroll view to its start each time the dialog is shown.
		clipping.y = 4-19;
		ListPanel.clipRange = clipping;
		ListPanel.transform.localPosition = new Vector3 (20, -460,0);	//reposition the clip range when reactivated/ show the achievement dialog
	}
	public override void OnClose() 
	{
		// Fades only the diary sub panel, over 0.1 seconds, before the base close logic runs.
		TweenAlpha.Begin(subPanel, 0.1f, 0f);
		base.OnClose();
	}
	
	protected override void OnFinal()
	{
		Destroy(gameObject);
	}
	
	public static AchievementDialog Create()
	{
		return UIDialog.Create<AchievementDialog>("Prefab/Dialog/AchievementDialog");
	}
}
