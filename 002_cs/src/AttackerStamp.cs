/*
 * Attacker categories, implicitly numbered Normal 0, TurretGunBarrel 1, Trap 2.
 */
using UnityEngine;

public enum AttackerStamp
{
	Normal,
	TurretGunBarrel, // 炮台上的炮管
	Trap,
}
