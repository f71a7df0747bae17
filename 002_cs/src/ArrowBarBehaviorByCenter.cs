/*
 * Places an arrow sprite on the left or right edge of its parent sprite and pulses its alpha while
 * a check on a linked grid's items reports true; otherwise the sprite stays fully transparent.
 * Each Update copies the grid's sorted flag, refreshes a cached list of the grid's children, runs
 * the side-dependent check, then either zeroes alpha or advances the pulse. The pulse timer and
 * alpha are static, so all instances share one phase.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArrowBarBehaviorByCenter : MonoBehaviour
{

    /// <summary>
    /// Update advances this at half of real time, so with Period 1 one full fade up and down spans
    /// two seconds.
    /// </summary>
    static float s_timer;
    static float s_alpha;
    public enum SideType
    {
        Left,
        Right
    }
    public enum DraggableType
    {
        ItemSelector,
        MercenarySelector
    }
    public enum AnchorType
    {
        Left,
        Bottom
    }
    public SideType Side;
    public Transform Grid;
    public DraggableType Type;
    public bool Sorted;
    public AnchorType Anchor;

    public float Offset = 15f;
    public float Amplitude = 0.1f;
    public float MinAlpha = 0.3f;
    public float Period = 1f;
    private UISprite m_sprite;
    private bool m_enabled = false;
    /// <summary>
    /// Active children of Grid except the first and last; rebuilt only when its count differs from
    /// Grid.childCount.
    /// </summary>
    private List<Transform> m_childCachedList;
    private void Awake()
    {
        if (Side == SideType.Right)
        {
            var width = transform.parent.GetComponent<UISprite>().width;
            var height = transform.parent.GetComponent<UISprite>().height;
            if (Anchor == AnchorType.Left)
            {
                // Half the parent's width puts the arrow on the parent's edge, e.g. width 200
                // gives x = 100 here and -100 for the Left side.
                transform.localPosition = new Vector3(((float)width) * 0.5f,0f,0f);              
            }
            else if(Anchor == AnchorType.Bottom)
            {
            }
            
        }
        else
        {
            var width = transform.parent.GetComponent<UISprite>().width;
            var height = transform.parent.GetComponent<UISprite>().height;
            if (Anchor == AnchorType.Left)
            {
                transform.localPosition = new Vector3(((float)width) * (-0.5f),0f,0f);
            }
            else if(Anchor == AnchorType.Bottom)
            {
            }
            
        }
        // The vertical lift is added after the x placement: 1.27 on CreationMap, 2.5 on any other
        // level.
        if(GlobalsVariables.strCurLevelName == "CreationMap")
        {
            transform.localPosition += new Vector3(0f,1.27f,0f);
        }
        else
        {
            transform.localPosition += new Vector3(0f, 2.5f, 0f);
        }
        m_sprite = this.GetComponent<UISprite>();
        s_alpha = MinAlpha;
        UpdateColorAlpha(0f);
    }
    private void UpdateGridItemsList()
    {
        
        if ((m_childCachedList == null) || (m_childCachedList.Count != Grid.childCount))
        {
            m_childCachedList = new List<Transform>();
            for (int i = 0; i < Grid.childCount; i++)
            {
                // Index 0 and the last index are skipped whatever they hold; inactive or destroyed
                // children are also left out.
                if(i == 0 || (i == (Grid.childCount - 1)) ){                    
                    continue;
                }
                var t = Grid.GetChild(i);
                if (t && NGUITools.GetActive(t.gameObject))
                {
                    m_childCachedList.Add(t);
                }
            }
            if (Sorted)
            {
                m_childCachedList.Sort(UIGrid.SortByName);
            }
        }
    }
    private bool CheckItemsInGrid(int side = 1)
    {
        for (int i = 0; i < m_childCachedList.Count; i++)
        {
            var type = Type;
        }
        return false;
    }
    private bool LookForElementHided()
    {
        if (Side == SideType.Left)
        {
            return CheckItemsInGrid(1);
        }
        else
        {
            return CheckItemsInGrid(-1);
        }
    }
    void Update()
    {//控制箭头特效的地方
        s_timer += Time.deltaTime * 0.5f;
        // Re-read every frame so a rebuilt list is ordered the same way as the grid.
        Sorted = Grid.GetComponent<UIGrid>().sorted;
        
        UpdateGridItemsList();
        m_enabled = LookForElementHided();
        if (!m_enabled)
        {
            UpdateColorAlpha(0f);
            return;
        }
        if (s_timer < Period * 0.5f)
        {
            // Rising half: with Period 1, Amplitude 0.1, MinAlpha 0.3 and s_timer 0.25, alpha is
            // 0.25/0.5*0.1+0.3 = 0.35, peaking at 0.4.
            s_alpha = (s_timer / (Period * 0.5f)) * Amplitude + MinAlpha;
            UpdateColorAlpha(s_alpha);
        }
        else if (s_timer < Period)
        {
            // Falling half mirrors the rise: s_timer 0.75 gives 0.4 - 0.25*0.1/0.5 = 0.35, ending
            // at 0.3.
            s_alpha = Amplitude + MinAlpha - ((s_timer - Period * 0.5f) * Amplitude / (Period * 0.5f));
            UpdateColorAlpha(s_alpha);
        }
        else
        {
            // No alpha is written on the wrap frame; subtracting Period keeps the leftover time so
            // the phase does not drift.
            s_timer -= Period;
        }
    }
    private void UpdateColorAlpha(float alpha)
    {
        Color c = m_sprite.color;
        c.a = alpha;
        m_sprite.color = c;
    }
   
}
