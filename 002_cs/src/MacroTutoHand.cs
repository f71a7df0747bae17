/*
 * Keeps a tutorial hand's shadow and visual sprites at the same alpha, either at once or through
 * matching tweens.
 */
using UnityEngine;

public class MacroTutoHand : MonoBehaviour 
{
	//-----------------------------------------------------------------
	public UISprite	Shadow;
	public UISprite	Visual;

	//-----------------------------------------------------------------
	public	void	SetAlpha(float value)
	{
		Shadow.alpha = value;
		Visual.alpha = value;
	}
	
	//-----------------------------------------------------------------
	public	void	StartTweenAlpha(float value, float duration)
	{
		// Both tweens use the same value and duration, so the shadow follows the visual.
		TweenAlpha.Begin(Shadow.gameObject, duration, value);
		TweenAlpha.Begin(Visual.gameObject, duration, value);
	}
}
