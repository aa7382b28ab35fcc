using System;
using System.Collections;

namespace Ixberex
{
    /// <summary>
    /// 异步任务脚本
    ///     用于处理需要协程的业务逻辑
    /// </summary>
    public interface IEnumeratorTask
    {
        /// <summary>
        /// 启动异步任务
        /// </summary>
        IEnumerator StartIEnumeratorTask(Action finishCallback);
    }
}
