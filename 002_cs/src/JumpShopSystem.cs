/// <summary>
/// Page the mall opens on. ToString() is also the shop top-category type.
/// </summary>
public enum JumpShopSystem
{
    Normal,
    SourceUI,
    UnitDefenseUI,
    VipUI,
}
