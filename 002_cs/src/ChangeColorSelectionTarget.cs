/*
 * Forwards each press-down, but not the release, to the selector's ChangeColorTarget with the
 * inspector-set enemy flag.
 */
using UnityEngine;

public class ChangeColorSelectionTarget : MonoBehaviour
{
    public ColorListSelector m_colorSelector;
    public bool setEnemyForColorSelector  = false;

    void OnPress(bool isPressed)
    {
        if (!isPressed)
            return;
        m_colorSelector.ChangeColorTarget(setEnemyForColorSelector);
    }


}
