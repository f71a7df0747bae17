/*
 * Sets a clipped NGUI panel's width at start to suit the screen ratio, then resets its drag
 * position. The width comes from per-ratio fields, or from the camera aspect when
 * FreeResolutionMatching is set. A child MercenaryGrid is moved to a per-ratio x.
 */
using UnityEngine;

public class UIResizablePanel : MonoBehaviour
{
    public bool FreeResolutionMatching = false;
    public Camera ShopCamera;
    public float Width_16_9 = 800;
    public float Width_16_10 = 800;
    public float Width_4_3 = 510;
    public bool KeepStartPoint = true;

    void Start()
    {
        // The 16:9 width is the default for ratios other than the three checked below.
        float widthOfPanel = Width_16_9;

        SCREEN_RATIO screenRatio = GameTools.GetScreenRation();

        if (screenRatio == SCREEN_RATIO.RATIO_4_3)
        {
            widthOfPanel = Width_4_3;
        }
        if (screenRatio == SCREEN_RATIO.RATIO_16_10)
        {
            widthOfPanel = Width_16_10;
        }
        if (screenRatio == SCREEN_RATIO.RATIO_16_9)
        {
            widthOfPanel = Width_16_9;
        }
        UIPanel panel = GetComponent<UIPanel>();

        if (FreeResolutionMatching)
        {
            // Scales 1000 by the aspect relative to 4:3: a 16:9 camera (about 1.778) gives about
            // 1333.
            widthOfPanel = 1000 * ShopCamera.aspect / 1.3333334f;
        }

        float x = panel.clipRange.x;
        if (KeepStartPoint)
        {
            // Moves the clip centre by half the extra width beyond 4:3, keeping the left edge
            // fixed: width 800 gives x += 145.
            x += ((widthOfPanel - Width_4_3) / 2);
        }
        panel.clipRange = new Vector4(x, panel.clipRange.y, widthOfPanel, panel.clipRange.w);//会造成窗口大小为4/3的时候中心点偏移
        Transform merGrid = transform.Find("MercenaryGrid");

        if (merGrid != null)
        {
            ReplaceMercenaryGrid(merGrid, screenRatio);
        }
        // Recomputes the drag position against the new clip range.
        this.GetComponent<UIDraggablePanel>().ResetPosition();
    }

    void Update()
    {

    }

    void ReplaceMercenaryGrid(Transform mercGrid, SCREEN_RATIO screenRatio)
    {
        if (screenRatio == SCREEN_RATIO.RATIO_4_3)
        {
            mercGrid.transform.localPosition = new Vector3(-240, 35.5f, 0);
        }
        if (screenRatio == SCREEN_RATIO.RATIO_16_10)
        {
            mercGrid.transform.localPosition = new Vector3(-300, 35.5f, 0);
        }
        if (screenRatio == SCREEN_RATIO.RATIO_16_9)
        {
            mercGrid.transform.localPosition = new Vector3(-360, 35.5f, 0);
        }
    }
}
