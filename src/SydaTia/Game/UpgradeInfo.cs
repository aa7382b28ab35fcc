/*
 * Holds one upgrade item's saved id, level and ad end time, plus the price and handler derived
 * from its TDUpgradeItem row. Init must run before the price or handler is used. It looks up the
 * row, sets an unset level to 1, computes the price and creates the handler, initialising it as
 * for a new player when asked. AddItemLevel sends an event, raises the level, copies the level
 * into the linked task's progress and reprices the item.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class UpgradeInfo : IDataClass
    {
        public int m_ItemID;
        public int m_ItemLevel = -1;
        public string ADStateOverTrick;
        private long m_Price;
        private TDUpgradeItem m_Data;
        private string m_DisplayPriceValue;
        private string m_DisplayPriceValueCurrency;
        private UpgradeHandler m_Handler;

        public UpgradeInfo()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public void Init(bool newPlayer)
        {
            m_Data = TDUpgradeItemTable.GetData(m_ItemID);
            if (m_Data == null)
            {
                // Returning here leaves m_Data and the handler null, so GetData and GetHandler
                // return null.
                Log.e("Invalid UpgradeItem:" + m_ItemID);
                return;
            }

            // -1 marks a level that was never set.
            if (m_ItemLevel < 0)
            {
                m_ItemLevel = 1;
            }

            CalculatePrice();

            m_Handler = UpgradeHandlerMgr.CreateItemHandler(m_Data.handler);
            if (m_Handler == null)
            {
                // UpgradeHandlerMgr may return null. GetHandler then returns null.
                return;
            }
            m_Handler.SetInfo(m_Data, this);

            if (newPlayer)
            {
                m_Handler.InitAsNewPlayer();
            }

            m_Handler.InitValue();
        }

        public UpgradeHandler GetHandler()
        {
            return m_Handler;
        }

        public TDUpgradeItem GetData()
        {
            return m_Data;
        }

        public int GetItemID()
        {
            return m_ItemID;
        }

        public void SetItemID(int id)
        {
            m_ItemID = id;
            SetDataDirty();
        }

        public void AddItemLevel(int level)
        {
            // The event carries the increment and is sent before the level changes.
            TSingleton<EventSystem>.S.Send(EventID.OnUpgradeItem, level);
            m_ItemLevel += level;
            ProcessTask();
            CalculatePrice();
            SetDataDirty();
        }

        public void ProcessTask()
        {
            // -1 means no task targets this item.
            int taskId = TDTaskTable.GetIDByTaggetID(m_ItemID);
            if (taskId != -1)
            {
                // Sets progress to the absolute level, not the increment, so repeated calls cannot
                // double-count.
                DataClassHandler<GameInfo>.data.GetTaskInfo(taskId).SetProcess(m_ItemLevel);
            }
        }

        public int GetItemLevel()
        {
            return m_ItemLevel;
        }


        public long GetPrice()
        {
            return m_Price;
        }

        /// <summary>
        /// Price and its display are recalculated for level 1.
        /// </summary>
        public void RefreshLevel()
        {
            m_ItemLevel = 1;
            CalculatePrice();
            SetDataDirty();
        }

        public string GetDisplayPriceValue(bool currency)
        {
            if (currency)
            {
                return m_DisplayPriceValueCurrency;
            }

            return m_DisplayPriceValue;
        }

        public string GetOverTimeTricks()
        {
            if (string.IsNullOrEmpty(ADStateOverTrick))
            {
                // On the first call the current time is stored, so an unset value reads as already
                // over.
                ADStateOverTrick = Ixberex.Helper.GetCurrentTimeSecond().ToString();
            }

            return ADStateOverTrick;
        }

        public void SetAdStateTime(long tricks)
        {
            long ticks = long.Parse(GetOverTimeTricks());
            // If time is still left and reqLevel is set, the new time extends it. Otherwise it
            // counts from now. With now 1000 and tricks 300, a stored 1200 becomes 1500 and a
            // stored 900 becomes 1300.
            if (ticks > Ixberex.Helper.GetCurrentTimeSecond() && m_Handler.data.reqLevel)
            {
                ticks += tricks;
            }
            else
            {
                ticks = Ixberex.Helper.GetCurrentTimeSecond() + tricks;
            }


            ADStateOverTrick = ticks.ToString();
            SetDataDirty();
        }

        private void CalculatePrice()
        {
            // Price is initPrice × (factor / 100)^(level − 1), cut to a whole number. Factor 115,
            // init 100 and level 3 give 132.
            m_Price = (long)(Mathf.Pow(m_Data.priceFactorLevel1 / 100f, m_ItemLevel - 1) * m_Data.initPrice);
            m_DisplayPriceValue = m_DisplayPriceValueCurrency = BigIntToShortHelper.BigToShortString(m_Price);
        }
    }
}
