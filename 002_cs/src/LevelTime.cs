/*
 * Shows the running level time once the "MSG_LEVELTIME_START_TICK" message arrives. It activates a
 * child named "LevelTime" and then refreshes the label once per second.
 */
using UnityEngine;

public class LevelTime : MonoBehaviour
{
    public UILabel        LTime;

    void Awake()
    {
		Messenger.AddListener("MSG_LEVELTIME_START_TICK", StartTick);
    }

    void OnDestroy()
    {
		Messenger.RemoveListener("MSG_LEVELTIME_START_TICK", StartTick);
    }

    // Use this for initialization
    void Start()
    {
    }

    void StartTick()
    {
        transform.Find("LevelTime").gameObject.SetActive(true);

        // The first refresh is immediate and repeats every second after that; a null LevelTime
        // leaves the label unchanged.
        InvokeRepeating("UpdateLevelTime", 0, 1);
    }

    void UpdateLevelTime()
    {
        if(ClassicGameplay.Instance.LevelTime != null)
            LTime.text = ClassicGameplay.Instance.LevelTime.ToStringWithFormat1();
    }
}
