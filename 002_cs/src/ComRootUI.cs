/*
 * Lazily creates one persistent UI root from a prefab and hands out its anchor objects, so other
 * windows can be parented under it. The root is built on the first read of Instance and is kept
 * across scene loads.
 */
using System;
using UnityEngine;

public class ComRootUI : MonoBehaviour
{
    [SerializeField]
    private GameObject m_anchorRight;
    [SerializeField]
    private GameObject m_anchorLeft;
    [SerializeField]
    private GameObject m_anchorTop;
    [SerializeField]
    private GameObject m_anchorBottom;
    [SerializeField]
    private GameObject m_anchorCenter;
    public enum Anchor
    {
        Right,
        Left,
        Bottom,
        Top,
        Center,
    }

    static ComRootUI s_instance;
    public static ComRootUI Instance 
    {
        get 
        {
            // Unity's null check is also true after the root object has been destroyed, so a
            // destroyed root is rebuilt on the next read.
            if (s_instance == null)
            {
                UnityEngine.Object res = Resources.Load("UI/Common/ComRootUI");
                GameObject rootObject = UnityEngine.Object.Instantiate(res) as GameObject;
                s_instance = rootObject.GetComponent<ComRootUI>();
                DontDestroyOnLoad(rootObject);
            }

            return s_instance; 
        }
    }

    public GameObject GetAnchor(ComRootUI.Anchor anchor = Anchor.Center)
    {
        switch (anchor)
        {
            case Anchor.Right:
                return m_anchorRight;
            case Anchor.Left:
                return m_anchorLeft;
            case Anchor.Top:
                return m_anchorTop;
            case Anchor.Bottom:
                return m_anchorBottom;
            case Anchor.Center:
                return m_anchorCenter;
            // A value outside the enum, such as (Anchor)9, falls back to the center anchor, the
            // same as the default argument.
            default :
                return m_anchorCenter;
        }
    }
}
