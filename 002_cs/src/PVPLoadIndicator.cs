/*
 * Shows the PVP loading screen with both players' names, levels, ranks, battle cards and load
 * percentages, and removes it when the first lockstep frame arrives. StartShow instantiates the
 * prefab once. Awake then fills the panels from the static s_selfInfo and s_oppoInfo, which must
 * be set beforehand and are reset in OnDestroy. Start moves the two info panels to the left and
 * right anchors and starts three coroutines: one fetches or simulates the opponent's progress
 * every second, one refreshes both percentage labels every half second, and one plays the entrance
 * tween and pulses the tip icon.
 */
using System.Collections;
using cs;
using Framework;
using Network;
using UnityEngine;

public class PVPLoadIndicator : MonoBehaviour
{
    public GameObject PlayerInfo;
    public GameObject OppoInfo;
    public GameObject ToolTipTimer;
    public UILabel SelfText;
    public UILabel OppoText;
    public UILabel SelfName;
    public UILabel SelfLevel;
    public UILabel OppoName;
    public UILabel OppoLevel;
    public UISprite SelfRankSpr;
    public GameObject[] SelfRankStars;
    public UILabel SelfRankLable;
    public UISprite OppoRankSpr;
    public GameObject[] OppoRankStars;
    public UILabel OppoRankLable;

    /// <summary>
    /// Real time of the last tip icon pulse, compared against Time.realtimeSinceStartup.
    /// </summary>
    private float m_lastLoadingChange = 0;
    /// <summary>
    /// Pulse counter: odd values give scale 1, even values 1.5.
    /// </summary>
    private int m_currentIndex = 0;
    private int m_pvpSceneLoadProgress = 0;

    private int m_pvpInitProgress = 0;
    private int m_myProgress = 0;
    private int m_oppoProgress = 0;
    /// <summary>
    /// One request object reused for every poll; its LoadProc is overwritten each time.
    /// </summary>
    private CSGetToPlayerLoadProcReq m_req = new CSGetToPlayerLoadProcReq();
    private static PVPLoadIndicator s_instance;

    public static CSFighterInfo s_selfInfo = null;
    public static CSFighterInfo s_oppoInfo = null;
    /// <summary>
    /// When set, the opponent shows 100% at once and is neither polled nor simulated.
    /// </summary>
    public static bool s_fackOppoProgress = false;
    public GameObject BattleCardsContainer;
    public GameObject BattleCardsContainerOppo;
    public GameObject SelfCard;
    public GameObject OppoCard;

    public static void StartShow()
    {
        // Does nothing while an indicator exists; s_instance is assigned in the new object's
        // Awake, not here.
        if (s_instance != null)
        {
            return;
        }

        var prefab = Resources.Load("PVPLoadIndicator") as GameObject;
        var parrent = ComRootUI.Instance.GetAnchor(ComRootUI.Anchor.Center);
        var indicator = NGUITools.AddChild(parrent, prefab);
        indicator.transform.localPosition = prefab.transform.localPosition;
        indicator.transform.localScale = prefab.transform.localScale;
    }

    public static void Close()
    {
        if (s_instance == null)
        {
            return;
        }

        // Destroys the screen and both reparented panels, then clears the instance so StartShow
        // can create a new one.
        s_instance.DoDestroy();
        s_instance = null;
    }

    private void Awake()
    {
        s_instance = this;
        // Survives scene loads so it can cover the scene change until the first lockstep frame
        // message destroys it.
        DontDestroyOnLoad(this);
        Messenger.AddListener("MSG_LOCKSTEP_FIRST_FRAME_RECIVED", OnLogicFirstFrameReceived);
        m_myProgress = 0;
        m_oppoProgress = 0;
        // Resets the shared progress counters so values from a previous load do not show.
        PVPComLoader.LoadProgress = 0;
        VersusScene.LoadProgress = 0;
        SelfText.color = DataCenter.Instance.player.color;
        OppoText.color = BattleDataCenter.Instance.OpponentColor;
        // Without both infos, the rank, name and card widgets keep their prefab state.
        if (s_selfInfo != null && s_oppoInfo != null)
        {
            InitRank();
            InitNameAndLevel();
            InitBattleCard();
        }
    }

