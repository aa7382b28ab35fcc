/*
 * Turntable with a cooldown, spun by a click or by a rewarded ad. A click handled through
 * OnProcessClickAction starts the cooldown, while a rewarded ad spin only re-syncs state and
 * announces OnTurntableStart. The cooldown end lives in the item's info, and a per-second timer
 * callback decrements m_TimerLeftSecond. Initialization resumes a cooldown that is still running.
 * turntableState pairs whether the turntable is free, meaning no cooldown, with whether the
 * Reward0 ad is ready. Unlike SkillHandler, every tick fires the value event.
 */
using UnityEngine;
using Ixberex;
namespace SydaTia.Game

{
    public class TurntableHandler : FloatUpgradeHandler
    {
        #region public api

        /// <summary>
        /// Holds 120, and ActiveSkill passes 120 * 60 = 7200 seconds to SetAdStateTime.
        /// </summary>
        private int lastMinute = 2 * 60;

        /// <summary>
        /// Seconds left in the cooldown. OnAdStateChange counts zero or below as free.
        /// </summary>
        public int timerLeftSecond
        {
            get
            {
                return m_TimerLeftSecond;
            }
        }

        public TurntableState turntableState
        {
            get
            {
                return m_turntableState;
            }
            // Most code here writes the field directly, so those changes do not fire the
            // action-state event; OnAdStateChange fires it itself.
            protected set
            {
                if (m_turntableState == value)
                {
                    return;
                }

                m_turntableState = value;


                FireActionStateUpdateEvent();
            }
        }
        #endregion
        #region
        /// <summary>
        /// ReCheckSkillState sets the state from the stored end time directly, and CheckSkillState
        /// then resumes the countdown if that end time is still ahead. Only the ad listener is
        /// registered here.
        /// </summary>
        protected override void OnHandlerInit()
        {
            ReCheckSkillState();
            CheckSkillState();
            TSingleton<AdsMgr>.S.GetAdInterface("Reward0").On_AdStateUpdateEvent += OnAdStateChange;
        }

        /// <summary>
        /// Starts the cooldown and tells listeners a spin began. Returning true lets the base click
        /// paths go on to raise the level.
        /// </summary>
        protected override bool OnProcessClickAction()
        {
            ActiveSkill();
            TSingleton<EventSystem>.S.Send(EventID.OnTurntableStart);
            return true;
        }

        /// <summary>
        /// Overrides the base ad level-up with this class's own callback and ad key, so a rewarded
        /// spin raises no level and costs nothing.
        /// </summary>
        public override void ProcessClickFreeAction()
        {
            AdDisplayer.Builder()
            .SetPlacementID("ShopReward")
            .SetOnAdShowResultCallback(OnAdShowResult)
            .Show("Turntable");
        }
        #endregion
        private void ReCheckSkillState()
        {
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                // Free once the current time has reached the stored end time. With an end time of
                // 1000 and a current time of 1000, it is already free.
                if(Helper.GetCurrentTimeSecond()>=long.Parse(info.GetOverTimeTricks()))
                {
                    m_turntableState = TurntableState.FreeAndPrepared;
                }
                else
                {
                    m_turntableState = TurntableState.NofreeAndPrepared;
                }
            }
            else
            {
                if (Helper.GetCurrentTimeSecond() >= long.Parse(info.GetOverTimeTricks()))
                {
                    m_turntableState = TurntableState.FreeAndNoAd;
                }
                else
                {
                    m_turntableState = TurntableState.NofreeAndNoAd;
                }
            }
        }
        private void CheckSkillState()
        {
            // Only a strictly later end time resumes. An equal one counts as ended, matching the
            // >= test in ReCheckSkillState.
            long tick = long.Parse(info.GetOverTimeTricks());
            if (tick > Helper.GetCurrentTimeSecond())
            {
                ReActiveSkill();
            }
            else
            {
                FireValueUpdateEvent();
            }

        }
        /// <summary>
        /// Same start sequence as the skills: store 7200 seconds, read back the remaining time,
        /// replace any earlier timer, and take the first second off at once.
        /// </summary>
        private void ActiveSkill()
        {
            info.SetAdStateTime(lastMinute * 60);

            // 记录状态
            m_TimerLeftSecond = (int)((long.Parse(info.GetOverTimeTricks()) - Helper.GetCurrentTimeSecond()));

            TMonoSingleton<Timer>.S.Cancel(m_TimerID);
            m_TimerID = TMonoSingleton<Timer>.S.Post2Really(OnSkillActiveTiks, 1f, -1);

            OnSkillActiveTiks(0);
            OnSkillActive();

            // Any spin leaves the turntable not free; only the ad half depends on readiness.
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
                m_turntableState = TurntableState.NofreeAndPrepared;
            else
                m_turntableState = TurntableState.NofreeAndNoAd;

            FireValueUpdateEvent();
        }

