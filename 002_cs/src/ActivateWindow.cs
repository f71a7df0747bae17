/*
 * Shows either an activation-code view or a start-button view, depending on whether a stored
 * account exists, then fades the panel in and starts a login through LoginSystem. Awake subscribes
 * to the login result message and OnDestroy unsubscribes. A successful result hides the window,
 * and a failed one redraws it. Re-activating clears only the cached account, which switches the
 * view back to activation.
 */
using UnityEngine;
using System.Collections;
using System;
using Login;
using Framework;

public class ActivateWindow : MonoBehaviour
{
	[SerializeField]
	private UILabel 	m_msgLabel;
	[SerializeField]
	private UILabel		m_codeLabel;
	[SerializeField]
	private UIButton	m_btnActivate;
	[SerializeField]
	private UIButton	m_btnStart;
	[SerializeField]
	private GameObject  m_activateContext;
	[SerializeField]
	private GameObject  m_loginBtnContext;
	[SerializeField]
	private UIAnchor    m_anchor;

	private UIPanel m_panel;
	private string m_account;

	public void Awake()
	{
		m_panel = this.GetComponent<UIPanel>();
		// A cached copy. OnReActivateClick clears only this field, not GamePref.Account.
		m_account = GamePref.Account;

		Messenger.AddListener<bool>("MSG_LOGIN_RESULT",OnLoginCallback);
	}

	void OnDestroy()
	{
		Messenger.RemoveListener<bool>("MSG_LOGIN_RESULT",OnLoginCallback);
	}

	/// <summary>
	/// On failure, UpatePanel enables the button again, because the request handler disabled it.
	/// </summary>
	void OnLoginCallback(bool bSuccessed)
	{
		if(bSuccessed)
		{
			this.gameObject.SetActive(false);
		}
		else
		{
			UpatePanel();
		}
	}

	void Start()
	{
		UpatePanel();

		// The coroutine waits 2 seconds, then adds 0.033 per frame for 30 frames, so alpha ends
		// near 0.99.
		m_panel.alpha = 0;
		StartCoroutine(StartAnimation());
	}

	private void UpatePanel()
	{
		Debug.Log("pref account:"+m_account);

		if(string.IsNullOrEmpty(m_account))
		{
			m_activateContext.SetActive(true);
			m_loginBtnContext.SetActive(false);
			
			m_btnActivate.enabled = true;
			m_btnStart.enabled = false;
			
			m_codeLabel.text = GamePref.ActivateCode;
		}
		else
		{
			m_activateContext.SetActive(false);
			m_loginBtnContext.SetActive(true);

			m_btnActivate.enabled = false;
			m_btnStart.enabled = true;
		}
	}

	IEnumerator StartAnimation(float delay = 2.0f)
	{
		yield return new WaitForSeconds( delay );
		for(int n = 0; n < 30; ++n)
		{
			m_panel.alpha += 0.033f;
			yield return null;
		}

		// Set only after the fade finishes.
		m_anchor.uiCamera = UICamera.currentCamera;
	}

	public void OnActivateClick()
	{
		var code = m_codeLabel.text.Trim();
		if(string.IsNullOrEmpty(code))
		{
			MessageValidationDlg.CreateYesValidation(string.Empty,"Activate_2","Confirm",null,null,null);
			return;
		}

		// Blocks a second request until a login result arrives.
		m_btnActivate.enabled = false;
		GameKernel.Get<LoginSystem>().StartLoginWithActivationCode(code,"XLCWNET");
	}

	public void OnStartClick()
	{
		AudioController.Play("Mus_Jingle_MenuOut_Title_Start");
		m_btnStart.enabled = false;
		GameKernel.Get<LoginSystem>().StartLogin(GamePref.Account,string.Empty);
	}

	public void OnReActivateClick()
	{
		AudioController.Play("Mus_Jingle_MenuOut_Title_Start");
		m_account = null;
		this.UpatePanel();
	}
}
