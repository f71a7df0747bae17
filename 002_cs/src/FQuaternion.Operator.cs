public partial struct FQuaternion
{
    /// <summary>
    /// Equality here is approximate: two values count as equal when their dot product exceeds
    /// 0.999999. Equals, by contrast, compares the four components exactly.
    /// </summary>
    public static bool operator ==(FQuaternion lhs, FQuaternion rhs)
    {
        return FQuaternion.Dot(lhs, rhs) > FInt.Create(0.999999);
    }

    public static bool operator !=(FQuaternion lhs, FQuaternion rhs)
    {
        return FQuaternion.Dot(lhs, rhs) <= FInt.Create(0.999999);
    }

    /// <summary>
    /// Rotates the point by expanding the quaternion into a 3x3 rotation matrix. The components are
    /// shifted left once to get the doubled terms the matrix formula needs. With identity
    /// (0,0,0,1), every product term is zero and the point comes back unchanged.
    /// </summary>
    public static FVector3 operator *(FQuaternion rotation, FVector3 point)
    {
        FInt x = rotation.x << 1;
        FInt y = rotation.y << 1;
        FInt z = rotation.z << 1;
        FInt num4 = rotation.x*x;
        FInt num5 = rotation.y*y;
        FInt num6 = rotation.z*z;
        FInt num7 = rotation.x*y;
        FInt num8 = rotation.x*z;
        FInt num9 = rotation.y*z;
        FInt num10 = rotation.w*x;
        FInt num11 = rotation.w*y;
        FInt num12 = rotation.w*z;
        FVector3 vector3;
        vector3.x = (FInt.OneF - (num5 + num6))*point.x + (num7 - num12)*point.y + (num8 + num11)*point.z;
        vector3.y = (num7 + num12)*point.x + (FInt.OneF - (num4 + num6))*point.y + (num9 - num10)*point.z;
        vector3.z = (num8 - num11)*point.x + (num9 + num10)*point.y + (FInt.OneF - (num4 + num5))*point.z;
        return vector3;
    }

    /// <summary>
    /// Hamilton product. Applying the result rotates by rhs first, then lhs. Its w is w·w minus the
    /// dot of the two vector parts.
    /// </summary>
    public static FQuaternion operator *(FQuaternion lhs, FQuaternion rhs)
    {
        return new FQuaternion(lhs.w*rhs.x + lhs.x*rhs.w + lhs.y*rhs.z - lhs.z*rhs.y,
            lhs.w*rhs.y - lhs.x*rhs.z + lhs.y*rhs.w + lhs.z*rhs.x, lhs.w*rhs.z + lhs.x*rhs.y - lhs.y*rhs.x + lhs.z*rhs.w,
            lhs.w*rhs.w - lhs.x*rhs.x - lhs.y*rhs.y - lhs.z*rhs.z);
    }

    public static FQuaternion operator *(FQuaternion quaternion, FInt multi)
    {
        return new FQuaternion(quaternion.x*multi, quaternion.y*multi, quaternion.z*multi, quaternion.w*multi);
    }

    public static FQuaternion operator *(FInt multi, FQuaternion quaternion)
    {
        return new FQuaternion(quaternion.x*multi, quaternion.y*multi, quaternion.z*multi, quaternion.w*multi);
    }

    /// <summary>
    /// Componentwise sum with no normalization; Lerp normalizes afterward.
    /// </summary>
    public static FQuaternion operator +(FQuaternion lhs, FQuaternion rhs)
    {
        return new FQuaternion(lhs.x + rhs.x, lhs.y + rhs.y, lhs.z + rhs.z, lhs.w + rhs.w);
    }
}
