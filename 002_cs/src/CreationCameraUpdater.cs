/*
 * Moves an orthographic camera from touch input: one finger drags to pan, two fingers pinch to
 * zoom. Input handling runs in ManualUpdate, which outside code must call each frame; it only
 * writes targets (m_destination, m_zoomDestination, m_zoomScreenTarget). LateUpdate then eases the
 * camera toward those targets, zoom first and translation second, so the translation bounds use
 * the new view size. Unless DontBlockCamera is set, the visible screen corners are kept inside the
 * positions of the scene objects "MinCameraEnd" and "MaxCameraEnd". Static flags (DisableCamera,
 * DontBlockCamera, DestinationReached) let other code block input or wait for the camera to
 * arrive.
 */
using UnityEngine;
using System;

/// <summary>
/// Camera updater.
/// 
/// </summary>
public class CreationCameraUpdater : MonoBehaviour
{

    public const float ZoomOneArea = 1.36f;

    public const float ZoomStart = 3.2f;

    /// <summary>
    /// CheckZoom clamps pinch-driven zoom destinations to the range ZoomMin to ZoomMax; ForceZoom
    /// and SetZoomDestination do not apply this range.
    /// </summary>
    public float ZoomMin = 0.8f;

    public float ZoomMax = 2.5f;

    /// <summary>
    /// Cap, in orthographic-size units per second, on how fast UpdateZoom changes the camera size.
    /// </summary>
    public float ZoomSpeedMax = 10f;

    /// <summary>
    /// Cap, in world units per second, on how fast UpdateCameraTranslation moves the camera;
    /// DefaultMoveSpeedMax holds the same starting value.
    /// </summary>
    public float MoveSpeedMax = 17.5f;
    public const float DefaultMoveSpeedMax = 17.5f;


    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it points at whichever instance woke up last.
    /// </summary>
    public static CreationCameraUpdater Instance;

    [HideInInspector]
    public static bool CameraMoving;
    /// <summary>
    /// When true, ManualUpdate skips touch input and the screen-edge bounds in UpdateZoom and
    /// UpdateCameraTranslation are skipped; on the "CreationMap" level the camera z is also forced
    /// to 0.
    /// </summary>
    [HideInInspector]
    public static bool DontBlockCamera;

    /// <summary>
    /// Pinch direction reported by UpdateZoomState: ZommOut when the fingers move closer, ZoomIn
    /// when they spread.
    /// </summary>
    public enum PlayerZoomCtrlState
    {
        ZoomIn,
        ZommOut,
        None
    };
    private static bool s_disableCamera;
    /// <summary>
    /// Cleared by SetDestination and SetZoomDestination. UpdateCameraTranslation sets it once the
    /// camera is within 0.0005 units of m_destination and no zoom is pending.
    /// </summary>
    private static bool s_destinationReached;
    private Camera m_targetCamera;
    private float xMaxCamera;
    private float xMinCamera;
    /// <summary>
    /// Per-aspect-ratio x limits copied into xMaxCamera and xMinCamera in Start; if the ratio
    /// matches none of the three cases, those fields stay 0.
    /// </summary>
    private float xMaxCamera_4_3 = 13.27f;
    private float xMaxCamera_16_10 = 12.615f;
    private float xMaxCamera_16_9 = 12.178f;
    private float xMinCamera_4_3 = 9.768f;
    private float xMinCamera_16_10 = 10.422f;
    private float xMinCamera_16_9 = 10.858f;
    /// <summary>
    /// Null means no zoom is in progress; UpdateZoom clears it once the camera size arrives.
    /// </summary>
    private float? m_zoomDestination;
    /// <summary>
    /// Midpoint of the two fingers in screen pixels, set by CheckZoom and cleared when fewer than
    /// two fingers are down; UpdateZoom uses it to keep that world point under the fingers.
    /// </summary>
    private Vector3? m_zoomScreenTarget;
    /// <summary>
    /// Corner markers whose positions bound the visible area; they are needed whenever
    /// DontBlockCamera is false.
    /// </summary>
    private GameObject m_cameraMinEnd = null;
    private GameObject m_cameraMaxEnd = null;

    public static bool DisableCamera
    {
        get { return s_disableCamera; }
        set { s_disableCamera = value; }
    }

    public static bool DestinationReached
    {
        get { return s_destinationReached; }
    }

    public Camera TargetCamera
    {
        // Falls back to Camera.main when unset or when the assigned camera has been destroyed,
        // since Unity's == treats destroyed objects as null.
        get { if (m_targetCamera == null) { m_targetCamera = Camera.main; }  return m_targetCamera; }
        set { m_targetCamera = value; }
    }

