// Stand-in for the Unity player: the scene objects and prefabs of the main map: territories, buildings, tech tree, troops, skills, defence layout.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Program
	{
		static List<KeyValuePair<string, Entry[]>> MainMapScenes
		{
			get
			{
				return new List<KeyValuePair<string, Entry[]>>
				{
				};
			}
		}

		static List<KeyValuePair<string, Entry[]>> MainMapPrefabs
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
