// Stand-in for the Unity player: the scene objects and prefabs of the army jobs.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Program
	{
		static List<KeyValuePair<string, Entry[]>> ArmyScenes
		{
			get { return new List<KeyValuePair<string, Entry[]>>(); }
		}

		static List<KeyValuePair<string, Entry[]>> ArmyPrefabs
		{
			get { return new List<KeyValuePair<string, Entry[]>>(); }
		}
	}
}
