/*
 * Drives the PvP launch button, which stays locked until the player's level reaches an unlock
 * level read from the game's data dictionary. Awake picks the locked or unlocked look and
 * subscribes to level changes, and Start asks the server for the player's PvP rank and star and
 * stores them in DataCenter. A click while locked shows a warning tip and a shake animation. A
 * click while unlocked plays a sound and opens the match scene, reusing a single static instance
 * of that scene. When a level change crosses the threshold, the button plays its unlock animation
 * once and may create the PvP guide.
 */
using UnityEngine;
using Framework;
using Network;
using cs;
using System.Collections;
using System.Collections.Generic;

public class ButtonLaunchPVPWar : MonoBehaviour
{
    /// <summary>
    /// Static, so the match scene outlives this button; OpenPVPMatchScene reactivates this instance
    /// instead of loading the prefab again.
    /// </summary>
    public static GameObject cachedPVPMatchScene;

    public Animator transLockUI;
    public Animator transLockUIFlash;
    public GameObject mask;
    public UILabel Text;

    /// <summary>
    /// True while the shake animation runs, so repeated locked clicks are ignored until
    /// ShowAnimation_unlocked_flashed clears it after 0.6 seconds.
    /// </summary>
    private bool m_bFlashed;

    /// <summary>
    /// True while the button is shown locked; OnReceiveLevelState unlocks only while it is still
    /// true, so the unlock animation plays at most once.
    /// </summary>
    private bool noArrive;

    int lockLevel;

    void Awake()
    {
        // int.Parse throws if the dictionary value is not an integer string.
        lockLevel = int.Parse(ResBinData.Instance.GetDictionary("BtnPvPUnlockLevel"));
        transLockUI.gameObject.SetActive(false);

        if (CheckLockClickState())
        {
            mask.SetActive(true);
            transLockUIFlash.gameObject.SetActive(true);
            // Locked look: grey text at 96/255 per channel, the mask shown and the scale tween
            // turned off.
            Text.color = new Color(96f / 255f, 96f / 255f, 96f / 255f);
            noArrive = true;
            GetComponent<TweenScale>().enabled = false;
        }
        else
        {
            mask.SetActive(false);
            transLockUIFlash.gameObject.SetActive(false);
            Text.color = new Color(1, 1, 1);
            noArrive = false;
            GetComponent<TweenScale>().enabled = true;
        }

        // Paired with the removal in OnDestroy so a destroyed button stops receiving level events.
        Messenger.AddListener<int>("MSG_DATACENTER_LEVEL_CHANGED", OnReceiveLevelState);
    }

