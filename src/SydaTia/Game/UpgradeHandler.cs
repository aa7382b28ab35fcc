/*
 * Base class for upgrade items. SetInfo pairs the item's table data with its level info, and
 * InitValue must follow to compute the value and display strings and run the subclass init hook. A
 * click goes through ProcessClickAction, which checks gold and the level cap and lets
 * OnProcessClickAction veto. It then charges, records the item as last upgraded, raises the level,
 * recalculates and notifies. The purchase, unchecked and ad paths repeat parts of this sequence.
 * Subclasses supply the value rule, the display strings and extra behaviour through the virtual
 * hooks.
 */
using UnityEngine;
using Ixberex;
using System;


namespace SydaTia.Game
{
    public class UpgradeHandler
    {
        #region public api

        /// <summary>
        /// Plain delegate fields. Any code may assign or invoke them directly, and the Fire methods
        /// skip them when they are null.
        /// </summary>
        public Action On_ActionStateUpdateEvent;
        public Action On_ValueUpdateEvent;
        public Action On_PriceUpdateEvent;
        public Action<int> On_SkillTimeTickEvent;

        public TDUpgradeItem data
        {
            get
            {
                return m_Data;
            }
        }

        public UpgradeInfo info
        {
            get
            {
                return m_Info;
            }
        }

        #endregion

        #region event
        public void FireActionStateUpdateEvent()
        {
            if (On_ActionStateUpdateEvent != null)
            {
                On_ActionStateUpdateEvent();
            }
        }

        public void FireValueUpdateEvent()
        {
            if (On_ValueUpdateEvent != null)
            {
                On_ValueUpdateEvent();
            }
        }
        public void FirePriceUpdateEvent()
        {
            if (On_PriceUpdateEvent != null)
            {
                On_PriceUpdateEvent();
            }
        }

        public void FireSkillTimeTickEvent(int tick)
        {
            if (On_SkillTimeTickEvent != null)
            {
                On_SkillTimeTickEvent(tick);
            }
        }

        /// <summary>
        /// Both strings stay null for subclasses that do not override DoUpdateDisplayString.
        /// </summary>
        public string GetDisplayEffectValue(bool currency)
        {
            if (currency)
                return m_DisplayEffectValueCurrency;
            else
                return m_DisplayEffectValue;
        }
        #endregion

        #region model api

        /// <summary>
        /// Must come before any other call, since almost every member reads these two fields.
        /// </summary>
        public void SetInfo(TDUpgradeItem data, UpgradeInfo info)
        {
            m_Data = data;
            m_Info = info;
        }
        public virtual bool isActionAble
        {
            get
            {
                // Gold must be at least the current price; an equal amount is enough.
                return DataClassHandler<GameInfo>.data.GetGoldCount() >= m_Info.GetPrice();
            }
        }

        public virtual bool isMaxLevel
        {
            get
            {
                // A max level of zero or below means there is no cap. With max 10 and level 10 the
                // item counts as maxed.
                if (m_Data.maxLevel <= 0)
                    return false;
                return m_Info.GetItemLevel() >= m_Data.maxLevel;
            }
        }
        #endregion

        public virtual void InitAsNewPlayer()
        {

        }
    
        /// <summary>
        /// Only a shown and rewarded ad raises the level, by one and without any charge.
        /// </summary>
        private void OnAdShowResult(bool isShowSuccess, bool isRewardSuccess, bool isClickAd, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                m_Info.AddItemLevel(1);
                CalculateValue();
                UpdateDisplayString();
                FireValueUpdateEvent();
            }
        }
        #region process api


        /// <summary>
        /// The value is computed before the strings are built, and the init hook runs last so it
        /// sees both.
        /// </summary>
        public void InitValue()
        {
            CalculateValue();
            UpdateDisplayString();

            OnHandlerInit();
        }

