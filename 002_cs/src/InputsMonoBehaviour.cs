/*
 * Pumps InputsManager every frame, and MenusManager too when m_UpdateMenuToo is set.
 */
using UnityEngine;

public class InputsMonoBehaviour : MonoBehaviour
{
	public bool m_UpdateMenuToo;

	private void Start()
	{
	}

	private void Update()
	{
		InputsManager.Instance.Update();
		if (m_UpdateMenuToo)
		{
			MenusManager.Instance.Update();
		}
	}
}
