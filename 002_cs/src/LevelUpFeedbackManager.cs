/*
 * Places a level-up banner, writes the level into its labels and plays its jingles. Initialize
 * must be called before Unity runs Start, because Start reads the level and root stored there.
 * PlayVanishEvent also broadcasts MSG_LEVEL_UP_VANISHED.
 */
using UnityEngine;

public class LevelUpFeedbackManager : MonoBehaviour
{

    public float AddingDelayPerNewNode = 0.1f;
    public float TimeToWait = 5.5f;

    public Transform NewNodesParent;

    public Transform NewNodesParent2;

    public UISprite NewNodesParentSprite;

    public UILabel[] LevelLabelsArray;
    private Transform m_rootFront;
    private int m_level;


    //-----------------------------------------------------------------
    public void Initialize(int level, Transform root)
    {
        m_rootFront = root;
        m_level = level;
    }

    //-----------------------------------------------------------------
    void Start()
    {
        // The next line replaces this parent. The final parent is the object named AnchorLeft,
        // which must exist or the lookup fails.
        transform.parent = m_rootFront;
        transform.parent = GameObject.Find("AnchorLeft").transform;
        transform.localPosition = new Vector3(540, 0, 0);
        transform.localScale = Vector3.one;
        // Both labels show the level, so the array needs at least two entries.
        LevelLabelsArray[0].text = string.Empty + m_level;
        LevelLabelsArray[1].text = string.Empty + m_level;
        name = "LevelUpFeedback";
    }

    //-----------------------------------------------------------------
    public void PlayTurnEvent()
    {
        AudioController.Play("Mus_Jingle_Macro_LevelUp_B");
    }

    //-----------------------------------------------------------------
    public void PlayVanishEvent()
    {
        AudioController.Play("Mus_Jingle_Macro_LevelUp_C");
        Messenger.Broadcast("MSG_LEVEL_UP_VANISHED");
    }

}
