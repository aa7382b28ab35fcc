/*
 * Indexes a saved task list by taskKey and appends a new TaskInfo for each table task that is
 * missing. Additions go into the caller's list, so they are saved, and InitAsTable reports whether
 * it added any.
 */
using System.Collections.Generic;

namespace SydaTia.Game
{
	public class TaskInfoHelper
	{
		private List<TaskInfo> m_TaskInfoList;
		private Dictionary<int, TaskInfo> m_TaskInfoMap;
		public TaskInfoHelper(List<TaskInfo> infoList)
		{
			m_TaskInfoList = infoList;
			m_TaskInfoMap = new Dictionary<int, TaskInfo>();
			for (int i = 0; i < m_TaskInfoList.Count; ++i)
			{
				// Dictionary.Add throws if two saved tasks share a taskKey.
				m_TaskInfoMap.Add(m_TaskInfoList[i].taskKey, m_TaskInfoList[i]);
			}
		}

		public bool InitAsTable()
		{
			var table = TDTaskTable.dataList;
			bool dirty = false;
			for (int i = 0; i < table.Count; ++i)
			{
				
				var data = table[i];

				if (!m_TaskInfoMap.ContainsKey(data.id))
				{
					TaskInfo info = new TaskInfo(data.id);
					m_TaskInfoList.Add(info);
					m_TaskInfoMap.Add(data.id, info);
					dirty = true;
				}
			}

			return dirty;
		}

		public TaskInfo GetTaskInfo(int id)
		{
			// Throws KeyNotFoundException for an id with no entry.
			return m_TaskInfoMap[id];
		}
	}
}
