/*
 * Holds editor-assigned references to five labels and a layout group, with no logic of its own.
 */
using UnityEngine;

public class ButtonMallDisplay : MonoBehaviour {

	public UILabel lbUpgradeGold;
	public UILabel lbUpgradeStone;
	public UILabel lbUpgradeSteel;
	public UILabel lbUpgradeDiamond;
	public UILabel lbUpgradeHonor;

	public UILayoutGroup Content;
	
}
