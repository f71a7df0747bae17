using UnityEngine;

/// <summary>
/// A card dropped during a match that drifts, then blinks, and unlocks a collection part if tapped
/// before it disappears.
/// </summary>
public class InGameCollectionCard : MonoBehaviour
{
	public static int			MedalCount;
	public CollectionRarity 	Rarity;//rarity
	public int					TileIndex; //if this card is still on tile, the index in MatchBatteGameplay tile list
	public float				TimeAlive 	= 1.75f;
	public float				Delay 		= 0.5f;
	public UISprite				CardSprite;
	public UISprite				Shadow;
	public GameObject			SparkleRoot;
	public GameObject			Sparkle;
	public int					SparkleCount;
	public Vector2				SparkleMoveRange;

	private bool 				Clicked = false;
	private float				m_timeCreation;
	private UISprite[] 			m_sprites;
	private Vector3?			m_worldPosition; // Position in world coordinates
	private Vector3 			m_speedOffset;
	private Vector3 			m_speed;
	private CollectionRarity    m_rarity;//private for calculation

	public void Start()
	{	
		float 	angle = Random.Range(0, 2*Mathf.PI);
		// Speed is 0.5 to 1.25 units per second: Random.Range on ints gives 20..49, times 0.025.
		float 	speed = Random.Range(20, 50) * 0.025f;
		// Starting at minus Delay makes the card unclickable and its timers lag by Delay seconds
		// after spawn.
		m_timeCreation 	= -Delay;
		m_sprites = GetComponentsInChildren<UISprite>();

		// Rarity is copied once here, so changing Rarity later does not change the sprite or the
		// rarity passed to UnlockNewCollectionPart.
		m_rarity = Rarity;

		m_speed = new Vector3(Mathf.Cos(angle) * speed, Mathf.Sin(angle) * speed, 0);
		if(this.m_rarity == CollectionRarity.Silver)
		{
			this.CardSprite.spriteName = "Card_silver";
		}
		if (this.m_rarity == CollectionRarity.Gold)
		{
			this.CardSprite.spriteName = "Card_gold";
		}
		if(this.m_rarity == CollectionRarity.Platinium)
		{
			this.CardSprite.spriteName = "Card_platinium";
		}
	}
	
	private void LateUpdate()
	{
		// Compute offset
		if(m_worldPosition != null)
		{
			// Keep screen position
			Vector3 screenPos = Camera.main.WorldToScreenPoint(m_worldPosition.Value);
			screenPos.z = 0;
			// Converts the anchored world point from the game camera to the UI camera each frame,
			// so the card follows the board if the game camera moves.
			transform.position = UI.Instance.CameraUI.ScreenToWorldPoint(screenPos) + m_speedOffset;
		}
	}

	private void Update()
	{
		if(ClassicGameplay.Instance.GameplayPaused) return;
		if(Clicked) return;

		// Base offset on first frame
		if(m_worldPosition == null)
		{
			Vector3 screenPos = UI.Instance.CameraUI.WorldToScreenPoint(transform.position);
			screenPos.z = 0;
			m_worldPosition = Camera.main.ScreenToWorldPoint(screenPos);
		}

		// Checked after capturing the anchor, so a clicked (disabled) card still gets a world
		// position for LateUpdate.
		if(!enabled) return;
		// Fade in/outTime
		m_timeCreation += Time.deltaTime;
		Color c = CardSprite.color; // Store current card alpha
		if(m_timeCreation > TimeAlive + 2.0f) // Time to disappear
		{
			// Past TimeAlive + 2 the blink doubles in speed; with the default 1.75 that is after
			// 3.75 s.
			float alpha = Mathf.Cos((m_timeCreation-TimeAlive) * Mathf.PI * 10.0f);
			foreach(UISprite s in m_sprites) s.color = new Color(s.color.r, s.color.g, s.color.b, alpha);
			CardSprite.color = new Color(c.r, c.g, c.b, alpha); // Set color while keeping alpha
		}
		else if (m_timeCreation > TimeAlive)
		{
			// Cosine alpha makes a blink period of 0.4 s; negative values read as transparent.
			float alpha = Mathf.Cos((m_timeCreation-TimeAlive) * Mathf.PI * 5.0f);
			foreach(UISprite s in m_sprites) s.color = new Color(s.color.r, s.color.g, s.color.b, alpha);
			CardSprite.color = new Color(c.r, c.g, c.b, alpha); // Set color while keeping alpha
		}

		// Destroy when finished flashing
		if(m_timeCreation > TimeAlive + 3.0f) // Time to disappear
		{
			// With the default TimeAlive 1.75 the card is destroyed 4.75 s after its timer reaches
			// zero.
			DestroyMedal();
			return;
		}
		// Stay stationary once the initial movement is over
		if(m_timeCreation > 0.6f)
		{
			// Base offset on first frame
			if(m_worldPosition == null)
			{
				Vector3 screenPos = UI.Instance.CameraUI.WorldToScreenPoint(transform.position);
				screenPos.z = 0;
				m_worldPosition = Camera.main.ScreenToWorldPoint(screenPos);
			}
			return; // Stationary, but is flashing
		}

		// Offset image by left, right, top and bottom
		if(transform.localPosition.x - 50 < -Screen.width)
			m_speed = new Vector3(1.25f, m_speed.y, 0);
		else if(transform.localPosition.x + 50 > Screen.width)
			m_speed = new Vector3(-1.25f, m_speed.y, 0);
		
		if(transform.localPosition.y - 50 < -Screen.height)
			m_speed = new Vector3(m_speed.x, 1.25f, 0);
		else if(transform.localPosition.y + 50 > Screen.height)
			m_speed = new Vector3(m_speed.x, -1.25f, 0);

		// We want to move the reference, not the image itself
		m_speedOffset = m_speedOffset + m_speed * Time.deltaTime; // Accumulate speed
		
		// Moves the card and the offset by the same step; LateUpdate then rebuilds the position
		// from the anchor plus this offset.
		transform.position += m_speed * Time.deltaTime;
		// Speed decays by a factor of (1 - 5·dt) per frame, so drift stops quickly; at 60 fps
		// about 8% per frame.
		m_speed = m_speed - m_speed * Time.deltaTime * 5;
	}

