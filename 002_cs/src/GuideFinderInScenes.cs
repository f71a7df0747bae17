/*
 * Holds per-scene references the guide uses: mask roots, cameras, a draggable panel and lists of
 * buttons, buildings and unlock holders. All are public Unity-serialized fields to be assigned in
 * the Inspector or from other code; this class has no logic of its own.
 */
using System.Collections.Generic;
using UnityEngine;
using Framework;
//开局查找的关于各个scene的参数
public class GuideFinderInScenes : MonoBehaviour
{
	public GameObject UIMasks;
	public GameObject CreationMapMasks;
	public GameObject ShopMasks;
	public GameObject MallMasks;
	public GameObject ScoringMasks;
	public GameObject TouchMasks;
    public GameObject PvpBattleQuit;
    public GameObject UnitShopContainer;


	public Camera SceneCam;
	public Camera CreationCam;
	public Camera ShopCam;
	public Camera MallCam;
	public Camera BattleUICam;
	public Camera ScoringUICam;
	public Camera MatchCam;
	public Camera PVPMatchCam;
	public Camera MSelectMatchCam;

	public UIDraggablePanel defencepanel;

	#region SceneRelativeObjs

	public List<GameObject> Buttons;
	public List<GameObject> Buildings;
	//建造模式用
	public List<GameObject> ShopButtons;
	public List<GameObject> MallButtons;
	public List<GameObject> BattleUIButtons;
	public List<GameObject> ScoringUIButtons;
	public List<GameObject> MatchButtons;
	public List<GameObject> PVPMatchButtons;
	public List<GameObject> MSelectButtons;

	public List<GameObject> CreationMapUnlockHolder;

	#endregion
}
