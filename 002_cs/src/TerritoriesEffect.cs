/*
 * Builds and animates one territory area on a map panel, switching it between a locked marker and
 * a fully loaded area. While locked, a "TerritoryLocked" prefab sits under the "Level{id}" node of
 * "Panel_area". On unlock, the scene prefab chosen from the area, difficulty and AI config and an
 * "Area_{id}" prefab are instantiated, aligned by their "Center" children onto the locked center,
 * and registered, and then the locked node is destroyed. InitData must run first, then InitUI or
 * RefreshUI picks the locked or unlocked path. m_areaName, set while loading, is the key later
 * used to find the unlocked objects for bumps, defence point toggling and difficulty changes.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Framework;

public class TerritoriesEffect
{
    /// <summary>
    /// Set from outside through bUnlocked; it is what InitUI and RefreshUI read to choose between
    /// the locked and unlocked paths.
    /// </summary>
    private bool m_bUnlocked = false;
    public bool bUnlocked
    {
        get{ return m_bUnlocked; }
        set{ m_bUnlocked = value;}
    }
    /// <summary>
    /// Area id, used to build the node names "Level{id}", "Area_{id}" and "LevelBorders{id}"; id 1
    /// always loads the fixed scene name and gets no area UI root.
    /// </summary>
    private int m_ID = 1;
    private int m_difficultId = 1;
    private int m_aiID = 1;

    /// <summary>
    /// Null until Load_Unlocked or ChangeTerrainDiffcultyAndAI sets it to sceneName + "_" + id,
    /// e.g. scene "S" with id 3 gives "S_3"; while null, GetUnlockedTrans returns null.
    /// </summary>
    private string m_areaName;
    public string AreaName
    {
        get { return m_areaName; }
    }

    /// <summary>
    /// Created only for ids other than 1 in Load_Unlocked, and reused by
    /// ChangeTerrainDiffcultyAndAI to refresh the preview sprite.
    /// </summary>
    private GameObject m_transUIRoot = null;
	/// <summary>
	/// Shared by every instance and built once, on first use in DecorationBumpScale.
	/// </summary>
	private static AnimationCurve s_curveAnimation;
    /// <summary>
    /// True once the unlocked objects exist or the unlock animation has finished; while it is false
    /// and the area is unlocked, RefreshUI_Unlocked plays the animation instead of loading
    /// directly.
    /// </summary>
    private bool m_bUnlockedEffectDone = false;

	public TerritoriesEffect()
	{
		Debug.Log("sddadada");
	}

    /// <summary>
    /// Only stores the ids; call it before InitUI, because both loading paths read these fields.
    /// </summary>
    public void InitData(int id,int difficultyID, int aiID)
    {
        m_ID = id;
        m_difficultId = difficultyID;
        m_aiID = aiID;
    }

    /// <summary>
    /// The unlocked path is taken only when both flags are true. For example, with bUnlocked true
    /// and done false, the locked UI is built first, and a later RefreshUI reaches
    /// RefreshUI_Unlocked with done false and plays the unlock animation.
    /// </summary>
    public void InitUI(bool bUnlockedEffectDone)
    {
        m_bUnlockedEffectDone = bUnlockedEffectDone;
        if(m_bUnlockedEffectDone && bUnlocked)
        {
            RefreshUI_Unlocked();
        }
        else
        {
            RefreshUI_Locked();
        }
    }

    /// <summary>
    /// Unlike InitUI, this checks only bUnlocked; whether to animate is decided inside
    /// RefreshUI_Unlocked.
    /// </summary>
    public void RefreshUI()
    {
        if(bUnlocked)
        {
            RefreshUI_Unlocked();
        }
        else
        {
            RefreshUI_Locked();
        }
    }

    public bool IsUnlockedEffectDone()
    {
        return m_bUnlockedEffectDone;
    }

    /// <summary>
    /// The class has no MonoBehaviour base, so coroutines are started on GameKernel's host.
    /// </summary>
    public void ShowAnimation()
    {
        GameKernel.StartMonoCoroutine(TerritoryUnlockedAnimation());
    }

    /// <summary>
    /// Has an effect only after the unlocked area exists, because the lookup goes by m_areaName.
    /// </summary>
    public void ShowBump()
    {
        Transform unlockedTrans = GetUnlockedTrans();
        if(unlockedTrans != null)
        {
            GameKernel.StartMonoCoroutine(TerritoryBumpAnimation(unlockedTrans));
        }
    }

    /// <summary>
    /// If the unlocked object is already under Panel_area, only the flag is set, so repeated
    /// refreshes never instantiate the area twice.
    /// </summary>
    private void RefreshUI_Unlocked()
    {
        Transform unlockedTrans = GetUnlockedTrans();
        if(unlockedTrans != null)
        {
            m_bUnlockedEffectDone = true;
            return;
        }

        if(!m_bUnlockedEffectDone)
        {
            ShowAnimation();
        }
        else
        {
            Load_Unlocked();
        }
    }

    private void RefreshUI_Locked()
    {
        LoadUI_Locked();
    }

    /// <summary>
    /// On success, writes the world position of the unlocked area's "Center" child into pos and
    /// returns true; on failure pos is left unchanged.
    /// </summary>
    public bool GetUnlockedCenter(ref Vector3 pos)
    {
        Transform unlockedTrans = GetUnlockedTrans();
        if(unlockedTrans != null)
        {
            Transform unlockedCenterTrans = unlockedTrans.FindChild("Center");
            if(unlockedCenterTrans != null)
            {
                pos = unlockedCenterTrans.position;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same as GetUnlockedCenter, but for the "Center" child of the "Level{id}" node, which exists
    /// only until Load_Unlocked destroys it.
    /// </summary>
    public bool GetLockedCenter(ref Vector3 pos)
    {
        Transform lockedTrans = GetLockedTrans();
        if(lockedTrans != null)
        {
            Transform lockedCenterTrans = lockedTrans.FindChild("Center");
            if(lockedCenterTrans != null)
            {
                pos = lockedCenterTrans.position;
                return true;
            }
        }

        return false;
    }

	/// <summary>
	/// Resolves the scene name, instantiates and aligns both prefabs, registers the AreaBehavior,
	/// adds the UI root for ids other than 1, then destroys the locked node. Every missing lookup
	/// logs and returns null before that destroy. In thumb mode it returns the scene object;
	/// otherwise it returns the "Area_{id}" object.
	/// </summary>
	private GameObject Load_Unlocked()
	{
        string sceneName = string.Empty;
        if(m_ID == 1)
        {
		    sceneName = "MainBattleLevel_25";
        }
        else
        {
            // Stays -1 when the guide mode is outside 1 to 4.
            int levelID = -1;
            // The guide case applies only to id 2, in the preview-opponent creation type, with a
            // non-zero guide robot mode; each of modes 1 to 4 maps to its own fixed level id.
            if(m_ID == 2 && MapController.Instance.enterCreationType == MapController.EnumCreationType.PreviewOpponentPlayer
                && MapController.Instance.m_guideRobotMode != 0)
            {
                ///对指导关卡进行特殊处理
                switch(MapController.Instance.m_guideRobotMode)
                {
                    case 1: ///频率
                        levelID = 100001;
                    break;
                    case 2: ///镜像
                        levelID = 100002;
                    break;
                    case 3: ///气场
                        levelID = 100003;
                    break;
                    case 4: ///远程 爆炸pia
                        levelID = 100004;
                    break;
                }
            }
            else
            {
                // Normal case: the level comes from the area AI config keyed by area, difficulty
                // and AI id.
                levelID = ResBinData.Instance.GetAreaAIConfig(m_ID,m_difficultId,m_aiID).levelId;
            }

            
            sceneName = ResBinData.Instance.GetLevelInfoByID(levelID).sceneName;
        }

        // Set before any lookup fails, so GetUnlockedTrans searches for this name from now on.
        m_areaName = sceneName + "_" + m_ID.ToString();

		// The locked node supplies both the parent and the anchor position, so it must be read
		// here before it is destroyed at the end.
		Transform transPanelLocked = GetLockedTrans();
		if(transPanelLocked == null)
		{
			Debug.LogWarning("can not find object");
			return null;
		}

		Transform transLockedCenter = transPanelLocked.FindChild("Center");
        if(transLockedCenter == null)
        {
            Debug.LogError("can not find object");
            return null;
        }

		GameObject goUnLocked = GameObjectExtension.Instantiate("Territories_new/" + sceneName, Vector3.zero, Quaternion.identity);
		if(goUnLocked == null)
		{
			Debug.LogError("can not find object");
			return null;
		}
        // Outside thumb mode the scene prefab's Decorations are hidden, and in thumb mode the fix
        // prefab's are (below), so only one of the two decoration sets is visible.
        if(!Framework.GameKernel.Get<MapThumbController>().isThumb)
        {
            goUnLocked.transform.Find("Decorations").gameObject.SetActive(false);
        }

		GameObject goUnLocked_fix = GameObjectExtension.Instantiate("Territories_new/Area_" + m_ID.ToString(), Vector3.zero, Quaternion.identity);	
		if(goUnLocked_fix == null)
		{
			Debug.LogError("can not find object");
			return null;
		}
        if(Framework.GameKernel.Get<MapThumbController>().isThumb)
        {
            goUnLocked_fix.transform.Find("Decorations").gameObject.SetActive(false);
        }
			
		Transform transUnlockedCenter = goUnLocked.transform.FindChild("Center");
		if(transUnlockedCenter == null)
		{
			Debug.LogError("can not find object");
			return null;
		}
        
		Transform transUnlockedFixCenter = goUnLocked_fix.transform.FindChild("Center");
		if(transUnlockedFixCenter == null)
		{
			Debug.LogError("can not find object");
			return null;
		}

        #region 边框
        // Turns on this area's highlight border when the "SelectedBorders" object and its
        // "LevelBorders{id}" child are present; otherwise nothing changes.
        GameObject goSelectedBorder = GameObject.Find("SelectedBorders");
        if(goSelectedBorder != null)
        {
            Transform transSelectedBorder = goSelectedBorder.transform.FindChild("LevelBorders" + m_ID);
            if(transSelectedBorder != null)
            {
                transSelectedBorder.gameObject.SetActive(true);
            }
        }
        #endregion

        // These names are what GetUnlockedTrans, ShowDefencePoint and HideDefencePoint later find
        // by.
        goUnLocked.name = m_areaName;
        goUnLocked_fix.name = "Area_"+ m_ID.ToString();

        // Both become siblings of "Level{id}" under the same parent, which is where
        // GetUnlockedTrans looks by name.
        GenericTool.SetParentNGUI(goUnLocked, transPanelLocked.parent.gameObject);
        GenericTool.SetParentNGUI(goUnLocked_fix, transPanelLocked.parent.gameObject);

		// Each root is put on the locked center and then shifted back by its own Center's local
		// offset. A Center at local (10, -5, 0) moves the root by (-10, 5, 0), so the prefab's
		// Center lands on the locked center.
		goUnLocked.transform.position = transLockedCenter.position;
		goUnLocked.transform.localPosition += new Vector3(-transUnlockedCenter.localPosition.x, -transUnlockedCenter.localPosition.y, -transUnlockedCenter.localPosition.z);


        goUnLocked_fix.transform.position = transLockedCenter.position;
        goUnLocked_fix.transform.localPosition += new Vector3(-transUnlockedFixCenter.localPosition.x, -transUnlockedFixCenter.localPosition.y, -transUnlockedFixCenter.localPosition.z);

        
        // The "Points" child must carry an AreaBehavior; registration waits in AddArea until
        // MacroLevelCommon exists.
        AreaBehavior areaBehavior = goUnLocked.transform.Find("Points").GetComponent<AreaBehavior>();

        areaBehavior.AreaId = m_ID;
        GameKernel.StartMonoCoroutine(AddArea(areaBehavior));

        if(m_ID != 1)
        {

        #region 区域小图标

        m_transUIRoot = GameObjectExtension.Instantiate("Macro3/AreaUIRoot", Vector3.zero, Quaternion.identity);
		if(m_transUIRoot)
		{
			GenericTool.SetParentNGUI(m_transUIRoot, transPanelLocked.parent.gameObject);
            
            m_transUIRoot.transform.position = transLockedCenter.position;
            m_transUIRoot.name = "AreaUIRoot_" + m_ID;
            m_transUIRoot.GetComponent<AreaUIRootManager>().AreaId = m_ID;
            m_transUIRoot.GetComponent<AreaUIRootManager>().Initialize();
            // All area UI starts hidden. Thumb mode outside preview shows all of it, preview shows
            // only the AI sprite, and any other case leaves it hidden.
            m_transUIRoot.GetComponent<AreaUIRootManager>().HideAllUI();

            m_transUIRoot.GetComponent<AreaUIRootManager>().RefreshPreviewAISprite(m_ID, m_difficultId, m_aiID);

            if(Framework.GameKernel.Get<MapThumbController>().isThumb && MapController.Instance.enterCreationType != MapController.EnumCreationType.PreviewOpponentPlayer)
            {
                m_transUIRoot.GetComponent<AreaUIRootManager>().ShowAllUI();
            }
            else if(MapController.Instance.enterCreationType == MapController.EnumCreationType.PreviewOpponentPlayer)
            {
                m_transUIRoot.GetComponent<AreaUIRootManager>().ShowPreviewAISprite();
            }
            
		}

		#endregion

        }

        // DestroyImmediate removes the locked node at once, so GetLockedTrans returns null from
        // here on, even within the same frame.
        UnityEngine.Object.DestroyImmediate(transPanelLocked.gameObject);

        if(Framework.GameKernel.Get<MapThumbController>().isThumb)
        {
            return goUnLocked;
        }

        return goUnLocked_fix;
	}

    /// <summary>
    /// Polls every 0.1 s until MacroLevelCommon.Instance exists, then registers the area; it keeps
    /// waiting for as long as the instance is missing.
    /// </summary>
    public IEnumerator AddArea(AreaBehavior area)
    {
        while(MacroLevelCommon.Instance == null)
        {
            yield return new WaitForSeconds(0.1f);
        }
        MacroLevelCommon.Instance.AddArea(area);
    }

	/// <summary>
	/// If a "TerritoryLocked" child already exists, it returns at once, so repeated locked
	/// refreshes add no duplicate. Otherwise it places the prefab at the locked center shifted by
	/// -11 on local z and hands it the area id. It returns the "Level{id}" node.
	/// </summary>
	private GameObject LoadUI_Locked()
	{
        Transform transPanelLocked = GetLockedTrans();
        if(transPanelLocked == null)
        {
            Debug.LogWarning("can not find object");
            return null;
        }

        Transform exsitTrans = transPanelLocked.FindChild("TerritoryLocked");
        if(exsitTrans != null)
        {
            return transPanelLocked.gameObject;
        }

        Transform transLockedCenter = transPanelLocked.FindChild("Center");
        if(transLockedCenter == null)
        {
            Debug.LogError("can not find object");
            return null;
        }

		GameObject goUnLocked = GameObjectExtension.Instantiate("Territories_new/TerritoryLocked", Vector3.zero, Quaternion.identity);
		if(goUnLocked == null)
		{
			Debug.LogError("can not find TerritoryLocked");
			return null;
		}

        goUnLocked.name = "TerritoryLocked";
		GenericTool.SetParentNGUI(goUnLocked, transPanelLocked.gameObject);
		goUnLocked.transform.localPosition = transLockedCenter.localPosition + new Vector3(0, 0, -11);

        TerritoryLockedBehaviour t = goUnLocked.GetComponent<TerritoryLockedBehaviour>();
        t.nTerritoryID = m_ID;

		return transPanelLocked.gameObject;
	}

    /// <summary>
    /// Null when Panel_area is missing, or after Load_Unlocked has destroyed "Level{id}".
    /// </summary>
    private Transform GetLockedTrans()
    {
        GameObject panelArea = GameObject.Find("Panel_area");
        if(panelArea == null)
        {
            Debug.LogWarning("can not find object");
            return null;
        }

        return panelArea.transform.FindChild("Level" + m_ID);
    }

    /// <summary>
    /// Finds the unlocked area as a direct child of Panel_area named m_areaName.
    /// </summary>
    private Transform GetUnlockedTrans()
    {
        GameObject panelArea = GameObject.Find("Panel_area");
        if(panelArea == null)
        {
            Debug.LogWarning("can not find object");
            return null;
        }

        if(m_areaName == null)
        {
            return null;
        }

        return panelArea.transform.FindChild(m_areaName);
    }

	/// <summary>
	/// Sequence: block touch, move and zoom the camera, play the jingle, wait 0.5 s, play the
	/// locked marker's own unlock animation, load the unlocked area with its sprites hidden, pop
	/// the decorations, then set the flag, broadcast, and restore touch. The touch key
	/// "TerritoriesEffect{id}" pairs with EnableTouch at the end.
	/// </summary>
	private IEnumerator TerritoryUnlockedAnimation()
	{
		Transform transPanelLocked = GetLockedTrans();
		if(transPanelLocked == null){ yield break; }
        UICamera.DisableTouch("TerritoriesEffect" + m_ID);

        Vector3 pos = Vector3.zero;
        // The return value is ignored; pos stays Vector3.zero if no Center is found.
        GetLockedCenter(ref pos);
        CreationCameraUpdater.Instance.SetDestination(pos);
        CreationCameraUpdater.Instance.SetZoomDestination(CreationCameraUpdater.Instance.ZoomMin + 1f);
        AudioController.Play("Mus_Jingle_Macro_ExtendedZone");
		yield return new WaitForSeconds(0.5f);


        Transform TerritoryLocked = transPanelLocked.FindChild("TerritoryLocked");
		if(TerritoryLocked == null)
		{
			Debug.LogError("can not find TerritoryLocked");
			yield break;
		}

	    TerritoryLockedBehaviour t = TerritoryLocked.GetComponent<TerritoryLockedBehaviour>();
		// Waits for the marker's animation to finish, because Load_Unlocked destroys the marker's
		// parent node.
		yield return GameKernel.StartMonoCoroutine(t.ShowAnimation_unlocked());

		// In thumb mode this is the scene object; otherwise it is the "Area_{id}" object.
		GameObject goUnlocked = Load_Unlocked();
        HideAll(goUnlocked.transform);
        // PopAllDeco returns after its 0.5 s wait without waiting for the pops it starts, so the
        // finish message can fire while decorations are still popping.
        yield return GameKernel.StartMonoCoroutine(PopAllDeco(goUnlocked.transform));
        m_bUnlockedEffectDone = true;
		Messenger.Broadcast<int>("MSG_TERRITORY_UNLOCK_EFFECT_FINISHED",m_ID);
        UICamera.EnableTouch("TerritoriesEffect" + m_ID);
	}

    /// <summary>
    /// Centers the camera on the unlocked area's Center, then runs the 2 s looping bump.
    /// </summary>
    private IEnumerator TerritoryBumpAnimation(Transform unlockedTrans)
    {
        Vector3 pos = Vector3.zero;
        GetUnlockedCenter(ref pos);
        CreationCameraUpdater.Instance.SetDestination(pos);
        yield return GameKernel.StartMonoCoroutine(ShowTerritoryAnimation(unlockedTrans));
    }

    /// <summary>
    /// Gathers the direct children of Decorations, Decorations_fix and Points (missing groups add
    /// nothing) and zeroes their sprites before activating the root, so the area appears invisible
    /// until PopItems restores alpha.
    /// </summary>
    private void HideAll(Transform unlockedTrans)
    {
        List<GameObject> fixDeco = new List<GameObject>();
        Transform transDecorations = unlockedTrans.FindChild("Decorations");
        Transform transDecorations_fix = unlockedTrans.FindChild("Decorations_fix");
        Transform transPoints = unlockedTrans.FindChild("Points");
        GetAllChild(fixDeco,transDecorations);
        GetAllChild(fixDeco,transDecorations_fix);
        GetAllChild(fixDeco,transPoints);

        SetAllSpriteAlpha(fixDeco,0f);
        unlockedTrans.gameObject.SetActive(true);
    }

    /// <summary>
    /// Outside thumb mode it pops only Decorations. In thumb mode ShowDefencePoint does the popping
    /// for all three groups. In both cases difficulty clicks are re-enabled by broadcasting false.
    /// </summary>
    private IEnumerator PopAllDeco(Transform unlockedTrans, bool showDefencePoint = false)
    {
        Transform decosPopParent = unlockedTrans.FindChild("Decorations");

        yield return new WaitForSeconds(0.5f);
        if(!Framework.GameKernel.Get<MapThumbController>().isThumb)
        {
            GameKernel.StartMonoCoroutine(PopItems(decosPopParent));
        }

        Messenger.Broadcast<bool>("MSG_DISABLE_DIFFICULTY_CLICK", false);

        if(Framework.GameKernel.Get<MapThumbController>().isThumb)
        {
            ShowDefencePoint(true);
        }
    }

    /// <summary>
    /// For each direct child in order, it restores alpha 1 on the child, its children,
    /// grandchildren and every sprite below them, then bump-scales it and waits a random 0 to 0.06
    /// s. childCount and the parent are re-checked on every pass, so a destroyed parent ends the
    /// loop.
    /// </summary>
    private IEnumerator PopItems(Transform decosPopParent)
    {
        int i = 0;
        while(decosPopParent != null && i < decosPopParent.childCount)
        {
            GameObject child = decosPopParent.GetChild(i).gameObject;

            ///外框建筑物/树子节点是sprite
            UISprite sprite = child.GetComponent<UISprite>();
            if(sprite)
            {
                sprite.alpha = 1;
            }

            if(child)
            {
                int j = 0;
                while(j < child.transform.childCount)
                {
                    Transform littlechild = child.transform.GetChild(j);

                    UISprite littlesprite = littlechild.GetComponent<UISprite>();
                    if(littlesprite)
                    {
                        littlesprite.alpha = 1;
                    }


                    if(littlechild)
                    {
                        int k = 0;
                        while(k < littlechild.transform.childCount)
                        {
                            Transform smallChild = littlechild.transform.GetChild(k);
                            UISprite smallsprite = smallChild.GetComponent<UISprite>();
                            if(smallsprite)
                            {
                                smallsprite.alpha = 1;
                            }
                            UISprite[] sprites = smallChild.GetComponentsInChildren<UISprite>();
                            foreach (UISprite allsmallsprite in sprites)
                            {
                                allsmallsprite.alpha = 1;
                            }
                            k ++;
                        }
                    }
                    j ++;
                }
            }

            // With a sprite on the child itself, the child scales from height 0; otherwise each of
            // its direct children does.
            DecorationBumpScale(child,0.5f,0,sprite != null,null);
            yield return new WaitForSeconds(UnityEngine.Random.Range(0f,0.06f));
            i ++;
        }
    }

    /// <summary>
    /// Replaces the current unlocked scene object with the one for the new difficulty and AI. It
    /// needs an existing unlocked object and m_transUIRoot, which is created only for ids other
    /// than 1. It always uses the config lookup, without the guide-mode case of Load_Unlocked.
    /// </summary>
    public void ChangeTerrainDiffcultyAndAI(int difficultyID, int AIid)
    {
        // Must be read before m_areaName changes, because the lookup is by the current name.
        Transform unlockedGo = GetUnlockedTrans();
        Transform unlockedCenter = unlockedGo.FindChild("Center");

        m_difficultId = difficultyID;
        m_aiID = AIid;
        int levelID = ResBinData.Instance.GetAreaAIConfig(m_ID, m_difficultId, m_aiID).levelId;
        string sceneName = ResBinData.Instance.GetLevelInfoByID(levelID).sceneName;

        m_areaName = sceneName + "_" + m_ID.ToString();

		GameObject goUnLocked = GameObjectExtension.Instantiate("Territories_new/" + sceneName, Vector3.zero, Quaternion.identity);
		Transform transUnlockedCenter = goUnLocked.transform.FindChild("Center");

		goUnLocked.name = m_areaName;
		GenericTool.SetParentNGUI(goUnLocked, unlockedGo.parent.gameObject);
		// The new object is aligned to the old object's Center, using the same offset rule as
		// Load_Unlocked.
		goUnLocked.transform.position = unlockedCenter.position;
		goUnLocked.transform.localPosition += new Vector3(-transUnlockedCenter.localPosition.x, -transUnlockedCenter.localPosition.y, -transUnlockedCenter.localPosition.z);

        AreaBehavior areaBehavior = goUnLocked.transform.Find("Points").GetComponent<AreaBehavior>();

        areaBehavior.AreaId = m_ID;
        GameKernel.StartMonoCoroutine(AddArea(areaBehavior));
        // Broadcast before DestroyImmediate so listeners still receive a live AreaBehavior.
        Messenger.Broadcast<AreaBehavior>("MSG_DEFENCE_DESTROY_VIEW",unlockedGo.transform.Find("Points").GetComponent<AreaBehavior>());
        UnityEngine.Object.DestroyImmediate(unlockedGo.gameObject);

        // Both groups are forced active, then HideAll zeroes them and PopAllDeco brings them back
        // in.
        goUnLocked.transform.Find("Decorations_fix").gameObject.SetActive(true);
        goUnLocked.transform.Find("Points").gameObject.SetActive(true);

        HideAll(goUnLocked.transform);
		m_transUIRoot.GetComponent<AreaUIRootManager>().RefreshPreviewAISprite(m_ID, m_difficultId, m_aiID);
        GameKernel.StartMonoCoroutine(PopAllDeco(goUnLocked.transform, true));
    }

    /// <summary>
    /// Switches from the grey "Area_{id}" decorations to the scene object's three groups and pops
    /// each group in concurrently. For ids other than 1 it broadcasts the current ids, with the
    /// "Ago" fields taken from TerritoryUIRootMgr's current choices and m_IDAgo equal to m_ID.
    /// </summary>
    public void ShowDefencePoint(bool isCreationMap = true)
    {
        Transform areaTrans = GameObject.Find(m_areaName).transform;
        Transform areaFixTrans = GameObject.Find("Area_" + m_ID.ToString()).transform;

        Transform transDecorations_fix = areaTrans.FindChild("Decorations_fix");
        Transform transPoints = areaTrans.FindChild("Points");
        Transform transDecorations = areaTrans.FindChild("Decorations");
        Transform transDecorations_GreyArea = areaFixTrans.FindChild("Decorations");
        List<GameObject> fixDeco = new List<GameObject>();
        GetAllChild(fixDeco,transDecorations);
        GetAllChild(fixDeco,transDecorations_fix);
        GetAllChild(fixDeco,transPoints);

        SetAllSpriteAlpha(fixDeco,0f);

        GameKernel.StartMonoCoroutine(PopItems(transDecorations));
        GameKernel.StartMonoCoroutine(PopItems(transDecorations_fix));
        GameKernel.StartMonoCoroutine(PopItems(transPoints));
        transDecorations_fix.gameObject.SetActive(true);
        transPoints.gameObject.SetActive(true);
        transDecorations.gameObject.SetActive(true);
        transDecorations_GreyArea.gameObject.SetActive(false);

        if(m_ID != 1)
        {
	        AreaStructData defenceData;
	        defenceData.m_aiID = m_aiID;
	        defenceData.m_difficultId = m_difficultId;
	        defenceData.m_ID = m_ID;
	        defenceData.m_IDAgo = m_ID;
	        defenceData.m_difficultAgoId = GameKernel.Get<TerritoryUIRootMgr>().GetCurrentChooseDifficulty(m_ID);
	        defenceData.m_aiAgoID = GameKernel.Get<TerritoryUIRootMgr>().GetCurrentChooseAI(m_ID);
	        Messenger.Broadcast<AreaStructData>("MSG_DEFENCE_SET_VIEW",defenceData);
        }
    }

    /// <summary>
    /// Inverse of ShowDefencePoint: hides the scene object's three groups and pops in the fix
    /// object's Decorations from alpha 0.
    /// </summary>
    public void HideDefencePoint()
    {
        Transform areaTrans = GameObject.Find(m_areaName).transform;
        Transform areaFixTrans = GameObject.Find("Area_" + m_ID.ToString()).transform;
        Transform transDecorations_fix = areaTrans.FindChild("Decorations_fix");
        Transform transPoints = areaTrans.FindChild("Points");
        Transform transDecorations = areaTrans.FindChild("Decorations");
        Transform transDecorations_GreyArea = areaFixTrans.FindChild("Decorations");

        List<GameObject> fixDeco = new List<GameObject>();
        GetAllChild(fixDeco,transDecorations_GreyArea);
		SetAllSpriteAlpha(fixDeco,0f);

        GameKernel.StartMonoCoroutine(PopItems(transDecorations_GreyArea));
        transDecorations_fix.gameObject.SetActive(false);
        transPoints.gameObject.SetActive(false);
        transDecorations.gameObject.SetActive(false);
        transDecorations_GreyArea.gameObject.SetActive(true);
    }

    /// <summary>
    /// Sets the target's y scale to height and tweens back to the stored scale along
    /// s_curveAnimation, keyed (0,0), (0.6,1.5), (0.9,0.9), (1,1). With an original y of 2 and
    /// height 0, y passes 3 at 60% of the duration, 1.8 at 90%, and ends at 2.
    /// </summary>
    private void DecorationBumpScale(GameObject deco, float duration, float height = 0, bool hasSprite = true, AnimationCurve scaleCurve = null)
    {
        if(scaleCurve == null)
        {
            if(s_curveAnimation == null)
            {
                s_curveAnimation = new AnimationCurve(new Keyframe[2]{new Keyframe(0, 0),new Keyframe(1, 1)});
                s_curveAnimation.AddKey(0.6f,1.5f);
                s_curveAnimation.AddKey(0.9f,0.9f);
            }
            scaleCurve = s_curveAnimation;
        }
        if(hasSprite)   //运动建筑物位置
        {
            Vector3 scale = deco.transform.localScale;
            deco.transform.localScale = new Vector3(deco.transform.localScale.x,height,deco.transform.localScale.z);
            TweenScale anim = TweenScale.Begin(deco,duration,scale);    //往缩放里加"过渡"
            anim.animationCurve = s_curveAnimation;
        }
        else            //主要是装饰块的运动（包括小树等）
        {
            for(int i = 0; i < deco.transform.childCount; i++)
            {
                Transform child = deco.transform.GetChild(i);
                //在缩放里加"过渡"
                Vector3 scale = child.transform.localScale;
                child.transform.localScale = new Vector3(child.transform.localScale.x,height,child.transform.localScale.z);
    			TweenScale anim = TweenScale.Begin(child.gameObject,duration,scale);
                anim.animationCurve = s_curveAnimation;
            }
        }
        
    }

    

    /// <summary>
    /// Loops a scale pulse on each decoration, or on its children when the decoration has no
    /// sprite, then after 2 s stops every tween and restores touch, using the same key as the
    /// unlock animation.
    /// </summary>
    public IEnumerator ShowTerritoryAnimation(Transform area)
    {
        UICamera.DisableTouch("TerritoriesEffect" + m_ID);
        Transform decosPopParent = area.FindChild("Decorations");

		for(int i=0;i<decosPopParent.childCount;i ++)
		{		
			GameObject child = decosPopParent.GetChild(i).gameObject;

			//外框建筑物/树子节点是sprite
			if(child.GetComponent<UISprite>() == null)
			{
				for(int j=0; j<child.transform.childCount;j ++){
					GameObject childChild = child.transform.GetChild(j).gameObject;	
					ShowScaleTerritoryAnim(childChild);
				}
			}
			else
			{
				ShowScaleTerritoryAnim(child);
			}
		}

		yield return new WaitForSeconds(2f);
		for(int i=0;i<decosPopParent.childCount;i ++)
		{		
			GameObject child = decosPopParent.GetChild(i).gameObject;

			//外框建筑物/树子节点是sprite
			if(child.GetComponent<UISprite>() == null)
			{
				for(int j=0; j<child.transform.childCount;j ++){
					GameObject childChild = child.transform.GetChild(j).gameObject;	
					StopScaleAnimation(childChild);
				}
			}
			else
			{
				StopScaleAnimation(child);
			}
		}
        UICamera.EnableTouch("TerritoriesEffect" + m_ID);
    }

    /// <summary>
    /// Loops a 0.5 s tween from (x, 0, 0) to the current scale. The tweener's curve object is
    /// edited in place: key 0 is removed, and (0.25, 1.1), (0.75, 0.9) and (0, 1) are added, so
    /// each loop starts at full scale and swings to 110% and 90% of it.
    /// </summary>
    private void ShowScaleTerritoryAnim(GameObject animable)
    {
        Vector3 scale = animable.transform.localScale;

		TweenScale animScale = TweenScale.Begin(animable,0.5f,scale);

		animScale.from = new Vector3 (scale.x, 0, 0);
		animScale.to = scale;

		AnimationCurve mycurve = animScale.animationCurve;

		mycurve.RemoveKey(0);
		mycurve.AddKey(0.25f,1.1f);
		mycurve.AddKey(0.75f,0.9f);
		mycurve.AddKey(0f,1f);

		animScale.style = UITweener.Style.Loop;
	}

	/// <summary>
	/// Scale is read before disabling and written back, so the object keeps whatever scale it had
	/// when stopped rather than snapping to the end.
	/// </summary>
	private void StopScaleAnimation(GameObject animable)
	{
        Vector3 scale = animable.transform.localScale;
		TweenScale animScale = animable.GetComponent<TweenScale>();
		animScale.enabled =  false;
		animable.transform.localScale = scale;
	}

	//为了应对替换物品关卡后物品会继承alpha值的问题
	//占时使用的方法是回归默认值1
    private void GetAllChild(List<GameObject> fixDeco,Transform obj)
    {
        if(obj != null)
        {
	        for(int i= 0;i<obj.childCount;i++)
	        {
	            Transform child = obj.GetChild(i);
	            fixDeco.Add(child.gameObject);
	        }
        }
    }

    /// <summary>
    /// Reaches the same depth as PopItems: each listed object, its children, grandchildren and
    /// every sprite under the grandchildren. GetComponentsInChildren includes the grandchild's own
    /// sprite, so that one is set twice.
    /// </summary>
    private void SetAllSpriteAlpha(List<GameObject> fixDeco,float alpha)
    {
        for(int i = 0 ; i < fixDeco.Count ; i ++)
        {
            GameObject child = fixDeco[i];

            ///外框建筑物/树子节点是sprite
            UISprite sprite = child.GetComponent<UISprite>();
            if(sprite)
            {
                sprite.alpha = alpha;

            }
            if(child)
            {
	            for(int j = 0 ; j < child.transform.childCount ; j ++)
	            {
	                Transform littlechild = child.transform.GetChild(j);

					UISprite littlesprite = littlechild.GetComponent<UISprite>();
					if(littlesprite)
					{
						littlesprite.alpha = alpha;
					}
	                if(littlechild)
	                {
						for(int k = 0 ; k <littlechild.transform.childCount ; k ++)
						{
							Transform smallChild = littlechild.transform.GetChild(k);
							UISprite smallsprite = smallChild.GetComponent<UISprite>();
							if(smallsprite)
							{
								smallsprite.alpha = alpha;
							}
			                UISprite[] sprites = smallChild.GetComponentsInChildren<UISprite>();
                        	foreach (UISprite allsmallsprite in sprites)
                        	{
                            	allsmallsprite.alpha = alpha;
                        	}
						}
					}
	            }
            }
        }
    }

	/// <summary>
	/// Every sprite on or under each object jumps to alphaBegin and then tweens to alphaEnd over
	/// fadeAlphaTime. The object's own sprite is also returned by GetComponentsInChildren, so its
	/// tween is begun twice.
	/// </summary>
	private void SetAllSpriteTweenAlpha(List<GameObject> fixDeco,float fadeAlphaTime,float alphaBegin, float alphaEnd)
	{
        for(int i = 0 ; i < fixDeco.Count ; i ++)
        {
            GameObject child = fixDeco[i];
                
                ///外框建筑物/树子节点是sprite
            UISprite sprite = child.GetComponent<UISprite>();
            if(sprite)
            {
                sprite.alpha = alphaBegin;
				TweenAlpha.Begin(sprite.gameObject,fadeAlphaTime,alphaEnd);
            }
            UISprite[] sprites = child.GetComponentsInChildren<UISprite>();
			foreach (UISprite littleSprite in sprites)
			{
				littleSprite.alpha = alphaBegin;
				TweenAlpha.Begin(littleSprite.gameObject,fadeAlphaTime,alphaEnd);
			}
		}
	}
}
