/*
 * Animates the main camera during a preview, running two animations each LateUpdate. One zooms the
 * orthographic size toward m_zoomDestination; the other eases the position from a start point to
 * wantedPosition. Each setter has a normal and a guide variant, and m_guidePreviewMode decides
 * which variant takes effect. A finished normal zoom advances PreviewToBattle's step sequence,
 * while a finished guide zoom broadcasts a message instead.
 */
using UnityEngine;
using Framework;

public class PreviewCameraUpdate : MonoBehaviour 
{
    private float? m_zoomDestination;
	private Vector3 m_CameraPos;

	[HideInInspector]
	public bool m_guidePreviewMode;

	public static PreviewCameraUpdate Instance;

	public Vector3 wantedPosition;
	public bool	   reachPosition;

	public float MoveDuration;
	private float  m_currentMoveTimer;
	private Vector3 m_cameraInitialPosition;
	public AnimationCurve MoveCurve;

	private float 	ZoomSpeedMax = 100.0f;

    void OnDestroy()
    {
        PreviewCameraUpdate.Instance = null;
    }

    // Use this for initialization
    void Start ()
    {
		PreviewCameraUpdate.Instance = this;
		m_guidePreviewMode = false;
		reachPosition = true;
		MoveCurve = AnimationCurve.EaseInOut(0.0f, 0.0f, 1.0f, 1.0f);
		
		// In replay mode the component removes itself, and OnDestroy then clears Instance.
		if (BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Replay)
		{
			Object.Destroy(this);
		}
	}

	void LateUpdate()
	{
		UpdateZoom();
		UpdatePosition();
	}

    public void SetZoomDestination(float zoom)
    {
		if(!m_guidePreviewMode)
		{
			m_CameraPos = Camera.main.transform.localPosition;
			m_zoomDestination = zoom;
		}
    }

	public void SetGuideZoomDestination(float zoom)
	{
		if(m_guidePreviewMode)
		{
			m_CameraPos = Camera.main.transform.localPosition;
			m_zoomDestination = zoom;
		}
	}

	public void SetPositionDestination(Vector3 position)
	{
		if (!m_guidePreviewMode)
		{
			MoveDuration = 1.5f;
            reachPosition = false;
            wantedPosition = position;
		}
	}

	public void SetGuidePositionDestination(Vector3 position)
	{
		if (m_guidePreviewMode)
		{
			wantedPosition = position;
			reachPosition = false;
		}
	}

	/// <summary>
	/// Must be called to start a move, because it resets the timer and records the start point;
	/// neither SetPositionDestination variant does this.
	/// </summary>
	public void MoveInit()
	{
		m_currentMoveTimer = 0.0f;
		reachPosition = false;
		m_cameraInitialPosition = Camera.main.transform.position;
	}

	private void UpdatePosition()
	{
		if (Camera.main == null)
			return;

		if (reachPosition)
			return;

		float t = 1.0f;
		if( Mathf.Abs(MoveDuration) > 0.001f )
		{
			t = Mathf.Clamp(m_currentMoveTimer / MoveDuration, 0.0f, 1.0f);
		}

		// t is computed before the timer advances, so the first frame leaves the camera at the
		// start point.
		Vector3 newPos = m_cameraInitialPosition + (wantedPosition - m_cameraInitialPosition) * MoveCurve.Evaluate(t);

		m_currentMoveTimer += Time.deltaTime;
		
		Camera.main.transform.position = newPos;

		if(Mathf.Abs(t - 1.0f) < 0.01)
		{
			reachPosition = true;
		}
	}

	private void UpdateZoom()
	{
		if (Camera.main == null)
		{
			return;
		}

		if (m_zoomDestination != null)
		{
			float dist = m_zoomDestination.Value - Camera.main.orthographicSize;
			float speed = (Mathf.Abs(dist)*4.0f);
			speed = Mathf.Clamp(speed, 0.025f, ZoomSpeedMax);
			float realSpeed = speed*Time.deltaTime;
			// Both sides are truncated to int, so the zoom snaps to the target as soon as the
			// remaining gap is under 1. Example: zooming from 5 toward 25 gives a gap of 20 and a
			// speed of 80, so at 0.02 s per frame the size grows by 1.6.
			if((int)Mathf.Abs(realSpeed) >= (int)Mathf.Abs(dist))
			{
				Camera.main.orthographicSize = m_zoomDestination.Value;
				// The local position saved when the zoom was requested is restored on every zoom
				// step.
				Camera.main.transform.localPosition = m_CameraPos;
				m_zoomDestination = null;
				if(!m_guidePreviewMode)
				{
					PreviewToBattle.Instance.FinishMove();
				}
				else
				{
					Messenger.Broadcast("MSG_PREVIEW_CAMERA_ZOOM_FINISH");
                }
			}
			else
			{
				Camera.main.orthographicSize += Mathf.Sign(dist)*realSpeed;
				Camera.main.transform.localPosition = m_CameraPos;
			}
		}
	}
}
