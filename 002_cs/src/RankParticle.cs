/*
 * Gives the shared materials of particle systems under each active RandParticle object a fixed
 * render queue of 3400.
 */
using UnityEngine;

public class RankParticle : MonoBehaviour {

    public GameObject[] RandParticle;
    /// <summary>
    /// 设置粒子渲染
    /// </summary>
    public void SetRender()
    {
        for (int i = 0; i < RandParticle.Length; i++)
        {
            if (RandParticle[i].activeSelf)
            {
                foreach (ParticleSystem Par in RandParticle[i].GetComponentsInChildren<ParticleSystem>())
                {
                    // Writing sharedMaterial changes the material asset itself, so every renderer
                    // using it gets this queue.
                    Par.renderer.sharedMaterial.renderQueue = 3400;
                }
            }
        }
    }
}
