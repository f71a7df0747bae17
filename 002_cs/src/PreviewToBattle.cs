/*
 * Runs the battle preview phase between choosing soldiers and fighting. Start shows a countdown,
 * except at guide step 5. Landing starts either from PressDrop or when time runs out, and non-PVP
 * levels first need a successful server reply. A successful landing moves the camera to the drop
 * point, and FinishMove then advances a step counter that zooms, re-enables dropping and finally
 * starts the battle. The static Instance is set in Start and cleared in OnDestroy.
 */
using UnityEngine;
using cs;
using Framework;
using System.Collections;
using Network;

public class PreviewToBattle : MonoBehaviour
{
	/// <summary>
	/// Gate on a landing request. PressDrop and TimeOver both clear it before StartToLanding, so
	/// only one request is sent at a time. A failed reply before time-out sets it again.
	/// </summary>
	public bool m_canDropSildier;
	private Vector3 m_dropPoint;
	/// <summary>
	/// Step counter for the camera sequence. SetMoveStep sets it and FinishMove advances it.
	/// </summary>
	private int m_moveStep;

	private Vector3 m_pressPos = Vector3.zero;

	public static PreviewToBattle Instance;
	public TimeProgress m_timeProgress;
	private UILabel m_timeLabel;
	private bool m_isTimeOver;

	void OnDestroy()
	{
		TimeProgress.Destroy(ref m_timeProgress);
		Instance = null;
	}

	// Use this for initialization
	void Start()
	{
        Instance = this;
		
		m_dropPoint = GameObject.Find("Start_picto").transform.position;

		m_timeLabel = GameObject.Find("timeLabel").GetComponent<UILabel>();
		// At this guide step no countdown is made, so m_timeProgress stays null and TimeOver never
		// fires.
		if (GuideManage.GuideStep == 5)
		{
			m_timeLabel.gameObject.SetActive(false);
		}
		else
		{
			// TimeOver is the countdown's callback, and the label is refreshed once per second
			// starting now.
			m_timeProgress = TimeProgress.Create(60f, 60f, TimeOver, false, true);
			
			InvokeRepeating("UpdateTimeText",0,1.0f);
		}
	}

	private void UpdateTimeText()
	{
		// The label turns red once fewer than 10 seconds remain. The colour check avoids setting
		// it again every tick.
		if (m_timeProgress.m_curSec < 10f && m_timeLabel.color != Color.red)
		{
			m_timeLabel.color = Color.red;
		}
		m_timeLabel.text = "开战倒计时：" + m_timeProgress.ToString();
	}

	private void TimeOver()
	{
		m_isTimeOver = true;
		if (m_timeLabel != null)
		{
			m_timeLabel.gameObject.SetActive(false);
		}
		// Running out of time while a drop is still allowed starts the landing automatically.
		if (m_canDropSildier)
		{
			m_canDropSildier = false;
			StartToLanding();
		}
	}

	public void SetCameraForMarco()
	{
		PreviewCameraUpdate.Instance.SetZoomDestination(MapCameraInfo.Instance.scaleMaxValue);
	}

	void Update()
	{
		if (m_canDropSildier)
		{
			if (Input.GetMouseButtonDown(0))
			{
				m_pressPos = Input.mousePosition;
			}
		}
	}

