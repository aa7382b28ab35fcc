/*
 * Player data record bound to PlayerInfoMgr's dirty recorder, holding its items in list a; the
 * empty-data and load-finish hooks have empty bodies.
 */
using UnityEngine;
using Ixberex;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class PlayerInfo
        : IDataClass
    {
        public int c = 1;
        public List<ItemInfo> a;
        public string b = null;
        private BigInteger m_GoldCount = null;
        private BigInteger m_Effct = new BigInteger();
        public double d = 0;
        public bool m_HasGrade = false;
        public int m_ADCount = 0;
        private Dictionary<int, ItemInfo> m_IteminfoMap;
        public PlayerInfo() : base()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public override void InitWithEmptyData()
        {
        }

        public override void OnDataLoadFinish()
        {
        }

        /// <summary>
        /// Returns the list itself, not a copy, so edits change player data; it is null while a is
        /// unassigned.
        /// </summary>
        public List<ItemInfo> GetItemList()
        {
            return a;
        }
    }
}
