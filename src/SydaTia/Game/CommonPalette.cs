/*
 * Turns hex RGB text or a packed integer into an opaque Unity color, reading the low three bytes
 * as red, green and blue.
 */
using System.Globalization;
using UnityEngine;
namespace SydaTia.Game
{
    public class CommonPalette
    {
        public CommonPalette() { }

        public static Color StringToColor(string colorStr)
        {
            if (string.IsNullOrEmpty(colorStr))
            {
                return new Color();
            }

            // Only bare hex digits are accepted, with no prefix, and text that is not hex makes
            // int.Parse throw.
            int colorInt = int.Parse(colorStr, NumberStyles.AllowHexSpecifier);
            return IntToColor(colorInt);
        }

        public static Color IntToColor(int colorInt)
        {
            float scale = 255;
            int b = 0xFF & colorInt;
            int g = 0xFF00 & colorInt; g >>= 8;
            int r = 0xFF0000 & colorInt; r >>= 16;
            // For example, 0x336699 gives 0.2, 0.4 and 0.6; any top byte is ignored and alpha is
            // always 1.
            return new Color(r / scale, g / scale, b / scale, 1);
        }
    }
}
