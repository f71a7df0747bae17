/*
 * Fills a two-sided match preview panel from static player and defender info that must be assigned
 * before Start runs. Start caches the ELO labels and level bars by scene name, then
 * SetPlatesAndEloScore sets rank plates, alliance colour and logo, stars and ELO.
 * FillUiInformations then sets names, level bars and the pillage resource amounts. Because the
 * data fields are static, every instance of this view reads the same values. StarCount and
 * GetXpPercent compute star counts and XP progress from raw numbers.
 */
using UnityEngine;
using Framework;
using cs;
using Network;

public class PreviewUIView : MonoBehaviour
{
	/// <summary>
	/// Static, so setting these through the properties affects every instance.
	/// </summary>
	private static BaseInfoType	m_playerInfo;
	private static BaseInfoType	m_defenderInfo;
	private static int			m_pillageMaxMoney;
	private static int			m_pillageMaxStone;
	private static int			m_pillageMaxSteel;
	
	public static BaseInfoType PlayerInfo
	{
		get { return m_playerInfo; }
		set { m_playerInfo = value; }
	}

	public static BaseInfoType DefenderInfo
	{
		get { return m_defenderInfo; }
		set { m_defenderInfo = value; }
	}

	public static int PillageMaxMoney
	{
		get { return m_pillageMaxMoney; }
		set { m_pillageMaxMoney = value; }
	}

	public static int PillageMaxStone
	{
		get { return m_pillageMaxStone; }
		set { m_pillageMaxStone = value; }
	}

	public static int PillageMaxSteel
	{
		get { return m_pillageMaxSteel; }
		set { m_pillageMaxSteel = value; }
	}
	
	UILabel	m_LeftPlayerELOLabel;
	UILabel m_RightPlayerELOLabel;
	GameObject m_LeftPlayerPanel;
	GameObject m_RightPlayerPanel;

	private bool isPreviewUI;
	void Start()
	{
		// True for any creation type other than PlayerCreation; it only decides which star sprite
		// each side gets.
		isPreviewUI = MapController.Instance.enterCreationType != MapController.EnumCreationType.PlayerCreation;
		m_LeftPlayerELOLabel = GameObject.Find("LeftPlayerELOLabel").GetComponent<UILabel>();
		m_RightPlayerELOLabel = GameObject.Find("RightPlayerELOLabel").GetComponent<UILabel>();
		m_LeftPlayerPanel = GameObject.Find("LevelBar_left");
		m_RightPlayerPanel = GameObject.Find("LevelBar_right");
		SetPlatesAndEloScore();
		FillUiInformations();
	}
	
	void Update()
	{
	}
	
