/*
 * Fires a timed burst of shots from a van. Initialise copies the settings, spaces the ranges
 * evenly from rangemin toward rangemax, and starts ShootCoroutine on the core-play coroutine
 * manager. Each shot targets a ground point ahead of this transform. If that point lies inside an
 * energy shield, the shield takes the van's attack instead. Otherwise it plays sound and an
 * explosion, damages enemies beside the van unless FXOnly is set, and spawns a pooled effect under
 * FXRoot. After the last shot the object returns itself to its pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShooterRafale : MonoBehaviour
{
    public int nbShoot = 12;
    public float coolDown = .03f;
    public float Rangemin = 6;
    public float RangeStep = 1.5f;
    public bool FXOnly = false;
    public GameObject FXRoot;
    public GameObject FX;

    public int EmitterItemIndex;

    Van m_unit;

    public void Initialise(Van unit, int shootcount, float shootCountdown, float rangemin, float rangemax, int emitterIndex = -1)
    {
        m_unit = unit;
        nbShoot = shootcount;
        coolDown = shootCountdown;
        Rangemin = rangemin;
        // For example, rangemin 6, rangemax 12 and 4 shots give a step of 1.5 and ranges 6, 7.5,
        // 9, 10.5; rangemax itself is never reached.
        RangeStep = (rangemax - rangemin) / shootcount;
		EmitterItemIndex = emitterIndex;
        CorePlayManager.CoroutineMgr.RunCoroutine(ShootCoroutine());

    }

    IEnumerator<float> ShootCoroutine()
    {
        List<float> ranges = new List<float>();
        for (int i = 0; i < nbShoot; i++)
        {
            ranges.Add(Rangemin + i * RangeStep);
        }

        // Sorting puts the nearest shot first even when rangemax is below rangemin.
        ranges.Sort();
        for (int i = 0; i < nbShoot; i++)
        {
            Vector3 position = transform.position + transform.forward * ranges[i];
            // Flattened to the ground plane before the shield test.
            position.y = 0;
            EnergyShield shield = EnergyShield.IsInOneShield(position);

            if (shield == null)
            {
				if( FXOnly != true ) {

					ShootAt(position);

					Vector3 dir;
					// The side comes from the parent's name: "Left" turns the van's direction 90°
					// left, anything else 90° right. Damage lands at the van's position offset
					// sideways by the same range, not at the forward point used for effects.
					if (transform.parent.name.Contains("Left"))
					{
						dir = Quaternion.Euler(0, -90, 0) * m_unit.m_direction;
					}
					else
					{
						dir = Quaternion.Euler(0, 90, 0) * m_unit.m_direction;
					}

					DoDamage(m_unit.Position + (dir * ranges[i]));
				}

                //pool management
                GameObject fx = PoolManager.Spawn(FX);

                fx.transform.parent = FXRoot.transform;
                fx.transform.localPosition = Vector3.zero;
                fx.transform.localRotation = Quaternion.identity;
            }
            else
            {
                float attack = m_unit.GetBattleStats(CorePlayStatsAttributeType.Attack);
                shield.Hit(attack);

            }

            // The wait also follows the final shot, before despawning.
            yield return CorePlayManager.CoroutineMgr.WaitForSeconds(coolDown);
        }

        GetComponent<PoolObject>().Despawn();
    }

    void ShootAt(Vector3 position)
    {
        AudioController.Play("Fight_Merc_Schwarzy_Ricochets");

        string path = "Fight_Veh_Van0{0}_Shoot_Rnd";
        // The van's level fills the {0} slot to choose the per-level shot sound.
        string paramStr = path.Replace("{0}", m_unit.m_monoBehaviour.Level.ToString());
        AudioController.Play(paramStr);

        // pool management
        GameObject fx = PoolManager.Spawn(Resources.Load("Feedbacks/LittleExplosion") as GameObject, position, Quaternion.identity);
        fx.GetComponent<SpriteColorSwitcher>().enabled = true;
    }

    void DoDamage(Vector3 shootPosition)
    {
        List<Squad> squads = SoldiersManager.Instance.Squads;
        for (int i = 0; i < squads.Count; ++i)
        {
            Squad squad = squads[i];
            if (BattleDataCenter.Instance.IsEnemey(squad.FactionsId, m_unit.Squad.FactionsId) == false)
            {
                continue;
            }

            for (int j = squad.Units.Count - 1; j >= 0; --j)
            {
                // Distances are compared squared on the XZ plane, so ShootDamage acts as the hit
                // radius around the shot point.
                if (squad.Units[j].Position.GetDistanceWithoutYSq(shootPosition) < (m_unit.m_monoBehaviour.ShootDamage * m_unit.m_monoBehaviour.ShootDamage))
                {
                    PartBullet.DoSingelAttack(m_unit, squad.Units[j], 0, AttackerStamp.Normal, false);
                }
            }
        }

        // These editor-only lines show the hit radius along and against the van's direction.
        Debug.DrawLine(shootPosition, shootPosition + m_unit.m_direction * m_unit.m_monoBehaviour.ShootDamage);
        Debug.DrawLine(shootPosition, shootPosition + (-m_unit.m_direction) * m_unit.m_monoBehaviour.ShootDamage);
    }
}