        /// <summary>
        /// Leaves the cooldown untouched. It recomputes the state from current ad readiness, then
        /// fires the action-state and value events.
        /// </summary>
        private void ActiveAdTurntableSkill()
        {
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
                OnAdStateChange(true);
            else
                OnAdStateChange(false);

            FireValueUpdateEvent();
        }
        /// <summary>
        /// Resumes a countdown at init without storing a new duration or cancelling a timer.
        /// </summary>
        private void ReActiveSkill()
        {
            // 记录状态
            m_TimerLeftSecond = (int)((long.Parse(info.GetOverTimeTricks()) - Helper.GetCurrentTimeSecond()));
            m_TimerID = TMonoSingleton<Timer>.S.Post2Really(OnSkillActiveTiks, 1f, -1);

            OnSkillActiveTiks(0);
            OnSkillActive();

            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
                m_turntableState = TurntableState.NofreeAndPrepared;
            else
                m_turntableState = TurntableState.NofreeAndNoAd;


        }

        /// <summary>
        /// Worked example: with 1 second left, a tick makes 0 and fires the tick event. The next
        /// tick makes -1, cancels the timer and sets a Free state.
        /// </summary>
        private void OnSkillActiveTiks(int count)
        {
            m_TimerLeftSecond -= 1;

            if (m_TimerLeftSecond < 0)
            {
                // 放在这里为了保证所有监听的对象都能第一时间收到，到点了
                TMonoSingleton<Timer>.S.Cancel(m_TimerID);
                m_TimerID = -1;

                OnSkillFinish();
                if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
                    m_turntableState = TurntableState.FreeAndPrepared;
                else
                    m_turntableState = TurntableState.FreeAndNoAd;

            }
            else if (On_SkillTimeTickEvent != null)
            {
                On_SkillTimeTickEvent(m_TimerLeftSecond);
            }
            // Fires on every tick, including the final one.
            FireValueUpdateEvent();

        }

        private void OnSkillActive()
        {

        }

        private void OnSkillFinish()
        {

        }

        /// <summary>
        /// A rewarded ad spins without starting a cooldown. Any other result broadcasts
        /// OnOverADShow, which the skill handlers listen for.
        /// </summary>
        private void OnAdShowResult(bool showResult, bool rewardResult, bool isClickAd, string rewardID)
        {
            if (showResult && rewardResult)
            {
                ActiveAdTurntableSkill();
                TSingleton<EventSystem>.S.Send(EventID.OnTurntableStart);
            }
            else
            {
                TSingleton<EventSystem>.S.Send(EventID.OnOverADShow);
            }
        }

        /// <summary>
        /// Ad readiness changes only the ad half of the state; free or not comes from the remaining
        /// seconds. Listeners then get the action-state event.
        /// </summary>
        private void OnAdStateChange(bool state)
        {
            if (state)
            {
                // Both NoAd states map by remaining seconds alone, so a ready ad also turns
                // NofreeAndNoAd into FreeAndPrepared once the countdown is over.
                if (m_turntableState == TurntableState.FreeAndNoAd)
                {
                    if (m_TimerLeftSecond <= 0)
                    {
                        m_turntableState = TurntableState.FreeAndPrepared;
                    }
                    else
                    {
                        m_turntableState = TurntableState.NofreeAndPrepared;
                    }
                }
                else if (m_turntableState == TurntableState.NofreeAndNoAd)
                {
                    if (m_TimerLeftSecond <= 0)
                    {
                        m_turntableState = TurntableState.FreeAndPrepared;
                    }
                    else
                    {
                        m_turntableState = TurntableState.NofreeAndPrepared;
                    }
                }
            }
            else
            {
                if (m_turntableState == TurntableState.FreeAndPrepared)
                {
                    if (m_TimerLeftSecond <= 0)
                    {
                        m_turntableState = TurntableState.FreeAndNoAd;
                    }
                    else
                    {
                        m_turntableState = TurntableState.NofreeAndNoAd;

                    }
                }
                else if (m_turntableState == TurntableState.NofreeAndPrepared)
                {
                    if (m_TimerLeftSecond <= 0)
                    {
                        m_turntableState = TurntableState.FreeAndNoAd;
                    }
                    else
                    {
                        m_turntableState = TurntableState.NofreeAndNoAd;

                    }
                }
            }
            // Fires even when no branch changed the state, so listeners refresh after every
            // readiness report.
            FireActionStateUpdateEvent();
        }

        #region Help
        /// <summary>
        /// Free means no cooldown is running, and Prepared means the Reward0 ad is ready.
        /// </summary>
        public enum TurntableState
        {
            FreeAndNoAd,
            FreeAndPrepared,
            NofreeAndNoAd,
            NofreeAndPrepared
        }
        #endregion

        #region member

        private TurntableState m_turntableState;

        private long m_OverTicks = 0;
        private int m_TimerLeftSecond = 0;
        /// <summary>
        /// Id of the posted timer, or -1 when none is posted.
        /// </summary>
        private int m_TimerID = -1;


        #endregion
    }
}
