/*
 * Ranking dialog that switches rank panels through a row of toggle buttons, each carrying a
 * TyeRanking component. Awake caches the two sub-panels, initializes RankingMgr, and marks the
 * toggle whose ButtonIndex is 1 as selected. A click selects one toggle, shows the ShowTypePanel
 * at the same array index, refreshes every button's look and calls OnClic on the selected toggle.
 * ShowRankingSystem opens the dialog with both sub-panels transparent; OnContext fades them in and
 * OnClose fades them out over 0.1 seconds.
 */
using UnityEngine;

public class RankingController : UIDialog {
	
	public GameObject[] ToggleTypeRank;
	public GameObject[] ShowTypePanel;
	public GameObject RankingEntryPrefab;
	public GameObject MyRankingObject;
	public GameObject RankLogo;
	public GameObject CloseButton;
	public GameObject RankDescriptButton;
	public UILabel LabelDescript;
	public GameObject[] RandGrading;
	private UIPanel subPanel;
	private UIPanel subPanel1;

	// Use this for initialization
	void Awake(){
		// Both panels are found by child path; if either child is missing, Find returns null and
		// Awake throws.
		subPanel = transform.Find("chgt/PanelDiary").gameObject.GetComponent<UIPanel>();
		subPanel1 = transform.Find("chgt/PanelAll").gameObject.GetComponent<UIPanel>();
		// RankingMgr gets its network and player references here, before Start wires up the toggle
		// clicks.
		RankingMgr.Instance().Initilize();
		Reset();
	}
	void Start () {
		for (int i=0; i<ToggleTypeRank.Length; i++)
		{
			UIEventListener.Get(ToggleTypeRank[i]).onClick = TypeChalengeShow;
		}
	}
	
	/// <summary>
	/// Toggles and panels are paired by index. Clicking ToggleTypeRank[2], for example, activates
	/// ShowTypePanel[2] and deactivates every other panel.
	/// </summary>
	void TypeChalengeShow(GameObject go){
		for(int i=0;i<ToggleTypeRank.Length;i++){
			if(go == ToggleTypeRank[i]){
				SetShowPanel(i);
				go.GetComponent<TyeRanking>().state = TyeRanking.ButtonStat.OnClick;
				go.GetComponent<TyeRanking>().SetTip();
			}else{
				ToggleTypeRank[i].GetComponent<TyeRanking>().state = TyeRanking.ButtonStat.OutClick;
				go.GetComponent<TyeRanking>().SetTip();
			}
		}
		SetButtonShow();
		if(go.GetComponent<TyeRanking>().state == TyeRanking.ButtonStat.OnClick){
			go.GetComponent<TyeRanking>().OnClic();
		}
	}
	public void ShowRankingSystem(){
		OnCreate();
		subPanel.GetComponent<UIPanel>().alpha = 0f;
		subPanel1.GetComponent<UIPanel>().alpha = 0f;
		// Only the live cache is cleared. RankingMgr keeps its separate copy of the last
		// responses, so a later timeout can still restore them.
		RankingMgr.Instance().MyWorldRankingInfo.Clear();
		WaitSecendShow();
		// Gives RankingMgr a reference to this dialog's object.
		RankingMgr.Instance().RankGameObject = gameObject;
	}
	protected override void OnContext(){
		TweenAlpha.Begin(subPanel.gameObject,0.1f, 1f);
		TweenAlpha.Begin(subPanel1.gameObject,0.1f, 1f);
	}
	/// <summary>
	/// Runs on open, so the toggle left selected by Reset or by the last click is activated again.
	/// </summary>
	void WaitSecendShow(){
		for(int i=0;i<ToggleTypeRank.Length;i++){
			ToggleTypeRank[i].GetComponent<TyeRanking>().SetTip();
			if(ToggleTypeRank[i].GetComponent<TyeRanking>().state == TyeRanking.ButtonStat.OnClick){
				ToggleTypeRank[i].GetComponent<TyeRanking>().OnClic();
			}
		}
	}
	void SetShowPanel(int index){
		for(int i=0;i<ShowTypePanel.Length;i++)
		{
			if(i==index)
			{
				ShowTypePanel[i].SetActive(true);
			}else{
				ShowTypePanel[i].SetActive(false);
			}
		}
	}
	// Update is called once per frame
	void Update () {
	}
	void Reset(){
		Initialization();
		SetButtonShow();
	}
	/// <summary>
	/// Exactly the toggles with ButtonIndex 1 start selected; all the others start deselected.
	/// </summary>
	void Initialization(){
		for(int i=0;i<ToggleTypeRank.Length;i++)
		{
		     TyeRanking type = ToggleTypeRank[i].GetComponent<TyeRanking>();
			if(type.ButtonIndex == 1)
			{
				type.state = TyeRanking.ButtonStat.OnClick;
			}else{
				type.state = TyeRanking.ButtonStat.OutClick;
			}
		}
	}
	public override void OnClose(){
		TweenAlpha.Begin(subPanel.gameObject,0.1f, 0f);
		TweenAlpha.Begin(subPanel1.gameObject,0.1f, 0f);
		base.OnClose();
	}
	public static new RankingController Create() {
		return UIDialog.Create<RankingController>("Prefab/Dialog/RankingTweenDialog");
	}
	
	void SetButtonShow(){
		for(int i=0;i<ToggleTypeRank.Length;i++)
		{
			TyeRanking type = ToggleTypeRank[i].GetComponent<TyeRanking>();
			type.SetButtonShow();
		}
	}

}
