/*
 * Shows a UI marker toward a world position that is off the main camera's view. Initialize stores
 * the target and a circle id and picks the background sprite (id 1 or any other). From then on,
 * while the target is off-screen and gameplay is Playing, the marker is clamped to the screen edge
 * through the UI camera; otherwise it is parked far outside the view. Trigger contacts with
 * BattleAreaUp and BattleAreaDown colliders tighten the vertical margins. The marker destroys
 * itself when MSG_CIRCLE_OCCUPIED carries its id.
 */
using UnityEngine;

public class WarningCircleScript : MonoBehaviour
{
    private Vector3 m_targetPos;
    private int m_cicleID;
    /// <summary>
    /// These are counts rather than flags, so overlapping several colliders with the same tag keeps
    /// the margin tight until all of them are exited.
    /// </summary>
    private int m_upColCount = 0;
    private int m_downColCount = 0;
    private float m_underPercent = 0.05f;
    private float m_upPercent = 0.95f;

    void Start()
    {
        Messenger.AddListener<int>("MSG_CIRCLE_OCCUPIED",OnDeleteWarnObject);
    }

    void OnDestroy()
    {
        // Removes the listener added in Start, so the messenger no longer calls into a destroyed
        // object.
        Messenger.RemoveListener<int>("MSG_CIRCLE_OCCUPIED", OnDeleteWarnObject);
    }

    private void OnDeleteWarnObject(int circleID)
    {
        if (this.m_cicleID == circleID)
        {
            Destroy(this.gameObject);
        }
    }

    public void Initialize(Vector3 targetPos,int cicleID)
    {
        m_targetPos = targetPos;
        m_cicleID = cicleID;
        if (m_cicleID == 1)
        {
            transform.Find("BG").GetComponent<UISprite>().spriteName = "Warning_0011";
        }
        else
        {
            transform.Find("BG").GetComponent<UISprite>().spriteName = "Warning_0012";
        }
        // Placing the marker right away avoids a frame at its spawn position before Update first
        // runs.
        var isVisible = IsOnScreen();
        bool isPlaying = ClassicGameplay.Instance.State == ClassicGameplay.GameState.Playing;
        if (!isVisible && isPlaying)
        {
            UpdatePosition();
        }
        else
        {
            SetPositionInOutside();
        }
    }

    void Update()
    {
        var isVisible = IsOnScreen();
        bool isPlaying = ClassicGameplay.Instance.State == ClassicGameplay.GameState.Playing;
        if (!isVisible && isPlaying)
        {
            UpdatePosition();
        }
        else
        {
            SetPositionInOutside();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag == "BattleAreaUp")
        {
            m_upColCount++;
        }
        else if (other.transform.tag == "BattleAreaDown")
        {
            m_downColCount++;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.transform.tag == "BattleAreaUp")
        {
            m_upColCount--;
        }
        else if (other.transform.tag == "BattleAreaDown")
        {
            m_downColCount--;
        }
    }

    void UpdatePosition()
    {

        // While touching the top area, the upper limit drops from 0.95 to 0.83; touching the
        // bottom raises the lower limit from 0.05 to 0.22. For example, a target at viewport y 1.4
        // clamps to 0.95, or to 0.83 while touching the top area.
        if (m_upColCount > 0)
        {
            m_upPercent = 0.83f;
        }
        else
        {
            m_upPercent = 0.95f;
        }

        if (m_downColCount > 0)
        {
            m_underPercent = 0.22f;
        }
        else
        {
            m_underPercent = 0.05f;
        }

        var viewPos = Camera.main.WorldToViewportPoint(m_targetPos);

        // Depth is dropped before converting into the UI camera's world space, and the local z is
        // reset after the move.
        viewPos.z = 0;

        viewPos.x = Mathf.Clamp(viewPos.x, 0.05f, 0.95f);
        viewPos.y = Mathf.Clamp(viewPos.y, m_underPercent, m_upPercent);

        var worldPos = UI.Instance.CameraUI.ViewportToWorldPoint(viewPos);

        transform.position = worldPos;
        transform.SetZLocal(0);
    }

    private void SetPositionInOutside()
    {
        // Parks the marker far outside the view instead of disabling it, so Update keeps running
        // and can bring it back.
        transform.position = new Vector3(Screen.width * 2, Screen.height * 2, 0);
    }

    private bool IsOnScreen()
    {
        var position = Camera.main.WorldToViewportPoint(m_targetPos);
        if (position.x >= 0 && position.x <= 1 && position.y >= 0 && position.y <= 1)
        {
            return true;
        }
        return false;
    }
}
