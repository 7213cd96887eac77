using System.Numerics;

/// <summary>
/// Whole number of any size for coins and earnings; GetUnitText gives the short form shown in the
/// game, e.g. 1500 as "1.5K".
/// </summary>
public struct BigInt
{
    private BigInteger value;

    public BigInt(int nub) { value = nub; }

    public BigInt(long nub) { value = nub; }

    // An empty or unreadable text counts as 0.
    public BigInt(string nub)
    {
        if (!BigInteger.TryParse(nub, out value))
        {
            value = BigInteger.Zero;
        }
    }

    private BigInt(BigInteger nub) { value = nub; }

    public static BigInt operator +(BigInt a, BigInt b) { return new BigInt(a.value + b.value); }

    public static BigInt operator +(BigInt a, int b) { return new BigInt(a.value + b); }

    public static BigInt operator *(BigInt a, BigInt b) { return new BigInt(a.value * b.value); }

    public static BigInt operator *(BigInt a, int b) { return new BigInt(a.value * b); }

    public static BigInt operator /(BigInt a, int b) { return new BigInt(a.value / b); }

    public static bool operator >(BigInt a, BigInt b) { return a.value > b.value; }

    public static bool operator <(BigInt a, BigInt b) { return a.value < b.value; }

    /// <summary>
    /// Below 1000 the plain number; above, at most two decimals and a unit for each three digits:
    /// K, M, B, T, then aa, ab ... az, ba ...
    /// </summary>
    public string GetUnitText()
    {
        string digits = BigInteger.Abs(value).ToString();
        string sign = value.Sign < 0 ? "-" : string.Empty;
        int unit = (digits.Length - 1) / 3;
        if (unit == 0)
        {
            return sign + digits;
        }
        int head = digits.Length - unit * 3;
        string dec = digits.Substring(head, 2).TrimEnd('0');
        string name;
        if (unit <= 4)
        {
            name = new string[] { "K", "M", "B", "T" }[unit - 1];
        }
        else
        {
            name = string.Empty + (char)('a' + (unit - 5) / 26 % 26) + (char)('a' + (unit - 5) % 26);
        }
        return sign + digits.Substring(0, head) + (dec.Length > 0 ? "." + dec : string.Empty) + name;
    }

    public override string ToString()
    {
        return value.ToString();
    }
}
