/*
 * Adapts an Achievement for the achievement UI. Its properties read status, step, progress and
 * texts straight from the wrapped achievement, so they follow the achievement's later changes.
 * createByAchievement also sets the category from the config type and builds a dictionary of
 * reward names to amounts.
 */
using cs;
using System.Collections.Generic;
public class Success
{
    public Achievement achievement;
    public SuccesCat Category;
    /// <summary>
    /// Reward label to amount, filled only by createByAchievement.
    /// </summary>
    public Dictionary<string, int> m_dicRewards;
   
    public Success()
    {
        m_dicRewards = new Dictionary<string, int>();  
    }

    public AchievementStatus State
    {
        get
        {
            // Every property reads through achievement, so createByAchievement must have run
            // first.
            return achievement.status;
        }
    }
    public int CurrentStep
    {
        get
        {
            return achievement.data.Index;
        }
    }
    public string ID
    {
        get
        {
            return achievement.data.Id;
        }
    }
    public string Title
    {
        get
        {
            return achievement.config.name;
        }
    }
    public string Description
    {
        get
        {
            return achievement.description;
        }
    }
    public int TotalStepCount
    {
        get
        {
            return achievement.config.count;
        }
    }
    public int maxStepData
    {
        get
        {
            return achievement.config.needValue;
        }
    }
    public int VarStepData
    {
        get
        {
            return achievement.data.Store;
        }
    }
    public string GetTitle()
    {
        return Title;
    }
    public string GetDescription()
    {
        return Description;
    }
    public int GetVarStep()
    {
        return VarStepData;
    }
    public void SetCategory(SuccesCat CatDef)
    {
        Category = CatDef;
    }

    public void createByAchievement(Achievement ac)
    {
        achievement = ac;
        // The category comes from casting the integer config type straight to SuccesCat.
        SetCategory((SuccesCat)achievement.config.type);
        // Clearing first lets the same Success be rebuilt for a new step without keeping old
        // rewards.
        m_dicRewards.Clear();
        // rewardTypes, rewardKeys and rewardCount are parallel lists read at the same index, so
        // each entry i describes one reward.
        for (int i = 0; i < achievement.config.rewardTypes.Count; i++)
        {
            int rewardType = achievement.config.rewardTypes[i];
            int rewardKey = achievement.config.rewardKeys[i];
            int rewardCount = achievement.config.rewardCount[i];

            // Gold maps to SoftCurrencyReward and Oil to HardCurrencyReward. Exp counts only when
            // its key is the Exp resource. Corps and Unit rewards use their enum names as labels.
            // Any other type or key adds nothing, and Dictionary.Add throws if two entries produce
            // the same label.
            switch (rewardType)
            {
                case (int)EnmRewardType.Resource:
                    switch (rewardKey)
                    {
                        case (int)EnmResourceType.EnmResourceType_Gold:
                            m_dicRewards.Add("SoftCurrencyReward", rewardCount); break;
                        case (int)EnmResourceType.EnmResourceType_Oil:
                            m_dicRewards.Add("HardCurrencyReward", rewardCount); break;
                    }
                    break;
                case (int)EnmRewardType.Exp:
                    switch (rewardKey)
                    {
                        case (int)EnmResourceType.EnmResourceType_Exp:
                            m_dicRewards.Add("XP", rewardCount); break;
                    }
                    break;
                case (int)EnmRewardType.Corps:
                    m_dicRewards.Add(((EnmCorpsType)rewardKey).ToString(), rewardCount); break;
                case (int)EnmRewardType.Unit:
                    m_dicRewards.Add(((EnmInhabyType)rewardKey).ToString(), rewardCount); break;
            }
        }
    }
}
