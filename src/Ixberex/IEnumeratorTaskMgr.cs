namespace Ixberex
{
    /// <summary>
    /// 协程任务管理器接口
    /// </summary>
    public interface IEnumeratorTaskMgr
    {
        /// <summary>
        /// 通用IEnumeratorTask出队处理器
        /// </summary>
        /// <param name="task"></param>
        void PostIEnumeratorTask(IEnumeratorTask task);
    }
}
