/*
 * A sparkle that picks a random star scale, spins the star one full turn per second, and destroys
 * itself after LifeTimeTotal seconds.
 */
using UnityEngine;

public class SparkleFeedBack : MonoBehaviour 
{
	public float			LifeTimeTotal;
	public GameObject		Star;
	private float			m_lifeTime;

	public void Awake()
	{
		float rand = Random.value;
		// Values below 0.7 are capped at 0.3 and the rest stay between 0.7 and 1, so a star is
		// either small or large. Example: 0.5 becomes 0.3.
		if( rand < 0.7f)
			rand = Mathf.Clamp(rand, 0, 0.3f);
		else
			rand = Mathf.Clamp(rand, 0.7f, 1.0f);
		Star.transform.localScale = Vector3.one * rand;
	}
	
	public void Update()
	{
		m_lifeTime += Time.deltaTime;
		if(m_lifeTime > LifeTimeTotal)
		{
			Destroy(gameObject);
			return;
		}
		// Rotate star
		Vector3 euler = Star.transform.localRotation.eulerAngles;
		Star.transform.localRotation = Quaternion.Euler(euler + new Vector3(0, 0, 360.0f * Time.deltaTime)); 
	}
}
