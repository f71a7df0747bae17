/*
 * Sets a UILabel's text to the supplied type name.
 */
using UnityEngine;

public class TechTypeGraphics : MonoBehaviour {

	public UILabel m_name;

	public void SetTypeName(string name)
	{
		m_name.text = name;
	}
}
