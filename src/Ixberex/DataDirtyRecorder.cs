namespace Ixberex
{
    /// <summary>
    /// 存档脏标记。One recorder may be shared by many data objects and by several handlers (the
    /// game's PlayerInfoMgr.dataDirtyRecorder), so it counts changes instead of holding a flag that
    /// one handler's save would clear for the others: each handler remembers the count it saved.
    /// </summary>
    public class DataDirtyRecorder
    {
        private int m_ChangeCount = 0;

        public void SetDirty()
        {
            ++m_ChangeCount;
        }

        internal int changeCount
        {
            get { return m_ChangeCount; }
        }
    }
}
