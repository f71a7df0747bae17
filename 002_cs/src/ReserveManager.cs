/*
 * Shows or hides the Reserve object on request.
 */
using UnityEngine;

public class ReserveManager : MonoBehaviour
{
    public GameObject Reserve;

    public void ActiveReserve(bool enable)
    {
        Reserve.SetActive(enable);
    }
}
