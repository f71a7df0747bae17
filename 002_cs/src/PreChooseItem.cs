/*
 * A tile in the soldier list of PreBattleChooseDlg: SetData fills its icon and level, SetLockState
 * and SetSelectedState set its look, and a click toggles the soldier in the dialog's slots. As an
 * ICustomDraggable it fades with the scrolling panel, its alpha capped at m_maxAplha. A vertical
 * scroll on an unlocked tile spawns a PreDropableItem that the player drags onto a slot.
 */
using UnityEngine;
using System.Collections;
using cs;

public class PreChooseItem : MonoBehaviour,ICustomDraggable{
	
	public UISprite Icon;
	public UISprite IconWhite;
	public GameObject LockImg;
	public UILabel LvLabel;


	public int CopId;

	private SoldersInfo soilderInfo;
	private bool isSelected;
	private PreBattleChooseDlg rootDlg;
    private bool isLock = false;

    public float m_curentAlpha;
    public float m_maxAplha = 1;
    private float startAlpha;
    private float timeEllapsed = 0.0f;
    private float? m_lastTime = null;

    /// <summary>
    /// Tiles start locked and unselected; PreBattleChooseDlg.Initialize unlocks the owned soldiers
    /// afterwards.
    /// </summary>
    public void SetData(SoldersInfo s, PreBattleChooseDlg root)
	{
		this.CopId = s.SolderId;
		rootDlg = root;
        this.soilderInfo = s;
        LvLabel.text = s.SolderLevel.ToString();
        
        dataconfig.corpsConfig copConfig = ResBinData.Instance.GetCorpsConfig(CopId, s.SolderLevel);
		
        Icon.spriteName = copConfig.thumbName;
        IconWhite.spriteName = copConfig.thumbName + "_white";

        Icon.MakePixelPerfect();
        IconWhite.MakePixelPerfect();
        Icon.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        IconWhite.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        Icon.gameObject.SetActive(true);
        IconWhite.gameObject.SetActive(false);

        SetSelectedState(false);
        SetLockState(true);
	}

    /// <summary>
    /// Locked tiles hide the level and cap alpha at 0.5; SetSelectedState writes the same cap, so
    /// whichever of the two runs last decides it.
    /// </summary>
    public void SetLockState(bool isLock)
    { 
        this.isLock = isLock;
        LockImg.SetActive(isLock);
        LvLabel.transform.parent.gameObject.SetActive(!isLock);
        
        this.m_maxAplha = isLock ? 0.5f : 1;
    }

    public void SetSelectedState(bool isSelected)
    {
        this.isSelected = isSelected;
        this.m_maxAplha = isSelected ? 0.5f : 1;
    }

    /// <summary>
    /// Locked tiles only play a sound. A selected tile plays the fly-back animation before being
    /// unselected, so the dialog still finds the soldier in its slot; an unselected tile fills the
    /// next slot.
    /// </summary>
    public void OnSingleClick()
    {
        if (isLock)
        {
            AudioController.Play("click_lockedpigments");
            return;
        }
        StartCoroutine(ScaleAnimate());
        if (isSelected)
        {
            isSelected = false;
            rootDlg.ShowBackAnimation(Icon, CopId);
            rootDlg.UnSelectSoliderInList(CopId);


        }
        else
        {
            isSelected = true;
            rootDlg.SelectSoilderInList(CopId);
        }
		// Reports the click to the guide by object name, PreChooseItem_ followed by the id.
		Messenger.Broadcast<string>("MSG_GUIDE_BUTTON_CLICKED", gameObject.name);
    }

    #region ICustomDraggable Members

    public void InBorder(float borderRatio)
    {
        m_curentAlpha = Mathf.Clamp(borderRatio, 0, m_maxAplha);
    }

    public void OutOfPanelAction()
    {
        m_curentAlpha = 0;
    } 

    /// <summary>
    /// The first call after a fade ends records the start time and alpha; UpdateAlpha clears
    /// m_lastTime once more than 2 seconds have built up, so the next call starts a new fade toward
    /// m_maxAplha.
    /// </summary>
    public void InPanelAction()
    {
        float deltaTime;
        if (m_lastTime == null)
        {
	        m_lastTime = Time.realtimeSinceStartup;
	        startAlpha = m_curentAlpha;
            timeEllapsed = 0;
        }

        deltaTime = (Time.realtimeSinceStartup - m_lastTime.Value);

        UpdateAlpha(this.m_maxAplha, deltaTime, 2);
    }

    public void OnVerticalScroll()
    {
        if (isLock)
        {
            return;
        }
        CreateItem();
    }     

    public void OnHorizontalScroll() {} 

    /// <summary>
    /// Clamps alpha to 0–1 and applies it to every widget under the tile.
    /// </summary>
    public void NeedUpdate()
    {
        m_curentAlpha = Mathf.Clamp01(m_curentAlpha);
        foreach (var ob in GetComponentsInChildren<UIWidget>())
        {
            ob.alpha = m_curentAlpha;
        }
    }
    #endregion

    void CreateItem()
    {
        // No drag starts while a second touch is down.
        if (InputsManager.Instance.InputScreen1.IsDown)
        {
            return;
        }

        // List scrolling stays off until PreDropableItem.EndDragging turns it back on.
        rootDlg.SetDraggingEnable(false);
        GameObject dropItem = Instantiate(Resources.Load("Prefab/PreviewBattleChoose/PreDropableItem"), Vector3.zero, Quaternion.identity) as GameObject;
        dropItem.GetComponent<PreDropableItem>().SetRoot(rootDlg);
        dropItem.GetComponent<PreDropableItem>().CopId = CopId;
        UISprite item = dropItem.GetComponent<UISprite>();
        item.spriteName = Icon.spriteName;
        item.width = (int)item.GetAtlasSprite().inner.width;
        item.height = (int)item.GetAtlasSprite().inner.height;
        dropItem.GetComponent<PreDropableItem>().StartDragging();
        item.transform.localPosition = new Vector3(0, 0, -100);

    }

    void UpdateAlpha(float targetValue, float deltaTime, float totalTime)
    {
        m_curentAlpha += (targetValue - startAlpha) * deltaTime / totalTime;
        timeEllapsed += deltaTime;
        if (timeEllapsed > totalTime)
        {
            m_lastTime = null;
        }
    }

    /// <summary>
    /// Resets to scale 1, then sets 1.2 after 0.1 seconds.
    /// </summary>
    IEnumerator ScaleAnimate()
    {
        transform.localScale = new Vector3(1f, 1f, 1f);
        yield return new WaitForSeconds(0.1f);
        transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
    }



}
