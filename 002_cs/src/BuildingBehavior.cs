/*
 * Drives one map building from its BuildingData. SetView picks one of three states: hidden and
 * locked, waiting for its unlock animation, or normal. In the normal state it builds the swf
 * effect, resumes any upgrade animation, and updates the resource heap, progress bar and tips.
 * Messenger events, filtered by building id, refresh the view, play upgrade phases, toggle
 * visibility or simulate a click. In player creation mode, setProductView repeats every second to
 * refresh the heap and effect frame. It cancels itself once the building neither collects nor
 * works. GetOptions builds the menu actions for the current data.
 */
using Framework;
using pumpkin.swf;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using dataconfig;

/// <summary>
/// 建筑物
/// 网络数据
/// View动态生成
/// </summary>
[ExecuteInEditMode]
public class BuildingBehavior : MonoBehaviour
{
    /// <summary>
    /// Host object for the BuildingAnimation; the effect is only built while this object is active
    /// in the hierarchy.
    /// </summary>
    public UISprite effectSprite;
    public Transform animParent;
    public Transform progressParent;
    public Transform heapParent;
    public Transform anchoParent;

    private BuildingData _data;

    /// <summary>
    /// These child views are created on first need and reused afterwards.
    /// </summary>
    private BuildingHeap _heapView;
    private BuildingAnimation _buildingEffect;
    private BuildingUpgradeAnim _upgradeAnim;
    private BuildingProgressBar _progressBar;
    private GameObject _speedupEffect;
    private BuildingTips _buildingTips;

    /// <summary>
    /// SetView sets this to Lock or Born, and only PlayUnlockAnim sets it back to Normal, which is
    /// the default.
    /// </summary>
    private ViewStatus _status;
    private bool m_canClick = true;

    private enum ViewStatus
    {
        Normal,
        Born,
        Lock,
    }

    public BuildingData buildingData { get { return _data; } }

    void Start()
    {
        // The collider stays off until SetView reaches the normal state, so unloaded buildings
        // cannot be clicked.
        effectSprite.enabled = false;
        collider.enabled = false;

        Messenger.AddListener<int>("MSG_BUILDING_UPDATE", onUpdateHandler);
        Messenger.AddListener<int, UpgradeStatus>("MSG_BUILDING_UPGRADE", onUpgradeHandler);
        Messenger.AddListener<int,int>("MSG_TECHTREENEW_STATE", onTechLevelupHandler);
        Messenger.AddListener<int>("MSG_BUILDING_CALL_MENU", onSelectHandler);
        Messenger.AddListener<int, bool>("MSG_BUILDING_VISIBLE", onBuildingVisible);
        // Both modes share one handler: true blocks clicks and false restores them, so whichever
        // message arrives last decides.
        Messenger.AddListener<bool>("MSG_ENTER_ATTACK_MYSELF_STATE", SetBuildingClickState);
        Messenger.AddListener<bool>("MSG_ENTER_DIFFICULTY_SELECTOR", SetBuildingClickState);
    }

    /// <summary>
    /// 设置建筑的点击状态
    /// </summary>
    /// <param name="state"></param>
    private void SetBuildingClickState(bool state)
    {
        m_canClick = !state;
    }

    private bool GetBuildingClickState()
    {
        return m_canClick;
    }

    private void onUpdateHandler(int id)
    {
        if (_data != null && _data.id == id)
        {
            SetView(_data);
        }
    }

    private void onUpgradeHandler(int id, UpgradeStatus status)
    {
        if (_data != null && _data.id == id)
        {
             playUpgradeAnim(status);
        }
    }

    private void onTechLevelupHandler(int techId,int state)
    {
        if (_data == null)
            return;

		// A tech tree entry affects this building only when its techtree_id equals the building
		// id.
		BaseTechTree config = ResBinData.Instance.GetBaseTTByTechId(techId);
        if (config != null && config.techtree_id == _data.id)
        {
            _data.DoUpdateBuilding();
        }
    }

