using System.Globalization;

namespace Ixberex
{
    public static class BigIntToShortHelper
    {
        /// <summary>
        /// Units of the short form, one per power of 1000; past T they go on as aa, ab ... az,
        /// ba ...
        /// </summary>
        private static readonly string[] m_Units = { "", "K", "M", "B", "T" };

        /// <summary>
        /// Below 1000 the plain number; from 1000 up one decimal, cut off, and the unit: 1234
        /// gives "1.2K", 5678900 gives "5.6M".
        /// </summary>
        public static string BigToShortString(this BigInteger number)
        {
            System.Numerics.BigInteger value = number.value;
            string sign = value.Sign < 0 ? "-" : "";
            value = System.Numerics.BigInteger.Abs(value);

            if (value < 1000)
            {
                return sign + value.ToString(CultureInfo.InvariantCulture);
            }

            int unitIndex = 0;
            System.Numerics.BigInteger unitSize = 1;
            while (value >= unitSize * 1000)
            {
                unitSize *= 1000;
                ++unitIndex;
            }

            System.Numerics.BigInteger tenths = value * 10 / unitSize;
            return string.Format("{0}{1}.{2}{3}", sign, (tenths / 10).ToString(CultureInfo.InvariantCulture),
                (tenths % 10).ToString(CultureInfo.InvariantCulture), GetUnit(unitIndex));
        }

        public static string BigToShortString(long number)
        {
            return BigToShortString(new BigInteger(number));
        }

        private static string GetUnit(int unitIndex)
        {
            if (unitIndex < m_Units.Length)
            {
                return m_Units[unitIndex];
            }

            int letterIndex = unitIndex - m_Units.Length;
            return string.Format("{0}{1}", (char)('a' + letterIndex / 26), (char)('a' + letterIndex % 26));
        }
    }
}
