/*
 * Tracks one task's saved progress, state, reward and day, and reads the task's definition from
 * TDTaskTable by taskKey. Each progress change runs CheckTaskState: once progress reaches the goal
 * the state becomes ACTIVED unless it is already FINISH, and below the goal it becomes UNACTIVED.
 * Each state change sends a daily or an achievement event, chosen by needNew. CompleteTask pays
 * gold or diamonds, then moves on or finishes. SetStartTime resets daily tasks on a new day.
 */
using System;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
	public class TaskInfo : IDataClass
	{
		public const int ACTIVED = 0;
		public const int UNACTIVED = 1;
		public const int FINISH = 2;
		public string coinsValue = "180000";
		public int currentDay = 1;
		public int taskKey = -1;
		public int currentTaskIndex = 0;
		public int currentTaskProcess = 0;
		public int taskState=0;
		private TDTask m_Task;
		private TDTask task
		{
			// Falls back to a table lookup by taskKey whenever m_Task is null.
			get { return m_Task != null ? m_Task : TDTaskTable.GetData(taskKey); }
		}

		public TaskInfo(int taskkey)
		{
			SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
			taskKey = taskkey;
			SetDataDirty();
		}

		public TaskInfo()
		{
			SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
		}

		public long GetCoinsValue()
		{
			// Throws if coinsValue is not a whole number.
			return long.Parse(coinsValue);
		}

		public void CompleteTask()
		{
			if (task.rewardType == "0")
			{
				(DataClassHandler<GameInfo>.data).AddGoldCount(GetCoinsValue());
			}
			else
			{
				(DataClassHandler<GameInfo>.data).AddDiamondCount(GetTaskReward());
			}

			// needNew 0 marks an achievement task: it moves to the next goal step and reopens; its
			// last step stays claimed (2). Daily tasks are marked claimed until the day changes.
			if (task.needNew==0 && currentTaskIndex < task.questGoal.Split('/').Length - 1)
			{
				// Moves on to the next goal. The CheckTaskState below then compares progress
				// against that new goal.
				currentTaskIndex++;
				SetTaskState(UNACTIVED);
				SetDataDirty();
			}
			else
			{
				SetTaskState(FINISH);
			}


			CheckTaskState();
		}

		public int GetTaskGoal()
		{
			string[] goalString = task.questGoal.Split('/');
			// The clamp reuses the last goal past the end. With "10/50/100" and index 5, the goal
			// is 100.
			return int.Parse(goalString[Mathf.Clamp(currentTaskIndex, 0, goalString.Length - 1)]);
		}

		public int GetTaskReward()
		{
			string[] rewardString = task.rewardValue.Split('/');
			return int.Parse(rewardString[Mathf.Clamp(currentTaskIndex, 0, rewardString.Length - 1)]);
		}

		public int GetProcess()
		{
			return currentTaskProcess;
		}

		public float GetProcess01Float()
		{
			// Float division. A goal of 0 gives infinity, or NaN when progress is also 0.
			return ((float) currentTaskProcess) / ((float) GetTaskGoal());
		}

		public void AddProcess(int proc)
		{
			currentTaskProcess += proc;
			CheckTaskState();
			SetDataDirty();
		}

		public void SetProcess(int process)
		{
			currentTaskProcess = process;
			CheckTaskState();
			SetDataDirty();
		}

		public void SetTaskState(int state)
		{
			taskState = state;
			if (task.needNew == 1)
			{
				TSingleton<EventSystem>.S.Send<EventID>(EventID.OnDailyTaskStateChanged);
			}
			else
			{
				TSingleton<EventSystem>.S.Send<EventID>(EventID.OnAchieveTaskStateChanged);

			}
			SetDataDirty();
		}

		public void SetStartTime()
		{

			// Runs once for every task. The day reset below applies only to daily tasks (needNew
			// 1).
			CheckTaskState();

			if(task.needNew !=1) return;
			int day = DateTime.Now.DayOfYear;
			if (day != currentDay)
			{
				currentDay = day;
				// Dropping below the goal turns even a FINISH task back to UNACTIVED, which
				// reopens the daily task.
				SetProcess(0);
				SetDataDirty();

				if (task.rewardType == "0")
				{
					// Only the product is cut to a whole number; at total level 7, 1.1^7 ≈ 1.95, so
					// reward 5 gives 974.
					coinsValue =((long)(GetTaskReward() * 100 * Mathf.Pow(1.1f, (DataClassHandler<GameInfo>.data)
						.GetToatlLevel()))).ToString();
				}
			}

			CheckTaskState();
		}

		public void CheckTaskState()
		{
			// FINISH only blocks a return to ACTIVED. Progress below the goal always gives
			// UNACTIVED.
			if (currentTaskProcess >= GetTaskGoal())
			{
				if (taskState != FINISH)
				{
					SetTaskState(ACTIVED);
				}
			}
			else
			{
				SetTaskState(UNACTIVED);
			}
		}

	}
}
