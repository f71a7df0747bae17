/// <summary>
/// Phase of a building upgrade, carried by MSG_BUILDING_UPGRADE. The names are also the frame
/// labels of the upgrade animation (BuildingUpgradeAnim plays ToString()).
/// </summary>
public enum UpgradeStatus
{
    Begin,
    Start,
    Doing,
    End,
}
