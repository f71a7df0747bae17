/*
 * Colors the attached UISprite: on Start from the PlayerPrefsX enemy or player key chosen by the
 * enemy flag, or later through SetColor or an HSBColor passed to OnColorChange.
 */
using UnityEngine;

public class ExampleColorReceiver : MonoBehaviour {
	
	public bool enemy = false;
	
	public Color m_color;


	void OnColorChange(HSBColor color) {
		
		GetComponent<UISprite>().color = color.ToColor();
	}
	
	void Start () {
        
		SetCurrentColor();
	}


	public void SetCurrentColor()
	{
		if(enemy)
		{
			m_color = PlayerPrefsX.GetColor("EnemyColor");
		}
		else
		{
			m_color = PlayerPrefsX.GetColor("PlayerColor");
		}

		GetComponent<UISprite>().color =  m_color; 
	}

	public void SetColor(Color color)
	{
		m_color = color;
		GetComponent<UISprite>().color =  m_color; 
	}
}
