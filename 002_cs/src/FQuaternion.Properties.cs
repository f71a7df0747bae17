public partial struct FQuaternion
{
    /// <summary>
    /// Degrees, converted through the radian helpers; setting replaces all four components.
    /// </summary>
    public FVector3 eulerAngles
    {
        get
        {
            return ToEulerRad(this)*FInt.Rad2Deg;
        }

        set
        {
            this = FromEulerRad(value*FInt.Deg2Rad);
        }
    }

    /// <summary>
    /// Zero vector part and a w of one.
    /// </summary>
    public static FQuaternion identity {
        get { return new FQuaternion(FInt.Zero, FInt.Zero, FInt.Zero, FInt.OneF); }
    }
}
