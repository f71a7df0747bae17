/*
 * At Start, tints the widget with the player's colour when a player exists, then applies alpha,
 * which replaces the colour's alpha.
 */
using UnityEngine;

public class SetPlayerColor : MonoBehaviour
{
    public float alpha = 1.0f;

    private void Start()
    {
        if (GameTools.Player != null)
        {
            GetComponent<UIWidget>().color = DataCenter.Instance.player.color;
        }

        GetComponent<UIWidget>().alpha = alpha;
    }
}