	public void StartToLanding()
	{
		// PVP starts the drop at once with no server request.
		if(GlobalsVariables.strCurLevelName == "Level_PVP")
		{
			StartDrop();
		}
		else
		{
			dataconfig.levelinfo info = ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel);
			CSStartLandReq req = new CSStartLandReq();
			req.DefenderPlayerID = DataCenter.Instance.player.playerID;
			req.SceneId = info.id;
			GameKernel.Get<BussicnessServer>().SendMsg((uint)EnmCmdID.CS_START_LAND_REQ, req, OnLoadDropInfo, string.Empty);
		}

	}

	private void OnLoadDropInfo(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
	{
		if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
		{
			// The timer and label stop only on success, so TimeOver cannot fire after the landing
			// has begun.
			CancelInvoke("UpdateTimeText");
			TimeProgress.Destroy(ref m_timeProgress);
			m_timeLabel.gameObject.SetActive(false);
			CSStartLandRes res = PackCodec.Deserialize<CSStartLandRes>(recvMsg);
			BattleDataCenter.Instance.BattleId = res.BattleId;

			StartDrop();
		}
		else
		{
			// A failure after time-out leaves only the option to go back. A failure before it lets
			// the player try again.
			if (m_isTimeOver)
			{
				MessageValidationDlg.CreateYesValidation(string.Empty, "预览时间到，降落失败，请点击返回", string.Empty, BackAction, null, null).SetYesButLabel("返回");
			}
			else
			{
				m_canDropSildier = true;
			}
		}
	}

	public void PressDrop()
	{
		if (m_canDropSildier)
		{
			m_canDropSildier = false;
			StartToLanding();
		}
	}

	public void ShowDropEffect()
	{
		m_canDropSildier = true;


	}

	public void PressBack()
	{
		MessageValidationDlg.CreateYesNoValidation(string.Empty, "确定要马上离开吗", BackAction, null, null).SetYesButLabel("离开");
	}

	private void BackAction()
	{
		// Colliders are disabled so nothing else can be pressed while the scene changes.
		foreach (BoxCollider col in GetComponentsInChildren<BoxCollider>())
		{
			col.enabled = false;
		}
		// When the opponent is the player's own id, the player goes back to the map editor instead
		// of the creation map.
		if (BattleDataCenter.Instance.OpponentPlayerId == DataCenter.Instance.player.playerID)
		{
			EnterMapEditor();
		}
		else
		{
			BackToCreation();
		}
	}

	public void EnterMapEditor()
	{
		SceneSwitch.GotoMapEditor();
	}

	private void BackToCreation()
    {
        SceneSwitch.StartLoading("CreationMap");
	}

	private void SetCameraPosToDropSoldier()
	{
		PreviewCameraUpdate.Instance.SetZoomDestination(MapCameraInfo.Instance.scaleMaxValue);
	}

	private void StartDrop()
	{
		transform.Find("right/exitButton").gameObject.SetActive(false);
		DoDrop();
	}

	private void DoDrop()
	{
		UI.Instance.SetCameraPosition(m_dropPoint);
		PreviewCameraUpdate.Instance.SetZoomDestination(25.0f);
	}

	IEnumerator StartBattle(Vector3 startPos)
	{
		// Drop areas are removed first, with a short wait before the battle begins.
		Destroy(GameObject.Find("dropAreas"));
		yield return new WaitForSeconds(0.1f);

		m_canDropSildier = false;

		MatchBattleGamePlay.Instance.StartBattle(startPos);
		
		UI.Instance.StartToBattle();
		Messenger.Broadcast("MSG_FIGHT_START");
		Messenger.Broadcast<EnmTaskMsgType, int, int>("MSG_TASK_DATAEYE_CENTER", EnmTaskMsgType.Task_AttackEnemy, 1, -1);
		GameObject.Find("previewUI").SetActive(false);
        // Destroying this object runs OnDestroy, which clears Instance and the timer.
        Destroy(gameObject);
	}

	public void SetMoveStep(int step)
	{
		m_moveStep = step;
	}

	/// <summary>
	/// Example: after SetMoveStep(0), the first call reaches 1 and zooms the camera, the second
	/// reaches 2 and allows dropping, and the third reaches 3 and starts the battle. Later calls do
	/// nothing.
	/// </summary>
	public void FinishMove()
	{
		m_moveStep++;
		switch (m_moveStep)
		{
			case 1:
				SetCameraPosToDropSoldier();
				break;
			case 2:
				ShowDropEffect();
				break;
			case 3:
        StartCoroutine(StartBattle(m_dropPoint));
				break;
			default:
				break;
		}
	}
}
