/*
 * A capture bubble shown on the UI layer over a fixed world point, driven by a global logic-update
 * message rather than Unity's Update. Awake registers each instance under a sequential index in a
 * static dictionary so it can be clicked by index. LogicUpdate counts the timer down and animates
 * a fill sprite toward it, while LateUpdate keeps the bubble on its world anchor. Clicking
 * disables the bubble, flags its squad to stop shooting and die, and replaces it with a burst
 * effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrisonnerSoldier : MonoBehaviour {
    public const float PrisonnerDuration = 1f;
    public MedalFakeArea FakeCollision;

    public Squad Squad;

    public UISprite SpriteTimer;

    public int Index { get; private set; }
    private static int s_counter = 0;
    private static Dictionary<int, PrisonnerSoldier> s_soldiers = new Dictionary<int, PrisonnerSoldier>();

    /// <summary>
    /// Indices restart from zero, and Awake's Add needs each index to be absent from the
    /// dictionary.
    /// </summary>
    public static void Reset()
    {
        s_counter = 0;
        s_soldiers.Clear();
    }

    UISprite[] m_sprites;
    Vector3? m_worldPosition;
    float m_timer = PrisonnerDuration;

    public void Awake()
    {
        Index = s_counter++;
        s_soldiers.Add(Index, this);
        m_sprites = GetComponentsInChildren<UISprite>();

        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    public static void ClickPrisioner(int index)
    {
        if(s_soldiers.ContainsKey(index))
        {
            PrisonnerSoldier target = s_soldiers[index];
            // A destroyed component compares equal to null here, and its entry is still removed.
            if(target != null)
            {
                target.ClickPrisonner();
            }
            s_soldiers.Remove(index);
        }
    }

    private void LogicUpdate(float dt)
    {
        if (ClassicGameplay.Instance.GameplayPaused)
        {
            return;
        }
        // The fill moves toward the timer at dt per tick. Starting at fill 0 and timer 1, the two
        // meet at 0.5, and the fill then follows the timer down to the 0 clamp. ResetTimer makes
        // the fill climb again.
        float diff = m_timer - SpriteTimer.fillAmount;
        float sign = Mathf.Sign(diff);

        float timeMove = sign * dt;

        SpriteTimer.fillAmount = Mathf.Clamp(SpriteTimer.fillAmount + timeMove, 0, 1f);

        m_timer -= dt;
        if (m_worldPosition == null)
        {
            Vector3 screenPoint = UI.Instance.CameraUI.WorldToScreenPoint(transform.position);
            screenPoint.z = 0;
            m_worldPosition = Camera.main.ScreenToWorldPoint(screenPoint);
        }

        // The timer and anchor still update while disabled; only the depth sorting is skipped.
        if (!enabled)
        {
            return;
        }

        for (int i = 0; i < m_sprites.Length; ++i)
        {
            UISprite sprite = m_sprites[i];
            sprite.depth = 3000 - (int)(transform.localPosition.y);
        }
    }

    void LateUpdate()
    {
        if (m_worldPosition != null)
        {
            // world to screen //
            Vector3 screenPoint = Camera.main.WorldToScreenPoint((Vector3)m_worldPosition);
            screenPoint.z = 0;
            transform.position = UI.Instance.CameraUI.ScreenToWorldPoint(screenPoint);
        }
    }

    public void ClickPrisonner()
    {
        // Disabling first keeps repeated clicks from re-triggering the squad and sound.
        if (!enabled)
            return;

        enabled = false;
        this.Squad.DisableShoot = true;
        Squad.KillSquad = true;
        AudioController.Play("Gui_BubbleCaptureLeader_Outro");
        // destroy fake but slow collider
        if (FakeCollision != null)
        {
            FakeCollision.transform.parent = transform.parent;
            FakeCollision.collider.enabled = true;
            FakeCollision.AllowDisable = false;
            Destroy(FakeCollision.gameObject, 0.1f);
        }

        transform.localScale = Vector3.zero;
        Destroy(gameObject);

        // Destroy is deferred to the end of the frame, so transform and parent are still valid
        // here.
        GameObject burst = GameObjectExtension.Instantiate("Feedbacks/Explot_Bubble", transform.position, Quaternion.identity);
        GenericTool.SetParentNGUI(burst, transform.parent.gameObject);

        Destroy(burst, 0.3f);
    }

    /// <summary>
    /// The message listener is independent of Unity's lifecycle and must be removed so it does not
    /// call a destroyed object.
    /// </summary>
    private void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    internal void Stop()
    {
        GetComponent<SpriteAnimable>().PlayAnimation("end");
        Destroy(FakeCollision.gameObject);
        Destroy(gameObject, 0.2f);
    }

    public void ResetTimer()
    {
        m_timer = PrisonnerDuration;
    }
}
