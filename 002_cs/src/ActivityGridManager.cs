/*
 * Builds one UI container per activity under this grid and shows only the containers of the chosen
 * category. ShowCategory rebuilds the view, switches the two category tabs, refreshes their
 * unlocked indicators and asks the grid and the draggable panel to relayout. Containers are keyed
 * by activity id and created once. Later calls reuse and reorder them instead of creating new
 * ones.
 */
using UnityEngine;
using System.Collections.Generic;
using cs;
using Framework;


public class ActivityGridManager : MonoBehaviour
{
    public Dictionary<string, ActivityUIContainer> Containers;

    public ActivityCatergoryButton SignBtn;
    public ActivityCatergoryButton WinBtn;

    public GameObject ActivityContainerObj;

    [HideInInspector]
    public EnmActConType CurCategory;

    void Awake()
    {
        Containers = new Dictionary<string, ActivityUIContainer>();
    }

    public void ShowCategory(EnmActConType category)
    {
        UIDraggablePanel parent = gameObject.GetComponentInParent<UIDraggablePanel>();
        // Without a UIDraggablePanel parent, nothing is built or shown.
        if (parent == null)
            return;

        BuildActivityView(category);

        SignBtn.SetActive(category == EnmActConType.CS_ToTalLogin);
        WinBtn.SetActive(category == EnmActConType.CS_TotalSuccess);
        VerifyUnlockedActivity();

        // repositionNow makes UIGrid relayout after children were toggled, and the panel position
        // is then reset.
        GetComponent<UIGrid>().repositionNow = true;
        parent.ResetPosition();
    }

    void BuildActivityView(EnmActConType category = EnmActConType.CS_TotalSuccess)
    {
        CurCategory = category;

        ActivitySystem system = GameKernel.Get<ActivitySystem>();
        List<Activity> activities = system.ActivitiesList;
        // ActivitiesList returns a fresh list, so sorting it with Activity.CompareTo leaves the
        // system's dictionary order untouched.
        activities.Sort();

        for (int i = 0; i < activities.Count; i++)
        {
            ActivityUIContainer view;
            if (Containers.ContainsKey(activities[i].m_actId))
            {
                view = Containers[activities[i].m_actId];
            }
            else
            {
                GameObject containerGo = Instantiate(ActivityContainerObj) as GameObject;
                GenericTool.SetParentNGUI(containerGo, gameObject);
                containerGo.transform.localPosition = Vector3.zero;
                containerGo.name = string.Format("Activity({0})", activities[i].m_actId);

                view = containerGo.GetComponent<ActivityUIContainer>();
                view.activity = activities[i];
                view.Initialise();
                Containers.Add(activities[i].m_actId, view);
            }

            // The sibling index follows the sorted order, so the grid lays out Unlocked activities
            // first. Containers of other categories are kept but deactivated.
            view.transform.SetSiblingIndex(i);
            view.gameObject.SetActive(view.activity.m_actType == (int)category);
        }
    }

    public void VerifyUnlockedActivity()
    {
        SignBtn.VerifyUnlockedActivity();
        WinBtn.VerifyUnlockedActivity();
    }

}
