/*
 * Places a round shield sprite at a unit's position that soaks up enemy bullets entering it until
 * its life or its sustain time runs out. The constructor draws the sprite, starts the grow
 * animation, adds the shield to a static list shared by all shields and subscribes to bullet
 * creation. OnBulletCreated fills a watch list, and LogicUpdate counts down the timer and checks
 * that list every 0.1 s, feeding each caught bullet into Hit. SetUavailable switches to Over,
 * leaves the static list and unsubscribes, and a break or vanish coroutine then removes the
 * sprite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;




public class EnergyShield
{
    public enum ShieldState
    {
        Working,
        Over,
    }

    /// <summary>
    /// RadiusSqr makes the hit test wider than the drawn radius. With radius 5 it is 25 * 1.6 = 40,
    /// so points up to about 6.3 away count as inside.
    /// </summary>
    public EnergyShield(Unit source, Vector3 position, float life, float radius, float sustainTime, bool isExplodeDamade, float explodeDamagePercent, float explodeDamageRangeFactor)
    {
        m_source = source;
        m_life = life;
        m_timer = sustainTime;
        Radius = radius;
        RadiusSqr = Radius * Radius * 1.6f;
        m_isExplodeDamage = isExplodeDamade;
        m_explodeDamagePercent = explodeDamagePercent;
        m_explodeDamageRangeFactor = explodeDamageRangeFactor;

        SpriteBatchInfos spriteBatchInfo = SoldiersManager.Instance.SpriteBatchInfos;
        SpriteElement se = spriteBatchInfo.GetElement("energy_shield");
        // Height-to-width ratio of the source image, so every later resize keeps the sprite's
        // proportions.
        m_sprRadio = (float)se.OriginalHeight / (float)se.OriginalWidth;

        m_sprite = spriteBatchInfo.AddSprite(Radius * 2f, Radius * 2f * m_sprRadio, "energy_shield", position);
        m_sprite.Anchor = Sprite.EnumAnchor.Top;

        // 更新包围盒
        spriteBatchInfo.SpriteBatch.UpdateBounds();
        // Has to come after AddSprite, because SetPosition writes to m_sprite.
        SetPosition(position);


        m_sprite.SetColor(Color.black);

        Framework.GameKernel.StartMonoCoroutine(AnimSmallToLarge());
        // Being in the static list makes the shield visible to IsInOneShield until SetUavailable
        // removes it.
        s_shiledList.Add(this);

        Messenger.AddListener<PartBullet>("MSG_BULLET_CREATED", OnBulletCreated);
    }

    public ShieldState State
    {
        get { return m_state; }
    }

    /// <summary>
    /// Only enemy bullets that start outside the shield are queued. Bullets held by
    /// ShellFieldBehavior or ShootSpecial are never tracked, so they pass through untouched.
    /// </summary>
    public void OnBulletCreated(PartBullet bullet)
    {
        if (bullet.Source.Squad.FactionsId == m_source.Squad.FactionsId)
        {
            return;
        }

        ShellFieldBehavior sfb = bullet.GetHolder() as ShellFieldBehavior;
        if (sfb != null)
        {
            return;
        }

        ShootSpecial ss = bullet.GetHolder() as ShootSpecial;
        if (ss != null)
        {
            return;
        }


        if (IsInShield(bullet.Position))
        {
            return;
        }

        m_bulletsListened.Add(bullet);

    }

    public void SetPosition(Vector3 pos)
    {
        if (m_state == ShieldState.Over)
        {
            return;
        }

        Position = pos;
        Vector3 showPosition = pos + new Vector3(0, Radius * 0.9f, 0f);
        m_sprite.SetPosition(showPosition, false);
        // The layer falls as x + z grows. With x 10, z 5 and radius 5 it is -(int)(15 - 6) * 1000
        // = -9000.
        m_sprite.SetDrawLayer(-(int)(showPosition.x + showPosition.z - Radius * 1.2f) * 1000);
    }

    public bool IsInShield(Vector3 pos)
    {
        // Only the shield's height is zeroed before subtracting, so the y of the tested point
        // still adds to the distance.
        Vector3 diff = Position;
        diff.y = 0f;
        diff -= pos;
        if (diff.sqrMagnitude <= RadiusSqr)
        {
            return true;
        }
        return false;
    }

    public bool IsCollideWithShield(Vector3 pos)
    {
        if (IsInShield(pos))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void Hit(float damage)
    {
        if (m_state == ShieldState.Over)
        {
            return;
        }

        // Any damage is subtracted, even while a flash is running. Reaching zero or less breaks
        // the shield; otherwise the sprite flashes.
        m_life -= damage;
        if (m_life <= 0)
        {
            // The breaking blow is kept so the explode damage in AnimBreak scales from it, not
            // from the life that was left.
            m_lastDamageReceived = damage;

            Framework.GameKernel.StartMonoCoroutine(AnimBreak());

            SetUavailable();
        }
        else
        {
            DoFlash();
        }
    }

    /// <summary>
    /// Expiry does not end this tick. The flash and bullet checks still run, but Hit then returns
    /// early because the state is already Over.
    /// </summary>
    public void LogicUpdate(float dt)
    {
        if (m_state == ShieldState.Working)
        {
            m_timer -= dt;
            if (m_timer <= 0f)
            {
                Disappear();
            }

            UpdateFlash();

            CheckBulletCollideWithShiled(dt);
        }
    }

    public void Disappear()
    {
        Framework.GameKernel.StartMonoCoroutine(AnimGone2());
        SetUavailable();
    }

    #region Private

    /// <summary>
    /// The guard stops a break and an expiry from both removing the shield or unsubscribing twice.
    /// </summary>
    private void SetUavailable()
    {
        if (m_state == ShieldState.Over)
        {
            return;
        }

        m_state = ShieldState.Over;
        s_shiledList.Remove(this);

        Messenger.RemoveListener<PartBullet>("MSG_BULLET_CREATED", OnBulletCreated);
    }

    #region Anim
    private void DoFlash()
    {
        if (m_isFlash)
        {
            return;
        }
        m_flashTimer = 0;
        m_isFlash = true;
    }

    private void UpdateFlash()
    {
        if (!m_isFlash)
        {
            return;
        }
        // Brightness starts at white and drops by 10 per second, so a flash fades to black in 0.1
        // s of frame time.
        float color = 1f - m_flashTimer * 10;
        m_sprite.SetColor(new Color(color, color, color, 1f));
        m_flashTimer += Time.deltaTime;
        if (color <= 0)
        {
            m_isFlash = false;
            m_sprite.SetColor(new Color(0f, 0f, 0f, 1f));
        }
    }

    private void DoExplodeDamage()
    {
        // With radius 5, range factor 2, a breaking hit of 30 and percent 0.5, enemies within 10
        // units (rangeSqr 100) each take 15 before defence.
        float rangeSqr = Radius * m_explodeDamageRangeFactor;
        rangeSqr = rangeSqr * rangeSqr;
        float damage = m_lastDamageReceived * m_explodeDamagePercent;


        List<Squad> squads = SoldiersManager.Instance.Squads;
        foreach (Squad squad in squads)
        {
            if (squad.FactionsId == m_source.Squad.FactionsId)
            {
                continue;
            }

            for (int u = squad.Units.Count - 1; u >= 0; u--)
            {
                Unit enemy = squad.Units[u];
                if (!enemy.Focusable)
                {
                    continue;
                }

                // Distance is measured in full 3D from the shield position, and units that are not
                // Focusable are skipped.
                if ((enemy.Position - Position).sqrMagnitude <= rangeSqr)
                {
                    BattleCalculator.DoDamage((FInt)(damage),
                        enemy.GetBattleStatsFInt(CorePlayStatsAttributeType.Defence),
                        m_source, enemy, AttackerStamp.Normal);
                }
            }
        }

    }

    #endregion


    #region Bullet

    private List<PartBullet> m_bulletsListened = new List<PartBullet>();


    private float m_bulletCollideTimer = 0;
    public void CheckBulletCollideWithShiled(float dt)
    {
        // Checks run at most once per 0.1 s of accumulated dt. The timer resets to zero, so any
        // time beyond 0.1 s is dropped.
        m_bulletCollideTimer += dt;
        if (m_bulletCollideTimer < 0.1f)
        {
            return;
        }
        m_bulletCollideTimer = 0f;


        // Walks backwards so that RemoveAt does not shift entries still to be visited. Bullets
        // whose holder is gone or no longer working are discarded.
        for (int i = m_bulletsListened.Count - 1; i >= 0; i--)
        {
            PartBullet b = m_bulletsListened[i];
            if (b == null 
                || b.GetHolder() == null
                || !b.GetHolder().IsWorking())
            {
                m_bulletsListened.RemoveAt(i);
                continue;
            }

            if (IsCollideWithShield(b.Position))
            {
                // Each caught bullet costs life equal to its source's Attack stat, and its holder
                // is destroyed.
                Hit(b.Source.GetBattleStats(CorePlayStatsAttributeType.Attack));
                b.GetHolder().DestroySelf();
                m_bulletsListened.RemoveAt(i);
            }
        }
    }

    #endregion

    #region Data

    private Sprite m_sprite;
    private float m_sprRadio;
    private float m_life;
    private float m_timer;
    private Unit m_source;
    private ShieldState m_state;

    public float Radius;
    public float RadiusSqr;
    public Vector3 Position;

    #region Anim

    //flash

    private bool m_isFlash;
    private float m_flashTimer;
    private bool m_isExplodeDamage;
    private float m_explodeDamagePercent;
    private float m_explodeDamageRangeFactor;

    private float m_lastDamageReceived;

    #endregion

    #endregion

    #endregion

    #region static last shile

    public static EnergyShield IsInOneShield(Vector3 position)
    {
        // Returns the first match in creation order when shields overlap, or null when none
        // contains the point.
        for (int i = 0; i < s_shiledList.Count; ++i)
        {
            EnergyShield es = s_shiledList[i];
            if(es.IsInShield(position))
            {
                return es;
            }
        }
        return null;
    }

    static List<EnergyShield> s_shiledList = new List<EnergyShield>();

    #endregion


    #region Anim

    private IEnumerator AnimSmallToLarge()
    {
        float size = 0.1f;
        while (size < Radius * 2)
        {
            // Grows 90 units per second from 0.1, so a radius of 5 (width 10) is reached in about
            // 0.11 s. Then the exact size is set.
            size += Time.deltaTime * 90;
            m_sprite.SetSizeXY(size, size * m_sprRadio);
            yield return null;
        }
        m_sprite.SetSizeXY(Radius * 2, Radius * 2f * m_sprRadio);
        yield return null;
    }

    private IEnumerator AnimBreak()
    {
        // The effect is placed on the ground under the shield.
        GameObject eft = GameObject.Instantiate(Resources.Load("ef_pohuai")) as GameObject;
        eft.transform.position = new Vector3(Position.x, 0, Position.z);

        m_sprite.SetColor(Color.black);
        m_sprite.Anchor = Sprite.EnumAnchor.Center;
        Vector3 showPosition = Position + new Vector3(0, Radius * 0.2f, 0f);
        m_sprite.SetPosition(showPosition, false);
        if (m_isExplodeDamage)
        {
            DoExplodeDamage();
        }
        // Expands from 2R to 4R at 100 units per second while alpha drops 4 per second. With
        // radius 5 this takes 0.1 s and removes 0.4 alpha.
        float size = Radius * 2f;
        while (size < Radius * 4f)
        {
            size += Time.deltaTime * 100;
            m_sprite.SetSizeXY(size, size * m_sprRadio);
            Color finalColor = m_sprite.color;
            finalColor.a -= Time.deltaTime * 4f;
            m_sprite.SetColor(finalColor);
            yield return null;
        }

        // Clearing m_sprite ends the shield's visuals. SetPosition no longer touches it because
        // the state is already Over.
        m_sprite.manager.RemoveSprite(m_sprite);
        m_sprite = null;
        yield return null;
    }

    private IEnumerator AnimGone()
    {
        m_sprite.SetColor(Color.black);
        m_sprite.Anchor = Sprite.EnumAnchor.Center;
        Vector3 showPosition = Position + new Vector3(0, Radius * 0.2f, 0f);
        m_sprite.SetPosition(showPosition, false);

        float timer = 0f;
        while (timer < 1.0f)
        {
            timer += Time.deltaTime;
            Color baseColor = m_sprite.color;
            baseColor.r += timer;
            baseColor.g += timer;
            baseColor.b += timer;
            m_sprite.SetColor(baseColor);
            yield return null;
        }

        m_sprite.manager.RemoveSprite(m_sprite);
        m_sprite = null;
        yield return null;
    }

    private IEnumerator AnimGone2()
    {

        m_sprite.SetColor(Color.black);
        m_sprite.Anchor = Sprite.EnumAnchor.Center;
        Vector3 showPosition = Position + new Vector3(0, Radius * 0.2f, 0f);
        m_sprite.SetPosition(showPosition, false);

        // Width shrinks 120 units per second while each colour channel rises 2 per second. With
        // radius 5 it collapses in about 0.083 s.
        float size = Radius * 2f;
        while (size > 0)
        {
            size -= Time.deltaTime * 120;
            // Only the width shrinks. The height stays at full size, so the shield collapses
            // sideways.
            m_sprite.SetSizeXY(size, Radius * 2f * m_sprRadio);
            Color baseColor = m_sprite.color;
            baseColor.r += Time.deltaTime * 2f;
            baseColor.g += Time.deltaTime * 2f;
            baseColor.b += Time.deltaTime * 2f;
            m_sprite.SetColor(baseColor);
            yield return null;
        }

        m_sprite.manager.RemoveSprite(m_sprite);
        m_sprite = null;
    }

    #endregion
}
