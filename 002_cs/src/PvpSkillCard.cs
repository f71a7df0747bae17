/*
 * Drives one card in the PvP skill bar. SetSolidersData must be called first: it links the card
 * and its InitiativeSkillStatus to each other, loads the icons from the skill config, places the
 * card by slot index and caches the controlled faction's color. Refresh updates the icon, the
 * card's height and the cooldown label from energy and the cooldown phase. OnClick either sends a
 * release command through lockstep at once or enters targeting mode by handing DoSkill and
 * DoCancel to InitiativeSkillManage. StartCDShow and Update run a separate shared-cooldown shadow
 * timed by the PVPPublicCDTime config value.
 */
using System;
using UnityEngine;
using cs;

public class PvpSkillCard : MonoBehaviour
{
    public UISprite shadow;

    public GameObject maxSummonBoard;

    public UILabel maxSummonLabel;

    public UISprite icon;
    public UISprite iconWhite;
    public UISprite summonSoliderBoard;

    public UISprite CoolDownMask;

    public UILabel CoolDownLabel;

    public UILabel CancelLabel;

    public GameObject SelectedSquare;

    public CSBattleCard CardInfo;

    private GameObject whiteBoard;

    /// <summary>
    /// Slot spacing on x: countID 1 sits at 53, and countID 3 sits at 53 + 2 × 90 = 233.
    /// </summary>
    private float deletaStepPos = 90;

    private float defaultPos = 53;

    private int m_curSummonCount;
    public int curSummonCount
    {
        get { return m_curSummonCount; }
    }
    /// <summary>
    /// Energy cost from the skill config, shown on maxSummonLabel.
    /// </summary>
    private float m_summonEnegryNum;

    private Vector3 m_summerSoliderPos;

    private int m_SkillID;
    public int m_SkillLevel;

    /// <summary>
    /// Refresh and OnClick rely on m_status and whiteBoard, which are set here. The cooldown
    /// widgets are switched on only when the skill's maximum cooldown is nonzero.
    /// </summary>
    public void SetSolidersData(CSBattleCard card, int countID, InitiativeSkillStatus status)
    {

        m_SkillID = card.Id;
        m_SkillLevel = card.Level;

        m_status = status;
        m_status.button = this;
        if (status.m_CdTimeMax != 0)
        {
            this.CoolDownLabel.gameObject.SetActive(true);
            this.CoolDownMask.gameObject.SetActive(true);
        }

        whiteBoard = transform.Find("whiteBoard").gameObject;

        // Icons come from status.m_Skillid, not card.Id. The white variant's sprite name is the
        // icon name plus "_white" and is shown when energy is short.
        this.icon.spriteName = ResBinData.Instance.GetPvpSkillInfoById(status.m_Skillid).skillIcon;
        this.iconWhite.spriteName = this.icon.spriteName + "_white";

        icon.MakePixelPerfect();
        iconWhite.MakePixelPerfect();

        // MakePixelPerfect runs first to set native size, so this scale makes the icons 0.8 of
        // native size.
        icon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        iconWhite.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

        // Also serves OnClick as a marker: the board carries this color only while the last
        // availability check found enough energy.
        selfColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        summonSoliderBoard.color = selfColor;

        this.transform.localPosition = new Vector3(defaultPos + (countID - 1) * deletaStepPos, 9f, 0);

        int energyCost = ResBinData.Instance.GetPvpSkillInfoById(status.m_Skillid).energyCost;
        m_summonEnegryNum = energyCost;
        // Snapshot of the slot position taken before Refresh moves the card to y 35 or 19.
        m_summerSoliderPos = transform.localPosition;
        this.maxSummonLabel.text = this.m_summonEnegryNum.ToString();
        SetSelectedStatus(false);
    }

    public Vector3 GetSummonSoldierPos()
    {
        return m_summerSoliderPos;
    }

