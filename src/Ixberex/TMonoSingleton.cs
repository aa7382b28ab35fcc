using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// MonoBehaviour 单例：S 返回场景中现有的实例，没有时创建一个以类型命名、DontDestroyOnLoad 的 GameObject。
    /// The base defines no Awake, Update or OnDestroy, because the subclasses define their own.
    /// </summary>
    public abstract class TMonoSingleton<T> : MonoBehaviour where T : TMonoSingleton<T>
    {
        private static T m_Instance = null;

        /// <summary>
        /// A destroyed instance compares equal to null, so it is looked up or created again.
        /// OnSingletonInit runs once for each instance that S hands out.
        /// </summary>
        public static T S
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = FindObjectOfType<T>();
                    if (m_Instance == null)
                    {
                        GameObject obj = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(obj);
                        m_Instance = obj.AddComponent<T>();
                    }
                    m_Instance.OnSingletonInit();
                }
                return m_Instance;
            }
        }

        public virtual void OnSingletonInit()
        {

        }
    }
}
