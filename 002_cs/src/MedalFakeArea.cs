/*
 * ClickMedal turns off this object's collider unless AllowDisable is false.
 */
using UnityEngine;

public class MedalFakeArea : MonoBehaviour {
    public bool AllowDisable = true;
    
    private void ClickMedal()
    {
        if (AllowDisable == false)
            return;
        collider.enabled = false;
    }
}
