/*
 * 
 * 游戏正式版本中不应当出现的编辑器中才0有的Component
 * 
 */

using UnityEngine;

public class UnityEditorComponient : MonoBehaviour
{

    // Use this for initialization
    public void Awake()
    {
        // Destroys its own object at start-up, so anything tagged with this component never
        // survives into play.
        Object.DestroyImmediate(this.gameObject);
    }
}
