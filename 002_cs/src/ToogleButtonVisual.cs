/*
 * Animates a two-state switch. SetState tweens the thumb to the on or off position and the
 * coloured background width to 240 or 0 over 0.125 s, plays a sound unless silent, and records the
 * state.
 */
using UnityEngine;

public class ToogleButtonVisual : MonoBehaviour {

	public GameObject Thumb;
	public Vector3 OnPosition;
	public Vector3 OffPosition;

	public GameObject ColoredBG;

	bool m_isOn = false;

	float m_duration = 0.125f;

	int m_initWidth = 240;

	/// <summary>
	/// Tints the switch background with the player's colour.
	/// </summary>
	public void Start()
	{
		ColoredBG.GetComponent<UISprite>().color = DataCenter.Instance.player.color;
	}

	public void Toogle()
	{
		SetState(!m_isOn);

	}

	public void SetState(bool on, bool silent = false)
	{
		if(on)
		{
			if(!silent)
				AudioController.Play("Gui_Collection_Switch_On");

			TweenPosition.Begin(Thumb,m_duration,OnPosition);
			TweenWidth.Begin(ColoredBG.GetComponent<UIWidget>(), m_duration, m_initWidth);
		}
		else
		{
			if(!silent)
				AudioController.Play("Gui_Collection_Switch_Off");

			TweenPosition.Begin(Thumb,m_duration,OffPosition);
			TweenWidth.Begin(ColoredBG.GetComponent<UIWidget>(), m_duration, 0);
		}

		m_isOn = on;
	}

	public bool IsOn()
	{
		return m_isOn;
	}

}