    /// <summary>
    /// The glass overlay is found two parents up at enegryBoard/glass. SetSolidersData calls this
    /// with false, so each setup also broadcasts a deselect.
    /// </summary>
    public void SetSelectedStatus(bool isSelect)
    {
        this.CancelLabel.gameObject.SetActive(isSelect);
        this.gameObject.transform.parent.parent.Find("enegryBoard/glass").gameObject.SetActive(isSelect);
        SelectedSquare.gameObject.SetActive(isSelect);
        Messenger.Broadcast<bool>("MSG_PVPSKILL_SELECT_STATUE", isSelect);
    }

    public void SetEnergyAvailableStatus(bool Available)
    {
        this.icon.gameObject.SetActive(Available);
        this.iconWhite.gameObject.SetActive(!Available);
        if (Available)
        {
            summonSoliderBoard.color = selfColor;
        }
        else
        {
            summonSoliderBoard.color = Color.white;
        }
    }

    public void SetCDStatus(bool isCoolingDown)
    {
        CoolDownMask.gameObject.SetActive(isCoolingDown);
        CoolDownLabel.gameObject.SetActive(isCoolingDown);
    }

    /// <summary>
    /// Checks the cooldown first, then energy. Energy is only tested here, not spent.
    /// </summary>
    public void OnClick()
    {
        if (m_status.CdPhase != InitiativeSkillStatus.skillCDPhase.READY)
        {
            MessageTips.CreateWarningTips("PVP_skill_warning_1", null);
            return;
        }

        if (!PvpEnergyDataManager.Instance.EnergyEnough(m_status.m_EnergyCost))
        {
            MessageTips.CreateWarningTips("PVP_skill_warning_2", null);
            return;
        }

        // Skills without hand release aim at the target from GetTargetSquadCenter. The shared
        // cooldown starts only when the board shows selfColor, meaning the last availability check
        // passed.
        if (!ResBinData.Instance.GetPvpSkillInfoById(m_status.m_Skillid).isHandRelease)
        {
            Vector3 target = InitiativeSkillManage.Instance.GetTargetSquadCenter(m_status.m_Skillid, m_status.m_SkillLevel);
            cs.LSCommand releaseCmd = CorePlayManager.Instance.CmdHelper.CreateCmdReleaseSkill(m_status.m_Skillid, m_status.m_SkillLevel, target);
            LockStep.LockStepManager.Instance.SendCommand(releaseCmd);
            if (summonSoliderBoard.color == selfColor)
            {
                PvpSummonManager.Instance.StartCDTime();
            }
            return;
        }

        // With no pending action, clicking the already-selected skill only clears the id; any
        // other skill registers this card's handlers and enters targeting. With an action pending,
        // any click runs the registered cancel, whichever card registered it.
        if (InitiativeSkillManage.Instance.SkillAction == null)
        {
            if (InitiativeSkillManage.Instance.CurrentSelectSkillId == m_status.m_Skillid)
            {
                InitiativeSkillManage.Instance.CurrentSelectSkillId = 0;
            }
            else
            {
                InitiativeSkillManage.Instance.SkillAction = DoSkill;
                InitiativeSkillManage.Instance.SkillCancel = DoCancel;
                InitiativeSkillManage.Instance.CurrentSelectSkillId = m_status.m_Skillid;
                this.SetSelectedStatus(true);
            }
        }
        else
        {
            InitiativeSkillManage.Instance.SkillCancel();
        }
    }

    private InitiativeSkillStatus m_status;

    private bool m_canSummonSolider;

    private Color selfColor;

