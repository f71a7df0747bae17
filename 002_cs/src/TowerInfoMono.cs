/*
 * Marks a tower object with a side, row and vertical position chosen in the Inspector. Each enum
 * starts at None, so unset fields read None.
 */
using UnityEngine;

public class TowerInfoMono : MonoBehaviour
{

    public enum E_towerSide
    {
        None,
        Left,
        Right
    }

    public enum E_towerRow
    {
        None,
        One,
        Two
    }

    public enum E_towerDirection
    {
        None,
        Top,
        Center,
        Bottom
    }


    public E_towerSide side;
    public E_towerRow row;
    public E_towerDirection direction;



    void Start()
    {

    }

    void Update()
    {

    }
}
