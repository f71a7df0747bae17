// Stand-in for DebugConsole (Unify wiki): keeps the watched variables by name; there is no console to draw them on.
using System.Collections.Generic;

public static class DebugConsole
{
	static readonly Dictionary<string, WatchVarBase> s_WatchVars = new Dictionary<string, WatchVarBase>();

	public static void RegisterWatchVar(WatchVarBase watchVar) { s_WatchVars[watchVar.Name] = watchVar; }

	public static void UnRegisterWatchVar(string name) { s_WatchVars.Remove(name); }
}