    /// <summary>
    /// The card rises to y 35 and shows whiteBoard only when the skill is ready and affordable;
    /// otherwise it drops to y 19.
    /// </summary>
    public void Refresh()
    {
        bool enough = PvpEnergyDataManager.Instance.EnergyEnough(m_status.m_EnergyCost);
        SetEnergyAvailableStatus(enough);
        SetCDStatus(m_status.CdPhase != InitiativeSkillStatus.skillCDPhase.READY);

        if (m_status.CdPhase == InitiativeSkillStatus.skillCDPhase.READY && enough != false)
        {
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, 35, this.transform.localPosition.z);
            whiteBoard.SetActive(true);
        }
        else
        {
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, 19, this.transform.localPosition.z);
            whiteBoard.SetActive(false);
        }
        SetCoolDownTime();
    }

    private bool ifCDing = false;
    private float CDTime = 0;
    private float leftTime =0;
    /// <summary>
    /// Parsed lazily with the invariant culture, so a value like "1.5" reads the same in any
    /// locale. A cached 0 counts as not loaded and is parsed again.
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
    /// At 2 seconds or less the label shows one decimal (1.46 shows "1.5"); above that it rounds up
    /// (2.3 shows "3"). The label is hidden through alpha once the mask fill reaches 0.
    /// </summary>
    void SetCoolDownTime()
    {
        if (m_status.m_CdTimer <= 2)
        {
            CoolDownLabel.text = Math.Round(m_status.m_CdTimer, 1).ToString();
        }
        else
        {
            CoolDownLabel.text = Math.Ceiling(m_status.m_CdTimer).ToString();
        }

        if (CoolDownMask.fillAmount <= 0)
        {
            CoolDownLabel.alpha = 0;
        }
        else
        {
            CoolDownLabel.alpha = 1;
        }
    }

    /// <summary>
    /// Counts down by frame time and shrinks the shadow: with CDTime 3, the fill is 0.5 after 1.5
    /// s. Once time runs out, or no cooldown is running, it hides the shadow and resets it.
    /// </summary>
    void Update()
    {
        if (ifCDing && leftTime>0)
        {
            if (shadow != null)
            {
                leftTime -= Time.deltaTime;
                shadow.fillAmount = leftTime / CDTime;
            }
        }
        else
        {
            if(shadow!=null)
            {                
                shadow.gameObject.SetActive(false);
                shadow.fillAmount = 1;
                leftTime = 0;
            }            
            ifCDing = false;
        }
    }

    private GameObject m_effect;
    /// <summary>
    /// Created once and reused. It is toggled off and on so it is re-enabled even when already
    /// active.
    /// </summary>
    private void ShowDoSkillEffect(Vector3 direction)
    {
        if (m_effect == null)
        {
            m_effect = GameObjectExtension.Instantiate("PVPInitiativeSkill/ef_dianji_dimian", Vector3.zero, Quaternion.Euler(Vector3.zero));
        }
        m_effect.SetActive(false);
        m_effect.SetActive(true);
        m_effect.transform.localPosition = direction;
        this.gameObject.transform.parent.parent.Find("enegryBoard/glass").gameObject.SetActive(false);
    }

    /// <summary>
    /// InitiativeSkillManage calls this with the chosen position. SkillCancel here is this card's
    /// DoCancel, which clears the selection before the effect and the shared cooldown start.
    /// </summary>
    private void DoSkill(Vector3 direction)
    {
        //释放技能
        cs.LSCommand cmd = CorePlayManager.Instance.CmdHelper.CreateCmdReleaseSkill(m_status.m_Skillid, m_status.m_SkillLevel, direction);
        LockStep.LockStepManager.Instance.SendCommand(cmd);
        InitiativeSkillManage.Instance.SkillCancel();
        InitiativeSkillManage.Instance.CurrentSelectSkillId = 0;
        ShowDoSkillEffect(direction);

        PvpSummonManager.Instance.StartCDTime();
    }

    /// <summary>
    /// Clearing both delegates is what lets OnClick see no pending action on the next click.
    /// </summary>
    private void DoCancel()
    {
        InitiativeSkillManage.Instance.SkillAction = null;
        InitiativeSkillManage.Instance.SkillCancel = null;
        this.SetSelectedStatus(false);
        this.gameObject.transform.parent.parent.Find("enegryBoard/glass").gameObject.SetActive(false);

    }
}
