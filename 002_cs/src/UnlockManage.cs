/*
 * Holds a list of button GameObjects and an Init method taking a scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnlockManage
{
    public List<GameObject> Buttons;

    public void Init(SceneEnum scene)
    {
    }
}
