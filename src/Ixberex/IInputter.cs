using UnityEngine;

namespace Ixberex
{
    /// <summary>
    ///     输入管理器
    /// </summary>
    public interface IInputter
    {
        /// <summary>
        ///     是否启动
        /// </summary>
        bool isEnabled { get; set; }

        /// <summary>
        ///     监听按键事件
        /// </summary>
        void RegisterKeyCodeMonitor(KeyCode code, Run begin, Run end, Run press);

        /// <summary>
        ///     释放接口
        /// </summary>
        void Release();

        /// <summary>
        /// A plain interface method, so Unity will not call it. Whoever holds the inputter must.
        /// </summary>
        void LateUpdate();
    }
}
