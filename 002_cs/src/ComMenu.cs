/*
 * A single shared popup menu: GetMemu creates it on first use from a resource prefab, which builds
 * five hidden option rows, and by default hides every row again. AddItem takes the first hidden
 * row, or adds a new one, then sets its label and a click action that runs the caller's callback
 * and then closes the menu. Show parents the menu at a point, widens every visible row to the
 * widest one, sizes the background and collider from that width and the row count, and places the
 * panel left or right of the arrow.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class ComMenu : MonoBehaviour
{
    public enum Direction
    {
        Left = 0,
        Right=1,
    }
    
    private const int PRELOAD_OPTS_COUNT = 5;
    private static ComMenu s_instance;
    [SerializeField]
    private UISprite m_bakSpr;
    [SerializeField]
    private UIGrid m_optsGrid;
    [SerializeField]
    private UISprite m_arrow;
    [SerializeField]
    private GameObject m_optPrefab;

    private List<ComMenuItem> m_optList = new List<ComMenuItem>();
	
	/// <summary>
	/// Passing false keeps rows added by earlier calls, so items can be appended to the menu as it
	/// stands.
	/// </summary>
	public static ComMenu GetMemu(bool isClear = true)
    {
        if (s_instance == null)
        {
            LoadMenu();
        }
        if (isClear)
        {
            s_instance.ClearOption();
        }
        return s_instance;
    }

    public void AddItem(string name,Action callBack)
    {
        var item = GetOneUnusedOption();
        item.Text = name;
        item.ClickEvent = callBack;
        // OnClick is chained after the callback, so the caller's action runs before the menu hides
        // itself.
        item.ClickEvent += OnClick;
    }

    public void Show(GameObject parent, Vector3 pos,Direction dir = Direction.Right)
    {
        Show(parent,pos,5000,dir);
    }

    void Show(GameObject parent, Vector3 pos, int depth, Direction dir = Direction.Right)
    {
        gameObject.SetActive(true);
        transform.SetParent(parent.transform,false);

        pos.z = -30;
        transform.localPosition = pos;
        // The arrow is drawn one depth above the background and the rows two above, so the rows
        // draw on top.
        m_bakSpr.depth = depth;
		m_arrow.depth = depth+1;

        m_optsGrid.Reposition();
        
        int maxWidth = 0;
        int itemCount = 0;
        for (int i = 0; i < m_optList.Count; i++)
        {
            var item = m_optList[i];
            if (!item.gameObject.activeSelf)
            {
                continue;
            }

            if (item.Width > maxWidth)
            {
                maxWidth = item.Width;
            }
            
            item.Depth = depth + 2;
            itemCount++;
        }

        // A second pass is needed because the widest width is known only after the first loop.
        foreach (var item in m_optList)
        {
            if (!item.gameObject.activeSelf)
            {
                continue;
            }
			item.Width = maxWidth;
        }

        // For example, a widest row of 200 gives 240, and 3 rows with a cell height of 40 give
        // 3*40+45 = 165.
        m_bakSpr.width = (int) (maxWidth*0.7f + 100);

		m_bakSpr.height = itemCount * (int) m_optsGrid.cellHeight + 45;
		
        m_bakSpr.GetComponent<BoxCollider>().size = new Vector3(m_bakSpr.width,m_bakSpr.height,1);
        switch (dir)
        {
            case Direction.Left:
                // The panel's centre moves half its width plus 15 away, and the arrow is mirrored
                // by a negative x scale.
                m_bakSpr.transform.SetXLocal(-m_bakSpr.width/2 - 15);
				m_arrow.transform.localScale = new Vector3(-1,1,1);
                break;
            case Direction.Right:
                m_bakSpr.transform.SetXLocal(m_bakSpr.width/2 + 15);
                m_arrow.transform.localScale = new Vector3(1, 1, 1);
                break;
        }
        m_optsGrid.transform.SetXLocal(m_bakSpr.transform.localPosition.x);
        
        m_optsGrid.transform.SetYLocal(m_bakSpr.height/2-52);
    }

    private static void LoadMenu()
    {
        var resUri = "UI/Common/ComMenu";
        var prefab = Resources.Load(resUri);
        var go = Instantiate(prefab) as GameObject;
        s_instance = go.GetComponent<ComMenu>();
        s_instance.Init();
    }

    void Init()
    {
        for (int i = 0; i < PRELOAD_OPTS_COUNT; i++)
        {
            AddOneNewOption();
        }
        ClearOption();
    }

    void ClearOption()
    {
        foreach (var item in m_optList)
        {
            item.gameObject.SetActive(false);
        }
    }

    private ComMenuItem AddOneNewOption()
    {
        var go = NGUITools.AddChild(m_optsGrid.gameObject, m_optPrefab);
        var item = go.GetComponent<ComMenuItem>();
        m_optList.Add(item);
        return item;
    }

    /// <summary>
    /// Being active marks a row as in use, so ClearOption frees every row at once.
    /// </summary>
    private ComMenuItem GetOneUnusedOption()
    {
        foreach (var item in m_optList)
        {
            if (!item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);
                return item;
            }
        }
        return AddOneNewOption();
    }

    public void OnClick()
    {
        Close();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

}
