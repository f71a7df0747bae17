// Stand-in for the Unity player: the scene objects and prefabs of the start's own screens, dialogs, tips and notices, options, GM console and cheat panel.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Program
	{
		static List<KeyValuePair<string, Entry[]>> ViewScenes
		{
			get
			{
				return new List<KeyValuePair<string, Entry[]>>
				{
				};
			}
		}

		static List<KeyValuePair<string, Entry[]>> ViewPrefabs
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
