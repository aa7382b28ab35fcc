// Stand-in for the EasyTouch input plug-in (HedgehogTeam.EasyTouch): the static touch events and Gesture.position;
// the host raises them with FireTouchStart/FireTouchDown/FireTouchUp. FrameDriver.SceneReset drops the subscribers.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        /// <summary>
        /// Screen position of the touch.
        /// </summary>
        public Vector2 position;
    }

    public class EasyTouch
    {
        public delegate void TouchStartHandler(Gesture gesture);

        public delegate void TouchDownHandler(Gesture gesture);

        public delegate void TouchUpHandler(Gesture gesture);

        public static event TouchStartHandler On_TouchStart;

        public static event TouchDownHandler On_TouchDown;

        public static event TouchUpHandler On_TouchUp;

        static EasyTouch()
        {
            FrameDriver.SceneReset += () =>
            {
                On_TouchStart = null;
                On_TouchDown = null;
                On_TouchUp = null;
            };
        }

        /// <summary>
        /// Stand-in only: a finger touches the screen.
        /// </summary>
        public static void FireTouchStart(Vector2 pos)
        {
            if (On_TouchStart != null)
            {
                On_TouchStart(new Gesture { position = pos });
            }
        }

        /// <summary>
        /// Stand-in only: a finger stays on the screen (one frame of it).
        /// </summary>
        public static void FireTouchDown(Vector2 pos)
        {
            if (On_TouchDown != null)
            {
                On_TouchDown(new Gesture { position = pos });
            }
        }

        /// <summary>
        /// Stand-in only: a finger leaves the screen.
        /// </summary>
        public static void FireTouchUp(Vector2 pos)
        {
            if (On_TouchUp != null)
            {
                On_TouchUp(new Gesture { position = pos });
            }
        }
    }
}
