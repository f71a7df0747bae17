/*
 * Runs the login screen. The panel is hidden at Start and animated in by a coroutine. Update
 * cycles a pointer over the color selector until the player's color is valid, then reveals the
 * join controls once. OnTextChanged checks the typed name and sets an error text.
 */
using UnityEngine;
using System.Collections;

public class LoginSceneController : MonoBehaviour 
{
	public GameObject NameTextField;
	public GameObject JoinButton;
	public GameObject LoginPanel;
	
	
	public UIGrid SelectorGrid;
	public GameObject Pointer;
	
	public UILabel LabelError;
    public UIInput LoginInput;

    public CreateNewProfilButton NewProfilButton;

    private bool m_isValid;
	
	void Start()
	{
		m_currentIndex = 0;
		//menu entrance animation
		StartCoroutine(StartDelay());
		
		JoinButton.SetActive(false);
		LoginPanel.SetActive(false);
		NameTextField.SetActive(false);
		
		// Cleared in Update the first time the color no longer needs choosing, so the controls are
		// revealed only once.
		m_needActivateButton = true;
		
		LabelError.text = string.Empty;
		
		//Reset color for test
		ColorSelector.SelectedColorIndex = -1;
	}
	
	IEnumerator StartDelay()
	{
		yield return new WaitForSeconds(0.75f);
		LoginPanel.SetActive(true);
		// The panel is activated at zero scale, so it stays invisible until the bump-in tween
		// about 1 s later.
		LoginPanel.transform.localScale = Vector3.zero;
		yield return new WaitForSeconds(0.85f);
		if (SingletonMonoBehaviour<AudioController>.DoesInstanceExist())
		{
			AudioController.Play("Gui_Menu_Opening_Gen");
		}
		yield return new WaitForSeconds(0.15f);
		TweenAlpha.Begin(LoginPanel, 0.3f, 1);
		GenericTool.TweenScaleBumpIn(LoginPanel, Vector3.one);
	}
	
	void Update()
	{
		bool needInit = false;
		
		if (m_modifier == null)
		{
			GameObject modifierObject = GameObject.Find("TexturesModifier");
			if (modifierObject != null)
			{
				m_modifier = modifierObject.GetComponent<TexturesModifier>();
			}
		}
		
		if (m_modifier != null)
		{
			// A color index of -1 means the player's color is not chosen yet. Without a
			// TexturesModifier in the scene, needInit stays false, so the controls are revealed on
			// the first frame.
			needInit = ColorTool.GetColorIndex(DataCenter.Instance.player.color) == -1;
		}
		else
		{
			needInit = false;
		}
		
		if (needInit)
		{
			m_changePointerTimer -= Time.deltaTime;
			
			if (m_changePointerTimer < 0.0f)
			{
				// Wraps around the grid's children: with 4 children, index 3 moves to 0. The timer
				// starts at 0, so the first move happens on the first frame that needs one.
				m_currentIndex = (m_currentIndex + 1) % SelectorGrid.transform.childCount;
				Pointer.transform.parent = SelectorGrid.transform.GetChild(m_currentIndex);
				m_changePointerTimer = 0.5f;
				
				Pointer.transform.localPosition = new Vector3(0.0f, -60.0f, 0.0f);
				Pointer.transform.localScale = Vector3.one;
			}
		}
		else
		{
			if (m_needActivateButton)
			{
				m_needActivateButton = false;

				UITexture uiTexture = Pointer.GetComponentInChildren<UITexture>();
				if (uiTexture != null)
				{
					uiTexture.enabled = false;
				}
				
				JoinButton.SetActive(true);
				LoginPanel.SetActive(true);
				NameTextField.SetActive(true);
			}
		}
	}
	
	void OnTextChanged(string oldText)
	{
        // Offline mode treats any name as valid and leaves the error label unchanged.
        if (GlobalsVariables.Debug.IsOffline)
        {
            m_isValid = true;
            return;
        }

		bool isValid = NewProfilButton.IsNameValid(LoginInput.text);

        // The highlight sound plays only on the change from invalid to valid, not on every
        // keystroke while the name stays valid.
        if (isValid && !m_isValid)
        {
			AudioController.Play("Gui_Tuto_JoinNow_Highlight");
        }

		m_isValid = isValid;
		// The length checks come first, so a 1-character name shows Login_2 even if IsNameValid
		// also rejects it. Names of 2 to 7 characters fall through to the validity check.
		if (LoginInput.text.Length < 2)
		{
			LabelError.text = "Login_2";
		}
		else if (LoginInput.text.Length > 7)
		{
			LabelError.text = "Login_7";
		}
		else if (!isValid)
		{
			LabelError.text = "Login_8";
		}
		else
		{
			LabelError.text = string.Empty;
		}
	}
	
	void NewProfileError(string message)
	{
		LabelError.text = message;
	}
	
	private TexturesModifier m_modifier;
	
	private float m_changePointerTimer;
	
	bool m_needActivateButton;
	
	private int m_currentIndex;
}
