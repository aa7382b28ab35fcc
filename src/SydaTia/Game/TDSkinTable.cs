/*
 * Loads the skin table and indexes it by id and by group. Parse clears and refills the id cache
 * and the row list from a byte buffer, dropping any row whose id is already present. InitSkinTable
 * must then run to build each row's colors and the group map. Reload only re-parses, so the group
 * map keeps the earlier rows, and the new rows have no colors until InitSkinTable runs again.
 * GetRandomColor reads a fixed hex palette and does not use the table.
 */
using System;
using System.Collections.Generic;

using Ixberex;

namespace SydaTia.Game
{
    public static class TDSkinTable
    {
        /// <summary>
        /// Maps a group id to the skins of that group in table order; it stays empty until
        /// InitSkinTable runs.
        /// </summary>
        public static Dictionary<int, List<TDSkin>> SkinTableMap = new Dictionary<int, List<TDSkin>>();

        /// <summary>
        /// Hex strings parsed by CommonPalette.StringToColor; Trim in GetRandomColor strips stray
        /// whitespace around an entry before parsing.
        /// </summary>
        private static string[] colorArray =
          {
            "c5ffff",
            "f6e04b",
            "ec6941",
            "fe982b ",
            "e55449",
            "fe982b",
            "dbeee7",
            "cd9c7b"
          };

        private static void CompleteRowAdd(TDSkin tdData)
        {
        }
        /// <summary>
        /// Must run after Parse, since it reads dataList. It rebuilds the map from scratch, builds
        /// each skin's myColors, and rows land in each group list in table order.
        /// </summary>
        public static void InitSkinTable()
        {
            SkinTableMap.Clear();
            // count equals dataList.Count, because OnAddRow fills the cache and the list together.
            for (int i = 0; i < count; i++)
            {
                dataList[i].InitColorArray();

                if (!SkinTableMap.ContainsKey(dataList[i].group))
                {
                    SkinTableMap.Add(dataList[i].group, new List<TDSkin>());
                }

                SkinTableMap[dataList[i].group].Add(dataList[i]);
            }
        }
        public static List<TDSkin> GetCurrentSkin(int id)
        {
            List<TDSkin> temp ;
            // An unknown group leaves temp null, so callers get null rather than an empty list.
            SkinTableMap.TryGetValue( id , out temp);
            return temp;
        }

        public static UnityEngine.Color GetRandomColor()
        {
            return CommonPalette.StringToColor
            (
                    colorArray[RandomHelper.Range(0, colorArray.Length)].Trim()
                );
        }

        /// <summary>
        /// Pairs Parse with the table name "skin".
        /// </summary>
        static private readonly TDTableMetaData m_MetaData = new TDTableMetaData(Parse , "skin");

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        static private readonly Dictionary<int, TDSkin> m_DataCache = new Dictionary<int , TDSkin>();

        static private readonly List<TDSkin> m_DataList = new List<TDSkin>();

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);

            //第一行为字段名称
            int rowCount = dataR.GetRowCount();
            // GetFieldIndex matches the header against the name-to-id map and yields the
            // per-column field ids that ReadRow switches on.
            int[] filedIndex = dataR.GetFieldIndex(TDSkin.GetFieldHeadIndex());

            for (int rowCursor = 0; rowCursor < rowCount; rowCursor++)
            {
                TDSkin tdData = new TDSkin();
                tdData.ReadRow(dataR, filedIndex);
                OnAddRow(tdData);
                tdData.Reset();
                CompleteRowAdd(tdData);
            }
            Log.i(String.Format("Parse Success {0}" , "TDSkin"));
        }

        static private void OnAddRow(TDSkin memberInstance)
        {
            int key = memberInstance.id;
            // The first row with a given id wins; later duplicates are logged and kept out of both
            // the cache and the list.
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(String.Format("Invaild,  TDSkinTable Id already exists {0}" , key));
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

        public static List<TDSkin> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        public static TDSkin GetData(int key)
        {
            // A missing id logs a warning and returns null instead of throwing.
            if (!m_DataCache.ContainsKey(key))
            {
                Log.w(String.Format("Can't find key {0} in TDSkin", key));
                return null;
            }

            return m_DataCache[key];
        }
    }
}