	void ClickMedal()
	{
		// Do not click yet
		if(!enabled || ClassicGameplay.Instance.GameplayPaused) return;
		// Still inside the initial Delay; taps are ignored until the timer reaches zero.
		if(m_timeCreation < 0.0f) return;

		foreach(UISprite s in m_sprites) s.color = new Color(s.color.r, s.color.g, s.color.b, 1.0f);

		TweenAlpha.Begin(Shadow.gameObject, 0.1f, 0.0f);
		
		// Disabling stops Update, so the card no longer fades or self-destructs while the click
		// animation plays.
		enabled = false;
		AudioController.Play("Gui_Pickup_Card");
		
		UnlockNewCollectionPart(m_rarity);
		
		// Start animation here
		GetComponent<SpriteAnimable>().PlayAnimation("Click");
		// 1.23 s leaves time for the "Click" animation before removal.
		Destroy(gameObject, 1.23f);
	}

	public void UnlockNewCollectionPart(CollectionRarity rarityPart)
	{
		if(GameTools.Player == null) return;
		// Add new card here!
		UnlockPart();
	}
	
	public void UnlockPart()
	{
		CollectionManager.JustUnlockedPart(this.Rarity);
		
		// Records the tile the card came from in the gameplay drop list.
		MatchBattleGamePlay.Instance.DropCards.Add(TileIndex);
	}
	
	void DestroyMedal(bool removeFromList = true)
	{
		// Start animation here
		enabled = false;
		GetComponent<SpriteAnimable>().PlayAnimation("Destroy");
		Destroy(gameObject, 0.3f);
		foreach(UISprite s in m_sprites) TweenAlpha.Begin(s.gameObject, 0.3f, 0.0f);
	}
	
	public void SpawnSparkle()
	{
		// Spawns SparkleCount sparkles, each with random rotation and a travel distance between
		// SparkleMoveRange.x and .y.
		for(int i = SparkleCount; i > 0; i--)
		{
			GameObject sparkle = Instantiate(this.Sparkle) as GameObject;
			sparkle.SetActive(true);
			sparkle.transform.parent = SparkleRoot.transform;
			sparkle.transform.localPosition = Vector3.zero;
			sparkle.transform.localScale = Vector3.one;
			sparkle.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, Random.value * 360));
			sparkle.GetComponentInChildren<TweenPosition>().to = new Vector3(SparkleMoveRange.x + Random.value * (SparkleMoveRange.y - SparkleMoveRange.x), 0, 0);
		}
		AudioController.Play("Gui_Pickup_Card_Apparition");
	}
	
	// Calls by animation system
	public void EndOfIdleLoop()
	{
		if(Clicked)
		{
			this.GetComponent<SpriteAnimable>().PlayAnimation("Click");
			Clicked = false;
		}
	}
}
