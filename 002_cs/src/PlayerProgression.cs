/*
 * A singleton, set in Awake, holds the level table; the list is not serialized, so code must fill
 * it before LevelMax or GetLevelInfos are used.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LevelInfos
{
	public int Level;
	public int Xp;
	public enum BonusInfo
	{
		None,
		Territory
	}
	public BonusInfo	Bonus;
}

public class PlayerProgression : MonoBehaviour {
    public static PlayerProgression Instance;

    [System.NonSerialized, HideInInspector]
    public List<LevelInfos> LevelInfos;

    public int DefaultMapCost = 100;

    void Awake() {
        Instance = this;
    }

    public int LevelMax {
        get { return LevelInfos.Count; }
    }

	public LevelInfos GetLevelInfos(int levelIndex)
	{
		foreach (LevelInfos info in LevelInfos) {
			if(info.Level == levelIndex)
				return info;
		}
		// No match falls back to the last entry: a table for levels 1 to 10 asked for 15 returns
		// level 10's entry; an empty list throws here.
		return LevelInfos[LevelInfos.Count - 1];
	}
}
