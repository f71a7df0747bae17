/*
 * Shows a queue of tutorial texts in a pausing dialog panel and advances it on each validated
 * click. PauseTuto puts up the first text, queues the rest, darkens the background and lowers the
 * music. Each UnpauseMethod call shows the next queued text; once the queue is empty it hides the
 * panel, restores the music and broadcasts the last text shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideTextDrawer
{

    public bool IsPaused = false;
    public string lastContent;
    SpriteAnimable m_handAnimator;
    SpriteAnimable m_tutoPanelAnimator;
    UILabel m_label;
    public PauseButtonValider m_pauseValider;
    List<string> m_tutoTextList;

    public GuideTextDrawer(GameObject root)
    {
        // This constructor wires the button's PauseMethod to UnpauseMethod and passes the player
        // name to the label as a parameter; the other constructor only stores references, so its
        // caller must wire the button.
        m_pauseValider = root.transform.Find("Camera/Panel/bottom/container/TutoValidButton").GetComponent<PauseButtonValider>();
        m_pauseValider.collider.enabled = false;
        m_pauseValider.FreezeTimeAfterPause = 0.25f;

        TutorialHandManager TutoHand = root.GetComponentInChildren<TutorialHandManager>();
        m_handAnimator = TutoHand.GetComponentInChildren<SpriteAnimable>();
        m_tutoPanelAnimator = root.transform.Find("Camera/Panel/bottom/container").GetComponent<SpriteAnimable>();

        m_label = root.transform.Find("Camera/Panel/bottom/container/BG/TutoTxt").GetComponent<UILabel>();
        UILabelParameters param = m_label.GetComponent<UILabelParameters>();
        List<string> Params = new List<string>();
        Params.Add(Framework.GameKernel.Get<DataCenter>().player.playerName);
        param.Parameters = Params;
        m_pauseValider.PauseMethod = UnpauseMethod;


    }
    
    public GuideTextDrawer(SpriteAnimable HandAnimator, SpriteAnimable panelAnimator, UIPlayTween panelTweener, UILabel label, PauseButtonValider ButtonValider)
    {

        m_handAnimator = HandAnimator;
        m_tutoPanelAnimator = panelAnimator;
        m_label = label;
        m_pauseValider = ButtonValider;
    }

    public void UnpauseMethod()
    {
        // A null queue means PauseTuto has not run yet, so clicks are ignored.
        if (m_tutoTextList == null) return;
        if (m_tutoTextList.Count > 0)
        {
            if (ClassicGameplay.Instance != null)
                ClassicGameplay.Instance.TimeWhenPauseStarts = Time.realtimeSinceStartup;
            // Trace for PauseTuto(A, B, C): A shows with queue [B, C]. A click shows B. The next
            // click, with one item left, records C as lastContent and shows it. The click after
            // that finds the queue empty and closes, broadcasting C.
            if (m_tutoTextList.Count == 1)
                lastContent = m_tutoTextList[0];
            ShowNextText();
            AudioController.Play("Gui_Click_Gen");
            return;
        }

        AudioController.Play("Gui_Macro_Popup_Out");
        AudioController.SetCategoryVolume("musics", 0.8f, 1f, true);
        m_pauseValider.PauseTimeStart = Time.realtimeSinceStartup;
        m_tutoPanelAnimator.PlayAnimation("Hide");
        GameObject blackFullBG = GameObject.Find("BlackBGMacro");
        TweenAlpha ta = TweenAlpha.Begin(blackFullBG, 0.2f, 0f);
        Messenger.Broadcast<string>("MSG_GUIDE_DIALOG_CLICKED", lastContent);
        IsPaused = false;
        MenusManager.Instance.IsUsed = false;
    }

    public void ShowNextText()
    {
        m_label.OriginalText = m_tutoTextList[0];
        m_pauseValider.PauseTimeStart = Time.realtimeSinceStartup;
        m_tutoTextList.RemoveAt(0);
    }

    public void PauseTuto(string text, params string[] texts)
    {
        m_tutoTextList = new List<string>();
        
        AudioController.Play("Gui_Macro_Popup_In");
        AudioController.SetCategoryVolume("musics", 0.4f, 0.1f, true);
        // With no extra texts the first text is also the last, so it is what the closing broadcast
        // will carry.
        if (texts.Length == 0)
            lastContent = text;
        m_label.OriginalText = text;

        m_tutoTextList.AddRange(texts);

        MenusManager.Instance.IsUsed = true;
        m_tutoPanelAnimator.PlayAnimation("Show_version2");
        GameObject blackFullBG = GameObject.Find("BlackBGMacro");
        TweenAlpha ta = TweenAlpha.Begin(blackFullBG, 0.2f, 1f);
        IsPaused = true;
        m_pauseValider.PauseTimeStart = Time.realtimeSinceStartup;

    }

}
