// Stand-in for System.Half (.NET 5+), which net48 lacks and no served package provides.
// Compiled into the Telritix library (internal, so it does not clash with a real System.Half);
// only the conversions DataTxPages uses: float -> Half (round to nearest even) and Half -> double.
namespace System
{
    internal readonly struct Half
    {
        private readonly ushort bits;

        private Half(ushort bits)
        {
            this.bits = bits;
        }

        public static explicit operator Half(float value)
        {
            uint x = (uint)BitConverter.ToInt32(BitConverter.GetBytes(value), 0);
            uint sign = (x >> 16) & 0x8000;
            int exponent = (int)((x >> 23) & 0xFF);
            uint mantissa = x & 0x7FFFFF;
            if (exponent == 0xFF)
            {
                return new Half((ushort)(sign | 0x7C00 | (mantissa != 0 ? 0x200u : 0)));
            }
            int e = exponent - 127 + 15;
            if (e >= 0x1F)
            {
                return new Half((ushort)(sign | 0x7C00));
            }
            int shift = 13;
            uint h = ((uint)e << 10) | (mantissa >> 13);
            if (e <= 0)
            {
                // Subnormal half: m * 2^-24 with the float's hidden bit made explicit.
                if (e < -10)
                {
                    return new Half((ushort)sign);
                }
                mantissa |= 0x800000;
                shift = 14 - e;
                h = mantissa >> shift;
            }
            uint rest = mantissa & ((1u << shift) - 1), halfway = 1u << (shift - 1);
            if (rest > halfway || (rest == halfway && (h & 1) != 0))
            {
                h++;
            }
            return new Half((ushort)(sign | h));
        }

        public static explicit operator double(Half value)
        {
            int exponent = (value.bits >> 10) & 0x1F, mantissa = value.bits & 0x3FF;
            double magnitude = exponent == 0 ? mantissa * Math.Pow(2, -24)
                : exponent == 0x1F ? (mantissa == 0 ? double.PositiveInfinity : double.NaN)
                : (1 + mantissa / 1024.0) * Math.Pow(2, exponent - 15);
            return (value.bits & 0x8000) != 0 ? -magnitude : magnitude;
        }
    }
}
