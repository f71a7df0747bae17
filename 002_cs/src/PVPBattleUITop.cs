/*
 * Top bar of a PVP battle. It shows both players' names and colours and fills four tower health
 * rings every frame. When a tower dies it plays that tower's destroyed animation and shows a tip
 * coloured by whether the controlled player lost the tower or destroyed it. Slots 0 and 1 belong
 * to the left side and slots 2 and 3 to the right, and a side counts as beaten when both of its
 * towers are dead. The bar exposes itself through a static Instance that is set in Awake and
 * cleared in OnDestroy, and it positions itself once SkillManager exists.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PVPBattleUITop : MonoBehaviour
{
    public enum PVPType : int
    {
        OneVOne,
        TriVTri,
    }

    public PVPType CUR_PVP_TYPE;
    public PVPBattleUITopGameObject[] TopGameObject;
    public GameObject RightAnchorSelf;
    public GameObject LeftAnchorSelf;
    public GameObject AnchorSelf;
    public UILabel LeftNameLabel;
    public UILabel RightNameLabel;
    public UISprite netsprite;
    public UILabel netlabel;

    [HideInInspector]
    public static PVPBattleUITop Instance;

    private void Awake()
    {
        // The kill listener added here is removed in OnDestroy, so a destroyed bar no longer
        // receives kill messages.
        Instance = this;

        Messenger.AddListener<UnitKilledMsg>("MSG_BATTLE_UNIT_KILLED", onBatleUnitKilled);
        // A separate netIndicator object hosts the ping display. The net sprite is hidden in
        // offline guide mode and when no PVP mode is set.
        GameObject go = new GameObject();
        go.name = "netIndicator";
        PingIndicator pi = go.AddComponent<PingIndicator>();
        pi.Initialize(this.netsprite, this.netlabel);

        if (BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.GuideOffLine || BattleDataCenter.Instance.PVPMode == BattleDataCenter.EnumPVPMode.None)
        {
            netsprite.gameObject.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        Instance = null;

        Messenger.RemoveListener<UnitKilledMsg>("MSG_BATTLE_UNIT_KILLED", onBatleUnitKilled);
    }

    void Update()
    {
        float max = 0f;
        float percent = 0f;
        // Reading the food values needs the gameplay singleton that matches CUR_PVP_TYPE to exist:
        // PVPGamePlay for OneVOne, TriVTriGamePlay otherwise.
        if (CUR_PVP_TYPE == PVPType.OneVOne)
        {
            max = PVPGamePlay.Instance.maxFoodLimit;
            percent = PVPGamePlay.Instance.curFood / max;
        }

        else
        {
            max = TriVTriGamePlay.Instance.maxFoodLimit;
            percent = TriVTriGamePlay.Instance.curFood / max;
        }

        RefreshTowerHeathPoints();
    }
    void RefreshTowerHeathPoints()
    {
        // Exactly four slots are refreshed, so TopGameObject must hold at least four entries.
        for (int i = 0; i < 4; i++)
        {
            TopGameObject[i].RefreshTowerHealthPoint();
        }
    }

    /// <summary>
    /// 初始化双方名称、颜色与炮塔图标
    /// </summary>
    public void Initilize(PlayerSide side)
    {
        // The controlled player's name always goes on that player's own side. With Left, the local
        // player takes the left label; otherwise the local player takes the right label, and the
        // four turret icons swap so that slots 0–1 show TurretRight and slots 2–3 show TurretLeft.
        if (side == PlayerSide.Left)
        {
            LeftNameLabel.text = DataCenter.Instance.player.playerName;
            LeftNameLabel.color = DataCenter.Instance.player.color;
            RightNameLabel.text = BattleDataCenter.Instance.OpponentPlayerName;
            RightNameLabel.color = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        }
        else
        {
            LeftNameLabel.text = BattleDataCenter.Instance.OpponentPlayerName;
            LeftNameLabel.color = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            RightNameLabel.text = DataCenter.Instance.player.playerName;
            RightNameLabel.color = DataCenter.Instance.player.color;
            TopGameObject[0].transform.Find("Money").GetComponent<UISprite>().spriteName = "TurretRight";
            TopGameObject[1].transform.Find("Money").GetComponent<UISprite>().spriteName = "TurretRight";
            TopGameObject[2].transform.Find("Money").GetComponent<UISprite>().spriteName = "TurretLeft";
            TopGameObject[3].transform.Find("Money").GetComponent<UISprite>().spriteName = "TurretLeft";
        }

        //刷新UI
        TopGameObject[0].gameObject.SetActive(false);
        TopGameObject[0].gameObject.SetActive(true);
    }

    void onBatleUnitKilled(UnitKilledMsg msg)
    {
        // Kills are ignored unless the classic gameplay state is Playing, and only front or back
        // tower kills are handled.
        if (ClassicGameplay.Instance.State != ClassicGameplay.GameState.Playing) { return; }

        if (msg.UnitInfo.subType == EnvironmentController.Instance.FrontTowerType ||
            msg.UnitInfo.subType == EnvironmentController.Instance.BackTowerType)
        {
            if (MiniMapController.Instance != null)
            {
                MiniMapController.Instance.SetTowerKilled(msg.name);
            }

            // Slots 0 and 1 hold the left side's towers: losing one shows a red tip to a left-side
            // player and a green tip to a right-side player. Slots 2 and 3 work the other way
            // round.
            if (msg.name == TopGameObject[0].AttachUnitName)
            {
                TopGameObject[0].playSurnameAnimation();
                if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left) MessageTips.CreateCustomTips("PvpBeenDestroyTip1", Color.red);
                else if (PVPComLoader.CtrledPlayerSide == PlayerSide.Right) MessageTips.CreateCustomTips("PvpDestroyTip1", Color.green);
            }
            else if (msg.name == TopGameObject[1].AttachUnitName)
            {
                TopGameObject[1].playSurnameAnimation();
                if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left) MessageTips.CreateCustomTips("PvpBeenDestroyTip1", Color.red);
                else if (PVPComLoader.CtrledPlayerSide == PlayerSide.Right) MessageTips.CreateCustomTips("PvpDestroyTip1", Color.green);
            }
            else if (msg.name == TopGameObject[2].AttachUnitName)
            {
                TopGameObject[2].playSurnameAnimation();
                if (PVPComLoader.CtrledPlayerSide == PlayerSide.Right) MessageTips.CreateCustomTips("PvpBeenDestroyTip1", Color.red);
                else if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left) MessageTips.CreateCustomTips("PvpDestroyTip1", Color.green);
            }
            else if (msg.name == TopGameObject[3].AttachUnitName)
            {
                TopGameObject[3].playSurnameAnimation();
                if (PVPComLoader.CtrledPlayerSide == PlayerSide.Right) MessageTips.CreateCustomTips("PvpBeenDestroyTip1", Color.red);
                else if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left) MessageTips.CreateCustomTips("PvpDestroyTip1", Color.green);
            }
        }
    }

    public int GetLeftSideTowerNum()
    {
        int aliveCount = 0;
        if (TopGameObject[0].IsAlive) { aliveCount++;  }
        if (TopGameObject[1].IsAlive) { aliveCount++; }
        return aliveCount;
    }
    public int GetRightSideTowerNum()
    {
        int aliveCount = 0;
        if (TopGameObject[2].IsAlive) { aliveCount++; }
        if (TopGameObject[3].IsAlive) { aliveCount++; }
        return aliveCount;
    }

    /// <summary>
    /// A side wins when both opposing slots are dead; for example, slots 2 and 3 dead makes
    /// IsLeftSideWins true. IsTimingForSettlement is true when either side has won.
    /// </summary>
    public bool IsLeftSideWins()
    {
        if (!TopGameObject[2].IsAlive && !TopGameObject[3].IsAlive)
        {
            return true;
        }
        return false;
    }
    public bool IsRightSideWins()
    {
        if (!TopGameObject[0].IsAlive && !TopGameObject[1].IsAlive)
        {
            return true;
        }
        return false;
    }
    public bool IsTimingForSettlement()
    {
        if (IsLeftSideWins() || IsRightSideWins())
        {
            return true;
        }
        return false;
    }

    private void Start()
    {
        StartCoroutine(PositionGameObject());
    }

    IEnumerator PositionGameObject()
    {
        // Polls every frame until SkillManager exists, because the position depends on its skill
        // count.
        while (SkillManager.Instance == null)
        {
            yield return null;
        }
        // LeftAnchorSelf is reparented under AnchorSelf before its local position is read.
        LeftAnchorSelf.transform.parent = AnchorSelf.transform;
        Vector3 rightPos = RightAnchorSelf.transform.localPosition;

        // With skillNum 3, skillPosition is 85 * 4 = 340. If half the anchor gap is 400, the bar
        // moves to x = -400; if that half is 300, it moves to x = -85 * 5 = -425.
        float screenHalf = Math.Abs(rightPos.x - LeftAnchorSelf.transform.localPosition.x) / 2;
        float skillPosition = Math.Abs(-85 * (SkillManager.Instance.skillNum+1));
        if (skillPosition >= screenHalf)
        {
            this.gameObject.transform.localPosition = new Vector3(-1 * Math.Abs(85 * (SkillManager.Instance.skillNum + 2)), this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
        }
        else
        {
            this.gameObject.transform.localPosition = new Vector3(-1 * Math.Abs(screenHalf), this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
        }
    }
}
