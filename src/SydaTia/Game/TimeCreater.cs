/*
 * Countdown that calls the virtual Create each time a randomized wait elapses; subclasses override
 * Create, and the owner drives the countdown by calling Tick with the frame delta.
 */
using System;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class TimeCreater
    {
        private float m_BaseTime;
        private float m_CalcTimer;
        private bool isInit = false;

        public TimeCreater(float time)
        {
            Init(time);
        }

        public void Init(float time)
        {
            m_BaseTime = time;
            Reset();
            isInit = true;
        }

        public void Tick(float dt)
        {
            if (!isInit)
            {
                return;
            }
            
            // A countdown at or below zero stays stopped, so a base time of 0 never fires.
            if (m_CalcTimer > 0f)
            {
                m_CalcTimer -= dt;
                // Any overshoot is dropped, and the next wait starts from a fresh Reset.
                if (m_CalcTimer <= 0f)
                {
                    Reset();
                    Create();
                }
            }
        }

        public void Reset()
        {
            // Varies the wait by up to 5% either way: a base of 10 gives a wait between 9.5 and
            // 10.5.
            m_CalcTimer = m_BaseTime + RandomHelper.Range(-m_BaseTime * 0.05f, m_BaseTime * 0.05f);
        }

        public virtual void Create()
        {
        }

        /// <summary>
        /// Only the base changes; the running countdown continues until the next Reset.
        /// </summary>
        public void ResetCreateTime(float time)
        {
            m_BaseTime = time;
        }

        public void Alloe()
        {
            // Forces a Create on the tick that comes about 0.1 seconds later.
            m_CalcTimer = 0.1f;
        }
    }
}
