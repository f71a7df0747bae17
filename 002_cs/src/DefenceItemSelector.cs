/*
 * Fades a draggable item's widgets according to where it sits in the panel. Leaving the panel sets
 * alpha to 0, and the border sets it from the border ratio. Staying inside steps it toward
 * m_maxAplha over one second. NeedUpdate clamps the value to 0–1 and writes it to every child
 * UIWidget, which are cached on the first call.
 */
using UnityEngine;

public class DefenceItemSelector : MonoBehaviour, ICustomDraggable
{
	#region ICustomDraggable implementation

	public void OnSingleClick()
	{

	}

	public void OutOfPanelAction ()
	{
		m_curentAlpha = 0f;
	}
	
	public bool IsHided()
	{
		return m_curentAlpha == 0f;
	}
	
	public void InPanelAction ()
	{
		// A null m_lastTime marks the start of a fade, so the start time and start alpha are
		// recorded here; UpdateAlpha sets it back to null once more than the total time has
		// passed.
		if( m_lastTime == null )
		{
			m_lastTime = Time.realtimeSinceStartup;
			startAlpha = m_curentAlpha;
			timeEllapsed = 0f;
		}
		
		float deltaTime =  Time.realtimeSinceStartup - m_lastTime.Value;
		UpdateAlpha(m_maxAplha, deltaTime, 1f);
	}

	private float? m_lastTime = null;
	private float startAlpha;
	private float timeEllapsed;

	public float m_curentAlpha = 0f;
	public float m_maxAplha = 1f;
	
	void UpdateAlpha(float targetValue, float deltaTime, float totalTime)
	{
		// Adds (target − start) × deltaTime / totalTime to the current alpha, with deltaTime
		// measured from the fade start recorded in InPanelAction: start 0, target 1 and deltaTime
		// 0.25 add 0.25.
		m_curentAlpha = m_curentAlpha + ((targetValue - startAlpha) * deltaTime / totalTime);
		timeEllapsed += deltaTime;
		if( timeEllapsed > totalTime )
		{
			m_lastTime = null;
		}
	}
	
	public void OnHorizontalScroll()
	{
		
	}
	
	public void OnVerticalScroll()
	{

	}
	
	public void InBorder(float borderRatio)
	{
		m_curentAlpha = Mathf.Clamp(borderRatio, 0f, m_maxAplha);
	}

	
	private UIWidget[] m_widgets_cache = null;
	
	public void NeedUpdate()
	{	
		m_curentAlpha = Mathf.Clamp01(m_curentAlpha);
		if( m_widgets_cache == null )
		{
			m_widgets_cache = GetComponentsInChildren<UIWidget>();
		}
		int len = m_widgets_cache.Length;
		for( int iter = 0; iter < len; ++iter )
		{
			m_widgets_cache[iter].alpha = m_curentAlpha;
		}
	}
	#endregion
}
