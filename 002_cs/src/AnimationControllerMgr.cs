/*
 * Lazily created shared controller that spawns the vehicle prefab loaded from Resources. It pushes
 * the vehicle five units away from the base camp, or from the world origin when no camp is set,
 * turns it to face that point and plays its named clips with matching sounds. InstantiateObject
 * must run first, because every Play method uses the Animation it finds; DestroyObject removes
 * only the most recently spawned object.
 */
using UnityEngine;

public class AnimationControllerMgr   {

    private GameObject AnimationObject;
    public Animation AnimationComponent;
    public GameObject GameObjectBaseCamp;

    public static AnimationControllerMgr instance;
    private string path = "Scenes/Items/Map_Van4";
    /// <summary>
    /// 动画加载 Controller的单件模式
    /// </summary>
    /// <returns>instance</returns>
    public static AnimationControllerMgr Instance()
    {
        if (instance == null)
        {
            instance = new AnimationControllerMgr();
        }
        return instance;
    }
    /// <summary>
    /// 实例化动画对象
    /// </summary>
    /// <param name="position">add positioon</param>
    public void InstantiateObject(Vector3 position)
    {
        AnimationObject = Object.Instantiate(Resources.Load(path)) as GameObject;
        AnimationObject.transform.localPosition = position;
        Vector3 normalVector;
        if (GameObjectBaseCamp)
        {
            // This is the direction from the camp to the spawn point; if the two coincide, the
            // normalized vector is zero and no push happens.
            Vector3 difference = AnimationObject.transform.position - GameObjectBaseCamp.transform.position;
            normalVector = difference.normalized;
        }
        else
        {
            Vector3 difference = AnimationObject.transform.position - Vector3.zero;
            normalVector = difference.normalized;
        }

        // Translate works in the object's own axes, using its rotation before LookAt; with
        // identity rotation and a spawn at (10,0,0) around the origin, the vehicle ends at
        // (15,0,0).
        AnimationObject.transform.Translate(normalVector * 5);
        AnimationComponent = AnimationObject.GetComponentInChildren<Animation>();
        
        // Facing is set after the push, so the vehicle points at the camp from its final spot.
        if (GameObjectBaseCamp)
            AnimationObject.transform.LookAt(GameObjectBaseCamp.transform.position);
        else
        {
            AnimationObject.transform.LookAt(Vector3.zero);
        }
        PlayCarRunAnimation();
    }

    /// <summary>
    /// Play Run Animation
    /// </summary>
    public void PlayCarRunAnimation()
    {
        AnimationComponent.Play("CarRun");   
    }

    /// <summary>
    /// Play Brake Animation
    /// </summary>
    public void PlayCarBrakeAnimation()
    {
        AnimationComponent.Play("CarBrake");
        AudioController.Play("Fol_Veh_TankGen_Run_Start_Rnd");
    }
    /// <summary>
    /// Paly open Animation
    /// </summary>
    public void PlayCarOpenAnimation()
    {
        AnimationComponent.Play("CarOpen");
        AudioController.Play("Fol_Veh_Rototank02_Cannons_In");
    }

    /// <summary>
    /// Play Close Animation
    /// </summary>
    public void PlayCarCloseAnimation()
    {
        AnimationComponent.Play("CarClose");
        AudioController.Play("Fol_Veh_Rototank02_Cannons_Out");
    }

    /// <summary>
    /// Destroy Object
    /// </summary>
    public void DestroyObject()
    {
        Object.Destroy(AnimationObject);
    }
}
