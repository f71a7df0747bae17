// Stand-in for the Unity player: the scene objects and prefabs of battles: training, attack, boss mode, the tutorial's battle, the map editor.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Program
	{
		static List<KeyValuePair<string, Entry[]>> BattleScenes
		{
			get
			{
				return new List<KeyValuePair<string, Entry[]>>
				{
				};
			}
		}

		static List<KeyValuePair<string, Entry[]>> BattlePrefabs
		{
			get
			{
				return new List<KeyValuePair<string, Entry[]>>
				{
				};
			}
		}
	}
}
