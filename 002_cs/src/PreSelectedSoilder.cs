/*
 * Turns a soldier thumbnail into a drag handle for choosing a deployment slot before battle. A
 * press starts the drag, and Update then moves the sprite under the pointer every frame. Each
 * frame it also finds the nearest active child of the slot panel and highlights it while it is
 * close enough. On release it reports a slot index or a return to the list to the root dialog,
 * then destroys itself. The root dialog must be set through SetData or SetRoot before a press,
 * because both StartDragging and EndDragging call into it.
 */
using UnityEngine;
using cs;

public class PreSelectedSoilder : MonoBehaviour
{
	public int CopId = 0;
	private SoldersInfo soilderInfo = null;
	private PreBattleChooseDlg rootDlg = null;

	private GameObject m_tile							= null;
	private GameObject first_tile						= null;

	/// <summary>
	/// Index of the nearest active slot from the last search. It is updated even when that slot is
	/// out of range, so it is only used when inRange is true.
	/// </summary>
	private int currentIndex							= -1;

	private Camera					m_cameraUI			= null;
	private GameObject 				tilePanel			= null;

	private bool					canDrag				= false;
	private bool					inRange				= false;
	private bool					showFirst			= false;
	/// <summary>
	/// Added to the pointer only for the slot search, not for SetPosition, so a non-zero value
	/// would shift the hit point away from the drawn sprite.
	/// </summary>
	public readonly Vector2			Offset				= new Vector2(0.0f, 0.0f);

    /// <summary>
    /// A soldier with this id cannot be dragged, and a press on it only plays the warning
    /// animation.
    /// </summary>
    private int defaultCopId = 712;

	void Start()
	{
		m_cameraUI = GameObject.Find("CameraUI").GetComponent<Camera>();
		tilePanel = GameObject.Find("SelectedSoilderPanel");
		UIEventListener.Get(gameObject).onPress = OnButtonPress;
		// The starting slot. Dropping back onto it counts as cancelling the choice.
		first_tile = transform.parent.gameObject;
	}

	void Update()
	{
		if (canDrag)
		{
			UpdateCurrentTile();

			if (!InputsManager.Instance.InputScreen0.IsDown)
			{
				EndDragging();
			}
		}

	}

	private void UpdateCurrentTile()
	{
		GameObject newTile = null;

		Ray ray = Camera.main.ScreenPointToRay((Vector3)(InputsManager.Instance.InputScreen0.Position + Offset));

		GameObject targetNode = null;

		float mindis = float.MaxValue;
		Vector3 target;
        Vector3 origin = ray.origin;
        target = new Vector3(origin.x, ray.origin.y, 0);
		int count = tilePanel.transform.childCount;

		for (int i = 0; i < count; i++)
		{
			GameObject tileNode = tilePanel.transform.GetChild(i).gameObject;

			if (tileNode.activeInHierarchy)
			{
                Vector3 position = tileNode.transform.position;
                Vector3 t = new Vector3(position.x, tileNode.transform.position.y, 0);
				
				// Squared distance in the XY plane with z dropped. The 0.04 limit below means a
				// true distance under 0.2: a slot at (0.1, 0.1) from the target gives 0.02 and is
				// in range.
				float dis = (t - target).sqrMagnitude;
				if (dis < mindis)
				{
					targetNode = tileNode;
					mindis = dis;
					currentIndex = i;
				}
			}
		}

		if (mindis < 0.04f)
		{
			newTile = targetNode;
			inRange = true;
		}
		else
		{
			inRange = false;
		}

		SetPosition();

		// Colours change only when the highlighted slot changes: the new slot fades to the player
		// colour at half alpha, and the old slot fades back to the default.
		if (m_tile != newTile)
		{
			if (newTile != null)
			{
				TweenColor.Begin(newTile.gameObject,0.5f, new Color(DataCenter.Instance.player.color.r, DataCenter.Instance.player.color.g, DataCenter.Instance.player.color.b, 0.5f));
			}

			if (m_tile != null)
			{
				TweenColor.Begin(m_tile.gameObject, 0.5f, TileMacro.DefaultColor);
			}
		}

		m_tile = newTile;
	}

	public void OnButtonPress(GameObject go, bool state)
	{
		if (CopId == defaultCopId)
		{
            if (state)
            {
                MessageTips.CreateWarningTips("默认上阵士兵", null);
                gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                TweenScale scaleTween = TweenScale.Begin(gameObject, 0.3f, Vector3.one * 0.5f);
                // NGUI's default curve runs from 0 to 1. A key of 1.5 at time 0.6 makes the scale
                // overshoot and then settle at 0.5.
                scaleTween.animationCurve.AddKey(0.6f, 1.5f);
            }
			return;
		}

		if (state)
		{
			StartDragging();
		}
	}

	public void SetData(SoldersInfo s, PreBattleChooseDlg root)
	{
		CopId = s.SolderId;
		soilderInfo = s;
		rootDlg = root;
		string thumbName = ResBinData.Instance.GetCorpsConfig(CopId,s.SolderLevel).thumbName;
		
		GetComponent<UISprite>().spriteName = thumbName;
		GetComponent<UISprite>().MakePixelPerfect();
		transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

	}

	public void SetPosition()
	{
		Ray ray = Camera.main.ScreenPointToRay((Vector3)InputsManager.Instance.InputScreen0.Position);
		// The z = 0 plane. The sprite sits where the pointer ray meets it, lifted 0.1 along Y.
		Plane plane = new Plane(new Vector3(0, 0, 1), 0);
		float dist;

		// If the ray is parallel to the plane, Raycast will return false.
		if (plane.Raycast(ray, out dist))
		{
			transform.position = ray.origin + dist * ray.direction + 0.1f * Vector3.up;
		}
	}

	public void StartDragging()
	{
		transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		// Raised depth draws the dragged sprite above the others. EndDragging lowers it to 5000.
		GetComponent<UISprite>().depth = 6000;
		rootDlg.SetDraggingEnable(false);
		canDrag = true;
		SetPosition();
	}

	public void SetRoot(PreBattleChooseDlg dlg)
	{
		rootDlg = dlg;
	}

	private void EndDragging()
	{
		GetComponent<UISprite>().depth = 5000;
		rootDlg.SetDropState(true);

		// The drop is a cancel when it lands outside any slot's range or back on the starting
		// slot.
		if (first_tile == m_tile || !inRange)
		{
			rootDlg.UnSelectSoliderInList(CopId);
			rootDlg.ShowBackAnimation(GetComponent<UISprite>(), CopId,true);
		}
		else
		{
			rootDlg.SelectSoliderByIndex(CopId, currentIndex);
		}

		rootDlg.SetDraggingEnable(true);
		canDrag = false;
		GameObject.Destroy(gameObject);

		if (m_tile != null)
		{
			TweenColor.Begin(m_tile.gameObject, 0.5f, TileMacro.DefaultColor);
		}
	}
}
