// Stand-in for the Unity player: the scene objects and prefabs of the combat reports, replays and revenge.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Program
	{
		static List<KeyValuePair<string, Entry[]>> ReportsScenes
		{
			get
			{
				return new List<KeyValuePair<string, Entry[]>>
				{
					// Another colour of the name screen: a second player of another colour is offered to the first one's search (revenge needs it).
					S("IntroAnim", E("ColorSelector2", typeof(ColorSelector)).With("ColorIndex", 2)),
				};
			}
		}

		static List<KeyValuePair<string, Entry[]>> ReportsPrefabs
		{
			get { return new List<KeyValuePair<string, Entry[]>>(); }
		}
	}
}
