/*
 * Runs a geyser's script after a start delay. Each logic-update broadcast lowers delayTime by dt,
 * and once it drops below zero the ScriptBehavior found in Awake runs with this component as
 * owner.
 */
using UnityEngine;

public class GeyserFieldBehavior : UnitMonoBehaviour, IScriptOwner
{
	public int groupId;

	public float delayTime = 5f;

	private ScriptBehavior m_script;

	private bool m_isRunning;

	public bool Enabled
	{
		get;
		set;
	}

	public bool Paused
	{
		get;
		set;
	}

	public bool Resume
	{
		get;
		set;
	}

	public ScriptBehavior script
	{
		get
		{
			return this.m_script;
		}
	}

	protected override Unit CreateUnit()
	{
		return new Geyser();
	}

	protected override void Awake()
	{
		base.Awake();
		this.m_script = base.GetComponent<ScriptBehavior>();
		Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", new Callback<float>(this.LogicUpdate));
	}

	private void TryStartScript()
	{
		// Without a script asset nothing runs and m_isRunning stays false, so the attempt repeats
		// every tick.
		if (this.m_script.ScriptAsset != null)
		{
			this.m_script.Execute(this);
			this.m_isRunning = true;
		}
	}

	private void OnDestroy()
	{
		Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", new Callback<float>(this.LogicUpdate));
	}

	private void LogicUpdate(float dt)
	{
		this.delayTime -= dt;
		if (!this.m_isRunning && this.delayTime < 0f)
		{
			this.TryStartScript();
		}
	}
}
