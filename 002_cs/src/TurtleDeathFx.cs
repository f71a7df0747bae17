/*
 * Holds the death particle system and meshes that Turtle tints, and destroys its own GameObject
 * once that particle system has stopped and has no live particles.
 */
using System.Collections.Generic;
using UnityEngine;

public class TurtleDeathFx : MonoBehaviour
{
    public ParticleSystem TurtleDeathFxGameObject;

    public List<GameObject> TurtleFxGameObjects;

    public void SetTransform(Transform transform)
    {
        this.transform.localPosition = transform.position;
        this.transform.localRotation = transform.rotation;
    }

    private void Enable()
    {
        Logger.LogError("yop");
    }

    private void Update()
    {
        if (!TurtleDeathFxGameObject.isPlaying && !TurtleDeathFxGameObject.IsAlive())
        {
            Destroy(gameObject);
        }
    }
}
