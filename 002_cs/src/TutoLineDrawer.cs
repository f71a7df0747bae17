/*
 * Activates child objects named Line0, Line1 and onward, one per WaitSecondAparition seconds of
 * game time. Line0 appears on the first frame because the timer starts at zero. Progress halts at
 * the first missing index.
 */
using UnityEngine;

public class TutoLineDrawer : MonoBehaviour
{
    private int CurrentIndex;
    public float WaitSecondAparition = 1;
    private float WaitTimer;
    // Use this for initialization
    void Start()
    {
        CurrentIndex = 0;
    }

    // Update is called once per frame
    void Update()
    {
        WaitTimer -= Time.deltaTime;
        if (WaitTimer > 0)
            return;

        Transform line = transform.FindChild("Line" + CurrentIndex);
        if (line != null)
        {
            line.gameObject.SetActive(true);
            CurrentIndex++;
            WaitTimer = WaitSecondAparition;
        }
    }
}
