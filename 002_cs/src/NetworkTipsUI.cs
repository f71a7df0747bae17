using System.Collections;
using cs;
using UnityEngine;

///<summary>
/// 网络通信界面遮罩
///</summary>
public class NetworkTipsUI : MonoBehaviour
{
    private static NetworkTipsUI m_instance;
    /// <summary>
    /// Set by OnClick or by the reconnect timer, and cleared whenever the overlay hides or a
    /// timeout is shown.
    /// </summary>
    private static bool m_clicked;

    private enum ShowState
    {
        none,
        waiting,
        timeout
    };

    private ShowState m_state = ShowState.none;

    public GameObject Win_timeout;
    public GameObject Win_waiting;
    public GameObject Win_mask;
    public TweenAlpha m_alpha;
    public TweenScale m_scale;

    private static bool m_bEnableWaitingUI = true;
    private static bool m_bAutoReconnect;

    private static bool m_bEnableMaskUI = true;

    /// <summary>
    /// Counts outstanding requests. HideWaitingUI clamps it so it never goes below zero.
    /// </summary>
    private static int s_nShowWaitingRef = 0;

    /// <summary>
    /// Holds an absolute realtime deadline, not a duration.
    /// </summary>
    private float m_lastDelaySec = 0;

    private static float m_bAutoReconnectInterval = 2.0f;
    /// <summary>
    ///   初始化界面
    /// </summary>
    private static void InitUI()
    {
        if (m_instance == null)
        {
            GameObject prefab = Resources.Load("UI/Common/NetworkTipsUI") as GameObject;
            Vector3 prefabPosition = prefab.transform.localPosition;
            GameObject uiObject = NGUITools.AddChild(ComRootUI.Instance.GetAnchor(ComRootUI.Anchor.Center), prefab);
            uiObject.transform.localPosition = prefabPosition;
            uiObject.SetActive(true);
            m_instance = uiObject.GetComponent<NetworkTipsUI>();
            // 切换场景时，不销毁这个UI
            DontDestroyOnLoad(uiObject);
        }
    }

    public static void EnableWaitingUI(bool b)
    {
        m_bEnableWaitingUI = b;
        UpdateShowWaiting();

        Logger.Log("Enable WaitingUI:" + b, LogLevel.Debug, Predefine.LOG_FILETER_TCP);
    }

    public static void EnableAutoReconnect(bool b, float connectInterval = 0)
    {
        m_bAutoReconnect = b;
        // The interval has a 2 second floor. The default of 0 becomes 2.0, while 5 stays 5.
        m_bAutoReconnectInterval = connectInterval;
        if (m_bAutoReconnectInterval < 2.0f)
        {
            m_bAutoReconnectInterval = 2.0f;
        }
        Logger.Log("Enable AutoReconnect:" + b, LogLevel.Debug, Predefine.LOG_FILETER_TCP);
    }

    public static void EnableMaskUI(bool b)
    {
        m_bEnableMaskUI = b;

        Logger.Log("Enable MaskUI:" + b, LogLevel.Debug, Predefine.LOG_FILETER_TCP);
    }

    public static void UpdateShowWaiting()
    {
        if (s_nShowWaitingRef > 0 && m_bEnableWaitingUI)
        {
            InitUI();
            m_instance.DoShowWaiting();
        }
        else if (m_instance != null && m_instance.m_state == ShowState.waiting)
        {
            Hide();
        }
    }

    public static void ShowWaiting(EnmCmdID cmdID)
    {
        s_nShowWaitingRef++;

        System.Text.StringBuilder log = Utility.GetLogBuilder();
        log.AppendFormat("ShowWatingUI, cmd:[{0}],ref:{1}", cmdID, s_nShowWaitingRef);
        Logger.Log(log, LogLevel.Debug, Predefine.LOG_FILETER_TCP);

        UpdateShowWaiting();
    }

    public static void HideWaitingUI(EnmCmdID cmdID)
    {
        // Surplus hides are logged with the negative count before it is reset to zero.
        s_nShowWaitingRef--;

        System.Text.StringBuilder log = Utility.GetLogBuilder();
        log.AppendFormat("HideWaitingUI, cmd:[{0}],ref:{1}", cmdID, s_nShowWaitingRef);
        Logger.Log(log, LogLevel.Debug, Predefine.LOG_FILETER_TCP);

        if (s_nShowWaitingRef < 0)
        {
            s_nShowWaitingRef = 0;
            Logger.LogError("waiting ref wrong!!!", LogLevel.Debug, Predefine.LOG_FILETER_TCP);
        }
        UpdateShowWaiting();
    }