    /// <summary>
    /// Decided on each first-finger press by what UI is under it, and kept for the whole press.
    /// </summary>
    private bool m_canMove = true;

    public PlayerZoomCtrlState ZoomState { get; private set; }

    /// <summary>
    /// Running sum of pixel-distance changes between the two fingers: it grows while they close and
    /// shrinks while they spread, and resets when the pinch direction reverses.
    /// </summary>
    public float ZoomRuler { get; set; }

    /// <summary>
    /// Baseline finger distance for CheckZoom, separate from m_zoomDistance, which UpdateZoomState
    /// uses.
    /// </summary>
    private float? m_fingersDistance;
    private float? m_zoomDistance;
    /// <summary>
    /// World point under the finger when a drag started; the bounds code in UpdateCameraTranslation
    /// also shifts it.
    /// </summary>
    private Vector3 m_pressedWorldPosition;
    private Vector3 m_lastPanelPosition;
    private Vector3 m_destination;
    private bool m_isMoving;
    /// <summary>
    /// Counts down every input frame; CheckZoom sets it to 0.2 so a pan cannot start for 0.2 s
    /// after a pinch step.
    /// </summary>
    private float m_ignoreMoveTimer;


    void Awake()
    {
        Instance = this;
        // Resets the shared static each time an instance wakes, so a block left over from a
        // previous scene is lifted.
        DisableCamera = false;
        ZoomState = PlayerZoomCtrlState.None;
    }
    void OnDestroy()
    {
        Instance = null;
    }
    void Start()
    {
        m_cameraMinEnd = GameObject.Find("MinCameraEnd");
        m_cameraMaxEnd = GameObject.Find("MaxCameraEnd");
        SCREEN_RATIO ratio = GameTools.GetScreenRation();

        if (ratio == SCREEN_RATIO.RATIO_4_3)
        {
            this.xMaxCamera = xMaxCamera_4_3;
            this.xMinCamera = xMinCamera_4_3;
        }

        if (ratio == SCREEN_RATIO.RATIO_16_10)
        {
            this.xMaxCamera = xMaxCamera_16_10;
            this.xMinCamera = xMinCamera_16_10;
        }

        if (ratio == SCREEN_RATIO.RATIO_16_9)
        {
            this.xMaxCamera = xMaxCamera_16_9;
            this.xMinCamera = xMinCamera_16_9;
        }
    }

    /// <summary>
    /// Applies the size at once and also stores it as the destination, so on the next UpdateZoom
    /// the delta is 0, which is smaller than any step, and the destination is cleared.
    /// </summary>
    public void ForceZoom(float zoom)
    {
        TargetCamera.orthographicSize = zoom;
        m_zoomDestination = zoom;
    }

    /// <summary>
    /// Only records the target; the camera moves toward it in LateUpdate.
    /// </summary>
    public void SetDestination(Vector3 position)
    {
        m_destination = position;
        s_destinationReached = false;
    }

    /// <summary>
    /// Teleports the camera instead of easing it there, and leaves DestinationReached unchanged.
    /// </summary>
    public void SetPosition(Vector3 position)
    {
        m_destination = position;

        if (CreationCameraUpdater.DontBlockCamera)
        {
            if (GlobalsVariables.strCurLevelName == "CreationMap")
            {
                ClampDestination();
            }
        }
        TargetCamera.transform.position = m_destination;
    }

    /// <summary>
    /// Not clamped to ZoomMin or ZoomMax, unlike the pinch path.
    /// </summary>
    public void SetZoomDestination(float zoom)
    {
        m_zoomDestination = zoom;
        s_destinationReached = false;
    }

    /// <summary>
    /// UpdateZoomState runs even when camera input is blocked, so ZoomState and ZoomRuler keep
    /// tracking pinches.
    /// </summary>
    public void ManualUpdate()
    {
        if (!DisableCamera && !CreationCameraUpdater.DontBlockCamera && !UICamera.bDisableTouch)
        {
            UpdateCameraInput();
        }

        UpdateZoomState();
    }

