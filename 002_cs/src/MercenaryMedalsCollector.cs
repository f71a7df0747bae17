/*
 * Runs a hovering mercenary that stops attacking while it pulls medals toward itself and collects
 * them. Each LogicUpdate bobs its drawn height while idle. Once any Medal exists under
 * MedalsParent it switches to collecting, rises along a sine curve, and after the demining timer
 * passes 0.4 starts the beam sound and Collecting state, queuing bump animations as medals are
 * taken. When no medals remain and no bump is playing for 0.5 s it finishes, and the next update
 * returns it to idle. RenderStateUpdate keeps the ray and shadow following the unit and fades the
 * ray by state.
 */
using UnityEngine;
using System.Collections.Generic;

public class MercenaryMedalsCollector : Mercenary
{
    /// <summary>
    /// Phase of a collecting run. None also covers the rise before the beam starts. CollectFinished
    /// lasts one update before returning to None with m_isCollecting cleared.
    /// </summary>
    private enum CollectorState
    {
        None,
        Collecting,
        CollectFinished,
    }

    private bool m_initialized;
    private Vector3 m_offsetFromCenter;
    /// <summary>
    /// Set from the first update that finds a medal until the update after CollectFinished. While
    /// set, FindTarget and Shoot do nothing.
    /// </summary>
    private bool m_isCollecting;
    /// <summary>
    /// Accumulates dt only in the collecting updates that fall through to the end of LogicUpdate
    /// and is not reset in this class. After the first run it already exceeds 0.4, so later runs
    /// enter Collecting on their first collecting update.
    /// </summary>
    private float m_deminingTimer;
    private GameObject m_shadow;
    private float m_rotationTimer;
    /// <summary>
    /// Has two uses: the phase of the idle bob, and during Collecting a 0.5 s countdown that must
    /// run out before the run finishes.
    /// </summary>
    private float m_flyingTimer;
    private float m_targetY;
    /// <summary>
    /// UpdateY eases this toward m_targetY, and it becomes the Y of DrawingOffset.
    /// </summary>
    private float m_currentY;
    /// <summary>
    /// Looked up by name once. MedalInRange reads its Medal children every update.
    /// </summary>
    private GameObject m_medalsParent;
    private CollectorState m_state;
    /// <summary>
    /// Number of bump animations still to start, consumed one at a time by UpdateBumpAnimations.
    /// </summary>
    private int m_bumpAnimToPlay;
    /// <summary>
    /// Created on first use in UpdateRay.
    /// </summary>
    private GameObject m_Ray;
    /// <summary>
    /// Recomputed in every UpdateY call, so this initial value is only a starting point.
    /// </summary>
    private float m_ySpeed = 5f;

    public MercenaryMedalsCollector()
    {
    }

    /// <summary>
    /// Called from the first LogicUpdate. The shadow is spawned at the unit's current position with
    /// a fixed 30/45 degree tilt.
    /// </summary>
    private void InitializeMercenary()
    {
        m_initialized = true;
        m_medalsParent = GameObject.Find("MedalsParent");
        m_shadow = GameObjectExtension.Instantiate("ShadowCircle", Position, Quaternion.Euler(30f, 45f, 0f));
    }

    public override void FindTarget(List<Squad> squadsInRange)
    {
        if (!m_isCollecting)
        {
            base.FindTarget(squadsInRange);
        }
    }

    public override void Shoot()
    {
        if (!m_isCollecting)
        {
            base.Shoot();
        }
    }

