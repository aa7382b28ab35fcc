/*
 * Samples a multi-stop color gradient: a fraction from 0 to 1 picks two neighbouring stops and
 * blends their RGBA channels linearly.
 */
using UnityEngine;

namespace SydaTia.Game
{
  public class ColorGradientHelper
  {
    public ColorGradientHelper() { }

    public static Color CalcualteColor(Color[] colors, float precent)
    {
      if (precent >= 1)
      {
        return colors[colors.Length - 1];
      }
      // Each stop spans 1/(n-1) of the range. With 3 stops and 0.75, the span is 0.5, the index is
      // 1 and the delta is 0.5, giving an even mix of stops 1 and 2. A one-stop array gives an
      // infinite span and index 0, so that stop is returned.
      var percentToColor = 1f / (colors.Length - 1);
      var colorIndex = (int)(precent / percentToColor);
      if(colorIndex >= colors.Length - 1)
      {
        return colors[colors.Length - 1];
      }
      float floor = percentToColor * colorIndex;
      float deltaPercent = (precent - floor) / percentToColor;
      var color1 = colors[colorIndex];
      var color2 = colors[colorIndex + 1];
      float oneMinusDelta = 1 - deltaPercent;
      float r = color1.r * oneMinusDelta + color2.r * deltaPercent;
      float g = color1.g * oneMinusDelta + color2.g * deltaPercent;
      float b = color1.b * oneMinusDelta + color2.b * deltaPercent;
      float a = color1.a * oneMinusDelta + color2.a * deltaPercent;
      return new Color(r, g, b, a);
    }
  }
}
