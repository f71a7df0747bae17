// Stand-in for the Unity player: the scene objects and prefabs of the combat reports, replays and revenge.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Program
	{
		static List<KeyValuePair<string, Entry[]>> ReportsScenes
		{
			get { return new List<KeyValuePair<string, Entry[]>>(); }
		}

		static List<KeyValuePair<string, Entry[]>> ReportsPrefabs
		{
			get { return new List<KeyValuePair<string, Entry[]>>(); }
		}
	}
}
