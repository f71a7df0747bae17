/*
 * A clickable coin that follows the same path as a medal: a short random drift in UI space, then a
 * captured world point that LateUpdate projects back onto the UI camera, plus the drift offset.
 * Pieces join s_pieces in Awake and leave it when clicked or when they expire at TimeAlive + 3 (8
 * s by default). Nothing fades them before that. ClickPiece plays the click animation and coin
 * sound, hands off the fake collider and destroys the object. StraightFall skips the drift, so the
 * piece stays where it spawned.
 */
using UnityEngine;
using System.Collections.Generic;

public class Piece : MonoBehaviour {
    public UISprite Shadow;
    public MedalFakeArea FakeCollision;

    /// <summary>
    /// When true, the speed and offset are zeroed every early frame, so the piece never drifts.
    /// </summary>
    public bool StraightFall = false;
    public bool IsPillagingPiece = false;

    public float TimeAlive = 5f;
    float m_timeCreation = 0;
    UISprite[] m_sprites;
    Vector3? m_worldPosition;
    Vector3 m_speedOffset;
    Vector3 m_speed;
    private static List<Piece> s_pieces = new List<Piece>();    

    public void Awake() {
        // create speed //
        float angle = Random.Range(0f, 2 * Mathf.PI);
        // The horizontal speed is 40..59 * 0.025 = 1.0 to 1.475 times the cosine of the angle. The
        // vertical speed is drawn separately, from -1.5 to 1.475, and does not depend on the
        // angle.
        float speed = Random.Range(40, 60) * 0.025f;
        float verticalSpeed = Random.Range(-60, 60) * 0.025f;
        m_speed = new Vector3(Mathf.Cos(angle) * speed, verticalSpeed, 0);
        m_timeCreation = 0;
        m_sprites = GetComponentsInChildren<UISprite>();
        s_pieces.Add(this);
    }

    void LateUpdate() {
        if (m_worldPosition != null) {
            // world to screen //
            Vector3 screenPoint = Camera.main.WorldToScreenPoint((Vector3) m_worldPosition);
            screenPoint.z = 0;                    
            transform.position =  UI.Instance.CameraUI.ScreenToWorldPoint(screenPoint) + m_speedOffset;
        }    
    }

    void Update() {
        if (ClassicGameplay.Instance.GameplayPaused)
        {
            return;
        }
        // Captures the world point on the first unpaused frame, which ties the piece to the spot
        // it spawned over.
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

        if (m_timeCreation > TimeAlive + 3f) {
            DestroyPiece();
            return;
        }

        // After 0.6 s the piece only ages. LateUpdate holds it on its world point.
        if (m_timeCreation > 0.6f) {            
            if (m_worldPosition == null) {                
                Vector3 screenPoint = UI.Instance.CameraUI.WorldToScreenPoint(transform.position);
                screenPoint.z = 0;
                m_worldPosition = Camera.main.ScreenToWorldPoint(screenPoint);        
            }                
            
            return;
        }

        if (!StraightFall) {
            // Same inward bounce as a medal: a 50-unit margin inside ±Screen.width and
            // ±Screen.height, with the speed set to ±1.25.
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
            
            // This offset is what LateUpdate adds to the projected point, so it carries the drift
            // after Update's direct move is overwritten.
            m_speedOffset += m_speed * Time.deltaTime;

            // reposition //
            transform.position += m_speed * Time.deltaTime;

            // slow //
            m_speed -= m_speed * Time.deltaTime * 5f;	
        } else {
            m_speed = Vector3.zero;
            m_speedOffset = Vector3.zero;
        }

        for (int i=0;i<m_sprites.Length;++i) {
            UISprite sprite = m_sprites[i];                        
            // The -5000 shift puts pieces below medals at the same height, which use -y alone.
            // Lower pieces still draw over higher ones.
            sprite.depth = - 5000 - (int)(transform.localPosition.y);
        }        
    }

    public void ClickPiece() {
        // Disabling the component before anything else makes a second click return here. It also
        // stops Unity calling Update and LateUpdate.
        if (!enabled)
            return;
        for (int i =0;i<m_sprites.Length;++i) {
            UISprite sprite = m_sprites[i];
            sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,1f);
        }
        TweenAlpha.Begin(Shadow.gameObject, 0.1f, 0);
        enabled = false;
        GetComponent<SpriteAnimable>().PlayAnimation("Click");
        // destroy fake but slow collider
        if (FakeCollision != null) {
            FakeCollision.transform.parent = transform.parent;            
            FakeCollision.collider.enabled = true;
            FakeCollision.AllowDisable = false;
            // The collider is reparented so destroying the piece 0.23 s later does not take it
            // along early.
            Destroy(FakeCollision.gameObject, 0.2f);            
        }

        Destroy(gameObject, 0.23f);        
        AudioController.Play("Gui_Pickup_GoldCoins");
        s_pieces.Remove(this);
    }
    
    void DestroyPiece(bool removeFromList = true) {
        // Disabling stops further Update calls, so expiry cannot run twice while the 0.3 s destroy
        // is pending.
        enabled = false;

		GetComponent<SpriteAnimable>().PlayAnimation("Destroy"); 
		Destroy(gameObject, 0.3f);

        foreach (UISprite sprite in m_sprites) {
            TweenAlpha.Begin(sprite.gameObject, 0.3f, 0);
        }
        if (removeFromList)
            s_pieces.Remove(this);
    }
}
