/*
 * A defence icon in the thumbnail view that shows the defence's sprite, draw depth and a stacked
 * count.
 */
using UnityEngine;

public class ThumbItemView : MonoBehaviour
{
    private const int DEPTH_TRAP = 450;
    private const int DEPTH_UNTRAP = 455;
    public UISprite DefenceSprite;
    public UILabel NumLabel;
    public UISprite Board;
    public int corpsType;
    public bool isActive;
    
    private int _count;

    /// <summary>
    /// Setting the count refreshes the label and shows the board only when the count exceeds one.
    /// </summary>
    public int count{
        get{ return _count; }
        set{
            _count = value;
            NumLabel.text = _count.ToString();
            Board.gameObject.SetActive(_count>1);
        }
    }

    /// <summary>
    /// Adds num to the existing count, so repeated calls stack: two calls with num 1 give 2 and
    /// show the board. The sprite name is "type_level".
    /// </summary>
    public void SetView(int type, int level, int num=1)
    {
        corpsType = type;
		isActive = true;
        DefenceSprite.spriteName = string.Format("{0}_{1}", type, level);
        DefenceSprite.MakePixelPerfect();
        
        int depth;
        // Trap types draw at depth 450 and the others at 455; the board sits one above and the
        // label twenty above.
        if (type == (int)cs.EnmCorpsType.GEYSER ||
            type == (int)cs.EnmCorpsType.TESLA ||
            type == (int)cs.EnmCorpsType.BOMB ||
            type == (int)cs.EnmCorpsType.DALLE_TRAP)
        {
            depth = DEPTH_TRAP;
        }
        else
        {
            depth = DEPTH_UNTRAP;
        }
        DefenceSprite.depth = depth;
        Board.depth = depth + 1;
        NumLabel.depth = depth + 20;
        count += num;
    }

	void Update()
	{
		if (isActive) {
			// Scale follows camera zoom: an orthographic size of 10 gives a scale of 6.
			transform.localScale = Vector3.one * Camera.main.orthographicSize * 0.6f;
		}
	}
    
}
