/*
 * Shows a life bar for one assigned unit and exposes itself through the static Instance set in
 * Awake.
 */
using UnityEngine;

public class LifeGauge : MonoBehaviour 
{
	public static LifeGauge Instance;

	//Gauge displaying object
	public GameObject m_forground;
	public GameObject m_background;

	private Unit m_unit;

    /// <summary>
    /// Initialisation
    /// </summary>
	void Awake()
	{
		UnitToLifeDisplay = null;
		Instance = this;
	}

    /// <summary>
    /// Destruction
    /// </summary>
	void Destroy()
	{
		Instance = null;
	}

	public Unit UnitToLifeDisplay
	{
		get { return m_unit; }
		// Assigning a unit shows both gauge objects; assigning null hides them and stops updates.
		set
		{
			m_unit = value;

			if(m_unit != null)
			{
				m_forground.SetActive(true);
				m_background.SetActive(true);
			}
			else
			{
				m_forground.SetActive(false);
				m_background.SetActive(false);
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if(m_unit != null)
		{
			FInt lifeLeft;
			lifeLeft = m_unit.Life;
			// The foreground's x scale is the fraction of life left; e.g. Life 30 of InitialLife
			// 120 gives 0.25.
			float percentLife = lifeLeft.FloatValue/m_unit.InitialLife.FloatValue;
			m_forground.transform.localScale = new Vector3(percentLife, m_forground.transform.localScale.y,m_forground.transform.localScale.z);

		}

	}
}