    /// <summary>
    /// The first frame of two-finger contact only records the distance. Later frames compare
    /// against it, for example 100 px then 90 px gives a delta of 10, which yields ZommOut, adds 10
    /// to the ruler and makes 90 the new baseline. A change of 0.5 px or less nulls the baseline,
    /// so the next frame records it again.
    /// </summary>
    private void UpdateZoomState()
    {
        PlayerZoomCtrlState newState = PlayerZoomCtrlState.None;

        if (InputsManager.Instance.InputScreen0.IsDown && InputsManager.Instance.InputScreen1.IsDown)
        {
            float fingersDistance = Vector2.Distance(InputsManager.Instance.InputScreen0.Position, InputsManager.Instance.InputScreen1.Position);

            if (m_zoomDistance != null)
            {
                float delta = m_zoomDistance.Value - fingersDistance;

                if (Mathf.Abs(delta) > 0.5f)
                {
                    if (delta > 0)
                    {
                        newState = PlayerZoomCtrlState.ZommOut;
                    }
                    else
                    {
                        newState = PlayerZoomCtrlState.ZoomIn;
                    }

                    m_zoomDistance = fingersDistance;

                    ZoomRuler += delta;
                }
                else
                {
                    // ignore this chyet
                    newState = PlayerZoomCtrlState.None;
                    m_zoomDistance = null;
                }

            }
            else
            {
                m_zoomDistance = fingersDistance;

            }
        }
        else
        {
            newState = PlayerZoomCtrlState.None;
            m_zoomDistance = null;

        }

        // The ruler is reset only when both the old and new states are active and differ; a None
        // frame in between keeps it.
        if (newState != PlayerZoomCtrlState.None)
        {
            if (ZoomState != PlayerZoomCtrlState.None)
            {
                if (ZoomState != newState)
                {
                    // Player changed, reset
                    ZoomRuler = 0f;
                }
            }
        }

        ZoomState = newState;
    }
    /// <summary>
    /// The two-argument Vector3 constructor sets z to 0 while leaving x and y unchanged.
    /// </summary>
    public void ClampCameraPosition()
    {
        float x = TargetCamera.transform.position.x;
        float y = TargetCamera.transform.position.y;

        TargetCamera.transform.position = new Vector3(x, y);
    }
    public void ClampDestination()
    {
        float x = m_destination.x;
        float y = m_destination.y;
        m_destination = new Vector3(x, y);
    }
    /// <summary>
    /// With two fingers down, handles the pinch; otherwise handles the single-finger drag pan.
    /// </summary>
    private void UpdateCameraInput()
    {
        m_ignoreMoveTimer -= Time.deltaTime;

        if (InputsManager.Instance.InputScreen0.IsDown && InputsManager.Instance.InputScreen1.IsDown)
        {
            CheckZoom();
        }
        else
        {
            m_zoomScreenTarget = null;

            if (InputsManager.Instance.InputScreen0.OnUp)
            {
                m_canMove = true;
            }

            if (InputsManager.Instance.InputScreen0.OnDown)
            {
                // A press over a UI object carrying CameraBlocker or UIButton blocks panning until
                // the finger is lifted.
                bool IsValidHoverObject = UICamera.hoveredObject != null;

                if (IsValidHoverObject)
                {
                    if (UICamera.hoveredObject != null)
                    {
                        if (UICamera.hoveredObject.GetComponent<CameraBlocker>() != null || UICamera.hoveredObject.GetComponent<UIButton>() != null)
                        {
                            m_canMove = false;
                        }
                        else
                        {
                            m_canMove = true;
                        }
                    }
                    else
                    {
                        m_canMove = true;
                    }
                }
                else
                {
                    m_canMove = true;
                }

            }
            if (!m_canMove)
            {
                m_isMoving = false;
                return;
            }

            // Clears the pinch baseline so a later pinch starts fresh.
            m_fingersDistance = null;

            // Set after this frame's decrement, so the check below is false on the press frame
            // itself, and the timer goes negative on the next frame.
            if (InputsManager.Instance.InputScreen0.OnDown)
            {
                m_ignoreMoveTimer = 0f;
            }

            if (m_ignoreMoveTimer < 0f && InputsManager.Instance.InputScreen0.IsDown)
            {
                if (!m_isMoving)
                {
                    // Dragging begins only once the finger is 10 px from where it pressed, so taps
                    // do not move the camera.
                    if (Vector2.Distance(InputsManager.Instance.InputScreen0.Position, InputsManager.Instance.InputScreen0.PressedPosition) >= 10)
                    {

                        m_isMoving = true;
                        m_pressedWorldPosition = TargetCamera.ScreenToWorldPoint(new Vector3(InputsManager.Instance.InputScreen0.Position.x, InputsManager.Instance.InputScreen0.Position.y, 0));
                        m_lastPanelPosition = TargetCamera.transform.position;
                    }
                }
                else
                {
                    // The destination is the start position minus the world-space drag, so the
                    // grabbed point follows the finger. For example, a drag of +2 world units in x
                    // gives a destination x 2 units left of the start.
                    Vector3 z = TargetCamera.ScreenToWorldPoint(new Vector3(InputsManager.Instance.InputScreen0.Position.x, InputsManager.Instance.InputScreen0.Position.y, 0));
                    Vector3 delta = z - m_pressedWorldPosition;

                    m_destination = m_lastPanelPosition - delta;
                }

            }
            else
            {
                m_isMoving = false;
            }
        }
    }


