namespace Ixberex
{
    /// <summary>
    /// 回退按键反馈结果
    /// </summary>
    public enum BackKeyCodeResult
    {
        /// <summary>
        /// 忽略事件
        /// </summary>
        NONE,

        /// <summary>
        /// 阻止其他监听，但未处理当前事件
        /// </summary>
        BLOCK,

        /// <summary>
        /// 被处理，但不阻止其他监听
        /// </summary>
        PROCESS,

        /// <summary>
        /// 阻止其他监听，且被处理
        /// </summary>
        PROCESS_AND_BLOCK
    }
}
