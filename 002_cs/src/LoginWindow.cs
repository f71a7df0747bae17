/*
 * Drives the login screen. It starts hidden and fills the account, and the password when an input
 * exists, from saved preferences or from the proxy. It then shows either the manual login UI or
 * the start UI, depending on proxy login. After a two-second pause it fades in, then either logs
 * in automatically or enables the buttons. Clicking login or start passes the credentials to
 * LoginSystem and disables the buttons until the MSG_LOGIN_RESULT message arrives, which
 * re-enables them and hides the window on success.
 */
using UnityEngine;
using System.Collections;

public class LoginWindow : MonoBehaviour 
{
    [SerializeField]
    private UILabel m_accountLabel;
    [SerializeField]
    private UIInput m_passwordInput;

    [SerializeField]
    private UIButton m_loginButton;
    [SerializeField]
    private UIButton m_startButton;
    [SerializeField]
    private GameObject m_loginUI;
    [SerializeField]
    private GameObject m_startUI;

    private UIPanel m_panel;

    private string m_account;
    private string m_password;

    public void Awake()
    {
        m_panel = GetComponent<UIPanel>();
        // Kept transparent until StartAnimation fades it in.
        m_panel.alpha = 0.0f;

        m_accountLabel.text = (!ProxyDefine.s_isProxyLogin) ? GamePref.Account : ProxyDefine.GetPrefAccount();
        m_account = m_accountLabel.text;

        if (m_passwordInput != null)
        {
            m_passwordInput.text = GamePref.Password;
            m_password = m_passwordInput.text;
        }

        Messenger.AddListener<bool>("MSG_LOGIN_RESULT", OnLoginCallback);

        EnableButton(false);

        bool isOrigLogin = !ProxyDefine.s_isProxyLogin;
        if (m_loginUI != null)
        {
            m_loginUI.SetActive(isOrigLogin);
        }

        if (m_startUI != null)
        {
            m_startUI.SetActive(!isOrigLogin);
        }
    }

    void OnDestroy()
    {
        // Removes the listener added in Awake, so the messenger holds no callback to a destroyed
        // window.
        Messenger.RemoveListener<bool>("MSG_LOGIN_RESULT", OnLoginCallback);
    }

    private void Start()
    {
        if (ProxyDefine.s_isProxyLogin && !ProxyDefine.GetProxyLoginResult())
        {
            ProxyDefine.QuitGame();
            return;
        }

        StartCoroutine(StartAnimation());
    }

    public void OnStartButtonClick()
    {
        StartLogin(m_account, m_password);
    }

    public void OnLoginButtonClick()
    {
        m_account = m_accountLabel.text;
        m_password = m_passwordInput.text;

        StartLogin(m_account, m_password);
    }

    public void OnNameAddOne()
    {
        m_account = m_accountLabel.text;
        int pos = m_account.LastIndexOf("_");
        // Rejects accounts with no underscore, with an underscore at index 0, or with one at the
        // end; the text after the last underscore must be digits for int.Parse. Example: player_7
        // becomes player_8, and a_007 becomes a_8 because the leading zeros are lost.
        if (pos <= 0 || (pos+1) >= m_account.Length)
            return;

        string sufix = m_account.Substring(pos + 1);
        int suffixNumber = int.Parse(sufix);
        ++suffixNumber;
        m_account = m_account.Remove(pos + 1);
        m_account = m_account + suffixNumber;
        m_accountLabel.text = m_account;
    }

    private void StartLogin(string account, string password)
    {
        if(string.IsNullOrEmpty(account))
        {
            return;
        }

        // The two-character minimum blocks only non-proxy logins; a proxy login goes ahead with a
        // short or null password.
        if(password == null || password.Length < 2)
        {
            if (!ProxyDefine.s_isProxyLogin)
            {
                MessageTips.CreateWarningTips("密码长度不能少于2个字符", null);
                return;
            }
        }
        EnableButton(false);

        Login.LoginSystem loginSystem = Framework.GameKernel.Get<Login.LoginSystem>();

        loginSystem.StartLogin(account, password);
    }

    void OnLoginCallback(bool bSuccessed)
    {
        // With no account entered, the result is ignored and the buttons are left as they are.
        if(string.IsNullOrEmpty(m_account))
        {
            return;
        }
        EnableButton(true);

        if(bSuccessed)
        {
            gameObject.SetActive(false);
            return;
        }
    }

    void OnRegisterCallback(bool bSuccessed)
    {
        EnableButton(true);
        if(bSuccessed)
        {
            MessageValidationDlg.CreateYesValidation("登录", "恭喜你，帐号注册成功！", "好的");
        }
    }

    private IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(2.0f);

        // Thirty frames of 0.032 each raise alpha from 0 to 0.96, just short of fully opaque.
        for (int i = 0; i < 30; ++i)
        {
            m_panel.alpha += 0.032f;
            yield return null;
        }

        if(IsAutoLogin())
        {
            OnLoginButtonClick();
        }
        else
        {
            EnableButton(true);
        }
    }

    private bool IsAutoLogin()
    {
        return Framework.GameKernel.Get<Login.LoginSystem>().AutoLogin && m_accountLabel.text.Length > 2;
    }

    void EnableButton(bool b)
    {
        if (m_loginButton != null)
        {
            m_loginButton.enabled = b;
        }
        if (m_startButton != null)
        {
            m_startButton.enabled = b;
        }
    }

}
