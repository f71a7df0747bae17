/*
 * Fixed-point 3D vector whose components are FInt, so all maths stays in FInt arithmetic. Floats
 * enter only through the Vector3 constructor and leave only through ToVector3. Length, normalizing
 * and angles build on each other: SqrMagnitude feeds magnitude, magnitude feeds Normalize, and
 * AngleRad combines normalized copies with Dot.
 */
using UnityEngine;

/// <summary>
/// Fixed-point vector for lockstep maths; converts to and from Vector3 only at the engine boundary.
/// </summary>
public struct FVector3
{
    public FInt x;
    public FInt y;
    public FInt z;

    public FVector3(FInt x, FInt y, FInt z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    /// <summary>
    /// Each float component goes through FInt's explicit cast; this constructor and ToVector3 are
    /// the only places the struct touches Vector3.
    /// </summary>
    public FVector3(Vector3 v)
    {
        x = (FInt)v.x;
        y = (FInt)v.y;
        z = (FInt)v.z;
    }

    public static FVector3 up { get { return new FVector3(FInt.Zero, FInt.OneF, FInt.Zero); } }
    public static FVector3 zero { get { return new FVector3(FInt.Zero, FInt.Zero, FInt.Zero); } }

    public Vector3 ToVector3()
    {
        return new Vector3(x.FloatValue, y.FloatValue, z.FloatValue);
    }

    /// <summary>
    /// Sum of the squared components with no square root, so lengths can be compared against a
    /// squared threshold without calling FInt.Sqrt.
    /// </summary>
    public FInt SqrMagnitude { get { return x * x + y * y + z * z; } }

    public FInt magnitude { get { return FInt.Sqrt(SqrMagnitude); } }

    public FVector3 normalized
    {
        get
        {
            // Works on a copy of this struct, so reading normalized leaves the vector itself
            // unchanged.
            FVector3 v = this;
            v.Normalize();
            return v;
        }
    }

    /// <summary>A vector too short to have a direction becomes zero.</summary>
    public void Normalize()
    {
        FInt m = magnitude;
        // Checking m first avoids dividing by zero; otherwise each component is divided by the
        // length, so (3, 4, 0) has m 5 and becomes (0.6, 0.8, 0), within FInt's precision.
        this = m > FInt.Zero ? this / m : zero;
    }

    public static FInt Dot(FVector3 a, FVector3 b)
    {
        return a.x * b.x + a.y * b.y + a.z * b.z;
    }

    public static FVector3 Cross(FVector3 a, FVector3 b)
    {
        // Component form of the cross product; for example a = (1, 0, 0) and b = (0, 1, 0) give
        // (0*0 - 0*1, 0*0 - 1*0, 1*1 - 0*0) = (0, 0, 1).
        return new FVector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    /// <summary>Angle between the two directions in radians, 0 to PI.</summary>
    public static FInt AngleRad(FVector3 from, FVector3 to)
    {
        // Both inputs are normalized first, so the dot product is the cosine; it is clamped
        // between OneF.Inverse and OneF so rounding cannot carry it outside the cosine range
        // before Acos. A zero input normalizes to zero and gives a dot of 0, the same as two
        // perpendicular directions.
        return FInt.Acos(FInt.Clamp(Dot(from.normalized, to.normalized), FInt.OneF.Inverse, FInt.OneF));
    }

    public static FVector3 operator +(FVector3 a, FVector3 b) { return new FVector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static FVector3 operator -(FVector3 a, FVector3 b) { return new FVector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    /// <summary>
    /// Negation goes through FInt.Inverse on each component.
    /// </summary>
    public static FVector3 operator -(FVector3 a) { return new FVector3(a.x.Inverse, a.y.Inverse, a.z.Inverse); }
    public static FVector3 operator *(FVector3 a, FInt d) { return new FVector3(a.x * d, a.y * d, a.z * d); }
    public static FVector3 operator *(FInt d, FVector3 a) { return new FVector3(a.x * d, a.y * d, a.z * d); }
    public static FVector3 operator /(FVector3 a, FInt d) { return new FVector3(a.x / d, a.y / d, a.z / d); }

    public override string ToString()
    {
        return string.Format("({0}, {1}, {2})", x, y, z);
    }
}
