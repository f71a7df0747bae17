/*
 * Drives one summon-soldier button in the battle UI. SetSolidersData places the button, sets its
 * icon and works out its energy cost. RefreshEnegryProgress turns the current energy into a fill
 * amount, a count of affordable summons and a ready flag. SummonSolider checks that flag, sends a
 * lock-step summon command and starts the shared cooldown, while StartCDShow and Update animate
 * the cooldown shadow.
 */
using UnityEngine;
using cs;

public class SummonSoliderManager : MonoBehaviour {
	
	/// <summary>
	/// Number of summons the current energy pays for, recomputed on each energy refresh.
	/// </summary>
	private int m_curSummonCount = 0;
	/// <summary>
	/// The cost is truncated to an integer but kept as a float, so the energy division in
	/// RefreshEnegryProgress is a float division.
	/// </summary>
	public float m_summonEnegryNum = 0f;
	private Vector3 m_summerSoliderPos;
	private int m_soliderID;
	public int m_soldierLevel;
	private GameObject summonWhiteBoard;
    /// <summary>
    /// Horizontal spacing and the first slot's x position for the buttons. Debug summon mode moves
    /// the first slot to -200.
    /// </summary>
    float deletaStepPos = 90;
    float defaultPos = 122;

    public int curSummonCount
	{
		get
		{
			return m_curSummonCount;
		}
	}
	
