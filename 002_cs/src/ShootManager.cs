/*
 * Manages the live bullets in a battle, recycling finished ones through one free list per bullet
 * type. The Add*Shoot methods take a bullet from its pool or construct a new one, set its speed,
 * lifetime and team texture, and append it to the live list. LogicUpdate advances each live bullet
 * and returns finished ones to their pool, and RenderStateUpdate forwards render updates.
 * GetStateHash folds every live bullet into one value. The Shoot* and other Add* helpers instead
 * spawn pooled GameObjects that are never added to the live list, so they take no part in updates
 * or the state hash.
 */
using System;
using System.Collections.Generic;
using LockStep;
using UnityEngine;

public class ShootManager : IStateHash
{
    public enum ShootType
    {
        Shoot,
        Explosive,
        Special
    }
    /// <summary>
    /// Live bullets, in the order they were added; pooled ones are moved out of this list once they
    /// stop working.
    /// </summary>
    private List<BaseBullet> m_bullets = new List<BaseBullet>();
    public SpriteBatchInfos shootSpriteBatch { get; set; }
    public SpriteBatchInfos shootOppoSpriteBatch { get; set; }
    public SpriteBatchInfos shadowsSpriteBatch { get; set; }

    /// <summary>
    /// Free lists per concrete type; CreateShoot takes from the front and LogicUpdate appends to
    /// the back.
    /// </summary>
    private List<Shoot> m_poolShoot = new List<Shoot>();
    private List<ShootExplosive> m_poolExplosive = new List<ShootExplosive>();
    private List<ShootSpecial> m_poolSpecial = new List<ShootSpecial>();

    public void Initialize()
    {
        shootSpriteBatch = SpriteManager.Instance.CreateSpriteBatch("Shoot", -1);
        shootOppoSpriteBatch = SpriteManager.Instance.CreateSpriteBatch("ShootOppo", -1);
        shadowsSpriteBatch = SpriteManager.Instance.CreateSpriteBatch("Shadows", -1);
    }

    public void LogicUpdate(float dt)
    {
        // Iterating backwards lets RemoveAt drop the current entry without skipping the next one.
        for (int i = this.m_bullets.Count - 1; i >= 0; i--)
        {
            BaseBullet baseBullet = this.m_bullets[i];
            baseBullet.LogicUpdate(dt);
            if (!baseBullet.IsWorking())
            {
                this.m_bullets.RemoveAt(i);
                // Type tests run Special, then Explosive, then Shoot; a finished bullet matching
                // none of them is removed from the live list but not pooled.
                if (baseBullet is ShootSpecial)
                {
                    ShootSpecial shootSpecial = baseBullet as ShootSpecial;
                    shootSpecial.Reset();
                    this.m_poolSpecial.Add(shootSpecial);                    
                    continue;
                }
                else if (baseBullet is ShootExplosive)
                {
                    ShootExplosive shootExplosive = baseBullet as ShootExplosive;
                    shootExplosive.Reset();
                    this.m_poolExplosive.Add(shootExplosive);                    
                    continue;
                }
                else if (baseBullet is Shoot)
                {
                    Shoot shoot = baseBullet as Shoot;
                    shoot.Reset();
                    this.m_poolShoot.Add(shoot);                    
                    continue;
                }              
            }
        }
    }

    public void RenderStateUpdate(float dt)
    {
        foreach (var bullet in this.m_bullets)
        {
            bullet.RenderStateUpdate(dt);
        }
    }

    public void AddSectorShoot(SectorBulletParameter bullet, Vector3 position, Unit source, Unit target, int attackIndex, float distance, Vector3 direction, string overrideName = "", bool disappear = true)
    {
        AudioController.Play("shotgun_attack1");

        // Spreads density+1 bullets evenly across the arc around Y, e.g. angle 60 and density 4
        // give a step of 15 and headings -30, -15, 0, 15, 30 relative to direction.
        float deltaAngle = bullet.angle / Mathf.Clamp(bullet.density, 1, 36);
        float startAngle = -bullet.angle * 0.5f;
        for (int i = 0; i <= bullet.density; i++)
        {
            Quaternion rotation = Quaternion.Euler(0f, startAngle + i * deltaAngle, 0f);
            ShootExplosive shootExplosive = CorePlayManager.Instance.ShootMgr.AddExplosiveShoot(bullet, position, source, target, attackIndex, distance, rotation * direction, overrideName, disappear);
            shootExplosive.IsAttackDestroy = true;
            shootExplosive.SetRotation();
            
        }
    }

