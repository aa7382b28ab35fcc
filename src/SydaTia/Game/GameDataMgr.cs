using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Loads and saves GameData, as GameInfoMgr does GameInfo.
    /// </summary>
    public class GameDataMgr : DataClassHandler<GameData>
    {
        public GameDataMgr()
        {
            Load();
            EnableAutoSave();
        }
    }
}
