/*
 * Plays a burst of sprites that fly from a world object to a UI target, then fade out and destroy
 * the effect. Create instantiates the prefab under a parent, and StartAnimation maps both
 * endpoints into the effect's local space and starts the Move coroutine.
 */
using UnityEngine;
using System.Collections;

public class ExpEffect : MonoBehaviour{

    public UISprite sprite;
    public int count;
    private Vector3 _from;
    private Vector3 _to;
	
    public void StartAnimation(Transform from, Transform to)
    {
        // The main camera's viewport point is reused with the UI camera, which places the world
        // object at the matching spot on the UI layer. z is zeroed first.
        Vector3 v = Camera.main.WorldToViewportPoint(from.position);
        v.z = 0;
        Camera UICamera = LevelCreation.Instance.UICameraObject.GetComponent<Camera>();
        v = UICamera.ViewportToWorldPoint(v);

        _from = transform.InverseTransformPoint(v);
        _to = transform.InverseTransformPoint(to.position);
        sprite.color = DataCenter.Instance.player.color;

        StartCoroutine(Move());
    }

    IEnumerator Move()
    {
        // The first pass reuses the prefab's own sprite and later passes clone it. Each starts at
        // a random offset of 0 to 80 in x and y and is spawned 0.05 seconds apart, so count 5
        // spawns across 0.2 seconds.
        for (int i = 0; i < count; ++i)
        {
            UISprite theSprite;
            if (i > 0)
            {
                GameObject clone = (GameObject)GameObject.Instantiate(sprite.gameObject);
                theSprite = clone.GetComponent<UISprite>();
            }
            else
                theSprite = sprite;

            theSprite.transform.parent = transform;
            theSprite.transform.localScale = Vector3.one;
            theSprite.transform.localPosition = new Vector3(_from.x + Random.value * 80, _from.y + Random.value * 80, 0);
            TweenPosition.Begin(theSprite.gameObject, 0.8f, _to);
            yield return new WaitForSeconds(0.05f);
        }

        yield return new WaitForSeconds(0.6f);
        // Every child of the effect fades over 0.2 seconds. With count 0 nothing flies, but the
        // effect still waits, fades and destroys itself.
        for (int i = 0, len = transform.childCount; i < len; ++i)
        {
            TweenAlpha.Begin(transform.GetChild(i).gameObject, 0.2f, 0);
        }
        yield return new WaitForSeconds(0.2f);
        GameObject.Destroy(gameObject);
    }

    void OnDisable()
    {
        GameObject.Destroy(gameObject);
    }

    public static ExpEffect Create(Transform parent)
    {
        GameObject gameObj = GameObjectExtension.Instantiate("Macro3/ExpEffect", Vector3.zero, Quaternion.identity) as GameObject;
        gameObj.transform.parent = parent;
        gameObj.transform.localPosition = Vector3.zero;
        gameObj.transform.localScale = Vector3.one;
        return gameObj.GetComponent<ExpEffect>();
    }
}
