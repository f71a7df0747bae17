/*
 * Action node that loads a script asset from TextAssetLocation and starts it on a shared
 * GameObject, then reports Success at once.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("Common")]
public class ExecuteScriptAction : BehaviorNode
{
	public string TextAssetLocation;
	public string ScriptName;

    private static GameObject s_go;

	public ExecuteScriptAction() { }


	protected override NodeState UpdateInternal(float dt)
	{


        // One static GameObject serves every node of this type and is recreated if it was
        // destroyed; each run adds another ScriptBehavior component to it.
        if (s_go == null)
        {
            s_go = new GameObject("ScriptExecuter");
        }
       
        var scriptBehavior = s_go.AddComponent<ScriptBehavior>();

        ScriptAsset script = ScriptAssetsManager.GetScript(TextAssetLocation);

		scriptBehavior.Initialize(script,0.2f);
        scriptBehavior.BehaviorTreeName = ScriptName;
        scriptBehavior.Execute(null);

        return NodeState.Success;

    }

	protected override BehaviorNode CopyInternal()
	{
        var node = new ExecuteScriptAction();
		node.TextAssetLocation = TextAssetLocation;
		node.ScriptName = ScriptName;
		return node;
	}
}
