/*
 * Pairs a `GuideCondition` with a `GuideBehavior`, both built from their id and parameter list.
 * `BehaviorExecute` runs the behavior only once the condition is matched. For a normal condition
 * it runs only while `IsExecuted` is false. For a repeat condition it runs on every match and
 * clears `IsMatched`, so the next event triggers it again.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideItem
{
	public GuideCondition Condition;
	public GuideBehavior behavior;
	
	public GuideItem(string behaviorid, List<string> beList,  string conditionid, List<string> conList){
		
		Condition = new GuideCondition(conditionid, conList);
		
		behavior = new GuideBehavior (behaviorid, beList);
			
	}
	
	public void Init(){
		behavior.Init ();
		Condition.Init ();
	}

	public void CheckConditionMatched(){
		Condition.CheckConditionMatched ();
	}
	public void BehaviorExecute(GuideManage manage)
	{
		if (Condition.IsMatched == false)
		{
			return;
		}
		if(Condition.IsRepeat)
		{
			behavior.Execute();
			// Clearing the match here is what makes a repeat condition wait for its next event
			// instead of running every call.
			Condition.IsMatched = false;
		}
		else 
		{
			if(!behavior.IsExecuted)
			{
				behavior.Execute();
			}
		}
	}
	/// <summary>
	/// Sets both flags together; true marks the step as done and matched, and false re-arms it.
	/// </summary>
	public void SetBehaviorExecuted(bool enable){
		Condition.IsMatched = enable;
		behavior.IsExecuted = enable;
	}
	public void CleanListener(){
		Condition.RemoveMsgListener ();
	}
}
