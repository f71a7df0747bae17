/*
 * Exposes one LoopScrollView reference, assigned in the inspector, for other code to reach.
 */
using UnityEngine;

public class LegionScrollView : MonoBehaviour 
{
    public LoopScrollView LoopScrollViewLegion;
}