    public override void LogicUpdate(bool stopMove, float dt)
    {
        if (!m_initialized)
        {
            InitializeMercenary();
        }

        // A dead unit skips all hover and collecting logic and only runs the base update.
        if (IsDead)
        {
            base.LogicUpdate(stopMove, dt);
            return;
        }

        CheckMedalRecycling();

        if (!m_isCollecting)
        {
            m_flyingTimer += dt;
            // sin(t·π)·0.5 + 0.8 bobs between 0.3 and 1.3 with a 2 s period; at t = 0.5 the target
            // is 1.3.
            m_targetY = Mathf.Sin(m_flyingTimer * Mathf.PI) * 0.5f + 0.8f;
            UpdateY(dt);
            // MedalInRange is true whenever any medal exists. Calling it also pulls and collects
            // medals, so this idle check already affects them.
            if (MedalInRange())
            {
                m_isCollecting = true;
            }
            base.LogicUpdate(stopMove, dt);
            return;
        }

        // The rise curve is clamped to 0..5; at a timer of 0.3, sin(0.3π) ≈ 0.81 gives 4.55, and
        // just past 0.4 it gives about 5.26, clamped to 5.
        m_targetY = Mathf.Sin(m_deminingTimer * Mathf.PI) * 5f + 0.5f;
        m_targetY = Mathf.Clamp(m_targetY, 0f, 5f);
        UpdateY(dt);

        // This return, like the rest of the rise, skips base.LogicUpdate.
        if (m_deminingTimer > 0.4f && m_state == CollectorState.None)
        {
            m_state = CollectorState.Collecting;
            AudioController.Play("Fight_Merc_UFO_A_Beam_Lp");
            return;
        }

        if (m_state == CollectorState.Collecting)
        {
            UpdateBumpAnimations();
            // While medals remain or a bump is playing, the countdown is held at 0.5. Otherwise it
            // drops by dt, and the run finishes once it goes negative: at dt = 1/60 that is the
            // 31st update after the last medal and bump.
            if (!MedalInRange())
            {
                if (GetAllAnimationsCount("BumpSaucer") == 0)
                {
                    m_flyingTimer -= dt;
                    if (m_flyingTimer < 0f)
                    {
                        m_state = CollectorState.CollectFinished;
                        AudioController.Stop("Fight_Merc_UFO_A_Beam_Lp");
                    }
                }
                else
                {
                    m_flyingTimer = 0.5f;
                }
            }
            else
            {
                m_flyingTimer = 0.5f;
            }
            base.LogicUpdate(stopMove, dt);
            return;
        }

        // Reached only during the rise (state None, timer at most 0.4) and in CollectFinished,
        // which here turns straight back to idle.
        m_deminingTimer += dt;
        if (m_state == CollectorState.CollectFinished)
        {
            m_state = CollectorState.None;
            m_isCollecting = false;
        }
    }

    /// <summary>
    /// Starts at most one queued bump at a time, and only when no BumpSaucer animation is running.
    /// This spaces the bumps one after another.
    /// </summary>
    private void UpdateBumpAnimations()
    {
        if (m_bumpAnimToPlay > 0 && GetAllAnimationsCount("BumpSaucer") == 0)
        {
            PlayMedalCollectAnimation();
            m_bumpAnimToPlay--;
        }
    }

    private void PlayMedalCollectAnimation()
    {
        UnitBumpSaucerAnimation animation = new UnitBumpSaucerAnimation("BumpSaucer", 0f, 0.2f, 2f, Color.white);
        animation.Initialise(this);
        Animations.Add(animation);
    }

