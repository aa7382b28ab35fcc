namespace SydaTia.Game
{
    /// <summary>
    /// Holds the confirm callback that CommonPopPanel runs for PopType.CommonTip.
    /// </summary>
    public class CommonTipPop
    {
        public delegate void CallBack();
    }
}
