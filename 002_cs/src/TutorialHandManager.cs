/*
 * Moves a tutorial pointing hand in UI space, where localPosition equals viewport x times aspect
 * times manualHeight, and viewport y times manualHeight. The hand either follows ObjectToPoint,
 * tweens to a screen position it is given, or returns to DefaultPosition. Update also cycles
 * through PrisonnerSoldier children every 0.8 s, pointing at a copy of each squad leader's
 * position. World-target mode instead moves HandTarget on the y=0 ground plane.
 */
using System;
using UnityEngine;

public class TutorialHandManager : MonoBehaviour
{
	public bool PointPrisonnerEnable = true;

	public Camera HandCamera;

	public UIRoot Root;

	public GameObject HandTarget;
	public bool StartOnWorldPosition;

	private bool m_useWorldTarget;

	/// <summary>
	/// Enabling drops HandTarget under the hand and points at it. Disabling clears the target.
	/// StartOnWorldPosition is synced so the check in Update stays quiet.
	/// </summary>
	public bool UseWorldTarget
	{
		get
		{
			return m_useWorldTarget;
		}
		set
		{
			if (value)
			{
				SetTargetUnderHand();
				m_objectToPoint = HandTarget;
			}
			else
			{
				m_objectToPoint = null;
			}
			m_useWorldTarget = value;
			StartOnWorldPosition = value;
		}
	}

	void SetTargetUnderHand()
	{
		// Inverts the UI mapping. With manualHeight 720 and aspect 16/9, a localPosition of (640,
		// 360) gives viewport (0.5, 0.5).
		Ray ray = Camera.main.ViewportPointToRay(new Vector3(transform.localPosition.x / (HandCamera.aspect * Root.manualHeight), transform.localPosition.y / Root.manualHeight, -100)	);
		Plane plane = new Plane(Vector3.up, Vector3.zero);
		float distanceToGround = float.MaxValue;


		Vector3 target = HandTarget.transform.position;
		// If the ray misses the plane, HandTarget keeps its current position.
		if (plane.Raycast(ray, out distanceToGround)) 
		{
			target = ray.origin + ray.direction * distanceToGround;
		}
		HandTarget.transform.position = target;
	
	}

	private GameObject m_objectToPoint;
	/// <summary>
	/// In world mode the value is not stored: HandTarget tweens to the value's position, and null
	/// is ignored. TargetChanged makes the next UpdateTargetPoint tween instead of snap.
	/// </summary>
	public GameObject ObjectToPoint
	{
		set
		{
			if(m_useWorldTarget)
			{
				if(value!=null)
				{
					HandTarget.GetComponent<TweenPosition>().from = HandTarget.transform.position;
					HandTarget.GetComponent<TweenPosition>().to = value.transform.position;
					HandTarget.GetComponent<TweenPosition>().Reset();
					HandTarget.GetComponent<TweenPosition>().Play(true);
				
				}
			}
			else
			{
				m_objectToPoint = value;
			}
			TargetChanged = true;
		}
		get
		{
			return m_objectToPoint;
		}
	}

	private Vector3 LastCamPosition;
	private TweenPosition m_Tweener;
	public Vector3 prisonnerOffset;

	public Vector3 DefaultPosition = new Vector3(185, 350, -100);
	public float ScreenRatioOffset = 100;
	[NonSerialized]
	[HideInInspector]
	public string AnimAfterMove = "Point";
	public float MoveToTargetDuration = 0.5f;
	string m_nextAnimeName;
	/// <summary>
	/// -1 means no prisonner is pointed. The modulo step in Update makes the first pick index 0.
	/// </summary>
	private int curentPrisonnerPointed = -1;

	private float m_checkFrequency;
	private float CheckFrequency = 0.8f;
	private bool TargetChanged;



	public GameObject SpriteRoot;

	private int m_PreviousPrisonnerLength = 0;
	private Transform m_prisonnersParent;

	/// <summary>
	/// Starts far below zero so the zero-crossing test in UpdateScreenTarget cannot fire until a
	/// target change sets a positive delay.
	/// </summary>
	private float WaitForAnim = -15;

	private GameObject m_prisonnerFakeWorldPosition;
	public void Awake()
	{

		HandTarget = GameObject.Find("HandTarget");

		// Creates or configures this object's TweenPosition from its current position to itself,
		// so m_Tweener is available without moving the hand.
		TweenPosition.Begin(gameObject, 0.5f, transform.localPosition);
		m_Tweener = GetComponent<TweenPosition>(); 
	}

	public void Start () 
	{
		m_useWorldTarget = false;

		// Without a PoolManager the parent stays null, and Update skips prisonner cycling.
		if(PoolManager.Instance != null)
		    m_prisonnersParent = GameObject.Find("PrisonnersParent").transform;

		if (GlobalsVariables.strCurLevelName == "scene_tuto_micro")
		{
		    // For scene_tuto_micro on ratios other than 4:3 and 16:10, DefaultPosition ends as
		    // (160, 363, -100).
		    switch (GameTools.GetScreenRation())
		    {
		        case SCREEN_RATIO.RATIO_4_3: //4x3
		            break;
		        case SCREEN_RATIO.RATIO_16_10: //16x10
		            break;
		        default:
					DefaultPosition = new Vector3(185, 350, -100);
					DefaultPosition = new Vector3(160, 363, -100);

		            break;
		    }

		}
	}


