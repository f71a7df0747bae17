/*
 * On start, this activates the child named "zone_" plus the unlocked territory count, treating a
 * count of 0 as 1 so that zone_1 shows.
 */
using UnityEngine;

public class BateeleTerrainLockMgr : MonoBehaviour {

    public BateeleTerrainLockMgr()
    {

    }
	// Use this for initialization
	void Start () {
        TerritoriesMgr mgr = MapController.Instance.GetManager<TerritoriesMgr>();
        int count = mgr.UnlockedCount;

        if(count == 0)
        {
            count = 1;
        }
		transform.Find("zone_" + count).gameObject.SetActive(true);
	}
}