    private void onSelectHandler(int id)
    {
        if (_data != null && _data.id == id)
        {
            OnClick();
        }
    }

    private void onBuildingVisible(int id, bool visible)
    {
        if (_data != null && _data.id == id)
        {
            // Shrinks the building to zero or grows it back to full size over 0.2 s.
            TweenScale.Begin(gameObject, 0.2f, !visible ? Vector3.zero : Vector3.one);
        }
    }

    private void playUpgradeAnim(UpgradeStatus status)
    {
        // Locked buildings and buildings waiting to be born ignore upgrade visuals.
        if (_status != ViewStatus.Normal)
             return;

        if (_upgradeAnim == null)
            _upgradeAnim = BuildingUpgradeAnim.Create(animParent, upgradePhaseComplete);
        
        _upgradeAnim.Play(status);

        // Hides the building effect during every upgrade phase by scaling it to zero.
        if (_buildingEffect != null)
            _buildingEffect.SetScale(0, 0);
        
        // At End, showBuildingEffect waits 0.95 s and then scales the effect back to 1 over 0.3 s,
        // and a tip shows the building name and new level.
        if (status == UpgradeStatus.End)
        {
            StartCoroutine(showBuildingEffect());
            MessageTips.CreateNormalTips(string.Format(GameTools.GetText("building289"), _data.name, _data.level), null);
        }
    }

    private IEnumerator showBuildingEffect()
    {
        yield return new WaitForSeconds(0.95f);
        if (_buildingEffect != null)
            _buildingEffect.SetScale(1, 0.3f);
    }

    public void PlayUnlockAnim()
    {
        // Pops the building in from zero scale.
        transform.localScale = Vector3.zero;
        TweenScale.Begin(gameObject, 0.2f, Vector3.one);

        // Clearing isNewUnlock and setting Normal first makes SetView take the normal branch,
        // unless the data is still locked.
        _data.isNewUnlock = false;
        _status = ViewStatus.Normal;
        SetView(_data);
    }

    /// <summary>
    /// Called by BuildingUpgradeAnim when a phase finishes: Start chains into Doing, Doing needs
    /// nothing, and End destroys the animation so a later upgrade creates a new one.
    /// </summary>
    private void upgradePhaseComplete(UpgradeStatus status)
    {
        switch (status)
        {
            case UpgradeStatus.Start:
                playUpgradeAnim(UpgradeStatus.Doing);
                break;

            case UpgradeStatus.Doing:
                break;

            case UpgradeStatus.End:
                Destroy(_upgradeAnim.gameObject);
                _upgradeAnim = null;
                break;
        }
    }

    public void OnClick()
    {
        // Clicks are ignored while the attack-self or difficulty-selector state is active.
        if (!GetBuildingClickState())
            return;

        BuildingsManager bManager = MapController.Instance.GetManager<BuildingsManager>();
        bManager.currentBuilding = this;

        // Resets the scale before the tween, so the ping-pong to 1.2 and back always starts from
        // 1, even if an earlier tween was midway.
        transform.localScale = Vector3.one;
        TweenScale.Begin(gameObject, 0.1f, Vector3.one * 1.2f).style = UITweener.Style.PingPongOnce;

        Messenger.Broadcast<string>("MSG_GUIDE_BUTTON_CLICKED", gameObject.name);
    }

