/*
 * Reveals the NewNodes entries one at a time: the first after StartDelay, each later one after a
 * shorter wait. It stops once the index passes the end of the array.
 */
using UnityEngine;

public class LevelUpTechFeedback : MonoBehaviour {

    public Transform[] NewNodes;
    public float StartDelay = 0.5f;
    public float NextDelay = 0.2f;

    public float AnimationTiming = 0.3f;
    int m_index = 0;
    private float m_timer = 0f;
    private float m_nextTime = 0;
    //-----------------------------------------------------------------
    void Start () {
        m_nextTime = StartDelay;
	}
	
	void Update () 
    {
        if (m_index >= NewNodes.Length) return;

        m_timer += Time.deltaTime;

        if (m_timer > m_nextTime)
        {
            m_timer = 0f;
           
            // Waits shrink with the index. With NextDelay 0.2 they are 0.2 s after node 0, 0.1 s
            // after node 1 and about 0.067 s after node 2.
            m_nextTime = NextDelay / (m_index + 1f);

            UISprite nodeSprite = NewNodes[m_index].GetComponent<UISprite>();

            Transform nodeIcon = NewNodes[m_index].GetChild(0);
            // A node without a UISprite, or whose icon has no children, is skipped but still
            // advances the index.
            if (nodeSprite != null && nodeIcon.childCount !=0)
            {
                nodeIcon.gameObject.SetActive(true);
                AudioController.Play("Gui_LevelUp_Bonus_Apparition");
                GenericTool.TweenScaleBump(nodeSprite.gameObject, Vector3.one, AnimationTiming, 1.2f, 0f);
                // The first call snaps alpha to 0, and the second fades it to 1 over
                // AnimationTiming.
                TweenAlpha.Begin(nodeSprite.gameObject, 0f, 0f);
                TweenAlpha.Begin(nodeSprite.gameObject, AnimationTiming, 1f);
            }
            m_index++;
        
        }

    }
}
