namespace Ixberex
{
    /// <summary>
    /// UI辅助.
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// Whether the mouse or touch is over a UI element. The Unity stand-in casts no pointer rays,
        /// so this is always false: a release over UI is not detected.
        /// </summary>
        public static bool IsPointOverGameObject()
        {
            return false;
        }
    }
}
