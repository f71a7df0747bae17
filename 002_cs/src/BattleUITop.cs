/*
 * Runs the top battle bar, which tracks storage points or command posts and shows a captured
 * percentage in label. OnStorageNum collects indices from "MSG_GET_STATION_STORAGE".
 * OnShowStorage, called from outside, then hands those indices to TopGameObject slots in arrival
 * order. When "MSG_CIRCLE_OCCUPIED" names an index, the matching slot gets a flag animation. On
 * the flag's last frame it is destroyed, the slot's Surname is shown and percentShow grows by a
 * value looked up with Sum. Start waits for SkillManager and then shifts the bar sideways based on
 * the skill count. Awake adds the listeners and OnDestroy removes them, and OnDestroy also clears
 * CombatReportMgr's defense info.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using pumpkin.events;

public class BattleUITop : MonoBehaviour {

    /// <summary>
    /// Slot order matters: slot i receives StorageList[i], and its flag goes under BattleFlag_(i +
    /// 1).
    /// </summary>
    public GameObject[] TopGameObject;
    /// <summary>
    /// 旗帜动画预制
    /// </summary>
    public GameObject AniamtionPerfab;
    //关卡剩余时间
    public GameObject BigLevelTime;
    /// <summary>
    /// 战场显示百分比
    /// </summary>
    public UILabel label;
    /// <summary>
    /// 第二个技能距离右边界的长度大于或小于0的时候显示
    /// </summary>
    public GameObject RightAnchorSelf;

    public GameObject LeftAnchorSelf;

    public GameObject AnchorSelf;
    /// <summary>
    /// 类实例化时候的
    /// </summary>
    List<int> StorageList = new List<int>();

    /// <summary>
    /// Index from the latest occupy message; Initializ's callback receives it.
    /// </summary>
    private int IDIndex;

    private MovieClipBehaviour _mcBehaviour;

    private Action<int> _phaseComplete;
    /// <summary>
    /// 单个动画实现
    /// </summary>
    private GameObject AnimationOb;
    /// <summary>
    /// 当前战场总共的物资或者司令部
    /// </summary>
    private int num = 0;
    /// <summary>
    /// 全场物资总号
    /// </summary>
    private int Sum = 0;
    /// <summary>
    /// 战场不同个数的时候显示进度条
    /// </summary>
    private float percentShow;

	private void Awake()
	{
	    this.Initialize();
	}
	// Use this for initialization
	void Start () {
        StartCoroutine(PositionGameObject());
	}
    /// <summary>
    /// 改变两个技能图标的位置
    /// </summary>
    /// <returns></returns>
    private IEnumerator PositionGameObject()
    {
        // Polls once per frame until the skill manager exists.
        while (SkillManager.Instance == null)
            yield return null;
        LeftAnchorSelf.transform.parent = AnchorSelf.transform;
        Vector3 MidRightAnchorSelf = this.RightAnchorSelf.transform.localPosition;
        // Half the distance between the two anchors, measured after the left anchor is reparented.
        // For example, right x 400 and left x -400 give 400.
        float screenHalf = Math.Abs((MidRightAnchorSelf.x - LeftAnchorSelf.transform.localPosition.x)/2);

        // Allows 85 units per skill plus one. With a half width of 400, skillNum 3 gives 340, so x
        // becomes -400. skillNum 5 gives 510, so x becomes -85 * 7 = -595.
        float skillPosition = Math.Abs(-85f * (SkillManager.Instance.skillNum + 1));
        if (skillPosition >= screenHalf)
        {
            this.gameObject.transform.localPosition = new Vector3(-1 * Math.Abs(85f * (SkillManager.Instance.skillNum + 2)), this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
        }
        else
        {
            this.gameObject.transform.localPosition = new Vector3(-1 * Math.Abs(screenHalf), this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
        }
    }


	/** 初始化. */
	public void Initializ(Action<int> phaseComplete = null)
	{
		// Needs _mcBehaviour, which is set only by OnOccupiedShow. The listener is added at most
		// once per clip, and the callback fires on each enter-frame event where the clip sits on
		// its last frame.
		if(_mcBehaviour.movieClip.hasEventListener(CEvent.ENTER_FRAME)==false)
		     _mcBehaviour.movieClip.addEventListener(CEvent.ENTER_FRAME, this.onEnterFrameEvent);

        _phaseComplete = phaseComplete;
	}
	
	private void onEnterFrameEvent(CEvent e)
	{
        if (_mcBehaviour.movieClip.currentFrame == _mcBehaviour.movieClip.totalFrames)
        {
            _phaseComplete(IDIndex);
         }
	}
    void OnDestroy()
    {
        CombatReportMgr.Instance().CombatDefenseInfo.Clear();
        this.UnInitialize();
    }

    public void Initialize()
    {
        Messenger.AddListener<int>("MSG_CIRCLE_OCCUPIED", OnOccupiedShow);
        Messenger.AddListener<int>("MSG_GET_STATION_STORAGE", OnStorageNum);
    }

    public void UnInitialize()
    {
        Messenger.RemoveListener<int>("MSG_CIRCLE_OCCUPIED", OnOccupiedShow);
        Messenger.RemoveListener<int>("MSG_GET_STATION_STORAGE", OnStorageNum);
    }
    /// <summary>
    /// 监听发送的物资或者司令部index 动态计算传送的参数个数
    /// </summary>
    /// <param name="id"></param>
    private void OnStorageNum(int id)
    {
        Sum++;
        StorageList.Add(id);
    }
    /// <summary>
    /// 外部调用这个函数的时候 开始遍历动画相关的
    /// </summary>
    public void OnShowStorage()
    {
        // With no storage points the whole bar is hidden; otherwise only the level timer is
        // hidden.
        if (StorageList.Count == 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            BigLevelTime.SetActive(false);
        }


        for (int i = 0; i < TopGameObject.Length; i++)
        {
            // Indices beyond the number of slots are ignored, and slots without an index hide
            // their money icon.
            if (i < Sum)
            {
                TopGameObject[i].GetComponent<BattleUITopGameObject>().CommonIndex = StorageList[i];
                TopGameObject[i].GetComponent<BattleUITopGameObject>().Money.SetActive(true);
            }
            else
            {
                TopGameObject[i].GetComponent<BattleUITopGameObject>().Money.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 发送过来的index 是物资或者司令部的唯一标示
    /// </summary>
    /// <param name="index"></param>
    private void OnOccupiedShow(int index)
    {
        IDIndex = index;
        for (int i = 0; i < TopGameObject.Length; i++)
        {
            BattleUITopGameObject upGameObject = TopGameObject[i].GetComponent<BattleUITopGameObject>();

            // Only the first slot whose CommonIndex matches gets a flag.
            if (index == upGameObject.CommonIndex)
            {

                AnimationOb = GenerateStarAnimation("TopBattleUI/GamObjectShow/Bg/BattleFlag_" + (i + 1).ToString(), AniamtionPerfab);
                AnimationOb.transform.localPosition = Vector3.zero;

                AnimationOb.transform.localScale = new Vector3(100, 100, 0);
                _mcBehaviour = AnimationOb.GetComponent<MovieClipBehaviour>();
                StartCoroutine(DelayRender());
                // Each flag keeps its own object and id, and its listener runs once, at the last frame.
                GameObject flag = AnimationOb;
                MovieClipBehaviour flagClip = _mcBehaviour;
                Action<CEvent> onFlagEnd = null;
                onFlagEnd = e =>
                {
                    if (flagClip.movieClip.currentFrame == flagClip.movieClip.totalFrames)
                    {
                        flagClip.movieClip.removeEventListener(CEvent.ENTER_FRAME, onFlagEnd);
                        // AnimationAfter destroys whatever AnimationOb holds, so the field is
                        // pointed back at this flag first.
                        AnimationOb = flag;
                        AnimationAfter(index);
                    }
                };
                flagClip.movieClip.addEventListener(CEvent.ENTER_FRAME, onFlagEnd);
       
                break;
            }
        }
       
    }

    /// <summary>
    /// 延迟修改渲染队列 做到动画遮罩图标
    /// </summary>
    /// <returns></returns>
    IEnumerator DelayRender()
    {
        yield return new WaitForSeconds(0.1f);
        // Changing sharedMaterial affects every renderer that shares that material.
        this._mcBehaviour.renderer.sharedMaterial.renderQueue = 8000;
    }


    /// <summary>
    /// 动画完成过后就销毁并且显示出来字样
    /// </summary>
    /// <param name="index">the index is CommonIndex</param>
    private void AnimationAfter(int index)
    {
        ShowSurname(index);
        UnityEngine.Object.Destroy(AnimationOb);
        num++;
        // Index 1 counts as the command post and any other index as a warehouse. Both values come
        // from the evaluate row selected by Sum.
        if (index == 1)
            percentShow += ResBinData.Instance.GetEvaluateById(Sum).valueofcommandpost;
        else
            percentShow += ResBinData.Instance.GetEvaluateById(Sum).valueofwarehouse;
        // "00%" multiplies by 100 and pads to two digits, so 0.2 shows as "20%" and 0.05 as "05%".
        label.text = string.Format("{0:00%}", percentShow);
    }
    /// <summary>
    /// 字样显示
    /// </summary>
    /// <param name="index">the index is CommonIndex</param>
    private void ShowSurname(int index)
    {
        // Only the first matching slot shows its label.
        for (int i = 0; i < TopGameObject.Length; i++)
        {
            BattleUITopGameObject upGameObject = TopGameObject[i].GetComponent<BattleUITopGameObject>();

            if (index == upGameObject.CommonIndex)
            {
                upGameObject.Surname.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// 生成旗帜动画
    /// </summary>
    /// <param name="gameName">父物体路径gameName</param>
    /// <param name="AnimationSurname">图片动画预制</param>
    /// <returns>返回图片动画</returns>
    private GameObject GenerateStarAnimation(string gameName, GameObject AnimationSurname)
    {
        GameObject animationObject = UnityEngine.Object.Instantiate(AnimationSurname) as GameObject;
        // GameObject.Find finds only active objects. Setting transform.parent keeps the world
        // position, which is why the caller zeroes localPosition.
        animationObject.transform.parent = GameObject.Find(gameName).transform;
        return animationObject;
    }
}
