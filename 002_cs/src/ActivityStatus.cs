/*
 * Activity progress states, implicitly numbered Locked 0, Unlocked 1, Completed 2.
 */
using UnityEngine;

public enum ActivityStatus
{
	Locked,
	Unlocked,
	Completed,
}
