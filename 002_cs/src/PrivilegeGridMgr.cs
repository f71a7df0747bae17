/*
 * Builds a pooled list of rows under this grid, one per line of the given text, then lays them out
 * and fills each row's ContentLabel. Rows in items are reused on later calls. Extra rows left from
 * an earlier, longer list stay as they were, and SetViews gives them empty text.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrivilegeGridMgr : MonoBehaviour
{
	public static PrivilegeGridMgr Instance;
	public GameObject item;
	
	private UIPanel mPanel;
	private List<GameObject> items = new List<GameObject>();
	
	private void Start()
	{
	}
	
	public void ShowPrivilegeList (string data) 
	{
		// Each newline character is its own separator. A CR LF pair therefore yields an empty
		// entry between lines, and a trailing newline yields an empty last entry.
		string[] datas = data.Split(System.Environment.NewLine.ToCharArray());
		for (int i = 0, size = datas.Length; i < size; ++i) {
			GameObject go;
			if (items.Count < i + 1) {
				go = Object.Instantiate (item) as GameObject;
			} else {
				go = items[i];
			}
			
			go.SetActive (true);
			GenericTool.SetParentNGUI(go, gameObject);
			go.transform.localPosition = Vector3.zero;
			go.name = "item" + i;

			if (items.Count < i + 1) {
				items.Add (go);
			} else {
				items [i] = go;
			}
		}

		UIDraggablePanel c = gameObject.GetComponentInParent<UIDraggablePanel> ();
		if (c == null)
			return;
		
		GetComponent<UIGrid> ().repositionNow = true;;
		c.ResetPosition ();
		
		SetViews (datas);
	}
	
	public void SetViews(string[] descriptions) {
		for (int i = 0; i < items.Count; ++i) {
			UILabel desc2 = items[i].transform.FindChild ("ContentLabel").GetComponent<UILabel>();
			if(descriptions.Length > i)
				desc2.text = descriptions[i];
			else 
				desc2.text = string.Empty;
		}
	}
	
	void Update ()
	{
		Vector2 size = new Vector2(1280, 34);
	}
}
