/*
 * Shows an edge-of-screen marker for a squad the main camera cannot see. The marker sits at the
 * squad's center of mass, converted to viewport space and clamped inside the screen. It is parked
 * off screen when the squad is visible or empty, or when the game is not in the Playing state.
 * Trigger counts against "BattleAreaUp" and "BattleAreaDown" colliders tighten the vertical clamp,
 * so the marker keeps clear of those areas.
 */
using UnityEngine;

public class Warning : MonoBehaviour {
    public Squad Squad;
    public UISprite FrontSprite;
    public float rangeNum = 0;
    public int warningType = 0;//==0未选中；==1特殊单位选中区域外提醒警告
    /// <summary>
    /// Counters rather than flags, so overlapping several colliders with the same tag stays correct
    /// until all of them are exited.
    /// </summary>
    private int m_upColCount = 0;
    private int m_downColCount = 0;
    private float m_underPercent = 0.05f;
    private float m_upPercent = 0.96f;

    public void Initialize()
    {
        bool b = IsOnScreen();
        if (Squad.Count == 0 || b || ClassicGameplay.Instance.State != ClassicGameplay.GameState.Playing)
        {
            SetPositionInOutside();
            return;
        }
        UpdatePosition();
    }

    void Update()
    {
        bool b = IsOnScreen();
        if (Squad.Count == 0 || b || ClassicGameplay.Instance.State != ClassicGameplay.GameState.Playing)
        {
            SetPositionInOutside();
            return;
        }

        UpdatePosition();
    }

    void SetPositionInOutside()
    {
        // Hides the marker by moving it to twice the screen size instead of disabling it, so
        // Update keeps running.
        transform.position = new Vector3(Screen.width*2, Screen.height*2, 0);
    }
    
    void OnTriggerEnter2D (Collider2D other)
    {
		if (other.transform.tag == "BattleAreaUp") {
            m_upColCount++;
		} else if (other.transform.tag == "BattleAreaDown") {
            m_downColCount++;
		}
    }
    
    void OnTriggerExit2D (Collider2D other)
    {
		if (other.transform.tag == "BattleAreaUp") {
            m_upColCount--;
		} else if (other.transform.tag == "BattleAreaDown") {
            m_downColCount--;
		}
    }
    
    void UpdatePosition()
    {
        if (m_upColCount > 0)
        {
            m_upPercent = 0.85f;
        }
        else
        {
            m_upPercent = 0.96f;
        }

        if (m_downColCount > 0)
        {
            m_underPercent = 0.2f;
        }
        else
        {
            m_underPercent = 0.05f;
        }

        Vector3 squadPosition = Camera.main.WorldToViewportPoint(Squad.CenterOfMass);
        squadPosition.z = 0;
        // For example, a squad at viewport (1.4, 0.5) places the marker at (0.95, 0.5).
        squadPosition.x = Mathf.Clamp(squadPosition.x, 0.05f, 0.95f);
        squadPosition.y = Mathf.Clamp(squadPosition.y,m_underPercent, m_upPercent);

        Vector3 toPosition = UI.Instance.CameraUI.ViewportToWorldPoint(squadPosition);
        transform.position = toPosition;

        GenericTool.SetZLocal(transform, 0f);
    }

    bool IsOnScreen()
    {
        Vector3 squadPosition = Camera.main.WorldToViewportPoint(Squad.CenterOfMass);
        if (warningType == 1)
        {
            // For type 1, a squad with either viewport coordinate at or beyond rangeNum counts as
            // "on screen" and hides the marker. With the default rangeNum of 0 this is always
            // true.
            if (Mathf.Abs(squadPosition.x) >= rangeNum || Mathf.Abs(squadPosition.y) >= rangeNum)
            {
                return true;
            }
             
        }
        if (squadPosition.x >= 0 && squadPosition.x <= 1 && squadPosition.y >= 0 && squadPosition.y <= 1)
        {
            return true;
        }
        return false;
    }
}
