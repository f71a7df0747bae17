using UnityEngine;

public class ScoringTipsController : MonoBehaviour {

	private GameObject detailsBox;

	void Awake()
	{
		detailsBox = transform.Find("Details").gameObject;
	}

	void OnPress(bool isOver)
	{
#if UNITY_STANDALONE
		if(isOver && !Input.GetMouseButton(0))
		{
			return;
		}
#endif
		detailsBox.SetActive(isOver);
	}
}
