/*
 * Lets the player pull the chosen mercenary back off a soldier. When a short single-finger press
 * lands on this object, the soldier texture is reset to the default soldiers image. A drag item
 * for that mercenary is then spawned, and releasing it runs the removal path in
 * UIMercenaryDropable.
 */
using UnityEngine;
using cs;

public class MacroSoldierAttack : MonoBehaviour
{
    // Use this for initialization

    void Awake()
    {

    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (MercenariesManager.MercenarySelected == -1)
        {
            return;
        }
        // Fires only for one finger held longer than 0.05 s that has moved less than 10 pixels
        // from where it went down, with no menu open and a ray hit on a MacroSoldierAttack
        // collider.
        if (InputsManager.Instance.InputScreen0.IsDown && !InputsManager.Instance.InputScreen1.IsDown && InputsManager.Instance.InputScreen0.PressedTimer > 0.05f
            && MenusManager.Instance.IsUsed == false
            && Vector2.Distance(InputsManager.Instance.InputScreen0.Position, InputsManager.Instance.InputScreen0.PressedPosition) < 10f
            && HitSoldier())
        {
            // Marks the menu as in use, which stops this check and the scene camera until the drag
            // item's end animation clears the flag.
            MenusManager.Instance.IsUsed = true;
            UITexture texture = GetComponentInChildren<UITexture>();
            Texture2D oldTexture = Resources.Load<Texture2D>("Soldiers");
            Texture2D mask = Resources.Load<Texture2D>("Mask/Soldiers");
            texture.material.SetColor("_MyColor", GameTools.EnemyColor);
            texture.material.SetColor("_TheirColor", DataCenter.Instance.player.color);
            texture.material.SetTexture("_MaskTex", mask);
            texture.mainTexture = oldTexture;
            texture.enabled = false;
            texture.enabled = true;

            CreateItem();
        }
    }

    bool HitSoldier()
    {
        Ray ray = Camera.main.ScreenPointToRay(InputsManager.Instance.InputScreen0.Position);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.collider.gameObject.GetComponent<MacroSoldierAttack>() != null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Spawns the drag item for the selected mercenary with AddMercenary off, so releasing it
    /// clears the selection instead of assigning it.
    /// </summary>
    void CreateItem()
    {
        GameObject draggable = (GameObject)Instantiate(Resources.Load("Macro3/UIMercenaryDropable"), Vector3.zero, Quaternion.identity);
        UITexture texture = draggable.GetComponentInChildren<UITexture>();
        draggable.GetComponent<UIMercenaryDropable>().MercenaryInfos = MercenariesManager.GetMercenary(MercenariesManager.MercenarySelected);
        Texture2D oldTexture = Resources.Load<Texture2D>(draggable.GetComponent<UIMercenaryDropable>().MercenaryInfos.UITextureName);
        Texture2D mask = Resources.Load<Texture2D>("Mask/" + draggable.GetComponent<UIMercenaryDropable>().MercenaryInfos.UITextureName);
        texture.material.SetColor("_MyColor", GameTools.EnemyColor);
        texture.material.SetColor("_TheirColor", DataCenter.Instance.player.color);
        texture.material.SetTexture("_MaskTex", mask);
        texture.mainTexture = oldTexture;
        draggable.GetComponent<UIMercenaryDropable>().AddMercenary = false;
        draggable.GetComponent<UIMercenaryDropable>().StartDragging();
        // Offsets the image 40 units up and -100 on z from the drag item's origin.
        texture.transform.localPosition = new Vector3(0,40,-100);
        draggable.transform.localScale = Vector3.one;
        // Enlarges the item when the camera is zoomed in: an orthographic size of 0.6 gives 1.2 /
        // 0.6 = 2, while any size of 1.2 or more gives 1.
        float factor = Mathf.Max(1f, 1.2f / Camera.main.orthographicSize);
        draggable.transform.localScale = Vector3.one * factor;

    }


}
