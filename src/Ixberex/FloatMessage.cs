namespace Ixberex
{
    /// <summary>
    /// 飘字提示. There is no toast on screen here: the message goes to the log.
    /// </summary>
    public class FloatMessage : TSingleton<FloatMessage>
    {
        /// <summary>
        /// Writes "FloatMessage: " + msg with Log.i.
        /// </summary>
        public void ShowMsg(string msg)
        {
            Log.i("FloatMessage: " + msg);
        }
    }
}
