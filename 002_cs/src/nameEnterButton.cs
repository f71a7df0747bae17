/*
 * Receives OnTextChanged and writes the text into the label named newLabelPseudo.
 */
using UnityEngine;

public class nameEnterButton : MonoBehaviour {

	public nameEnterButton()
	{

	}

    public void OnTextChanged(string txt)
    {
        GameObject.Find("newLabelPseudo").GetComponent<UILabel>().text = txt;
    }

}
