/*
 * Shows the end-of-match PVP scoring panel. Create instantiates the "PvpScoring" prefab, and
 * SetView then fills the panel. It sets the result sprite and effect, both players' rank and name,
 * and both decks from PVPComLoader. It shows the honour and rank point changes and sends a damage
 * statistics record. The close button stops ambient weather, sets the return mode and switches to
 * "CreationMap" with a win or lost picture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using cs;

public class PVPScoringLevel : MonoBehaviour
{
    /// <summary>
    /// Values match isWin in PvpScoringAwardData, since SetView casts that int straight to this
    /// enum.
    /// </summary>
    public enum ScoringResult
    {
        Victory = 1,    // 胜利
        Defeat = 2,     // 失败
        Draw = 3,       // 平局
    }
    public PvpScoringAwardData AwardScoringData;
    public ScoringResult Result = ScoringResult.Victory;
    public UISprite resultSprite;

    public UISprite iconSelfRank;
    public UILabel lbSelfRank;
    public UILabel lbSelfName;
    public UISprite iconOppoRank;
    public UILabel lbOppoRank;
    public UILabel lbOppoName;

    public CardItemView[] selfCardsView;
    public CardItemView[] oppoCardsView;


    public UILabel lbHonourValue;
    public UILabel lbRankValue;

    public GameObject objScoringView;

    public GameObject effectVictory;
    public GameObject effectDefeat;
    public GameObject effectDraw;
    #region Public
    /// <summary>
    /// Must be called once the match data in PVPComLoader and BattleDataCenter is filled in,
    /// because every setter below reads it.
    /// </summary>
    public void SetView(PvpScoringAwardData scoringData)
    {
        gameObject.SetActive(true);

        // The panel starts at zero scale and grows to full size over 0.2 s, after a 1 s delay.
        objScoringView.transform.localScale = Vector3.zero;
        TweenScale.Begin(objScoringView, 0.2f, Vector3.one).delay = 1f;
        AwardScoringData = scoringData;
        // An isWin with no matching member sets no result sprite and hides all three effects.
        Result = (ScoringResult)AwardScoringData.isWin;

        // 结果
        SetResultSprite();
        // 玩家
        SetResultPlayer();
        // 牌组
        SetCardsSelection();
        // 奖励
        SetRelultAward();
    }
    #endregion

    #region Private Member

    void SetResultSprite()
    {
        switch (Result)
        {
            case ScoringResult.Victory:
                resultSprite.spriteName = "win";
                break;
            case ScoringResult.Defeat:
                resultSprite.spriteName = "fail";
                break;
            case ScoringResult.Draw:
                resultSprite.spriteName = "draw";
                break;
        }

        // Exactly one effect stays active for a named result; the other two are switched off in
        // case the panel is reused.
        effectVictory.SetActive(Result == ScoringResult.Victory);
        effectDefeat.SetActive(Result == ScoringResult.Defeat);
        effectDraw.SetActive(Result == ScoringResult.Draw);
    }

    void SetResultPlayer()
    {
        // The rank icon name is built from the main section, e.g. section 3 gives "MainRank_3".
        iconSelfRank.spriteName = "MainRank_" + PVPComLoader.PlayerInfo.PVPBaseInfo.RankPvpSection;
        lbSelfRank.text = GetRankTitle(PVPComLoader.PlayerInfo.PVPBaseInfo.RankPvpSection, PVPComLoader.PlayerInfo.PVPBaseInfo.RankPvpSubSection);
        // The player's name comes from DataCenter, while the opponent's name and colour come from
        // BattleDataCenter.
        lbSelfName.text = DataCenter.Instance.player.playerName;

        iconOppoRank.spriteName = "MainRank_" + PVPComLoader.OpponentInfo.PVPBaseInfo.RankPvpSection;
        lbOppoRank.text = GetRankTitle(PVPComLoader.OpponentInfo.PVPBaseInfo.RankPvpSection, PVPComLoader.OpponentInfo.PVPBaseInfo.RankPvpSubSection);
        lbOppoName.text = BattleDataCenter.Instance.OpponentPlayerName;
    }

    /// <summary>
    /// Each view slot gets the card at the same index or null. With 3 cards and 5 slots, slots 3
    /// and 4 show the empty look. Cards past the last slot are not shown, and a null list empties
    /// every slot.
    /// </summary>
    void SetCardsSelection()
    {
        List<CSBattleCard> selfCards = PVPComLoader.PlayerInfo.BattleCards;
        List<CSBattleCard> oppoCards = PVPComLoader.OpponentInfo.BattleCards;

        int maxSelfLen = selfCardsView.Length;
        int maxOppoLen = oppoCardsView.Length;

        int i = 0;
        for (i = 0; i < maxSelfLen; i++)
        {
            selfCardsView[i].SetView((selfCards == null || i >= selfCards.Count) ? null : selfCards[i], DataCenter.Instance.player.color);
        }

        for (i = 0; i < maxOppoLen; i++)
        {
            oppoCardsView[i].SetView((oppoCards == null || i >= oppoCards.Count) ? null : oppoCards[i], BattleDataCenter.Instance.OpponentColor);
        }
    }

    void SetRelultAward()
    {
        var honourValue = AwardScoringData.honour;
        var rankValue = AwardScoringData.award_elo;

        // The sign is written explicitly: −15 shows "-15", 20 shows "+20" and 0 shows "+0".
        lbHonourValue.text = string.Format(honourValue < 0 ? "-{0}" : "+{0}", Math.Abs(honourValue));
        lbRankValue.text = string.Format(rankValue < 0 ? "-{0}" : "+{0}", Math.Abs(rankValue));

        // 数据统计：pvp伤害
        string my = BattleCalculator.GetDamageStatistics(true);
        string enemy = BattleCalculator.GetDamageStatistics(false);

        // The statistics record is built and sent every time SetView runs, with both extra damage
        // fields left empty.
        DSPvpDamage dsPvpBattle = new DSPvpDamage();
        dsPvpBattle.type = "PVPDamage";
        dsPvpBattle.warId = BattleDataCenter.Instance.RoomId.ToString();
        dsPvpBattle.Guid = DataCenter.Instance.player.playerID.ToString();
        dsPvpBattle.BLvl = DataCenter.Instance.GetBuilding(1);
        dsPvpBattle.RLvl = DataCenter.Instance.player.level;
        dsPvpBattle.ID = BattleCalculator.GetDamageIDByList();
        dsPvpBattle.damage = my;
        dsPvpBattle.hurt = enemy;
        dsPvpBattle.exdame = string.Empty;
        dsPvpBattle.exhurt = string.Empty;

        DataStatisticsManager.sendDataStatistics(dsPvpBattle);

    }

    /// <summary>
    /// The main and sub rank titles are looked up as separate language keys and joined with no
    /// separator.
    /// </summary>
    string GetRankTitle(uint mainSection, uint subSection)
    {
        return ResBinData.Instance.GetLanguage("PvpMainRank_" + mainSection) + ResBinData.Instance.GetLanguage("PvpSubRank_" + subSection);
    }
    #endregion

    #region Button Event

    /// <summary>
    /// The click sound plays first, then weather stops before the scene switch.
    /// </summary>
    public void OnCloseClick()
    {
        AudioController.Play("Gui_Click_Gen");
        StopWeather();
        CloseLevelAsked();
    }

    void StopWeather()
    {
        AudioController.Stop("Amb_Wind01_Lp");

        // Rain and volcano effects exist only in some maps, so each is stopped only when its
        // instance is present.
        if (Rain.Instance != null)
            Rain.Instance.StopRain();

        if (Volcano.Instance != null)
            Volcano.Instance.StopLava();
    }

    void CloseLevelAsked()
    {
        // The object "OpenShopCurrencyPack" is found by name and destroyed before leaving.
        GameObject openShopCurrencyPackGhostGO = GameObject.Find("OpenShopCurrencyPack");
        GameObject.Destroy(openShopCurrencyPackGhostGO);


        // Offline and offline-guide matches use return mode 0; every other PVP mode uses 1.
        if (BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.OffLine || BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.GuideOffLine)
        {
            LevelCreation.SetReturnMode_FromPVP(0);
        }
        else
        {
            LevelCreation.SetReturnMode_FromPVP(1);

        }

        string microLevel = "CreationMap";
        int index;
        // Only a victory uses the win picture; defeat, draw and any other result use the lost
        // picture.
        if (Result == ScoringResult.Victory)
        {
            index = (int)ArcadeToCreationScene.PictureEnum.EnumReleaseBF_Win;
        }
        else
        {
            index = (int)ArcadeToCreationScene.PictureEnum.EnumReleaseBF_Lost;

        }

        SceneSwitch.Switch_smallPicture(microLevel, (ArcadeToCreationScene.PictureEnum)index);
    }

    #endregion

    static public PVPScoringLevel Create()
    {
        // Instantiates the "PvpScoring" prefab at the origin with no rotation and returns its
        // PVPScoringLevel component for SetView.
        GameObject instance = GameObjectExtension.Instantiate("PvpScoring", Vector3.zero, Quaternion.identity);

        return instance.GetComponent<PVPScoringLevel>();
    }
}
