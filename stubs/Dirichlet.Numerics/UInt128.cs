// Stand-in for Dirichlet.Numerics.UInt128 (Dirichlet.Numerics library, not served by any registry
// here): an unsigned 128-bit integer used as the bit set of a route, with only the members,
// operators and casts that MELSAVIA calls (shifts, and/or/xor/not, addition, equality,
// conversions and hexadecimal/decimal formatting).
using System;
using System.Globalization;
using System.Numerics;

namespace Dirichlet.Numerics
{
    public struct UInt128 : IEquatable<UInt128>, IFormattable
    {
        private readonly ulong s0;  // low 64 bits
        private readonly ulong s1;  // high 64 bits

        public static readonly UInt128 Zero = new UInt128(0, 0);

        private UInt128(ulong low, ulong high)
        {
            s0 = low;
            s1 = high;
        }

        // Conversions into UInt128: unsigned values are zero-extended, a negative long is
        // sign-extended (two's complement), as the library does.
        public static implicit operator UInt128(uint a)
        {
            return new UInt128(a, 0);
        }

        public static implicit operator UInt128(ulong a)
        {
            return new UInt128(a, 0);
        }

        public static implicit operator UInt128(long a)
        {
            return new UInt128((ulong)a, a < 0 ? ulong.MaxValue : 0);
        }

        // Conversions out of UInt128 keep the low bits only.
        public static explicit operator byte(UInt128 a)
        {
            return (byte)a.s0;
        }

        public static explicit operator ulong(UInt128 a)
        {
            return a.s0;
        }

        public static UInt128 operator <<(UInt128 a, int b)
        {
            b &= 127;
            if (b == 0) return a;
            if (b >= 64) return new UInt128(0, a.s0 << (b - 64));
            return new UInt128(a.s0 << b, (a.s1 << b) | (a.s0 >> (64 - b)));
        }

        public static UInt128 operator >>(UInt128 a, int b)
        {
            b &= 127;
            if (b == 0) return a;
            if (b >= 64) return new UInt128(a.s1 >> (b - 64), 0);
            return new UInt128((a.s0 >> b) | (a.s1 << (64 - b)), a.s1 >> b);
        }

        public static UInt128 operator &(UInt128 a, UInt128 b)
        {
            return new UInt128(a.s0 & b.s0, a.s1 & b.s1);
        }

        // Masking with a narrower value gives the narrower type, as in the library.
        public static uint operator &(UInt128 a, uint b)
        {
            return (uint)a.s0 & b;
        }

        public static ulong operator &(UInt128 a, ulong b)
        {
            return a.s0 & b;
        }

        public static UInt128 operator |(UInt128 a, UInt128 b)
        {
            return new UInt128(a.s0 | b.s0, a.s1 | b.s1);
        }

        public static UInt128 operator ^(UInt128 a, UInt128 b)
        {
            return new UInt128(a.s0 ^ b.s0, a.s1 ^ b.s1);
        }

        public static UInt128 operator ~(UInt128 a)
        {
            return new UInt128(~a.s0, ~a.s1);
        }

        // Wraps around modulo 2^128.
        public static UInt128 operator +(UInt128 a, UInt128 b)
        {
            ulong low = unchecked(a.s0 + b.s0);
            ulong carry = low < a.s0 ? 1UL : 0UL;
            return new UInt128(low, unchecked(a.s1 + b.s1 + carry));
        }

        public static bool operator ==(UInt128 a, UInt128 b)
        {
            return a.s0 == b.s0 && a.s1 == b.s1;
        }

        public static bool operator !=(UInt128 a, UInt128 b)
        {
            return !(a == b);
        }

        public bool Equals(UInt128 other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is UInt128 && this == (UInt128)obj;
        }

        public override int GetHashCode()
        {
            return s0.GetHashCode() ^ s1.GetHashCode();
        }

        public override string ToString()
        {
            return ToString(null, null);
        }

        public string ToString(string format)
        {
            return ToString(format, null);
        }

        /// <summary>
        /// "X"/"x" with an optional digit count gives hexadecimal (e.g. "X32"); any other format
        /// is applied to the decimal value.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (!string.IsNullOrEmpty(format) && (format[0] == 'X' || format[0] == 'x'))
            {
                int digits = 0;
                if (format.Length > 1 && !int.TryParse(format.Substring(1), NumberStyles.None, CultureInfo.InvariantCulture, out digits))
                    throw new FormatException("Invalid format: " + format);
                string x = format.Substring(0, 1);
                string hex = s1 == 0 ? s0.ToString(x, CultureInfo.InvariantCulture)
                                     : s1.ToString(x, CultureInfo.InvariantCulture) + s0.ToString(x + "16", CultureInfo.InvariantCulture);
                return hex.PadLeft(digits, '0');
            }
            BigInteger value = ((BigInteger)s1 << 64) | s0;
            return value.ToString(format, formatProvider);
        }
    }
}