    void Start()
    {
        // The reply arrives asynchronously in OnGetPvPPlayerBaseInfo.
        Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_PVP_GET_PLAYER_DATA_REQ, new CSGetPvPPlayerBaseInfoReq (), OnGetPvPPlayerBaseInfo,string.Empty);
    }

    void OnGetPvPPlayerBaseInfo(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        // On any status other than success, PVPRank and PVPStar keep their previous values.
        if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSGetPvPPlayerBaseInfoRes dataRes = PackCodec.Deserialize<CSGetPvPPlayerBaseInfoRes>(recvMsg);

            DataCenter.Instance.player.PVPRank = (int)dataRes.RankPvpSection;

            DataCenter.Instance.player.PVPStar = (int)dataRes.RankPvpSubSection;
        }
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<int>("MSG_DATACENTER_LEVEL_CHANGED", OnReceiveLevelState);
    }

    public void StartTransition()
    {
        // With an unlock level of 10, a level 7 player gets the tip and shake, and a level 10
        // player opens the match scene.
        if (CheckLockClickState())
        {
            if (m_bFlashed)
            {
                return;
            }
            m_bFlashed = true;
            MessageTips.CreateWarningTips(string.Format(GameTools.GetText("BtnPvp_lock_Tip"), this.lockLevel.ToString()), null);
            StartCoroutine(this.ShowAnimation_unlocked_flashed());
        }
        else
        {
            AudioController.Play("Gui_Click_Gen");
            CreationCameraUpdater.DisableCamera = true;
            OpenPVPMatchScene();
        }
    }

    private void OpenPVPMatchScene()
    {
        if (cachedPVPMatchScene != null)
        {
            cachedPVPMatchScene.SetActive(true);
        }
        else
        {
            cachedPVPMatchScene = Instantiate(Resources.Load("Prefab/Dialog/PVPMatchPlayerRoot")) as GameObject;
        }

        // Skipped when no container instance exists, so only the scene activation happens.
        if (PVPMatchContainer.Instance != null)
        {
            PVPMatchContainer.Instance.StartFirstAnimation(0.5f);
        }
    }

    private bool CheckLockClickState()
    {
        int level = DataCenter.Instance.player.level;
        // The comparison is strict, so a player exactly at the unlock level is unlocked.
        if (level < this.lockLevel)
        {
            return true;
        }
        return false;
    }

    public IEnumerator ShowAnimation_unlocked()
    {
        MessageTips.CreateNormalTips(GameTools.GetText("BtnPvp_unlock_Tip"), null);
        this.transLockUI.gameObject.SetActive(true);
        this.transLockUIFlash.gameObject.SetActive(false);
        transLockUI.SetTrigger("playUnlockAnim");
        // Waits for the unlock animation before the lock overlay and mask are hidden and the text
        // returns to white.
        yield return new WaitForSeconds(0.75f);
        this.transLockUI.gameObject.SetActive(false);
        this.mask.SetActive(false);
        Text.color = new Color(1, 1, 1);
    }

    public IEnumerator ShowAnimation_unlocked_flashed()
    {
        AudioController.Play("Gui_Wrong_Gen");
        this.transLockUI.gameObject.SetActive(false);
        this.transLockUIFlash.gameObject.SetActive(true);
        transLockUIFlash.SetTrigger("playShakeAnim");
        yield return new WaitForSeconds(0.6f);
        m_bFlashed = false;
    }

    private IEnumerator PrepareLoading()
    {
        GenericTool.TweenBumpButton(gameObject);

        yield return new WaitForSeconds(0.2f);
        yield return new WaitForEndOfFrame();

        // Throws if no object named Root_ColorWar exists. The follow-up coroutine is started on
        // that UIRoot rather than on this button.
        UIRoot treeUIRoot = GameObject.Find("Root_ColorWar").GetComponent<UIRoot>();

        if (cachedPVPMatchScene != null)
        {
            cachedPVPMatchScene.SetActive(true);
        }
        else
        {
            cachedPVPMatchScene = Instantiate(Resources.Load("Prefab/Dialog/PVPMatchPlayerRoot")) as GameObject;
        }

        treeUIRoot.StartCoroutine(WaitForLoading());
    }

    IEnumerator WaitForLoading()
    {
        yield return new WaitForSeconds(0.08f);

        PVPMatchPlayerScene.Instance.TransitionHexaParent.SetActive(true);

        // The container starts 38 times larger and is tweened back to 1 later, which gives a
        // zoom-in while the hex transition shrinks to zero.
        PVPMatchPlayerScene.Instance.ContainerColorWar.transform.localScale = Vector3.one * 38;
        PVPMatchPlayerScene.Instance.TransitionHexaParent.transform.localScale = Vector3.one;

        //declare close
        TweenScale.Begin(PVPMatchPlayerScene.Instance.TransitionHexaParent, 0.5f, Vector3.zero);

        GameObject go = GameObject.Find("FakeTexture");
        TweenScale.Begin(go, 0.5f, Vector3.zero);
        TweenColor.Begin(go, 0.4f, Color.black);
        TweenAlpha.Begin(go, 0.4f, 0f);

        //change all textures into white and alpha 1
        foreach (UITexture tex in PVPMatchPlayerScene.Instance.TransitionHexaParent.GetComponentsInChildren<UITexture>())
        {
            tex.color = Color.white;
            tex.alpha = 1f;
        }

        // Starts after the loop above has made every texture white and opaque, so each fade to
        // black and transparent begins from the same state.
        foreach (UITexture tex in PVPMatchPlayerScene.Instance.TransitionHexaParent.GetComponentsInChildren<UITexture>())
        {
            TweenColor.Begin(tex.gameObject, 0.5f, Color.black);
            TweenAlpha.Begin(tex.gameObject, 0.5f, 0f);
        }

        yield return new WaitForSeconds(0.25f);

        TweenScale scale = TweenScale.Begin(PVPMatchPlayerScene.Instance.ContainerColorWar, 0.6f, Vector3.one);
        // These extra curve keys make the scale go slightly past 1, then slightly under, near the
        // end of the tween.
        scale.animationCurve.AddKey(0.6f, 1.001f);
        scale.animationCurve.AddKey(0.61f, 1.001f);
        scale.animationCurve.AddKey(0.70f, 0.998f);
        AudioController.Play("Gui_Macro_ColorSelect_Intro");
        yield return new WaitForSeconds(0.6f);

        PVPMatchPlayerScene.Instance.PopoutElementary();
    }



    public void OnReceiveLevelState(int level)
    {
        // If the unlock level is 10, an event with level 10 while still locked plays the unlock.
        // Clearing noArrive makes later events do nothing.
        if (level >= lockLevel && noArrive)
        {
            StartCoroutine(ShowAnimation_unlocked());
            noArrive = false;
            GetComponent<TweenScale>().enabled = true;

            // A guide is created only if none exists. When the skip-tutorial debug flag is on, the
            // PvP guide test flag must also be on.
            if(GuideManage.Instance==null)
			{
				bool isShowGuide = false;
				if(GlobalsVariables.Debug.IsSkipTuto)
				{
					if(GlobalsVariables.Debug.IsPVPGuideTest)
					{
						isShowGuide=true;
					}
				}
				else
				{
					isShowGuide=true;
				}

				if(isShowGuide==true)
				{
                	// The phase is set before the GuideManage component is added to the new Guide
                	// object.
                	GuideManage.GuidePhase=1;
                	GameObject m_guide_ui=new GameObject("Guide");
                	m_guide_ui.AddComponent<GuideManage>();
				}
            }
        }
    }
}
