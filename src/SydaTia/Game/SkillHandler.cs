/*
 * Timed skill started by a rewarded ad. A successful ad starts a countdown of lastMinute minutes,
 * and subclass hooks apply the skill's effect until it runs out. The countdown end is kept in the
 * item's info, so initialization resumes a countdown whose end time is still ahead. A per-second
 * timer callback decrements m_TimerLeftSecond. skillState combines whether a countdown is running
 * with whether the Reward0 ad is ready, and changes in ad readiness arrive through
 * OnAdStateUpdate.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class SkillHandler : FloatUpgradeHandler
    {
        #region public api

        /// <summary>
        /// Skill length in minutes. ActiveSkill multiplies it by 60, so the default of 1 gives 60
        /// seconds.
        /// </summary>
        public virtual int lastMinute
        {
            get
            {
                return 1;
            }

        }

        public SkillState skillState
        {
            get
            {
                return m_SkillState;
            }
            protected set
            {
                // Equal assignments return early, so listeners hear the action-state event only on
                // a real change.
                if (m_SkillState == value)
                {
                    return;
                }

                m_SkillState = value;


                FireActionStateUpdateEvent();
            }
        }

        /// <summary>
        /// Seconds left in the countdown. Zero or below means no countdown is running, and the
        /// state checks rely on this.
        /// </summary>
        public int timerLeftSecond
        {
            get
            {
                return m_TimerLeftSecond;
            }
        }

        #endregion

        #region process api

        public void ActiveSkill()
        {
            // Stores the duration in seconds. The remaining time is then read back as the stored
            // end time minus the current time, about 600 for lastMinute 10.
            info.SetAdStateTime(lastMinute * 60);

            // 记录状态
            m_TimerLeftSecond = (int)((long.Parse(info.GetOverTimeTricks()) - Helper.GetCurrentTimeSecond()));

            // The earlier timer is cancelled first, so this call leaves only one per-second
            // callback decrementing the counter.
            TMonoSingleton<Timer>.S.Cancel(m_TimerID);
            m_TimerID = TMonoSingleton<Timer>.S.Post2Really(OnSkillActiveTicks, 1f, -1);


            // The immediate tick takes one second off at once, so 600 becomes 599 before the first
            // timer callback.
            OnSkillActiveTicks(0);
            OnSkillActive();

            // The prepared state needs both a ready ad and an item below its max level. Otherwise
            // the skill counts as active with no ad.
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady&&data.maxLevel>m_Info.GetItemLevel())
                skillState = SkillState.ActivedTimeAndPrepared;
            else
                skillState = SkillState.ActivedTimeAndNoAd;

            FireValueUpdateEvent();
        }

        /// <summary>
        /// Resumes a countdown at init. Unlike ActiveSkill, it stores no new duration, cancels no
        /// timer, and ignores the level in its prepared check.
        /// </summary>
        public void ReActiveSkill()
        {
            // 记录状态
            m_TimerLeftSecond = (int)((long.Parse(info.GetOverTimeTricks()) - Helper.GetCurrentTimeSecond()));

            m_TimerID = TMonoSingleton<Timer>.S.Post2Really(OnSkillActiveTicks, 1f, -1);

            OnSkillActiveTicks(0);
            OnSkillActive();
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
                skillState = SkillState.ActivedTimeAndPrepared;
            else
                skillState = SkillState.ActivedTimeAndNoAd;


        }

        #endregion
        #region virtual

        protected override bool OnProcessClickAction()
        {
            // A click acts only in the two prepared states. The ad result, not this method, starts
            // the skill.
            if (skillState != SkillState.InitTimeAndPrepared && skillState != SkillState.ActivedTimeAndPrepared)
                return false;

            AdDisplayer.Builder()
                .SetPlacementID("ShopReward")
                .SetOnAdShowResultCallback(OnAdShowResult)
                .Show(m_Data.key);
            // Returning true lets the base click path charge the price and raise the level at
            // once, before the ad result arrives.
            return true;
        }

        /// <summary>
        /// Subclass hooks: OnSkillActive runs on every start or resume, and OnSkillFinish runs once
        /// when the countdown drops below zero. SuperModeHandler pairs them to apply and reverse
        /// its effect.
        /// </summary>
        protected virtual void OnSkillActive()
        {

        }

        protected virtual void OnSkillFinish()
        {

        }

        #endregion

        #region logic

        /// <summary>
        /// Runs once per timer callback and once directly from activation. Worked example: 2
        /// seconds left ticks to 1, then 0, then -1, and only at -1 is the timer cancelled and the
        /// skill ended.
        /// </summary>
        protected void OnSkillActiveTicks(int count)
        {
            m_TimerLeftSecond -= 1;

            if (m_TimerLeftSecond < 0)
            {
                // 放在这里为了保证所有监听的对象都能第一时间收到，到点了
                TMonoSingleton<Timer>.S.Cancel(m_TimerID);
                // -1 marks that no timer is posted.
                m_TimerID = -1;

                // The effect is undone before the state changes, so listeners reacting to the new
                // state see it already finished.
                OnSkillFinish();
                if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
                    skillState = SkillState.InitTimeAndPrepared;
                else
                    skillState = SkillState.InitTimeAndNoAd;
               
            }
            else if (On_SkillTimeTickEvent != null)
            {
                On_SkillTimeTickEvent(m_TimerLeftSecond);
            }
        }

        /// <summary>
        /// Only an ad that was shown and rewarded starts the skill and counts toward the ad total.
        /// Any other result broadcasts OnOverADShow, so each registered skill handler re-reads ad
        /// readiness.
        /// </summary>
        protected void OnAdShowResult(bool showResult, bool rewardResult, bool isClickAd, string rewardID)
        {
            if (showResult && rewardResult)
            {
                ActiveSkill();
                DataClassHandler<GameInfo>.data.AddAdCount();
            }
            else
            {
                TSingleton<EventSystem>.S.Send(EventID.OnOverADShow);
            }
        }
        #endregion

        protected override void OnHandlerInit()
        {
            // Order matters. ReCheckSkillState sets a baseline from m_TimerLeftSecond, which is 0
            // until a countdown starts, so it gives an Init state. CheckSkillState then overwrites
            // that with an Actived state if a countdown resumes.
            ReCheckSkillState();
            CheckSkillState();
            // Both listeners keep the ad half of the state in step with the Reward0 ad.
            TSingleton<EventSystem>.S.Register(EventID.OnOverADShow, OverADShow);
            TSingleton<AdsMgr>.S.GetAdInterface("Reward0").On_AdStateUpdateEvent += OnAdStateUpdate;
        }

        private void OverADShow(int key, params object[] param)
        {
            OnAdStateUpdate(TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady);
        }

        /// <summary>
        /// Rebuilds the state from ad readiness and the remaining seconds alone, without looking at
        /// the max level.
        /// </summary>
        public void ReCheckSkillState()
        {
            if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                if (m_TimerLeftSecond <= 0)
                {
                    skillState = SkillState.InitTimeAndPrepared;
                }
                else
                {
                    skillState = SkillState.ActivedTimeAndPrepared;

                }
            }
            else
            {
                if (m_TimerLeftSecond <= 0)
                {
                    skillState = SkillState.InitTimeAndNoAd;
                }
                else
                {
                    skillState = SkillState.ActivedTimeAndNoAd;
                }
            }
        }
        protected void CheckSkillState()
        {
            // long.Parse throws if the stored end time is not numeric. If the end time is still
            // ahead, the countdown resumes; otherwise the level is refreshed and value listeners
            // are told.
            long tick = long.Parse(info.GetOverTimeTricks());
            if (tick > Helper.GetCurrentTimeSecond())
            {
                ReActiveSkill();
            }
            else
            {
                m_Info.RefreshLevel();
                FireValueUpdateEvent();
            }

        }

        /// <summary>
        /// Moves only the ad half of the state. A ready ad promotes a NoAd state and an unready one
        /// demotes a Prepared state; states that already match are left alone.
        /// </summary>
        protected void OnAdStateUpdate(bool state)
        {

            if (state)
            {
                if (skillState == SkillState.InitTimeAndNoAd)
                {
                    if (m_TimerLeftSecond <= 0)
                    {
                        skillState = SkillState.InitTimeAndPrepared;
                    }
                    else
                    {
                        skillState = SkillState.ActivedTimeAndPrepared;

                    }
                }
                else if (skillState == SkillState.ActivedTimeAndNoAd)
                {
                    // A running countdown becomes prepared only while the item is below its max
                    // level. At max it stays ActivedTimeAndNoAd.
                    if (m_TimerLeftSecond <= 0)
                    {
                        skillState = SkillState.InitTimeAndPrepared;
                    }
                    else if (data.maxLevel > m_Info.GetItemLevel())
                    {
                        skillState = SkillState.ActivedTimeAndPrepared;
                    }
                }
            }
            else
            {
                if (skillState == SkillState.InitTimeAndPrepared)
                {
                    if (m_TimerLeftSecond <= 0)
                    {
                        skillState = SkillState.InitTimeAndNoAd;
                    }
                    else
                    {
                        skillState = SkillState.ActivedTimeAndNoAd;

                    }
                }
                else if (skillState == SkillState.ActivedTimeAndPrepared)
                {
                    if (m_TimerLeftSecond <= 0)
                    {
                        skillState = SkillState.InitTimeAndNoAd;
                    }
                    else
                    {
                        skillState = SkillState.ActivedTimeAndNoAd;

                    }
                }
            }
        }
        #region Help
        /// <summary>
        /// Init means no countdown is running and Actived means one is. Prepared and NoAd tell
        /// whether the Reward0 ad is ready.
        /// </summary>
        public enum SkillState
        {
            InitTimeAndNoAd,
            InitTimeAndPrepared,
            ActivedTimeAndNoAd,
            ActivedTimeAndPrepared
        }
        #endregion

        #region member

        private SkillState m_SkillState;

        private long m_OverTicks = 0;
        protected int m_TimerLeftSecond = 0;
        /// <summary>
        /// Id of the posted per-second timer, or -1 when none is posted.
        /// </summary>
        protected int m_TimerID = -1;

        public bool m_IsReqLevel=false;

        #endregion
    }
}
