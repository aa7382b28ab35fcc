namespace Ixberex
{
    /// <summary>
    /// 普通单例：第一次访问 S 时 new 出实例，随后调用一次 OnSingletonInit。
    /// The instance is stored before OnSingletonInit runs, so S inside it returns the same object.
    /// </summary>
    public abstract class TSingleton<T> where T : TSingleton<T>, new()
    {
        private static T m_Instance = null;

        public static T S
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new T();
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
