/*
 * Serializable container for a script's top-level nodes and root sequences; each new instance gets
 * a fresh GUID string as ScriptGuid.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ScriptAsset
{
    public List<BehaviorNode> Actions;
    public List<RootSequence> RootSequences;
    public string ScriptGuid = Guid.NewGuid().ToString();

    public ScriptAsset()
    {
        Actions = new List<BehaviorNode>();
        RootSequences = new List<RootSequence>();
    }
}
