using System;
using UnityEngine;

/// <summary>
/// Guid finder.
/// 查找引导中会用到的物体，可在编辑器中手动赋值，也可在代码中赋值
/// 制作时用到的物体，可直接赋值到该脚本上
/// </summary>
public class GuideFinder :MonoBehaviour
{
	/// <summary>
	/// Root object for the macro hand pointer.
	/// </summary>
	public GameObject HandRootMacro;	//宏指令手指的根结点
	/// <summary>
	/// OK button shown during the macro prompt.
	/// </summary>
	public GameObject TutoValidButton;	//宏指令提示OK按钮的
	public GameObject SpriteListenner;	//listenner sprite object
}
