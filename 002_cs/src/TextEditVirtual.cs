/*
 * On input change, copies the text of the first UILabel on itself or its children to Listener as
 * OnTextChanged and to an optional mirror Label.
 */
using UnityEngine;

public class TextEditVirtual : MonoBehaviour
{
	public GameObject Listener;
    public UILabel Label;
	private string m_nameToEdit = string.Empty;

	public void OnInputChanged ()
	{
		m_nameToEdit = this.GetComponentInChildren<UILabel>().text;
		
		OnTextValidate ();
	}

	void OnTextValidate ()
	{
		if (Listener != null)
		{
			Listener.SendMessage("OnTextChanged", m_nameToEdit, SendMessageOptions.DontRequireReceiver);
		}

        if (Label != null)
        {
            Label.text = m_nameToEdit;
        }
    }

    
}
