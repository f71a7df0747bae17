/*
 * Tracks the player's battle energy as one integer and keeps the energy gauge and the summon
 * buttons in step with it. Initialization seeds the starting energy and reads the level's gain
 * parameters, so it must run before AddEnemyKillEnegry uses them. Kill rewards, extra grants and
 * costs all change the counter and broadcast the amount, and every setter ends in RefreshStatus.
 * RefreshStatus redraws the gauge and passes the new total to the scene object named
 * "summonManager".
 */
using UnityEngine;

public class EnegryDataManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null outside this component's lifetime.
    /// </summary>
    public static EnegryDataManager Instance = null;

    /// <summary>
    /// Starts at zero, so Initialization adds the default energy to zero unless SetCurEnergyNum ran
    /// first.
    /// </summary>
    private int m_curEnegryNum = 0;
    /// <summary>
    /// Flat bonus per kill, read from the current level's data in Initialization.
    /// </summary>
    private int m_EnegryGetParm;
    /// <summary>
    /// Multiplier on the kill energy, parsed with the invariant culture so that a decimal point is
    /// read the same on every locale.
    /// </summary>
    private float m_EnegryGetParmFactor;

    public int CurEnegryNum
    {
        get
        {
            return m_curEnegryNum;
        }
    }

    public void SetCurEnergyNum( int num )
    {
        m_curEnegryNum = num;
        RefreshStatus();
    }

	void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start () {
	
	}

    public void Initialization()
    {
        //起始的能量:等级默认能量+科技加成
        m_curEnegryNum += (int)GetDefaultEnegry();
        // The gauge refresh is delayed by half a second instead of running straight away.
        Invoke("RefreshStatus", 0.5f);

        m_EnegryGetParm = ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel).getParm;
        m_EnegryGetParmFactor = float.Parse(ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel).getParmFactor, System.Globalization.CultureInfo.InvariantCulture);
    }

    void OnDestroy()
    {
        Instance = null;
    }

    //获取默认能量值
    public float GetDefaultEnegry()
    {
        // The tech level adds this tech's attri_realnum on top of the level's default energy; at
        // level 0 the bonus stays 0.
        int techID = 12110101;
        int lv = BattleDataCenter.Instance.GetTechLevel(techID, CorePlayPlayerTag.Player);
        float value = 0f;
        if (lv > 0)
        {
            Logger.Log("techLevel" + lv);
            var basettConfig = ResBinData.Instance.GetBaseTTByIdAndLv(techID, lv);
            value = basettConfig.attri_realnum;
        }

        Logger.Log("defaultVal" + value);
        return ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel).defaultEnegryNum + value;
    
    }

    public float GetCurEnegryNum()
    {
        return m_curEnegryNum;
    }
    //获取最大能量
    public float GetMaxEnegryNum()
    {
        int techID = 12110102;
        int lv = BattleDataCenter.Instance.GetTechLevel(techID, CorePlayPlayerTag.Player);
        float value = 0f;
        if (lv > 0)
        {
            var basettConfig = ResBinData.Instance.GetBaseTTByIdAndLv(techID, lv);
            value = basettConfig.attri_realnum;
        }
        return ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel).maxEnegryNum + value;
    }

    /// <summary>
    /// One feedback effect is shown for each whole or partial unit of killEnegry, so 2.5 shows
    /// three. The gain is (int)(killEnegry * factor + parm); for example 3 * 1.5 + 2 = 6.5
    /// truncates to 6.
    /// </summary>
    public void AddEnemyKillEnegry(Vector3 position, float killEnegry)
    {
        for( int i = 0; i < killEnegry; ++i )
        {
            UI.Instance.FeedbackKillManager.AddFeedback(position);
        }
        
        int techID = 12110103;
        int lv = BattleDataCenter.Instance.GetTechLevel(techID, CorePlayPlayerTag.Player);
        float techLuckFactor = 0f;
        if (lv > 0)
        {
            var basettConfig = ResBinData.Instance.GetBaseTTByIdAndLv(techID, lv);
            techLuckFactor = basettConfig.attri_realnum;
        }

        // The int overload of Range returns 0 to 99, so a luck factor of 0.3 doubles the gain when
        // the roll is 0 to 29, which is 30 of 100 outcomes.
        float randNum = UnityEngine.Random.Range(0, 100);

        int extraEnegry = (int)(killEnegry * m_EnegryGetParmFactor + m_EnegryGetParm);
        if (randNum/100 < techLuckFactor)
        {
            extraEnegry = extraEnegry * 2;
        }
        m_curEnegryNum += extraEnegry;
        // The broadcast reports the full gain before clamping, even when the maximum cuts part of
        // it off.
        Messenger.Broadcast<int>("MSG_ENERGY_GET", extraEnegry);
        m_curEnegryNum = Mathf.Clamp(m_curEnegryNum, 0, (int)GetMaxEnegryNum());
        RefreshStatus();
    }

    public void AddExtraEnegry(int extraEnegry)
    {
        m_curEnegryNum += extraEnegry;
        Messenger.Broadcast<int>("MSG_ENERGY_GET", extraEnegry);
        m_curEnegryNum = Mathf.Clamp(m_curEnegryNum, 0, (int)GetMaxEnegryNum());
        RefreshStatus();
    }

    /// <summary>
    /// The counter is not clamped here. The value returned is the counter after the subtraction.
    /// </summary>
    public int CostEnegry(int enegryNum)
    {
        m_curEnegryNum -= enegryNum;
        Messenger.Broadcast<int>("MSG_ENERGY_COST", enegryNum);
        RefreshStatus();
        return m_curEnegryNum;
    }

    void RefreshStatus()
    {
        UpdateGaugeSprite();

        // The summon manager is looked up by name on every refresh, and the step is skipped when
        // no object has that name.
        GameObject gameObject = GameObject.Find("summonManager");
        if (gameObject)
        {
            SummonManager summonManager = gameObject.GetComponent<SummonManager>();
            summonManager.RefreshSummonSoldiersProgress(m_curEnegryNum);
        }
        
    }

    public void UpdateGaugeSprite()
    {
        // The gauge stays frozen while the game is paused or in any state other than Playing or
        // Ready.
        if (ClassicGameplay.Instance.GameplayPaused || (ClassicGameplay.Instance.State != ClassicGameplay.GameState.Playing && ClassicGameplay.Instance.State != ClassicGameplay.GameState.Ready))
            return;

        float curEnegry = Instance.GetCurEnegryNum();
        float maxEnegry = Instance.GetMaxEnegryNum();
        // Float division with the result clamped to 0..1, so 30/20 still fills the sprite
        // completely. The label shows the unclamped current value.
        float enegryProgress = curEnegry / maxEnegry;
        enegryProgress = Mathf.Clamp(enegryProgress, 0f, 1f);

        GameObject gameObject = GameObject.Find("EnegrySystem");
        if (gameObject)
        {
            GameObject reserve_2 = gameObject.transform.Find("reserveManager/Reserve2").gameObject;
            GameObject reserve_2_label = gameObject.transform.Find("reserveManager/Reserve2/reserveLabel").gameObject;
            UISprite icon = reserve_2.GetComponent<UISprite>();
            UILabel label = reserve_2_label.GetComponent<UILabel>();
            icon.fillAmount = enegryProgress;
            label.text = Instance.GetCurEnegryNum().ToString() + "/" + Instance.GetMaxEnegryNum().ToString();
        }
    }
}