    public static void ShowTimeout()
    {
        InitUI();
        m_instance.DoShowTimeout();
    }

    public static void Hide()
    {
        if (m_instance != null)
        {
            m_instance.DoHide();
        }
        // If requests are still pending, this shows the waiting state again right away. It cannot
        // loop back into Hide, because DoHide has already set the state to none.
        UpdateShowWaiting();
    }

    public static bool IsShowing()
    {
        return m_instance != null && m_instance.m_state != ShowState.none;
    }

    public void OnClick()
    {
        m_clicked = true;
    }

    public static bool CheckClicked()
    {
        // Hiding also clears the flag through DoHide, so each click is reported exactly once.
        bool clicked = m_clicked;
        if (clicked)
        {
            Hide();
        }

        return clicked;
    }

    private void DoShowWaiting(float delaySec = 1.0f)
    {
        // Calls made while already waiting or timed out do nothing, so a pending count cannot
        // replace the timeout panel.
        if (m_state == ShowState.none)
        {
            // For example, at realtime 10.0 with the default delay, the deadline is 11.0. The mask
            // shows at once, but the spinner appears only if the overlay is still waiting after
            // 11.0.
            m_lastDelaySec = Time.realtimeSinceStartup + delaySec;
            // Turns off every part, including this object, before turning the root back on, so no
            // leftover panel stays visible.
            DoHide();
            gameObject.SetActive(true);
            if (m_bEnableMaskUI)
            {
                Win_mask.SetActive(true);
            }
            m_state = ShowState.waiting;
            if (m_bEnableWaitingUI)
            {
                Framework.GameKernel.StartMonoCoroutine(DoShowWaitingCoroutine());
            }
        }
    }

    private void DoShowTimeout()
    {
        DoHide();
        gameObject.SetActive(true);
        if (m_bEnableMaskUI)
        {
            Win_mask.SetActive(true);
        }

        m_state = ShowState.timeout;
        // Drops any earlier click so it is not taken as an answer to this timeout.
        m_clicked = false;

        if (!m_bAutoReconnect)
        {
            Win_timeout.SetActive(true);
            PlayAnimation();
        }
        else
        {
            // With auto reconnect on, no panel appears. After the interval, the flag is set as if
            // the user had clicked.
            Framework.GameKernel.StartMonoCoroutine(DoReconnectCoroutine());
        }
    }

    private void DoHide()
    {
        m_state = ShowState.none;
        InActiveAll();
        m_clicked = false;
    }

    /// <summary>
    ///   打开菊花控件延时操作
    /// </summary>
    /// <returns></returns>
    private IEnumerator DoShowWaitingCoroutine()
    {
        // Polls every 0.05s and leaves early if the overlay is hidden or switched to timeout
        // during the delay.
        while (m_state == ShowState.waiting && m_lastDelaySec > Time.realtimeSinceStartup)
        {
            yield return new WaitForSeconds(0.05f);
        }

        // The second state check stops the spinner from appearing after a hide that happened
        // during the delay.
        if (m_state == ShowState.waiting && m_bEnableWaitingUI)
        {
            GameObject go = GetWaitingObject();
            go.SetActive(true);
            PlayAnimation();
        }
    }

    private IEnumerator DoReconnectCoroutine()
    {
        yield return new WaitForSeconds(m_bAutoReconnectInterval);
        m_clicked = true;
    }

    /// <summary>
    ///   将菊花窗口与等待窗口都关闭
    /// </summary>
    private void InActiveAll()
    {
        Win_timeout.SetActive(false);
        Win_waiting.SetActive(false);
        Win_mask.SetActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    ///   从菊花窗口与等待窗口中获取一个对象
    /// </summary>
    /// <returns></returns>
    private GameObject GetWaitingObject()
    {
        return Win_waiting;
    }

    private void PlayAnimation()
    {
        // Rewinds both tweens to their start, so enabling them replays the animation from the
        // beginning.
        m_alpha.Reset();
        m_scale.Reset();


        m_alpha.enabled = true;
        m_scale.enabled = true;
    }
}