	private void UpdateScreenTarget() 
	{
		if (ObjectToPoint != null)
		{
			UpdateTargetPoint();

		    WaitForAnim -= Time.deltaTime;

		    // Fires once, on the frame the countdown crosses zero. For example, a delay of 0.3 at
		    // 60 fps plays AnimAfterMove about 18 frames later, then resets it to "Point".
		    if (WaitForAnim < 0 && WaitForAnim + Time.deltaTime >= 0)
		    {
		        SpriteRoot.GetComponent<SpriteAnimable>().PlayAnimation(AnimAfterMove);
		        AnimAfterMove = "Point";
		    }
		}
		else if (TargetChanged)
		{
			// Shifts x by ScreenRatioOffset scaled against 4:3. At 16:9 that is 100 × 1.778 /
			// 1.333 ≈ 133 units instead of 100.
			Vector3 FinalPosition = DefaultPosition + new Vector3(ScreenRatioOffset * HandCamera.aspect / 1.3333334f, 0, 0);
			m_Tweener.from = transform.localPosition;
			m_Tweener.to = FinalPosition;
			m_Tweener.duration = MoveToTargetDuration;
			m_Tweener.Reset();
			m_Tweener.Play(true);
		}
	}

	// Update is called once per frame
	public void Update () 
	{
		// Lets an inspector change to StartOnWorldPosition run through the UseWorldTarget setter.
		if(StartOnWorldPosition != UseWorldTarget)
		{
			UseWorldTarget =  StartOnWorldPosition;
		}

		UpdateScreenTarget();
		if (!PointPrisonnerEnable || m_prisonnersParent == null)
			return;

		m_checkFrequency -= Time.deltaTime;

		PrisonnerSoldier[] prisonners = m_prisonnersParent.GetComponentsInChildren<PrisonnerSoldier>();

		if (prisonners == null || prisonners.Length == 0)
		{
		    NoMorePrisonners();
		    return;
		}
		else
		if (prisonners.Length == 1 && m_PreviousPrisonnerLength==prisonners.Length)
		    return;


		if (m_checkFrequency > 0)
		    return;

		// Created once and reused. It holds a copy of the leader's position, so the hand points at
		// where the leader was when picked.
		if (m_prisonnerFakeWorldPosition == null)
		    m_prisonnerFakeWorldPosition = new GameObject("FakeLeader");


		//Target change
		m_checkFrequency = CheckFrequency;
		m_PreviousPrisonnerLength = prisonners.Length;
		// With 3 prisonners, index 2 wraps to 0.
		curentPrisonnerPointed = (curentPrisonnerPointed + 1) % prisonners.Length;
		m_prisonnerFakeWorldPosition.transform.position = prisonners[curentPrisonnerPointed].Squad.Leader.Position;

		ObjectToPoint = m_prisonnerFakeWorldPosition;
		// Used once by UpdateTargetPoint, which then restores 0.5.
		MoveToTargetDuration = .3f;

		//Animation
		SpriteRoot.GetComponent<SpriteAnimable>().PlayAnimation("Move");
		// "Move" plays during the tween. "PointPrisonner" plays when the delay expires.
		AnimAfterMove = "PointPrisonner";


	}

	private void NoMorePrisonners()
	{

	    // Clears the target only if a prisonner was being pointed at, so other targets survive.
	    // The Idle animation is forced only on the transition from some prisonners to none.
	    if (curentPrisonnerPointed != -1)
	        m_objectToPoint = null;

	    curentPrisonnerPointed = -1;

	    if (m_PreviousPrisonnerLength > 0)
	    {
	        SpriteRoot.GetComponent<SpriteAnimable>().ForceNextAnim("Idle");
	    }
	    m_PreviousPrisonnerLength = 0;
	}
	public void SetScreenPosition(Vector3 pos)
	{
		// Places the hand immediately. Viewport (0.5, 0.5) with manualHeight 720 and aspect 4/3
		// gives (480, 360).
		Vector3 position = new Vector3(pos.x * HandCamera.aspect * Root.manualHeight, pos.y * Root.manualHeight, -100);
		transform.localPosition = position;
	}

	public void PointScreenPosition(Vector3 pos)
	{
		// Clearing both the target and the flag stops UpdateScreenTarget from overriding this
		// tween or sending the hand back to the default.
		TargetChanged = false;
		m_objectToPoint = null;
		Vector3 position = new Vector3(pos.x * HandCamera.aspect * Root.manualHeight, pos.y * Root.manualHeight, -100);
		m_Tweener.from = transform.localPosition;
		m_Tweener.to = position;
		m_Tweener.duration = MoveToTargetDuration;
		m_Tweener.Reset();
		m_Tweener.Play(true);
	}