    /// <summary>
    /// 发射新子弹
    /// </summary>
    public Shoot AddShoot(BulletParameter bullet, Vector3 position, Unit source, Unit target, int attackIndex, float distance, Vector3 direction, string overrideName = "")
    {
        AudioController.Play("Fight_Ply_Shoot_Rnd");

        // Null means the pool was empty, so a fresh instance is built; otherwise AsNew
        // reinitialises the recycled one.
        Shoot shoot = CreateShoot<Shoot>(ShootType.Shoot);
        if (shoot == null)
        {
            shoot = new Shoot(position, source, target, attackIndex);
        }
        else
        {
            shoot.AsNew(position, source, target, attackIndex);
        }

        // Speed is drawn from the LockStep random generator, so each call advances its sequence.
        float speed = LockStep.LSRandom.Range(40f, 80f);
        // Lifetime is the time to cover distance minus one unit, e.g. distance 31 at speed 60
        // gives 0.5; Max(1, speed) keeps the divisor at least 1.
        float lifeTime = (distance - 1) / Mathf.Max(1, speed);

        // direction is not normalised here, so its length scales the velocity.
        shoot.Bullet.Velocity = direction * speed;
        shoot.LifeTime = lifeTime;
        shoot.HasExplodeEffect = bullet.hasExplodeEffect;
        m_bullets.Add(shoot);

		string textureName;
		bool forMyTeam;

		// Any faction not hostile to the controlled player counts as the player's team here.
		if (!BattleDataCenter.Instance.IsEnemey(source.Squad.FactionsId, BattleDataCenter.Instance.CtrledPlayerFactionId))
		{
            textureName = "shootYellow";
			forMyTeam = true;
		}
		else
		{
            textureName = "shootRed";
            forMyTeam = false;
		}

		// An override changes only the texture; forMyTeam still follows the faction test.
		if (!string.IsNullOrEmpty(overrideName))
		{
            textureName = overrideName;
		}

		shoot.Render.Init(bullet.size, textureName, position, forMyTeam);
        shoot.SetRotation();
        return shoot;
    }

    public ShootExplosive AddExplosiveShoot(AOEBulletParameter bullet, Vector3 position, Unit source, Unit target, int attackIndex, float distance, Vector3 direction, string overrideName = "", bool disappear = true)
    {
        float lifeTime = bullet.lifeTime;
        // A configured lifetime under 0.001 is treated as unset and replaced by the travel time
        // over distance minus one unit.
        if (lifeTime < 0.001f)
        {
            lifeTime = (distance - 1) / Mathf.Max(1, bullet.speed);
        }

        ShootExplosive shoot = CreateShoot<ShootExplosive>(ShootType.Explosive);
        if (shoot == null)
        {
            shoot = new ShootExplosive(position, bullet.radius, lifeTime, source, target, attackIndex);
        }
        else
        {
            shoot.AsNew(position, bullet.radius, lifeTime, source, target, attackIndex);
        }
        shoot.Speed = bullet.speed;
        shoot.Disappear = disappear;
        // Destination uses the derived lifeTime, so an unset lifeTime still yields a point along
        // direction.
        shoot.Destination = position + direction * bullet.speed * lifeTime;

        shoot.Bullet.Velocity = direction * bullet.speed;
        shoot.HasExplodeEffect = bullet.hasExplodeEffect;
        m_bullets.Add(shoot);

        string textureName;
        bool forMyTeam;

        // Unlike AddShoot, only the controlled player's own faction counts as its team here.
        if (source.Squad.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            textureName = "shootYellow";
            forMyTeam = true;
        }
        else
        {
            textureName = "shootRed";
            forMyTeam = false;
        }

        if (!string.IsNullOrEmpty(overrideName))
        {
            textureName = overrideName;
        }

        shoot.Render.Init(bullet.size, textureName, position, forMyTeam);
        return shoot;
    }


