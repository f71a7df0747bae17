/*
 * Shows a circle sprite in the player's colour around a mercenary and scales it to the mercenary's
 * attack range with a springy tween. Showing resets the circle to the base scale and grows it to
 * the range over 0.6 s before Update starts following range changes; hiding stops that tracking,
 * shrinks it back and then disables the component, which deactivates the circle.
 */
using UnityEngine;

public class DrawAttackDistance : MonoBehaviour
{
    private const int length = 37;
    /// <summary>
    /// Circle scale per unit of attack range: a range of 5 gives a scale of 2.4.
    /// </summary>
    private const float rangeScale = 0.48f;
    private float FirstLineDistance;
    private Material Mat;

    private bool canUpdate = false;
    private float currentRange = 0;

    private GameObject circle;
    void Awake()
    {
        circle = Instantiate(Resources.Load("GuidePve/attackRangeCircle")) as GameObject;
        circle.GetComponent<SpriteRenderer>().color = DataCenter.Instance.player.color;
        circle.transform.SetParent(gameObject.transform);
        circle.transform.localPosition = Vector3.zero;

        StartCoroutine(SetVisibleRutine());
    }
    void OnDestroy()
    {
        if (circle != null)
        {
            Destroy(circle);
        }
    }
    void OnDisable()
    {
        if (circle != null)
        {
            circle.SetActive(false);
        }
    }
    void OnEnable()
    {
        if (circle != null)
        {
            circle.SetActive(true);
        }
    }
    void Update()
    {
        if (!canUpdate) return;
        MercenaryMonoBehavior mercenary = gameObject.GetComponent<MercenaryMonoBehavior>();
        float attackRange = mercenary.UnitInMono.GetBattleStats(CorePlayStatsAttributeType.AttackRange, 0);

        if (currentRange != attackRange)
        {
            StartCoroutine(expandCircle(attackRange, 0.3f));
            // Recorded at once so the 0.3 s tween starts once per change rather than every frame.
            currentRange = attackRange;
        }
    }
    public void SetVisible(bool visible)
    {
        if (visible)
        {
            StartCoroutine(SetVisibleRutine());
        }
        else
        {                
            StartCoroutine(SetInvisibleRutine());
        }
    }

    System.Collections.IEnumerator SetInvisibleRutine()
    {        
        canUpdate = false;
        // A target range of 1 means the base scale 0.48; disabling after 0.4 s fires OnDisable,
        // which deactivates the circle.
        StartCoroutine(expandCircle(1, 0.6f));
        yield return new WaitForSeconds(0.4f);
        this.enabled = false;
    }

    System.Collections.IEnumerator SetVisibleRutine()
    {
        this.enabled = true;

        MercenaryMonoBehavior mercenary = gameObject.GetComponent<MercenaryMonoBehavior>();
        float attackRange = mercenary.UnitInMono.GetBattleStats(CorePlayStatsAttributeType.AttackRange, 0);


        circle.transform.localScale = new Vector3(rangeScale, rangeScale, rangeScale);
        StartCoroutine(expandCircle(attackRange, 0.6f));
        yield return new WaitForSeconds(0.6f);

        currentRange = attackRange;
        canUpdate = true;
    }

    System.Collections.IEnumerator expandCircle(float toRange, float time)
    {
        Vector3 newRange = new Vector3(rangeScale * toRange, rangeScale * toRange, rangeScale * toRange);
        TweenScale scale = TweenScale.Begin(circle, time, newRange);
        // Extra keys make the tween overshoot to 1.2 at 80% of its time and dip to 0.9 at 95%
        // before settling at 1.
        scale.animationCurve.AddKey(0.8f, 1.2f);
        scale.animationCurve.AddKey(0.95f, 0.9f);
        scale.animationCurve.AddKey(1.0f, 1);

        yield return new WaitForSeconds(time);
    }
}
