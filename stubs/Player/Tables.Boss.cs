// Stand-in for the Unity player: the scene objects and prefabs of the boss battles.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Program
	{
		static List<KeyValuePair<string, Entry[]>> BossScenes
		{
			get { return new List<KeyValuePair<string, Entry[]>>(); }
		}

		static List<KeyValuePair<string, Entry[]>> BossPrefabs
		{
			get { return new List<KeyValuePair<string, Entry[]>>(); }
		}
	}
}
