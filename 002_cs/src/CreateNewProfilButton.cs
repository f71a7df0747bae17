/*
 * Runs the button that finalizes a new player profile. Each frame, Update reads the pseudo label,
 * checks the name and color, and enables or disables the button. OnClickButton checks again and
 * reports problems to Listener as message keys. If the checks pass, it disables the button and
 * sends a finalize-account request. On success, the reply callback stores the name and color and
 * loads the creation map; on failure, it sends an error text to Listener and re-enables the
 * button.
 */
using UnityEngine;

public class CreateNewProfilButton : MonoBehaviour {

	public GameObject Listener;
	private TexturesModifier m_modifier;
	private UIButton m_button;
	private string m_name;
	/// <summary>
	/// Set when a request is sent and cleared only by a failed reply; while true, Update keeps the
	/// button disabled.
	/// </summary>
	private bool m_noDoubleClick; 

	// Use this for initialization
	void Start () {
		m_button = GetComponent<UIButton>();
	}

	public void OnClickButton()
	{
		if(ColorSelector.SelectedColorIndex < 0)
		{
			if(Listener!= null)
			{
				Listener.SendMessage("NewProfileError","Login_1", SendMessageOptions.DontRequireReceiver);
			}
			
			return;
		}
		
		
        // m_name holds the label text read by the most recent Update.
        if (m_name.Length == 0)
		{
			if(Listener!= null)
				Listener.SendMessage("NewProfileError","Login_6", SendMessageOptions.DontRequireReceiver);
			
			return;
		}
		AudioController.Play("Gui_Click_Gen");
		m_noDoubleClick = true;
		m_button.enabled = false;
        FinalizeAccount(m_name, ColorSelector.SelectedColorIndex);
	}

    public void FinalizeAccount(string username, int colorID)
    {
        // A negative color index is clamped to 0 before sending.
        if(colorID < 0)
        colorID = 0;

        cs.CSFinalizeaccountReq req = new cs.CSFinalizeaccountReq();
        req.FinalColor = colorID;
        req.FinalName = username;

        Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_FINALIZE_ACCOUNT_REQ, req, PlayerCreateSucces, string.Empty);
        // Written on every send, before any reply arrives.
        PlayerPrefs.SetString("ratePopupLevel", "6");
    }

    void PlayerCreateSucces(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            cs.CSFinalizeaccountRes res = Network.PackCodec.Deserialize<cs.CSFinalizeaccountRes>(RecvMsg);
            AudioController.Play("Gui_Button_Fight");
            DataCenter.Instance.player.playerName = m_name;
            DataCenter.Instance.player.colorIndex = ColorSelector.SelectedColorIndex;
            AudioController.Stop("Amb_Wind01_Lp");
            ChangeLevel();
        }
        else
        {
            AudioController.Play("Gui_Wrong_Gen");
            if (Listener != null)
            {
                // The server status code selects an error table entry; without one, the fallback
                // text is sent.
                var errorData = ResBinData.Instance.GetErrorcode((int)result);
                string error = "Connection lost";
                if (errorData != null)
                    error = errorData.text;

                Listener.SendMessage("NewProfileError", error, SendMessageOptions.DontRequireReceiver);
            }
            // Re-enabling here lets the player retry after a failed reply.
            m_button.enabled = true;
            m_noDoubleClick = false;
        }
    }

	private void PlayerBoostGoldGiven(HttpServiceJSONCall.ConnectionState state, SimpleJSON.JSONNode node)
	{
		
		ChangeLevel();
	}
	void ChangeLevel()
	{    
		TalkingDataGA.OnEvent(TalkingDataDefine.NameEnum.F_EnterCreationMap.ToString(),null);
		SceneSwitch.StartLoading("CreationMap");
	}
	
	void Update()
	{
        m_name = GameObject.Find("newLabelPseudo").GetComponent<UILabel>().text;
        bool nameValidated = IsNameValid(m_name);
        bool colorValidated = false;
		if(m_modifier == null)
		{
			GameObject go = GameObject.Find("TexturesModifier");
			if(go != null)
			{
				m_modifier = go.GetComponent<TexturesModifier>();		
			}
		}
		if(m_modifier != null)
		{
			// When a TexturesModifier exists, color is valid only if the player's color maps to a
			// known index; otherwise color is not checked.
			colorValidated = (ColorTool.GetColorIndex(DataCenter.Instance.player.color)==-1) ? false : true;
		}
		else
		{
			colorValidated = true;
		}

		m_button.isEnabled = nameValidated && colorValidated && !m_noDoubleClick;
	}

    public bool IsNameValid(string text) 
    {
        // In offline debug mode any name passes, even an empty one.
        if (GlobalsVariables.Debug.IsOffline)
            return true;

        // Accepts 2 to 7 characters: "ab" passes, while "a" or an 8-character name fails.
        bool correctLength  = text.Length > 1 && text.Length <= 7;
        bool containsDot    = !text.Contains(".");
        bool containsSpace  = !text.Contains(" ");
        // Rejects text equal to the Login_6 language string, the same key used for the empty-name
        // error.
        bool hintText       = !(text == ResBinData.Instance.GetLanguage("Login_6"));

        return correctLength && containsDot && containsSpace && hintText;
    }

}
