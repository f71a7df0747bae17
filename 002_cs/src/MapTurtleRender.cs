/*
 * On start, fills a grid of widthCount by heightCount with turtle unit prefabs spaced 2.5 apart,
 * centred on this object and turned 270 degrees about Y.
 */
using UnityEngine;

public class MapTurtleRender : MonoBehaviour {
	// Use this for initialization
    public int widthCount;
    public int heightCount;
    #region private 
    const float SPACE = 2.5f;
    #endregion
    void Start () {
        Object turtleUnit = Resources.Load("MapEditor/DefenceObj/MapTurtleUnit");
        // For example, widthCount 3 gives an X offset of 2.5, so the columns land at -2.5, 0 and
        // 2.5. A count of zero creates nothing.
        Vector3 offset = new Vector3((widthCount - 1) / 2f * SPACE, 0, (heightCount - 1) / 2f * SPACE);
        for (int i = 0; i < heightCount; i++) {
            for (int j = 0; j < widthCount; j++) {
                GameObject unit = Instantiate(turtleUnit, Vector3.zero, Quaternion.Euler(0, 270, 0)) as GameObject;
                unit.transform.SetParent(transform);
                unit.transform.localPosition = new Vector3(SPACE * j, 0, SPACE * i) - offset;
            }
        }
	}


}
