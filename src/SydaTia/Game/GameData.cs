using System;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Saved state of the scratch-card game: tokens, cash and their statements, the list items,
    /// the tickets, the free flop-card chances and the day's play counts.
    /// </summary>
    public class GameData : IDataClass
    {
        /// <summary>
        /// Free flop-card chances held at most, and the seconds one takes to come back.
        /// </summary>
        private const int MAX_FREE_FLOP_CARD = 3;
        private const long FREE_FLOP_CARD_RECOVER_SECOND = 3600;

        public int m_Tokens = 0;
        public float m_Cashs = 0;
        public List<StatementInfo> m_StatementList;
        public int m_FreeFlopCardCount = MAX_FREE_FLOP_CARD;
        /// <summary>
        /// Unix seconds at which the next free chance comes back; "0" while none is coming.
        /// </summary>
        public string lastFlopCardTime = "0";
        /// <summary>
        /// Days played: 1 on the first day, one more on each later day the game is started.
        /// </summary>
        public int m_PlayDayCount = 0;
        public ItemContentDate m_ItemContentDate;
        public GameCommonDate m_GameCommonDate;
        public RecordDate m_RecordDate;

        public static GameData data
        {
            get { return DataClassHandler<GameData>.data; }
        }

        public GameData()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        /// <summary>
        /// Needs the item_scratch table loaded: the list items are built from it.
        /// </summary>
        public override void InitWithEmptyData()
        {
            m_StatementList = new List<StatementInfo>();
            m_ItemContentDate = new ItemContentDate();
            m_ItemContentDate.InitWithEmptyData();
            m_GameCommonDate = new GameCommonDate();
            m_RecordDate = new RecordDate();
            SetDataDirty();
        }

        /// <summary>
        /// Gives back the free chances whose time has come, and starts a new day's record (and
        /// play day) when the saved one is from another day.
        /// </summary>
        public override void OnDataLoadFinish()
        {
            long now = Helper.GetCurrentTimeSecond();
            while (lastFlopCardTime != "0" && long.Parse(lastFlopCardTime) <= now)
            {
                m_FreeFlopCardCount++;
                lastFlopCardTime = m_FreeFlopCardCount < MAX_FREE_FLOP_CARD
                    ? (long.Parse(lastFlopCardTime) + FREE_FLOP_CARD_RECOVER_SECOND).ToString()
                    : "0";
                SetDataDirty();
            }

            string today = DateTime.Now.ToString("yyyy-MM-dd");
            if (m_RecordDate.m_Date != today)
            {
                m_RecordDate = new RecordDate();
                m_RecordDate.m_Date = today;
                m_PlayDayCount++;
                SetDataDirty();
            }
        }

        public int GetTokens()
        {
            return m_Tokens;
        }

        public float GetCashs()
        {
            return m_Cashs;
        }

        /// <summary>
        /// Called when a free chance is used: starts its recovery unless one is already running
        /// (the chance then comes back after that one).
        /// </summary>
        public void RecordFreeFlopCardTime()
        {
            if (lastFlopCardTime == "0")
            {
                lastFlopCardTime = (Helper.GetCurrentTimeSecond() + FREE_FLOP_CARD_RECOVER_SECOND).ToString();
            }
            SetDataDirty();
        }
    }
}
