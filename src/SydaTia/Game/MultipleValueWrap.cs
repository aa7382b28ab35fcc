/*
 * Wraps a float multiplier and notifies listeners through On_ValueUpdateEvent whenever it is added
 * to or set.
 */
using System;
using UnityEngine;

namespace SydaTia.Game
{
    public class MultipleValueWrap
    {
        public Action On_ValueUpdateEvent;

        protected float m_MultipleValue;

        public MultipleValueWrap(float multipleValue)
        {
            m_MultipleValue = multipleValue;
        }

        public float value
        {
            get { return m_MultipleValue; }
        }

        protected void FireValueUpdateEvent()
        {
            // The null check lets updates run when nothing has subscribed.
            if (On_ValueUpdateEvent != null)
            {
                On_ValueUpdateEvent();
            }
        }

        /// <summary>
        /// Adds to the multiplier instead of replacing it, so 1 plus 0.5 gives 1.5; the event fires
        /// even when the value does not change, as when adding 0.
        /// </summary>
        public void AddMultipleValue(float value)
        {
            m_MultipleValue += value;
            FireValueUpdateEvent();
        }

        public void SetMultipleValue(float value)
        {
            m_MultipleValue = value;
            FireValueUpdateEvent();
        }
    }
}
