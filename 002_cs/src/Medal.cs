/*
 * A floating pickup drawn in the UI layer but pinned to a point in the game world. Awake gives it
 * a random drift, and for the first frames Update moves it while LateUpdate re-projects the stored
 * world point through both cameras and adds the accumulated drift. After its lifetime it blinks,
 * fades and destroys itself, unless it is clicked, pulled toward an aim point by Aspiration or
 * kept alive by WontDie. A shared static list of started medals backs the global helpers.
 */
using UnityEngine;
using System.Collections.Generic;

public class Medal : MonoBehaviour {
    public UISprite Shadow;
    public MedalFakeArea FakeCollision;
    public bool NeverDispear = false;
    /// <summary>
    /// Applies the flag only to medals already in the list, which means medals whose Start has run.
    /// </summary>
    public static void SetMedalDispear(bool enable)
    {
        foreach (Medal item in s_medals)
        {
            item.NeverDispear = enable;
        }
    }
    /// <summary>
    /// Medals join in Start and leave when they are collected, destroyed or cleared by
    /// DestroyMedals.
    /// </summary>
    private static List<Medal> s_medals = new List<Medal>();
    public static int GetMedalNum()
    {
        return s_medals.Count;
    }

    //关联表 MedalInfo
    const int MEDAL_ID = 38;

    /// <summary>
    /// Seconds before blinking begins; the medal is destroyed at TimeAlive + 3.
    /// </summary>
    public float TimeAlive = 1.75f;
    int m_energyPerMedal = 0;
    float m_timeCreation = 0;
    UISprite[] m_sprites;
    Vector3? m_worldPosition;
    /// <summary>
    /// Running sum of the drift, added on top of the projected world point in LateUpdate, so the
    /// drift survives the per-frame re-projection.
    /// </summary>
    Vector3 m_speedOffset;
    Vector3 m_speed;

    Unit m_followingUnit;
    float m_aspirationSpeed;
    /// <summary>
    /// Before this age the medal cannot be kept alive, pulled or matched by IsNearTo.
    /// </summary>
    float m_freeTimeForMerc = 0.8f;
    Vector3 m_mercOffset = new Vector3(4, 0, 4);
    bool m_collected = false;

    bool m_waitForKill;

    public void Awake() {
        // create speed //
        float angle = Random.Range(0f, 2 * Mathf.PI);
        // Integer Range excludes 50, so speed is 20..49 × 0.025, that is 0.5 to 1.225 units per
        // second.
        float speed = Random.Range(20, 50) * 0.025f;
        // Energy granted on collection, read from the item record with this id.
        m_energyPerMedal = ResBinData.Instance.GetItemInfo(MEDAL_ID).data1;
        m_speed = new Vector3(Mathf.Cos(angle) * speed, Mathf.Sin(angle) * speed, 0);
        m_timeCreation = 0;
        m_sprites = GetComponentsInChildren<UISprite>();
    }

    public void Start()
    {
        s_medals.Add(this);
    }

