/*
 * Drives a six-color opponent-matching screen. Awake hides the creation map, marks the local
 * player's color button and starts the first search through rematch. Each search runs through
 * coroutines: old player info fades out, a spinner turns while a server request or cached preview
 * list supplies players, the buttons are filled in, and connector lines grow in Update until every
 * line reaches its target width. The flags isMatching, isReloading, isForceSpinning and growline
 * are shared between the coroutines, the network callbacks and Update, and they decide when each
 * wait loop may end. Back leaves the screen and shows the creation map again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using cs;
using Network;
using Framework;
public class MatchPlayerScene : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake; the last instance to wake overwrites it.
	/// </summary>
	public static MatchPlayerScene Instance;
    public GameObject TransitionHexaParent;
    public GameObject ContainerColorWar;
    public SceneManager SceneLoader;
    public GameObject Reloading;
    /// <summary>
    /// Counts up every frame in Update and is reset to 0 when a search starts, so the spinner turns
    /// for at least rotationTime even when players arrive at once.
    /// </summary>
    private float forceSpinTimer;
    private bool isForceSpinning;
    /// <summary>
    /// True while a search is waiting for players; cleared by ReceivePlayers or by either callback
    /// on failure.
    /// </summary>
    private bool isReloading;
    /// <summary>
    /// Read once the wait in RematchWithoutFadeAway ends, to choose between showing the results and
    /// re-enabling the buttons.
    /// </summary>
    private bool isReMatchSuccess;
    /// <summary>
    /// Spinner speed in degrees per second around z; at 60 fps, 1500 gives 25 degrees per frame.
    /// </summary>
    public float rotationSpd = 1500f;
    public float lineGrowSpd = 450f;
    public float rotationTime = 0.5f;
    /// <summary>
    /// Target line width for each color index 0 to 5.
    /// </summary>
    private int[] length = new int[] { 76,108,135,92,82,96};
    /// <summary>
    /// Float accumulators for the growing widths, because UIWidget.width is an int: 450 px/s at 60
    /// fps adds 7.5 per frame, which truncation would lose if added to the width itself.
    /// </summary>
    private float[] lengthStore = new float[6];
    /// <summary>
    /// 1 once the line for that color index has reached its target width; growLine stops when all
    /// six are 1.
    /// </summary>
    private int[] allset = new int[6];
    public UIButton returnHome;
    public UIButton reMatch;
    /// <summary>
    /// Blocks a second rematch while one is running; cleared only when a search fails or the
    /// fade-in finishes.
    /// </summary>
    private bool isMatching;
    private MatchTargetsPlayer SelfPlayer;
    [HideInInspector]
    public bool IsButtonDown = false;
    public MatchPlayerButton[] buttons;
    /// <summary>
    /// Static, so it keeps its value across scene loads; CheckGuideMode writes it only when
    /// GuideManage.Instance exists.
    /// </summary>
    public static int GuideFightMode;
    public GameObject m_creationMapObj;
    public GameObject GuideColliderMask;
    public Camera matchcam;
    public GameObject[] GuideNeedObject;
    /// <summary>
    /// When true, the next search uses the saved player list instead of a server request, once.
    /// </summary>
    public bool needPrePlayers = false;
    /// <summary>
    /// Chooses what Back shows: the player's own map through MapController, or the hidden creation
    /// map object.
    /// </summary>
    public bool showFormPreview = false;

    void Awake()
    {
        Instance = this;
        
        // GameObject.Find returns only active objects, so CreationMapRoot must be active on entry
        // or SetCreationMapVisible will fail on a null reference.
        m_creationMapObj = GameObject.Find("CreationMapRoot");
        SetCreationMapVisible(false);
        SetSelfIndicateActive();
        // Runs before the three containers below are hidden; the search coroutine has already
        // reached its first yield, and it reactivates the containers only after a successful
        // search.
        InitialMatch();
        
        ContainerColorWar.transform.Find("AnchorCenter/Panel/infocontainner").gameObject.SetActive(false);
        ContainerColorWar.transform.Find("AnchorCenter/Panel/lineandblinkcontainner").gameObject.SetActive(false);
        ContainerColorWar.transform.Find("AnchorCenter/Panel/buttoncontainner").gameObject.SetActive(false);
        Messenger.Broadcast<bool>("MSG_ENTER_PVE_MATCHSCENE", true);
        if(GuideManage.Instance!= null)
        {
            GuideManage.Instance.GuideFinderHelper.MatchButtons = new List<GameObject>();
            // For guide steps up to 3, the guide helper gets this camera and the listed guide
            // objects, and the collider mask is turned on; later steps turn the mask off.
            if(GuideManage.GuideStep<=3)
            {
                for (int i = 0;i<GuideNeedObject.Length;++i)
                {
                    GuideManage.Instance.GuideFinderHelper.MatchCam = matchcam;
                    GuideManage.Instance.GuideFinderHelper.MatchButtons.Add(GuideNeedObject[i]);
                }
                SetGuideMode(true);
            }
            else
            {
                SetGuideMode(false);
            }
        }
       
    }
    public void SetGuideMode(bool active)
    {
        GuideColliderMask.SetActive(active);
    }

    void InitialMatch()
    {
        // Starts the first search and then calls ReadyShowDailog; Back calls FinishHideDailog on
        // the way out.
        rematch();
		LevelCreation.Instance.ReadyShowDailog (null);

    }
#region Api
    private void SetCreationMapVisible(bool isVisible)
    {
        m_creationMapObj.SetActive(isVisible);
    }
    private void SetSelfIndicateActive()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            // Disables the button matching the player's own color, shows its indicator and hides
            // the info frame on the matching Info_Color0N object; every other button is enabled.
            if (buttons[i].ColorID == DataCenter.Instance.player.colorIndex)
            {
                buttons[i].SetButtonEnable(false);
                buttons[i].SelfIndicate.SetActive(true);
                GameObject Info_Self = GameObject.Find("Info_Color0" + buttons[i].ColorID);
                GameObject infoKuang = Info_Self.transform.FindChild("info").gameObject;
                infoKuang.SetActive(false); 
            }
            else
            {
                buttons[i].SetButtonEnable(true);
                buttons[i].SelfIndicate.SetActive(false);
            }
        }
    }

	// Update is called once per frame
	void Update () {
		
		float deltaTime = Time.deltaTime;
        if (isReloading || isForceSpinning)
        {
            // Spins while a search is pending or the minimum spin time has not passed.
            Reloading.transform.Rotate(new Vector3(0, 0, rotationSpd * deltaTime));
        }
        this.forceSpinTimer += deltaTime;

        if (forceSpinTimer >= rotationTime)
        {
            isForceSpinning = false;
        }

        // Set by GrowLine and cleared by growLine once every line is done; CurInfoFadeIn polls it.
        if (growline == true)
        {
            growLine(deltaTime);
        }

	}
    void growLine(float dtime)
    {
        for (int i = 0; i < 6; i++)
        {
            // The player's own line is skipped when SelfPlayer is null; GrowLine marks that index
            // done in advance so the count can still reach six.
            if (i == DataCenter.Instance.player.colorIndex && SelfPlayer == null)
            {
                continue;
            }
            GameObject Info_Self = GameObject.Find("Line_Color0" + i);
            UIWidget lineWidget = Info_Self.transform.Find("line").gameObject.GetComponent<UISprite>();
            // Example for color 0 (target 76) at 7.5 per frame: after 11 frames the store is 82.5
            // and the width 82, then the next frame clamps it to 76 and marks it done.
            if (lineWidget.width < length[i])
            {
                lengthStore[i] += (lineGrowSpd * dtime);
                lineWidget.width = (int)(lengthStore[i]);
            }
            else
            {
                lineWidget.width = length[i];
                allset[i] = 1;
            }
        }
        int completedCount = 0;
        for (int i = 0; i < 6; i++)
        {
            if (allset[i] == 1)
            {
                completedCount++;
            }
        }
        if (completedCount == 6)
        {
            growline = false;
        }

    }
#endregion
    IEnumerator Start()
    {
        // Reports the scene change one second after Start, using SceneEnum.Selection.
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast<SceneEnum>("MSG_SCENE_CHANGE_COMPLETE", SceneEnum.Selection);
    }

    void DestroyFakeTexture()
    {
        GameObject root = GameObject.Find("Root_ColorWar");
        if (root != null)
        {
            UIRoot rt = root.GetComponent<UIRoot>();
            Destroy(rt.gameObject);
        }
    }
    void ActiveColliders()
    {
        for (int i = 0; i < 6; i++)
        {
            // Enables every BoxCollider on Color00 to Color05, then asks Unity to unload assets no
            // longer referenced.
            BoxCollider[] cols = GameObject.Find(string.Format("Color0{0}", i)).GetComponents<BoxCollider>();
            foreach (BoxCollider c in cols)
            {
                c.enabled = true;
            }
        }
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Despite the name, passing true enables both the return and rematch buttons, and false
    /// disables them.
    /// </summary>
    private void SetButtonDisable(bool enable)
    {
        returnHome.isEnabled = enable;
        reMatch.isEnabled = enable;
    }

	public void rematch()
	{
        // No search once Back has run, and none while one is already in progress.
        if (IsButtonDown)
        {
            return;
        }
        if (isMatching)
        {
            return;
        }
        isMatching = true;
        SetButtonDisable(false);
        AudioController.Play("Gui_Click_Gen");
        
        // Line_Color00 can be found only while it is active, so existing results fade out before
        // the search; otherwise the search starts directly.
        GameObject firstLine = GameObject.Find("Line_Color00");
        if (firstLine != null)
        {
            SetAllButtonsExceptSelf(false);
            StartCoroutine(CurInfoFadeAway());
        }
        else
        {
            StartCoroutine(RematchWithoutFadeAway());
        }

	}

	/// <summary>
	/// Fades out the current info as rematch does, but starts no new search.
	/// </summary>
	public void SetFirstTimeMatchFail()
	{
		SetAllButtonsExceptSelf(false);
		StartCoroutine(OnlyInfoFadeAway());
	}

    private void SetAllButtonsExceptSelf(bool enable)
    {
        // Only a false argument has any effect: each non-self button is disabled and its line
        // collapsed to width 0.
        if (enable == false)
        {            
            for (int i = 0; i < 6; i++)
            {
                if (i == DataCenter.Instance.player.colorIndex)
                {
                    continue;
                }
                GameObject Info_Self = GameObject.Find("Line_Color0" + i);
                GameObject tmpLine = Info_Self.transform.Find("line").gameObject;
                buttons[i].SetButtonEnable(enable);
                UIWidget lineWidget = tmpLine.GetComponent<UISprite>();
                lineWidget.width = 0;
            }
        }
    }

    private bool IsSelfBoss()
    {
        // Without player data, the local player is never treated as the boss.
        if (SelfPlayer == null) { return false; }
        return SelfPlayer.type == MatchTargetsPlayer.PlayerType.BossPlayer;
    }
    #region LINE
    IEnumerator OnlyInfoFadeAway()
    {
        // Buttons 0 to 2 slide out to the right and 3 to 5 to the left while all six shrink to
        // zero over 0.3 s; the 0.5 s wait lets the shrink finish.
        yield return new WaitForEndOfFrame();

        for (int i = 0; i < 3; i++)
        {
            buttons[i].InfoFadeAwayRight();
        }
        for (int i = 3; i < 6; i++)
        {
            buttons[i].InfoFadeAwayLeft();
        }
        for (int i = 0; i < 6; i++)
        {
            TweenScale.Begin(buttons[i].gameObject, 0.3f, new Vector3(0, 0, 0));
        }
        yield return new WaitForSeconds(0.5f);
    }
    IEnumerator CurInfoFadeAway()
    {
        yield return new WaitForEndOfFrame();

        for (int i = 0; i < 3; i++)
        {
            buttons[i].InfoFadeAwayRight();
        }
        for (int i = 3; i < 6; i++)
        {
            buttons[i].InfoFadeAwayLeft();
        }
        for (int i = 0; i < 6; i++)
        {
            TweenScale.Begin(buttons[i].gameObject, 0.3f, new Vector3(0, 0, 0));
        }
        yield return new WaitForSeconds(0.5f);
        // Starts the search only after the 0.5 s wait, so the old info has shrunk away before new
        // players are filled in.
        StartCoroutine(RematchWithoutFadeAway());
    }

    IEnumerator RematchWithoutFadeAway()
    {
        isReloading = true;
        isForceSpinning = true;
        forceSpinTimer = 0.0f;


        // The saved list is used at most once; ShowPrePlayers clears isReloading at once, but the
        // loop below still waits for rotationTime.
        if (needPrePlayers == true)
        {
            ShowPrePlayers();
            needPrePlayers = false;
        }
        else
        {
            SearchPlayers();
        }
        // Polls every 0.1 s; the loop ends only after a callback or ShowPrePlayers clears
        // isReloading and the forced spin time has passed.
        while (isReloading || isForceSpinning)
        {
            yield return new WaitForSeconds(0.1f);
        }
        if (isReMatchSuccess)
        {
            ContainerColorWar.transform.Find("AnchorCenter/Panel/infocontainner").gameObject.SetActive(true);
            ContainerColorWar.transform.Find("AnchorCenter/Panel/lineandblinkcontainner").gameObject.SetActive(true);
            ContainerColorWar.transform.Find("AnchorCenter/Panel/buttoncontainner").gameObject.SetActive(true);
            // Runs after the containers are reactivated; GameObject.Find skips inactive objects,
            // so the Color0N objects must be active by this point.
            ButtonInitialize();


            StartCoroutine(CurInfoFadeIn());
        }
        else
        {
            // On failure the containers stay hidden and the return and rematch buttons become
            // usable again.
            isMatching = false;
            SetButtonDisable(true);
        }

    }

    public void ButtonInitialize()
    {
        for (int i = 0; i < 6; i++)
        {
            // Looks each button up by name rather than through the buttons array.
            GameObject butGame = GameObject.Find(string.Format("Color0{0}", i));
            MatchPlayerButton currentButton = butGame.GetComponent<MatchPlayerButton>();
            currentButton.RefreshPlayerInfo();
        }
    }

    IEnumerator CurInfoFadeIn()
    {
        yield return new WaitForEndOfFrame();

        for (int i = 0; i < 3; i++)
        {
            // Mirror of the fade-out: buttons 0 to 2 come in from the left, 3 to 5 from the right,
            // and all scale to 0.6 on x and y with z at 0.
            buttons[i].InfoFadeInLeft();
        }
        for (int i = 3; i < 6; i++)
        {
            buttons[i].InfoFadeInRight();
        }
        for (int i = 0; i < 6; i++)
        {
            TweenScale.Begin(buttons[i].gameObject, 0.3f, new Vector3(0.6f, 0.6f, 0.0f));
        }
        GrowLine();
        // The return and rematch buttons stay disabled until every line has finished growing.
        while (growline == true)
        {
            yield return new WaitForSeconds(0.1f);
        }

        SetAllButtonsExceptSelf(true);
        isMatching = false;
        SetButtonDisable(true);
    }
    private void GrowLine()
    {
        for (int i = 0; i < 6; i++)
        {
            if (i == DataCenter.Instance.player.colorIndex && SelfPlayer == null)
            {
                continue;
            }
            // Shows the small line on each button, skipping the player's own button when
            // SelfPlayer is null.
            buttons[i].SetSmallLineVisible(true);
        }
        for (int i = 0; i < 6; i++)
        {
            if (i != DataCenter.Instance.player.colorIndex)
            {
                GameObject Info_Self = GameObject.Find("Line_Color0" + i);
                UIWidget lineWidget = Info_Self.transform.Find("line").gameObject.GetComponent<UISprite>();
                // The player's own line is never reset to 0 here.
                lineWidget.width = 0;
            }
        }
        for (int i = 0; i < 6; i++)
        {
            allset[i] = 0;
            lengthStore[i] = 0.0f;
        }
        // The own color is marked done in advance, so growLine can reach six even though it skips
        // that line.
        allset[DataCenter.Instance.player.colorIndex] = 1;
        growline = true;

    }

    #endregion
    bool growline = false;

    public void Back()
    {
        // Clicks after the first are ignored; the flag is never cleared here.
        if (IsButtonDown)
        {return;}
        IsButtonDown = true;
        if (GameObject.Find("returnHome") != null)
        {
            // Disables the return button's collider and every BoxCollider on the six color buttons
            // before destroying MatchPlayerRoot.
            GameObject.Find("returnHome").collider.enabled = false;
        }
        for (int i = 0; i < 6; i++)
        {
            BoxCollider[] cols = buttons[i].GetComponents<BoxCollider>();
            foreach (BoxCollider c in cols)
            {
                c.enabled = false;
            }
        }

        AudioController.Play("Gui_Click_Gen");
        Destroy(GameObject.Find("MatchPlayerRoot"));

        if (showFormPreview)
        {
            // Enters the map of the player's own ID as a player creation.
            MapController.Instance.EnterMap(DataCenter.Instance.player.playerID, MapController.EnumCreationType.PlayerCreation);
        }
        else
        {
            SetCreationMapVisible(true);
        }

        LevelCreation.Instance.FinishHideDailog();
    }
    public void SearchPlayers_GuideMode(int fightId)
    {
        CSGuidanceMatchTargetReq req = new CSGuidanceMatchTargetReq();
        req.PlayerId = DataCenter.Instance.player.playerID;
        // The guide fight ID, which SearchPlayers takes from the player's level, is sent as the
        // match sequence number.
        req.MatchSeqNum = fightId;
        
        GameKernel.Get<BussicnessServer>().SendMsg((uint)EnmCmdID.CS_GUIDANCEMATCHTARGET_REQ, req, ReceiveGuidePlayer);
    }
    public void ShowPrePlayers()
    {
        var previewChooseMgr = GameKernel.Get<PreviewBattleChoose>();
        // Reads the list that ReceivePlayer saved after the last server match and applies it
        // synchronously.
        Dictionary <int, MatchTargetsPlayer> curPlayers = previewChooseMgr.GetPreMatchPlayer();
        ReceivePlayers(curPlayers);
    }

    public void SearchPlayers()
    {
        CheckGuideMode();
        // A nonzero GuideFightMode sends the guidance request; otherwise a plain match request
        // with no fields set is sent.
        if(GuideFightMode!=0)
        {
            SearchPlayers_GuideMode(GuideFightMode);
        }
        else
        {
            CSMatchtargetReq req = new CSMatchtargetReq();
            GameKernel.Get<BussicnessServer>().SendMsg((uint)EnmCmdID.CS_MATCHTARGET_REQ, req, ReceivePlayer);
        }
    }
    private void CheckGuideMode()
    {
        if(GuideManage.Instance != null)
        {
            // Any nonzero level selects the guidance request path in SearchPlayers.
            GuideFightMode = DataCenter.Instance.player.level;
        }
        
    }
    private void ReceiveGuidePlayer(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        // On failure isReloading is cleared and isReMatchSuccess set false, so the wait loop in
        // RematchWithoutFadeAway ends and the buttons are re-enabled.
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSGuidanceMatchTargetRes res = PackCodec.Deserialize<CSGuidanceMatchTargetRes>(RecvMsg);
            // Players are keyed by ColorID; Dictionary.Add throws if two entries share a color.
            Dictionary<int, MatchTargetsPlayer> curPlayers = new Dictionary<int, MatchTargetsPlayer>(6);
            foreach (MatchPlayerItem item in res.PlayerList)
            {
                MatchTargetsPlayer player = new MatchTargetsPlayer(item);
                // Unlike ReceivePlayer, this path does not save the list for later reuse.
                curPlayers.Add(player.ColorID, player);
            }
            ReceivePlayers(curPlayers);
        }
        else
        {
            Logger.LogError("guidance match targets Error");
            isReloading = false;
            isReMatchSuccess = false;
        }
    }

    private void ReceivePlayer(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        // Failure ends the wait loop with isReMatchSuccess false, which re-enables the buttons.
        if (result != EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            isReloading = false;
            isReMatchSuccess = false;
            return;
        }
        CSMatchtargetRes res = PackCodec.Deserialize<CSMatchtargetRes>(RecvMsg);
        Dictionary<int, MatchTargetsPlayer> curPlayers = new Dictionary<int, MatchTargetsPlayer>(6);
        foreach (PlayerMatchPlayerItem item in res.PlayerList)
        {
            MatchTargetsPlayer player = new MatchTargetsPlayer(item);
            curPlayers.Add(player.ColorID, player);
        }
        ReceivePlayers(curPlayers);

        //    save current player data
        var previewChooseMgr = GameKernel.Get<PreviewBattleChoose>();
        // Saved so a later search with needPrePlayers set can show the same opponents without a
        // request.
        previewChooseMgr.SavePreMatchPlayer(curPlayers);
    }

    private void ReceivePlayers(Dictionary<int, MatchTargetsPlayer> players)
    {
        SetSelfButton();
        SetTargetsButton(players);
        // The flags are set only after the buttons are filled, and clearing isReloading lets the
        // wait loop in RematchWithoutFadeAway end.
        isReMatchSuccess = true;
        isReloading = false;
    }

    private void SetSelfButton()
    {
        for (int i = 0; i < 6; i++)
        {
            if (buttons[i].ColorID == DataCenter.Instance.player.colorIndex)
            {
                buttons[i].SetButtonEnable(false);
                buttons[i].SelfIndicate.SetActive(true);
                // Tints the own button's pastille with the player's color.
                buttons[i].Pastille.GetComponent<UISprite>().color = DataCenter.Instance.player.color;
            }
        }
    }

    private void SetTargetsButton(Dictionary<int, MatchTargetsPlayer> players)
    {
        for (int i = 0; i < 6; i++)
        {
            MatchTargetsPlayer curPlayer;
            // Colors missing from the dictionary are skipped, so those buttons keep whatever they
            // showed before.
            if (!players.TryGetValue(i, out curPlayer))
            {
                continue;
            }
            MatchPlayerButton button = buttons[i];
            button.NameLabel.transform.parent.gameObject.SetActive(true);
            button.player = curPlayer;
            button.NameLabel.enabled = true;
            button.EloLabel.enabled = true;
            button.LevelLabel.enabled = true;
            button.SpriteLeague.enabled = true;
            //-----------------display player information-----------------------
            button.NameLabel.LocalisationAvailable = false;
            button.NameLabel.text = curPlayer.Name;
            button.EloLabel.text = curPlayer.Elo.ToString();
            button.LevelLabel.text = "等级 : " + curPlayer.Level.ToString();
            button.GoldLabel.text = curPlayer.Gold.ToString();
            button.StoneLabel.text = curPlayer.Stone.ToString();
            button.WaterLabel.text = curPlayer.Water.ToString();
            // Resources fill the layout slots in order, gold, stone, water, skipping any that are
            // zero. Example: gold 0, stone 5, water 3 puts stone in the first slot and water in
            // the second.
            if (curPlayer.Gold == 0)
            {
                button.GoldLayoutGroup.gameObject.SetActive(false);
                button.StoneLayoutGroup.transform.localPosition = button.FirstLayoutPos;
            }
            else
            {
                button.GoldLayoutGroup.gameObject.SetActive(true);
                button.StoneLayoutGroup.transform.localPosition = button.SecondLayoutPos;
                button.GoldLayoutGroup.transform.localPosition = button.FirstLayoutPos;
            }
            
            if (curPlayer.Stone == 0)
            {
                button.StoneLayoutGroup.gameObject.SetActive(false);
                if(curPlayer.Gold == 0)
                {
                    button.WaterLayoutGroup.transform.localPosition = button.FirstLayoutPos;
                }
                else
                {
                    button.WaterLayoutGroup.transform.localPosition = button.SecondLayoutPos;
                }

                // The stone group was already placed in the first slot when gold is 0 and the
                // second otherwise, so this gives water the same slot the branch above chose.
                button.WaterLayoutGroup.transform.localPosition = button.StoneLayoutGroup.transform.localPosition;
            }
            else
            {
                button.StoneLayoutGroup.gameObject.SetActive(true);
                if (curPlayer.Gold == 0)
                {
                    button.WaterLayoutGroup.transform.localPosition = button.SecondLayoutPos;
                }
                else
                {
                    button.WaterLayoutGroup.transform.localPosition = button.ThirdLayoutPos;
                }
            }
            // A zero water count hides the group after its position is set; UpdateLayout below
            // runs on all three groups either way.
            if (curPlayer.Water == 0)
            {
                button.WaterLayoutGroup.gameObject.SetActive(false);
            }
            else
            {
                button.WaterLayoutGroup.gameObject.SetActive(true);
            }
            button.GoldLayoutGroup.UpdateLayout();
            button.StoneLayoutGroup.UpdateLayout();
            button.WaterLayoutGroup.UpdateLayout();
        }
    }
    #region ShowInfo
    public void ShowInfoAnimation(Transform info)
    {
        // Starts a looping scale pulse on each child of InfoHolder; StopInfoAnimation disables
        // each child's tween.
        Transform itemHolder = info.FindChild("InfoHolder");
        for (int i = 0; i < itemHolder.childCount; i++)
        {
            GameObject curItem = itemHolder.GetChild(i).gameObject;
            ShowScaleInfoAnim(curItem);
        }
    }

    public void StopInfoAnimation(Transform info)
    {
        Transform itemHolder = info.FindChild("InfoHolder");
        for (int i = 0; i < itemHolder.childCount; i++)
        {
            GameObject curItem = itemHolder.GetChild(i).gameObject;
            StopScaleAnimation(curItem);
        }
    }

    public void ShowEloAnimation(Transform info)
    {
        Transform eloItem = info.FindChild("elo");
        ShowScaleEloAnim(eloItem.gameObject);
    }

    public void StopEloAnimation(Transform info)
    {
        Transform eloItem = info.FindChild("elo");
        StopScaleEloAnimation(eloItem.gameObject);
    }

    private void ShowScaleEloAnim(GameObject animable)
    {
        // The current scale is captured as the target, so starting again mid-pulse uses the pulsed
        // scale as the new base.
        Vector3 scale = animable.transform.localScale;
        var tw = TweenScale.Begin(animable, 0.5f, scale);
        // From and to share x, so only y and z follow the curve; TweenScale blends from and to by
        // the curve value.
        tw.from = new Vector3(scale.x, 0f, 0f);
        tw.to = scale;
        // The curve's first key is replaced by a key with value 1, so each loop starts at full
        // scale, rises to 110 percent at a quarter and dips to 90 percent at three quarters.
        tw.animationCurve.RemoveKey(0);
        tw.animationCurve.AddKey(0.25f, 1.1f);
        tw.animationCurve.AddKey(0.75f, 0.9f);
        tw.animationCurve.AddKey(0f, 1f);
        tw.style = UITweener.Style.Loop;
    }
    private void StopScaleEloAnimation(GameObject animable)
    {
        Vector3 scale = animable.transform.localScale;
        var tw = animable.GetComponent<TweenScale>();
        // Disabling the tween leaves the item at the scale the pulse had reached; it is not
        // returned to its base scale.
        tw.enabled = false;
        animable.transform.localScale = scale;
    }

    private void ShowScaleInfoAnim(GameObject animable)
    {
        Vector3 scale = animable.transform.localScale;
        var tw = TweenScale.Begin(animable, 0.5f, scale);
        tw.from = new Vector3(scale.x, 0f, 0f);
        tw.to = scale;
        tw.animationCurve.RemoveKey(0);
        // Same pulse as the elo one, but peaking at 120 percent.
        tw.animationCurve.AddKey(0.25f, 1.2f);
        tw.animationCurve.AddKey(0.75f, 0.9f);
        tw.animationCurve.AddKey(0f, 1f);
        tw.style = UITweener.Style.Loop;
    }
    private void StopScaleAnimation(GameObject animable)
    {
        // Freezes each item at its current pulsed scale, as StopScaleEloAnimation does.
        Vector3 scale = animable.transform.localScale;
        var tw = animable.GetComponent<TweenScale>();
        tw.enabled = false;
        animable.transform.localScale = scale;
    }
    #endregion

}
