/*
 * Drives one thumbnail of a defence unit made of three NGUI widgets: the unit sprite, a count
 * label and the board behind the count. Num and Show each store their own flag and then call
 * UpdateShow, which sets every widget's alpha from both flags, so setting one never undoes the
 * other. SetDefenceSprite chooses the sprite and stacks the widget depths.
 */
using UnityEngine;
using Framework;

public class BattleThumbnailItem : MonoBehaviour {
    const int DEPTH_TRAP	 = 100;
	const int DEPTH_UNTRAP	 = 105;

	public UISprite DefenceSprite;
    public UILabel NumLabel;
    public UISprite Board;

    public int CorpsType
    {
        get;
        set;
    }

    bool m_showNum;
    int m_num;

    bool m_show = true;

    public int Num
    {
        get { return m_num; }
        set {
            m_num = value;
            NumLabel.text = Num.ToString();
            // A count of 1 or less hides the label and board. For example, Num = 3 shows "3",
            // while Num = 1 or Clear leaves only the sprite.
            if (m_num <= 1)
            {
                m_showNum = false;
            }
            else
            {
                m_showNum = true;
            }
            UpdateShow();
        }
    }

    public bool Show
    {
        get {
            return m_show;
        }
        set {
            m_show = value;
            UpdateShow();
        }
    }

    void UpdateShow()
    {
        if (m_show)
        {
            DefenceSprite.alpha = 1;
        }
        else
        {
            DefenceSprite.alpha = 0f;
        }
        if (m_show && m_showNum)
        {
            NumLabel.alpha = 1;
            Board.alpha = 1;
        }
        else
        {
            NumLabel.alpha = 0;
            Board.alpha = 0;
        }
    }

    public void SetDefenceSprite(int type, int level)
    {
        CorpsType = type;
        System.Text.StringBuilder pSpriteName = Utility.GetLogBuilder();
        // Sprite names follow type_level, so type 7 at level 3 gives "7_3".
        pSpriteName.AppendFormat("{0}_{1}", CorpsType, level);
        DefenceSprite.spriteName = pSpriteName.ToString();
		
		// The four listed types draw at depth 100 and all others at 105. The board sits 1 above
		// the sprite and the label 20 above it, so the count stays on top.
		int depth	 = ( ( type == 305 || type == 306 || type == 310 || type == 313 ) ? DEPTH_TRAP : DEPTH_UNTRAP );
		DefenceSprite.depth	 = depth;
		Board.depth	 = depth + 1;
		NumLabel.depth	 = depth + 20;
    }

    public void Clear()
    {
        Num = 0;
    }
}
