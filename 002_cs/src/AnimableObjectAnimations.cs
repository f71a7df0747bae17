/*
 * Plays property animations on child objects and puts them back to a stored pose. PlayAnimation
 * finds the child named by a descriptor and records that child's starting local transform in a
 * static dictionary. It then queues a RunningAnimation tagged with an event name. Each frame,
 * Update first restores every animated object to its stored pose, then advances the animations and
 * drops finished ones. StopAnimation and StopEveryAnimations either flag an animation to stop or
 * remove it at once, depending on whether it is allowed to finish.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnimableObjectAnimations : MonoBehaviour
{
    private static Color s_color = Color.blue;

    public List<ObjectAnimationCategory> Categories;

    /// <summary>
    /// Animations that are still active. Update walks this list backwards so that RemoveAt never
    /// skips an entry.
    /// </summary>
    private List<RunningAnimation> m_currentAnimations = new List<RunningAnimation> ();
    /// <summary>
    /// Static, so every instance of this component shares it. Keys are the animated GameObjects.
    /// Update reads an entry for each running animation, so an entry must exist before an animation
    /// is added.
    /// </summary>
    public static Dictionary<GameObject, StoreTransform> InitialTransformByGo = new Dictionary<GameObject, StoreTransform> ();
    private static Quaternion s_up90 = Quaternion.AngleAxis (90.0f, Vector3.up);

    void Update ()
    {
        var i = m_currentAnimations.Count - 1;
        // Restores every animated object to its stored local pose. Each frame's updates then start
        // from that pose instead of from the result of the last frame.
        while (i > -1) {
            RunningAnimation anim = m_currentAnimations [i];

            GameObject go = anim.GameObject;
            go.transform.localPosition = InitialTransformByGo [go].localPosition;
            go.transform.localRotation = InitialTransformByGo [go].localRotation;
            go.transform.localScale = InitialTransformByGo [go].localScale;

            i--;
        }

        i = m_currentAnimations.Count - 1;
        while (i > -1) {
            m_currentAnimations [i].InternalUpdate ();
            i--;
        }

        i = m_currentAnimations.Count - 1;
        // Animations whose InternalUpdate(true) returns true are taken out of the list.
        while (i > -1) {
            RunningAnimation anim = m_currentAnimations [i];
            if (anim.InternalUpdate (true)) {
                m_currentAnimations.RemoveAt (i);
                anim = null;
            }
            i--;
        }
    }

    public void PlayAnimation (ObjectAnimationDescriptor anim, string eventName)
    {
        // Every category whose name matches queues its own animation. If the child cannot be
        // found, the search ends at once and nothing is queued.
        for (var i = 0; i < Categories.Count; i++) {
            // We search the category that fits the one of the animation
            if (Categories [i].CategoryName == anim.Category) {
                Transform animationData = GenericTool.FindInChildren (anim.GameObject.transform, anim.ChildrenName);
                if (animationData == null) {
                    return;
                }

                // get the gameObject we'll use to play the animation
                var objectToAnimate = animationData.gameObject;

                // Store transform if not already present
                StoreTransform storedTransform;
                if (objectToAnimate != null) {
                    // The pose is captured only when none is stored or nothing is running on the
                    // object yet. A second animation started mid-play therefore keeps the first
                    // pose, not a moved one.
                    if (
                        !InitialTransformByGo.TryGetValue (objectToAnimate, out storedTransform)
                        || !AnimationRunningOnGameObject (objectToAnimate)) {
                        InitialTransformByGo [objectToAnimate] = new StoreTransform (objectToAnimate.transform);
                    }
                }

                GameObject go = null;

                if (go != null && anim.Animation != "Shoot") {
                    if (s_color == Color.blue) {
                        s_color = Color.green;
                    } else if (s_color == Color.green) {
                        s_color = Color.red;
                    } else if (s_color == Color.red) {
                        s_color = Color.blue;
                    }

                    go.renderer.material.SetColor ("_TheirColor", s_color);
                }

                // Turns the normalized direction toward the unit's wanted destination by 90
                // degrees around the up axis. For example, a direction of (0,0,1) becomes (1,0,0).
                // Without a unit, the direction is Vector3.up.
                if (anim.Unit != null) {
                    Vector3 forward = s_up90 * (anim.Unit.PartsContainer.GetPart<PartGenericUnit> ().WantedDestination - anim.Unit.Position).normalized;
                    m_currentAnimations.Add (new RunningAnimation (objectToAnimate, FindPartAnimable (anim.Animation, Categories [i]), anim.Speed, forward, anim.Delay, anim.Amplitude));
                } else {
                    m_currentAnimations.Add (new RunningAnimation (objectToAnimate, FindPartAnimable (anim.Animation, Categories [i]), anim.Speed, Vector3.up, anim.Delay, anim.Amplitude));
                }
                // The event name lets AnimationRunning and StopAnimation match this entry later.
                m_currentAnimations [m_currentAnimations.Count - 1].EventName = eventName;
            }
        }
    }

    /// <summary>
    /// Covers animations on go and on all of its descendants.
    /// </summary>
    public void StopEveryAnimations (GameObject go)
    {
        var allTransforms = new List<Transform> (go.GetComponentsInChildren<Transform> ());
        allTransforms.Add (go.transform);
        for (int i = m_currentAnimations.Count - 1; i > -1; i--) {
            var anim = m_currentAnimations [i];
            if (allTransforms.Contains (anim.TransformAnimable)) {
                // Animations allowed to finish are only flagged with StopAsked. All others are
                // dropped at once.
                if (anim.AnimationAllowedToFinish) {
                    anim.StopAsked = true;
                } else {
                    m_currentAnimations.RemoveAt (i);
                    anim = null;
                }
            }
        }
    }

    public bool AnimationRunningOnGameObject (GameObject go)
    {
        // Matches on GameObject equality alone, whatever the event name.
        foreach (RunningAnimation animation in m_currentAnimations) {
            if (animation.GameObject.Equals (go)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns false when the named child does not exist. Otherwise it needs both the target and
    /// the event name to match.
    /// </summary>
    public bool AnimationRunning (ObjectAnimationDescriptor anim, string eventName) {
        var animationData = GenericTool.FindInChildren(anim.GameObject.transform, anim.ChildrenName);
        if (animationData == null) {
            return false;
        }
        var objectToAnimate = animationData.gameObject;

        for (var i = m_currentAnimations.Count - 1; i > -1; i--) {
            var animation = m_currentAnimations[i];
            if (animation.TargetIs(objectToAnimate) && animation.EventName.Equals(eventName)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Stops every animation on the named child that has this event name. A missing child is logged
    /// as an error.
    /// </summary>
    public void StopAnimation (ObjectAnimationDescriptor anim, string eventName)
    {
        Transform animationData = GenericTool.FindInChildren (anim.GameObject.transform, anim.ChildrenName);
        if (animationData == null) {
            Logger.LogError ("no child found for Event: " + anim.ChildrenName);
            return;
        }

        var objectToAnimate = animationData.gameObject;

        for (var i = m_currentAnimations.Count - 1; i > -1; i--) {
            var animation = m_currentAnimations [i];
            if (animation.TargetIs (objectToAnimate) && animation.EventName.Equals(eventName)) {
                if (animation.AnimationAllowedToFinish) {
                    animation.StopAsked = true;
                } else {
                    m_currentAnimations.RemoveAt (i);
                    animation = null;
                }
            }
        }
    }

    // Animations are in objectParts and the same object Animations are needed for different game situation
    private ObjectPartAnimable FindPartAnimable (string animationName, ObjectAnimationCategory category) {
        // Gives the first animation whose name matches, or null when none in the category does.
        for (var i = 0; i < category.Animations.Count; i++) {
            if (animationName == category.Animations [i].AnimationName) {
                return category.Animations [i].AnimationPart;
            }
        }
        return null;
    }

    #region Nested type: StoreTransform

    /// <summary>
    /// Holds a copy of a transform's local position, rotation and scale, taken when it is built.
    /// These are value types, so later changes to the transform do not alter it.
    /// </summary>
    public class StoreTransform
    {
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale;

        public StoreTransform (Transform reference)
        {
            localPosition = reference.localPosition;
            localRotation = reference.localRotation;
            localScale = reference.localScale;
        }
    }

    #endregion
}