	public void SetSolidersData(int soliderID, int soldierLevel, int countID, bool isLock)
    {
        if (GlobalsVariables.Debug.IsSummonDebug)
        {
            defaultPos = -200;
        }

        // Soldier 712 is also recorded as the initial soldier on the match gameplay if one exists,
        // and otherwise on the guide gameplay.
        if (soliderID == 712)
        {
            if (MatchBattleGamePlay.Instance)
            {
                MatchBattleGamePlay.Instance.InitialSoldierID = soliderID;
                MatchBattleGamePlay.Instance.InitialSoldierLV = soldierLevel;
            }
            else if (GuideBattleGamePlay.Instance)
            {
                GuideBattleGamePlay.Instance.InitialSoldierID = soliderID;
                GuideBattleGamePlay.Instance.InitialSoldierLV = soldierLevel;
            }
        }

		m_soliderID = soliderID;
        m_soldierLevel = soldierLevel;
		Transform iconTransform = this.transform.Find("icon");
		Transform iconWhiteTransform = this.transform.Find("icon_white");
		UISprite iconScript = iconTransform.GetComponent<UISprite>();
		UISprite iconWhiteScript = iconWhiteTransform.GetComponent<UISprite>();
		UISprite soliderBorderScript = this.transform.Find("summonSoliderBoard").GetComponent<UISprite>();
        shadow = this.transform.Find("cdImage").GetComponent<UISprite>();
        summonWhiteBoard = this.transform.Find("whiteBoard").gameObject;
        soliderBorderScript.color = DataCenter.Instance.player.color;

		iconScript.spriteName = ResBinData.Instance.GetCorpsConfig(soliderID, 1).thumbName;
		iconWhiteScript.spriteName = ResBinData.Instance.GetCorpsConfig(soliderID, 1).thumbName + "_white";
        iconScript.MakePixelPerfect();
        iconWhiteScript.MakePixelPerfect();
        transform.localScale = new Vector3(0.8f, 0.8f, 1f);

        transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		// Slots are laid out from countID 1: countID 3 gives 122 + 2 * 90 = 302.
		transform.localPosition = new Vector3( defaultPos + (countID - 1)*deletaStepPos, 20f, 0f);

		int costBase = ResBinData.Instance.GetCorpsConfig(m_soliderID, 1).summonCost;

        int costParm = ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel).costParm;
        float costParmFactor = float.Parse(ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel).costParmFactor, System.Globalization.CultureInfo.InvariantCulture);
        // Cost is (int)(base * factor + parm); for example base 10, factor 1.2 and parm 3 gives
        // 15.
        m_summonEnegryNum = (int)(costBase * 1f * (1f * costParmFactor) + costParm);
	
		// Stored at the resting height of 20, before any raise to 35 from RefreshEnegryProgress.
		m_summerSoliderPos = transform.localPosition;
		this.transform.Find("maxSummonBoard/maxSummonLabel").GetComponent<UILabel>().text = m_summonEnegryNum.ToString();
	}

	public Vector3 GetSummonSoldierPos()
	{
		return m_summerSoliderPos;
	}
	
	public void SummonSolider()
	{
        if (!SummonManager.Instance.EnableSummon)
        {
            return;
        }
        
		if ( CanSummonSolider() )
		{
			var summonNum = ResBinData.Instance.GetCorpsConfig(m_soliderID, 1).summonCount;

            // Soldier 701 summons extra units when the mercenary skill tree bonus is active.
            if (MercenariesManager.Instance.NoNameAInfos.SkillTreeOne && m_soliderID == 701)
            {
                summonNum += MercenariesManager.Instance.NoNameAInfos.skillTreeOneSumNum;
            }

			SummonAction(m_soliderID, m_soldierLevel, summonNum);
			if (m_curSummonCount > 0)
			{
				m_curSummonCount--;

                if (m_soliderID != 101)
                {
                    SkillEffectAnimationManager.Instance().SwitchBool = true;
                }


            }

			// The effect's start is this button's world position. The button is then briefly moved
			// 100 local units up to sample the target's world position, and moved back.
			SkillEffectAnimationManager.Instance ().StarPosition = this.gameObject.transform.position;
			this.gameObject.transform.localPosition += new Vector3(0f, 100f, 0f);
			SkillEffectAnimationManager.Instance ().ProcessPosition = this.gameObject.transform.position;
			this.gameObject.transform.localPosition -= new Vector3(0f, 100f, 0f);
            Messenger.Broadcast<string>("MSG_GUIDE_BUTTON_CLICKED", "pvesummoned");
        }
		else
		{
            MessageTips.CreateWarningTips(GameTools.GetText("UI_error2"), null);
		}
	}

	public void SummonAction( int summonType, int summonLevel, int summonNum, bool isPlayerSummon = true )
	{
		DoSummonAction(summonType, summonLevel, summonNum, isPlayerSummon);
		SummonManager.Instance.StartCdTime();
	}

	/// <summary>
	/// Static so that it can summon without a button. The command goes through the lock-step
	/// manager, and then the summon and task messages are broadcast.
	/// </summary>
	public static void DoSummonAction(int summonType, int summonLevel, int summonNum, bool isPlayerSummon = true)
	{
		var cmd = CorePlayManager.Instance.CmdHelper.CreateCmdSummonUnits((cs.EnmCorpsType)summonType, summonLevel, summonNum);
        LockStep.LockStepManager.Instance.SendCommand(cmd);
        Messenger.Broadcast<int, int, bool>("MSG_SOLIDER_SUMMONED", summonType, summonNum, isPlayerSummon);
		Messenger.Broadcast<EnmTaskMsgType, int, int> ("MSG_TASK_DATAEYE_CENTER", EnmTaskMsgType.Task_CallMercenary, 1, summonType);
    }

	public bool CanSummonSolider()
	{
		if ( m_canSummonSolider )
		{
            return true;
        }
		return false;
	}
	bool m_canSummonSolider;

    public UISprite shadow;
	/// <summary>
	/// For example, 35 energy with a cost of 15 gives 2.33: the count is 2, the button rises to y
	/// 35, the fill is clamped to 1 and summoning becomes possible. Summoning is possible only when
	/// the energy is at least the cost.
	/// </summary>
	public void RefreshEnegryProgress(int curEnergy)
	{
		float enegryProgress = curEnergy / m_summonEnegryNum;
        m_curSummonCount = (int)enegryProgress;

        if (m_curSummonCount > 0)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, 35f, transform.localPosition.z);
            summonWhiteBoard.SetActive(true);
        }
        else
        {
            transform.localPosition = new Vector3(transform.localPosition.x, 20f, transform.localPosition.z);
            summonWhiteBoard.SetActive(false);
        }

		enegryProgress = Mathf.Clamp(enegryProgress, 0f, 1f);
		
		Transform iconTransform = this.transform.Find("icon");
		iconTransform.GetComponent<UISprite>().fillAmount = enegryProgress;
	
		if (enegryProgress == 1)
		{
			m_canSummonSolider = true;
        }
		else
		{
			m_canSummonSolider = false;
        }
	}

    /// <summary>
    /// Compares the energy directly with the cost and ignores the flag set by
    /// RefreshEnegryProgress.
    /// </summary>
    public bool PVECanSummonSoldier()
    {
        if (EnegryDataManager.Instance.GetCurEnegryNum() < m_summonEnegryNum)
        {
            return false;
        }
        return true;
    }

    bool ifCDing;
    float CDTime = 0;
    float leftTime = 0;
    /// <summary>
    /// The cooldown length is parsed once from the dictionary and reused. Each call restarts the
    /// shadow at full.
    /// </summary>
    public void StartCDShow()
    {

        if (CDTime == 0)
        {
            CDTime = float.Parse(ResBinData.Instance.GetDictionary("PVPPublicCDTime"), System.Globalization.CultureInfo.InvariantCulture);
        }
        

        ifCDing = true;
        leftTime = CDTime;
        shadow.fillAmount = 1;
        shadow.gameObject.SetActive(true);
    }
    /// <summary>
    /// The shadow shrinks as leftTime falls: with a 3-second cooldown, the fill is 0.5 after 1.5
    /// seconds. When the time runs out, the shadow is hidden and reset.
    /// </summary>
    void Update()
    {
        if(ifCDing && leftTime > 0)
        {
            if (shadow != null)
            {
                leftTime -= Time.deltaTime;
                shadow.fillAmount = leftTime / CDTime;
            }
            
        }
        else
        {
            if (shadow != null)
            {
                shadow.gameObject.SetActive(false);
                shadow.fillAmount = 1;
                leftTime = 0;
            }

            ifCDing = false;
        }
        
        
    }

}
