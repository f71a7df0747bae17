// Stand-in for the Unity player: the scene objects and prefabs of the shops jobs.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Program
	{
		static List<KeyValuePair<string, Entry[]>> ShopsScenes
		{
			get { return new List<KeyValuePair<string, Entry[]>>(); }
		}

		static List<KeyValuePair<string, Entry[]>> ShopsPrefabs
		{
			get { return new List<KeyValuePair<string, Entry[]>>(); }
		}
	}
}
