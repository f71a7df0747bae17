/*
 * Remembers which scene was left in the static LastScene, then loads the requested level. One
 * overload uses the current level name; the other uses the name given.
 */
using UnityEngine;

class ScenesManager
{
   public static string LastScene = null;

   public static void LoadMicroLevel(string levelName)
   {
       LastScene = GlobalsVariables.strCurLevelName;
       Utility.LoadLevel(levelName);
   }

   public static void LoadMicroLevel(string levelName, string lastScene)
   {
       LastScene = lastScene;
       Utility.LoadLevel(levelName);
   }
}
