/*
 * Plain data record for one destruction; both flags default to true.
 */
using UnityEngine;

public class DestructionInfo
{
    public int ItemIndex;
    public int TileIndex;
    public int Count;
    public int AreaIndex;
    public bool Destroyed = true;
    public bool Replace = true;
}
