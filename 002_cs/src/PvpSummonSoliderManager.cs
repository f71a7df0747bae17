/*
 * Drives one summon button on the PvP battle bar. SetSolidersData configures it from a battle card
 * (icons, lock tint, slot position, cost label) and must run first, because it fills the id,
 * level, cost and white-board reference the other methods read. RefreshEnegryProgress takes the
 * current energy and food state to fill the icon and raise or lower the button. SummonSolider
 * sends a lock-step summon command, broadcasts messages and may ask PvpSummonManager to start the
 * cooldown. StartCDShow and Update then shrink the shadow until the timer runs out.
 */
using UnityEngine;
using cs;

public class PvpSummonSoliderManager : MonoBehaviour {

    public UISprite shadow;//cd遮挡
    private int m_curSummonCount;
    private float m_summonEnegryNum;

    private Vector3 m_summerSoliderPos;

    public GameObject maxSummonBoard;
    public UILabel maxSummonLabel;
    public UISprite icon;
    public UISprite summonSoliderBoard;
    private GameObject summonWhiteBoard;
    private float deletaStepPos = 90f;
    private float defaultPos = 53f;
    private int m_soliderID;
    public int m_soldierLevel;

    public int curSummonCount
    {
        get {
            return m_curSummonCount;
        }
    }

    /// <summary>
    /// countID is the 1-based slot index used for horizontal placement; isLock swaps the icon for
    /// the lock sprite and replaces selfColor with a half-transparent black.
    /// </summary>
    public void SetSolidersData(CSBattleCard card, int countID,bool isLock)
    {
        m_soliderID = card.Id;
        m_soldierLevel = card.Level;

        Transform iconobj = transform.Find("icon");
        Transform iconwhiteobj = transform.Find("icon_white");
        Transform lockobj = transform.Find("lock");
        summonWhiteBoard = transform.Find("whiteBoard").gameObject;
        
        UISprite sprite = iconobj.GetComponent<UISprite>();
        UISprite sprite_white = iconwhiteobj.GetComponent<UISprite>();
        sprite.spriteName = ResBinData.Instance.GetCorpsConfig(card.Id, card.Level).thumbName;
        sprite_white.spriteName = ResBinData.Instance.GetCorpsConfig(card.Id, card.Level).thumbName + "_white";
        sprite.MakePixelPerfect();
        sprite_white.MakePixelPerfect();
        sprite.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
        sprite_white.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
        // selfColor defaults to the controlled player's faction colour. It is also the
        // "affordable" colour that RefreshEnegryProgress applies and SummonSolider checks.
        selfColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);

        if (isLock)
        {
            Color cc = new Color(0, 0, 0, 0.5f);
            lockobj.gameObject.SetActive(true);
            iconobj.gameObject.SetActive(false);
            selfColor = cc;
            BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            lockobj.GetComponent<UISprite>().color = cc;
            lockobj.Find("lock").GetComponent<UISprite>().color = cc;
            sprite_white.color = cc;
        }
        
        summonSoliderBoard.color = selfColor;

        // Slots are spaced 90 apart starting at 53, e.g. countID 1 gives x=53 and countID 3 gives
        // 53+2*90=233, with y fixed at 9.
        transform.localPosition = new Vector3(defaultPos + (countID-1) * deletaStepPos, 9, 0);

        int unitCost = ResBinData.Instance.GetCorpsConfig(m_soliderID, card.Level).summonCost;
        // The per-summon energy cost becomes the divisor in RefreshEnegryProgress and the number
        // shown on maxSummonLabel.
        m_summonEnegryNum = unitCost;

        m_summerSoliderPos = transform.localPosition;
        int unitid = ResBinData.Instance.GetCorpsConfig(m_soliderID, 1).unitId;
        int peoplecount = ResBinData.Instance.GetBattleUnit(unitid).peopleSize;
        peoplecount *= ResBinData.Instance.GetCorpsConfig(m_soliderID, 1).summonCount;
        
