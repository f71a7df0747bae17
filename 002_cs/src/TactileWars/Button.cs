/*
 * Makes a MonoBehaviour a registered input button. Start enables it and adds it to the UI
 * singleton's screen or world button list according to Type, and OnDestroy removes it from the
 * same list. Subclasses hook StartInternal and Execute; ButtonScript runs the attached
 * ScriptBehavior with itself as owner, then disables itself.
 */
using UnityEngine;

namespace TactileWars
{
public class Button : MonoBehaviour
{
	public enum ButtonType
	{
		World,
		Screen,
	}

	public Vector3 ButtonOffset;
	public bool ExecuteAllSame;

	public float Radius = 5f;

	public bool Enabled
	{
		get { return m_enabled; }
		set { m_enabled = value; }
	}
	
	public int Priority;
	public ButtonType Type;
	
	bool m_enabled;
	
	void Start()
	{
		m_enabled = true;
		
		if (Type == ButtonType.Screen)
		{
			UI.Instance.ScreenButtons.Add(this);
		}
		else
		{
			UI.Instance.WorldButtons.Add(this);
		}

        // Runs after registration, so subclass setup can rely on the button already being listed.
        StartInternal();
	}

	/// <summary>
	/// The list is chosen by the current Type, so Type must match the value it had in Start for
	/// removal to hit the right list.
	/// </summary>
	void OnDestroy()
	{
		if (Type == ButtonType.Screen)
		{
			UI.Instance.ScreenButtons.Remove(this);
		}
		else
		{
			UI.Instance.WorldButtons.Remove(this);
		}
	}

    protected virtual void StartInternal()
    {
    }
	
	public virtual void Execute()
	{
		
	}
}
}

internal class ButtonScript : TactileWars.Button, IScriptOwner
{
	public bool Paused { get; set; }
	public bool Resume { get; set; }
	
	public override void Execute()
	{
		ScriptBehavior script = GetComponent<ScriptBehavior>();
		
		if (script == null)
		{
			Logger.LogError("There's no script attached to the trigger " + name);
		}
		else
		{
			script.Execute(this);
		}
		
		// Disabled whether or not a script was found.
		Enabled = false;
	}
	
	bool IScriptOwner.Enabled
	{
		get { return this.Enabled; }
		set { this.Enabled = value; }
	}
}
