/*
 * Drives one skill button in the battle HUD. It holds settings copied from a skill record, tracks
 * a charge count and a cooldown timer, and updates the icon, cooldown fill and count label to
 * match. SkillManager creates it, feeds it SetSkillData, mercenary add and reduce calls, and
 * UpdateUI after a release. The timer advances on each "MSG_COREPLAY_LOGIC_UPDATE" broadcast, not
 * Unity's Update. ReleaseSkill only marks a release as pending when a click is allowed; UpdateUI
 * then spends a charge, restarts the cooldown and clears that mark.
 */
using UnityEngine;
using System.Collections.Generic;
using cs;
using dataconfig;

public class SkillDataLogic : MonoBehaviour
{

    int m_skillID;//技能ID
    string m_skillIcon;//技能Icon
    int m_skillType;//技能类型
    string m_skillMercenaryType;//启动该技能的佣兵类型
    int m_currentPriority;//当前优先级
    int m_countRatio;//数量系数
    int m_skillCountType;//技能的数量类型
    /// <summary>
    /// Configured cooldown length, kept apart from m_timeValue because the ADD refresh rule
    /// lengthens m_timeValue and this value restores it when a cooldown ends.
    /// </summary>
    float m_timeValueParm;//time参数
    float m_timeValue;//技能CD时长
    int m_timeType;//时间类型
    int m_timeClickType; //技能点击类型，CD结束时计时方式重置
    int m_timeRefreshType;// 技能CD刷新类型
    int m_releaseSkillType;// 技能释放规则

    /// <summary>
    /// Set by ReleaseSkill and cleared at the end of UpdateUI; while set, CanClickSkill refuses
    /// further clicks, so a second tap cannot queue another release before the first is handled.
    /// </summary>
    private bool m_SkillReleaseStatus = false;

    int m_curSkillCount;//当前技能数
    int m_maxSkillCount;//最大技能数
    /// <summary>
    /// Runs from 1 at cooldown start down to 0; any nonzero value means a cooldown is running. It
    /// starts at 0, so no cooldown ticks before the first StartTimeEffect.
    /// </summary>
    float m_timePercent;//技能CD的百分比
    /// <summary>
    /// Elapsed cooldown time; QuickenCdTime adds to it, which shortens the remaining wait.
    /// </summary>
    float m_timeDelta = 0f;// 技能CD计时

    GameObject m_iconSprite,m_finishIconSprite;
    int onClickTimes = 0;
    GameObject m_cdTimeObject;//技能CD的进度
    UISprite m_cdTimeProgress;//技能CD施动的圆圈
    UILabel m_cdtimeLabel;//剩余CD时间
    GameObject m_countObject;//技能个数的背景板
    UILabel m_countLabel;//技能的个数


