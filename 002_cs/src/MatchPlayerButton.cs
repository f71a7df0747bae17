/*
 * Drives one opponent button in the match-player scene: it tints itself with a colour index, shows
 * the opponent's rank, and starts the attack when clicked. Awake caches scene objects and the info
 * panel's resting position, Start applies colours, and Initialize or RefreshPlayerInfo fill the
 * display once `player` is assigned. A click checks power, blocks other buttons through the shared
 * `MatchScene.IsButtonDown` flag, and runs a zoom coroutine. That coroutine ends in ExecuteAttack,
 * which copies the opponent into BattleDataCenter, enters the preview map and unloads this scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MatchPlayerButton : MonoBehaviour
{
	float m_pastilleColorSaturation=0.8f;
	public int ColorID;
	public GameObject ZoomDestination;
	public List<UISprite> TintedSprites;
	public GameObject Pastille;

	public SceneManager SceneLoader;

	public UILabel NameLabel;
	public UILabel EloLabel;
	public UILabel LevelLabel;

	public UILabel GoldLabel;
	public UILabel StoneLabel;
	public UILabel WaterLabel;
	public UILayoutGroup GoldLayoutGroup;
	public UILayoutGroup StoneLayoutGroup;
	public UILayoutGroup WaterLayoutGroup;
	public Vector3 FirstLayoutPos;
	public Vector3 SecondLayoutPos;
	public Vector3 ThirdLayoutPos;

	public GameObject SelfIndicate;
	public GameObject smallLine;

	public MatchPlayerScene MatchScene;
	[HideInInspector]
	public MatchTargetsPlayer player;

	public UISprite SpriteLeague;
	public UISprite[] SpriteStars;

	bool Initialized = false;

	GameObject infoObj;
	Vector3 originPosition;

	/// <summary>
	/// Object names are built from ColorID, so ColorID 3 looks up "Info_Color03". The three layout
	/// positions set in the Inspector are replaced here by the groups' scene positions.
	/// </summary>
	void Awake()
	{
		MatchScene = GameObject.Find ("code").GetComponent<MatchPlayerScene> ();
		GameObject buttonObj =GameObject.Find("Info_Color0"+this.ColorID);
		infoObj = buttonObj.transform.FindChild("info").gameObject;
		// The fade methods below tween back to this cached position and slide out from it.
		originPosition = infoObj.transform.localPosition;

		FirstLayoutPos = GoldLayoutGroup.transform.localPosition;
		SecondLayoutPos = StoneLayoutGroup.transform.localPosition;
		ThirdLayoutPos = WaterLayoutGroup.transform.localPosition;

	}


	void Start()
	{

		foreach (UISprite tintedSprite in TintedSprites)
		{
			tintedSprite.color = ColorTool.GetColorFromIndex(ColorID);
		}

		//if it is the player's own color, then the button is disabled
		if (ColorID == DataCenter.Instance.player.colorIndex)
		{
			SetButtonEnable(false);
		}

		// Blends 80% of the colour with 20% white to lighten it. For example, red (1,0,0,1)
		// becomes (1,0.2,0.2,1).
		Pastille.GetComponent<UISprite>().color = ColorTool.GetColorFromIndex(ColorID)*m_pastilleColorSaturation+Color.white*(1-m_pastilleColorSaturation);
	}


	/// <summary>
	/// Turns the main collider and every BoxCollider on this object on or off, along with the
	/// pastille and the small line.
	/// </summary>
	public void SetButtonEnable(bool enable)
	{
		Pastille.SetActive(enable);
		
		//碰撞盒
		this.collider.enabled = enable;
		BoxCollider[] bcs = this.gameObject.GetComponents<BoxCollider>();
		foreach (BoxCollider bc in bcs)
		{
			bc.enabled=enable;
		}
		SetSmallLineVisible(enable);
	}

	public void SetSelfIndicate()
	{
		if (ColorID == DataCenter.Instance.player.colorIndex)
		{
			SelfIndicate.SetActive(true);
		}
		else
		{
			SelfIndicate.SetActive(false);
		}
	}

	public void SetSmallLineVisible(bool enable)
	{
		smallLine.SetActive(enable);
	}

	/// <summary>
	/// Unlike SetButtonEnable, this also reaches colliders on child objects, and it leaves the
	/// pastille and the line alone.
	/// </summary>
	public void ShowButtonComponent(bool show)
	{
		//隐藏后需要忽略掉的碰撞器
		foreach(Collider collider in this.GetComponentsInChildren<Collider>())
		{
			collider.enabled=show; 
		}
	}


	/// <summary>
	/// InfoFadeInLeft and InfoFadeInRight do the same thing: both fade every widget to full alpha
	/// and return the panel to its cached position over 0.3 s.
	/// </summary>
	public void InfoFadeInLeft()
	{
		if(infoObj==null)
			return;

		UIWidget[] uiwidgets=infoObj.GetComponentsInChildren<UIWidget>();
		foreach(UIWidget uiwidget in uiwidgets)
		{
			TweenAlpha.Begin(uiwidget.gameObject,0.3f,1);
		}
		TweenPosition.Begin(infoObj,0.3f, originPosition);
	}
	
	public void InfoFadeInRight()
	{
		if(infoObj==null)
			return;
		
		UIWidget[] uiwidgets=infoObj.GetComponentsInChildren<UIWidget>();
		foreach(UIWidget uiwidget in uiwidgets)
		{
			TweenAlpha.Begin(uiwidget.gameObject,0.3f,1);
		}
		TweenPosition.Begin(infoObj,0.3f, originPosition);
	}

	/// <summary>
	/// Fades the panel out while sliding it 100 units left of its resting position.
	/// InfoFadeAwayRight mirrors this with +100.
	/// </summary>
	public void InfoFadeAwayLeft()
	{
		if(infoObj==null)
			return;
		
		UIWidget[] uiwidgets=infoObj.GetComponentsInChildren<UIWidget>();
		foreach(UIWidget uiwidget in uiwidgets)
		{
			TweenAlpha.Begin(uiwidget.gameObject,0.3f,0);
		}
		TweenPosition.Begin(infoObj,0.3f, originPosition+new Vector3(-100,0,0));
	}
	
	public void InfoFadeAwayRight()
	{
		if(infoObj==null)
			return;
		
		UIWidget[] uiwidgets=infoObj.GetComponentsInChildren<UIWidget>();
		foreach(UIWidget uiwidget in uiwidgets)
		{
			TweenAlpha.Begin(uiwidget.gameObject,0.3f,0);
		}
		TweenPosition.Begin(infoObj,0.3f, originPosition+new Vector3(100,0,0));
	}

	/// <summary>
	/// Hides the label group and drops the opponent, so RefreshPlayerInfo does nothing until
	/// `player` is set again.
	/// </summary>
	public void clearData()
	{
		this.NameLabel.transform.parent.gameObject.SetActive(false);
		this.player = null;
		this.NameLabel.enabled=false;
		this.EloLabel.enabled=false;
		this.LevelLabel.enabled=false;
		this.SpriteLeague.enabled=false;
	}

	/// <summary>
	/// Runs the refresh only on the first call. Later updates must call RefreshPlayerInfo directly.
	/// </summary>
	internal void Initialize()//init player info lately
	{
		if(Initialized)
			return;
		Initialized = true;

		RefreshPlayerInfo();
	}

	public void RefreshPlayerInfo()
	{
		if(player!=null)
		{
			int RankSubsection=player.RankSubsection;
			// With RankSubsection 2 and three stars, stars 0 and 1 and their first children are
			// shown and star 2 is hidden. A value of 0 or less hides all of them.
			for(int i=0;i<SpriteStars.Length;i++)
			{
				SpriteStars[i].enabled=i<RankSubsection;
				SpriteStars[i].transform.GetChild(0).gameObject.SetActive(i<RankSubsection);
			}
			SpriteLeague.enabled = true;

			int RankSection = player.RankSection;
			// Any RankSection other than 0, 1 or 2, including a negative one, falls through to the
			// last sprite.
			if(RankSection == 0) SpriteLeague.spriteName = "Ranking_Hexa_0001";
			else if(RankSection == 1) SpriteLeague.spriteName = "Ranking_Hexa_0002";
			else if(RankSection == 2) SpriteLeague.spriteName = "Ranking_Hexa_0003";
			else SpriteLeague.spriteName = "Ranking_Hexa_0004";

			//if it is the player's own color, then the button is disabled
			if (ColorID == DataCenter.Instance.player.colorIndex && player.type != MatchTargetsPlayer.PlayerType.BossPlayer)
			{
				SetButtonEnable(false);
				SelfIndicate.SetActive(true);
			}
			else
			{
				// A boss keeps the button enabled even when it uses the player's own colour.
				SetButtonEnable(true);
				SelfIndicate.SetActive(false);
			}

			if (player.type == MatchTargetsPlayer.PlayerType.BossPlayer)
			{
				this.GoldLayoutGroup.gameObject.SetActive(false);
				// The header is looked up by name, for example "Color02/header". The lookup fails
				// if that object or its "hat" child is missing.
				var objHeader = GameObject.Find("Color0" + ColorID + "/header");
				objHeader.transform.FindChild("hat").gameObject.SetActive(false); 
				objHeader.GetComponent<UISprite>().spriteName = "bossimg";
				objHeader.transform.localScale = new Vector3(1.3f, 1.3f, 1.0f);
				this.Pastille.GetComponent<UISprite>().color = new Color(0.19607843f, 0.19607843f, 0.19607843f, 1f);
			}
		}
	}

	public void OnClick()
	{
		// The power check runs before the double-click guard. int.Parse throws if the
		// "PowerAttackCost" entry is not an integer.
		if (DataCenter.Instance.player.Power < int.Parse(ResBinData.Instance.GetDictionary ("PowerAttackCost"))) {
			MessageTips.CreateNormalTips(GameTools.GetText("PowerNotEnough"),null);
			return;
		}


		if (MatchScene.IsButtonDown)
			return; //防止按下连击

		// This flag lives on the shared scene object, so a click on any button blocks every other
		// button until it is cleared.
		MatchScene.IsButtonDown=true;
		this.gameObject.GetComponent<BoxCollider>().enabled = false;

		Messenger.Broadcast("MSG_MATCHPLAY_CLICK_ATTACK");
		
		// Disables box colliders on Color00 through Color05. Every one of these objects must
		// exist, or Find returns null and the loop fails.
		for (int i = 0; i < 6; ++i)
		{
			GameObject button = GameObject.Find("Color0" + i);
			BoxCollider[] bcs = button.GetComponents<BoxCollider>();
			foreach (BoxCollider bc in bcs)
			{
				bc.enabled = false;
			}
		}
		
		var root = GameObject.Find("Root_ColorWar");
		if(root!=null)
		{
			UIRoot uiRoot = root.GetComponent<UIRoot>();
			GameObject.Destroy(uiRoot.gameObject);
		}		
		
		StartCoroutine (GotoAttackAnimation(player));
	}
	private UICamera GetUICamera()
	{
		var UIContainerMatch=GameObject.Find("MatchContainer");
		
		return UIContainerMatch.GetComponentInParent<UICamera>();
	}


	IEnumerator GotoAttackAnimation(MatchTargetsPlayer player)
	{
		AudioController.Play ("Gui_Macro_ColorSelect_Outro");

		GameObject matchContainer = GameObject.Find("MatchContainer");
		Transform pa = this.gameObject.transform.parent;
		Transform grandpa = pa.parent;
		Transform grandgrandpa = grandpa.parent;
		// Multiplies the local scales of the three ancestors. For example, 1, 0.5 and 2 on x give
		// 1.
		Vector3 scale = new Vector3(
			pa.localScale.x * grandpa.localScale.x * grandgrandpa.localScale.x,
			pa.localScale.y * grandpa.localScale.y * grandgrandpa.localScale.y,
			pa.localScale.z * grandpa.localScale.z * grandgrandpa.localScale.z);
		//in MatchContainer,position=1*(mapposition+MemberButtonPosition)
		Vector3 newPosition= this.gameObject.transform.localPosition*scale.x+ZoomDestination.transform.localPosition*scale.x;
		// Only the x scale is used. Moving the container by the negated point puts the button's
		// zoom target at the container's origin.
		TweenPosition.Begin(matchContainer, 0.5f, -newPosition);

		// Shrinking the orthographic size to 0.01 over 0.5 s gives a strong zoom-in that runs
		// alongside the move.
		TweenOrthoSize.Begin(GetUICamera().gameObject,0.5f,0.01f);

		matchContainer.GetComponent<MatchContainer>().ResetButtonPosition();
		matchContainer.GetComponent<MatchContainer>().IsButtonAnimationShows=false;

		// The camera fade starts 0.3 s in. After another 0.3 s the pastille's parent turns black
		// and the attack begins.
		yield return new WaitForSeconds (0.3f);
		
		CameraFade.ShowFade(CameraFade.AnimationType.Fade);
		
		yield return new WaitForSeconds (0.3f);
		
		TweenColor.Begin(Pastille.transform.parent.gameObject,0.1f,Color.black);
		ExecuteAttack(player);
	}

	void ExecuteAttack(MatchTargetsPlayer player)
	{
		// Raises a territory count below 2 to 2, so 0 becomes 2, while 5 is kept. This value is
		// then stored as the opponent's territory count.
		if(player.UnlockedMaxTerritoryID<2)player.UnlockedMaxTerritoryID = 2;
		//the battle data center stores the data for further use
		BattleDataCenter battleDataCenter = BattleDataCenter.Instance;
		battleDataCenter.OpponentPlayerId = player.ID;
		battleDataCenter.OpponentPlayerName = player.Name;
		battleDataCenter.OpponentColor = player.Color;
		battleDataCenter.BossId = player.BossId;
		battleDataCenter.OppoentPlayerTerritoryCount = player.UnlockedMaxTerritoryID;
		GameTools.EnemyColor = player.Color; 
		// Set match area info
		MapController.Instance.curPreviewArea = player.SceneId;

		// Enter preview map.
		MapController.Instance.EnterMap(player.ID, MapController.EnumCreationType.PreviewOpponentPlayer, MatchPlayerScene.GuideFightMode);
		// GuideFightMode is passed once to EnterMap and then reset, so it applies to this attack
		// only.
		MatchPlayerScene.GuideFightMode = 0;

		SceneLoader.UnloadScene("MatchPlayer");
	}

}
