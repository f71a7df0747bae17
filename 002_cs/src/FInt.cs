using System;

/// <summary>
/// Signed fixed-point number: a long holding the value times 2^20, so every lockstep client gets the
/// same bits from the same sums. Floats convert in (rounded to the nearest step) and out only at the
/// engine boundary.
/// </summary>
public struct FInt : IEquatable<FInt>, IComparable<FInt>
{
    public const int SHIFT_AMOUNT = 20;
    public const long OneRaw = 1L << SHIFT_AMOUNT;

    public long RawValue;

    /// <summary>
    /// With shift the value is a whole number (5 gives 5.0); without it, it is the raw step count.
    /// </summary>
    public static FInt Create(long value, bool shift)
    {
        FInt f;
        f.RawValue = shift ? value << SHIFT_AMOUNT : value;
        return f;
    }

    public static FInt Create(double value)
    {
        FInt f;
        f.RawValue = (long)Math.Round(value * OneRaw, MidpointRounding.AwayFromZero);
        return f;
    }

    public static FInt Zero { get { return Create(0, false); } }
    public static FInt OneF { get { return Create(OneRaw, false); } }
    /// <summary>The smallest step above zero.</summary>
    public static FInt Epsilon { get { return Create(1, false); } }
    public static FInt PI { get { return Create(3294199, false); } }
    public static FInt HALF_PI { get { return Create(1647099, false); } }
    public static FInt TWO_PI { get { return Create(6588397, false); } }
    public static FInt Rad2Deg { get { return Create(60078979, false); } }
    public static FInt Deg2Rad { get { return Create(18301, false); } }

    public float FloatValue { get { return (float)RawValue / OneRaw; } }
    public double DoubleValue { get { return (double)RawValue / OneRaw; } }
    /// <summary>Drops the fraction toward zero, like a float cast to int.</summary>
    public int IntValue { get { return (int)(RawValue / OneRaw); } }
    /// <summary>The negated value.</summary>
    public FInt Inverse { get { return Create(-RawValue, false); } }

    public static implicit operator FInt(int value) { return Create(value, true); }
    public static implicit operator FInt(float value) { return Create(value); }
    public static implicit operator FInt(double value) { return Create(value); }
    public static explicit operator int(FInt value) { return value.IntValue; }
    public static explicit operator float(FInt value) { return value.FloatValue; }
    public static explicit operator double(FInt value) { return value.DoubleValue; }

    public static FInt operator +(FInt a, FInt b) { return Create(a.RawValue + b.RawValue, false); }
    public static FInt operator -(FInt a, FInt b) { return Create(a.RawValue - b.RawValue, false); }
    public static FInt operator -(FInt a) { return Create(-a.RawValue, false); }
    public static FInt operator *(FInt a, FInt b) { return Create((long)(((Int128)a.RawValue * b.RawValue) >> SHIFT_AMOUNT), false); }
    public static FInt operator /(FInt a, FInt b) { return Create((long)(((Int128)a.RawValue << SHIFT_AMOUNT) / b.RawValue), false); }
    public static FInt operator %(FInt a, FInt b) { return Create(a.RawValue % b.RawValue, false); }
    public static FInt operator <<(FInt a, int shift) { return Create(a.RawValue << shift, false); }
    public static FInt operator >>(FInt a, int shift) { return Create(a.RawValue >> shift, false); }

    public static bool operator ==(FInt a, FInt b) { return a.RawValue == b.RawValue; }
    public static bool operator !=(FInt a, FInt b) { return a.RawValue != b.RawValue; }
    public static bool operator <(FInt a, FInt b) { return a.RawValue < b.RawValue; }
    public static bool operator >(FInt a, FInt b) { return a.RawValue > b.RawValue; }
    public static bool operator <=(FInt a, FInt b) { return a.RawValue <= b.RawValue; }
    public static bool operator >=(FInt a, FInt b) { return a.RawValue >= b.RawValue; }

    public static FInt Abs(FInt a) { return a.RawValue < 0 ? a.Inverse : a; }
    public static FInt Min(FInt a, FInt b) { return a.RawValue < b.RawValue ? a : b; }
    public static FInt Max(FInt a, FInt b) { return a.RawValue > b.RawValue ? a : b; }
    public static FInt Clamp(FInt value, FInt min, FInt max) { return value < min ? min : (value > max ? max : value); }

    /// <summary>Integer square root of the raw value scaled up; a negative input gives zero.</summary>
    public static FInt Sqrt(FInt a)
    {
        if (a.RawValue <= 0)
            return Zero;
        UInt128 n = (UInt128)a.RawValue << SHIFT_AMOUNT, root = 0, bit = (UInt128)1 << 126;
        while (bit > n)
            bit >>= 2;
        while (bit != 0)
        {
            if (n >= root + bit)
            {
                n -= root + bit;
                root = (root >> 1) + bit;
            }
            else
                root >>= 1;
            bit >>= 2;
        }
        return Create((long)root, false);
    }

    /// <summary>Taylor series after folding the angle into [-PI/2, PI/2].</summary>
    public static FInt Sin(FInt a)
    {
        FInt x = a % TWO_PI;
        if (x > PI) x -= TWO_PI;
        else if (x < PI.Inverse) x += TWO_PI;
        if (x > HALF_PI) x = PI - x;
        else if (x < HALF_PI.Inverse) x = PI.Inverse - x;
        FInt x2 = x * x, term = x, sum = x;
        for (int n = 2; n <= 14; n += 2)
        {
            term = (term * x2).Inverse / (n * (n + 1));
            sum += term;
        }
        return sum;
    }

    public static FInt Cos(FInt a)
    {
        return Sin(a + HALF_PI);
    }

    public static FInt Atan2(FInt y, FInt x)
    {
        if (x.RawValue == 0)
            return y.RawValue > 0 ? HALF_PI : (y.RawValue < 0 ? HALF_PI.Inverse : Zero);
        FInt ay = Abs(y), ax = Abs(x);
        // atan of the smaller over the larger, then mirrored into the right octant.
        FInt r = ay <= ax ? Atan01(ay / ax) : HALF_PI - Atan01(ax / ay);
        if (x.RawValue < 0) r = PI - r;
        return y.RawValue < 0 ? r.Inverse : r;
    }

    // atan(z) for 0 <= z <= 1: one half-angle step (z / (1 + sqrt(1 + z^2))) brings z under 0.42,
    // where the series converges fast.
    private static FInt Atan01(FInt z)
    {
        FInt h = z / (OneF + Sqrt(OneF + z * z));
        FInt h2 = h * h, term = h, sum = h;
        for (int n = 3; n <= 19; n += 2)
        {
            term = (term * h2).Inverse;
            sum += term / n;
        }
        return sum << 1;
    }

    public static FInt Asin(FInt a)
    {
        a = Clamp(a, OneF.Inverse, OneF);
        return Atan2(a, Sqrt(OneF - a * a));
    }

    public static FInt Acos(FInt a)
    {
        a = Clamp(a, OneF.Inverse, OneF);
        return Atan2(Sqrt(OneF - a * a), a);
    }

    public bool Equals(FInt other) { return RawValue == other.RawValue; }
    public override bool Equals(object obj) { return obj is FInt && ((FInt)obj).RawValue == RawValue; }
    public override int GetHashCode() { return RawValue.GetHashCode(); }
    public int CompareTo(FInt other) { return RawValue.CompareTo(other.RawValue); }
    public override string ToString() { return DoubleValue.ToString(); }
}
