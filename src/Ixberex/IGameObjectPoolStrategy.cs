using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// 对象池特殊对象接口
    /// </summary>
    public interface IGameObjectPoolStrategy
    {
        /// <summary>
        /// 处理容器
        /// </summary>
        /// <param name="container"></param>
        void ProcessContainer(GameObject container);

        /// <summary>
        /// 处理对象
        /// </summary>
        /// <param name="result"></param>
        void OnAllocate(GameObject result);

        /// <summary>
        /// 处理对象
        /// </summary>
        /// <param name="result"></param>
        void OnRecycle(GameObject result);
    }
}