    public void SetView(BuildingData data)
    {
        _data = data;

        // The new-unlock check comes second, so Born overrides Lock when both apply.
        if (!_data.IsUnlock())
        {
            _status = ViewStatus.Lock;
        }
        if (_data.isNewUnlock)
        {
            _status = ViewStatus.Born;
        }
        switch (_status)
        {
            case ViewStatus.Lock: //大图阶段，若因为任务而解锁，不会下发数据
                gameObject.SetActive(false);
                collider.enabled = false;
                break;

            case ViewStatus.Born: //新解锁创建阶段
                break;

            default:
                gameObject.SetActive(true);
                collider.enabled = true;

                // BuildingAnimation.Create would also return null for an inactive host; this check
                // avoids that call.
                if (effectSprite.gameObject.activeInHierarchy)
                {
                    _buildingEffect = BuildingAnimation.Create(effectSprite.gameObject, _data.config.effectName);
                    setBuildingEffect();
                }

                // A non-null UpProgress means an upgrade is running, so the Doing phase resumes
                // when the view is rebuilt.
                if (_data.UpProgress != null)
                {
                    playUpgradeAnim(UpgradeStatus.Doing);
                }
                setProductView();
                //如果不加组队建造状态判断，组队建造会崩
                if (MapController.Instance.enterCreationType == MapController.EnumCreationType.PlayerCreation)
                {
                    setProgressBar();
                    // Cancelling first keeps repeated SetView calls from stacking timers; the
                    // first refresh runs after 1 s and then every second.
                    CancelInvoke("setProductView");
                    InvokeRepeating("setProductView", 1, 1);

                    CreatTips();
                }
                break;
        }
    }

    void setProgressBar()
    {
        BuildingsManager bManager = MapController.Instance.GetManager<BuildingsManager>();
        // The progress bar and the heap are never shown together: an upgrade hides the heap, and
        // finishing it destroys the bar.
        if (_data.UpProgress != null)
        {
            if (_progressBar == null)
            {
                _progressBar = BuildingProgressBar.Create(progressParent);
            }

            _progressBar.SetContentView(_data);

            if (_heapView != null)
                _heapView.gameObject.SetActive(false);
        }
        else
        {
            if (_progressBar != null)
            {
                Destroy(_progressBar.gameObject);
                _progressBar = null;
            }
            if (_heapView != null)
                _heapView.gameObject.SetActive(true);
        }
    }
    void setProductView()
    {
        // The heap is skipped when viewing another player's map.
        if (_data.IsCollect() && MapController.Instance.enterCreationType != MapController.EnumCreationType.CheckOtherPlayer)
        {
            // Threshold is the smaller of 200 and 0.5% of maxStore: maxStore 10000 gives 50, and
            // 100000 gives 500, capped to 200. Below it, the method returns before updating
            // effects or cancelling.
            if (_data.store < Mathf.Min(200f, 0.005f * _data.maxStore))
            {
                return;
            }
            if (_heapView == null)
            {
                GameObject prefab = GameObjectExtension.Instantiate("Macro3/BuildingHeap", Vector3.zero, Quaternion.identity);
                prefab.transform.parent = heapParent;
                prefab.transform.localPosition = Vector3.zero;
                prefab.transform.localScale = Vector3.one;

                _heapView = prefab.GetComponent<BuildingHeap>();
            }
            _heapView.Show(_data);
        }

        setBuildingEffect();
        setSpeedupEffect();

        // Stops the repeating refresh once there is nothing left to collect or produce.
        if (!_data.IsCollect() && _data.status != BuildingStatus.Work)
        {
            CancelInvoke("setProductView");
        }
    }

    void setBuildingEffect()
    {
        // Picks the base frame: normalStatus by default, workStatus while working.
        var normalStatus = _data.config.normalStatus;
        var name = normalStatus;
        switch (_data.status)
        {
            case BuildingStatus.Idle:
                break;

            case BuildingStatus.Work:
                name = _data.config.workStatus;
                break;
        }

		if (_data.status != BuildingStatus.Upgrade) 
		{
			// Outside upgrades, the fill ratio overrides the frame: store 400 of maxStore 1000
			// gives 0.4, which selects overState2. A ratio of 0.03 or less keeps the status frame.
			float _scale = (float)_data.store / (float)_data.maxStore;
			if (_scale > 0.03f && _scale <= 0.3f) {		
				name = _data.config.overState1;		
			}
			else if (_scale > 0.3f && _scale <= 0.75f) {			
				name = _data.config.overState2;			
			}
			else if (_scale > 0.75f) {		
				name = _data.config.overState3;			
			}
		}

        // An empty config name falls back to normalStatus.
        if (string.IsNullOrEmpty(name))
            name = normalStatus;

        if (_buildingEffect != null)
            _buildingEffect.Play(name);
    }

