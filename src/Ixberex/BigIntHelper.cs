/*
 * Inserts digit-group commas into a number held as text, so any length works without parsing; sign
 * and fraction are split off and put back unchanged.
 */
using System.Text;

namespace Ixberex
{
    public static class BigIntHelper
    {
        /// <summary>
        /// Puts a comma between every n digits of the integer part; the minus sign and the decimal
        /// part are kept: "-1234567.5" gives "-1,234,567.5".
        /// </summary>
        public static string Convert2CurrencyFormat(string number, int n = 3)
        {
            string sign = "";
            string integerPart = number;
            string decimalPart = "";

            if (integerPart.StartsWith("-"))
            {
                sign = "-";
                integerPart = integerPart.Substring(1);
            }

            int pointIndex = integerPart.IndexOf('.');
            if (pointIndex >= 0)
            {
                // The fraction keeps its point and is never grouped.
                decimalPart = integerPart.Substring(pointIndex);
                integerPart = integerPart.Substring(0, pointIndex);
            }

            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < integerPart.Length; ++i)
            {
                // A comma goes before digit i when the digits left from i are a multiple of n: for
                // 1234567, i=1 leaves 6 and i=4 leaves 3.
                if (i > 0 && (integerPart.Length - i) % n == 0)
                {
                    builder.Append(',');
                }
                builder.Append(integerPart[i]);
            }

            return sign + builder.ToString() + decimalPart;
        }
    }
}