	void SetPlatesAndEloScore()
	{
		#region player plate
		UISprite attackLeagueSprite = GameObject.Find("LeagueAttack").GetComponent<UISprite>();
		// RankSection values 0 to 4 pick a plate sprite; any other value leaves the sprite
		// unchanged.
		if (m_playerInfo.RankSection == 0)
		{
			attackLeagueSprite.spriteName = "NoRank";		
		}
		if (m_playerInfo.RankSection == 1)
		{
			attackLeagueSprite.spriteName = "Plate_1_bronze";	
		}
		if (m_playerInfo.RankSection == 2)
		{
			attackLeagueSprite.spriteName = "Plate_2_silver";	
		}
		if (m_playerInfo.RankSection == 3) 
		{
			attackLeagueSprite.spriteName = "Plate_3_gold";	
		}
		if (m_playerInfo.RankSection == 4)
		{
			attackLeagueSprite.spriteName = "Plate_4_platinium";		
		}

		if( m_playerInfo.AllianceSignet>0 ){
			// AllianceSignet is 1-based and packs colour and logo: with 23, (23-1)/10 gives colour
			// index 2 and (23-1)%10 gives logo index 2, shown as "LegionLogo3".
			int  iColor = (m_playerInfo.AllianceSignet-1)/10;
			int iLogoIndex = (m_playerInfo.AllianceSignet-1)%10;
			GameObject.Find("pastilleAttack").GetComponent<UISprite>().color = ColorTool.GetColorFromIndex(iColor);
			GameObject.Find("LogoAttack").GetComponent<UISprite>().spriteName = "LegionLogo"+(iLogoIndex+1).ToString();
		}else{
			// Without an alliance, the badge takes the player's own colour and the logo is hidden.
			GameObject.Find("pastilleAttack").SetActive(true);
			GameObject.Find("pastilleAttack").GetComponent<UISprite>().color = ColorTool.GetColorFromIndex(m_playerInfo.PlayerColor);
			GameObject.Find("LogoAttack").SetActive( false );
		}
		#endregion

		#region defender information
		UISprite defenceLeagueSprite = GameObject.Find("LeagueDef").GetComponent<UISprite>();
		if (m_defenderInfo.RankSection == 0)
		{
			defenceLeagueSprite.spriteName = "NoRank";		
		}
		if (m_defenderInfo.RankSection == 1)
		{
			defenceLeagueSprite.spriteName = "Plate_1_bronze";	
		}
		if (m_defenderInfo.RankSection == 2)
		{
			defenceLeagueSprite.spriteName = "Plate_2_silver";	
		}
		if (m_defenderInfo.RankSection == 3) 
		{
			defenceLeagueSprite.spriteName = "Plate_3_gold";	
		}
		if (m_defenderInfo.RankSection == 4)
		{
			defenceLeagueSprite.spriteName = "Plate_4_platinium";		
		}
		if( m_defenderInfo.AllianceSignet>0 ){
			// Same signet decoding as the attacker side.
			int  iColor = (m_defenderInfo.AllianceSignet-1)/10;
			int iLogoIndex = (m_defenderInfo.AllianceSignet-1)%10;
			GameObject.Find("pastilleDef").GetComponent<UISprite>().color = ColorTool.GetColorFromIndex(iColor);
			GameObject.Find("Logodef").GetComponent<UISprite>().spriteName = "LegionLogo"+(iLogoIndex+1).ToString();
		}else{
			GameObject.Find("pastilleDef").SetActive(true);
			GameObject.Find("pastilleDef").GetComponent<UISprite>().color = ColorTool.GetColorFromIndex(m_defenderInfo.PlayerColor);
			GameObject.Find("Logodef").SetActive( false );
		}

		#endregion
		// star count
		int starRankCount = m_playerInfo.RankSubsection;
		// RankSubsection stars are shown through alpha; with 2, stars 0 and 1 are opaque and star
		// 2 is transparent.
		for (int i = 0; i < 3; i++)
		{			
			UISprite starSprit = GameObject.Find("StarAtt_" + i).GetComponent<UISprite>();
			starSprit.alpha = (starRankCount > i) ? 1 : 0;
			// The two sides swap star sprites depending on isPreviewUI.
			starSprit.spriteName = !isPreviewUI ? "Star_ok" : "Star_ok_attack";
		}
		
		starRankCount = m_defenderInfo.RankSubsection;
		for (int i = 0; i < 3; i++)
		{
			UISprite starSprit = GameObject.Find("StarDef_" + i).GetComponent<UISprite>();
			starSprit.alpha = (starRankCount > i) ? 1 : 0;
			// Uses the opposite choice to the attacker loop.
			starSprit.spriteName = !isPreviewUI ? "Star_ok_attack" : "Star_ok";
		}

		m_LeftPlayerELOLabel.text = m_playerInfo.PlayerElo.ToString();
		m_RightPlayerELOLabel.text = m_defenderInfo.PlayerElo.ToString();
	}

