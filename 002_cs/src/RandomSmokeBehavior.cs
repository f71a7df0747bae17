/*
 * Spawns a ring of smoke puffs. One frame after Start, it clones its first child Count times,
 * stacks the clones in local z and tweens each outward to a point at distance Range, with jittered
 * angles. It then destroys the template child.
 */
using UnityEngine;
using System.Collections;

public class RandomSmokeBehavior : MonoBehaviour
{
    public int Count = 5;
    public float Speed = 17.5f;
    public float Range = 1.33f;
    public float AlphaTime = 0.75f;

    float m_delta;

	void Start ()
    {
        StartCoroutine(CreateSmokes());
	}

    IEnumerator CreateSmokes()
    {
        yield return new WaitForEndOfFrame();

        // Even angular spacing: Count 5 gives 72-degree steps.
        m_delta = 2 * Mathf.PI / Count;
        float k = UnityEngine.Random.Range(0, Mathf.PI / 4);

        float x = Range * Mathf.Cos(k);
        float y = Range * Mathf.Sin(k);
        // k is advanced before the loop, so the first clone sits one step past the random start
        // angle in [0, 45 degrees).
        k += m_delta;


        for (int i = 0; i < Count; i++)
        {
            var smoke = Instantiate(transform.GetChild(0).gameObject) as GameObject;
            smoke.SetParentNGUI(gameObject);

            smoke.transform.localPosition = new Vector3(0, 0, i);
            smoke.transform.localRotation = Quaternion.identity;

            x = Range * Mathf.Cos(k);
            y = Range * Mathf.Sin(k);


            // Jitter of up to 18 degrees either way keeps the ring irregular.
            k += m_delta + UnityEngine.Random.Range(-Mathf.PI/10, Mathf.PI/10);
            var add = new Vector3(x, y);
            TweenPosition tp = TweenPosition.Begin(smoke, AlphaTime, Vector3.one);// tween each smoke
            tp.from = smoke.transform.localPosition;// position state beginning
            tp.to = smoke.transform.localPosition + add;// position state end
            // add curve effect to move just way 1
            tp.animationCurve.RemoveKey(0);// remove the first key min
            tp.animationCurve.RemoveKey(0);// remove the second key max
            tp.animationCurve.AddKey(0, 0);
            tp.animationCurve.AddKey(0.25f, 0.9f);
            tp.animationCurve.AddKey(0.75f, 0.95f);
            tp.animationCurve.AddKey(1f, 1);
            tp.enabled = true;
            tp.ignoreTimeScale = false;
        }
        Destroy( transform.GetChild(0).gameObject);
    }
}