    void setSpeedupEffect()
    {
        // Created once, and only when an acceleration is running; this class never destroys it.
        if (_speedupEffect == null && _data.accProgress != null)
        {
            _speedupEffect = GameObjectExtension.Instantiate("Macro3/BuildingSpeedupEffect", Vector3.zero, Quaternion.identity);
            _speedupEffect.transform.parent = anchoParent;
            _speedupEffect.transform.localPosition = Vector3.zero;
            _speedupEffect.transform.localScale = Vector3.one;
        }
    }

    public void UpdateSpeedupEffect(bool visible)
    {
        if (_speedupEffect != null && _data.accProgress != null)
            _speedupEffect.SetActive(visible);
    }

    /// <summary>
    /// Information always comes first. Upgrade is added when no upgrade is running and the level is
    /// below max, and Speedup when the building is not idle. Each of Study, Legion and
    /// SkillInstitute adds its own entry.
    /// </summary>
    public BuildingOption[] GetOptions()
    {
        List<BuildingOption> list = new List<BuildingOption>();
        list.Add(BuildingOption.Information);

        BuildingsManager bManager = MapController.Instance.GetManager<BuildingsManager>();
        if (!_data.IsUpgradeNow() && _data.level < _data.GetMaxLevel())
        {
            list.Add(BuildingOption.Upgrade);
        }
        if (_data.status != BuildingStatus.Idle)
        {
            list.Add(BuildingOption.Speedup);
        }
        if (_data.baseType == BaseBuilding.Study)
        {
            list.Add(BuildingOption.Study);
        }
        if (_data.baseType == BaseBuilding.Legion)
        {
            list.Add(BuildingOption.Legion);
        }
        if (_data.baseType == BaseBuilding.SkillInstitute)
        {
            list.Add(BuildingOption.SkillInstitute);
        }
        return list.ToArray();
    }

    /// <summary>
    /// Always returns an empty array.
    /// </summary>
    public BuildingOption[] GetEmptyOptions()
    {
        List<BuildingOption> list = new List<BuildingOption>();
        return list.ToArray();
    }

    /// <summary>
    /// Gives the same Upgrade and Speedup rules as GetOptions, without Information or the
    /// type-specific entries.
    /// </summary>
    public BuildingOption[] GetGuideOptions()
    {
        List<BuildingOption> list = new List<BuildingOption>();

        BuildingsManager bManager = MapController.Instance.GetManager<BuildingsManager>();
        if (!_data.IsUpgradeNow() && _data.level < _data.GetMaxLevel())
        {
            list.Add(BuildingOption.Upgrade);
        }
        if (_data.status != BuildingStatus.Idle)
        {
            list.Add(BuildingOption.Speedup);
        }
        return list.ToArray();
    }

    void CreatTips()
    {
        // Tips are created once with the data at that moment, and later SetView calls do not pass
        // new data to them.
        if (_buildingTips == null)
        {
            _buildingTips = BuildingTips.Create(this.transform);            
            _buildingTips.SetData(_data);
        }
    }

    void OnDestroy()
    {
        // Stops the repeating heap refresh before the object goes away.
        CancelInvoke("setProductView");

        Messenger.RemoveListener<int>("MSG_BUILDING_UPDATE", onUpdateHandler);
        Messenger.RemoveListener<int, UpgradeStatus>("MSG_BUILDING_UPGRADE", onUpgradeHandler);
        Messenger.RemoveListener<int, int>("MSG_TECHTREENEW_STATE", onTechLevelupHandler);
        Messenger.RemoveListener<int>("MSG_BUILDING_CALL_MENU", onSelectHandler);
        Messenger.RemoveListener<int, bool>("MSG_BUILDING_VISIBLE", onBuildingVisible);
    }
}
