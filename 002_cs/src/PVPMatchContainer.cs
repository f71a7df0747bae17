/*
 * Drives the PVP match screen by sliding NGUI widgets between off-screen and on-screen spots with
 * TweenPosition and switching them on and off. Awake hides everything, records the top-right
 * buttons' resting positions and wires the "return" child's click. The public methods start
 * coroutines for each step: bringing in the game-type selection, moving on to the online or
 * offline match view, going back to selection, and a show/hide pair for the match controls.
 * ResetButtonsPosition puts widgets at the same hidden spots the tweens use, so a reset followed
 * by a tween reads as a slide-in. FirstAnimation and SecondAnimation announce their end through
 * Messenger broadcasts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PVPMatchContainer : MonoBehaviour {
    /// <summary>
    /// Static handle set in Awake; a later instance that wakes overwrites it.
    /// </summary>
    public static PVPMatchContainer Instance;
    public GameObject BackButton;
    public GameObject returnButton;
    public GameObject OffLineButton;
    public GameObject MercenaryButton;
    public GameObject StartMatchButton;
    public GameObject StartOfflineButton;
    /// <summary>
    /// Each button's editor-placed local position is recorded in Awake and used as its tween
    /// target; ResetButtonsPosition parks each one 200 units above that spot.
    /// </summary>
    public List<GameObject> TopRightButtons;
    public GameObject CenterViews;

    //底部数据汇总容器
    public GameObject IntegralBar;
    public GameObject SeasonData;
    public GameObject net_icon;
    //匹配倒计时
    public GameObject TimeLabel;
    public GameObject GameTypeContainer;
    //匹配容器
    public GameObject MatchContainer;
    /// <summary>
    /// Set false when the match controls come in and true once the time label has slid in during
    /// ButtonsBackAnimation.
    /// </summary>
    private bool if_timing = false;
    /// <summary>
    /// Checked after the delay in ButtonsAnimation and ButtonsBackAnimation; when false, those
    /// coroutines end without touching any widget.
    /// </summary>
    public bool IsButtonAnimationShows;
    /// <summary>
    /// Parallel to TopRightButtons by index and filled once in Awake, so the button list must not
    /// gain entries afterwards or the indexed reads go out of range.
    /// </summary>
    private List<Vector3> TopRightButtonsPosition;
    void Awake ()
    {
        Instance = this;
        TopRightButtonsPosition = new List<Vector3>();
        BackButton.SetActive(false);
        OffLineButton.SetActive(false);
        MercenaryButton.SetActive(false);
        StartOfflineButton.SetActive(false);
        StartMatchButton.SetActive(false);
        IntegralBar.SetActive(false);
        net_icon.SetActive(false);
        SeasonData.SetActive(false);
        TimeLabel.SetActive(false);
        // The handler sits on the child named "return", not on returnButton itself; OnClick
        // dispatches on the clicked object's name, so renaming that child stops the return step.
        UIEventListener.Get(returnButton.transform.FindChild("return").gameObject).onClick = OnClick;
        if (TopRightButtons == null) 
            return;
        for (int i = 0; i < TopRightButtons.Count; i++)
        {
            TopRightButtons[i].SetActive(false);
            // Captured before any tween moves the button, so this is the resting spot every later
            // tween slides back to.
            TopRightButtonsPosition.Add(TopRightButtons[i].transform.localPosition);
        }
    }
    /// <summary>
    /// Only the "return" name is handled; clicks from any other object fall through the switch and
    /// do nothing.
    /// </summary>
    private void OnClick(GameObject go) 
    {
        string buttonName = go.name;
        switch (buttonName) { 
            case "return":
                ReturnToFirstAnimation();
                break;
        }
    }

    void Destroy() 
    {
        Instance = null;
        TopRightButtonsPosition.Clear();
    }
    #region outter interface
    /// <summary>
    /// Brings the match controls back in after delaytime seconds, but only while
    /// IsButtonAnimationShows is true when the wait ends.
    /// </summary>
    public void StartAnimation(float delaytime)
    {
        StartCoroutine(ButtonsAnimation(delaytime));
    }
    public void StartBackAnimation() 
    {
        StartCoroutine(ButtonsBackAnimation());
    }
    public void StartFirstAnimation(float delaytime)
    {
        // Resetting first puts GameTypeContainer at x 1400, so the tween to 0 slides it in from
        // the right.
        ResetButtonsPosition();
        StartCoroutine(FirstAnimation(delaytime));  
    }
    /// <summary>
    /// Shows the offline rank panel for AI training entry id; the sprite name is "offline" plus the
    /// id, e.g. id 3 gives "offline3". SecondAnimation's first step is a yield, so the AI level
    /// below is set before any of its widgets move.
    /// </summary>
    public void StartOffLineAnimation(float delay = 0, int id = 1, bool ifReset = false)
    {
        if (ifReset)
        {
            ResetButtonsPosition();
        }
        MatchContainer.transform.FindChild("Rank").gameObject.SetActive(false);
        MatchContainer.transform.FindChild("OffLineRank").gameObject.SetActive(true);
        MatchContainer.transform.FindChild("OffLineRank/medalBack").GetComponent<UISprite>().spriteName = "offline" + id;
        MatchContainer.transform.FindChild("OffLineRank/Label").GetComponent<UILabel>().text = ResBinData.Instance.GetPvpAITrainById(id).descript;
        StartCoroutine(SecondAnimation(delay, true));
        if (PVPMatchPlayerScene.Instance != null)
        {
            // Copied only when the player scene exists; otherwise the selected AI type is not
            // stored anywhere.
            PVPMatchPlayerScene.Instance.OffLineAILvl = ResBinData.Instance.GetPvpAITrainById(id).aiType;
        }
    }
    /// <summary>
    /// Online counterpart of StartOffLineAnimation: shows the ranked panel instead of the offline
    /// one and runs SecondAnimation's online branch.
    /// </summary>
    public void StartOneVOneViewAnimation(float delay = 0, bool ifReset = false)
    {
        if (ifReset)
        {
            ResetButtonsPosition();
        }
        MatchContainer.transform.FindChild("Rank").gameObject.SetActive(true);
        MatchContainer.transform.FindChild("OffLineRank").gameObject.SetActive(false);
        StartCoroutine(SecondAnimation(delay));
    }
    private void ReturnToFirstAnimation() 
    {
        StartCoroutine(ThirAnimation());
    }
    #endregion

    #region inner function
    /// <summary>
    /// Moves each widget to its off-screen start spot and hides it, GameTypeContainer and
    /// MatchContainer included. The coordinates match the hidden targets in ButtonsBackAnimation
    /// and ThirAnimation, so the next tween enters from the same side. A top-right button recorded
    /// at y 300 is parked at y 500.
    /// </summary>
    private void ResetButtonsPosition() 
    {
       
            BackButton.transform.localPosition = new Vector3(-152, 0, 0);
            returnButton.transform.localPosition = new Vector3(-152, 0, 0);
            OffLineButton.transform.localPosition = new Vector3(90, 340, 0);
            MercenaryButton.transform.localPosition = new Vector3(900, 155, 0);
            StartMatchButton.transform.localPosition = new Vector3(0, -550, 0);
            StartOfflineButton.transform.localPosition = new Vector3(0, -550, 0);
            IntegralBar.transform.localPosition = new Vector3(0, 320, 0);
            net_icon.transform.localPosition = new Vector3(-345f, 30, 0);
            TimeLabel.transform.localPosition = new Vector3(0, 70, 0);
            SeasonData.transform.localPosition = new Vector3(135, 180, 0);
            GameTypeContainer.transform.localPosition = new Vector3(1400, 0, 0);
            BackButton.SetActive(false);
            returnButton.SetActive(false);
            OffLineButton.SetActive(false);
            MercenaryButton.SetActive(false);
            StartOfflineButton.SetActive(false);
            StartMatchButton.SetActive(false);
            IntegralBar.SetActive(false);
            net_icon.SetActive(false);
            SeasonData.SetActive(false);
            TimeLabel.SetActive(false);
            GameTypeContainer.SetActive(false);
            MatchContainer.SetActive(false);
            if (TopRightButtons != null)
            {
                for (int i = 0; i < TopRightButtons.Count; i++)
                {
                    Vector3 recordedPosition = TopRightButtonsPosition[i];
                    TopRightButtons[i].transform.localPosition = new Vector3(recordedPosition.x, recordedPosition.y + 200, recordedPosition.z);
                    TopRightButtons[i].SetActive(false);
                }
            }

    }
    /// <summary>
    /// Slides the match controls to their on-screen spots over 0.3 seconds; the targets equal those
    /// of SecondAnimation's online branch, so both routes end in the same layout.
    /// </summary>
    private IEnumerator ButtonsAnimation(float delaytime) 
    {
        yield return new WaitForSeconds(delaytime);
        if (IsButtonAnimationShows)
        {
            returnButton.SetActive(true);
            MercenaryButton.SetActive(true);
            StartMatchButton.SetActive(true);
            IntegralBar.SetActive(true);
            net_icon.SetActive(true);
            SeasonData.SetActive(true);
            MatchContainer.SetActive(true);
            TweenPosition.Begin(returnButton, 0.3f, new Vector3(0, 0, 0));
            TweenPosition.Begin(MercenaryButton, 0.3f, new Vector3(-97, 155, 0));
            TweenPosition.Begin(StartMatchButton, 0.3f, new Vector3(0, -280, 0));
            TweenPosition.Begin(IntegralBar, 0.3f, new Vector3(0, 121, 0));
            TweenPosition.Begin(net_icon, 0.3f, new Vector3(-345f, -38, 0));
            TweenPosition.Begin(SeasonData, 0.3f, new Vector3(135, 180, 0));
            // Only the online layout opens the season view; the offline branch of SecondAnimation
            // hides SeasonData instead.
            SeasonData.GetComponent<SeasonDataButton>().OpenSessionView();
            if (TopRightButtons != null)
            {
                for (int i = 0; i < TopRightButtons.Count; i++)
                {
                    TopRightButtons[i].SetActive(true);
                    TweenPosition.Begin(TopRightButtons[i], 0.3f,TopRightButtonsPosition[i]);
                }
            }
            if_timing = false;
            yield return new WaitForSeconds(0.3f);
        }
        
    }

    /// <summary>
    /// Moves the match controls back to their hidden spots while switching them on so the slide-out
    /// stays visible. SeasonData goes to x -160, not the 135 used by the reset. After the 0.3
    /// second tweens, TimeLabel slides from y 70 to -63 and the timing flag is raised.
    /// </summary>
    private IEnumerator ButtonsBackAnimation() 
    {
        yield return new WaitForSeconds(0.1f);
        if (IsButtonAnimationShows)
        {
            BackButton.SetActive(true);
            OffLineButton.SetActive(true);
            MercenaryButton.SetActive(true);
            IntegralBar.SetActive(true);
            net_icon.SetActive(true);
            SeasonData.SetActive(true);
            TimeLabel.SetActive(true);
            TweenPosition.Begin(returnButton, 0.3f, new Vector3(-152, 0, 0));
            TweenPosition.Begin(BackButton, 0.3f, new Vector3(-152, 0, 0));
            TweenPosition.Begin(OffLineButton, 0.3f, new Vector3(90, 340, 0));
            TweenPosition.Begin(MercenaryButton, 0.3f, new Vector3(900, 155, 0));
            TweenPosition.Begin(IntegralBar, 0.3f, new Vector3(0, 320, 0));
            TweenPosition.Begin(net_icon, 0.3f, new Vector3(-345f, 30, 0));
            TweenPosition.Begin(SeasonData, 0.3f, new Vector3(-160, 180, 0));
            if (TopRightButtons != null)
            {
                for (int i = 0; i < TopRightButtons.Count; i++)
                {
                    TopRightButtons[i].SetActive(true);
                    TweenPosition.Begin(TopRightButtons[i], 0.3f, TopRightButtonsPosition[i]);
                }
            }
            yield return new WaitForSeconds(0.3f);
            TweenPosition.Begin(TimeLabel, 0.3f, new Vector3(0, -63, 0));
            if_timing = true;
        }
        
    }
    /// <summary>
    /// Selection step: GameTypeContainer slides in first, and 0.2 seconds later the back button,
    /// network icon, score bar and top-right buttons follow. The end message is broadcast 0.5
    /// seconds after the delay, once the last 0.3 second tweens are done.
    /// </summary>
    private IEnumerator FirstAnimation(float delaytime) 
    {
        yield return new WaitForSeconds(delaytime);
        GameTypeContainer.SetActive(true);
        TweenPosition.Begin(GameTypeContainer, 0.3f, new Vector3(0, 0, 0));
        yield return new WaitForSeconds(0.2f);
        BackButton.SetActive(true);
        net_icon.SetActive(true);
        IntegralBar.SetActive(true);
        TweenPosition.Begin(BackButton, 0.3f, new Vector3(0, 0, 0));
        TweenPosition.Begin(net_icon, 0.3f, new Vector3(-345f, -38, 0));
        TweenPosition.Begin(IntegralBar, 0.3f, new Vector3(0, 121, 0));
        if (TopRightButtons != null)
        {
            for (int i = 0; i < TopRightButtons.Count; i++)
            {
                TopRightButtons[i].SetActive(true);
                TweenPosition.Begin(TopRightButtons[i], 0.3f, TopRightButtonsPosition[i]);
            }
        }
        yield return new WaitForSeconds(0.3f);
        Messenger.Broadcast("MSG_PVPMATCH_ANIMATION_END");
        
    }

    /// <summary>
    /// Match step: pushes the selection panel to x 1400 and the back button to -152, then after 0.3
    /// seconds brings in the match controls. The end message goes out 0.6 seconds after the delay.
    /// </summary>
    private IEnumerator SecondAnimation(float delay, bool IsOffline = false)
    {
        yield return new WaitForSeconds(delay);
        net_icon.SetActive(true);
        IntegralBar.SetActive(true);
        TweenPosition.Begin(BackButton, 0.3f, new Vector3(-152, 0, 0));
        TweenPosition.Begin(GameTypeContainer, 0.3f, new Vector3(1400, 0, 0));
        TweenPosition.Begin(net_icon, 0.3f, new Vector3(-345f, -38, 0));
        TweenPosition.Begin(IntegralBar, 0.3f, new Vector3(0, 121, 0));
        if (TopRightButtons != null)
        {
            for (int i = 0; i < TopRightButtons.Count; i++)
            {
                TopRightButtons[i].SetActive(true);
                TweenPosition.Begin(TopRightButtons[i], 0.3f, TopRightButtonsPosition[i]);
            }
        }
        yield return new WaitForSeconds(0.3f);
        MercenaryButton.SetActive(true);
        // Exactly one start button is left active: the match button online, the offline button
        // when IsOffline is true.
        if (!IsOffline)
        {
            SeasonData.SetActive(true);
            StartOfflineButton.SetActive(false);
            StartMatchButton.SetActive(true);
            TweenPosition.Begin(StartMatchButton, 0.3f, new Vector3(0, -280, 0));
            SeasonData.GetComponent<SeasonDataButton>().OpenSessionView();
         
        }
        else 
        {
            SeasonData.SetActive(false);
            StartMatchButton.SetActive(false);
            StartOfflineButton.SetActive(true);
            TweenPosition.Begin(StartOfflineButton, 0.3f, new Vector3(0, -280, 0));
        }

        MatchContainer.SetActive(true);
        returnButton.SetActive(true);
        TweenPosition.Begin(returnButton, 0.3f, new Vector3(0, 0, 0));
        TweenPosition.Begin(MercenaryButton, 0.3f, new Vector3(-97, 155, 0));
        TweenPosition.Begin(IntegralBar, 0.3f, new Vector3(0, 121, 0));
        yield return new WaitForSeconds(0.3f);
        Messenger.Broadcast("MSG_PVPMATCH_SEC_ANIMATION_END");
    }

    /// <summary>
    /// Return to selection: slides the match controls out at once and waits the 0.3 second tween
    /// time before deactivating them, so they are not switched off mid-slide. The selection panel
    /// and back button then slide back to 0.
    /// </summary>
    private IEnumerator ThirAnimation() 
    {
        TweenPosition.Begin(returnButton, 0.3f, new Vector3(-152, 0, 0));
        TweenPosition.Begin(OffLineButton, 0.3f, new Vector3(90, 340, 0));
        TweenPosition.Begin(MercenaryButton, 0.3f, new Vector3(900, 155, 0));
        TweenPosition.Begin(StartMatchButton, 0.3f, new Vector3(0, -550, 0));
        TweenPosition.Begin(StartOfflineButton, 0.3f, new Vector3(0, -550, 0));
        SeasonData.GetComponent<SeasonDataButton>().HideSessionView();
        yield return new WaitForSeconds(0.3f);
        OffLineButton.SetActive(false);
        MercenaryButton.SetActive(false);
        StartOfflineButton.SetActive(false);
        SeasonData.SetActive(false);
        MatchContainer.SetActive(false);
        returnButton.SetActive(false);
        MatchContainer.SetActive(false);
        GameTypeContainer.SetActive(true);
        BackButton.SetActive(true);
        TweenPosition.Begin(BackButton, 0.3f, new Vector3(0, 0, 0));
        TweenPosition.Begin(GameTypeContainer, 0.3f, new Vector3(0, 0, 0));
    }
    #endregion
}
