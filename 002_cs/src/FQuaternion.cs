/*
 * Fixed-point quaternion holding x, y, z and w as FInt, with conversion to and from Unity's float
 * Quaternion; the other partial declarations add operators and rotation math on these four fields.
 */
using UnityEngine;

public partial struct FQuaternion
{
    public FInt x;
    public FInt y;
    public FInt z;
    public FInt w;

    public FQuaternion(FInt x, FInt y, FInt z, FInt w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    public FQuaternion(double x, double y, double z, double w)
    {
        this.x = (FInt)x;
        this.y = (FInt)y;
        this.z = (FInt)z;
        this.w = (FInt)w;
    }

    public FQuaternion(Quaternion res)
    {
        x = (FInt)res.x;
        y = (FInt)res.y;
        z = (FInt)res.z;
        w = (FInt)res.w;
    }

    /// <summary>
    /// Each component goes back to float through FloatValue.
    /// </summary>
    public Quaternion ToQuaternion() {
        return new Quaternion(x.FloatValue, y.FloatValue, z.FloatValue, w.FloatValue);
    }

    /// <summary>
    /// Exact component comparison, unlike ==, which accepts any dot above 0.999999.
    /// </summary>
    public override bool Equals(object other)
    {
        if (!(other is FQuaternion)) return false;

        var quaternion = (FQuaternion) other;
        return x.Equals(quaternion.x) && y.Equals(quaternion.y) && z.Equals(quaternion.z) && w.Equals(quaternion.w);
    }

    public override int GetHashCode()
    {
        // Built only from the component hashes, so values equal under Equals hash alike.
        return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
    }

    public override string ToString()
    {
        return string.Format("({0}, {1}, {2}, {3})", x, y, z, w);
    }
}
