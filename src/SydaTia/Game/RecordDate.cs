using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// What was played on one day (m_Date, "yyyy-MM-dd"); GameData starts a new one each day.
    /// </summary>
    public class RecordDate : IDataClass
    {
        public string m_Date;
        public int m_ScratchToday = 0;
        public int m_CatchToday = 0;
        public int m_FlopCardToday = 0;

        public RecordDate()
        {
            SetDirtyRecorder(PlayerInfoMgr.dataDirtyRecorder);
        }

        public void AddScratchNum()
        {
            m_ScratchToday++;
            SetDataDirty();
        }
    }
}
