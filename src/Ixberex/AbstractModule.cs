using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// 模块基类: OnComAwake runs once when the module's component awakes.
    /// </summary>
    public class AbstractModule : MonoBehaviour
    {
        private void Awake()
        {
            OnComAwake();
        }

        /// <summary>
        /// Called once from Awake.
        /// </summary>
        protected virtual void OnComAwake()
        {
        }
    }
}