    void LateUpdate()
    {

        // Zoom runs before translation so that the screen corners used by the translation bounds
        // reflect this frame's size.
        UpdateZoom();
        UpdateCameraTranslation();

        if (CreationCameraUpdater.DontBlockCamera)
        {
            if (GlobalsVariables.strCurLevelName == "CreationMap")
            {
                ClampCameraPosition();
            }
        }
    }

    /// <summary>
    /// Eases the size at a rate of 4 times the remaining difference, clamped between 0.025 and
    /// ZoomSpeedMax per second. For example, going from 2.0 to 1.0 gives a rate of 4, which at dt
    /// 0.02 is a step of 0.08 and leaves 1.92. The size snaps to the destination once a step would
    /// overshoot it.
    /// </summary>
    private void UpdateZoom()
    {

        if (TargetCamera == null)
        {
            return;
        }
        if (m_zoomDestination != null)
        {
            float delta = m_zoomDestination.Value - TargetCamera.orthographicSize;

            float s = Mathf.Abs(delta) * 4f;
            s = Mathf.Clamp(s, 0.025f, ZoomSpeedMax);
            float speed = s * Time.deltaTime;
            // Records the world point under the pinch midpoint before the size changes.
            Vector3 firstScreenTarget = Vector3.zero;
            if (m_zoomScreenTarget != null)
            {
                firstScreenTarget = TargetCamera.ScreenToWorldPoint(m_zoomScreenTarget.Value);
            }

            if (Mathf.Abs(speed) > Mathf.Abs(delta))
            {
                TargetCamera.orthographicSize = m_zoomDestination.Value;
                m_zoomDestination = null;
            }
            else
            {
                TargetCamera.orthographicSize += Mathf.Sign(delta) * speed;
            }

            if (m_zoomScreenTarget != null)
            {
                Vector3 now = TargetCamera.ScreenToWorldPoint(m_zoomScreenTarget.Value);
                // Shifts the destination by 16 times the drift of that point, capped at 0.5 units
                // per frame, to pull it back under the fingers.
                Vector3 destination = (firstScreenTarget - now) * 16f;
                if (destination.magnitude > 0.5f)
                {
                    destination = destination.normalized * 0.5f;
                }
                SetDestination(destination + TargetCamera.transform.position);
            }
            // Corners are computed after the resize. If an edge now lies outside the bounds, the
            // camera is shifted directly by the overshoot; for example, screenBL.x = -10.3 against
            // a minimum of -10 gives d = -0.3, so the camera x increases by 0.3.
            Vector3 screenBL = TargetCamera.ScreenToWorldPoint(new Vector3(0f, 0f, 0f));

            Vector3 screenTR = TargetCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0f));
            if (!CreationCameraUpdater.DontBlockCamera)
            {
                if (screenBL.x < m_cameraMinEnd.transform.position.x)
                {
                    float d = screenBL.x - m_cameraMinEnd.transform.position.x;
                    TargetCamera.transform.SetX(TargetCamera.transform.position.x - d);
                }
                if (screenTR.x > m_cameraMaxEnd.transform.position.x)
                {
                    float d = screenTR.x - m_cameraMaxEnd.transform.position.x;

                    TargetCamera.transform.SetX(TargetCamera.transform.position.x - d);
                }



                if (screenBL.y < m_cameraMinEnd.transform.position.y)
                {
                    float d = screenBL.y - m_cameraMinEnd.transform.position.y;


                    TargetCamera.transform.SetY(TargetCamera.transform.position.y - d);
                }
                if (screenTR.y > m_cameraMaxEnd.transform.position.y)
                {
                    float d = screenTR.y - m_cameraMaxEnd.transform.position.y;

                    TargetCamera.transform.SetY(TargetCamera.transform.position.y - d);
                }
            }
        }
    }

    /// <summary>
    /// Speed is 5 times the remaining distance, clamped between minSpeed and MoveSpeedMax per
    /// second. For example, a distance of 2 gives 10 units per second, which at dt 0.02 is a step
    /// of 0.2.
    /// </summary>
    private void UpdateCameraTranslation()
    {
        if (TargetCamera == null)
        {
            return;
        }

        Vector3 delta = m_destination - TargetCamera.transform.position;
        float sqrDelta = delta.magnitude;

        if (Math.Abs(sqrDelta) < 0.0005f)
        {
            if (m_zoomDestination == null)
            {
                s_destinationReached = true;
            }
            return;
        }

        delta.Normalize();

        // During the first 0.3 s of a press the minimum rises to 1, so short drags do not crawl.
        float speed = sqrDelta * 5f;
        float minSpeed = 0.04f;
        if (InputsManager.Instance.InputScreen0.IsDown && InputsManager.Instance.InputScreen0.PressedTimer < 0.3f)
            minSpeed = 1f;

        speed = Mathf.Clamp(speed, minSpeed, MoveSpeedMax);
        speed *= Time.deltaTime;

        Vector3 screenBL = TargetCamera.ScreenToWorldPoint(new Vector3(0f, 0f, 0f));

        Vector3 screenTR = TargetCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0f));

        if (!CreationCameraUpdater.DontBlockCamera)
        {
            // If a step would push a screen edge past a bound, that axis is rescaled so the edge
            // lands exactly on the bound. For example, screenBL.x = -9.9, a minimum of -10,
            // delta.x = -1 and speed 0.2 give delta.x = -0.5, a step of -0.1. The drag anchor is
            // also shifted by the blocked step.
            if (delta.x < 0)
            {
                if ((screenBL.x + delta.x * speed) < m_cameraMinEnd.transform.position.x)
                {
                    m_pressedWorldPosition.x -= delta.x * speed;
                    delta.x = (m_cameraMinEnd.transform.position.x - screenBL.x) / speed;
                }
            }
            if (delta.x > 0)
            {
                if ((screenTR.x + delta.x * speed) > m_cameraMaxEnd.transform.position.x)
                {
                    m_pressedWorldPosition.x -= delta.x * speed;
                    delta.x = (m_cameraMaxEnd.transform.position.x - screenTR.x) / speed;
                }
            }
            if (delta.y < 0)
            {

                if ((screenBL.y + delta.y * speed) < m_cameraMinEnd.transform.position.y)
                {

                    m_pressedWorldPosition.y -= delta.y * speed;
                    delta.y = (m_cameraMinEnd.transform.position.y - screenBL.y) / speed;
                }
            }

            if (delta.y > 0)
            {
                if ((screenTR.y + delta.y * speed) > m_cameraMaxEnd.transform.position.y)
                {
                    m_pressedWorldPosition.y -= delta.y * speed;
                    delta.y = (m_cameraMaxEnd.transform.position.y - screenTR.y) / speed;
                }
            }
        }

        // Each axis steps toward the destination, or snaps to it when the step would overshoot.
        if (Mathf.Abs(speed * delta.x) < Mathf.Abs(m_destination.x - TargetCamera.transform.position.x))
        {
            TargetCamera.transform.SetX(TargetCamera.transform.position.x + delta.x * speed);
        }
        else
        {
            TargetCamera.transform.SetX(m_destination.x);
        }
        if (Mathf.Abs(speed * delta.y) < Mathf.Abs(m_destination.y - TargetCamera.transform.position.y))
        {
            TargetCamera.transform.SetY(TargetCamera.transform.position.y + delta.y * speed);
        }
        else
        {
            TargetCamera.transform.SetY(m_destination.y);
        }
    }

    private void CheckZoom()
    {

        float zoomDelta = 0f;

        float fingersDistance = Vector2.Distance(InputsManager.Instance.InputScreen0.Position, InputsManager.Instance.InputScreen1.Position);

        m_zoomScreenTarget = (InputsManager.Instance.InputScreen0.Position + InputsManager.Instance.InputScreen1.Position) / 2f;

        if (m_fingersDistance != null)
        {
            if (Mathf.Abs(m_fingersDistance.Value - fingersDistance) > 5f)
            {
                m_ignoreMoveTimer = 0.2f;
                float delta = m_fingersDistance.Value - fingersDistance;

                zoomDelta = delta;
                m_zoomDestination = TargetCamera.orthographicSize + zoomDelta * Time.deltaTime;
                if (m_zoomDestination.Value < ZoomMin)
                {
                    m_zoomDestination = ZoomMin;
                    m_fingersDistance = null;
                }
                if (m_zoomDestination.Value > ZoomMax)
                {
                    m_zoomDestination = ZoomMax;
                    m_fingersDistance = null;
                }
            }
        }
        else
        {
            m_fingersDistance = fingersDistance;
        }
    }

    /// <summary>
    /// Reads Unity's Input directly rather than InputsManager, and returns the zero vector when
    /// there is no touch.
    /// </summary>
    public Vector3 FingerPosition()
    {
        if (Input.touchCount > 0)
            return Input.GetTouch(0).position;
        else
            return Vector3.zero;
    }
}
