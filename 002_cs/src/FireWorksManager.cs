/*
 * Drives a fireworks effect made of sprite particles. Play starts a coroutine that launches shells
 * from up to 30 units of the controlled faction's player squads. Update moves every particle each
 * frame. A shell drops up to three trail particles as it climbs, and when its lifetime runs out it
 * spawns a flash and 100 to 129 sparks. Particles and their sprites are removed once their
 * lifetime goes negative. Initialize must run before Play or Update, because every particle's
 * sprite comes from the batch it creates.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class FireWorksManager
{
	//======================================
	// ATT
	//======================================
	public static FireWorksManager Instance;

    /// <summary>
    /// Null until Initialize. AddShoot adds every particle sprite to this batch, and Update removes
    /// them from it.
    /// </summary>
    SpriteBatchInfos _spriteBatchInfos = null;

    List<Particle> _particles = new List<Particle>();

    /// <summary>
    /// Read before each launch in the coroutine, so clearing it skips any remaining launches while
    /// the coroutine keeps waiting.
    /// </summary>
    bool _canThrowFireworks = true;
		
	//======================================
	// Manager
	//======================================
    public void Initialize()
    {
        Instance = this;
        _spriteBatchInfos = SpriteManager.Instance.CreateSpriteBatch("Fireworks");
    }
    public void Update()
    {
        // Walks backwards so that RemoveAt(i) further down does not shift particles that have not
        // yet been visited this frame.
        for(int i = _particles.Count -1;i >=0 ;--i)
        {
            Particle particle = _particles[i];

            // Velocity is updated first, so the position step already uses this frame's velocity.
            particle.Velocity += particle.Acceleration * Time.deltaTime;
            particle.Sprite.SetPosition(particle.Sprite.offset + ((particle.Velocity) * Time.deltaTime));
            particle.LifeTime -= Time.deltaTime;
            if (particle.Type == 0)   //shoot
            {
                particle.Sprite.SetColor(new Color(0f, 0f, 0f, particle.LifeTime));
            }
            else if (particle.Type == 3)
            {
                // Sparks fade only in their last quarter second; for example, 0.1 s left gives
                // alpha 0.4.
                particle.Sprite.SetColor(new Color(0f, 0f, 0f, particle.LifeTime * 4f));
            }
            else if (particle.Type == 1)
            {
                particle.Sprite.SetColor(new Color(0f, 0f, 0f, particle.LifeTime * 4f));
            }


            // StepTimer starts at 0.25–0.35 s. After each expiry the shell emits one falling trail
            // particle and waits another 0.15–0.2 s, for at most three trail particles (steps 0 to
            // 3).
            particle.StepTimer -= Time.deltaTime;
            if (particle.Type == 0)   //shoot
            {
                if (particle.StepTimer < 0f)
                {
                        if (particle.Step == 0)
                        {
                            particle.Step = 1;
                            particle.StepTimer = Random.Range(0.15f, 0.2f);
                            AddShoot(particle.Sprite.offset, Vector3.up, -5f, 0f, 0.5f, 1f, 1);
                        }
                        else if (particle.Step == 1)
                        {
                            particle.Step = 2;
                            particle.StepTimer = Random.Range(0.15f, 0.2f);
                            AddShoot(particle.Sprite.offset, Vector3.up, -5f, 0f, 0.5f, 1f, 1);
                        }
                        else if (particle.Step == 2)
                        {
                            particle.Step = 3;
                            particle.StepTimer = Random.Range(0.15f, 0.2f);
                            AddShoot(particle.Sprite.offset, Vector3.up, -5f, 0f, 0.5f, 1f, 1);
                        }
                }

                // Runs in the same frame that the shell is removed further down.
                if (particle.LifeTime < 0f)     //Explosion
                {
                    // A 0.25 s flash (type 2), offset from the shell and placed on a very high
                    // draw layer.
                    Particle p = AddShoot(particle.Sprite.offset + new Vector3(-0.5f, 1f, 0.5f), Vector3.up, -0.25f, 0f, 0.25f, 2f, 2);
                    p.Sprite.SetDrawLayer(100000);

                    // The integer overload excludes the maximum, giving 100 to 129 sparks.
                    int sparkCount = Random.Range(100, 130);
                    for (int j = 0; j < sparkCount; ++j)
                    {
                        float angle = Random.Range(0f, (2 * Mathf.PI));
                        // Builds the direction from the camera's up and right axes, so the burst
                        // forms a circle facing the camera.
                        Vector3 dir = Camera.main.transform.up * Mathf.Sin(angle) + Camera.main.transform.right* Mathf.Cos(angle);
                        dir.Normalize();
                        // Each spark flies outward at an integer speed from 20 up to 29, with a
                        // negative acceleration along the same direction that slows it down.
                        Particle pp = AddShoot(particle.Sprite.offset, dir, Random.Range(20, 30), Random.Range(-20, -30), Random.Range(0.6f, 0.9f), Random.Range(2, 6), 3);
                        pp.Sprite.SetRotation((angle - (Mathf.PI / 2f)) * Mathf.Rad2Deg);
                    }
                }
            }
            else if(particle.Type ==2) //explosion
            {
                // Over the flash's 0.25 s life the size grows from 2 to 8.25. Brightness goes from
                // 0 to 1, and alpha peaks at 0.5 halfway through, then falls back to 0.
                float sizeFactor = 2f + (0.25f - particle.LifeTime) * 25f;
                particle.Sprite.SetSizeXY(sizeFactor, sizeFactor);
                float value = 1f - 4f * particle.LifeTime;
                particle.Sprite.SetColor(new Color(value, value, value, Mathf.Sin(value * Mathf.PI) * 0.5f));

            }

            if (particle.LifeTime < 0f)
            {
                _spriteBatchInfos.SpriteBatch.RemoveSprite(particle.Sprite);
                _particles.RemoveAt(i);
            }

        }
    }

    /// <summary>
    /// Plays the shot sound for every particle created, including each trail particle and spark.
    /// Acceleration is applied along the direction, so a negative value brakes the particle. Types
    /// 0 and 1 share the same sprite.
    /// </summary>
    Particle AddShoot(Vector3 position, Vector3 direction, float speed, float acceleration, float lifeTime, float size, int type = 0)
    {
        AudioController.Play("Misc_Fireworks_Shot_Rnd");
        Particle p = new Particle(position);
        p.Velocity = direction * speed;
        p.Acceleration = direction * acceleration;
        p.LifeTime = lifeTime;
        p.StartFade = 0.5f;
        p.StepTimer = Random.Range(0.25f, 0.35f);
        p.Type = type;
        _particles.Add(p);
        
        if (type == 2)
        {
            p.Sprite = _spriteBatchInfos.AddSprite(size, size, "Fireworks_0002", position);
        }
        else if (type == 3)
        {
            p.Sprite = _spriteBatchInfos.AddSprite(size, size, "Fireworks_0003", position);
        }
        else
        {
            p.Sprite = _spriteBatchInfos.AddSprite(size, size, "Fireworks_0001", position);
        }
        // Bounds are refreshed after every added sprite.
        _spriteBatchInfos.SpriteBatch.UpdateBounds();
        return p;
    }

    public void Play()
    {
        // Reset here so that an earlier Stop does not block the new run.
        _canThrowFireworks = true;
        Framework.GameKernel.StartMonoCoroutine(ThrowFireworks());
    }

    public void Stop()
    {
        SpriteManager.Instance.StopCoroutine("ThrowFireworks");
        _canThrowFireworks = false;
    }

    private IEnumerator ThrowFireworks()
    {
        // Collects the units of squads that belong to both the controlled faction and the player
        // team.
        List<Unit> units = new List<Unit>();
        List<Squad> squads = SoldiersManager.Instance.Squads;
        foreach (Squad squad in squads)
        {
            if (squad.FactionsId != BattleDataCenter.Instance.CtrledPlayerFactionId)
                continue;
            if (squad.TeamType != UnitTeamType.Player)
                continue;
            List<Unit> squadUnits = squad.Units;
            foreach (Unit unit in squadUnits)
            {
                units.Add(unit);
            }
        }

        units.Sort();

        // Caps the count at 30 by removing countToRemove units spread evenly from the end: a unit
        // goes wherever (i * countToRemove) / unitCount steps up, e.g. every fourth of 40 units.
        if (units.Count > 30)
        {
            int countToRemove = units.Count - 30;
            int unitCount = units.Count;
            for (int i = units.Count - 1; i > 0; i--)
            {
                if ((i * countToRemove) / unitCount != ((i + 1) * countToRemove) / unitCount)
                {
                    units.RemoveAt(i);
                }
            }
        }
        // Three rounds of launches, 0–0.4 s apart. Between rounds, the integer Random.Range(1, 2)
        // always returns 1, so the pause is 1 second.
        for(int i = 0;i <3;++i)
        {
            foreach(Unit unit in units)
            {
                if (_canThrowFireworks)
                {
                    // The shell rises at 30 and decelerates at 23. At expiry after 1.9 s its
                    // velocity is 30 − 23·1.9 = −13.7, so it bursts slightly after its apex at
                    // about 1.3 s.
                    AddShoot(unit.Position, Vector3.up, 30, -23, 1.9f, 2.5f);
                    unit.Animations.Add(new UnitAnimationWave("panic", 0.3f, 0.6f, 10f, 0f, 0.75f));
                    yield return new WaitForSeconds(Random.Range(0.0f, 0.4f));
                }
            }
            yield return new WaitForSeconds(Random.Range(1, 2));
        }



    }
}

/// <summary>
/// Plain per-particle state that Update mutates in place. The position lives only in the sprite's
/// offset, which AddSprite and SetPosition set.
/// </summary>
class Particle
{
    public Vector3 Velocity;
    public Vector3 Acceleration;
    public Sprite Sprite;
    public float LifeTime;
    public float StartFade;
    public int Type;
    /// <summary>
    /// Counts the trail particles a shell has emitted so far, from 0 to 3.
    /// </summary>
    public int Step;
    public float StepTimer;
    public Particle(Vector3 position)
    {
    }
}
