/*
 * Runs a circular capture zone contested by the controlled player's faction and one enemy faction.
 * Start builds a closed 36-segment ring and two flat Vectrosity lines over it, links the partner
 * point and loads a building animation. Each LogicUpdate sorts the units in the trigger into a
 * capture state, moves m_capturePercent up or down, redraws the ring through UpdateCapturePercent
 * and switches loop sounds on state changes. At 100 percent, Capture hands the point to the
 * capturing faction and either runs Execute or removes the object. EndCapture hides this point and
 * its partner and starts a coroutine that spawns pieces and advances the shared static capture
 * index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Framework;

public class CapturePoint : TriggerBehavior
{
    /// <summary>
    /// Points at the instance the controlled player's faction captured last, and is cleared by any
    /// Disappear call; all instances share it.
    /// </summary>
    public static CapturePoint CurrentPoint;

    public Material Material;

    /// <summary>
    /// Every Start resets this to 0, and SpawnPieces raises it once all its pieces are out.
    /// EndCapture plays the next-phase jingle only while it is still 0.
    /// </summary>
    public static int CurrentPointIndex { get { return s_currentCaptureIndex; } }
    static int s_currentCaptureIndex;
    /// <summary>
    /// Counts started instances so that each ring's VectorLine names get a distinct suffix. Nothing
    /// resets it.
    /// </summary>
    static int s_currentIndex;
	
	/// <summary>
	/// Number of ring segments, and also the scale that turns the percent into a segment index, for
	/// example 0.5 becomes step 18. The path holds 37 points because the last one repeats the first
	/// to close the ring.
	/// </summary>
	const int CircleSize = 36;
    /// <summary>
    /// Owning faction. Start sets it to the enemy id, so a point begins enemy-held, and Capture
    /// replaces it.
    /// </summary>
    private int m_currentTeam = 1;

    /// <summary>
    /// LogicUpdate sets None first, and then every combination of the two presence flags overwrites
    /// it. Nothing makes progress decay, Capturing makes it grow, and Balance (both sides inside)
    /// freezes it.
    /// </summary>
    enum CaptureState
    {
        None,
        Nothing,
        Capturing,
        Balance,
    }
    
    /// <summary>
    /// Start makes the link two-way, and a point must not link to itself. EndCapture also makes the
    /// partner disappear.
    /// </summary>
    public CapturePoint LinkedPoint;

    [Header("圈ID")]
    public int id = 0;

    /// <summary>
    /// Stays false until the controlled player's faction captures the point, and it feeds the
    /// AcceptEnemies override.
    /// </summary>
    bool m_acceptEnnemies;

    /// <summary>
    /// Progress from 0 to 1 toward flipping the owner. Capture resets it to 0.
    /// </summary>
    float m_capturePercent;
    CaptureState m_captureState;
    CaptureState m_lastCaptureState;

    /// <summary>
    /// The attacker line covers segments 0 to step and the current line covers step to 36, so
    /// together they always draw one full ring.
    /// </summary>
    Vectrosity.VectorLine m_lineAttacker;
    Vectrosity.VectorLine m_lineCurrent;

    /// <summary>
    /// Once Disappear sets this, LogicUpdate returns at once and the point stays frozen. Nothing
    /// clears it.
    /// </summary>
    bool m_isDisappeared = false;

    protected override bool AcceptEnemies { get { return m_acceptEnnemies; } }
    /// <summary>
    /// Capture calls Execute itself when the controlled player's faction takes the point.
    /// </summary>
    protected override bool ManualExecute { get { return true; } }

    private void Start()
    {
        // The index is shared, so with several points the last Start to run leaves it at 0.
        s_currentCaptureIndex = 0;
        m_acceptEnnemies = false;
		// The enemy owns the point at first, so IsMyTeamCapture starts false.
		m_currentTeam = BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId();
		Vector3[] circlePath = new Vector3[CircleSize + 1];
		float angleStep = 2*Mathf.PI/CircleSize;
        float angle = 0.0f;
        for (int i = 0; i < CircleSize; i++)
        {
            // The points lie on a circle of radius 15 in the XZ plane, with each step 10 degrees
            // apart.
            float x = Mathf.Cos(angle) * 15f;
            float y = Mathf.Sin(angle) * 15f;
            circlePath[i] = new Vector3(x, 0, y);
            angle += angleStep;
        }
        circlePath[circlePath.Length - 1] = circlePath[0];
        
        // Each line gets its own copy of Material, so recoloring one line changes neither the
        // other line nor the shared asset.
        m_lineCurrent = new Vectrosity.VectorLine("CapturePointCurrent" + s_currentIndex, circlePath, new Material(Material), 1.5f, Vectrosity.LineType.Continuous);
		m_lineCurrent.joins = Vectrosity.Joins.Fill;
		m_lineCurrent.drawStart = 0;
		m_lineCurrent.drawEnd = circlePath.Length - 1;
		// The full ring starts in the enemy color because the enemy owns the point.
		m_lineCurrent.material.color = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
		m_lineCurrent.Draw3DFlat(0.3f);
        
        m_lineAttacker = new Vectrosity.VectorLine("CapturePointAttacker" + s_currentIndex, circlePath, new Material(Material), 1.5f, Vectrosity.LineType.Continuous);
        m_lineAttacker.joins = Vectrosity.Joins.Fill;
        m_lineAttacker.drawStart = 0;
        // drawEnd 0 leaves the attacker line empty until progress is made.
        m_lineAttacker.drawEnd = 0;
        m_lineAttacker.material.color = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        m_lineAttacker.Draw3DFlat(0.3f);

        // Parenting the lines and zeroing their local position centers both rings on the point and
        // lets them move with it.
        m_lineAttacker.vectorObject.transform.parent = gameObject.transform;
        m_lineCurrent.vectorObject.transform.parent = gameObject.transform;

        m_lineAttacker.vectorObject.transform.localPosition = Vector3.zero;
        m_lineCurrent.vectorObject.transform.localPosition = Vector3.zero;

        s_currentIndex++;

        if(LinkedPoint == this)
            Debug.LogError("LinkedPoint error !");

        if (LinkedPoint != null)
        {
            // Writing back into the partner makes the link two-way whichever point starts first.
            LinkedPoint.LinkedPoint = this;
        }
        LoadBuildingAnim();

        // Registers this point's building state under id before the storage request goes out for
        // that id.
        BattleDataCenter.Instance.AddBuildingState(id);
        Messenger.Broadcast<int>("MSG_GET_STATION_STORAGE", id); //获取路障库信息
    }

    protected override void LogicUpdate(float dt)
    {
        if (m_isDisappeared)
            return;
        // The base update runs before m_unitsInTrigger is read below.
        base.LogicUpdate(dt);

        int capturingTeam = m_currentTeam;

        m_captureState = CaptureState.None;

        int unitsInCircleFaction = 0;

        bool isMyFacrtonIn = false;
        bool isEnemyFacrtonIn = false;

        for (int i = 0; i < m_unitsInTrigger.Count; i++)
        {
            Unit u = m_unitsInTrigger[i];

            // Each unit only sets a presence flag, so the head count does not matter: one unit
            // counts the same as ten.
            if(u.Squad.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
            {
                isMyFacrtonIn = true;
            }
            else if(u.Squad.FactionsId == BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId())
            {
                isEnemyFacrtonIn = true;
            }
            else
            {
                // A unit of any third faction is only logged and sets neither flag.
                Debug.LogError("unit factions is error");
            }
        }

        if(isMyFacrtonIn == true)
        {
            if(isEnemyFacrtonIn == true)
            {
                m_captureState = CaptureState.Balance;
            }
            
        }
        // When only the player's side is inside, the state is Nothing if the player already owns
        // the point, so progress decays; otherwise it is Capturing for the player's faction.
        if(isMyFacrtonIn == true && isEnemyFacrtonIn == false)
        {
            if(IsMyTeamCapture() == true)
            {
                m_captureState = CaptureState.Nothing;
            }
            else
            {
                m_captureState = CaptureState.Capturing;
                unitsInCircleFaction = BattleDataCenter.Instance.CtrledPlayerFactionId;
            }
           
        }
        // When only the enemy is inside, the state is Capturing only if the player owns the point;
        // an enemy-held point just decays.
        if (isMyFacrtonIn == false)
        {
            if (isEnemyFacrtonIn == true)
            {
                if(IsMyTeamCapture() == true)
                {
                    m_captureState = CaptureState.Capturing;
                    unitsInCircleFaction = BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId();
                }
                else
                {
                    m_captureState = CaptureState.Nothing;
                }
                
            }
        }
        if(isMyFacrtonIn == false && isEnemyFacrtonIn == false)
        {
            m_captureState = CaptureState.Nothing;
        }

        // Decay runs only while progress is above zero. It takes 3 seconds from full in the
        // tutorial level and 5 seconds elsewhere, so 0.5 with dt 0.1 drops to 0.48. At 0.01 or
        // below it snaps to 0 and both loops stop.
        if(m_captureState == CaptureState.Nothing && System.Math.Abs(m_capturePercent) > 1e-07f)
        {
            if ((GlobalsVariables.strCurLevelName == "scene_tuto_micro"))
            {
                m_capturePercent -= dt / 3;
            }
            else
            {
                m_capturePercent -= dt / 5;
            }

            if(m_capturePercent <= 0.01f)
            {
                m_capturePercent = 0;
                AudioController.Stop("Gui_CaptureCamp_Lp");
                AudioController.Stop("Gui_CaptureCamp_Reverse_Lp");
            }

            UpdateCapturePercent();
        }

        if(m_captureState == CaptureState.Capturing)
        {
            if ((GlobalsVariables.strCurLevelName == "scene_tuto_micro"))
            {
                m_capturePercent += dt / 3;
            }
            else
            {
                m_capturePercent += dt / 5;
            }

            // Capture resets the percent to 0 before the redraw below, so the ring shows full
            // ownership right after a flip.
            if(m_capturePercent >= 1)
			{
				Capture(unitsInCircleFaction);
			}
			UpdateCapturePercent();
        }

        // Sounds are switched only when the state changes, not on every update. Which loop plays
        // depends on whether the player owns the point and whether progress is above zero.
        if(m_lastCaptureState != m_captureState)
        {
            if (m_captureState == CaptureState.None)
            {
                AudioController.Stop("Gui_CaptureCamp_Lp");
                AudioController.Stop("Gui_CaptureCamp_Reverse_Lp");
            }
            if(m_captureState == CaptureState.Nothing)
            {
                if (IsMyTeamCapture() == true)
                {
                    if (m_capturePercent > 0)
                        AudioController.Play("Gui_CaptureCamp_Lp");
                    else
                        AudioController.Stop("Gui_CaptureCamp_Lp");
                    AudioController.Stop("Gui_CaptureCamp_Reverse_Lp");
                }
                else
                {
                    AudioController.Stop("Gui_CaptureCamp_Lp");
                    if (m_capturePercent > 0)
                        AudioController.Play("Gui_CaptureCamp_Reverse_Lp");
                    else
                        AudioController.Stop("Gui_CaptureCamp_Reverse_Lp");
                }
            }
            if(m_captureState == CaptureState.Capturing)
            {
                if (IsMyTeamCapture() == true)
                {
                    if (m_capturePercent > 0)
                        AudioController.Play("Gui_CaptureCamp_Reverse_Lp");
                    AudioController.Stop("Gui_CaptureCamp_Lp");
                }
                else
                {
                    AudioController.Stop("Gui_CaptureCamp_Reverse_Lp");
                    if (m_capturePercent > 0)
                        AudioController.Play("Gui_CaptureCamp_Lp");
                }

            }
            if(m_captureState == CaptureState.Balance)
            {
                AudioController.Stop("Gui_CaptureCamp_Lp");
                AudioController.Stop("Gui_CaptureCamp_Reverse_Lp");
            }

        }
        m_lastCaptureState = m_captureState;

    }

    void Capture(int capturingTeam)
    {
		// Only a capture by the player's side plays the defense music, becomes CurrentPoint and
		// starts accepting enemies.
		if(capturingTeam == BattleDataCenter.Instance.CtrledPlayerFactionId)
		{
            MusicsManager.Instance.PlaySecondaryMusic();
            AudioController.Play("Mus_Jingle_CampDefense");

            CurrentPoint = this;

			m_acceptEnnemies = true;
		}
        m_capturePercent = 0;
        m_captureState = CaptureState.Nothing;
        m_currentTeam = capturingTeam;

		Color currentColor = new Color();
        Color attackerColor = new Color();
		// m_currentTeam now equals capturingTeam, so the owner line takes the capturer's color and
		// the attacker line takes the other side's color for the next contest.
		if(m_currentTeam == BattleDataCenter.Instance.CtrledPlayerFactionId)
		{
			currentColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
			attackerColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
		}
		else
		{
            attackerColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
			currentColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
		}

        // The line is set to white first, so the color animation fades from white to the owner
        // color over 0.2 seconds.
        m_lineCurrent.material.color = new Color(1,1,1,1);
        Animable.AddAnimation(m_lineCurrent.vectorObject, new AnimationLerpColor(currentColor, .2f));

        m_lineAttacker.material.color = attackerColor;
        
        //步道中心点贴图变色
        GameObject base_build = transform.GetChild(0).gameObject;
        // The first child is the base marker, and its tint follows the new owner the same way as
        // the ring.
        if (capturingTeam == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            base_build.renderer.material.color = new Color(1, 1, 1, 1);
            Animable.AddAnimation(base_build, new AnimationLerpColor(BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId), .2f));
            Execute();
        }
        else
        {
			// An enemy capture outside the tutorial level tints the marker, moves the camera here,
			// destroys this object and broadcasts the failure with this point's id.
			if(Application.loadedLevelName != "scene_tuto_micro")
			{
				base_build.renderer.material.color = new Color(1,1,1,1);
				Animable.AddAnimation(base_build, new AnimationLerpColor(BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId), .2f));
				UI.Instance.CameraForcedPosition = transform.position; //摄像机跳转位置

				Destroy(gameObject); //删除capturehub

				Messenger.Broadcast<int>("MSG_CIRCLE_OCCUPIED_FAILD", id); //敌方夺点失败
			}
        }
    }
    void FailCapture()
    {
        //define it if you have to do something
    }

    void UpdateCapturePercent()
    {
        // The cast truncates the value. For example, 0.25 gives step 9, so segments 0 to 9 take
        // the attacker color and 9 to 36 keep the owner color.
        int step = (int)(m_capturePercent * CircleSize);
        m_lineCurrent.drawStart = step;
        m_lineCurrent.drawEnd = CircleSize;
        m_lineCurrent.Draw3DFlat(0.3f);
        m_lineAttacker.drawStart = 0;
        m_lineAttacker.drawEnd = step;
        m_lineAttacker.Draw3DFlat(0.3f);
    }

    public void ForceCapture()
    {
		// Paints both lines in the color picked by ColorSelector. The percent and the owner stay
		// unchanged.
		m_lineCurrent.material.color = ColorTool.GetColorFromIndex(ColorSelector.SelectedColorIndex); 

		m_lineAttacker.material.color = ColorTool.GetColorFromIndex(ColorSelector.SelectedColorIndex);
    }

    public void EndCapture()
    {
        // Clearing progress redraws the ring fully in the owner color before it fades.
        m_capturePercent = 0;
        UpdateCapturePercent();
		
		Disappear();
		if(LinkedPoint != null)
		{
			LinkedPoint.Disappear();	
		}
		// The jingle plays only before any SpawnPieces run has finished since the last Start reset
		// the index.
		if(s_currentCaptureIndex == 0)
		{
			AudioController.Play("Mus_Jingle_NextPhase");
		}
        MusicsManager.Instance.PlayNormalMusic(string.Empty, false);

        BattleDataCenter.Instance.SetBuildingDataState(id, false);
        Messenger.Broadcast<int>("MSG_CIRCLE_OCCUPIED", id);
        playPillageAnim();
       
        // The animation state is set to false now, and SpawnPieces sets it again once the pieces
        // are done.
        BattleDataCenter.Instance.SetBuildingAnimationState(id, false);
    }
	
	private void playPillageAnim()
	{
		StartCoroutine(SpawnPieces());
	}
	
    public void Disappear()
    {
        // Fades the current line to transparent over 0.8 seconds and grows it to 1.3 times its
        // size along the added curve keys. CurrentPoint is cleared no matter which point it held.
        m_isDisappeared = true;


        AudioController.Stop("Gui_CaptureCamp_Reverse_Lp");
        AudioController.Stop("Gui_CaptureCamp_Lp");
        Animable.AddAnimation(m_lineCurrent.vectorObject, new AnimationLerpColor(new Color(1, 1, 1, 0), .8f));
        TweenScale tween = TweenScale.Begin(m_lineCurrent.vectorObject, .8f, m_lineCurrent.vectorObject.transform.localScale * 1.3f);
        tween.animationCurve.AddKey(.3f, .5f);
        tween.animationCurve.AddKey(.8f, .9f);

        
        CurrentPoint = null;
    }

	private IEnumerator SpawnPieces()
	{
		// Waits half a second, then spawns 6 pieces 0.1 seconds apart. While gameplay is paused,
		// the coin loop is stopped and the pause is checked every 0.1 seconds.
		yield return new WaitForSeconds (0.5f);
		
		int nbPieces = 6;

	    Debug.Log("Pieces : " + nbPieces);
		if(nbPieces > 0)
		{
            AudioController.Play("Gui_Pickup_GoldCoins_Apparition_Lp");
		}
        for (int i = 0; i < nbPieces; ++i)
        {
            // Pause while the game is pause
            while (ClassicGameplay.Instance.GameplayPaused)
            {
                AudioController.Stop("Gui_Pickup_GoldCoins_Apparition_Lp");
                yield return new WaitForSeconds(0.1f);
                AudioController.Play("Gui_Pickup_GoldCoins_Apparition_Lp");
            }

            GameplayObjectFactory.SpawnPieces(gameObject.transform.position, true, null, "Spawn", false);
            yield return new WaitForSeconds(0.1f);
        }

		// The shared index goes up only after every piece has spawned.
		s_currentCaptureIndex++;

        yield return new WaitForSeconds(0.1f);
		
        AudioController.Stop("Gui_Pickup_GoldCoins_Apparition_Lp"); 
		BattleDataCenter.Instance.SetBuildingAnimationState(id, false);
	}

    public void SetColorCurrentLine(Color color)
    {
        // Sets the color on the renderer's material, not on the line's own material reference.
        m_lineCurrent.vectorObject.renderer.material.color = color;
    }

    MovieClipBehaviour _buildingAnim = null;
    private void LoadBuildingAnim()
    {
        // Id 1 loads the center animation and every other id loads the storage animation.
        string path = string.Empty;
        switch (id)
        {
            case 1:
                path = "Swf/Battle/BattleCenter/BattleCenter";
                break;
            default:
                path = "Swf/Battle/BattleStorage/BattleStorage";
                break;
        }
        GameObject res = (GameObject)Resources.Load(path);
        // The animation is added as a sibling under this point's parent, at the same local
        // position.
        GameObject anim = NGUITools.AddChild(this.transform.parent.gameObject, res);
        anim.transform.localPosition = transform.localPosition;

        if (id == 1)
        {
            AnimationControllerMgr.Instance().GameObjectBaseCamp = anim;
        }

        _buildingAnim = anim.GetComponentInChildren<MovieClipBehaviour>();

        _buildingStatus = "idle";
        _buildingAnim.movieClip.gotoAndPlay(_buildingStatus);
        // On each frame the listener plays the _buildingStatus label again if the clip has left
        // it. Once the status is "hide" and the last frame is reached, the listener removes itself
        // and destroys the animation.
        _buildingAnim.movieClip.addEventListener(pumpkin.events.CEvent.ENTER_FRAME, delegate(pumpkin.events.CEvent e)
        {
            if (_buildingStatus == "hide" 
                && _buildingAnim.movieClip.currentFrame == _buildingAnim.movieClip.totalFrames)
            {
                _buildingAnim.movieClip.removeAllEventListeners(e.type);
                Destroy(anim);
                _buildingAnim = null;
                return;
            }

            if (_buildingAnim.movieClip.currentLabel != _buildingStatus)
            {
                _buildingAnim.movieClip.gotoAndPlay(_buildingStatus);
            }
        });

        // The animation object stays inactive after loading.
        anim.SetActive(false);
    }

    string _buildingStatus;
    private void PlayBuildingAnim()
    {
        if (_buildingAnim != null)
        {
            // Setting "hide" makes the frame listener switch to that label and then destroy the
            // animation at its last frame.
            _buildingStatus = "hide";
        }        
    }
	
	public bool IsMyTeamCapture()
	{
		// True when the owning faction is the controlled player's faction.
		return (m_currentTeam == BattleDataCenter.Instance.CtrledPlayerFactionId);
	}	

}
