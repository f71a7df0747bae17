using System.Collections.Generic;
using UnityEngine;
using cs;
using dataconfig;

/// <summary>
/// The PVP robot opponent: picks a robot (PVPAIConfig row) for the player's match type and honor,
/// deals its cards, and at battle start gives its faction a brain (see CreatePVPAI).
/// </summary>
public class AISystem
{
    /// <summary>
    /// What the robot of one faction holds during a battle.
    /// </summary>
    public class AIDataCenter
    {
        public int FactionId;
        public int OpponentFactionId;
        public PVPAIConfig Config;
        public PVPAIParam Param;
        public List<CSBattleCard> Cards = new List<CSBattleCard>();
        public AIValidater AIValidator;
        public BehaviorTree Tree;
    }

    private readonly Dictionary<int, AIDataCenter> m_dataCenters = new Dictionary<int, AIDataCenter>();

    public AIDataCenter GetDataCenter(int factionId)
    {
        AIDataCenter dataCenter;
        if (!m_dataCenters.TryGetValue(factionId, out dataCenter))
        {
            dataCenter = new AIDataCenter { FactionId = factionId };
            m_dataCenters.Add(factionId, dataCenter);
        }
        return dataCenter;
    }

    /// <summary>
    /// Id of a robot of this type whose Elo band holds the player's honor, drawn at random among
    /// them; 0 when there is none. The match is picked before the battle, so the engine random is used.
    /// </summary>
    public int GetAIByTypeElo(Predefine.PVP_PLAYER_TYPE type, int honor)
    {
        List<PVPAIConfig> configs = ResBinData.Instance.GetPvpAIRandomByAiTypeElo(type, honor);
        if (configs.Count == 0)
            return 0;
        return configs[Random.Range(0, configs.Count)].id;
    }

    /// <summary>
    /// Deals the robot's hand: one card drawn from each of its non-empty slots, at the given level.
    /// An id that is a PVP skill gives a skill card, any other id a soldier card.
    /// </summary>
    public void GetRandomCards(int aiId, List<CSBattleCard> cards, int level)
    {
        PVPAIConfig config = ResBinData.Instance.GetPvpAIConfig(aiId);
        if (config == null)
            return;

        List<int>[] slots = { config.slot1, config.slot2, config.slot3, config.slot4, config.slot5 };
        foreach (List<int> slot in slots)
        {
            if (slot.Count == 0)
                continue;
            CSBattleCard card = new CSBattleCard();
            card.Id = slot[Random.Range(0, slot.Count)];
            card.CardType = ResBinData.Instance.GetPvpSkillInfoById(card.Id) != null ? BattleCardType.CARD_SKILL : BattleCardType.CARD_SOLDIER;
            card.Level = level;
            cards.Add(card);
        }
    }

    /// <summary>
    /// A new battle starts the faction's robot with these cards.
    /// </summary>
    public void InitAICard(int factionId, List<CSBattleCard> cards)
    {
        m_dataCenters.Remove(factionId);
        AIDataCenter dataCenter = GetDataCenter(factionId);
        dataCenter.Cards.AddRange(cards);
    }

    /// <summary>
    /// Gives the faction its robot brain and starts it, playing against opponentFactionId. The brain
    /// is the prefab Prefab/PVPAI/&lt;ai_name&gt; (an AIValidater whose ScriptBehaviors start on its
    /// first logic step); a prefab without script runs the script asset of that name. The robot's
    /// params tune the brain's fields of the same name.
    /// </summary>
    public void CreatePVPAI(int factionId, int opponentFactionId, int aiId)
    {
        AIDataCenter dataCenter = GetDataCenter(factionId);
        dataCenter.OpponentFactionId = opponentFactionId;
        dataCenter.Config = ResBinData.Instance.GetPvpAIConfig(aiId);
        dataCenter.Param = dataCenter.Config != null ? ResBinData.Instance.GetPvpAIParam(dataCenter.Config.param_id) : null;
        string aiName = dataCenter.Param != null ? dataCenter.Param.ai_name : string.Empty;

        GameObject go = string.IsNullOrEmpty(aiName)
            ? new GameObject("PVPAI")
            : GameObjectExtension.Instantiate("Prefab/PVPAI/" + aiName, Vector3.zero, Quaternion.identity);
        AIValidater validator = go.GetComponent<AIValidater>();
        if (validator == null)
            validator = go.AddComponent<AIValidater>();
        validator.Enabled = true;
        dataCenter.AIValidator = validator;

        if (dataCenter.Param != null)
        {
            foreach (PVPAIParam.InternalType_param param in dataCenter.Param.param)
            {
                if (param.name == "SkillRange")
                    validator.SkillRange = param.value;
                else if (param.name == "PlayerSoldierCount")
                    validator.PlayerSoldierCount = (int)param.value;
            }
        }

        if (string.IsNullOrEmpty(aiName) || go.GetComponent<ScriptBehavior>() != null)
            return;

        ScriptAsset script = ScriptAssetsManager.GetScript(aiName);
        if (script == null)
            return;

        dataCenter.Tree = new BehaviorTree(validator, 0.2f);
        foreach (BehaviorNode node in script.Actions)
            dataCenter.Tree.AddChild(node.Copy());
        foreach (RootSequence root in script.RootSequences)
            dataCenter.Tree.AddRootSequence(root.Copy() as RootSequence);
        AIManager.Instance.AddBehaviorTree(dataCenter.Tree);
    }
}
