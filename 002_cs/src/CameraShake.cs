/*
 * Shakes the main camera for Timer seconds as a behavior-tree node, but only while gameplay is in
 * the Playing or Prepare state. On its first counted update it records the camera's position and
 * local rotation, sets the shared IsActive flag and starts a coroutine. Each frame that coroutine
 * swaps the previous random offset and z-rotation for new ones within plus or minus Force and
 * RotationAngle. The node counts down its own copy of Timer with the dt it is given, while the
 * coroutine counts with Time.deltaTime and then restores the recorded pose and clears IsActive.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using System.ComponentModel;

[System.Serializable]
[CategorizeClass("Macro")]
public class CameraShake : BehaviorNode
{
    /// <summary>
    /// Shared by every instance, so a second shake that starts while one is running finishes at
    /// once instead of stacking its offsets on the first.
    /// </summary>
    [Browsable(false)]
    public static bool IsActive;

    public float Timer;
    public float Force;
	public float RotationAngle;

    private bool m_initialized;
    private float m_timer;

    private Vector3 m_oldOffset;
    private Vector3 m_initialPosition;

    private float m_oldRotationOffset;
    private Quaternion m_initialRotation;

    public CameraShake()
    {
    }

    public CameraShake(float timer, float force)
    {
        this.Timer = timer;
        this.Force = force;
    }

    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(250, 80);
        }
    }

    [XmlIgnore]
    public override Color Color
    {
        get
        {
            return Color.yellow;
        }
    }

    public override string TypeName
    {
        get
        {
            return "Camera shake " + Timer;
        }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        // The && binds tighter than ||, so the node waits (Running) when there is no gameplay
        // instance or when the state is neither Playing nor Prepare; time spent waiting is not
        // counted down.
        if (ClassicGameplay.Instance == null || ClassicGameplay.Instance.State != ClassicGameplay.GameState.Playing && ClassicGameplay.Instance.State != ClassicGameplay.GameState.Prepare)
        {
            return NodeState.Running;
        }
        if (!m_initialized)
        {
            // Another shake is still running, so this node succeeds without initializing or
            // touching the camera.
            if (IsActive)
            {
                return NodeState.Success;
            }
            m_initialized = true;
            m_initialPosition = Camera.main.transform.position;
            m_initialRotation = Camera.main.transform.localRotation;

            m_timer = this.Timer;
            IsActive = true;

            Framework.GameKernel.StartMonoCoroutine(ShakeCam(m_timer));
        }

        // This countdown and the coroutine's duration run on separate clocks, so the node can
        // report Success a frame before or after the camera is restored.
        m_timer -= dt;

        if (m_timer > 0)
        {
            return NodeState.Running;
        }
        else
        {
            return NodeState.Success;
        }
    }

    IEnumerator ShakeCam(float duration)
    {
        while (duration > 0)
        {
            var objectToMove = Camera.main.transform;
            var newOffset = new Vector3(Random.Range(-this.Force, this.Force), Random.Range(-this.Force, this.Force), 0);
            var newRotationOffset = Random.Range(-this.RotationAngle, this.RotationAngle);
            // Removing the last offset before adding the new one keeps the shake centred instead
            // of drifting. For example, with Force 0.5, an earlier offset of (0.3, -0.2, 0) is
            // taken back out before the next random one is applied.
            objectToMove.position = objectToMove.position - m_oldOffset + newOffset;
            // The rotation is handled the same way: the previous z-angle is undone before the new
            // one is applied.
            objectToMove.Rotate(0, 0, -m_oldRotationOffset);
            objectToMove.Rotate(0, 0, newRotationOffset);

            m_oldOffset = newOffset;
            m_oldRotationOffset = newRotationOffset;

            duration -= Time.deltaTime;
            yield return null;
        }
        // Snaps back to the pose recorded at initialization, which also clears any rounding left
        // by the repeated offset swaps.
        Camera.main.transform.position = m_initialPosition;
        Camera.main.transform.localRotation = m_initialRotation;

        IsActive = false;
    }

    /// <summary>
    /// Clearing m_initialized makes the next update start a fresh shake. Zeroing the stored offsets
    /// stops the first new frame from undoing a stale offset. IsActive is left as it is.
    /// </summary>
    public override void Reset()
    {
        this.m_initialized = false;
        this.m_oldOffset = Vector3.zero;
        this.m_oldRotationOffset = 0;
    }

    /// <summary>
    /// Only the three configured values are copied; all runtime state starts fresh in the copy.
    /// </summary>
    protected override BehaviorNode CopyInternal()
    {
        var copy = new CameraShake();
        copy.Timer = this.Timer;
        copy.Force = this.Force;
        copy.RotationAngle = this.RotationAngle;
        return copy;
    }
}
