/*
 * Keeps points-shop state that lives longer than one screen. It holds the rank main and sub
 * sections saved through SaveRankSection, which shop items read back for unlock checks, and the
 * list of owned skills. OpenIntegralMall starts the PVP button's transition and then opens the
 * shop dialog.
 */
using System.Collections.Generic;
using UnityEngine;

public class IntegralMallMgr
{
    public uint mainSection;
    public uint subSection;
    public List<cs.CSPVPSkillInfo> skillList = new List<cs.CSPVPSkillInfo>();

    /// <summary>
    /// 保存段位信息
    /// </summary>
    /// <param name="mainSection"></param>
    /// <param name="subSection"></param>
    public void SaveRankSection(uint mainSection, uint subSection)
    {
        this.mainSection = mainSection;
        this.subSection = subSection;
    }

    /// <summary>
    /// 获得大段位
    /// </summary>
    /// <returns></returns>
    public uint GetRankSection()
    {
        return mainSection;
    }

    /// <summary>
    ///     获得小段位
    /// </summary>
    /// <returns></returns>
    public uint GetRankSubSection()
    {
        return subSection;
    }

    /// <summary>
    /// 积分技能处理
    /// </summary>
    /// <param name="sList"></param>
    public void SetHasSkillsList(List<cs.CSPVPSkillInfo> sList)
    {
        // Stores the given list itself, not a copy, so later AddSkillInList calls also change the
        // caller's list.
        skillList = sList;
    }

    /// <summary>
    /// 获得当前已有技能
    /// </summary>
    /// <returns></returns>
    public List<cs.CSPVPSkillInfo> GetHasSkillList()
    {
        return skillList;
    }

    public void AddSkillInList(int skillId)
    {
        // Skipped when the list was set to null. New entries always start at level 1.
        if (skillList != null)
        {
            cs.CSPVPSkillInfo info = new cs.CSPVPSkillInfo();
            info.Id = skillId;
            info.Level = 1;
            skillList.Add(info);
        }
    }

    /// <summary>
    /// 打开积分商店
    /// </summary>
    public void OpenIntegralMall()
    {
        // Requires a scene object named ButtonPVP that carries a ButtonLaunchPVPWar component.
        GameObject btnPVP = GameObject.Find("ButtonPVP");
        btnPVP.GetComponent<ButtonLaunchPVPWar>().StartTransition();
        LevelCreation.Instance.ShowIntegralMallDialog();
    }

}
