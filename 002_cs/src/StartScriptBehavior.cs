/*
 * Starts the ScriptBehavior on the same GameObject, either at once or after StartDelay seconds of
 * logic ticks, and serves as that script's IScriptOwner by exposing the Enabled, Paused and Resume
 * flags.
 */
using UnityEngine;

public interface IScriptOwner
{
    bool Enabled { get; set; }
    bool Paused { get; set; }
    bool Resume { get; set; }
}

public class StartScriptBehavior : MonoBehaviour,IScriptOwner
{
    public float StartDelay = 0;
    private float m_currentTime = 0;
    private bool Started = false;
    public bool Enabled = true;
    /// <summary>
    /// The explicit interface property forwards to the public Enabled field, so the field and the
    /// interface view always hold one value.
    /// </summary>
    bool IScriptOwner.Enabled
    {
        get
        {
            return Enabled;
        }
        set
        {
            Enabled = value;
        }
    }
    public bool Paused {get;set;}
    public bool Resume {get;set;}

    ScriptBehavior m_script;

    /// <summary>
    /// The tick listener is registered in Start and removed in OnDestroy, so ticks stop once the
    /// object is destroyed.
    /// </summary>
    void Start()
    {
        m_script = GetComponent<ScriptBehavior>();
        if (StartDelay == 0)
        {
            TryStartScript();
        }
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }
    void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }
    void TryStartScript()
    {
        if (m_script != null)
        {
            m_script.Execute(this);
            Started = true;
        }
    }
    void LogicUpdate(float dt)
    {
        if (Started)
            return;
        // Time is added after the check and the test is strict: with StartDelay 1 and dt 0.5 the
        // script starts on the fourth tick, when 1.5 exceeds 1. Without a ScriptBehavior, Started
        // stays false and the start is retried on every later tick.
        if (m_currentTime > StartDelay)
        {
            TryStartScript();
        }
        m_currentTime += dt;
    }
}
