using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// 事件中心：以 int 为键（Convert.ToInt32(枚举)）注册、注销、发送事件。
    /// EventID, EngineEventID and SDKEventID share the one int space, so their ranges must not overlap.
    /// </summary>
    public class EventSystem : TSingleton<EventSystem>
    {
        public delegate void OnEvent(int key, params object[] param);

        private readonly Dictionary<int, List<OnEvent>> m_AllListenerMap = new Dictionary<int, List<OnEvent>>();

        /// <summary>
        /// Returns false, and adds nothing, when this handler is already registered for the key.
        /// </summary>
        public bool Register<T>(T key, OnEvent fun) where T : IConvertible
        {
            int kv = Convert.ToInt32(key);
            List<OnEvent> list;
            if (!m_AllListenerMap.TryGetValue(kv, out list))
            {
                list = new List<OnEvent>();
                m_AllListenerMap.Add(kv, list);
            }

            if (list.Contains(fun))
            {
                return false;
            }
            list.Add(fun);
            return true;
        }

        public void UnRegister<T>(T key, OnEvent fun) where T : IConvertible
        {
            List<OnEvent> list;
            if (m_AllListenerMap.TryGetValue(Convert.ToInt32(key), out list))
            {
                list.Remove(fun);
            }
        }

        /// <summary>
        /// Handlers get the key as int and an empty array when nothing is passed. They run over a
        /// snapshot, so they may register or unregister while the event is sent; an exception in
        /// one is logged and the others still run.
        /// </summary>
        public void Send<T>(T key, params object[] param) where T : IConvertible
        {
            int kv = Convert.ToInt32(key);
            List<OnEvent> list;
            if (!m_AllListenerMap.TryGetValue(kv, out list) || list.Count == 0)
            {
                return;
            }

            if (param == null)
            {
                param = new object[0];
            }

            OnEvent[] handlers = list.ToArray();
            for (int i = 0; i < handlers.Length; ++i)
            {
                try
                {
                    handlers[i](kv, param);
                }
                catch (Exception e)
                {
                    Log.e(e);
                }
            }
        }
    }
}
