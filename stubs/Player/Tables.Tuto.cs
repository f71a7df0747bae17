// Stand-in for the Unity player: the scene objects and prefabs of the new player's tutorial.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Player
{
	public static partial class Program
	{
		static List<KeyValuePair<string, Entry[]>> TutoScenes
		{
			get
			{
				// The tutorial's scripts are text assets (Resources.Load), shipped under Data/Resources, in the data folder as a build has them.
				InstallResources(Path.Combine(AppContext.BaseDirectory, "Data", "Resources"));
				// The tutorial battle's loader runs the script its object holds (GuideBattleComLoader.Initialize).
				Entry loader = Scenes.Where(s => s.Key == "scene_tuto_micro").SelectMany(s => s.Value).First(e => e.Name == "GuideBattleComLoader");
				if (!loader.Scripts.Contains(typeof(ScriptBehavior)))
					loader.Scripts = loader.Scripts.Concat(new[] { typeof(ScriptBehavior) }).ToArray();
				loader.With("ScriptAsset", Resources.Load<TextAsset>("TutoFight1"));
				return new List<KeyValuePair<string, Entry[]>>();
			}
		}

		static List<KeyValuePair<string, Entry[]>> TutoPrefabs
		{
			get { return new List<KeyValuePair<string, Entry[]>>(); }
		}

		static void InstallResources(string shipped)
		{
			if (!Directory.Exists(shipped)) return;
			foreach (string f in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
			{
				string dst = Path.Combine(Resources.DataRoot, Path.GetRelativePath(shipped, f));
				Directory.CreateDirectory(Path.GetDirectoryName(dst));
				File.Copy(f, dst, true);
			}
		}
	}
}
