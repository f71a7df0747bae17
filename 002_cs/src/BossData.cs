/*
 * Boss category, numbered from 1, and boss info status, from Defeated 0.
 */
using UnityEngine;
using System;

public enum BossCat
{   
	Attack = 1,
	Defence = 2,
	Progress = 3,
}

public enum BossInfoStatus
{
	Defeated = 0,
	Awarded,
	Awardeable,
	NotInvovled, 
	Shareable, 
	Shareless,
}