    void LateUpdate() {
        // Stays null until the first unpaused Update, so the medal keeps its spawn position until
        // then.
        if (m_worldPosition != null) {

            // world to screen //
            Vector3 screenPoint = Camera.main.WorldToScreenPoint((Vector3) m_worldPosition);
            screenPoint.z = 0;                                  
            transform.position =  UI.Instance.CameraUI.ScreenToWorldPoint(screenPoint) + m_speedOffset;
        }

        // Once matched by IsNearTo, only x tracks the unit's on-screen position; y and z keep the
        // projected value.
        if (m_followingUnit != null) {

            Vector3 inworld = m_followingUnit.GameObject.transform.position;

            Vector3 unitScreenPoint = Camera.main.WorldToScreenPoint(inworld);
            Vector3 uiPosition = UI.Instance.CameraUI.ScreenToWorldPoint(unitScreenPoint);


            transform.position =  new Vector3(uiPosition.x, transform.position.y, transform.position.z);
        }
    }
    void Update() {

        if (ClassicGameplay.Instance.GameplayPaused)
        {
            return;
        }

        // A never-disappearing medal skips the world anchoring as well as the lifetime, so
        // LateUpdate leaves it where it was placed.
        if (NeverDispear)
            return;

        if (m_worldPosition == null) {                
            Vector3 screenPoint = UI.Instance.CameraUI.WorldToScreenPoint(transform.position);
            screenPoint.z = 0;
            m_worldPosition = Camera.main.ScreenToWorldPoint(screenPoint);        
        }                


        if (!enabled ) {
            return;
        }

        // fade //
        m_timeCreation += Time.deltaTime;

        // After TimeAlive the alpha is a cosine blink with a period of 0.4 s, which becomes 0.2 s
        // after two more seconds. For example, 0.1 s into the first phase gives cos(0.5π) = 0.
        if (m_timeCreation > TimeAlive + 2f) {
            float intensity = Mathf.Cos( (m_timeCreation - TimeAlive)*Mathf.PI*10f);
            for (int i=0;i<m_sprites.Length;++i) {
                UISprite sprite = m_sprites[i];
                sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,intensity);
            }
        } else if (m_timeCreation > TimeAlive) {
            float intensity = Mathf.Cos( (m_timeCreation - TimeAlive)*Mathf.PI*5f);
            for (int i=0;i<m_sprites.Length;++i) {
                UISprite sprite = m_sprites[i];
                sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,intensity);
            }            
        }

        if (m_timeCreation > TimeAlive + 3f) {
            DestroyMedal( );
            return;
        }

        // After 0.6 s the drift stops. Position then comes only from the world anchor and offset.
        if (m_timeCreation > 0.6f) {            
            if (m_worldPosition == null) {                
                Vector3 screenPoint = UI.Instance.CameraUI.WorldToScreenPoint(transform.position);
                screenPoint.z = 0;
                m_worldPosition = Camera.main.ScreenToWorldPoint(screenPoint);        
            }                
            
            return;
        }

        // Keeps the drift inside a 50-unit margin by forcing the speed component back toward the
        // centre.
        if (transform.localPosition.x - 50 < -Screen.width) {
            m_speed = new Vector3(1.25f, m_speed.y,0);
        } else if (transform.localPosition.x + 50 > Screen.width) {
            m_speed = new Vector3(-1.25f, m_speed.y,0);            
        }

        if (transform.localPosition.y - 50 < -Screen.height) {
            m_speed = new Vector3(m_speed.x, 1.25f,0);
        } else if (transform.localPosition.y + 50 > Screen.height) {
            m_speed = new Vector3(m_speed.x, -1.25f,0);            
        }        


        m_speedOffset += m_speed * Time.deltaTime;

        // reposition //
        transform.position += m_speed * Time.deltaTime;

        // slow //
        m_speed -= m_speed * Time.deltaTime * 5f;	

        for (int i=0;i<m_sprites.Length;++i) {
            UISprite sprite = m_sprites[i];
            
            // Sprites lower on screen get higher depth and draw in front.
            sprite.depth = - (int)(transform.localPosition.y);
        }

    }


    /// <summary>
    /// Rewinds the age to just past the grace period, restarting the countdown to blinking, and
    /// stops any drift. Young medals are left untouched.
    /// </summary>
    public void WontDie() {
        if (m_timeCreation < m_freeTimeForMerc)
            return;
        
        m_timeCreation = m_freeTimeForMerc + 0.1f;
        m_speed = Vector3.zero;

    }

    // refresh request //
    public void Aspiration(Vector3 aimPosition) {
        if (m_timeCreation < m_freeTimeForMerc) {

            m_aspirationSpeed = 5f;
            return;
        }

        // Eases the leftover drift offset out by 10% per call so the medal converges on the true
        // world point.
        m_speedOffset = Vector3.Lerp(m_speedOffset, Vector3.zero, 0.1f);

        transform.localScale = Vector3.one * Mathf.Max(0.8f, transform.localScale.x - Time.deltaTime);


        if (m_worldPosition != null) {
            m_aspirationSpeed = Mathf.Clamp( m_aspirationSpeed + Time.deltaTime * 12f, 0, 15f);
            
            Vector3 target = aimPosition + m_mercOffset - (Vector3) m_worldPosition;
            for (int i=0;i<m_sprites.Length;++i) {
                UISprite sprite = m_sprites[i];
                // Alpha is 0.75 at distance 0 and rises to 1 from distance 50 onward. For example,
                // distance 20 gives Lerp(0.5, 1, 0.7) = 0.85.
                float alpha = Mathf.Lerp(0.5f, 1f, target.magnitude / 100f + 0.5f);
                sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b, alpha);
            }
            
			// Clamping the step to the remaining distance lands the medal on the target instead of
			// overshooting.
			if (m_aspirationSpeed > target.magnitude) {				
				m_aspirationSpeed = target.magnitude;
			}

            m_worldPosition = (Vector3?) (m_aspirationSpeed * target.normalized + (Vector3) m_worldPosition);            
        }
    }

    /// <summary>
    /// The target is offset by m_mercOffset, so "near" means within 0.2 of aim + (4, 0, 4). A match
    /// also makes the medal follow the unit's screen x.
    /// </summary>
    public bool IsNearTo(Vector3 aimPosition, Unit unitToFollow) {

        if (m_timeCreation < m_freeTimeForMerc || m_collected)
            return false;

        if (m_worldPosition != null) {
            Vector3 target = aimPosition + m_mercOffset - (Vector3) m_worldPosition;
            if (target.magnitude < 0.2f) {
                m_followingUnit = unitToFollow;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Collects without sound or self-destruction, leaving removal to SetNeedToKill and TryToKill.
    /// </summary>
    public void SimulateClic() {
        CollectMedal("Aspire", false, false);
    }

    /// <summary>
    /// Two-step removal: the object is destroyed only after SetNeedToKill has flagged it.
    /// </summary>
    public bool TryToKill() {

        if (!m_waitForKill)
            return false;

        Destroy(gameObject);
        return true;
    }

    public void SetNeedToKill() {
        m_waitForKill = true;
    }

    public void ClickMedal() {
        CollectMedal("Click", true, true);
    }
    
    // =========================================================
    // play anims - feedback
    // =========================================================
    void CollectMedal(string animationName, bool autoDestroy = true, bool playSound = true) {

        // m_collected makes collection one-shot, so energy is granted once.
        if (!enabled || m_collected)
            return;

        m_collected = true;

        // medal will die 
        for (int i =0;i<m_sprites.Length;++i) {
            UISprite sprite = m_sprites[i];
            sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,1f);
        }

        TweenAlpha.Begin(Shadow.gameObject, 0.1f, 0);

        GetComponent<SpriteAnimable>().PlayAnimation(animationName);
        Shadow.enabled = false;

        // destroy fake but slow collider
        if (FakeCollision != null) {
            // Moving the fake collider to the parent lets it outlive the medal by 0.2 s, so clicks
            // there are still caught.
            FakeCollision.transform.parent = transform.parent;            
            FakeCollision.collider.enabled = true;
            FakeCollision.AllowDisable = false;
            Destroy(FakeCollision.gameObject, 0.2f);            
        }

        if (autoDestroy) {
            Destroy(gameObject, 0.23f);
        }

        if (playSound) {
            AudioController.Play("Gui_Pickup_Medal_Rnd");
        }

		EnegryDataManager.Instance.AddExtraEnegry( m_energyPerMedal );      

        UI.Instance.FeedbackKillManager.AddFeedbackScreenPosition(transform.position);                

        s_medals.Remove(this);
    }

    /// <summary>
    /// Sprites fade over the same 0.3 s as the delayed destroy.
    /// </summary>
    void DestroyMedal(bool removeFromList = true) {
        GetComponent<SpriteAnimable>().PlayAnimation("Destroy");
        Destroy(gameObject, 0.3f);

        for (int i =0;i<m_sprites.Length;++i) {
            UISprite sprite =m_sprites[i];

            TweenAlpha.Begin(sprite.gameObject, 0.3f, 0);
        }
        if (removeFromList)
            s_medals.Remove(this);
    }

    public static void DestroyMedals() {
        for (int i=0;i<s_medals.Count;++i) {
            Medal medal = s_medals[i];
                // Raising the age to 7 makes the next Update destroy each medal whose TimeAlive is
                // below 4. Clearing the list first makes DestroyMedal's later Remove a no-op.
                if (medal.m_timeCreation < 7.0f) {
                    medal.m_timeCreation = 7.0f;
                }
            }
        
        s_medals.Clear();
    }

}
