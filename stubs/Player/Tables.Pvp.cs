// Stand-in for the Unity player: the scene objects and prefabs of PvP 1v1 and 3v3, combat reports, replays and revenge.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Program
	{
		static List<KeyValuePair<string, Entry[]>> PvpScenes
		{
			get
			{
				return new List<KeyValuePair<string, Entry[]>>
				{
				};
			}
		}

		static List<KeyValuePair<string, Entry[]>> PvpPrefabs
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
