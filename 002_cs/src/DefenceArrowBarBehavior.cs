/*
 * Pulses an arrow sprite's alpha to show that the grid beside it has hidden items further along on
 * one side. Each frame, Update refreshes a cached list of the grid's active inner children. It
 * then asks LookForElementHided whether any hidden item has a visible item beyond it in the
 * direction set by Side. If not, the sprite is hidden; if so, its alpha follows a rising and
 * falling ramp. The timer and alpha are static, so every instance shares them and each instance's
 * Update adds to the timer.
 */
using System.Collections.Generic;
using UnityEngine;

public class DefenceArrowBarBehavior : MonoBehaviour
{
	public enum SideType
	{
		Left,
		Right
	}
    public float Amplitude = 0.1f;
    public float MinAlpha = 0.3f;

    public float Period = 1;

    public SideType Side;
    public Transform Grid;

    private UISprite m_sprite;
	private bool m_enabled;
    private List<Transform> m_childCachedList;

    private static float s_timer;
    private static float s_alpha;

    void Start()
    {
        m_sprite = this.GetComponent<UISprite>();
        s_alpha = MinAlpha;
        UpdateColorAlpha(0f);
    }

	private void UpdateGridItemsList()
	{
        // The first and last grid children are skipped. The list is rebuilt when it is missing or
        // when the grid's child count no longer equals the cached count plus those two.
        if (m_childCachedList == null ||
            m_childCachedList.Count + 2 != Grid.childCount)
        {
            m_childCachedList = new List<Transform>();
            for(int i = 0; i < Grid.childCount; ++i)
            {
                if (i == 0 || i == Grid.childCount - 1)
                    continue;
                Transform child = Grid.GetChild(i);
                if (child && NGUITools.GetActive(child.gameObject))
                {
                    m_childCachedList.Add(child);
                }
            }
        }
    }

    /// <summary>
    /// Returns true when some hidden item has a non-hidden item after it, stepping by side. For
    /// example, with items [hidden, shown] and side 1, i = 0 finds j = 1 shown.
    /// </summary>
    private bool CheckItemsInGrid(int side = 1)
    {
        for (int i = 0; i < m_childCachedList.Count; ++i)
        {
            var script = m_childCachedList[i].GetComponent<DefenceItemSelector>();
            if (script.IsHided())
            {
                for (int j = i + side; j >= 0 && j < m_childCachedList.Count; j += side)
                {
                    script = m_childCachedList[j].GetComponent<DefenceItemSelector>();
                    if (!script.IsHided())
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    private bool LookForElementHided()
	{
        // Left bars search toward higher indices and right bars toward lower ones.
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
    {
        // Halving deltaTime makes one Period of the ramp last 2 * Period seconds.
        s_timer += Time.deltaTime * 0.5f;
		
		UpdateGridItemsList();
		m_enabled = LookForElementHided();
        if (!m_enabled)
        {
            UpdateColorAlpha(0f);
            return;
        }

        // Rising half: with Period 1, Amplitude 0.1 and MinAlpha 0.3, a timer of 0.25 gives 0.25 /
        // 0.5 * 0.1 + 0.3 = 0.35, reaching 0.4 at 0.5.
        if (s_timer < Period * 0.5f)
        {
            s_alpha = (s_timer / (Period * 0.5f)) * Amplitude + MinAlpha;
            UpdateColorAlpha(s_alpha);
        }
        else if(s_timer < Period)
        {
            // Falling half, mirroring the rise: a timer of 0.75 gives 0.4 - 0.25 * 0.1 / 0.5 =
            // 0.35.
            s_alpha = (Amplitude + MinAlpha) - (s_timer - Period * 0.5f) * Amplitude / (Period * 0.5f);
            UpdateColorAlpha(s_alpha);
        }
        else 
        {
            // Wraps the timer back by one Period; the alpha is not updated on this frame.
            s_timer = s_timer - Period;
        }
    }

    void UpdateColorAlpha(float alpha)
    {
        Color c = m_sprite.color;
        // Writes the colour back only when the alpha actually changes.
        if (c.a != alpha)
        {
            c.a = alpha;
            m_sprite.color = c;
        }
    }
}
