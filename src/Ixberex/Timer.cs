using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// 定时器：Post2Scale 按游戏时间（Time.time），Post2Really 按不受 timeScale 影响的时间（Time.unscaledTime）。
    /// The first fire comes one interval after posting, then one every interval: repeatCount N fires
    /// N times, -1 until Cancel, 0 never. The callback gets the 1-based count of fires so far. An
    /// interval of 0 or less fires at most once a frame. Ids start at 1 and are never reused.
    /// It also sends EngineEventID.OnApplicationPauseChange and OnApplicationQuit, being the one
    /// framework MonoBehaviour that is always there.
    /// </summary>
    public class Timer : TMonoSingleton<Timer>
    {
        private class TimeItem
        {
            public int id;
            public Action<int> callback;
            public float interval;
            public int repeatCount;
            public bool isReally;
            public int fireCount;
            public float postTime;
            public float lastFireTime;
            public bool isDone;
        }

        /// <summary>
        /// Static, so an id kept from a destroyed Timer never names a timer of the next one.
        /// </summary>
        private static int m_LastID = 0;

        private readonly List<TimeItem> m_TimeItems = new List<TimeItem>();

        public int Post2Scale(Action<int> callback, float interval, int repeatCount = 1)
        {
            return Post(callback, interval, repeatCount, false);
        }

        public int Post2Really(Action<int> callback, float interval, int repeatCount = 1)
        {
            return Post(callback, interval, repeatCount, true);
        }

        /// <summary>
        /// Does nothing for 0, -1, unknown or finished ids.
        /// </summary>
        public void Cancel(int id)
        {
            for (int i = 0; i < m_TimeItems.Count; ++i)
            {
                if (m_TimeItems[i].id == id)
                {
                    m_TimeItems[i].isDone = true;
                    m_TimeItems.RemoveAt(i);
                    return;
                }
            }
        }

        private int Post(Action<int> callback, float interval, int repeatCount, bool isReally)
        {
            TimeItem item = new TimeItem();
            item.id = ++m_LastID;
            item.callback = callback;
            item.interval = interval;
            item.repeatCount = repeatCount;
            item.isReally = isReally;
            item.postTime = GetTime(isReally);
            item.lastFireTime = item.postTime;
            if (repeatCount != 0)
            {
                m_TimeItems.Add(item);
            }
            return item.id;
        }

        private static float GetTime(bool isReally)
        {
            return isReally ? Time.unscaledTime : Time.time;
        }

        /// <summary>
        /// Runs over a snapshot: timers posted by a callback wait for the next frame, and a
        /// cancelled one stops at once. Time is measured from the post, so a timer posted in this
        /// frame has not started counting yet.
        /// </summary>
        private void Update()
        {
            if (m_TimeItems.Count == 0)
            {
                return;
            }

            TimeItem[] items = m_TimeItems.ToArray();
            for (int i = 0; i < items.Length; ++i)
            {
                TimeItem item = items[i];
                float now = GetTime(item.isReally);
                if (item.interval <= 0)
                {
                    if (!item.isDone && now > item.lastFireTime)
                    {
                        Fire(item, now);
                    }
                    continue;
                }

                while (!item.isDone && now - item.postTime >= item.interval * (item.fireCount + 1))
                {
                    Fire(item, now);
                }
            }
        }

        private void Fire(TimeItem item, float now)
        {
            ++item.fireCount;
            item.lastFireTime = now;
            if (item.repeatCount > 0 && item.fireCount >= item.repeatCount)
            {
                item.isDone = true;
                m_TimeItems.Remove(item);
            }

            try
            {
                item.callback(item.fireCount);
            }
            catch (Exception e)
            {
                Log.e(e);
            }
        }

        private void OnApplicationPause(bool pause)
        {
            TSingleton<EventSystem>.S.Send(EngineEventID.OnApplicationPauseChange, pause);
        }

        private void OnApplicationQuit()
        {
            TSingleton<EventSystem>.S.Send(EngineEventID.OnApplicationQuit);
        }
    }
}
