/*
 * On start, builds a guard group by placing one soldier renderer at each point of the formation
 * named by formationPath, with each one parented under this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapGuardRender : MonoBehaviour {
    public string formationPath;
	// Use this for initialization
	void Start () {
        List<Vector3> formation = FormationsManager.GetFormation(formationPath, new Vector3(1, 0, 1), true);
        Object sample = Resources.Load("MapEditor/DefenceObj/MapSoldierRender");
        for (int i = 0; i < formation.Count; i++) {
            GameObject soldier = Instantiate(sample) as GameObject;
            // The soldier is parented first and then given its local position, so each formation
            // point is taken relative to this object.
            soldier.transform.SetParent(transform);
            soldier.transform.localPosition = formation[i];
        }
	}
}