    public ShootSpecial AddSpecialShoot(BulletParameter bullet, Vector3 position, Unit source, Unit target, int attackIndex,
        float distance, Vector3 direction, string textureName, float damageRadius = 2, bool killUnits = false)
    {
        float lifeTime = bullet.lifeTime;
        if (lifeTime < 0.001f)
        {
            lifeTime = (distance - 1) / Mathf.Max(1, bullet.speed);
        }


        ShootSpecial shoot = CreateShoot<ShootSpecial>(ShootType.Special);

        if (shoot == null)
        {
            shoot = new ShootSpecial(position, source, target, attackIndex);
        }
        else
        {
            shoot.AsNew(position, source, target, attackIndex);
        }
        shoot.LifeTime = lifeTime;
        shoot.KillUnits = killUnits;
        shoot.Speed = bullet.speed;
        shoot.HasExplodeEffect = bullet.hasExplodeEffect;
        shoot.Bullet.IgnorePush = true;
        // Normalising makes the velocity magnitude exactly bullet.speed; Vector3 is a struct, so
        // the caller's vector is unchanged.
        direction.Normalize();
        shoot.Bullet.DamageRange = damageRadius;
        shoot.Bullet.Velocity = direction * bullet.speed;
        m_bullets.Add(shoot);
        shoot.Render.Init(bullet.size, textureName, position, source.Squad.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId);
        // Render rotation uses UnityEngine.Random, not LSRandom, and the int overload gives a
        // start angle from 0 to 359.
        shoot.Render.RotationSpeed = 5000f;
        shoot.Render.Rotation = UnityEngine.Random.Range(0, 360);
        return shoot;
    }


    /// <summary>
    /// Coroutine-style walk that applies CheckPathLifeTime(origin) to each live explosive bullet,
    /// pausing after explosive bullets at indices divisible by 3.
    /// </summary>
    public System.Collections.Generic.IEnumerator<float> CheckExplosiveShootPath(Vector3 origin)
    {
        // The i < Count bound guards against the list shrinking while the enumerator is suspended
        // between yields.
        for (int i = this.m_bullets.Count - 1; i >= 0 && i < this.m_bullets.Count; i--)
        {
            var bullet = m_bullets[i];
            if (!(bullet is ShootExplosive))
            {              
                continue;
            }
            ShootExplosive shoot = bullet as ShootExplosive;
            shoot.CheckPathLifeTime(origin);
            if (i % 3 == 0)
            {
                yield return 0f;
            }            
        }
    }

    /// <summary>
    /// 发射反坦克子弹.
    /// </summary>
    public void ShootBulletAntiTank(Vector3 position, Vector3 direction, Unit source, Unit target, int attackIndex)
    {
        // Spawns two units ahead of position along direction.
        GameObject go = PoolManager.Spawn("BulletAntiTank", position + direction * 2f, Quaternion.identity);

        var bulletAntiTank = go.GetComponent<BulletAntiTank>();
        bulletAntiTank.Initial(direction, source, target, attackIndex);
    }

    /// <summary>
    /// 射击小弹壳.
    /// </summary>
    public Shell ShootShell(Vector3 spawnPos, Vector3 scale, string name)
    {
        // Resources.Load runs on every call; the spawned object is positioned, scaled, renamed and
        // has its child renderer re-enabled before its Shell component is returned.
        GameObject go = PoolManager.Spawn(Resources.Load("Soldiers/Shell1") as GameObject);
        go.transform.position = spawnPos;
        go.transform.localScale = scale;
        go.SetActive(true);
        go.name = name;
        go.GetComponentInChildren<Renderer>().enabled = true;
        return go.GetComponent<Shell>();
    }

    public ShootBeSheep ShootBeSheep(Vector3 spawnPos, Vector3 scale, string name)
    {
        GameObject go = PoolManager.Spawn(Resources.Load("Soldiers/ShootBeSheep") as GameObject);
        go.transform.position = spawnPos;
        go.transform.localScale = scale;
        go.SetActive(true);
        go.name = name;
        go.GetComponentInChildren<Renderer>().enabled = true;
        return go.GetComponent<ShootBeSheep>();
    }