    private void Start()
    {
        GameObject leftAnchor = ComRootUI.Instance.GetAnchor(ComRootUI.Anchor.Left);
        // The panels leave this object's hierarchy here, which is why DoDestroy has to destroy
        // them separately.
        PlayerInfo.transform.SetParent(leftAnchor.transform, false);
        PlayerInfo.transform.localPosition = new Vector3(600, 0, 0);
        GameObject rightAnchor = ComRootUI.Instance.GetAnchor(ComRootUI.Anchor.Right);
        OppoInfo.transform.SetParent(rightAnchor.transform, false);
        OppoInfo.transform.localPosition = new Vector3(-640, 0, 0);
        StartCoroutine(GetOppoPlayerProgress());
        StartCoroutine(ShowTipsAnimation());
        StartCoroutine(UpdateShowingProgress());
    }

    private void InitRank()
    {
        if (s_selfInfo.PVPBaseInfo.RankPvpSection > 0)
        {
            SelfRankSpr.spriteName = "MainRank_" + s_selfInfo.PVPBaseInfo.RankPvpSection;
            // Subsections are 1-based: subsection 1 lights star index 0.
            SelfRankStars[s_selfInfo.PVPBaseInfo.RankPvpSubSection - 1].SetActive(true);
            SelfRankLable.text = ResBinData.Instance.GetLanguage("PvpMainRank_" + s_selfInfo.PVPBaseInfo.RankPvpSection) + ResBinData.Instance.GetLanguage("PvpSubRank_" + s_selfInfo.PVPBaseInfo.RankPvpSubSection);
        }
        else
        {
            // A section of 0 or less hides the rank sprite and shows a fixed no-rank label.
            SelfRankSpr.gameObject.SetActive(false);
            SelfRankLable.text = "无段位";
        }

        if (s_oppoInfo.PVPBaseInfo.RankPvpSection > 0)
        {
            OppoRankSpr.spriteName = "MainRank_" + s_oppoInfo.PVPBaseInfo.RankPvpSection;
            OppoRankStars[s_oppoInfo.PVPBaseInfo.RankPvpSubSection - 1].SetActive(true);
            OppoRankLable.text = ResBinData.Instance.GetLanguage("PvpMainRank_" + s_oppoInfo.PVPBaseInfo.RankPvpSection) + ResBinData.Instance.GetLanguage("PvpSubRank_" + s_oppoInfo.PVPBaseInfo.RankPvpSubSection);
        }
        else
        {
            OppoRankSpr.gameObject.SetActive(false);
            OppoRankLable.text = "无段位";
        }
    }

    private void InitNameAndLevel()
    {
        SelfName.text = s_selfInfo.PVPBaseInfo.Name;
        SelfLevel.text = string.Format("Lv{0}", s_selfInfo.PVPBaseInfo.PlayerLevel);
        OppoName.text = s_oppoInfo.PVPBaseInfo.Name;
        OppoLevel.text = string.Format("Lv{0}", s_oppoInfo.PVPBaseInfo.PlayerLevel);
        // Puts the level label 5 units past the name's rendered width, scaled; the opponent's
        // label is mirrored to the left of its name.
        SelfLevel.transform.localPosition = new Vector3(SelfName.transform.localPosition.x + SelfName.printedSize.x * SelfName.transform.localScale.x + 5, SelfLevel.transform.localPosition.y, 0);
        OppoLevel.transform.localPosition = new Vector3(OppoName.transform.localPosition.x - OppoName.printedSize.x * OppoName.transform.localScale.x - 5, OppoLevel.transform.localPosition.y, 0);
    }

    private void InitBattleCard()
    {
        // Spacing between cards: own cards run rightward from 0 and the opponent's run leftward,
        // both at SelfCard's scale.
        float offset = 89;
        var myCardsList = s_selfInfo.BattleCards;
        var oppoCardsList = s_oppoInfo.BattleCards;
        Vector3 size = SelfCard.transform.localScale;
        for (int i = 0; i < myCardsList.Count; i++)
        {
            var cInfo = myCardsList[i];
            var card = NGUITools.AddChild(BattleCardsContainer, SelfCard);
            card.GetComponent<BattleCardIndicator>().Initialize(cInfo, DataCenter.Instance.player.color);
            card.transform.localScale = size;
            card.transform.localPosition = new Vector3(offset * i, card.transform.localPosition.y, 0);
        }
        for (int i = 0; i < oppoCardsList.Count; i++)
        {
            var cInfo = oppoCardsList[i];
            var card = NGUITools.AddChild(BattleCardsContainerOppo, OppoCard);
            card.GetComponent<BattleCardIndicator>().Initialize(cInfo, BattleDataCenter.Instance.OpponentColor);
            card.transform.localScale = size;
            card.transform.localPosition = new Vector3(-offset * i, card.transform.localPosition.y, 0);
        }
    }

    private void Update()
    {
        // Copies the static progress values each frame for GetProgress.
        m_pvpInitProgress = PVPComLoader.LoadProgress;
        m_pvpSceneLoadProgress = VersusScene.LoadProgress;
    }

