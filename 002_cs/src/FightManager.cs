/*
 * An empty component: Start and Update do nothing.
 */
using UnityEngine;
using dataconfig;

public class FightManager : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
    }

}
