/*
 * Starts an attack once, when its event fires. It shows the training button with that button's
 * child named GameObject hidden, then initialises the button and fires its attack warning. It also
 * greys its own sprite and zooms the camera, and after three seconds it hands control to
 * PreviewBattleChoose.
 */
using UnityEngine;

public class EnterBattleScene : MonoBehaviour {
	// Use this for initialization
	void Start () {
  
	}
	
	// Update is called once per frame
	void Update () {
  
	}
	bool alreadyAttack = false;
	public void EnterBattleSceneEvent() {
		// alreadyAttack is never cleared, so later events on this instance do nothing.
		if(!alreadyAttack){
			alreadyAttack = true;
			Transform trainButton = GameObject.Find("TrainPoint").transform.Find("TrainingButton(Clone)");
			trainButton.transform.Find("GameObject").gameObject.SetActive(false);
			trainButton.gameObject.SetActive(true);
			trainButton.GetComponent<AttackMyselfButton>().InitData();
			trainButton.GetComponent<AttackMyselfButton>().AttackWarning();
        
			gameObject.GetComponent<UISprite>().color = new Color((float)0.47058824, (float)0.47058824, (float)0.47058824);
			CreationCameraUpdater.Instance.SetZoomDestination((float)0.96);
			// Invoke finds the method by its name, so renaming IntoBattle silently breaks the
			// delayed call.
			Invoke("IntoBattle",3);
		}
	}
	public void IntoBattle() {
		Framework.GameKernel.Get<PreviewBattleChoose>().AttackFunction();
	}
}
