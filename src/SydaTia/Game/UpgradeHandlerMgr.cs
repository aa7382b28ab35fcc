/*
 * String keys that name upgrade items, plus a singleton that builds upgrade handlers from class
 * names by reflection. The singleton also tracks which item was upgraded last and how many times
 * in a row.
 */
using UnityEngine;
using Ixberex;
using System;

namespace SydaTia.Game
{
    public class UpgradeKey
    {
        //技能
        public const string SuperMode = "SuperMode";
        public const string WaveMode = "WaveMode";
        public const string DoublePriceMode = "DoublePriceMode";

        //挖掘机
        public const string ToothCount = "ToothCount";
        public const string StoneProduction = "StoneProduction";
        public const string RotateSpeed = "RotateSpeed";

        //挖掘机2

        public const string StarPrice = "StarPrice";
        public const string Gravity = "Gravity";


        //传送带
        public const string TransportSpeed = "TransportSpeed";
        
        //打石机
        public const string HammerHeight = "HammerHeight";
        public const string HammerSpeed = "HammerSpeed";

        //分选机
        public const string AllcateSpeed = "StoneProduction";

        //管道
        public const string PipeCount = "PipeCount";


    }

    public class UpgradeHandlerMgr : TSingleton<UpgradeHandlerMgr>
    {
        #region public api

        /// <summary>
        /// Returns null for an empty name, an unknown type, a creation error or an object that is
        /// not an UpgradeHandler. The name must be one Type.GetType resolves, such as a
        /// namespace-qualified name for a type in this assembly.
        /// </summary>
        public static UpgradeHandler CreateItemHandler(string className)
        {
            if (string.IsNullOrEmpty(className))
            {
                return null;
            }

            Type handlerType = Type.GetType(className);
            if (handlerType == null)
            {
                Log.e("Not Find Handler Class:" + className);
                return null;
            }

            try
            {
                // Passing true allows a non-public parameterless constructor. The as cast yields
                // null for other types instead of throwing.
                object obj = Activator.CreateInstance(handlerType, true);
                return (obj as UpgradeHandler);
            }
            catch (Exception err)
            {
                Log.e(err);
            }

            return null;
        }

        /// <summary>
        /// The public setter lets other code reset or change the streak.
        /// </summary>
        public int continuousCount
        {
            get
            {
                return m_ContinuousCount;
            }
            set
            {
                m_ContinuousCount = value;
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

        #region process api

        /// <summary>
        /// Compares by reference, so upgrades of A, A, then B give counts of 1, 2, then 1.
        /// </summary>
        public void SetLastUpGradeItem(UpgradeInfo info)
        {
            if (m_Info == info)
            {
                m_ContinuousCount++;
            }
            else
            {
                m_Info = info;
                m_ContinuousCount = 1;
            }
        }
        #endregion

        #region member

        /// <summary>
        /// The last item passed to SetLastUpGradeItem; null until the first upgrade is recorded.
        /// </summary>
        private UpgradeInfo m_Info;
        private int m_ContinuousCount;
        #endregion
    }
}