	void FillUiInformations()
	{
		GameObject.Find("LabelPseudo_left").GetComponent<UILabel>().text = m_playerInfo.Name;
		GameObject.Find("LabelOpponent").GetComponent<UILabel>().text = m_defenderInfo.Name;

		// player
		m_LeftPlayerPanel.GetComponent<UISlider>().value = GetXpPercent(m_playerInfo.PlayerLevel, m_playerInfo.PlayerXp);
		m_LeftPlayerPanel.transform.FindChild("lvlTxt").GetComponent<UILabel>().text = m_playerInfo.PlayerLevel.ToString();

		// opponent
		m_RightPlayerPanel.GetComponent<UISlider>().value = 0;
		m_RightPlayerPanel.transform.FindChild("lvlTxt").GetComponent<UILabel>().text = m_defenderInfo.PlayerLevel.ToString();

		// Pillage amounts appear only when previewing an opponent; each resource group is hidden
		// when its maximum is zero or less, and all three are hidden in other modes.
		if( MapController.Instance.enterCreationType == MapController.EnumCreationType.PreviewOpponentPlayer ) {
			m_RightPlayerPanel.transform.FindChild("WeakMoney").FindChild("WeakMoneyLabel").GetComponent<UILabel>().text = m_pillageMaxMoney.ToString(); 
			m_RightPlayerPanel.transform.FindChild("WeakStone").FindChild("WeakStoneLabel").GetComponent<UILabel>().text = m_pillageMaxStone.ToString(); 
			m_RightPlayerPanel.transform.FindChild("WeakSteel").FindChild("WeakSteelLabel").GetComponent<UILabel>().text = m_pillageMaxSteel.ToString(); 

            if (m_pillageMaxMoney <= 0) {
                m_RightPlayerPanel.transform.FindChild("WeakMoney").gameObject.SetActive(false); 
            }

            if (m_pillageMaxStone <= 0) {
                m_RightPlayerPanel.transform.FindChild("WeakStone").gameObject.SetActive(false); 			
            }

            if (m_pillageMaxSteel <= 0) {
                m_RightPlayerPanel.transform.FindChild("WeakSteel").gameObject.SetActive(false); 			
            }
		} else {
			m_RightPlayerPanel.transform.FindChild("WeakMoney").gameObject.SetActive(false); 
			m_RightPlayerPanel.transform.FindChild("WeakStone").gameObject.SetActive(false); 
			m_RightPlayerPanel.transform.FindChild("WeakSteel").gameObject.SetActive(false); 
		}
	}

	/// <summary>
	/// League 1 gives (elo-500)/100+1, so 750 yields 3 and 850 yields 4, which is cut to 3. Integer
	/// division truncates toward zero, so 450 still gives 1. Leagues 2 and 3 use 900/200 and
	/// 1800/300 the same way. Leagues 0 and 4, and any other league, give 0.
	/// </summary>
	public int StarCount(int elo, int league)
	{
		int Starcount = 0;
		if (league == 0)
		{
			Starcount = 0;
		}
		
		if (league == 1)
		{
			Starcount = ((elo - 500) / 100) + 1;
			if (Starcount == 4)
			{ 
				Starcount = 3;
			}
		}
		
		if (league == 2)
		{
			Starcount = ((elo - 900) / 200) + 1;
			if (Starcount == 4)
			{ 
				Starcount = 3;
			}
		}
		if (league == 3)
		{
			Starcount = ((elo - 1800) / 300) + 1;
			if (Starcount == 4)
			{ 
				Starcount = 3; 
			}
		}
		if (league == 4)
		{
			Starcount = 0;
		}
		// Bounds results the "== 4" checks miss, for example elo 1200 in league 1 (8 becomes 3) or
		// elo 250 (-1 becomes 0).
		Starcount = Mathf.Clamp (Starcount, 0, 3);
		return Starcount;
	}

	/// <summary>
	/// Returns progress between the XP threshold of lv and that of lv+1; with thresholds 100 and
	/// 300 and xp 250, it gives 150/200 = 0.75.
	/// </summary>
	public float GetXpPercent( int lv, int xp )
	{
		int curLvXp = ResBinData.Instance.GetPlayerLevelInfoByLv( lv ).xp;
		int nextLvXp = ResBinData.Instance.GetPlayerLevelInfoByLv( lv + 1 ).xp;
		float percent = 1f;
		// When the next threshold is not higher than the current one, the bar stays full at 1.
		if( curLvXp >= nextLvXp ) {
		} else {
			// The result is not clamped, so xp below the current threshold gives a negative value.
			percent = ( xp - curLvXp ) / ( float )( nextLvXp - curLvXp );
		}
		return percent;
	}
}
