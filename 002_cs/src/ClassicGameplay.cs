/*
 * Runs the gameplay session for one level as a scene singleton. Awake reads the current level's
 * config to set up an optional countdown timer and the combo medal amounts, and then sets the
 * state to FightPrepare. Squad kills go to SquadKilledToCombo, which chains kills made within
 * TimeToCombo seconds, shows numbered combo popups and spawns medals. Gameplay, tutorial and
 * player pauses all share one counter, and Time.timeScale stays at 0 while that counter is above
 * zero. The class also runs the end-of-fight fireworks and fades out the HUD when the login scene
 * loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClassicGameplay : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; IsGamePlaying returns false while it is null.
	/// </summary>
	public static ClassicGameplay Instance;
	
	public enum GameState
	{
		FightPrepare = 0,
		Playing,
		FightEnd,
		Cinematic,
		BeforeMapHint,
		Unselected,
		Battle,
		Ready,
		Paused,
		Prepare,
	};
	public GameState State
	{
		get
		{
			return m_state;
		}
		set
		{
			m_state = value;
		}
	}

	/// <summary>
	/// Longest gap in seconds between two kills that still chain, and also the value every shown
	/// combo popup's RemoveTimer is set to.
	/// </summary>
	public float TimeToCombo;
	private GameState m_state;
	public GameObject FadeFireworks;

	private FireWorksManager m_fireWorksManager;
	public GameObject OverlayCamera;
	public TimeProgress LevelTime;

	void OnDestroy()
	{
		DestroyLevelTime();
		Instance = null;
	}

	public static bool IsGamePlaying
	{
		get
		{
			return (Instance != null && Instance.State == GameState.Playing);
		}
	}
	
	int m_maxComboMedals;
	int m_firstComboMedals;
	int m_medalComboStep;
	
	public bool FirstMoveDone;

	void Awake()
	{
		// Ten slots: the chain is incremented before it is used, so slot 0 stays empty and only
		// chains 1 to 9 get a popup.
		m_currentCombo = new GameObject[10];
		Instance = this;

		var levelInfo = ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel);
		// Enum.Parse throws if the level's CountDownType text names no member; the timer is
		// created only in LevelTime mode.
		var timerType = (SceneSwitch.CountDownTypeEnum)Enum.Parse(typeof (SceneSwitch.CountDownTypeEnum), levelInfo.CountDownType);

		if (timerType == SceneSwitch.CountDownTypeEnum.LevelTime)
			InitLevelTime();

		InitMedalsConfig();
		State = GameState.FightPrepare;
		FirstMoveDone = false;
		medalsParent = GameObject.Find("MedalsParent");
		
		PreloadPrefabs();
	}
	
	private void PreloadPrefabs()
	{
		GameObjectExtension.PreloadPrefab("Mercenaries/MercenaryDeathBeam");
		GameObjectExtension.PreloadPrefab("Mercenaries/MercenaryBirthBeam");
	}
	
	void Update()
	{
		if (m_fireWorksManager != null)
		{
			m_fireWorksManager.Update();
		}
	}
	
	public void CreateFireWork()
	{
		// Must run before PlayFireworks or StopFireworks, because both use the manager without a
		// null check; Update only ticks it once it exists.
		m_fireWorksManager = new FireWorksManager();
		m_fireWorksManager.Initialize();
	}
	
	public void PlayFireworks()
	{
		SetEndFade();
	    m_fireWorksManager.Play();
	}
	
	public void SetEndFade()
	{
		FadeFireworks.SetActive(true);
		// Starts as a fully transparent dark grey and fades to 0.6 alpha over 0.2 seconds.
		FadeFireworks.renderer.material.color = new Color(0.2f, 0.2f, 0.2f, 0f);
		TweenAlpha.Begin(FadeFireworks, 0.2f, 0.6f);
	}

	public void StopFireworks()
	{
		m_fireWorksManager.Stop();
	}

	//Medals
	private void InitMedalsConfig()
	{
		var levelInfo = ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel);
		m_maxComboMedals = levelInfo.medalMaxNum; 
		m_firstComboMedals = levelInfo.medalComboInitial; 
		m_medalComboStep = levelInfo.medalComboStep;
	}

	//Combo
	private GameObject[] m_currentCombo;
	private float m_lastKilledSquadTime;
	private GameObject medalsParent;

	public int CurrentComboChain()
	{
		return m_currentChain;
	}

	public void SquadKilledToCombo(Vector3 leaderPosition)
	{
		// A kill within TimeToCombo seconds of the previous one extends the chain, and a slower
		// kill resets it to 0, so it is the second quick kill that makes chain 1. With TimeToCombo
		// 3 and kills at 10, 12 and 14 seconds, the chain goes 0, 1, 2. The kill time is recorded
		// in both cases.
		if (UnityEngine.Time.time - m_lastKilledSquadTime <= TimeToCombo)
		{
			Messenger.Broadcast("MSG_BATTLE_KILL_COMMBO");

			// Projects the offset leader position to viewport space, and then back through the UI
			// camera at depth 0, to place the popup in the UI.
			Vector3 position = UnityEngine.Camera.main.WorldToViewportPoint(leaderPosition + new Vector3(6, 0, 6));
			position.z = 0;
			position = UI.Instance.CameraUI.ViewportToWorldPoint(position);

			m_currentChain++;

			// Max Combo Count
			var lastCombo = BattleDataCenter.Instance.m_maxComboCount;
			
			if (m_currentChain >= lastCombo)
			{
				BattleDataCenter.Instance.m_maxComboCount = m_currentChain;
			}
			
			// Audio
			if (m_currentChain >= 3)
			{
				AudioController.Play("Mus_Jingle_MegaCombo");
			}
			
			// Chains of 10 or more get no popup but still earn medals.
			if (m_currentChain < m_currentCombo.Length)
			{
				m_currentCombo[m_currentChain] = Instantiate(Resources.Load("Feedbacks/LeadCombo")) as GameObject;

				m_currentCombo[m_currentChain].transform.parent = medalsParent.transform;
				m_currentCombo[m_currentChain].transform.position = position;
				m_currentCombo[m_currentChain].transform.localScale = Vector2.one;

				var oldPos = m_currentCombo[m_currentChain].transform.localPosition;
				var translate = TweenPosition.Begin(m_currentCombo[m_currentChain], 1.5f, oldPos);

				translate.from = oldPos;
				translate.to = oldPos + new Vector3(0, 1);
				translate.enabled = true;

				translate.animationCurve.RemoveKey(0);
				translate.animationCurve.RemoveKey(0);
				translate.animationCurve.AddKey(0.0f, 0.0f);
				translate.animationCurve.AddKey(0.5f, 120.0f);
				translate.animationCurve.AddKey(1.0f, 175.0f);
				translate.animationCurve.AddKey(1.5f, 205.0f);

				translate.ignoreTimeScale = false;

                var tweenAlpha = TweenAlpha.Begin(m_currentCombo[m_currentChain], 1f, 0);

				tweenAlpha.from = 0;
				tweenAlpha.to = 1;
				tweenAlpha.enabled = true;

				tweenAlpha.animationCurve.RemoveKey(0);
				tweenAlpha.animationCurve.RemoveKey(0);
				tweenAlpha.animationCurve.AddKey(0.0f, 1);
				tweenAlpha.animationCurve.AddKey(0.2f, 1);
				tweenAlpha.animationCurve.AddKey(0.4f, 1);
				tweenAlpha.animationCurve.AddKey(1.0f, 0);
				tweenAlpha.ignoreTimeScale = false;

				GameObject number = m_currentCombo[m_currentChain].transform.FindChild("LeadComboNumber").gameObject;
				number.GetComponentInChildren<UISprite>().spriteName = "Combo_Number_" + m_currentChain;
				number.transform.localPosition = new Vector3(20f, 0f, 0f);

				// Resets the RemoveTimer of every popup in the current chain to TimeToCombo, not
				// only the new one.
				for (int i = 1; i <= m_currentChain; ++i)
				{
					m_currentCombo[i].GetComponent<RemoveTimer>().Timer = TimeToCombo;
				}
			}
			
			// Medals rise by one step per chain link and are capped. For example, with initial 2,
			// step 1 and max 4, chains 1, 2, 3 and 4 give 2, 3, 4 and 4.
			int medalCount = m_firstComboMedals;
			medalCount += (m_currentChain - 1) * m_medalComboStep;

			if (medalCount > m_maxComboMedals)
			{
				medalCount = m_maxComboMedals;
			}

			for (int i = 0; i < medalCount; ++i)
			{
				GameplayObjectFactory.SpawnMedal(leaderPosition, medalsParent);
			}
		}
		else
		{
			m_currentChain = 0;
		}

		m_lastKilledSquadTime = UnityEngine.Time.time;
	}

	void InitLevelTime()
	{
		var levelInfo = ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel);

		// The timer is created only for a positive time value, with timeValue for both amounts and
		// OnLeveltTimeOver as its callback; StartLevelTime is what calls Start on it.
		if (levelInfo != null)
		    if (levelInfo.timeValue > 0)
		    {
		        LevelTime = TimeProgress.Create(levelInfo.timeValue, levelInfo.timeValue, OnLeveltTimeOver);
		        Logger.Log("leveltime create/" + LevelTime);
            }
	}

	public void DestroyLevelTime()
	{
		TimeProgress.Destroy(ref LevelTime);
	}

	public void StartLevelTime()
	{
		if (LevelTime != null)
		{
			Messenger.Broadcast("MSG_LEVELTIME_START_TICK");
			LevelTime.Start();
		}
	}

	void OnLeveltTimeOver()
	{
		Messenger.Broadcast("MSG_FIGHT_END");
	}

	public void LoadLoginScene()
	{
		GameObject handTuto = GameObject.Find("HandTutoUI");
		handTuto.GetComponentInChildren<SpriteAnimable>().PlayAnimation("Hide");
		Utility.LoadLevelAdditive("Login");
		
		StartCoroutine(LoginScene_Coroutine());
	}
	
	IEnumerator LoginScene_Coroutine()
	{
		yield return new WaitForSeconds(0.2f); // Wait for the first Gui to disappear
		
		foreach(var sprite in UI.Instance.AnchorTopLeft.GetComponentsInChildren<UISprite>())
		{
			TweenAlpha.Begin(sprite.gameObject, 0.3f, 0f);
		}
		
		foreach(var sprite in UI.Instance.AnchorTopRight.GetComponentsInChildren<UISprite>())
		{
			TweenAlpha.Begin(sprite.gameObject, 0.3f, 0f);
		}
		
		yield return new WaitForSeconds(0.3f); // Wait for the second GUI to disappear
		
		StartCoroutine(ClearUIFeedback(UI.Instance.Victory));
	}
	
	IEnumerator ClearUIFeedback(GameObject feedback)
	{
		// Hides the top anchors at once, then after 3 seconds fades the feedback and all its child
		// sprites over 0.5 seconds and deactivates it. These waits run on scaled time.
		UI.Instance.AnchorTopLeft.SetActive(false);
		UI.Instance.AnchorTopRight.SetActive(false);
		
		yield return new WaitForSeconds(3f); // Wait for the UI to do it's influence on player state
		
		TweenAlpha.Begin(feedback, 0.5f, 0f);

		foreach(var sprite in feedback.GetComponentsInChildren<UISprite>())
		{
			TweenAlpha.Begin(sprite.gameObject, 0.5f, 0f);
		}
		
		yield return new WaitForSeconds(0.5f);
		
		feedback.SetActive(false);
	}

	bool m_gameplayPaused = false;
	public bool GameplayPaused
	{
		get
		{
			return m_gameplayPaused;
		}
		set
		{
			// Medals are hidden while paused. Each pause adds 1 to m_pauseIndex and freezes time
			// after a 0.1-second delay. Each unpause subtracts 1, never going below 0, and time
			// runs again only when the count reaches 0. So a tutorial pause plus a player pause
			// need two unpauses before time restarts.
			medalsParent.SetActive(!value);
			if (value)
			{
				AudioController.PauseCategory("barks", 0f);
				AudioController.PauseCategory("fight", 0f);
				AudioController.PauseCategory("foleys", 0f);
				AudioController.PauseCategory("jingles", 0f);
				AudioController.PauseSound("Gui_CaptureCamp_Lp", 0f);
				AudioController.PauseSound("Gui_CaptureCamp_Reverse_Lp", 0f);

				if (m_PlayerAskedPause)
				{
					AudioController.PauseCategory("misc", 0f);
				}
				
				m_pauseIndex++;
				StartCoroutine(StopTimeWithDelay(0.1f));
				m_gameplayPaused = true;
			}
			else
			{
				AudioController.UnpauseCategory("barks", 0f);
				AudioController.UnpauseCategory("fight", 0f);
				AudioController.UnpauseCategory("foleys", 0f);
				AudioController.UnpauseCategory("jingles", 0f);
				AudioController.UnpauseCategory("misc", 0f);
				AudioController.UnpauseSound("Gui_CaptureCamp_Lp", 0f);
				AudioController.UnpauseSound("Gui_CaptureCamp_Reverse_Lp", 0f);

				m_gameplayPaused = false;
				m_PlayerAskedPause = false;
				m_pauseIndex--;
				if (m_pauseIndex < 0)
				{
					m_pauseIndex = 0;
				}
				SetTimeScale(m_pauseIndex);
			}
		}
	}
	
		
	void SetTimeScale(int pauseIndex)
	{
		if (pauseIndex > 0)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1f;
		}
	}


	bool m_tutoPause = false;
	public bool TutoPause
	{
		get
		{
			return m_tutoPause;
		}
		set
		{
			// Tutorial and player pauses both go through GameplayPaused, so they share the same
			// pause counter.
			GameplayPaused = value;
			m_tutoPause = value;
		}
	}
	
	
	public float TimeWhenPauseStarts;
	IEnumerator StopTimeWithDelay( float delay = 0.1f )
	{
		// Records the real time at which the freeze will take effect, delay seconds from now.
		TimeWhenPauseStarts = Time.realtimeSinceStartup + delay;
		yield return new WaitForSeconds(delay);
		SetTimeScale(m_pauseIndex);
	}
	
	public bool PlayerAskedPause
	{
		get
		{
			return m_PlayerAskedPause;
		}
		set
		{
			GameplayPaused = value;
			m_PlayerAskedPause = value;
		}
	}

	/// <summary>
	/// Number of pauses still in effect; SetTimeScale sets time to 0 whenever it is above zero.
	/// </summary>
	int m_pauseIndex = 0;
	bool m_PlayerAskedPause;
	
	/// <summary>
	/// Length of the current kill chain; 0 means no combo is active.
	/// </summary>
	int m_currentChain;
}
