/*
 * Animates an object that leaves its owner, flies onto a target geyser and stops that geyser's
 * ScriptBehavior. Start runs a fixed timeline of tweens and waits, while LateUpdate pins the
 * object to the owner until Start clears m_attached. The last step switches the sprite to its
 * landed frame and calls DestroyMine.
 */
using UnityEngine;
using System.Collections;

public class BulletAntiGeyser : MonoBehaviour
{
    public MercenaryAntiGeyser Owner;
    public GameObject TargetGeyser;
    public GameObject Visual;
    public GameObject VisualTop;

    public Vector3 Offset = new Vector3(0, 0.2f, 0.3f);
    public Vector3 OffsetDestinationOut = new Vector3(0, 0.2f, 0.3f);
    public Vector3 OffsetDestinationGround = new Vector3(0.33f, 0.75f, 0.1f);

    /// <summary>
    /// True while LateUpdate keeps the object on the owner; Start clears it right before the flight
    /// tween so the two movements don't fight.
    /// </summary>
    bool m_attached = true;

    // Use this for initialization
    IEnumerator Start()
    {
        exSprite sprite = this.Visual.GetComponent<exSprite>();

        int onGroundIndex = sprite.atlas.GetIndexByName("Shoot_0009_0002");

        Visual.transform.localPosition = Offset;
        VisualTop.transform.localPosition = Offset;


        TweenPosition.Begin(Visual.gameObject, 0.1f, OffsetDestinationOut);

        yield return new WaitForSeconds(0.2f);
        Owner.Animations.Add(new UnitAnimationExpulse("PrepareShoot", 0.2f, 0.6f, 10, 0, 1));

        yield return new WaitForSeconds(0.05f);
        m_attached = false;
        // Moving the root by (OffsetDestinationGround - OffsetDestinationOut) makes the Visual,
        // still at its local Out offset, land at the geyser plus OffsetDestinationGround; with the
        // defaults that delta is (0.33, 0.55, -0.2).
        TweenGlobalPosition.Begin(this.gameObject, 0.15f, TargetGeyser.transform.position + (OffsetDestinationGround - OffsetDestinationOut));

        yield return new WaitForSeconds(0.025f);

        Visual.SetActive(false);
        VisualTop.SetActive(true);

        // The waits of 0.025 s and 0.125 s add up to the 0.15 s flight, so the normal visual
        // returns just as the tween ends.
        yield return new WaitForSeconds(0.125f);

        Visual.SetActive(true);
        VisualTop.SetActive(false);

        sprite.SetSprite(sprite.atlas, onGroundIndex, false);

        DestroyMine(TargetGeyser);
    }

    private void DestroyMine(GameObject bombToDestroy)
    {
        // A disabled ScriptBehavior means the geyser is already gone, so nothing is replayed or
        // stopped.
        if (!bombToDestroy.GetComponent<ScriptBehavior>().enabled)
        {
            //geyser已经没了
            return;
        }
        bombToDestroy.GetComponentInChildren<exSpriteAnimation>().Play("GeyserAnimIdle");
        bombToDestroy.GetComponent<ScriptBehavior>().Stop();
        AudioController.Play("Fight_Merc_AntiGeysers_Target");
    }

    void LateUpdate()
    {
        if (m_attached)
        {
            transform.position = Owner.Position + Owner.DrawingOffset;
        }
    }
}
