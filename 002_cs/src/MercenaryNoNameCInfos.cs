using System;
using UnityEngine;


/// <summary>
/// Settings for the pair of side shots fired at plus and minus the angle, in degrees around Y.
/// </summary>
[Serializable]
public class MercenaryNoNameCInfos : MercenaryBehaviourInfos
{
    [Header("夹角子弹属性")]
   public AngleBulletParameter angleBullet = new AngleBulletParameter
    {
        speed = 3,lifeTime = 5,radius = 2.0f,angle =30f,size = 0.5f
    };

}
