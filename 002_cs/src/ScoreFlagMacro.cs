/*
 * Holds a label and a flag sprite as public references and has no behaviour of its own.
 */
using UnityEngine;

public class ScoreFlagMacro : MonoBehaviour
{
    public UILabel Label;
    public UISprite Flag;
    //-----------------------------------------------------------------
}