    //如果防止选技能引导的时候还能点技能
    public bool GuideForbidenSkills = false;
	// Use this for initialization
	void Awake ()
    {
        // These child names must exist in the prefab, otherwise Find returns null and reading
        // .gameObject throws.
        m_iconSprite = transform.Find("skillIcon").gameObject;
        m_finishIconSprite = transform.Find("skillFinishIcon").gameObject;
        m_cdTimeObject = transform.Find("skillcdTimeBackGround").gameObject;
        m_cdTimeProgress = m_cdTimeObject.transform.Find("skillCDTime").GetComponent<UISprite>();
        m_cdtimeLabel = m_cdTimeObject.transform.Find("timeLabel").GetComponent<UILabel>();
        m_countObject = transform.Find("labelBoard").gameObject;
        m_countLabel = m_countObject.transform.Find("countLabel").GetComponent<UILabel>();

        // Subscribed here and removed in OnDestroy so a destroyed button stops receiving logic
        // ticks.
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    // 在核心玩法逻辑帧中执行更新技能效果
    void LogicUpdate(float dt)
    {
        UpdateTimeEffect(dt); // 处理技能时间组件效果
    }

    /// <summary>
    /// 设置技能的基本数据
    /// </summary>
    public void SetSkillData(skill skillData,int skillID)
    {
        // A record is taken only when none is stored yet (priority 0) or it has a higher priority.
        // Example: records with priority 1 then 2 both pass and the second wins; with 2 then 1,
        // the second is ignored. The skill ID is overwritten with the record, so the button
        // position follows the accepted record.
        if ((m_currentPriority == 0 || m_currentPriority < skillData.priority) )
        {
            m_skillID = skillID;
            m_skillIcon = skillData.icon;
            m_skillType = skillData.type;
            m_skillMercenaryType = skillData.mercenaryType;
            m_currentPriority = skillData.priority;
            m_countRatio = skillData.countRatio;
            m_skillCountType = skillData.countType;
            m_timeValueParm = skillData.time;
            m_timeValue = skillData.time;
			m_timeType = skillData.timeType;
            m_timeClickType = skillData.clickType;
            m_timeRefreshType = skillData.timeAddType;
            m_releaseSkillType = skillData.releaseType;
        }
    }

    /// <summary>
    /// 刷新技能主界面
    /// </summary>
    public void RefreshSkillUI ()
    {
        // When the manager's SwitchRepeat is off, it spawns an effect for this icon under the
        // parent, after setting this button's local position as the effect's final position.
        if (!SkillEffectAnimationManager.Instance().SwitchRepeat)
        {
            SkillEffectAnimationManager.Instance().FinalPosition = gameObject.transform.localPosition;
            SkillEffectAnimationManager.Instance().InstantiateEffectObject(m_skillIcon, gameObject.transform.parent);
        }

        // Sprite names come from the icon: "_white" for the empty state, the plain name for the
        // charged state, and "_zhezhao" for the cooldown mask, with a fixed mask for
        // "skill_gatling_second".
        m_iconSprite.GetComponent<UISprite>().spriteName = m_skillIcon + "_white";
        m_finishIconSprite.GetComponent<UISprite>().spriteName = m_skillIcon ;
        if (m_skillIcon == "skill_gatling_second")
        {
            m_cdTimeObject.GetComponent<UISprite>().spriteName = "skill_gatling_default_zhezhao";
        }
        else
        {
            m_cdTimeObject.GetComponent<UISprite>().spriteName = m_skillIcon + "_zhezhao";
        }
        
        m_iconSprite.GetComponent<UISprite>().MakePixelPerfect();
        m_finishIconSprite.GetComponent<UISprite>().MakePixelPerfect();
        m_cdTimeObject.GetComponent<UISprite>().MakePixelPerfect();

        // With no charges, the white icon is shown and the count board hidden; otherwise the
        // charged icon and count board are shown.
        if (m_curSkillCount == 0)
        {
            m_iconSprite.SetActive(true);
            m_finishIconSprite.SetActive(false);
            m_countObject.SetActive(false);
        }
        else 
        {
            m_iconSprite.SetActive(false);
            m_finishIconSprite.SetActive(true);
            m_countObject.SetActive(true);
        }

        //如果技能的数量类型是无限
        if (m_skillCountType == (int)SkillCountType.LIMITLESS)
        {
            m_countObject.SetActive(false);
        }
        else 
        {
            m_countLabel.text = m_curSkillCount.ToString();
        }
        // Buttons step 85 units left per skill ID: ID 1 gives x = -55, ID 2 gives x = -140.
        transform.localPosition = new Vector3(-85 * m_skillID + 30, 25, 0);
    }

    /// <summary>
    /// 细分兵之后技能的增加
    /// </summary>
    public void skillMercenaryAdd()
    {
        // Each added mercenary raises both the maximum and the current count by the ratio.
        // Example: ratio 2 at 1/1 becomes 3/3.
        m_maxSkillCount += m_countRatio;
        m_curSkillCount += m_countRatio;

        if (m_timeType == (int)SkillTimeType.WITHCOUNT)
        {
            if (m_curSkillCount > 0)
            {
                m_cdTimeObject.SetActive(false);
            }
        }
        // The icon is rechecked before the refresh so the button shows the skill of the
        // highest-priority mercenary now present.
        checkSkillPriority();
        RefreshSkillUI();
    }
	
    /// <summary>
    /// 获得优先级priority来检查技能图标是否更替。
    /// </summary>
    private void checkSkillPriority()
    {
		// Takes the icon from the skill record of this type's highest-priority mercenary. If there
		// is no such record, for example when the ID lookup returns -1, the current icon is kept.
		int mercenaryID = SkillManager.Instance.GetMercenartIdByType(m_skillMercenaryType);
		skill info = ResBinData.Instance.GetSkillInfoByMercenaryID(mercenaryID);
		if (info != null)
		    m_skillIcon = info.icon;
    }

    /// <summary>
    /// 移除细分兵之后技能的减少
    /// </summary>
    public void skillMercenaryReduce()
    {
        // Only the maximum drops; the current count is clamped to it. Example: max 3, current 3,
        // ratio 2 gives 1/1, while a current count of 0 stays 0.
        m_maxSkillCount -= m_countRatio;
        if (m_curSkillCount > m_maxSkillCount)
        {
            m_curSkillCount = m_maxSkillCount;
        }
        RefreshSkillUI();
    }

    /// <summary>
    /// 判定是否可以释放技能
    /// </summary>
    public void ReleaseSkill()
    {
        // In NORMAL mode the click is dropped when every mercenary of this type is already
        // releasing. An empty list counts as all releasing, so NORMAL mode with no mercenaries
        // never sets the pending mark.
        if (CanClickSkill())
        {
            List<Mercenary> mecenaryArr = SkillManager.Instance.GetMercenaryCountByType(m_skillMercenaryType);
            if (m_releaseSkillType == (int)ReleaseSkillType.NORMAL
                && IsAllMecenaryReleaseSkill(mecenaryArr))// 部分释放模式
            {
                return;
            }

            m_SkillReleaseStatus = true;
        }
    }
    /// <summary>
    /// Returns true for an empty list, because the loop never finds a mercenary that is not
    /// releasing.
    /// </summary>
    private bool IsAllMecenaryReleaseSkill(List<Mercenary> mecenaryArr)
    {
        foreach (var mecenary in mecenaryArr)
        {
            if (!mecenary.IsReleasingSkill)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 点击时更新
    /// </summary>
    public void UpdateUI ()
    {
        // The count is reduced before StartTimeEffect so its WITHCOUNT check sees the count after
        // use. SetTimeByRule runs before it too, so the reset or carried elapsed time applies to
        // the new cooldown.
        ReduceCount ();
        checkSkillPriority ();
        SetTimeByRule ();
        StartTimeEffect ();
        RefreshSkillUI ();

        m_SkillReleaseStatus = false;
    }

    /// <summary>
    ///减少技能数量
    /// </summary>
    void ReduceCount ()
    {
        // Only the REDUCEDONCLICK count type spends a charge on use; other types keep their count.
        if (m_skillCountType == (int)SkillCountType.REDUCEDONCLICK)
        {
            m_curSkillCount--;
        }
    }

    /// <summary>
    /// 根据技能时间类型设定其CD时间的刷新方法
    /// </summary>
    void SetTimeByRule ()
    {
        // REFRESH restarts the timer from zero. ADD folds the elapsed time into the length first.
        // Example: a 10 s cooldown with 4 s elapsed becomes a 14 s cooldown starting from 0. Any
        // other refresh type leaves the timer as it is.
        if (m_timeRefreshType == (int)SkillTimeRefreshType.REFRESH)
        {
            m_timeDelta = 0;
        }
        else if (m_timeRefreshType == (int)SkillTimeRefreshType.ADD)
        {
            m_timeValue += m_timeDelta;
            m_timeDelta = 0;
        }
    }

    // 技能CD加速
    public void QuickenCdTime(float quickenTime)
    {
        // If no cooldown is running, the added time stays in m_timeDelta until SetTimeByRule
        // resets or folds it, or the next cooldown counts from it.
        m_timeDelta += quickenTime;
    }

    /// <summary>
    /// 开始时间的显示
    /// </summary>
    void StartTimeEffect ()
    {
        // Setting the percent to 1 starts ticking in UpdateTimeEffect. With WITHCOUNT and charges
        // left, only the overlay is hidden and the timer still runs.
        m_timePercent = 1;
        
        if (m_timeType == (int)SkillTimeType.WITHCOUNT && m_curSkillCount > 0)
        {
            m_cdTimeObject.SetActive(false);
        }
        else
        {
            m_cdTimeObject.SetActive (true);
        }
    }

    /// <summary>
    /// 根据默认的或者客户端的设置更新时间状态与比例
    /// </summary>
    void UpdateTimeEffect (float dt)
    {
        // Time only advances while a cooldown is running.
        if (m_timePercent != 0)
        {

            m_timeDelta += dt;

            // Lerp clamps its factor to [0,1], so the percent reaches 0 once elapsed time reaches
            // the length. Example: length 10 and elapsed 2.5 give 0.75, and the label shows
            // (int)7.5 + 1 = 8.
            m_timePercent = Mathf.Lerp (1, 0, m_timeDelta / m_timeValue);
            m_cdtimeLabel.text = ((int)(m_timeValue - m_timeDelta) + 1).ToString();
            m_cdTimeProgress.fillAmount = m_timePercent;

            //如果当前个数小于最大个数，则随时累计回加
            if (m_timePercent <= 0f)
            {
                m_timeDelta = 0;
                m_timePercent = 0;
                m_timeValue = m_timeValueParm;
                m_cdTimeObject.SetActive (false);
                // With WITHCOUNT, each finished cooldown regains one charge up to the maximum, and
                // another cooldown starts while still below it. Other time types do not change the
                // count here.
                if (m_timeType == (int)SkillTimeType.WITHCOUNT)
                {
                    if (m_curSkillCount < m_maxSkillCount)
                    {
                        m_curSkillCount++;
                        RefreshSkillUI();
                        if (m_curSkillCount < m_maxSkillCount)
                        {
                            StartTimeEffect();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 根据条件判定技能是否可以点击
    /// </summary>
    bool CanClickSkill ()
    {
        // A click needs a charge, and either no running cooldown or the CDTIME click type that
        // allows clicking during cooldown. It also needs no guide lock and no pending release.
        if(m_curSkillCount > 0)
        {
            if (m_timePercent == 0 || m_timeClickType == (int)SkillCDTimeClickType.CDTIME)
            {
                if (!GuideForbidenSkills && !m_SkillReleaseStatus)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
