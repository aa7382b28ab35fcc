/*
 * Holds one row of the upgrade item table, read column by column from a DataStreamReader.
 * TDUpgradeItemTable.Parse maps header names to field ids with GetFieldHeadIndex, then calls
 * ReadRow for each row, which stores each cell in a private field exposed through a read-only
 * property. Two numbers kept as text, the initial value and the value factor, are converted to
 * float on first access and cached in separate fields. The group value is what TDUpgradeItemTable
 * filters on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Ixberex;

namespace SydaTia.Game
{
    public class TDUpgradeItem
    {
        #region Info Fields

        /// <summary>
        /// Both float caches use -1 to mean not yet parsed; the getters replace it on first read.
        /// </summary>
        private float m_ValueFactorFloat = -1;
        private float m_InitValueFloat = -1;

        /// <summary>
        /// Column id 0 in GetFieldHeadIndex; TDUpgradeItemTable keys its cache on this value, so it
        /// must be unique per row.
        /// </summary>
        private EInt m_Id = 0;
        //5、与这个强化项有关的Experience数据和Skill数据的Key
        private string m_Key;
        //6、强化项属于Experience/Skill/Ability中的哪一项
        private string m_Belong;
        //7、强化项的分组ID
        private EInt m_Group = 0;
        //8、强化项关联的的方法名
        private string m_Handler;
        //9、强化项关联的按钮的刷新方法名
        private string m_ButtonUpdater;
        //10、强化项的标题
        private string m_Title;
        //11、强化项的图标
        private string m_Icon;
        //12、强化项的数值单位显示（百分比技能、数值技能、数值信息）
        private string m_UnitDisplay;
        //13、强化项的初始价格
        private EInt m_Puchline = 0;
        //15、强化项的持续时间，永久的话就是0
        private EInt m_Duration = 0;
        //20、强化项的最大等级，改变基础数值和城镇职级Rank挂钩
        private EInt m_MaxLevel = 0;
        //21、强化项的初始基础数值
        private string m_InitValue;
        //22、强化项的基础数值成长因子
        private string m_ValueFactor;
        //23、强化项是否需要跟随职级（Rank）改变而改变
        private bool m_ReqLevel;
        //24、强化项的价格成长因子
        private EInt m_PriceFactorLevel1 = 0;
        /// <summary>
        /// Read from the "InitPrice" column, field id 16, as an int.
        /// </summary>
        private EInt m_InitPrice = 0;
        //26、强化项的文字描述
        private string m_Description;
        //27、强化项是否免费
        private EInt m_IsFree = 0;

        #endregion
		
		public void Reset()
		{
		}
        /// <summary>
        /// Parses m_InitValue with the invariant culture, so the decimal separator is always '.'
        /// whatever the device locale; null or empty text caches 0. The sentinel test is "below
        /// zero", so a negative parsed value is never kept and the text is parsed again on every
        /// read. Text that is not a number makes float.Parse throw a FormatException on each
        /// access.
        /// </summary>
        public float initValueFloat
        {
            get
            {
                if (m_InitValueFloat < 0)
                {
                    if (String.IsNullOrEmpty(m_InitValue))
                    {
                        m_InitValueFloat = 0;
                    }
                    else
                    {
                        m_InitValueFloat = float.Parse(m_InitValue, CultureInfo.InvariantCulture);
                    }
                }

                return m_InitValueFloat;
            }
        }

        /// <summary>
        /// Applies the same lazy parse as initValueFloat to m_ValueFactor: "1.5" becomes 1.5 and is
        /// cached, while empty text caches 0.
        /// </summary>
        public float valueFactorFloat
        {
            get
            {
                if (m_ValueFactorFloat < 0)
                {
                    if (String.IsNullOrEmpty(m_ValueFactor))
                    {
                        m_ValueFactorFloat = 0;
                    }
                    else
                    {
                        m_ValueFactorFloat = float.Parse(m_ValueFactor, CultureInfo.InvariantCulture);
                    }
                }

                return m_ValueFactorFloat;
            }
        }

        public int id
        {
            get
            {
                return m_Id;
            }
        }

        public string key
        {
            get
            {
                return m_Key;
            }
        }

        public string belong
        {
            get
            {
                return m_Belong;
            }
        }

        /// <summary>
        /// TDUpgradeItemTable.GetUpgradeItemByGroup compares this value with the requested group.
        /// </summary>
        public int group
        {
            get
            {
                return m_Group;
            }
        }

        public string handler
        {
            get
            {
                return m_Handler;
            }
        }
        public string buttonUpdater
        {
            get
            {
                return m_ButtonUpdater;
            }
        }

        public string title
        {
            get
            {
                return m_Title;
            }
        }

        public string icon
        {
            get
            {
                return m_Icon;
            }
        }

        public string unitDisplay
        {
            get
            {
                return m_UnitDisplay;
            }
        }

        public int puchline
        {
            get
            {
                return m_Puchline;
            }
        }

        public int duration
        {
            get
            {
                return m_Duration;
            }
        }

        public int maxLevel
        {
            get
            {
                return m_MaxLevel;
            }
        }

        /// <summary>
        /// The raw text behind initValueFloat, returned unparsed.
        /// </summary>
        public string initValue
        {
            get
            {
                return m_InitValue;
            }
        }

        /// <summary>
        /// The raw text behind valueFactorFloat, returned unparsed.
        /// </summary>
        public string valueFactor
        {
            get
            {
                return m_ValueFactor;
            }
        }

        /// <summary>
        /// Read with ReadBool, the only boolean column of the row; it stays false when the column
        /// is absent.
        /// </summary>
        public bool reqLevel
        {
            get
            {
                return m_ReqLevel;
            }
        }

        public int priceFactorLevel1
        {
            get
            {
                return m_PriceFactorLevel1;
            }
        }

        public int initPrice
        {
            get
            {
                return m_InitPrice;
            }
        }

        public string description
        {
            get
            {
                return m_Description;
            }
        }
        
        /// <summary>
        /// Stored and returned as the raw int column value, not as a bool.
        /// </summary>
        public int isFree
        {
            get
            {
                return m_IsFree;
            }
        }

        /// <summary>
        /// Reads cells until MoreFieldOnRow returns -1. filedIndex turns each column position into
        /// a field id, so the file's column order is free, and the switch reads nothing for ids
        /// without a case. InitValue and ValueFactor are stored here as raw text and converted only
        /// by their float getters. Absent columns leave ints at 0, strings null and the bool false.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int filedCursor;
            while ((filedCursor = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex[filedCursor])
                {
                    case 0:
                        m_Id = dataR.ReadInt();
                        break;
                    case 1:
                        m_Key = dataR.ReadString();
                        break;
                    case 2:
                        m_Belong = dataR.ReadString();
                        break;
                    case 3:
                        m_Group = dataR.ReadInt();
                        break;
                    case 4:
                        m_Handler = dataR.ReadString();
                        break;
                    case 5:
                        m_ButtonUpdater = dataR.ReadString();
                        break;
                    case 6:
                        m_Title = dataR.ReadString();
                        break;
                    case 7:
                        m_Icon = dataR.ReadString();
                        break;
                    case 8:
                        m_UnitDisplay = dataR.ReadString();
                        break;
                    case 9:
                        m_Puchline = dataR.ReadInt();
                        break;
                    case 10:
                        m_Duration = dataR.ReadInt();
                        break;
                    case 11:
                        m_MaxLevel = dataR.ReadInt();
                        break;
                    case 12:
                        m_InitValue = dataR.ReadString();
                        break;
                    case 13:
                        m_ValueFactor = dataR.ReadString();
                        break;
                    case 14:
                        // The one column read with ReadBool instead of ReadInt or ReadString.
                        m_ReqLevel = dataR.ReadBool();
                        break;
                    case 15:
                        m_PriceFactorLevel1 = dataR.ReadInt();
                        break;
                    case 16:
                        m_InitPrice = dataR.ReadInt();
                        break;
                    case 17:
                        m_Description = dataR.ReadString();
                        break;
                    case 18:
                        m_IsFree = dataR.ReadInt();
                        break;
                    default:
                        break;
                }
            }
        }
		/// <summary>
		/// Header text must match these keys exactly, since the dictionary is case-sensitive, and
		/// ids 0 to 18 must stay in step with the ReadRow cases; the capacity 19 equals the entry
		/// count.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> tempMap = new Dictionary<string, int>(19);
												tempMap.Add("Id", 0);
							tempMap.Add("Key", 1);
							tempMap.Add("Belong", 2);
							tempMap.Add("Group", 3);
							tempMap.Add("Handler", 4);
							tempMap.Add("ButtonUpdater", 5);
							tempMap.Add("Title", 6);
							tempMap.Add("Icon", 7);
							tempMap.Add("UnitDisplay", 8);
							tempMap.Add("Puchline", 9);
							tempMap.Add("Duration", 10);
							tempMap.Add("MaxLevel", 11);
							tempMap.Add("InitValue", 12);
							tempMap.Add("ValueFactor", 13);
							tempMap.Add("ReqLevel", 14);
							tempMap.Add("PriceFactorLevel1", 15);
							tempMap.Add("InitPrice", 16);
							tempMap.Add("Description", 17);
							tempMap.Add("IsFree", 18);
				return tempMap;
}
	}
}