    /// <summary>
    /// 火矩弹.
    /// </summary>
    public ShootFireBomb AddFireBombShoot(Vector3 spawnPos, Vector3 scale, string name)
    {
        // Same spawn-and-configure steps as ShootShell, but the name is set before activation.
        GameObject go = PoolManager.Spawn(Resources.Load("Prefab/Bullet/FireBomb") as GameObject);
        go.transform.position = spawnPos;
        go.transform.localScale = scale;
        go.name = name;
        go.SetActive(true);
        go.GetComponentInChildren<Renderer>().enabled = true;

        return go.GetComponent<ShootFireBomb>();
    }

    /// <summary>
    /// 扇形弹.
    /// </summary>
    public ShootSectorBullet AddSectorBulletShoot(Vector3 spawnPos, Vector3 scale, string name)
    {
        GameObject go = PoolManager.Spawn(Resources.Load("Prefab/Bullet/SectorBullet") as GameObject);
        go.transform.position = spawnPos;
        go.transform.localScale = scale;
        go.name = name;
        go.SetActive(true);
        go.GetComponentInChildren<Renderer>().enabled = true;

        return go.GetComponent<ShootSectorBullet>();
    }

    /// <summary>
    /// 激光弹.
    /// </summary>
    public ShootLaserBullet AddLaserBulletShoot(Vector3 spawnPos, string name)
    {
        GameObject go = PoolManager.Spawn("LaserBullet");
        go.transform.position = spawnPos;
        
        go.SetActive(true);

        return go.GetComponent<ShootLaserBullet>();
    }

    /// <summary>
    /// 暴风火焰弹.
    /// </summary>
    public ShootStormBullet AddStormBulletShoot(Vector3 spawnPos, string name)
    {
        GameObject go = PoolManager.Spawn(Resources.Load("Prefab/Bullet/StormBullet") as GameObject);
        go.transform.position = spawnPos;        
        go.SetActive(true);        

        return go.GetComponent<ShootStormBullet>();
    }

    /// <summary>
    /// 刀盾兵.
    /// </summary>
    public ShootSurroundBullet AddSurroundShoot(Vector3 spawnPos, Vector3 scale, string name)
    {
        AudioController.Play("ninja_attack1");
        // Spawned by pool key rather than from a loaded prefab.
        GameObject go = PoolManager.Spawn("SurroundBullet");
        go.transform.position = spawnPos;
        go.transform.localScale = scale;
        go.SetActive(true);
        go.GetComponentInChildren<Renderer>().enabled = true;

        return go.GetComponent<ShootSurroundBullet>();
    }


    #region State Hash

    public int GetStateHash()
    {
        // The hash starts from a fixed seed, so an empty list returns that seed.
        int hash = (int)(2058005162L);
        foreach (var shoot in m_bullets)
        {
            // XOR makes the result independent of list order, and any two bullets with equal
            // hashes cancel each other out.
            hash ^= shoot.GetStateHash();
        }

        return hash;
    }

    #endregion



    /// <summary>
    /// Returns null when the chosen pool is empty, and callers then construct a new bullet.
    /// </summary>
    private T CreateShoot<T>(ShootType type)
        where T : class
    {
        T t = null;
        switch (type)
        {
            case ShootType.Shoot:
                if (m_poolShoot.Count > 0)
                {
                    // If the pooled item is not a T, as yields null, yet the item is still removed
                    // from the pool.
                    t = m_poolShoot[0] as T;
                    m_poolShoot.RemoveAt(0);
                }
                break;
            case ShootType.Explosive:
                if (m_poolExplosive.Count > 0)
                {
                    t = m_poolExplosive[0] as T;
                    m_poolExplosive.RemoveAt(0);
                }
                break;
            case ShootType.Special:
                if (m_poolSpecial.Count > 0)
                {
                    t = m_poolSpecial[0] as T;
                    m_poolSpecial.RemoveAt(0);
                }
                break;
        }
        return t;
    }

}
