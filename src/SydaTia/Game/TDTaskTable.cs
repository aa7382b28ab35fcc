/*
 * Loads the task table into an id cache and an ordered list and derives filtered views from them.
 * Parse clears both stores and refills them row by row, dropping duplicate ids. The daily and
 * achievement lists are built from dataList on first request and then kept. Parse and Reload do
 * not reset them, so a reload after the first request leaves them holding the earlier rows.
 */
using System;
using System.Collections.Generic;

using Ixberex;

namespace SydaTia.Game
{
    public static class TDTaskTable
    {
        /// <summary>
        /// Null until GetDailyTaskList first runs; after that, every caller gets the same list
        /// instance.
        /// </summary>
        public static List<TDTask> m_DailyTask = null;
        public static List<TDTask> m_AchievementTask = null;

        private static void CompleteRowAdd(TDTask tdData)
        {
        }

        public static List<TDTask> GetDailyTaskList()
        {
            if (null != m_DailyTask)
            {
                return m_DailyTask;
            }

            m_DailyTask = new List<TDTask>();
            for (int i = 0; i < dataList.Count; i++)
            {
                // Only needNew equal to 1 counts as daily.
                if (1 == dataList[i].needNew)
                {
                    m_DailyTask.Add(dataList[i]);
                }
            }
            return m_DailyTask;
        }

        public static List<TDTask> GetAchievementTaskList()
        {
            if (m_AchievementTask != null)
            {
                return m_AchievementTask;
            }

            m_AchievementTask = new List<TDTask>();
            for (int i = 0; i < dataList.Count; i++)
            {
                if (0 == dataList[i].needNew)
                {
                    m_AchievementTask.Add(dataList[i]);
                }
            }
            return m_AchievementTask;
        }

        /// <summary>
        /// Scans in table order and returns the id of the first task whose targetId matches, or -1
        /// when none does.
        /// </summary>
        public static int GetIDByTaggetID(int id)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                if (dataList[i].targetId == id)
                    return dataList[i].id;
            }
            return -1;
        }

        /// <summary>
        /// Pairs Parse with the table name "task".
        /// </summary>
        static private readonly TDTableMetaData m_MetaData = new TDTableMetaData(Parse , "task");

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        static private readonly Dictionary<int, TDTask> m_DataCache = new Dictionary<int , TDTask>();

        static private readonly List<TDTask> m_DataList = new List<TDTask>();

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);

            //第一行为字段名称
            int rowCount = dataR.GetRowCount();
            int[] filedIndex = dataR.GetFieldIndex(TDTask.GetFieldHeadIndex());

            for (int rowCursor = 0; rowCursor < rowCount; rowCursor++)
            {
                TDTask tdData = new TDTask();
                tdData.ReadRow(dataR, filedIndex);
                OnAddRow(tdData);
                tdData.Reset();
                CompleteRowAdd(tdData);
            }
            Log.i(String.Format("Parse Success {0}" , "TDTask"));
        }

        static private void OnAddRow(TDTask memberInstance)
        {
            int key = memberInstance.id;
            // Keeps the first row for an id and logs later duplicates, keeping them out of both
            // the cache and dataList, so count matches dataList.Count.
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(String.Format("Invaild,  TDTaskTable Id already exists {0}" , key));
                return;
            }

            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }
        public static int count
        {
            get
            {
                return m_DataCache.Count;
            }
        }

        public static List<TDTask> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        /// <summary>
        /// A missing id logs a warning and yields null.
        /// </summary>
        public static TDTask GetData(int key)
        {
            if (!m_DataCache.ContainsKey(key))
            {
                Log.w(String.Format("Can't find key {0} in TDTask", key));
                return null;
            }

            return m_DataCache[key];
        }
    }
}
