/*
 * Shows or hides a "new" badge on the daily-task button using DailyTaskSystem. The check runs at
 * Start, and again whenever XP changes, the task content changes or the task panel closes.
 * Listeners are added in Awake and removed in OnDestroy, so they live as long as this object.
 */
using UnityEngine;
using Framework;

public class DailyTaskControl : MonoBehaviour {



	public GameObject DailyButton;
	public NewPastilleBehavior NewPastile;


	//现有任务的数据模品
	private DailyTaskSystem sys;

	/// <summary>
	/// Starts false, so the badge object is left as it is until a check first finds it needed.
	/// </summary>
	private bool m_previousPastilleActive;

	#region Awake/OnDestroy

	void Awake()
	{
		Messenger.AddListener<int>("MSG_DATACENTER_XP_CHANGED", OnXpChanged );
		Messenger.AddListener ("MSG_TASK_CONTENT_CHANGED", OnContentChanged);
		Messenger.AddListener ("MSG_TASK_CLOST_PANEL", OnPanelClosed);
	}

	void OnDestroy()
	{
		Messenger.RemoveListener<int>("MSG_DATACENTER_XP_CHANGED", OnXpChanged );
		Messenger.RemoveListener ("MSG_TASK_CONTENT_CHANGED", OnContentChanged);
		Messenger.RemoveListener ("MSG_TASK_CLOST_PANEL", OnPanelClosed);
	}
	#endregion

	void Start ()
	{
		sys = Framework.GameKernel.Get<DailyTaskSystem>();
		EnablePastille(); /// check to see if the pastille is needed
	}

	private void OnXpChanged (int count)
	{
		EnablePastille();
	}

	private void OnContentChanged ()
	{
		EnablePastille();
	}

	private void OnPanelClosed ()
	{
		EnablePastille();
	}
		
	public void EnablePastille ()
	{
		if (sys == null)
			sys = Framework.GameKernel.Get<DailyTaskSystem>();
		bool hasNewtask = Framework.GameKernel.Get<DailyTaskSystem>().isNewTask; /// whether a new quest has been created

		// The badge is wanted when any quest is complete or a new task was flagged, and only if
		// the daily-quest feature is enabled.
		bool toShow = sys.HasCompleteOneQuest () ? true : hasNewtask;
		bool pastilleActive = toShow && sys.IsDailyQuestOnEnable(); /// is the feature enabled

		// The badge object is changed only when the result differs from the last check, so
		// setNewIcon runs once each time the badge turns on.
		if (m_previousPastilleActive != pastilleActive)
		{
			if (pastilleActive)
			{
				NewPastile.gameObject.SetActive(true);
				NewPastile.setNewIcon();
			}
			else 
			{
				NewPastile.gameObject.SetActive(false);
			}
		}
		
		m_previousPastilleActive = pastilleActive;

		// The new-task flag is cleared after every check, so a new task counts toward the badge
		// only on the first check after it is set.
		Framework.GameKernel.Get<DailyTaskSystem>().isNewTask = false;
	}

}
