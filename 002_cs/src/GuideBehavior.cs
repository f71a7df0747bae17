/*
 * Holds one guide behavior: its enum id, its string parameters and a flag showing whether it has
 * run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class GuideBehavior
{
    BehaviorType id;
    string[] param;
    bool isExecuted;

    public GuideBehavior(string behaviorid, List<string> behavList)
    {
        // The id string is parsed as a BehaviorType name; Enum.Parse throws on an unknown name.
        id = (BehaviorType)Enum.Parse(typeof(BehaviorType), behaviorid);
        param = new string[behavList.Count];
        for (int i = 0; i < behavList.Count; i++)
        {
            param[i] = behavList[i];
        }
    }

    public bool IsExecuted
    {
        get
        {
            return isExecuted;
        }
        set
        {
            isExecuted = value;
        }
    }

    public void Init()
    {
 
    }

    public void Execute()
    {
        IsExecuted = true;
        //不考虑条件检查后执行的行为先写在这里
        GuideManage.behaviorMethods.PlayBehavior(id, param);
    }
}
