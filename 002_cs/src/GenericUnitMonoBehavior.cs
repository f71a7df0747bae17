/*
 * Scene component that holds the inspector configuration for a GenericUnit and creates it.
 * CreateUnit builds the GenericUnit, instantiates PrefabUnit as a child at this transform's
 * position, and applies Scale to this holder transform. The unit is bound to this holder object,
 * not to the spawned model; the model is kept in RealUnitObject. GenericUnit.Initialize then reads
 * the AI name, reference names, renderers, sounds, animation names and movement limits from these
 * fields.
 */
using UnityEngine;

public class GenericUnitMonoBehavior : UnitMonoBehaviour
{
                  public string      SoundDeceleratingName;
                  public GameObject  PrefabUnit;
                  public float       Spacing                        = 0;
                  public float       Radius                         = 0;
                  public float       Cylinder                       = 0;
                  public string      AIName                         = "";
                  public string      DeadAnimationName              = "";
                  public string      InitializationAnimationName    = "";
                  public string      InitializationChildName        = "";
                  public string[]    ReferencableObjects            = null;
                  public string[]    ReferencableRenderers          = null;
                  public string[]    AllLoppingSounds               = null;
                  /// <summary>
                  /// GenericUnit.UpdateMovement reads EnableAccelerating and SpeedSlow; SpeedSlow
                  /// is the lower clamp and the speed at which the stop sound plays.
                  /// </summary>
                  public bool        EnableAccelerating             = true;
                  public float       SpeedSlow                      = 5;
                  public float       Speed                          = 30;
                  public float       Scale                          = 1f;
    [HideInInspector]
    public        GameObject        RealUnitObject;
    public        bool              ArmoredUnit = true;
    
    // Some unity events didn't played RealUnits AnimationClips ,as there are no animator .
    // and also no one would supposed this by prefab name , cuz they seems just identical except Speed and MaxHitPoints
    public bool PlayInitializationAnimationName = true;
    
    
    private GenericUnit m_unit;

    protected override Unit CreateUnit()
    {
        m_unit = new GenericUnit();

        var go = Instantiate(PrefabUnit) as GameObject;

        go.transform.parent = transform;
        go.transform.localRotation = Quaternion.identity;
        go.transform.position = transform.position;
        // Scaling the parent (this holder) rather than the model also scales every other child of
        // the holder.
        go.transform.parent.localScale = Vector3.one * Scale;
        m_unit.SetGameObject(gameObject);
        RealUnitObject = go;
        return m_unit;
    }
}
