/*
 * Holds one row of the task table. TDTaskTable.Parse builds a column map from GetFieldHeadIndex
 * and calls ReadRow once per row, which stores each cell in a private field behind a read-only
 * property. The needNew value is what TDTaskTable uses to split tasks into daily and achievement
 * lists.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public class TDTask
    {
        #region Info Fields

									private EInt m_Id = 0;
																									public int id { get { return m_Id; } }
							private EInt m_TargetId = 0;
																									public int targetId { get { return m_TargetId; } }
							private EInt m_Tag = 0;
																									public int tag { get { return m_Tag; } }
							private string m_Title;
																								public string title { get { return m_Title; } }
							private string m_Desc;
																								public string desc { get { return m_Desc; } }
							private string m_Handler;
																								public string handler { get { return m_Handler; } }
							private EInt m_QuestLevel = 0;
																									public int questLevel { get { return m_QuestLevel; } }
							/// <summary>
							/// TDTaskTable puts tasks with 1 here in the daily list and tasks with
							/// 0 in the achievement list; other values land in neither.
							/// </summary>
							private EInt m_NeedNew = 0;
																									public int needNew { get { return m_NeedNew; } }
							private string m_QuestGoal;
																								public string questGoal { get { return m_QuestGoal; } }
							private string m_RewardType;
																								public string rewardType { get { return m_RewardType; } }
							private string m_RewardValue;
																								public string rewardValue { get { return m_RewardValue; } }

				#endregion
		
		public void Reset()
		{
		
		}
		/// <summary>
		/// Loops until MoreFieldOnRow returns -1. filedIndex turns each column position into the
		/// field id matched below, so columns may come in any order. The switch reads nothing for
		/// ids outside 0 to 10, and fields whose column is absent keep 0 or null.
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
						m_TargetId = dataR.ReadInt();
						break;
					case 2:
						m_Tag = dataR.ReadInt();
						break;
					case 3:
						m_Title = dataR.ReadString();
						break;
					case 4:
						m_Desc = dataR.ReadString();
						break;
					case 5:
						m_Handler = dataR.ReadString();
						break;
					case 6:
						m_QuestLevel = dataR.ReadInt();
						break;
					case 7:
						m_NeedNew = dataR.ReadInt();
						break;
					case 8:
						m_QuestGoal = dataR.ReadString();
						break;
					case 9:
						m_RewardType = dataR.ReadString();
						break;
					case 10:
						m_RewardValue = dataR.ReadString();
							break;
					default:
						break;
				}
			}
		}
		/// <summary>
		/// Keys must equal the header text exactly, since the dictionary is case-sensitive, and
		/// each id must match its ReadRow case; the capacity 11 equals the entry count.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> tempMap = new Dictionary<string, int>(11);

												tempMap.Add("Id", 0);
							tempMap.Add("TargetId", 1);
							tempMap.Add("Tag", 2);
							tempMap.Add("Title", 3);
							tempMap.Add("Desc", 4);
							tempMap.Add("Handler", 5);
							tempMap.Add("QuestLevel", 6);
							tempMap.Add("NeedNew", 7);
							tempMap.Add("QuestGoal", 8);
							tempMap.Add("RewardType", 9);
							tempMap.Add("RewardValue", 10);
				return tempMap;
}
	}
}
