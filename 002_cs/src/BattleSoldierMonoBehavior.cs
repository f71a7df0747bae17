/*
 * Unity component that holds the model object whose Animation the soldier render plays.
 */
using UnityEngine;

public class BattleSoldierMonoBehavior : MonoBehaviour
{
    public GameObject Model;
}
