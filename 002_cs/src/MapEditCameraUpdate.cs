/*
 * Animates the main camera in guide preview mode. LateUpdate eases the orthographic size toward a
 * pending zoom target and moves the camera along MoveCurve toward wantedPosition. Callers request
 * a zoom through SetZoomDestination or SetGuideZoomDestination, and each is accepted only in its
 * matching mode. To start a move, set wantedPosition and MoveDuration, then call MoveInit. The
 * static Instance points at the live component.
 */
using UnityEngine;
using Framework;

public class MapEditCameraUpdate : MonoBehaviour {

    public static MapEditCameraUpdate Instance = null;
	// Use this for initialization
	void Start () {

        Instance = this;
		m_guidePreviewMode = false;
		reachPosition = true;
		// This replaces any curve set in the inspector with a 0-to-1 ease-in-out.
		MoveCurve = AnimationCurve.EaseInOut(0,0,1,1);
		
	}

    void OnDestroy() {
        Instance = null;
    }

    private float ZoomSpeedMax = 100f;

    //Camera move
    public Vector3 wantedPosition = new Vector3(); //目标位置
    public bool reachPosition = false; //是否到位
    public float MoveDuration;//移动时长
    float m_currentMoveTimer; //移动计时器
    Vector3 m_cameraInitialPosition; //初始位置
    public AnimationCurve MoveCurve; //移动轨迹 

    /// <summary>
    /// Null means no zoom is pending; UpdateZoom sets it back to null once the target is reached.
    /// </summary>
    float? m_zoomDestination = null;
    /// <summary>
    /// Captured when a zoom target is set and reapplied as the local position on every zoom step,
    /// which keeps the camera from drifting while it zooms.
    /// </summary>
    Vector3 m_CameraPos; //目标位置
    [HideInInspector]
    public bool m_guidePreviewMode = false;
    

    // Update is called once per frame
    void LateUpdate() {
        if (Camera.main == null) {
            return;
        }

        if (!m_guidePreviewMode) {
            return;
        }
        UpdateZoom();
        UpdatePosition();
    }
	
    public void SetZoomDestination(float zoom) {
        if (!m_guidePreviewMode) {
            m_CameraPos = Camera.main.transform.localPosition;
            m_zoomDestination = zoom;
        }
    }

    /// <summary>
    /// 设置缩放
    /// </summary>
    public void SetGuideZoomDestination(float zoom) {
        if (m_guidePreviewMode) {
            m_CameraPos = Camera.main.transform.localPosition;
            m_zoomDestination = zoom;
        }
    }
    /// <summary>
    /// 初始化摄像头运动状态
    /// </summary>
    public void MoveInit() {
        m_currentMoveTimer = 0;//计数器
        reachPosition = false;//设置摄像头位置为没到
        // The start point is read in world space, matching how UpdatePosition writes the camera
        // position.
        m_cameraInitialPosition = Camera.main.transform.position;//获取摄像头位置
    }

    /// <summary>
    /// 更新摄像头运动状态
    /// </summary>
    void UpdatePosition() {
        if (Camera.main == null) {
            return;
        }
        if (!m_guidePreviewMode) {
            return;
        }
        if (reachPosition) {
            return;
        }
        //设置默认的移动速度为按一定速度移动到目标点位
        float p = 1;
        //计算P
        if (Mathf.Abs(MoveDuration) > 0.001) {
            // Example: with MoveDuration 2 and 1 second elapsed, p is 0.5, which the default
            // ease-in-out curve maps to the halfway point. A duration near zero leaves p at 1, so
            // the camera jumps straight to the target.
            p = Mathf.Clamp(m_currentMoveTimer / MoveDuration, 0, 1);
        }
        //计算方向
        Vector3 pos = m_cameraInitialPosition + (wantedPosition - m_cameraInitialPosition) * MoveCurve.Evaluate(p);
        //计数器递增
        m_currentMoveTimer += Time.deltaTime;
        //更新摄像头位置
        Camera.main.transform.position = pos;

        // p is computed before the timer advances, so the first frame stays at the start and
        // arrival is flagged on the frame the camera is placed with p near 1.
        if (Mathf.Abs(p - 1) < 0.01f) {
            reachPosition = true;
        }
    }

    void UpdateZoom() {
        if (Camera.main == null) {
            return;
        }
        if (m_zoomDestination != null) {
            float zoomOffset = (float)m_zoomDestination - Camera.main.orthographicSize;
            // Speed is four times the remaining gap, clamped between 0.025 and 100 units per
            // second. For example, a gap of 5 at 50 frames per second moves 0.4 that frame.
            float zoomSpeed = Mathf.Abs(zoomOffset) * 4f;
            zoomSpeed = Mathf.Clamp(zoomSpeed, 0.025f, ZoomSpeedMax);
            float zoomDelta = zoomSpeed * Time.deltaTime;

            // Both sides are truncated to int, so the size snaps to the target once the remaining
            // gap is under 1 and the step is under 1. A gap of 0.9 snaps, but a gap of 1.5 with a
            // 0.1 step does not.
            if ((int)Mathf.Abs(zoomDelta) >= (int)Mathf.Abs(zoomOffset)) {
                Camera.main.orthographicSize = (float)m_zoomDestination;
                Camera.main.gameObject.transform.localPosition = m_CameraPos;
                m_zoomDestination = null;
                if (m_guidePreviewMode) {
                    // The finish message is sent only in guide preview mode.
                    Messenger.Broadcast("MSG_PREVIEW_CAMERA_ZOOM_FINISH");
                }
            } else {
                Camera.main.orthographicSize += Mathf.Sign(zoomOffset) * zoomDelta;
                Camera.main.gameObject.transform.localPosition = m_CameraPos;
            }
        }
    }
}
