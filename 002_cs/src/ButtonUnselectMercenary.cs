/*
 * Behaviour with a private OnClick handler whose body is empty.
 */
using UnityEngine;

public class ButtonUnselectMercenary : MonoBehaviour
{
    private void OnClick()
    {

    }
}
