/*
 * Draws a random value from a stepped grid between min and max, leaving the draw itself to
 * RandomHelper.Range; both overloads also advance the static seed with a linear congruential step.
 */
using UnityEngine;
using Ixberex;
namespace SydaTia.Game
{
    public class CustomRandomHelper
    {
        static CustomRandomHelper()
        {
            seed = (int)System.DateTime.Now.Ticks;
        }
        public static int seed = 31;
        public CustomRandomHelper()
        {
        }
        public static float Range(float min, float max,float step)
        {
            seed = 214013 * seed + 2531011;
            int num = (int)((max - min) / step);
            int index =  RandomHelper.Range(0,num+1);
            return min + step * index;
        }

        public static int Range(int min, int max, int step = 1)
        {
            seed = 214013 * seed + 2531011;
            // Integer division truncates: min 0, max 10 and step 3 give num 3 and the grid 0, 3,
            // 6, 9. A step of 0 throws DivideByZeroException.
            int num = (max - min) / step;
            int index = RandomHelper.Range(0, num + 1);
            return min + step * index;
        }
    }
}
