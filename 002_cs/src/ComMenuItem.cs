/*
 * One menu entry. ComMenu reads Width as the printed label width, writes back the shared width,
 * and sets Depth. A click forwards to ClickEvent.
 */
using System;
using UnityEngine;

public class ComMenuItem : MonoBehaviour
{
    private UISprite m_bakSpr;

    private UILabel m_label;

    private BoxCollider m_collider; 

    public Action ClickEvent;

    public int Width
    {
        get { return (int)m_label.printedSize.x; }
        set {
            
            // The background is 80 units wider than the value, for example 200 gives 280. The
            // collider follows the sprite's x scale and has a fixed height of 55.
            m_bakSpr.width = value + 80;
            m_collider.size = new Vector3(m_bakSpr.width*m_bakSpr.transform.localScale.x,55,1);
        }
    }

    public string Text
    {
        get { return m_label.text; }
        set { m_label.text = value; }
    }

    void Awake()
    {
        m_collider = GetComponent<BoxCollider>();
        m_label = GetComponentInChildren<UILabel>();
        m_bakSpr = GetComponentInChildren<UISprite>();
    }

    public int Depth
    {
        set
        {
            m_bakSpr.depth = value;
            m_label.depth = value + 1;
        }
        
    }

    public void OnClick()
    {
        if (ClickEvent != null)
        {
            ClickEvent();
        }
    }

}
