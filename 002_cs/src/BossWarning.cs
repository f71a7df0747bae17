/*
 * Pulses a warning banner while its background object is active: each frame the background
 * sprite's brightness oscillates just below its start color and the container's scale wobbles
 * around a base size. StartDisplay sets the color, shows both objects and slides the banner in
 * from the left; StopDisplay hides them, which also halts Update's animation.
 */
using UnityEngine;

public class BossWarning : MonoBehaviour {

	public GameObject m_background;
	public GameObject m_label;
	public GameObject m_container;

	public float m_labelOscillationSpeed = 20.0f;
	public float m_labelOscillationAmplitude = 0.01f;

	public float m_colorOscillationSpeed = 20.0f;
	public float m_colorOscillationAmplitude = 0.15f;

	UISprite m_bgSprite;
	Color m_initialColor;
	Vector3 m_initialScale;

	void Awake ()
	{
		m_bgSprite = m_background.GetComponent<UISprite>();

		m_initialColor = m_bgSprite.color;
		// The base scale is 1.5 times the container's scale at Awake, so the wobble happens around
		// an enlarged size.
		m_initialScale = m_container.transform.localScale * 1.5f;
	}

	void Update () {
		if (!m_background.activeSelf)
		{
			return;
		}

		// With the amplitude field at 0.15 this is (cos + 5.667) × 0.15, which swings between 0.7
		// and 1.0, so the sprite dims to 70% and returns to full color.
		float brightness = (Mathf.Cos(Time.time * m_labelOscillationSpeed) + 1/m_colorOscillationAmplitude - 1) * m_colorOscillationAmplitude;
		// Multiplying also scales alpha; adding 1 to alpha keeps the sprite fully opaque.
		m_bgSprite.color = m_initialColor * brightness + new Color(0, 0, 0, 1.0f);

		m_container.transform.localScale =  m_initialScale * (Mathf.Cos(Time.time * m_colorOscillationSpeed) * m_labelOscillationAmplitude + 1.0f);

	}

	public void StartDisplay(Color color)
	{
		m_initialColor = color;
		m_bgSprite.color = m_initialColor;
		m_background.SetActive(true);
		m_container.SetActive(true);

		Vector3 end = transform.localPosition;
		// Remembers the resting position, jumps 2000 units left, then tweens back to it over 0.25
		// seconds.
		transform.localPosition += new Vector3(-2000, 0, 0);
		
		TweenPosition t = TweenPosition.Begin(gameObject, 0.25f, end);
		t.animationCurve = PowerUpsManager.Instance.WarningDisplayCurve;
	}

	public void StopDisplay()
	{
		m_background.SetActive(false);
		m_container.SetActive(false);
	}
}