    /// <summary>
    /// Creates the ray on the first render. While it is active, the ray is moved to the unit and
    /// its material colour is rewritten every frame.
    /// </summary>
    private void UpdateRay()
    {
        if (m_Ray == null)
        {
            m_Ray = Object.Instantiate(Resources.Load("Mercenaries/CollectorRay"), Position, Quaternion.identity) as GameObject;
        }

        if (!m_Ray.activeInHierarchy)
        {
            return;
        }

        m_Ray.transform.position = Position;
        Color color = m_Ray.GetComponentInChildren<Renderer>().material.GetColor("_Color");
        if (m_state == CollectorState.Collecting)
        {
            // Fades in by Time.deltaTime per frame, reaching full alpha after about 1 s.
            float alpha = Mathf.Clamp(color.a + Time.deltaTime, 0f, 1f);
            // blend ranges 0..0.5, so the beam flickers between the controlling player's faction
            // colour and at most halfway to white.
            float blend = (Mathf.Sin(50f * Time.realtimeSinceStartup) + 1f) / 4f;
            color = Color.Lerp(BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId), Color.white, blend);
            color.a = alpha;
        }
        else
        {
            // Outside Collecting, alpha drops ten times faster than it rises, about 0.1 s from
            // full to none.
            color.a = color.a - Time.deltaTime * 10f;
        }
        m_Ray.GetComponentInChildren<Renderer>().material.SetColor("_Color", color);
    }

    /// <summary>
    /// Stretches the ray's first child vertically and shifts it down by half the extra scale. Scale
    /// 1 gives height 16 at y 3.3; scale 3 gives height 18 at y 2.3. m_Ray must already exist.
    /// </summary>
    public void RescaleRay(float scale)
    {
        m_Ray.transform.GetChild(0).localScale = new Vector3(15f, 15f + scale, 15f);
        m_Ray.transform.GetChild(0).localPosition = new Vector3(0f, 3.3f - (scale - 1f) / 2f, 0f);
    }

    private void CheckMedalRecycling()
    {
    }

    /// <summary>
    /// Handles every medal on each call. WontDie is called first. If TryToKill succeeds, one bump
    /// is queued; the count is set to 1, not added. Otherwise the medal is drawn toward the unit
    /// and, when near, clicked with a pickup sound. Returns true for any non-empty set.
    /// </summary>
    private bool MedalInRange()
    {
        Medal[] medals = m_medalsParent.GetComponentsInChildren<Medal>();
        if (medals.Length == 0)
        {
            return false;
        }

        foreach (Medal medal in medals)
        {
            medal.WontDie();
            if (medal.TryToKill())
            {
                m_bumpAnimToPlay = 1;
            }
            else
            {
                medal.Aspiration(Position);
                if (medal.IsNearTo(Position, this))
                {
                    medal.SimulateClic();
                    AudioController.Play("Fight_Merc_UFO_A_PickupAnim");
                }
            }
        }
        return true;
    }

    private Vector3 GetMercScreenPoint()
    {
        Vector3 point = Camera.main.WorldToViewportPoint(Position + new Vector3(6f, 0f, 6f));
        point.z = 0f;
        point = UI.Instance.CameraUI.ViewportToWorldPoint(point);
        return point;
    }

    /// <summary>
    /// Speed is ten times the remaining gap, clamped to 5..15 units/s. For example, a gap of 0.8
    /// gives speed 8 and, at dt 0.02, a step of 0.16. A gap smaller than the step snaps to the
    /// target instead of overshooting.
    /// </summary>
    private void UpdateY(float dt)
    {
        float delta = m_targetY - m_currentY;
        m_ySpeed = Mathf.Clamp(Mathf.Abs(delta * 10f), 5f, 15f);
        float step = m_ySpeed * dt;
        if (Mathf.Abs(delta) > Mathf.Abs(step))
        {
            m_currentY += Mathf.Sign(delta) * step;
        }
        else
        {
            m_currentY = m_targetY;
        }
        // Only the Y of DrawingOffset is replaced; X and Z are kept.
        DrawingOffset = new Vector3(DrawingOffset.x, m_currentY, DrawingOffset.z);
    }

    public override void RenderStateUpdate(float dt)
    {
        base.RenderStateUpdate(dt);
        UpdateRay();
        if (m_shadow != null)
        {
            // The shadow follows on the ground plane at a fixed height of 0.5, not the hover
            // height.
            m_shadow.transform.position = new Vector3(Position.x, 0.5f, Position.z);
        }
    }

    protected override void InternalKill()
    {
        // Hides shadow and ray before the base kill handling.
        m_shadow.SetActive(false);
        m_Ray.SetActive(false);
        base.InternalKill();
    }

    public override MercenaryBehaviourInfos GetBehaviourInfos()
    {
        return MercenariesManager.Instance.MedalsCollector;
    }
}