	public void PointScreenPosition(GameObject obj, Camera cam, Vector3 offset)
	{
		TargetChanged = false;
		m_objectToPoint = null;


		Vector3 posScreen = (cam.WorldToScreenPoint(obj.transform.position));
		// Turns pixel coordinates into viewport fractions of the given camera. The offset is then
		// added in UI units.
		posScreen.x = posScreen.x / cam.pixelWidth;
		posScreen.y = posScreen.y / cam.pixelHeight;



		Vector3 position = new Vector3(posScreen.x * HandCamera.aspect * Root.manualHeight, posScreen.y * Root.manualHeight, -100);
		m_Tweener.from = transform.localPosition;
		m_Tweener.to = position + offset;
		m_Tweener.duration = MoveToTargetDuration;
		m_Tweener.Reset();
		m_Tweener.Play(true);
	}

	/// <summary>
	/// The first call after a target change tweens to the target. Later calls snap to it every
	/// frame so the hand follows it.
	/// </summary>
	private void UpdateTargetPoint()
	{
		if(TargetChanged)
		{
			Vector3 offsetM = Vector3.zero;
			if (ObjectToPoint.GetComponentInChildren<PrisonnerSoldier>() != null)
			{
				offsetM = prisonnerOffset;
			}
			if (m_useWorldTarget)
			{
			}
			else
			{
				Vector3 posScreenM = (Camera.main.WorldToViewportPoint(ObjectToPoint.transform.position + offsetM));
				Vector3 positionM = new Vector3(posScreenM.x* HandCamera.aspect * Root.manualHeight, posScreenM.y * Root.manualHeight, -100);
				m_Tweener.from = transform.localPosition;
				m_Tweener.to = positionM;
				m_Tweener.duration = MoveToTargetDuration;
				m_Tweener.Reset();
				m_Tweener.Play(true);

			    
				WaitForAnim = MoveToTargetDuration;
				MoveToTargetDuration = 0.5f;
			}


			// The post-move animation waits for the duration just used. Resetting to 0.5 makes
			// one-off durations such as 0.3 apply only once.
			WaitForAnim = MoveToTargetDuration;
			MoveToTargetDuration = 0.5f;
			TargetChanged = false;
		}
		else
		{

			Vector3 offset = Vector3.zero;
			// When following, an object whose name contains "Prisonner" also gets the offset.
			if (ObjectToPoint.GetComponentInChildren<PrisonnerSoldier>() != null || ObjectToPoint.name.Contains("Prisonner"))
			{
				offset = prisonnerOffset;
			}
			else
			{
				offset = Vector3.zero;
			}



			Vector3 posScreen = (Camera.main.WorldToViewportPoint(ObjectToPoint.transform.position + offset));
			Vector3 position = new Vector3(posScreen.x * HandCamera.aspect * Root.manualHeight, posScreen.y * Root.manualHeight, -100);
			gameObject.transform.localPosition = position;
		}
	}

	/// <summary>
	/// Each plays one named audio entry. StopSounds stops the four gesture sounds but not the
	/// SoundGood jingle.
	/// </summary>
	public void PlayPointSound() { AudioController.Play("Gui_Tuto_Hand_Point"); }
	public void PlayDirectionSound() { AudioController.Play("Gui_Tuto_Hand_Direction"); }
	public void PlayTwirlSound() { AudioController.Play("Gui_Tuto_Hand_Twirl"); }
	public void PlayDrawSound() { AudioController.Play("Gui_Tuto_Hand_Range"); }
	public void SoundGood() { AudioController.Play("Mus_Jingle_Tuto_Hand_Done"); }
	public void StopSounds() 
	{
		AudioController.Stop("Gui_Tuto_Hand_Point");
		AudioController.Stop("Gui_Tuto_Hand_Direction");
		AudioController.Stop("Gui_Tuto_Hand_Twirl");
		AudioController.Stop("Gui_Tuto_Hand_Range");
	}
	public void SimulateClic()
	{
		Transform sprite = SpriteRoot.transform.FindChild("Sprite");

		// Takes sprite localPosition × (1 − scale.x), keeping x only. For x 40 and scale 0.5 this
		// gives 20, which is added to the hand position.
		Vector3 position = sprite.localPosition - sprite.localScale.x * sprite.localPosition;
		position.y = 0;
		position.z = 0;
		position += transform.localPosition;

		Ray ray = Camera.main.ViewportPointToRay(new Vector3(position.x / (HandCamera.aspect * Root.manualHeight), position.y / Root.manualHeight, -100));
		Plane plane = new Plane(Vector3.up, Vector3.zero);
		float distanceToGround = float.MaxValue;

		Vector3 target = HandTarget.transform.position;
		if (plane.Raycast(ray, out distanceToGround))
		{
			target = ray.origin + ray.direction * distanceToGround;
		}

		// Places the marker 0.1 above the ground plane, rotated 90° about x.
		target.y = 0.1f;
		GameObjectExtension.Instantiate("Micro/Tutorial/TutoTarget", target, Quaternion.Euler(90, 0, 0));

	}

	public void NormalizeHand()
	{
		// Resets the world rotation.
		transform.rotation = Quaternion.identity;

	}
}
