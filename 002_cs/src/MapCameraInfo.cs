/*
 * Holds the map camera's inspector-tuned step, limit and default-position settings and its two
 * move-limit boards, reachable through a static Instance.
 */
using UnityEngine;

public class MapCameraInfo : MonoBehaviour {
    public float scaleStep=5f;
    public float moveStep = 5f;
    public float scaleMinValue = 10;
    public float scaleMaxValue = 150;
    public Vector3 cameraDefaultPos = new Vector3(-60, 50, -50);
    

    public static MapCameraInfo Instance = null;
    public GameObject moveMinBoard;
    public GameObject moveMaxBoard;

    
    void Awake()
    {
        // The most recently awoken instance wins, and OnDestroy clears the reference, so readers
        // must allow for null.
        Instance = this;
    }
    void OnDestroy() {
        Instance = null;
    }
}
