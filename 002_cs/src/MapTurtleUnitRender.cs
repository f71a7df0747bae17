/*
 * Sets up a single turtle unit on start. It scales the unit up by 1.3, tints its meshes with the
 * saved player colour, and adds a soldier renderer child at its centre.
 */
using UnityEngine;
using Framework;

public class MapTurtleUnitRender : MonoBehaviour {

    public GameObject[] MeshRenderers;

	// Use this for initialization
	void Start () {
        transform.localScale = Vector3.one * 1.3f;
        SetMaterialColor();
        InitializeSprite();
	}

    private void SetMaterialColor()
    {
        // The same saved colour feeds both shader properties, so every entry in MeshRenderers must
        // have a renderer.
        Color color = PlayerPrefsX.GetColor("PlayerColor");
        for (int i = 0; i < MeshRenderers.Length; i++)
        {
            MeshRenderers[i].renderer.material.SetColor("_MyColor", color);
            MeshRenderers[i].renderer.material.SetColor("_TheirColor", color);
        }
    }

    Sprite m_sprite;
    void InitializeSprite()
    {
        GameObject spriteRenderer = Instantiate(Resources.Load("MapEditor/DefenceObj/MapSoldierRender")) as GameObject;
        spriteRenderer.transform.SetParent(transform);
        spriteRenderer.transform.localPosition = Vector3.zero;
    }
}
