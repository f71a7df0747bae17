/*
 * Each LateUpdate keeps this object over WorldPosition via UI's screen mapping and Camera.main,
 * and deactivates it once LifeTime runs out.
 */
using UnityEngine;

internal class WorldToScreenSprite : MonoBehaviour
{
    public float LifeTime;
    public Vector3 WorldPosition = new Vector3();

    private void LateUpdate()
    {
        Vector2 screenPot = UI.Instance.ComputeScreenPosition(WorldPosition);
        transform.position = Camera.main.ScreenToWorldPoint(screenPot);
        LifeTime -= Time.deltaTime;
        if (LifeTime < 0)
        {
            gameObject.SetActive(false);
        }
    }
}
