/*
 * Drives one game object's sprite animation from a timer supplied by the caller. Initialize caches
 * the object's UIWidget, exSprite, transform and renderer. Each Update call evaluates the optional
 * curves at that time and writes rotation, local position, local scale, alpha and a grey tint onto
 * whichever target was found. UpdateFrame turns the time into a frame index and swaps the image to
 * the keyframe with that index. Only Initialize sets the cached widget, sprite and renderer;
 * Update recaches just the transform.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class SpritePartAnimable
{
	public GameObject GameObject;
	public List<SpriteKeyFrameString> KeysImages;
	public int FramesPerSecond = 10;
	
	public SpritePartCurve SpriteCurve;
	
	//Translation
	public SpritePartCurve CurveX;
	public SpritePartCurve CurveY;
	public float Offset;
	
	//Dimensions
	public SpritePartCurveOffset CurveWidth;
	public SpritePartCurveOffset CurveHeight;
	
	//Rotation
	public SpritePartCurve Angle;
	public Vector3 RotationAxis;
	
	public SpritePartCurveAlpha Alpha;
	public SpritePartCurve Colors;
	
	/// <summary>
	/// Taken from the transform's local euler angles the first time an axis rotation runs while
	/// this is still zero; angle times RotationAxis is then added to it.
	/// </summary>
	private Vector3 m_spriteInitialLocalRotation;
	private UIWidget m_sprite;
	private exSprite m_spriteEx2D;
	private Transform m_transform;
	private Renderer m_render;

	public void Initialize()
	{
		if( GameObject == null)
			return;
		else
		{
			m_sprite = GameObject.GetComponentInChildren<UIWidget>();
			m_spriteEx2D = GameObject.GetComponent<exSprite>();
			m_transform = GameObject.transform;
			m_render = GameObject.renderer; 
		}
	}
	
	public void Update( float currentTimer)
	{
		if( GameObject == null)
			return;
		
		if( m_transform == null)
			m_transform = GameObject.transform;
			
		// Only the sign of x is used, to mirror the X curve. It comes from the widget's world
		// scale when a widget was found.
		Vector3 parentScale = m_transform.localScale;
		if( m_sprite != null)
			parentScale = m_sprite.transform.lossyScale;
		
		//Angle
		if( Angle != null && Angle.Curve.length > 1)
		{
			float angle = Angle.Amplitude * Angle.Curve.Evaluate(currentTimer);
			
			if( m_sprite != null)
				m_sprite.transform.rotation = Quaternion.Euler(0, 0, angle);
			else 
			{
				if( RotationAxis != Vector3.zero)
				{
					if( m_spriteInitialLocalRotation == Vector3.zero)
						m_spriteInitialLocalRotation = m_transform.localRotation.eulerAngles;
						
					m_transform.localRotation = Quaternion.Euler(m_spriteInitialLocalRotation+angle*RotationAxis);
				}
				else
					m_transform.rotation = Quaternion.Euler(m_transform.rotation.eulerAngles.x, m_transform.rotation.eulerAngles.y, angle);
			}
		}
		
		//CurveX
		if( CurveX.Curve != null && CurveX.Curve.length > 1)
		{
			m_transform.localPosition = 
				new Vector3(
					GetCurveEvaluation(currentTimer, CurveX, parentScale.x), m_transform.localPosition.y, m_transform.localPosition.z);
		}
		
		if( CurveY != null && CurveY.Curve != null && CurveY.Curve.length > 1)
		{
			m_transform.localPosition = 
				new Vector3( m_transform.localPosition.x, CurveY.Amplitude*CurveY.Curve.Evaluate(currentTimer) + Offset, 
				m_transform.localPosition.z);
		}
		
		// Width is animated only when the amplitude or offset is non-zero, so an unset curve
		// leaves the scale alone. For example, offset 1, amplitude 0.5 and curve value 1 give
		// scale x 1.5.
		bool isEvalX = Mathf.Abs(CurveWidth.Amplitude) > 0.0001f || !CurveWidth.Offset.Equals(0); 
		if( isEvalX && CurveWidth.Curve != null && CurveWidth.Curve.length > 1)
		{
			m_transform.localScale = 
				new Vector3(GetCurveOffsetEvalutation(currentTimer, CurveWidth), m_transform.localScale.y, m_transform.localScale.z);
		}
		bool isEvalY = Mathf.Abs(CurveHeight.Amplitude) > 0.0001f || !CurveHeight.Offset.Equals(0); 
		if( isEvalY && CurveHeight != null && CurveHeight.Curve.length > 1)
		{
			m_transform.localScale = 
				new Vector3(m_transform.localScale.x, CurveHeight.Offset+CurveHeight.Amplitude*CurveHeight.Curve.Evaluate(currentTimer), m_transform.localScale.z);
		}
		
		// Targets are tried in order: widget, then exSprite unless OnMaterial is set, then a
		// material with _Color. The material branch writes the raw curve value without the
		// amplitude.
		if( Mathf.Abs(Alpha.Amplitude) > 0.0001f && Alpha.Curve != null && Alpha.Curve.length > 1)
		{
			float alpha = Alpha.Curve.Evaluate(currentTimer) * Alpha.Amplitude;
			
			if( m_sprite != null)
				m_sprite.color = new Color( m_sprite.color.r, m_sprite.color.g, m_sprite.color.b, alpha); 
			else if( m_spriteEx2D != null && !Alpha.OnMaterial)
				m_spriteEx2D.color = new Color( m_spriteEx2D.color.r, m_spriteEx2D.color.g, m_spriteEx2D.color.b, alpha); 
			else if( m_render != null && m_render.material.HasProperty("_Color"))
				m_render.material.color = new Color( m_render.material.color.r, m_render.material.color.g, m_render.material.color.b, Alpha.Curve.Evaluate(currentTimer)); 
		}
		
		if( Mathf.Abs(Colors.Amplitude) > 0.0001f && Colors.Curve != null && Colors.Curve.length > 1)
		{
			// The same curve value goes into r, g and b, so the tint is grey and alpha is kept.
			// The amplitude only switches this on.
			float color = Colors.Curve.Evaluate(currentTimer);
			if( m_sprite != null)
				m_sprite.color = new Color( color, color, color, m_sprite.color.a); 
			else if( m_spriteEx2D != null)
				m_spriteEx2D.color = new Color( color, color, color, m_spriteEx2D.color.a); 
		}
	}
	
	public float GetCurveEvaluation( float timer, SpritePartCurve curve, float localScale = 1f)
	{
		// For example, localScale -2, amplitude 3 and curve 0.5 give -1.5.
		return Mathf.Sign(localScale) * curve.Amplitude * curve.Curve.Evaluate(timer);
	}
	public float GetCurveOffsetEvalutation( float timer, SpritePartCurveOffset curve)
	{
		return curve.Offset + curve.Amplitude*curve.Curve.Evaluate(timer);
	}
	
	public void UpdateFrame( float currentTimer, float length)
	{
		int index = 0;
		if( SpriteCurve.Curve != null && SpriteCurve.Curve.length>1)
		{
			// Time is normalized by length before evaluating, and the result is truncated. A curve
			// value of 0.5 with amplitude 8 gives index 4. Without the curve, 0.35 s at 10 fps
			// gives index 3.
			index = (int) (SpriteCurve.Curve.Evaluate(currentTimer/length)*SpriteCurve.Amplitude);
		}
		else
			index = (int) (currentTimer*FramesPerSecond);
			
		SpriteKeyFrameString frame = FindKeyFrame(index);
		// When no key has this index, the image stays as it is, so keys need not cover every
		// frame.
		if( frame != null)
		{
			UISprite sprite = m_sprite as UISprite;
			if( sprite != null)
			{
				sprite.spriteName = frame.Info;
			}
			else if( m_spriteEx2D != null)
			{
				// The exSprite path looks up the frame name's index in the sprite's own atlas.
				m_spriteEx2D.SetSprite(m_spriteEx2D.atlas, m_spriteEx2D.atlas.GetIndexByName(frame.Info), false);
			}
		}
	}

	private SpriteKeyFrameString FindKeyFrame( int keyframe)
	{
		// Linear search; with duplicate FrameIndex values the first key in the list wins.
		foreach( SpriteKeyFrameString key in KeysImages )
		{
			if( key.FrameIndex == keyframe)
				return key;
		}

		return null;
	}
}
