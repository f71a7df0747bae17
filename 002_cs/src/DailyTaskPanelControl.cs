/*
 * Dialog listing up to three daily quests, each in its own container. OnCreate hides the inner
 * panel and asks DailyTaskSystem for data; OnContext shows it again and fills the containers, and
 * MSG_TASK_CONTENT_CHANGED refills them while the dialog is enabled. Update shows the time
 * remaining each frame. OnClose fades the panel out and broadcasts the close message that
 * DailyTaskControl listens for.
 */
using UnityEngine;
using Framework;

public class DailyTaskPanelControl : UIDialog {

	public GameObject QuestContainer1;
	public GameObject QuestContainer2;
	public GameObject QuestContainer3;
	public UILabel RemainingTimeLabel;
	private GameObject subPanel; /// stock the panel so we can fiddle with alpha :)

	private bool m_initialised;

	private DailyTaskSystem m_taskSystem;


	void Awake ()
	{
		// Uses a fixed child path, so the prefab must contain chgt/PanelDiary.
		subPanel = transform.Find ("chgt/PanelDiary").gameObject;
	}

	public void OnEnable()
	{
		// Listening only while enabled keeps a disabled dialog from rebuilding its rows.
		Messenger.AddListener ("MSG_TASK_CONTENT_CHANGED", OnActivation);
	}
	public void OnDisable()
	{
		Messenger.RemoveListener ("MSG_TASK_CONTENT_CHANGED", OnActivation);
	}

	public override void OnCreate ()
	{
		base.OnCreate ();
		subPanel.GetComponent<UIPanel>().alpha = 0.0f;
		Framework.GameKernel.Get<DailyTaskSystem>().GetTaskData();/// kickstart a server query
	}

	protected override void OnContext ()
	{
		subPanel.GetComponent<UIPanel>().alpha = 1.0f;
		OnActivation();
	}

	public override void OnClose ()
	{
		base.OnClose ();
		TweenAlpha.Begin (subPanel, 0.1f, 0.0f);
		Messenger.Broadcast ("MSG_TASK_CLOST_PANEL");
	}

	public void OnActivation ()
	{
		QuestContainer1.SetActive(false);
		QuestContainer2.SetActive(false);
		QuestContainer3.SetActive(false);

		// Containers are filled only after Update has cached the task system; until then, all
		// three stay hidden.
		if ( m_taskSystem != null)
		{
			// Task index 0, 1 or 2 picks its container, and tasks beyond the third are not shown.
			for (int i = 0; i < Framework.GameKernel.Get<DailyTaskSystem>().m_dailyTasks.Count; i++)
			{
				if (i == 0 )
				{
					FillQuestContainer(QuestContainer1, Framework.GameKernel.Get<DailyTaskSystem>().m_dailyTasks[0]);
				}
				if (i == 1 )
				{
					FillQuestContainer(QuestContainer2, Framework.GameKernel.Get<DailyTaskSystem>().m_dailyTasks[1]);
				}
				if (i == 2 )
				{
					FillQuestContainer(QuestContainer3, Framework.GameKernel.Get<DailyTaskSystem>().m_dailyTasks[2]);
				}
			}
		}
	}

	private void FillQuestContainer (GameObject containerGO, DailyTask dailyTask)
	{
		containerGO.SetActive(true);
		DailyQuestContainer container = containerGO.GetComponent<DailyQuestContainer>();
		container.DailyTask = dailyTask;
		container.Initialise();
	}

	public void Update ()
	{
		// Nothing runs until the level and the player exist, including caching the task system.
		if (LevelCreation.Instance == null || GameTools.Player == null)
		{
			return;
		}

		if ( !m_initialised) /// one time only
		{
			m_taskSystem = Framework.GameKernel.Get<DailyTaskSystem>();
			m_initialised = true;
		}

		string nextTime = Framework.GameKernel.Get<DailyTaskSystem>().m_timeProgress.ToStringWithFormat2();
		RemainingTimeLabel.text = nextTime;
	}

	public static DailyTaskPanelControl Create ()
	{
		return UIDialog.Create<DailyTaskPanelControl>("Prefab/Dialog/DailyQuestDialog");
	}

}
