/*
 * Each frame, watches the gameplay singleton's TutoPause flag. When the flag flips, it plays the
 * popup tween and the show or hide animation, plays a sound, changes the music volume and fades
 * the object named BlackBG. EnableButton and DisableButton switch the collider of TutoValidButton
 * on or off.
 */
using UnityEngine;

public class PauseListener : MonoBehaviour {

    private bool m_currentTutoState;
    private bool m_initialised = false;

	// Update is called once per frame
	void Update () 
	{
	    // Until the gameplay singleton exists, nothing is compared, so m_currentTutoState keeps
	    // its false default.
	    if (ClassicGameplay.Instance == null)
	        return;

	    // Compares with TutoPause and stores TutoPause, so this branch runs only when the
	    // tutorial pause changes.
	    if (m_currentTutoState != ClassicGameplay.Instance.TutoPause)
	    {
	        m_currentTutoState = ClassicGameplay.Instance.TutoPause;

	        // The bool picks the tween direction: forward when the pause starts, reverse when it
	        // ends.
	        GetComponent<UIPlayTween>().Play(m_currentTutoState);

	        if (m_currentTutoState)
	        {
	            GetComponent<SpriteAnimable>().PlayAnimation("Show");

	            AudioController.Play("Gui_Tuto_Popup_In");
	            // Drops the music category to 0.4 while the popup shows. The hide branch raises it
	            // to 0.8.
	            AudioController.SetCategoryVolume("musics", .4f, .1f, true);
	            GameObject blackBackground = GameObject.Find("BlackBG");

	            // The first time the popup shows, BlackBG is switched off and on once, which
	            // re-runs its components' disable and enable handlers.
	            if (!m_initialised)
	            {
	                blackBackground.SetActive(false);
	                blackBackground.SetActive(true);
	                m_initialised = true;
	            }

	            // Fades BlackBG to full alpha over 0.2 s. The hide branch fades it to 0.
	            TweenAlpha.Begin(blackBackground, 0.2f, 1f);
	        }
	        else
	        {
	            GetComponent<SpriteAnimable>().PlayAnimation("Hide");

	            AudioController.Play("Gui_Tuto_Popup_Out");
	            AudioController.SetCategoryVolume("musics", .8f, 1f, true);
	            GameObject blackBackground = GameObject.Find("BlackBG");

	            TweenAlpha.Begin(blackBackground, 0.2f, 0f);
	        }
	    }
	}

    public void EnableButton()
    {
        GameObject validButton = GameObject.Find("TutoValidButton");
        // With the collider off, the button cannot be hit, so it cannot be clicked.
        validButton.collider.enabled = true;
    }

    public void DisableButton()
    {
        GameObject validButton = GameObject.Find("TutoValidButton");
        validButton.collider.enabled = false;
    }
}
