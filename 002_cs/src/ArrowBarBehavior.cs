/*
 * Positions an arrow sprite at an edge of its parent UISprite and makes it pulse. Start computes
 * the local position from the parent's width and height according to Side and Anchor, raises it
 * slightly depending on the current level name, and sets the sprite to alpha 0. Each frame, a
 * non-center arrow refreshes a cached list of the grid's active inner children and asks
 * LookForElementHided whether to show. It then either hides the sprite or sets its alpha from a
 * timer kept in static fields shared by every instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ArrowBarBehavior : MonoBehaviour
{
	public enum SideType
	{
		Left,
		Right,
		Center
	};

	public enum DraggableType
	{
		ItemSelector,
		MercenarySelector
	};

	public enum AnchorType
	{
		Left,
		Bottom
	};

	public float Offset = 15f;
	public SideType Side;
	public Transform Grid;
	public DraggableType Type;
	public bool Sorted;
	public AnchorType Anchor;
	public float Amplitude = 0.1f;
	public float MinAlpha = 0.3f;
	public float Period = 1f;

	UISprite m_sprite;
	bool m_enabled;
	List<Transform> m_childCachedList;
	/// <summary>
	/// Static, so every non-center instance's Update advances this same timer and all arrows pulse
	/// in step.
	/// </summary>
	static float s_timer;
	static float s_alpha;

	void Start()
	{
		if (Side == SideType.Right)
		{
			float width = transform.parent.GetComponent<UISprite>().width;
			float height = transform.parent.GetComponent<UISprite>().height;
			if (Anchor == AnchorType.Left)
			{
				transform.localPosition = new Vector3(width - Offset, 0, 0);
			}
			else if (Anchor == AnchorType.Bottom)
			{
				transform.localPosition = new Vector3(width * 0.5f- Offset, height * 0.5f, 0);
			}
		}
		else if(Side == SideType.Left)
		{
			float width = transform.parent.GetComponent<UISprite>().width;
			float height = transform.parent.GetComponent<UISprite>().height;
			if (Anchor == AnchorType.Left)
			{
				transform.localPosition = new Vector3(Offset, 0, 0);
			}
			else if (Anchor == AnchorType.Bottom)
			{
				transform.localPosition = new Vector3(-width * 0.5f + Offset, height * 0.5f, 0);
			}
		}
		else//center
		{
			float width = transform.parent.GetComponent<UISprite>().width;
			float height = transform.parent.GetComponent<UISprite>().height;
			if (Anchor == AnchorType.Bottom)
			{
				transform.localPosition = new Vector3(width * 0.5f-Offset, height * 0.5f, 0);
			}
		}

		// Center arrows stop here: they never fetch m_sprite and their Update does nothing, so
		// UpdateColorAlpha must not be called for them.
		if (Side != SideType.Center)
		{
			if (GlobalsVariables.strCurLevelName == "CreationMap")
			{
				transform.localPosition += new Vector3(0, 1.27f, 0);
			}
			else
			{
				transform.localPosition += new Vector3(0, 2.5f, 0);
			}

			m_sprite = GetComponent<UISprite>();

			s_alpha = MinAlpha;
			UpdateColorAlpha(0);
		}
	}

	void UpdateGridItemsList()
	{
		if (m_childCachedList == null || m_childCachedList.Count != Grid.childCount)
		{
			m_childCachedList = new List<Transform>();

			for (int j = 0; j < Grid.childCount; j++)
			{
				// The grid's first and last children are left out of the cache, and so are
				// inactive ones.
				if (j == 0 || j == Grid.childCount - 1)
				{
					continue;
				}

				Transform t = Grid.GetChild(j);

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

	bool CheckItemsInGrid(int side = 1)
	{
		for (int i = 0; i < m_childCachedList.Count; i++)
		{
			switch (Type)
			{
			}
		}

		return false;
	}

	bool LookForElementHided()
	{
		// look only in the direction of the arrow
		return CheckItemsInGrid(Side == SideType.Left ? 1 :-1);
	}

	void Update()
	{
		if (Side != SideType.Center)
		{
			s_timer += Time.deltaTime * 0.5f;

			// The sort flag is copied from the UIGrid every frame before the cache is rebuilt, so
			// it follows the grid's own setting.
			Sorted = Grid.GetComponent<UIGrid>().sorted;

			UpdateGridItemsList();

			m_enabled = LookForElementHided();

			if (!m_enabled)
			{
				UpdateColorAlpha(0);
				return;
			}
			
			// Triangle wave over Period: alpha climbs from MinAlpha to MinAlpha + Amplitude in the
			// first half and falls back in the second. With Period 1, Amplitude 0.1 and MinAlpha
			// 0.3, timer 0.25 gives 0.35 and timer 0.75 gives 0.4 - 0.05 = 0.35.
			if (s_timer < (Period * 0.5f))
			{
				s_alpha = s_timer / (Period * 0.5f) * Amplitude + MinAlpha;
				UpdateColorAlpha(s_alpha);
			}
			else if (s_timer < Period)
			{
				s_alpha = Amplitude + MinAlpha - ((s_timer - Period *0.5f) * Amplitude)/(Period *0.5f);
				UpdateColorAlpha(s_alpha);
			}
			else
			{
				// Wraps the timer back below Period; on this frame the alpha is left as it was.
				s_timer -= Period;
			}
		}
	}

	void UpdateColorAlpha(float alpha)
	{
		Color color = m_sprite.color;

		color.a = alpha;
		
		m_sprite.color = color;
	}
}
