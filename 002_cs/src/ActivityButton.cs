/*
 * Shows a badge on the activity button while any activity is Unlocked, and re-evaluates it on each
 * MSG_ACTIVITY_UPDATE_UI broadcast.
 */
using UnityEngine;
using Framework;

public class ActivityButton : MonoBehaviour
{
    public NewPastilleBehavior Pastille;
    public GameObject Button;

    /// <summary>
    /// The listener added here is removed in OnDestroy, so a destroyed button is not called back.
    /// </summary>
    private void Awake()
    {
        Messenger.AddListener("MSG_ACTIVITY_UPDATE_UI", UpdatePastilleState);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("MSG_ACTIVITY_UPDATE_UI", UpdatePastilleState);
    }

    private void UpdatePastilleState()
    {
        // Hidden first so the badge stays off when nothing is Unlocked; the loop stops at the
        // first match.
        Pastille.gameObject.SetActive(false);
        ActivitySystem system=GameKernel.Get<ActivitySystem>();

        foreach (var item in system.ActivitiesDic)
        {
            if (item.Value.m_status == ActivityStatus.Unlocked)
            {
                Pastille.gameObject.SetActive(true);
                Pastille.setNewIcon();
                
                break;
            }
        }

    }
}