        /// <summary>
        /// Adds idx levels in one step, with no price and no max-level check.
        /// </summary>
        public void DoFreeLevelUp(int idx)
        {
            m_Info.AddItemLevel(idx);
            CalculateValue();
            UpdateDisplayString();
            FireValueUpdateEvent();
        }

        public void ProcessClickAction()
        {
            if (!isActionAble)
                return;
            if (isMaxLevel)
                return;
              
            // A false return from the hook leaves gold, level and the streak untouched.
            if (OnProcessClickAction())
            {
                // The price is read before the level rises, so the charge is the pre-upgrade
                // price.
                DataClassHandler<GameInfo>.data.AddGoldCount(-m_Info.GetPrice());
                // Recorded before the level rises, so the streak counts this click.
                TSingleton<UpgradeHandlerMgr>.S.SetLastUpGradeItem(m_Info);
                m_Info.AddItemLevel(1);
                CalculateValue();
                UpdateDisplayString();
                FireValueUpdateEvent();
              
                // The free level-up panel is offered only for data ids 3 to 12, and only while the
                // gameplay manager allows it.
                if (TMonoSingleton<GameplayMgr>.S.isTimeForFreeLevelUp&&m_Info.GetData().id>2&&m_Info.GetData().id<13)
                {
                    int time;
                    // Worked example: max level 500 gives 5, max level 50 gives 3, and max level
                    // 10 or less gives 10.
                    if(m_Info.GetData().maxLevel>100)
                    {
                        time = 5;
                    }
                    else if (m_Info.GetData().maxLevel > 10)
                    {
                        time = 3;
                    }
                    else
                    {
                        time = 10;
                    }
                    TMonoSingleton<UIMgr>.S.OpenPanel(UIID.FreeLevelUpPanel, this,time);

                }
            }            
        }
        /// <summary>
        /// The shop's diamond path: OnProcessClickAction takes the diamonds, so no gold is paid here.
        /// Listeners run once the level has risen and the value is recalculated.
        /// </summary>
        public void ProcessPurchaseAction()
        {
            if (!isActionAble)
                return;
            if (isMaxLevel)
                return;

            if (OnProcessClickAction())
            {
                m_Info.AddItemLevel(1);
                CalculateValue();
                UpdateDisplayString();
                FireActionStateUpdateEvent();
                FireValueUpdateEvent();
            }
        }

        /// <summary>
        /// Skips the affordability and max-level checks and charges nothing. Only the hook decides
        /// whether the level rises.
        /// </summary>
        public void ProcessClickAction(bool force)
        {
            if (OnProcessClickAction())
            {
                m_Info.AddItemLevel(1);
                CalculateValue();
                UpdateDisplayString();
                FireValueUpdateEvent();
            }
        }

        /// <summary>
        /// The reward arrives in the private OnAdShowResult, which grants one free level.
        /// </summary>
        public virtual void ProcessClickFreeAction()
        {

            AdDisplayer.Builder()
            .SetPlacementID("ShopReward")
            .SetOnAdShowResultCallback(OnAdShowResult)
            .Show("FreeLevelUp");
        }
        #endregion

        #region logic

        protected void UpdateDisplayString()
        {
            DoUpdateDisplayString();
        
        }

        /// <summary>
        /// Default leaves the value untouched; subclasses compute their effect from m_Data and
        /// m_Info.
        /// </summary>
        protected virtual void CalculateValue()
        {

        }

        /// <summary>
        /// Default returns true, so a plain handler always lets the click proceed.
        /// </summary>
        protected virtual bool OnProcessClickAction()
        {
            return true;
        }

        protected virtual void DoUpdateDisplayString()
        {

        }

        protected virtual void OnHandlerInit()
        {

        }
        #endregion

        #region member

        protected TDUpgradeItem m_Data;
        protected UpgradeInfo m_Info;

        protected string m_DisplayEffectValue;
        protected string m_DisplayEffectValueCurrency;

        #endregion
    }
}
