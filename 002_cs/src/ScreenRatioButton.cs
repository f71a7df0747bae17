/*
 * Resizes a sprite's width once at Awake to fit the screen's real aspect ratio, using the UIRoot's
 * manual height as the virtual screen height.
 */
using UnityEngine;

public class ScreenRatioButton : MonoBehaviour
{
    public Vector2 Size_16_9;
    public Vector2 Size_16_10;
    public Vector2 Size_4_3;

    public Camera Camera;


    /// <summary>
    /// The sprite's margin against a 4:3 width is kept at the real aspect. For example,
    /// manualHeight 600, aspect 16/9 and a 700-wide sprite at scale 1 give 800-700=100, then
    /// 1066.7-100, so width 966.
    /// </summary>
    private void Awake()
    {
        UIRoot root = NGUITools.FindInParents<UIRoot>(Camera.gameObject);
        float widthRatio = root.manualHeight * 1.3333334f; //4/3 ratio
        float height = root.manualHeight * Camera.aspect;
        var difference = widthRatio - GetComponent<UISprite>().width * transform.localScale.x;
        var newHeight = height - difference;
        GetComponent<UISprite>().width = (int)(newHeight / transform.localScale.x);
    }

    private void OldAwake()
    {
        Vector2 Size = Size_16_9;

        SCREEN_RATIO ratio = GameTools.GetScreenRation();

        Debug.Log("SCREEN" + ratio);
        if (ratio == SCREEN_RATIO.RATIO_4_3)
        {
            Size = Size_4_3;
        }

        if (ratio == SCREEN_RATIO.RATIO_16_10)
        {
            Size = Size_16_10;
        }


        if (ratio == SCREEN_RATIO.RATIO_16_9)
        {
            Size = Size_16_9;
        }

        Debug.Log(Size);

        GetComponent<UISprite>().width = (int)Size.x;
        GetComponent<UISprite>().height = (int)Size.y;
    }
}
