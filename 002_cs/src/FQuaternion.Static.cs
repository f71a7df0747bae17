public partial struct FQuaternion
{
    /// <summary>
    /// Abs gives q and its negation the same angle, and Min keeps Acos inside its domain despite
    /// rounding; the half-angle is doubled and turned into degrees, so a dot of 0.7071 gives 90.
    /// </summary>
    public static FInt Angle(FQuaternion a, FQuaternion b) {
        return FInt.Acos(FInt.Min(FInt.Abs(FQuaternion.Dot(a, b)), FInt.OneF)) * 2 * FInt.Rad2Deg;
    }

    public static FQuaternion AngleAxis(FInt angle, FVector3 axis)
    {
        return FromAngleDegAxis(angle, axis);
    }

    public static FInt Dot(FQuaternion a, FQuaternion b)
    {
        return a.x*b.x + a.y*b.y + a.z*b.z + a.w*b.w;
    }

    public static FQuaternion Euler(FVector3 euler)
    {
        var rad = euler*FInt.Deg2Rad;
        return FromEulerRad(rad);
    }

    public static FQuaternion Euler(FInt x, FInt y, FInt z)
    {
        return Euler(new FVector3(x, y, z));
    }

    public static FQuaternion FromToRotation(FVector3 fromDirection, FVector3 toDirection)
    {
        // The angle arrives in radians from AngleRad and the axis from the cross product, which
        // FromAngleRadAxis normalizes.
        return FromAngleRadAxis(FVector3.AngleRad(fromDirection, toDirection), FVector3.Cross(fromDirection, toDirection));
    }

    public static FQuaternion Inverse(FQuaternion rotation)
    {
        // Only x, y and z pass through Inverse; w is kept and nothing divides by the magnitude.
        return new FQuaternion(rotation.x.Inverse, rotation.y.Inverse, rotation.z.Inverse, rotation.w);
    }

    public static FQuaternion Lerp(FQuaternion from, FQuaternion to, FInt t)
    {
        var direction = FInt.OneF;

        // With a negative dot, to's weight is multiplied by the Inverse of one, the same sign
        // handling InternalSLerp gives scale2.
        if (Dot(from, to) < FInt.Zero)
            direction = direction.Inverse;

        FInt clampedT = FInt.Clamp(t, FInt.Zero, FInt.OneF);
        FQuaternion result = from*(FInt.OneF - clampedT) + to*clampedT*direction;
        // A weighted sum of two different unit quaternions is shorter than unit length, so it is
        // rescaled here.
        result.Normalize();
        return result;
    }

    public static FQuaternion SLerp(FQuaternion from, FQuaternion to, FInt t)
    {
        return InternalSLerp(from, to, t, true);
    }

    public static FVector3 ToEulerAngles(FQuaternion rotation)
    {
        return ToEulerRad(rotation)*FInt.Rad2Deg;
    }

    public static FQuaternion LookRotation(FVector3 forward, FVector3 upwards)
    {
        forward.Normalize();
        // Removes upwards' component along forward so the two are perpendicular before the basis
        // is built.
        upwards -= forward*FVector3.Dot(forward, upwards);
        upwards.Normalize();

        // Right, upwards and forward act as rotation-matrix columns; forward (0,0,1) with up
        // (0,1,0) gives right (1,0,0), twiceW 2, fourW 4, x, y and z 0 and w 1, the identity.
        var right = FVector3.Cross(upwards, forward);
        // The trace term assumes 1 + trace is positive; twiceW is twice the w component, so w is
        // twiceW halved and the divisor is 4w.
        var twiceW = FInt.Sqrt(FInt.OneF + right.x + upwards.y + forward.z);
        var fourW = twiceW << 1;
        var x = (upwards.z - forward.y)/fourW;
        var y = (forward.x - right.z)/fourW;
        var z = (right.y - upwards.x)/fourW;
        var result = new FQuaternion(x, y, z, twiceW >> 1);
        result.Normalize();

        return result;

    }

    public static FQuaternion LookRotation(FVector3 forward)
    {
        return LookRotation(forward, FVector3.up);
    }

    public static FQuaternion RotateTowards(FQuaternion from, FQuaternion to, FInt maxDegreesDelta)
    {
        var angle = FQuaternion.Angle(from, to);

        // Identical rotations would make maxDegreesDelta/angle divide by zero, so the target is
        // returned directly.
        if (FInt.Abs(angle) <= FInt.Epsilon)
        {
            return to;
        }

        // The angle is in degrees, so 30 toward a 90° target gives one third of the arc; the
        // fraction is capped at 1 but not floored, and InternalSLerp is told not to clamp.
        var fraction = FInt.Min(FInt.OneF, maxDegreesDelta/angle);

        return FQuaternion.InternalSLerp(from, to, fraction, false);
    }

    /// <summary>
    /// Works in place, so on a struct copy such as a parameter the caller's value stays as it was;
    /// exact unit length and magnitudes below Epsilon are skipped, which avoids dividing by a
    /// near-zero root.
    /// </summary>
    public void Normalize()
    {
        var magnitudeSqr = MagnitudeSqr();

        if (magnitudeSqr != FInt.OneF && magnitudeSqr >= FInt.Epsilon)
        {
            var magnitude = FInt.Sqrt(magnitudeSqr);
            x = x/magnitude;
            y = y/magnitude;
            z = z/magnitude;
            w = w/magnitude;
        }
    }

    private FInt MagnitudeSqr()
    {
        return x*x + y*y + z*z + w*w;
    }


    private static FQuaternion FromAngleDegAxis(FInt angle, FVector3 axis)
    {
        return FromAngleRadAxis(angle*FInt.Deg2Rad, axis);
    }

    private static FQuaternion FromAngleRadAxis(FInt angle, FVector3 axis)
    {
        // Half-angle form: 180° about (0, 2, 0) gives half π/2, sin 1 and cos 0, so the result is
        // (0, 1, 0, 0).
        var normalized = axis.normalized;
        var halfAngle = angle >> 1;
        FInt sinResult = FInt.Sin(halfAngle);
        return new FQuaternion(normalized.x*sinResult, normalized.y*sinResult, normalized.z*sinResult, FInt.Cos(halfAngle));
    }

    private static FVector3 ToEulerRad(FQuaternion quaternion)
    {
        // Normalizing the local copy keeps the component formulas valid for non-unit input.
        quaternion.Normalize();

        FInt x, y, z;
        var poleTest = quaternion.w*quaternion.x - quaternion.y*quaternion.z;

        // Near the poles, with |poleTest| close to 0.5, the general formula becomes unstable, so the
        // else branch pins pitch at plus or minus half pi.
        if (FInt.Abs(poleTest) < FInt.Create(0.4999))
        {
            x = FInt.Atan2(2*(quaternion.w*quaternion.z + quaternion.x*quaternion.y),
                1 - 2*(quaternion.x*quaternion.x + quaternion.z*quaternion.z));
            y = FInt.Asin(2*poleTest);
            z = FInt.Atan2(2*(quaternion.w*quaternion.y + quaternion.z*quaternion.x),
                1 - 2*(quaternion.x*quaternion.x + quaternion.y*quaternion.y));
        }
        else
        {
            var sign = poleTest < 0 ? -1 : 1;
            x = FInt.Zero;
            y = sign*FInt.HALF_PI;
            z = -sign*FInt.Atan2(quaternion.z, quaternion.w) << 1;
        }

        // Locals differ from output slots: y, the asin of 2·poleTest, becomes the X component, z
        // becomes Y and x becomes Z.
        return new FVector3(y, z, x);
    }

    private static FQuaternion FromEulerRad(FVector3 vector3)
    {
        var eulerY = vector3.y;
        var eulerX = vector3.x;
        var eulerZ = vector3.z;
        // For 90° about X only, halfX π/4 gives sin and cos 0.7071 while Y and Z give sin 0 and
        // cos 1, so the result is (0.7071, 0, 0, 0.7071).
        var halfZ = eulerZ >> 1;
        FInt sinHalfZ = FInt.Sin(halfZ);
        FInt cosHalfZ = FInt.Cos(halfZ);
        var halfX = eulerX >> 1;
        FInt sinHalfX = FInt.Sin(halfX);
        FInt cosHalfX = FInt.Cos(halfX);
        var halfY = eulerY >> 1;
        FInt sinHalfY = FInt.Sin(halfY);
        FInt cosHalfY = FInt.Cos(halfY);
        var cosYSinX = cosHalfY*sinHalfX;
        var sinYCosX = sinHalfY*cosHalfX;
        var cosYCosX = cosHalfY*cosHalfX;
        var sinYSinX = sinHalfY*sinHalfX;
        FQuaternion fquaternion;
        fquaternion.x = cosYSinX*cosHalfZ + sinYCosX*sinHalfZ;
        fquaternion.y = sinYCosX*cosHalfZ - cosYSinX*sinHalfZ;
        fquaternion.z = cosYCosX*sinHalfZ - sinYSinX*cosHalfZ;
        fquaternion.w = cosYCosX*cosHalfZ + sinYSinX*sinHalfZ;
        return fquaternion;
    }

    private static FQuaternion InternalSLerp(FQuaternion from, FQuaternion to, FInt t, bool clamp)
    {
        if (clamp)
            t = FInt.Clamp(t, FInt.Zero, FInt.OneF);

        var dot = FQuaternion.Dot(from, to);
        var absDot = FInt.Abs(dot);
        var scale1 = FInt.OneF - t;
        var scale2 = t;

        // When |dot| is at least 0.9, sin(angle) is small and dividing by it would magnify
        // fixed-point error, so linear weights are kept; identity to 90° about z at t 0.5 has dot
        // 0.7071, angle π/4 and both scales 0.5412, giving (0, 0, 0.3827, 0.9239), 45° about z.
        if (FInt.OneF - absDot > FInt.Create(0.1))
        {
            var angle = FInt.Acos(absDot);
            var inverseSin = FInt.OneF/FInt.Sin(angle);
            scale1 = FInt.Sin((FInt.OneF - t)*angle)*inverseSin;
            scale2 = FInt.Sin(t*angle)*inverseSin;
        }

        // Acos used |dot|, so the sign of dot is applied here through scale2.
        if (dot < FInt.Zero)
            scale2 = scale2.Inverse;

        var result = new FQuaternion(scale1*from.x + scale2*to.x, scale1*from.y + scale2*to.y,
            scale1*from.z + scale2*to.z, scale1*from.w + scale2*to.w);

        // Only results with squared magnitude above 0.99 are rescaled; smaller ones are returned
        // as computed.
        if (result.MagnitudeSqr() > FInt.Create(0.99))
        {
            result.Normalize();
        }
        return result;
    }

    public void SetLookRotation(FVector3 view)
    {
        // Replaces the whole value, so calling this on a copy leaves the original unchanged.
        this = FQuaternion.LookRotation(view);
    }

    public void SetLookRotation(FVector3 view, FVector3 up)
    {
        this = FQuaternion.LookRotation(view, up);
    }

    public void ToAngleAxis(out FInt angle, out FVector3 axis)
    {
        FQuaternion fquaternion = this;

        // Normalizing when w exceeds one keeps Acos in its domain; the angle is then twice acos(w)
        // in degrees, and the axis is the normalized vector part.
        if (fquaternion.w > FInt.OneF)
            fquaternion.Normalize();

        angle = (FInt.Acos(fquaternion.w) << 1)*FInt.Rad2Deg;
        axis.x = fquaternion.x;
        axis.y = fquaternion.y;
        axis.z = fquaternion.z;
        axis.Normalize();
    }
}
