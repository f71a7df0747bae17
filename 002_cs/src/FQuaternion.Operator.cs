public partial struct FQuaternion
{
    /// <summary>
    /// Equality here means the 4D dot product exceeds 0.999999, so nearly identical unit
    /// quaternions compare equal, while q and its negation, whose dot is negative, do not; Equals
    /// compares components exactly instead.
    /// </summary>
    public static bool operator ==(FQuaternion lhs, FQuaternion rhs)
    {
        return FQuaternion.Dot(lhs, rhs) > FInt.Create(0.999999);
    }

    /// <summary>
    /// Exact complement of ==, using the same threshold.
    /// </summary>
    public static bool operator !=(FQuaternion lhs, FQuaternion rhs)
    {
        return FQuaternion.Dot(lhs, rhs) <= FInt.Create(0.999999);
    }

    /// <summary>
    /// Expands the unit-quaternion rotation matrix, with each left shift standing for doubling, so
    /// xx is 2x² and wz is 2wz; for 90° about z, (0, 0, 0.7071, 0.7071), zz and wz are 1 and (1, 0,
    /// 0) becomes (0, 1, 0).
    /// </summary>
    public static FVector3 operator *(FQuaternion rotation, FVector3 point)
    {
        FInt x = rotation.x << 1;
        FInt y = rotation.y << 1;
        FInt z = rotation.z << 1;
        FInt xx = rotation.x*x;
        FInt yy = rotation.y*y;
        FInt zz = rotation.z*z;
        FInt xy = rotation.x*y;
        FInt xz = rotation.x*z;
        FInt yz = rotation.y*z;
        FInt wx = rotation.w*x;
        FInt wy = rotation.w*y;
        FInt wz = rotation.w*z;
        FVector3 result;
        result.x = (FInt.OneF - (yy + zz))*point.x + (xy - wz)*point.y + (xz + wy)*point.z;
        result.y = (xy + wz)*point.x + (FInt.OneF - (xx + zz))*point.y + (yz - wx)*point.z;
        result.z = (xz - wy)*point.x + (yz + wx)*point.y + (FInt.OneF - (xx + yy))*point.z;
        return result;
    }

    /// <summary>
    /// Hamilton product; order matters, and rotating a point by lhs * rhs applies rhs first.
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
    /// Component-wise sum with no normalization; Lerp rescales its blend afterward.
    /// </summary>
    public static FQuaternion operator +(FQuaternion lhs, FQuaternion rhs)
    {
        return new FQuaternion(lhs.x + rhs.x, lhs.y + rhs.y, lhs.z + rhs.z, lhs.w + rhs.w);
    }
}