        maxSummonLabel.text = m_summonEnegryNum.ToString();
        shadow.gameObject.SetActive(false);

        
    }

    public Vector3 GetSummonSoldierPos()
    {
        return m_summerSoliderPos;
    }

    

    public void SummonSolider()
    {
      
        dataconfig.corpsConfig config = ResBinData.Instance.GetCorpsConfig(m_soliderID, m_soldierLevel);
        EnmCorpsType summonType = (EnmCorpsType)config.corpType;
        int summonNum = config.summonCount;
        SummonAction(summonType, m_soldierLevel, summonNum);

        // The board holds selfColor only after the last refresh found at least one affordable
        // summon within the food limit; otherwise it is white and no cooldown starts.
        if (summonSoliderBoard.color == selfColor)
        {
            //只有可召唤兵种才开始cd
            PvpSummonManager.Instance.StartCDTime();
        }


       
    }

    public void  SummonAction(EnmCorpsType summonType, int summonLevel, int summonNum,bool isPlayerSummon=true){
        
        DoSummonAction(summonType, summonLevel, summonNum, isPlayerSummon);
        
	}

    /// <summary>
    /// Static so callers without a button instance can summon. The command goes through the
    /// lock-step manager first, then the UI message and a task event counting one call are
    /// broadcast.
    /// </summary>
    public static void DoSummonAction(EnmCorpsType summonType, int summonLevel, int summonNum, bool isPlayerSummon=true)
    {
        
        LSCommand command = CorePlayManager.Instance.CmdHelper.CreateCmdSummonUnits(summonType, summonLevel, summonNum);
        LockStep.LockStepManager.Instance.SendCommand(command);

        Messenger.Broadcast("MSG_SOLIDER_SUMMONED", (int)summonType, summonNum, isPlayerSummon);

        Messenger.Broadcast<cs.EnmTaskMsgType, int, int>("MSG_TASK_DATAEYE_CENTER", cs.EnmTaskMsgType.Task_CallMercenary, 1, (int)summonType);
    }

    private Color selfColor;
    public void RefreshEnegryProgress(int curEnergy)
    {
        // Whole summons affordable, e.g. 250 energy at cost 100 gives 2.5, so m_curSummonCount is
        // 2; 50 energy gives 0.5 and a count of 0.
        float amout = (float)curEnergy / (float)m_summonEnegryNum;
        m_curSummonCount = (int)amout;

        dataconfig.corpsConfig config = ResBinData.Instance.GetCorpsConfig(m_soliderID, m_soldierLevel);
        EnmCorpsType summonType = (EnmCorpsType)config.corpType;
        int summonNum = config.summonCount;

        dataconfig.BattleUnit unitconfig = ResBinData.Instance.GetBattleUnit(config.unitId);

        bool ifOutLimitPeopleCount = false;
        // The limit test adds one unit's peopleSize to the current food, so the button reads as
        // unavailable when that would exceed maxFoodLimit, even if energy suffices.
        if (PVPGamePlay.Instance.curFood+unitconfig.peopleSize>PVPGamePlay.Instance.maxFoodLimit)
        {
            //超过人口限制，不可召唤
            ifOutLimitPeopleCount = true;
        }
        else
        {
            ifOutLimitPeopleCount = false;
        }


        if (m_curSummonCount > 0 && !ifOutLimitPeopleCount)
        {
            //show white board
            summonSoliderBoard.color = selfColor;
            // Available buttons sit raised at y=35 with the white board shown; unavailable ones
            // drop to y=19.
            transform.localPosition = new Vector3(transform.localPosition.x, 35, transform.localPosition.z);
            summonWhiteBoard.SetActive(true);
        }
        else
        {
            summonSoliderBoard.color = Color.white;
            transform.localPosition = new Vector3(transform.localPosition.x, 19, transform.localPosition.z);
            summonWhiteBoard.SetActive(false);
             
        }
        // The icon fill shows progress toward one summon only, so 2.5 is clamped to 1 and 0.5
        // stays 0.5.
        amout = Mathf.Clamp(amout, 0.0f, 1.0f);
        icon.fillAmount = amout;


        // After clamping, a value of 1 means at least one full cost of energy is stored.
        if (amout == 1)
        {
            m_canSummonSolider = true;
            
        }
        else
        {
            m_canSummonSolider = false;
            
        }
    }

    private float CDTime;

    private bool m_canSummonSolider;//当前单兵种可以召唤
    private bool ifCDing = false;
    private float leftTime;

    public void StartCDShow()
    {
        if (CDTime==0)
        {
            // Read once from the dictionary and cached, since later calls see a nonzero CDTime.
            // The invariant culture keeps the decimal point independent of the device locale.
            CDTime = float.Parse(ResBinData.Instance.GetDictionary("PVPPublicCDTime"), System.Globalization.CultureInfo.InvariantCulture);
        }
        ifCDing = true;
        leftTime = CDTime;
        shadow.fillAmount = 1;
        shadow.gameObject.SetActive(true);
    }



    void Update()
    {
        // While the cooldown runs, the shadow fill falls with the remaining ratio, e.g. 1.5 left
        // of 3 gives 0.5. Once leftTime reaches zero, the else branch hides and resets the shadow
        // and clears ifCDing.
        if (ifCDing && leftTime>0)
        {
            if (shadow!=null)
            {
                leftTime -= Time.deltaTime;
                shadow.fillAmount = leftTime / CDTime;
            }
        }
        else
        {
            //cd结束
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
