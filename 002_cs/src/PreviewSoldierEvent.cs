/*
 * Holds the soldier ID set by PreviewAIMgr and opens the unit info dialog for that soldier.
 */
using UnityEngine;

public class PreviewSoldierEvent : MonoBehaviour
{
    [HideInInspector]
    public int SoldierID; 

    /// <summary>
    /// init
    /// </summary> 
    void Start()
    {
    }


    void Update()
    {
    }

    public void PopSoldierInfoPanel()
    {
        DefenseAttackUnitDialog.Create(null, SoldierID,false);
    }
}
