/*
 * Runs the battle screen as a Unity singleton. It creates Vectrosity lines for the formation the
 * player draws and for short-lived cut and paste feedback, and it forwards per-frame input to the
 * input managers. It also eases the orthographic camera size and, in LateUpdate, moves the main
 * camera toward the current squad's destination while sphere casts against the "Camera" layer pull
 * it back from obstacles. Initialize must run after Awake and before the first Update, because
 * Update and LateUpdate use the managers, lines and input object it creates. InitLine and
 * AddPointToLine build m_currentLine, and OnPostRender redraws it as dashes each frame.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

using UnityEngine;
using Vectrosity;

using Debug = UnityEngine.Debug;

public class UI : MonoBehaviour
{

    //------------
    // SINGLETON
    //------------
    public static UI Instance;
    /// <summary>
    /// Assigns Instance unconditionally, so if a second UI is awakened, it replaces the first as
    /// the reference other code reaches.
    /// </summary>
    private void Awake()
    {
        UI.Instance = this;
    }

    //------------
    // INITIALIZE
    //------------
    public void Initialize()
    {
        // Resets shake, UI visibility and the drawn line so that a repeated Initialize starts from
        // an empty formation.
        CameraShake.IsActive = false;
        ShowUI = false;
        m_currentLine = new LineNormal();
        m_lastPos = new LineNormal.LinePointNormal();

        m_squadsManager = SoldiersManager.Instance;
        // Only logs. Execution continues with a null manager, and LateUpdate, UpdateCameraTarget
        // and ShowCurrentSquad read m_squadsManager without a check of their own.
        if (m_squadsManager == null)
        {
            UnityEngine.Logger.LogError("No SoldierManagerFound");
        }
        m_inputsManager = InputsManager.Instance;
        // Line 94 subtracts the inspector CameraOffset value from the gap between the new camera
        // position and the ground point under the screen centre, and m_cameraOffset keeps the
        // result.
        m_inputsGameplay = new InputsGameplay();

        // The built-in shader material is created only when no material was assigned in the
        // inspector.
        if (lineMaterial == null)
        {
            CreateLineMaterial();
        }

        // The formation line uses the shared 400-entry points array as its backing store.
        // RenderFormationLine fills that array and limits drawing with drawStart/drawEnd instead
        // of resizing the line. Discrete lines treat the points as separate pairs, one segment per
        // pair.
        m_lineFormation = new VectorLine("LineFormation", points, lineMaterial, 0.85f, LineType.Discrete);
        m_lineFormation.joins = Joins.None;
        m_lineFormation.Draw3D();

        // These two-point lines are placeholders that ShowCut and ShowPaste resize before each
        // draw.
        m_lineCut = new VectorLine("LineCut", new Vector3[2], lineMaterial, 0.85f, LineType.Discrete);
        m_lineCut.joins = Joins.None;
        m_lineCut.Draw3D();

        m_linePaste = new VectorLine("LinePaste", new Vector3[2], linePasteMaterial, 2.8f, LineType.Discrete);
        m_linePaste.continuousTexture = true;
        m_linePaste.joins = Joins.None;
        m_linePaste.Draw3D();
        // The coloured paste line is lifted to y 0.25, above the black one at y 0.05.
        m_linePaste.vectorObject.transform.position = new Vector3(0, 0.25f, 0);

        m_linePasteBlack = new VectorLine("LinePasteBlack", new Vector3[2], linePasteBlackMaterial, 2.8f, LineType.Discrete);
        m_linePasteBlack.continuousTexture = true;
        m_linePasteBlack.joins = Joins.None;
        m_linePasteBlack.Draw3D();
        m_linePasteBlack.vectorObject.transform.position = new Vector3(0, 0.05f, 0);

        // Bitmask holding only the "Camera" layer. The sphere casts in LateUpdate use it to find
        // camera obstacles.
        m_cameraLayer = 1 << LayerMask.NameToLayer("Camera");

        this.FeedbackKillManager = new FeedbackKillManager();
        this.PVPFeedbackKillManager = new PVPFeedbackKillManager();

        m_worldButtons = new List<TactileWars.Button>();
        m_screenButton = new List<TactileWars.Button>();

        // Requires a scene object named "CameraUI" that has a Camera component.
        CameraUI = GameObject.Find("CameraUI").GetComponent<UnityEngine.Camera>();
        ClassicCamMoveInCinematic = false;

        Precache();

        // The resolution at start-up becomes the base. ResetResolution sets both dividers to 1, so
        // the screen is set to that full size.
        m_baseXReso = Screen.width;
        m_baseYReso = Screen.height;
        ResetResolution();

        // Dividing, moving and line drawing start disabled. StartToBattle enables only moving and
        // drawing.
        m_inputsGameplay.Initialize();
        m_inputsGameplay.CanDivide = false;
        m_inputsGameplay.CanMove = false;
        m_inputsGameplay.CanDrawLines = false;

        // The ground point under the screen centre is taken before the move. Moving the camera
        // straight back 100 units along its forward axis keeps that point under the centre, so the
        // next statement's ComputeWorldPos call finds the same point.
        Camera.main.transform.position = ComputeWorldPos(ScreenCenter()) - Camera.main.transform.forward * 100f;
        m_cameraOffset = Camera.main.transform.position - ComputeWorldPos(ScreenCenter()) - CameraOffset;

        this.FeedbackKillManager.Initialize();
        this.PVPFeedbackKillManager.Initialize();
    }

    /// <summary>
    /// Loads the two resources ahead of use; the returned objects are discarded.
    /// </summary>
    private void Precache()
    {
        Resources.Load("Feedbacks/Warning");
        Resources.Load("Prisonner");
    }

    //------------
    // BATTLE
    //------------
    /// <summary>
    /// Inform the UI that game start after sprite animation
    /// </summary>
    public void StartToBattle()
    {
        m_inputsGameplay.CanMove = true;
        m_inputsGameplay.CanDrawLines = true;
    }

    /// <summary>
    /// Inform the UI that game is stopped
    /// </summary>
    public void StopBattle()
    {
        m_inputsGameplay.CanMove = false;
        m_inputsGameplay.CanDrawLines = false;
    }

    /// <summary>
    /// Created in Initialize and updated every frame in Update. Its Can* flags gate what the player
    /// may do.
    /// </summary>
    private InputsGameplay m_inputsGameplay;
    public FeedbackKillManager FeedbackKillManager;
    public PVPFeedbackKillManager PVPFeedbackKillManager;

    /// <summary>
    /// Read only by CheckCameraCollision, which casts downward from 10 units above it.
    /// </summary>
    public GameObject CameraTarget;
    public Vector3 CameraForcedPosition;
    /// <summary>
    /// When set, LateUpdate follows CameraForcedPosition instead of the squad. During a cinematic
    /// it also drives the curved move.
    /// </summary>
    public bool ForceCameraPosition;
    /// <summary>
    /// MoveDuration is in seconds. Any value within 0.001 of zero makes the cinematic move evaluate
    /// MoveCurve at 1 straight away.
    /// </summary>
    public float MoveDuration;
    public AnimationCurve MoveCurve;
    public bool DrawRange;
    /// <summary>
    /// Start point and elapsed time of the cinematic move. InitialiseCameraMovement resets both.
    /// </summary>
    private Vector3 m_cameraInitialPosition;
    private float m_currentMoveTimer;
    public GameObject Victory;
    public GameObject GameOver;
    public GameObject Draw;
    public GameObject Scoring;
    public GameObject Warning;
    public bool ShowUI;

    // Suggestion
    public GameObject TargetMove;

    public Material lineMaterial;
    public Material linePasteBlackMaterial;
    public Material linePasteMaterial;

    public GameObject AnchorTopLeft;
    public GameObject AnchorTopRight;

    #region Variables, Constantes
    // Change for mouse sure here
    public const float LineDistanceMin = 1;

    // Line (Formation)
    private LineNormal m_currentLine;
    public LineNormal CurrentLine
    {
        get
        {
            return m_currentLine;
        }
    }

    public LineNormal DrawingLine;

    /// <summary>
    /// Refilled from m_currentLine on every render by RenderFormationLine, then sampled into
    /// dashes.
    /// </summary>
    readonly LineNormal newLine = new LineNormal();

    // Line estimation
    private LineNormal.LinePointNormal m_lastPos;
    /// <summary>
    /// Cap on the drawn line's point count, checked at the start of each TryToAddPoint call.
    /// </summary>
    public int MaxLinePoints = 500;
    #endregion

    #region Fields
    private SoldiersManager m_squadsManager;
    private InputsManager m_inputsManager;
    private List<TactileWars.Button> m_worldButtons;
    private List<TactileWars.Button> m_screenButton;
    internal List<TactileWars.Button> WorldButtons { get { return m_worldButtons; } }
    internal List<TactileWars.Button> ScreenButtons { get { return m_screenButton; } }

    internal InputsGameplay InputsGameplay { get { return m_inputsGameplay; } }

    // Dessin de la formation
    private VectorLine m_lineFormation;
    private VectorLine m_lineCut;
    private float m_cutTimer = 0;
    private VectorLine m_linePaste;
    private VectorLine m_linePasteBlack;
    private float m_pasteTimer;
    private GameObject m_pasteArrow;
    /// <summary>
    /// RenderFormationLine stops filling once 380 entries (length minus 20) are used.
    /// </summary>
    private readonly Vector3[] points = new Vector3[400];
    private float m_gaugePulseTimer;

    // Camera
    public UnityEngine.Camera CameraUI { get; set; }
    /// <summary>
    /// Native width and height recorded in Initialize. SetResolution divides them by the divider
    /// fields.
    /// </summary>
    private int m_baseXReso;
    private int m_baseYReso;

    /// <summary>
    /// m_camSize is the orthographic size currently applied. Update eases it toward
    /// m_wantedCamSize. It starts at 0, so without SetCamSize the camera grows from 0 toward 40.
    /// </summary>
    float m_camSize;
    float m_wantedCamSize = 40f;
    private int m_cameraLayer;
    /// <summary>
    /// Offset from the followed ground point to the camera, not counting CameraOffset. LateUpdate
    /// adds it back when placing the camera.
    /// </summary>
    private Vector3 m_cameraOffset;
    /// <summary>
    /// Written by SetCameraTarget, SetCameraPosition, TweenCameraPosition and ShowCurrentSquad.
    /// ShowCurrentSquad returns it.
    /// </summary>
    private Vector3 m_cameraTargetPosition;

    private Vector3 velocity;
    /// <summary>
    /// World units per second that a CameraCollider pushes this component's transform along its
    /// NormalDirection.
    /// </summary>
    public float pushFactor = 7.0f;
    #endregion

    #region Public Fields
    /// <summary>
    /// Default (10, 0, -10). It is added to the wanted ground point in LateUpdate and to stored
    /// camera targets.
    /// </summary>
    public Vector3 CameraOffset = new Vector3(1, 0.0f, -1) * 10.0f;

    public float SelectionSize = 10.0f;

    public bool ClassicCamMoveInCinematic { get; set; }
    #endregion

    /// <summary>
    /// Debug keys: Pause breaks into the editor, and Delete and End halve or double Time.timeScale.
    /// Every timer below runs on scaled time.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Pause))
            Debug.Break();

        if (Input.GetKeyDown(KeyCode.Delete))
        {
            UnityEngine.Time.timeScale /= 2.0f;
            UnityEngine.Logger.Log(UnityEngine.Time.timeScale);
        }
        if (Input.GetKeyDown(KeyCode.End))
        {
            UnityEngine.Time.timeScale *= 2.0f;
            UnityEngine.Logger.Log(UnityEngine.Time.timeScale);
        }

        // TIMERS
        m_cutTimer -= UnityEngine.Time.deltaTime;
        // ShowCut sets this timer to 1, so the cut line shows for about one scaled second.
        if (m_cutTimer < 0)
            m_lineCut.active = false;

        m_pasteTimer -= UnityEngine.Time.deltaTime;
        // ShowPaste sets this timer to only 0.02, so the paste lines disappear unless ShowPaste is
        // called again almost every frame.
        if (m_pasteTimer < 0)
        {
            m_linePaste.active = false;
            m_linePasteBlack.active = false;
        }

        // GAME UPDATE
        m_inputsManager.Update();
        m_inputsGameplay.Update();

        // FEEDBACK
        this.FeedbackKillManager.Update();

        // LERP CAMERA
        float delta = Math.Abs(m_wantedCamSize - m_camSize);
        // Closes the fraction deltaTime of the gap each frame. For example, with wanted 40,
        // current 30 and deltaTime 0.02, the step is 0.2 and the size becomes 30.2. The size snaps
        // to the target only when the step would reach it, that is when deltaTime is 1 or more.
        // The camera is updated only while the two sizes differ.
        if (delta > 0.0001f)
        {
            float diff = m_wantedCamSize - m_camSize;
            float movement = Mathf.Abs(diff * Time.deltaTime);
            if (movement < Math.Abs(diff))
            {
                m_camSize += diff * Time.deltaTime;
            }
            else
            {
                m_camSize = m_wantedCamSize;
            }
            SetCameraProjection();
        }


    }

    /// <summary>
    /// Update the position of the camera, especially useful during gameplay
    /// </summary>

    void LateUpdate()
    {
        // Do not update if we are currently shaking it
        if (CameraShake.IsActive)
        {
            return;
        }

        // Do not update if there is no current targeted squad and we are not in a cinematic
        if(m_squadsManager.CurrentSquad == null && ClassicGameplay.Instance.State != ClassicGameplay.GameState.Cinematic)
        {
            return;
        }

        Vector3 wantedPosition = Camera.main.transform.position;
        // The wanted position is kept on the ground plane so the horizontal comparisons below
        // ignore camera height.
        wantedPosition.y = 0; // Necessary

        // We are in classic gameplay
        if (ClassicGameplay.Instance.State != ClassicGameplay.GameState.Cinematic)
        {
            if (ClassicGameplay.Instance.State == ClassicGameplay.GameState.FightEnd)
            {
                return;
            }

            // Compute the real center of the squad
            Vector3 squadCenter = m_squadsManager.CurrentSquad.CenterOfMass;

            // Compute the center of the future position of the squad
            wantedPosition = m_squadsManager.CurrentSquad.ComputeCenterOfDestination();
            // Caps the lead toward the destination at 30 units. For example, with the squad centre
            // at (0,0,0) and the destination at (60,0,0), the camera aims at (30,0,0).
            float distance = Vector3.Distance(squadCenter, wantedPosition);

            // Clamp the movement of the camera
            if (distance > 30.0f)
            {
                Vector3 diff = wantedPosition - squadCenter;
                diff.Normalize();
                wantedPosition = squadCenter + diff * 30.0f;
            }
        }

        //CAMERA FORCED
        if (ForceCameraPosition)
        {
            wantedPosition = CameraForcedPosition;
        }

        //Collision detection
        Vector3 currentPosition = Camera.main.transform.position - m_cameraOffset;
        wantedPosition += CameraOffset;
        Vector3 delta = wantedPosition - currentPosition;
        delta.y = 0;

        float distance2 = delta.magnitude;
        // The cast starts one unit behind currentPosition and runs for distance2. It therefore
        // covers from one unit back to one unit short of the target.
        Ray ray = new Ray(currentPosition - delta.normalized, delta);

        Debug.DrawRay(currentPosition - delta.normalized, delta, Color.black);


        RaycastHit[] hits = Physics.SphereCastAll(ray, 0.2f, distance2, m_cameraLayer);
		

		// GetClosestHit needs a non-empty array, which this check guarantees.
		if (hits.Length > 0)
		{
			//Collision detection - First Circle Check
			RaycastHit hit = GetClosestHit(hits);

			Vector3 collisionPosition = hit.point + hit.normal * 0.2f;
            CameraCollider cameraCollider = hit.transform.GetComponent<CameraCollider>();

			// A CameraCollider facing against the hit normal moves this component's transform by
			// pushFactor per second. wantedPosition keeps its unclamped value.
			if (cameraCollider != null && Vector3.Dot(cameraCollider.NormalDirection, hit.normal) < 0)
			{
				this.transform.position = this.transform.position + pushFactor * cameraCollider.NormalDirection * Time.deltaTime;
			}
			else
			{
				// Slides the target out along the hit normal onto a plane 0.2 in front of the
				// surface. For example, with the surface at x=0, normal (-1,0,0) and target x=3:
				// the collision point is at x=-0.2, the dot product is -3.2, and the target moves
				// to x=-0.2.
				distance2 = Mathf.Abs(Vector3.Dot(hit.normal, wantedPosition - collisionPosition)); //pushBack value
				wantedPosition = wantedPosition + hit.normal * distance2;
				
				//First Raycast to hit unity LOD
				delta = wantedPosition - currentPosition;
				delta.y = 0;
				distance2 = delta.magnitude;
				Vector3 deltaNormal = delta.normalized;
				// A short probe: two units long, starting one unit back along the new direction. A
				// hit pulls the target to 0.2 before the hit point.
				ray = new Ray(currentPosition - deltaNormal, 2*deltaNormal);
				hits = Physics.SphereCastAll(ray, 0.2f, 2, m_cameraLayer);
				if (hits.Length > 0)
				{
					hit = GetClosestHit(hits);
					wantedPosition = hit.point - delta.normalized * 0.2f; 
				}
				
				//Collision detection - Second Circle Check
				delta = wantedPosition - currentPosition;
				delta.y = 0;
				distance2 = delta.magnitude;
				// Rechecks the whole path to the adjusted target and places it 0.2 off the first
				// surface hit.
				ray = new Ray(currentPosition-delta.normalized, delta);
				hits = Physics.SphereCastAll(ray, 0.2f, distance2, m_cameraLayer);
				if (hits.Length > 0)
				{
					hit = GetClosestHit(hits);
					wantedPosition = hit.point + hit.normal * 0.2f;
				}

				//Collision detection - Third Circle Check
				delta = wantedPosition - currentPosition;
				delta.y = 0;
				distance2 = delta.magnitude;
				ray = new Ray(currentPosition-delta.normalized, delta);
				hits = Physics.SphereCastAll(ray, 0.2f, distance2, m_cameraLayer);
				// If the path is still blocked after both adjustments, the camera stays where it
				// is for this frame.
				if (hits.Length > 0)
				{
					wantedPosition = currentPosition;
					delta = Vector3.zero;
					distance2 = 0;
				}
			}
		}
		
        // Normalizing only a non-zero delta keeps the zero vector from the blocked case unchanged.
        if (delta.magnitude > 0)
        {
            delta.Normalize();
        }
        // Moves the fraction deltaTime of the remaining horizontal distance each frame. For
        // example, 10 units at deltaTime 0.02 gives a step of 0.2, an exponential ease-in toward
        // the target.
        float frameMovement = distance2 * UnityEngine.Time.deltaTime * 1.0f;

        // During a cinematic without classic camera moves, the camera moves only along the forced
        // curve.
        if (ClassicGameplay.Instance.State == ClassicGameplay.GameState.Cinematic && ClassicCamMoveInCinematic == false)
        {
            if (!ForceCameraPosition)
            {
                return;
            }
            else
            {
                //calcul de la courbe
                float timeRatio = 1.0f;
                if (Math.Abs(MoveDuration) > 0.001f)
                {
                    // For example, with MoveDuration 2 and 1 second elapsed, the ratio is 0.5 and
                    // MoveCurve(0.5) sets how far along the line the camera is. The timer advances
                    // after evaluation, so the first frame uses 0.
                    timeRatio = Mathf.Clamp(m_currentMoveTimer / MoveDuration, 0.0f, 1.0f);
                }
                // The target adds only m_cameraOffset to CameraForcedPosition, and the camera
                // keeps its current height.
                wantedPosition = CameraForcedPosition + m_cameraOffset;
                Vector3 finalPosition = m_cameraInitialPosition + (wantedPosition - m_cameraInitialPosition) * MoveCurve.Evaluate(timeRatio);
                m_currentMoveTimer += UnityEngine.Time.deltaTime;
                Vector3 savePos = Camera.main.transform.position;
                finalPosition.y = savePos.y;
                Camera.main.transform.position = finalPosition;
            }
        }
        else if (distance2 > frameMovement)
        {
            Camera.main.transform.position = Camera.main.transform.position + frameMovement * delta;
        }
        else
        {
            // Snaps x and z once the remaining distance fits in one step. The target already
            // includes CameraOffset, and the height is kept.
            Camera.main.transform.position = new Vector3(wantedPosition.x + m_cameraOffset.x, Camera.main.transform.position.y, wantedPosition.z + m_cameraOffset.z);
        }
    }

    /// <summary>
    /// To call before a cinematic so the camera can move from classicgameplay position to the wanted
    /// </summary>
    public void InitialiseCameraMovement()
    {
        // Call this before enabling ForceCameraPosition in a cinematic. Otherwise the curve starts
        // from an old position, and the timer may already be past MoveDuration.
        m_cameraInitialPosition = Camera.main.transform.position;
        m_currentMoveTimer = 0;
    }

    /// <summary>
    /// Casts 100 units straight down from 10 above CameraTarget on every layer. Each CameraCollider
    /// hit pushes this transform, so overlapping colliders add their pushes together.
    /// </summary>
    private void CheckCameraCollision()
    {
        //Collision Detection
        RaycastHit[] hits = Physics.RaycastAll(CameraTarget.transform.position + Vector3.up * 10, -Vector3.up, 100.0f);
        foreach (RaycastHit hit in hits)
        {
            CameraCollider cameraCollider = hit.transform.GetComponent<CameraCollider>();
            if (cameraCollider != null)
            {
                this.transform.position = this.transform.position + pushFactor * cameraCollider.NormalDirection * UnityEngine.Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Requires at least one hit, because it reads hits[0]. It scans for the smallest distance
    /// rather than trusting the array order, and on a tie it keeps the earliest entry.
    /// </summary>
    public static RaycastHit GetClosestHit(RaycastHit[] hits)
    {
        float fClosest = float.MaxValue;
        RaycastHit closest = hits[0];
        
        foreach(RaycastHit hit in hits)
        {
            if (hit.distance < fClosest)
            {
                fClosest = hit.distance;
                closest = hit;
            }
        }
        
        return closest;
    }

    #region update
    private void UpdateCameraTarget()
    {
        if (m_squadsManager.CurrentSquad == null)
            return;
        // Weighted 4:1 toward the destination. For example, with the centre at (0,0,0) and the
        // destination at (10,0,0), the target is (40,0,0)/5 = (8,0,0).
        Vector3 target = m_squadsManager.CurrentSquad.ComputeCenterOfDestination() * 4f + m_squadsManager.CurrentSquad.CenterOfMass;
        target /= 5f;

        this.SetCameraTarget(target);
    }
    #endregion

    int m_resoXDivider;
    int m_resoYDivider;
    #region screenManagement
    private void ResetResolution()
    {
        m_resoXDivider = m_resoYDivider = 1;
        this.SetResolution();
    }

    /// <summary>
    /// Uses integer division and full screen. For example, a 1920 base with divider 2 sets a width
    /// of 960.
    /// </summary>
    private void SetResolution()
    {
        Screen.SetResolution(m_baseXReso / m_resoXDivider, m_baseYReso / m_resoYDivider, true);
    }
    #endregion

    /// <summary>
    /// Applies m_camSize to the camera on this GameObject through the legacy camera property, not
    /// to Camera.main.
    /// </summary>
    private void SetCameraProjection()
    {
        dataconfig.levelinfo currentLvl = ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel);
        this.camera.orthographicSize = m_camSize;
    }

    #region Line Drawing
    /// <summary>
    /// Initialize a line when mouse is pressed
    /// </summary>
    public void InitLine()
    {
        // Starts a fresh line at the mouse's ground point. The distance is 0 because the first
        // point has no predecessor.
        m_currentLine.Clear();
        m_lastPos.DistanceFromPrevious = 0;
        m_lastPos.Position = this.ComputeMouseWorld();
        m_currentLine.AddPoint(m_lastPos);
    }

    /// <summary>
    /// Hides formation line
    /// </summary>
    public void HideLine()
    {
        m_lineFormation.active = false;
    }

    /// <summary>
    /// Tries to add a point with a fixed distance
    /// </summary>
    /// <param name="position"></param>
    private void TryToAddPoint(Vector3 position)
    {
        // The cap is checked once per call, before any of that call's points are added.
        if (m_currentLine.PointCount >= this.MaxLinePoints)
        {
            UnityEngine.Logger.Log("Too Many points");
            return;
        }

        float distance = m_lastPos.Distance(ref position);
        if (distance > LineDistanceMin)
        {
            Vector3 dir = position - m_lastPos.Position;
            dir.Normalize();

            Vector3 lastPos = m_lastPos.Position;

            // Adds evenly spaced points with the remainder dropped. m_lastPos ends on the last
            // added point, so the leftover counts in the next call. For example, with the last
            // point at 0 and the input at 3.7, points are added at 1, 2 and 3, and the next call
            // measures from 3.
            int segments = (int)(distance / LineDistanceMin);
            for (int i = 0; i < segments; ++i)
            {
                m_lastPos.DistanceFromPrevious = LineDistanceMin;
                m_lastPos.Position = lastPos + dir * (i + 1) * LineDistanceMin;
                m_currentLine.AddPoint(m_lastPos);
            }
        }
    }

    /// <summary>
    /// Add a point to line formation
    /// </summary>
    /// <param name="position"></param>
    public void AddPointToLine(Vector3 position)
    {
        //prevent drawing if camera hit a surround
        LayerMask imp = 1 << LayerMask.NameToLayer("SurrondNotWalk");

        // The blocking test uses the mouse ray against the "SurrondNotWalk" layer, not the
        // position argument. Any hit within 10000 units drops the point.
        Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit h;

        if (Physics.Raycast(r, out h, 10000, imp.value))
        {
            return;
        }

        // An empty line takes its first point directly, with no spacing test and no cap check.
        if (m_currentLine.PointCount == 0)
        {
            m_lastPos.DistanceFromPrevious = 0;
            m_lastPos.Position = position;
            m_currentLine.AddPoint(m_lastPos);
        }
        else
        {
            this.TryToAddPoint(position);
        }
    }

    /// <summary>
    /// Cleat formation line
    /// </summary>
    public void ResetLine()
    {
        m_currentLine.Clear();
    }
    #endregion

    /// <summary>
    /// Create an opengl imperative material to draw debug lines
    /// </summary>
    private void CreateLineMaterial()
    {
        if (lineMaterial == null)
        {
            // Builds the material from shader source text. HideAndDontSave keeps the material and
            // its shader out of the hierarchy and out of saved scenes.
            lineMaterial = new Material("Shader \"Lines/Colored \" {" +

                                       "Properties { _Color (\"Main Color\", Color) = (1,1,1,0) } SubShader { Pass { " +

                                       "    Lighting Off ZWrite On Cull Off Fog { Mode Off } " +
                                       "    ZTest  LEqual" +
                                       "    Blend Off " +
                                       "    Color [_Color] } } }");
            lineMaterial.hideFlags = HideFlags.HideAndDontSave;
            lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
        }
    }

    public void ShowCut(Vector3 start, Vector3 end)
    {
        m_cutTimer = 1;
        LineNormal line = new LineNormal();
        line.AddPoint(start);
        line.AddPoint(end);

        // After SpreadPoints, pairs (i, i+2) are taken at every third index, which gives dashes.
        // For example, with 10 points, i is 0, 3 and 6, giving the segments 0-2, 3-5 and 6-8.
        line.SpreadPoints(1);

        List<Vector3> points = new List<Vector3>();


        for (int i = 0; i + 2 < line.PointCount - 1; ++i)
        {
            if (i % 3 == 0)
            {
                Vector3 p1 = line.GetPosition(i);
                // Segments are flattened to y=0 before drawing.
                p1.y = 0;
                Vector3 normal1 = line.GetPoint(i).Normal;
                normal1.y = 0;
                normal1.Normalize();

                Vector3 p2 = line.GetPosition(i + 2);
                p2.y = 0;
                Vector3 normal2 = line.GetPoint(i + 2).Normal;
                normal2.y = 0;
                normal2.Normalize();

                points.Add(p1);
                points.Add(p2);
            }
        }

        m_lineCut.active = true;
        Vector3[] arrayPoints = points.ToArray();
        m_lineCut.Resize(arrayPoints);
        m_lineCut.Draw3DFlat(0.3f);
    }


    public void ShowPaste(Vector3 start, Vector3 end)
    {
        start.y = 0;
        end.y = 0;

        // Keeping this timer short means a drag that stops calling ShowPaste hides both lines on
        // the next Update.
        m_pasteTimer = 0.02f;
        m_linePaste.active = true;

        Vector3 dir = end - start;
        dir.Normalize();

        float arrowSize = 8f;
        // Shortens the end by the 8-unit arrow. For example, start (0,0,0) and end (20,0,0) give
        // end 12, a coloured line to 11.5 and a black line to 9.84.
        end = end - (dir * arrowSize);
        Vector3[] points = new Vector3[2] { start, end - (dir * 0.5f) };
        m_linePaste.Resize(points);
        m_linePaste.Draw3DFlat(0.05f);
        m_linePaste.SetColor(DataCenter.Instance.player.color);

        m_linePasteBlack.active = true;
        points = new Vector3[2] { start, end - (2.16f * dir) };
        m_linePasteBlack.Resize(points);
        m_linePasteBlack.Draw3DFlat(0.05f);

        if (m_pasteArrow == null)
        {
            // The arrow is instantiated once and then reused. Its spawn position is overwritten a
            // few lines below.
            m_pasteArrow = UnityEngine.Object.Instantiate(Resources.Load("Feedbacks/PasteArrow"), end + dir * 8 * 0.25f, Quaternion.identity) as GameObject;
            m_pasteArrow.transform.GetChild(0).GetComponent<exSprite>().color = DataCenter.Instance.player.color;
        }
        else
        {
            m_pasteArrow.SetActive(true);
        }
        // Yaw from the direction, minus 90 degrees, converted from radians by 180/π. For example,
        // dir (1,0,0) gives 0 degrees and dir (0,0,1) gives -90 degrees.
        float angle = Mathf.Atan2(dir.x, dir.z) - 90.0f * Mathf.Deg2Rad;
        m_pasteArrow.transform.position = end + new Vector3(0, 0.06f, 0);
        m_pasteArrow.transform.rotation = Quaternion.Euler(0, angle * 57.295780735768f, 0);

        // The formation line is hidden while a paste is shown.
        m_lineFormation.active = false;
    }

    /// <summary>
    /// Runs after this camera renders, so the formation line is rebuilt from the latest points
    /// every frame.
    /// </summary>
    private void OnPostRender()
    {
        RenderFormationLine();
    }
    
    /// <summary>
    /// Call the lines rendering
    /// </summary>
    private void RenderFormationLine()
    {

        // A line with one point or none is not redrawn, and any previous formation line stays as
        // it was.
        if (m_currentLine != null && m_currentLine.PointCount > 1)
        {
            int count = 0;

            newLine.Initialize(m_currentLine);

            // Uses the same dash sampling as ShowCut. For example, 10 points give 6 entries and
            // drawEnd 5, while fewer than 4 points give no entries and drawEnd -1.
            for (int i = 0; i + 2 < newLine.PointCount - 1; ++i)
            {
                if (i % 3 == 0)
                {
                    Vector3 p1 = newLine.GetPosition(i);
                    p1.y = 0;
                    Vector3 normal1 = newLine.GetPoint(i).Normal;
                    normal1.y = 0;
                    normal1.Normalize();

                    Vector3 p2 = newLine.GetPosition(i + 2);
                    p2.y = 0;
                    Vector3 normal2 = newLine.GetPoint(i + 2).Normal;
                    normal2.y = 0;
                    normal2.Normalize();

                    points[count++] = p1;
                    points[count++] = p2;

                    // Stops with at least 20 free entries, so a long line is cut off rather than
                    // written past the array.
                    if (count >= points.Length - 20)
                    {
                        break;
                    }
                }
            }


            m_lineFormation.active = true;
            m_lineFormation.drawStart = 0;
            m_lineFormation.drawEnd = count - 1;

            m_lineFormation.Draw3DFlat(0.3f);
        }
    }

    public Vector3 ComputeWorldPos(Vector3 screenPos)
    {
        // Intersects the view ray with the y=0 ground plane and lifts the result by 0.1.
        Plane plane = new Plane(Vector3.up, 0);
        float hit;
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        if (plane.Raycast(ray, out hit))
        {
            return ray.origin + hit * ray.direction + 0.1f * Vector3.up;
        }
        // A ray that never meets the plane returns the screen position itself.
        return screenPos;
    }

    private Vector3 ComputeMouseWorld()
    {
        return ComputeWorldPos(Input.mousePosition);
    }

    public Vector3 ComputeScreenPosition(Vector3 worldPosition)
    {
        return Camera.main.WorldToScreenPoint(worldPosition);
    }

    private Vector2 ScreenCenter()
    {
        // Integer division: a width of 1365 gives 682.
        return new Vector2(Screen.width / 2, Screen.height / 2);
    }

    public Vector3 ShowCurrentSquad()
    {
        // Averages only x and z of the current squad's units. With no squad, or an empty one, it
        // returns the last stored target.
        if (m_squadsManager.CurrentSquad != null)
        {
            if (m_squadsManager.CurrentSquad.Count > 0)
            {
                m_cameraTargetPosition = Vector3.zero;
                foreach (Unit unit in m_squadsManager.CurrentSquad.Units)
                {
                    m_cameraTargetPosition.x += unit.Position.x;
                    m_cameraTargetPosition.z += unit.Position.z;
                }
                m_cameraTargetPosition /= m_squadsManager.CurrentSquad.Count;
            }
        }
        return m_cameraTargetPosition;
    }

    /// <summary>
    /// Set camera size
    /// </summary>
    /// <param name="size"></param>
    public void SetCamSize(float size)
    {
        // On 4:3 screens the size is raised by 2 and capped at 35. For example, 30 becomes 32 and
        // 40 becomes 35.
        if (GameTools.GetScreenRation() == SCREEN_RATIO.RATIO_4_3)
        {
            size += 2f;
            size = Mathf.Min(size, 35f); 
        }
        // Both values are set equal, so Update's easing branch, the only caller of
        // SetCameraProjection, skips applying this size.
        m_camSize = size;
        m_wantedCamSize = size;
    }

    internal void FadeCamSize(float value)
    {
        if (GameTools.GetScreenRation() == SCREEN_RATIO.RATIO_4_3)
        {
            value += 2f;
            value = Mathf.Min(value, 35f);
        }
        // Only the target changes, so Update eases the current size toward it.
        m_wantedCamSize = value;
    }

    /// <summary>
    /// Set the camera centering target
    /// </summary>
    /// <param name="position"></param>
    public void SetCameraTarget(Vector3 position)
    {
        m_cameraTargetPosition = position;
    }

    /// <summary>
    /// Set camera position without velocity or tweening.
    /// </summary>
    /// <param name="position"></param>
    public void SetCameraPosition(Vector3 position)
    {
        // Shifts the camera in x and z so the ground point under the screen centre becomes
        // position, keeping its height. For example, with the centre at (5,0.1,5) and a target of
        // (10,0,0), x moves by +5 and z by -5.
        m_cameraTargetPosition = position + CameraOffset;

        Vector3 currentScreenCenter = this.ComputeWorldPos(this.ScreenCenter());

        Vector3 delta = position - currentScreenCenter;

        Camera.main.transform.position = new Vector3(Camera.main.transform.position.x + delta.x, Camera.main.transform.position.y, Camera.main.transform.position.z + delta.z);
    }

    /// <summary>
    /// Tween camera position.
    /// </summary>
    /// <param name="position"></param>
    public void TweenCameraPosition(Vector3 position)
    {
        m_cameraTargetPosition = position + CameraOffset;

        Vector3 currentScreenCenter = this.ComputeWorldPos(this.ScreenCenter());

        Vector3 delta = position - currentScreenCenter;

        // Computes the same final position as SetCameraPosition, but reaches it with a 0.5-second
        // TweenPosition.
        Vector3 final_position = new Vector3(Camera.main.transform.position.x + delta.x, Camera.main.transform.position.y, Camera.main.transform.position.z + delta.z);

        TweenPosition.Begin(Camera.main.gameObject, 0.5f, final_position);
    }

    /// <summary>
    /// Simuate a Mouse clic
    /// </summary>
    /// <param name="position"></param>
    public void SimulateClicOnGround(Vector3 position)
    {
        m_inputsGameplay.SimulateClic(position);
    }

    /// <summary>
    /// Instanciate a sprite
    /// </summary>
    /// <param name="prefabName"></param>
    /// <param name="position"></param>
    /// <returns></returns>
    public static GameObject InstanciateSpriteUI(string prefabName, Vector2 position)
    {
        // Spawns at the origin, rotated (30,45,0). The screen placement comes from the
        // ScreenSprite, found on the root first and then in the children.
        GameObject go = UnityEngine.Object.Instantiate(Resources.Load(prefabName), Vector3.zero, Quaternion.Euler(new Vector3(30, 45, 0))) as GameObject;
        ScreenSprite screenSprite = go.GetComponent<ScreenSprite>();
        if (screenSprite == null)
        {
            screenSprite = go.GetComponentInChildren<ScreenSprite>();
        }
        screenSprite.Position = position;
        return go;
    }

    /// <summary>
    /// Instanciate a pooled sprite
    /// </summary>
    /// <param name="prefabName"></param>
    /// <param name="position"></param>
    /// <returns></returns>
    public static GameObject InstanciatePooledSpriteUI(string prefabName, Vector2 position)
    {
        // The pooled version looks for ScreenSprite on the root object only.
        GameObject go = PoolManager.Spawn(prefabName, Vector3.zero, Quaternion.Euler(new Vector3(30, 45, 0)));
        go.GetComponent<ScreenSprite>().Position = position;
        return go;
    }

}
