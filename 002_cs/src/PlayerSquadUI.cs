/*
 * Shows a clickable marker for a squad only while the squad's centre of mass is outside the main
 * camera's view. The marker is pinned near the screen edge on the UI camera. Start and Update both
 * run CheckScreen. Update also repositions the marker and plays a short colour and scale pulse
 * while the squad is attacking. Clicking the marker selects the squad unless selection is
 * disabled.
 */
using UnityEngine;

/// <summary>
/// Squad UI on map
/// </summary>
public class PlayerSquadUI : MonoBehaviour
{
    public Squad Squad;

    void Start()
    {
        CheckScreen();
    }

    void Update()
    {
        CheckScreen();
        UpdatePosition();
        if (Squad.IsAttacking)
        {
            // A pulse starts only when no TweenColor exists or the last one has finished, so it
            // does not restart every frame. Each pulse lasts 0.1 s, going toward half white and
            // 1.1 scale once and back.
            if (GetComponent<TweenColor>() == null || !GetComponent<TweenColor>().enabled)
            {
                TweenColor tween = TweenColor.Begin(this.gameObject, 0.1f, Color.white * 0.5f);
                tween.style = UITweener.Style.PingPongOnce;
                TweenScale tweenScale = TweenScale.Begin(this.gameObject, 0.1f, Vector3.one * 1.1f);
                tweenScale.style = UITweener.Style.PingPongOnce;

            }
        }
    }

    void UpdatePosition()
    {
        Vector3 center = Camera.main.WorldToViewportPoint(Squad.CenterOfMass);
        center.z = 0;

        // Clamping keeps the marker inside a 5% margin. A squad at viewport x 1.4 is drawn at x
        // 0.95.
        center.x = Mathf.Clamp(center.x, 0.05f, 0.95f);
        center.y = Mathf.Clamp(center.y, 0.05f, 0.95f);

        Vector3 pos = UI.Instance.CameraUI.ViewportToWorldPoint(center);

        transform.position = pos;
    }

    bool IsOnScreen()
    {
        if (Squad == null) return false;

        Vector3 v =
            Camera.main.WorldToViewportPoint(Squad.CenterOfMass);

        // The bounds are inclusive. Only x and y are tested.
        if (v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1)
            return true;

        return false;
    }

    void CheckScreen()
    {
        bool inScreen = IsOnScreen();

        // The marker is hidden while the squad is visible, and also whenever the gameplay state is
        // Unselected. The sprite and the collider are toggled together, so a hidden marker cannot
        // be clicked.
        if (inScreen || ClassicGameplay.Instance.State == ClassicGameplay.GameState.Unselected)
        {
            Disable();
        }
        else
        {
            Enable();
        }
    }

    void Enable()
    {
        GetComponent<UISprite>().enabled = true;
        collider.enabled = true;
    }

    void Disable()
    {
        GetComponent<UISprite>().enabled = false;
        collider.enabled = false;
    }

    void OnClick()
    {
        if (Squad.DisableSelection) return;

        SoldiersManager.Instance.SelectSquad(Squad);
    }
}
