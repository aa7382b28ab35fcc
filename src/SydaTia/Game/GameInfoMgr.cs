/*
 * Loads the saved GameInfo data and enables automatic saving, using the player data's dirty
 * recorder.
 */
using UnityEngine;
using Ixberex;
using DG.Tweening;

namespace SydaTia.Game
{
	public class GameInfoMgr : DataClassHandler<GameInfo>
	{
		static public DataDirtyRecorder dataDirtyRecorder = PlayerInfoMgr.dataDirtyRecorder;

		public GameInfoMgr()
		{
            Load();
			EnableAutoSave();
		}
	}
}
