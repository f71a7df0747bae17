/*
 * Closes tutorial pause popups. A click runs the method stored in PauseMethod, but only once
 * FreezeTimeAfterPause seconds of real time have passed since PauseTimeStart. The default method
 * clears the tutorial pause and resets screen input. TutoMicroDisableMethod instead shows the
 * queued text pages one at a time and ends the pause only when the queue is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseButtonValider : MonoBehaviour {

    public delegate void PauseCallMethod();

    public float PauseTimeStart;
	public static PauseButtonValider Instance;

	public UILabel LabelToWrite;

	public PauseCallMethod PauseMethod;
    public float FreezeTimeAfterPause = 1f;	


	public List<string> TutoTextPages = new List<string>();

	private void Awake()
	{
		PauseMethod = new PauseCallMethod( DefaultPauseDisableMethod);
		Instance = this;
	}

	public void OnClick()
	{
		DisablePause();
	}
	public void DisablePause()
	{
        bool cond = true;

        // Real time keeps the delay running while game time is paused. With PauseTimeStart 10 and
        // the default 1, clicks before 11 s are ignored.
        cond = (Time.realtimeSinceStartup - PauseTimeStart) > FreezeTimeAfterPause;
        if (cond)
        {
            PauseMethod();
        }  
        if (UI.Instance != null)
            UI.Instance.ResetLine();
	}


	private void DefaultPauseDisableMethod()
	{
	    if (ClassicGameplay.Instance != null)
	        ClassicGameplay.Instance.TutoPause = false;

		InputsManager.Instance.InputScreen0.Reset();
	}

	public void TutoMicroDisableMethod()
	{
		if(TutoTextPages.Count>0)
		{
			AudioController.Play("Gui_Click_Gen");
			LabelToWrite.OriginalText = TutoTextPages[0];
		    // Each new page restarts the freeze window, so a fast double click cannot skip it.
		    PauseTimeStart = Time.realtimeSinceStartup;
            if (ClassicGameplay.Instance != null)
                ClassicGameplay.Instance.TimeWhenPauseStarts = Time.realtimeSinceStartup;
			TutoTextPages.RemoveAt(0);
		    return;
		}

		ClassicGameplay.Instance.TutoPause = false;
		
		InputsManager.Instance.InputScreen0.Reset();
	}
}
