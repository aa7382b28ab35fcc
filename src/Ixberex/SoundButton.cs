using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// 带点击音效的按钮.
    /// </summary>
    public class SoundButton : MonoBehaviour
    {
        /// <summary>
        /// The click sound buttons play.
        /// </summary>
        public static string defaultClickSound = "button";
    }
}
