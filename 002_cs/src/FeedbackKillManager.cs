/*
 * Spawns small "Pastille" UI markers where something happened and flies them each frame toward a
 * target near the bottom of the screen. Each marker is destroyed with a sound when it arrives.
 * Initialize must run first because it finds the parent object and the target anchor by name.
 * AddFeedback maps a world position into UI space, and Update, which the owner calls every frame,
 * moves and retires the markers.
 */
using System.Collections.Generic;
using UnityEngine;

public class FeedbackKillManager
{
    private readonly List<GameObject> m_feedBacks = new List<GameObject>();

    private GameObject m_parent;

    private Vector3 m_screenDestination;

    TweenScale m_scaleTweener;
    float m_tweenPlayTime;
	
	public void Initialize()
	{
        m_parent = GameObject.Find("MedalsParent");
        m_screenDestination = GameObject.Find("AnchorBottom").transform.localPosition + new Vector3(0, 9);
	}

    public void AddFeedback(Vector3 worldPosition)
    {
        // The world point passes through the main camera's viewport and out through the UI camera.
        // Its z is flattened to 0 so the marker lies on the UI plane.
        Vector3 screenPosition = Camera.main.WorldToViewportPoint(worldPosition);
        screenPosition.z = 0;
        screenPosition = UI.Instance.CameraUI.ViewportToWorldPoint(screenPosition);
        AddFeedbackScreenPosition(screenPosition);
    }

    public void AddFeedbackScreenPosition(Vector3 screenPosition)
    {
        GameObject feedBack = GameObjectExtension.Instantiate("Feedbacks/Pastille", 
            screenPosition, Quaternion.identity);
        // Markers take the player's colour.
        feedBack.GetComponent<UISprite>().color = DataCenter.Instance.player.color;
        GenericTool.SetParentNGUI(feedBack, m_parent);
        m_feedBacks.Add(feedBack);
    }

    public void Update()
    {
        // Walks the list backwards so that RemoveAt does not skip the next marker.
        for (int i = m_feedBacks.Count - 1; i >= 0; i--)
        {
            // Target x runs from -150 at zero energy to 184 at full energy (-150 + 334); y keeps
            // the value set in Initialize.
            m_screenDestination = new Vector3(-150 + 334 * (EnegryDataManager.Instance.GetCurEnegryNum()/EnegryDataManager.Instance.GetMaxEnegryNum()), m_screenDestination.y, 0);
			GenericTool.SetZLocal(m_feedBacks[i].transform, 0);
			Vector3 diff = m_screenDestination - m_feedBacks[i].transform.localPosition;
            if (diff.sqrMagnitude < 10 * 10)
            {
                Object.Destroy(m_feedBacks[i]);
                m_feedBacks.RemoveAt(i);
                AudioController.Play("Gui_Paint_Loot");
            }
            else
            {
                // Speed grows with distance but stays between 500 and 6000 units per second. At
                // 100 units away it is 500, at 400 it is 1200, and at 3000 the distance is capped
                // at 2000 * 3.
                float speed = Mathf.Max(500, Mathf.Min(2000, diff.magnitude) * 3);
                m_feedBacks[i].transform.localPosition = m_feedBacks[i].transform.localPosition + diff.normalized * Time.deltaTime * speed;
            }
        }
    }
}