    private void OnDestroy()
    {
        // Clears the statics, so the next match must supply fresh player info.
        Messenger.RemoveListener("MSG_LOCKSTEP_FIRST_FRAME_RECIVED", OnLogicFirstFrameReceived);
        s_selfInfo = null;
        s_oppoInfo = null;
        s_fackOppoProgress = false;
    }

    private void OnLogicFirstFrameReceived()
    {
        DoDestroy();
    }

    private void DoDestroy()
    {
        Destroy(gameObject);
        Destroy(PlayerInfo);
        Destroy(OppoInfo);
    }

    private int GetProgress()
    {
        // Weights init at 70% and scene load at 30%, rounding up: init 50 and scene 100 give 35 +
        // 30 = 65; init 1 and scene 0 give 1.
        return Mathf.CeilToInt(m_pvpInitProgress * 0.7f + m_pvpSceneLoadProgress * 0.3f);
    }

    private IEnumerator GetOppoPlayerProgress()
    {
        yield return new WaitForSeconds(1);
        while (true)
        {
            // With no opponent info or with the fake flag set, polling ends and the opponent shows
            // 100%.
            if (s_oppoInfo == null || s_fackOppoProgress)
            {
                m_oppoProgress = 100;
                yield break;
            }

            // For a human opponent, the request reports this client's progress and the response
            // carries the opponent's; robots get a simulated climb.
            if (s_oppoInfo.RobotType == EnmRobotType.ENM_ROBOT_TYPE_NONE)
            {
                m_req.LoadProc = GetProgress();
                GameKernel.Get<BussicnessServer>().SendMsg((uint)EnmCmdID.CS_GET_TO_PLAYER_LOAD_PROC_REQ, m_req, OnUpdateLoadProgress);
            }
            else
            {
                // Random.Range with ints excludes the upper bound, so each second adds 19 to 34;
                // the clamp stops at 100, which is reached after 3 to 6 steps.
                m_oppoProgress += Random.Range(19, 35);
                m_oppoProgress = Mathf.Clamp(m_oppoProgress, 0, 100);
            }

            yield return new WaitForSeconds(1);
        }
    }

    private IEnumerator UpdateShowingProgress()
    {
        while (true)
        {
            SelfText.text = string.Format("{0} {1}%", DataCenter.Instance.player.playerName, GetProgress());
            OppoText.text = string.Format("{0} {1}%", BattleDataCenter.Instance.OpponentPlayerName, m_oppoProgress);
            yield return new WaitForSeconds(0.5f);
        }
    }

    private void OnUpdateLoadProgress(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        // Only the first ToLoadProc entry is read. Client timeouts are dropped without a log, and
        // the label keeps its last value.
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            var rsp = PackCodec.Deserialize<CSGetToPlayerLoadProcRes>(recvMsg);
            m_oppoProgress = rsp.ToLoadProc[0].LoadProc;
        }
        else if (result != EnmStatusCode.ENM_STATUS_CLIENT_TIMEOUT)
        {
            Logger.LogWarning("OnUpdateLoadProgress failed! StatusCode: " + result);
        }
    }

    //展示提示动画
    private IEnumerator ShowTipsAnimation()
    {
        // Starts 100 units below the prefab position and rises to it over 0.3 seconds; the added
        // curve keys make it overshoot to 1.25 before settling.
        Vector3 expectedPosition = gameObject.transform.localPosition;
        Vector3 originalPosition = new Vector3(expectedPosition.x, expectedPosition.y - 100, 0);

        gameObject.SetActive(true);
        gameObject.transform.localPosition = originalPosition;

        TweenPosition tweener = TweenPosition.Begin(gameObject, 0.3f, expectedPosition);
        tweener.ignoreTimeScale = false;
        tweener.from = originalPosition;
        tweener.animationCurve.AddKey(0.6f, 1.25f);
        tweener.animationCurve.AddKey(0.9f, 0.9f);

        // Pulses the tip icon every 0.1 seconds of real time until ToolTipTimer is destroyed, then
        // hides this object.
        while (ToolTipTimer != null)
        {
            if (Time.realtimeSinceStartup - m_lastLoadingChange > 0.1f)
            {
                m_lastLoadingChange = Time.realtimeSinceStartup;
                m_currentIndex++;
                var size = (m_currentIndex % 2 == 1 ? 1 : 1.5f);
                ToolTipTimer.transform.localScale = Vector3.one * size;
            }
            yield return new WaitForSeconds(0.1f);
        }

        gameObject.SetActive(false);
    }
}
