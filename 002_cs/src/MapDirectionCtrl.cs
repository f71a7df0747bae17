/*
 * Places four direction markers around this object at a distance of size and scales them to a
 * quarter of size.
 */
using UnityEngine;

public class MapDirectionCtrl : MonoBehaviour {
    public void SetSize(float size)
    {
        // For example, size 8 puts UpRight at x 8, DownLeft at x -8, DownRight at z -8 and UpLeft
        // at z 8, each scaled to (2, 0, 2).
        Vector3 small = new Vector3(size / 4f, 0, size / 4f);
        // All four children must exist under these exact names, or the calls below fail on a null
        // transform.
        Transform ur = transform.Find("MapDirectionUpRight");
        Transform dl = transform.Find("MapDirectionDownLeft");
        Transform dr = transform.Find("MapDirectionDownRight");
        Transform ul = transform.Find("MapDirectionUpLeft");
        GenericTool.SetXLocal(ur, 1 * size);
        GenericTool.SetXLocal(dl,-1*size);
        GenericTool.SetZLocal(dr, -1 * size);
        GenericTool.SetZLocal(ul, 1 * size);
        ur.localScale = small;
        dl.localScale = small;
        dr.localScale = small;
        ul.localScale = small;
    }
}
