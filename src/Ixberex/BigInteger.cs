using System.Globalization;

namespace Ixberex
{
    /// <summary>
    /// Whole number of any size, held in a System.Numerics.BigInteger. A reference type: fields
    /// of this type may be null.
    /// </summary>
    public class BigInteger
    {
        private System.Numerics.BigInteger m_Value;

        public BigInteger()
        {
        }

        public BigInteger(int value)
        {
            m_Value = value;
        }

        public BigInteger(long value)
        {
            m_Value = value;
        }

        /// <summary>
        /// Also reads float text such as "12.5" or "1E+10" (from float.ToString()); the fraction
        /// is cut off, so "12.5" gives 12.
        /// </summary>
        public BigInteger(string value)
        {
            decimal decimalValue;
            if (System.Numerics.BigInteger.TryParse(value, NumberStyles.Integer, CultureInfo.CurrentCulture, out m_Value))
            {
                return;
            }
            if (decimal.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out decimalValue))
            {
                m_Value = new System.Numerics.BigInteger(decimal.Truncate(decimalValue));
                return;
            }
            m_Value = new System.Numerics.BigInteger(double.Parse(value, NumberStyles.Float, CultureInfo.CurrentCulture));
        }

        private BigInteger(System.Numerics.BigInteger value)
        {
            m_Value = value;
        }

        internal System.Numerics.BigInteger value
        {
            get { return m_Value; }
        }

        public static implicit operator BigInteger(int value)
        {
            return new BigInteger(value);
        }

        public static implicit operator BigInteger(long value)
        {
            return new BigInteger(value);
        }

        public static BigInteger operator +(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.m_Value + b.m_Value);
        }

        public static BigInteger operator -(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.m_Value - b.m_Value);
        }

        public static BigInteger operator *(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.m_Value * b.m_Value);
        }

        /// <summary>
        /// Integer division, rounding toward zero.
        /// </summary>
        public static BigInteger operator /(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.m_Value / b.m_Value);
        }

        public override bool Equals(object obj)
        {
            BigInteger other = obj as BigInteger;
            return other != null && m_Value == other.m_Value;
        }

        public override int GetHashCode()
        {
            return m_Value.GetHashCode();
        }

        /// <summary>
        /// Plain decimal digits, with a leading minus sign when negative.
        /// </summary>
        public override string ToString()
        {
            return m_Value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
